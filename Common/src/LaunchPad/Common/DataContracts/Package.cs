/*
 * Package is what clients receive: language and settings strings, flat lists of categories and
 * contents, and CategoryContents entries pairing category IDs with content IDs;
 * ContentInDetailView is a flat, all-string row per content item.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LaunchPad.Common.Data_Contracts;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class Package
	{
		[DataMember]
		public string Lang { get; set; }

		[DataMember]
		public string Settings { get; set; }

		[DataMember]
		public List < Category > Categories { get; set; }

		[DataMember]
		public List < Content > Contents { get; set; }

		[DataMember]
		public List < CategoryContents > CategoryContents { get; set; }
	}

	[DataContract]
	public class ContentInDetailView
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string CategoryName { get; set; }

		[DataMember]
		public string DistinguishedName { get; set; }
	}
}
