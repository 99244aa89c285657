/*
 * Lists content IDs under one category ID, declared in the Data_Contracts namespace that Package
 * imports.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LaunchPad.Common.Data_Contracts
{
	[DataContract]
	public class CategoryContents
	{
		[DataMember]
		public int CategoryID { get; set; }

		[DataMember]
		public List < int > ContentIDs { get; set; }
	}
}
