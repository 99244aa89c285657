/*
 * How a content item is delivered; values are explicit, so reordering members does not change the
 * numbers stored or sent.
 */
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public enum ResourceType
	{
		Unkown = -1,		//If we couldn't determine the type
		AppStore = 0,		//Appstore	<- iOS specific
		Enterprise = 1,		//Enterprise application	<- iOS specific
		URLExternal = 2,		//An external link	<- Cross platform
		URLInternal = 3,		//An internal link	<- Cross platform
		Document = 4,
		Media = 5		//stream from external url (mp3, mp4, etc...) <- Cross platform
	};
}
