/*
 * Category shape sent to clients: ID and name plus two icon strings, one for the selected state.
 */
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class Category
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Icon { get; set; }

		[DataMember]
		public string SelectedIcon { get; set; }
	}
}
