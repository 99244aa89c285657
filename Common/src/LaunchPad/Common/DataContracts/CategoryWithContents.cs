/*
 * A category with its contents grouped by GroupType, one ContentsByType entry per group, as
 * returned by the console's all-categories-with-contents operation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class CategoryWithContents
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public List < ContentsByType > ContentsByType { get; set; }
	}

	[DataContract]
	public class ContentsByType
	{
		[DataMember]
		public GroupType GroupType { get; set; }

		[DataMember]
		public List < Content > Contents { get; set; }
	}
}
