/*
 * Picks user or group; the User constructor sets IsUserGroup from it.
 */
namespace LaunchPad.Common.DataContracts
{
	public enum UserType
	{
		User,
		Group
	}
}
