/*
 * Content item shared by client and console operations; each property is serialized under its own
 * name, so the lower-case platform member appears as "platform" in JSON.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class Content
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Description about the content.
		/// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Content type 'Application' = 0, 'Documents' = 1, 'External' = 2
		/// </summary>
		[DataMember]
		public GroupType GroupType { get; set; }

		/// <summary>
		/// Application type 'AppStore' = 0, 'Enterprise' = 1
		/// </summary>
		[DataMember]
		public ResourceType ResourceType { get; set; }

		/// <summary>
		/// url to project resource
		/// </summary>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// Unique identifier 
		/// </summary>
		[DataMember]
		public string Identifier { get; set; }

		/// <summary>
		/// Url path to icon.
		/// </summary>
		[DataMember]
		public string Icon { get; set; }

		/// <summary>
		/// Version is a DateTime, not a version number; it carries a point in time per content
		/// item.
		/// </summary>
		[DataMember]
		public DateTime Version { get; set; }

		[DataMember]
		public string Publisher { get; set; }

		/// <summary>
		/// Constructors are not run on deserialization, so when the field is absent from incoming
		/// JSON this stays null.
		/// </summary>
		[DataMember]
		public Platform platform { get; set; }
	}
}
