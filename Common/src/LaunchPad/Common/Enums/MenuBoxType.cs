/*
 * Names nine kinds of menu box; warning 1591, missing XML doc comments, is off.
 */
#pragma warning disable 1591
namespace Launchpad.Common.Enums
{
    public enum MenuBoxType
    {
        /// <summary>
        /// Value 0, so an unset MenuBoxType is IntroMenuBox.
        /// </summary>
        IntroMenuBox,
        InstallMenuBox,
        PlayMenuBox,
        CancelMenuBox,
        AvailablePatchMenuBox,
        PatchErrorMenuBox,
        LauncherUpdateMenuBox,
        UninstallMenuBox,
        CompleteUninstallMenuBox
    }
}
