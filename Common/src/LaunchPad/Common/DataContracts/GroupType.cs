/*
 * Content group kinds; default(GroupType) is Apps, since Unknown is -1.
 */
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public enum GroupType
	{
		Unknown = -1,
		Apps = 0,
		Docs = 1,
		Links = 2
	};
}
