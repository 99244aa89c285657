using System;
using System.Text.RegularExpressions;

namespace Launchpad.Common.Enums
{
    /// <summary>
    /// Dedicated patch class. This class is used to indicate how a certain patch version will be created and what files it will reference.
    /// </summary>
    public class Patch
    {   
        /// <summary>
        /// Constructor for the Patch class
        /// </summary>
        /// <param name="fullName">Complete name of the patch; can be game_release-YYYY-M-DD, game_release-YYYY-M-DD_hotfix-x or even game_release-YYYY-M-DD_x.zip</param>
        public Patch(string fullName)
        {
            // Every run of other characters than digits becomes one dot, so the date and the hotfix
            // number form a dotted version: game_release-2012-3-15_2.zip gives 2012.3.15.2.
            Version.TryParse( Regex.Replace(fullName, @"[^0-9]+", ".").Trim('.'), out var version);
            // A failed parse leaves Version null instead of throwing.
            Version = version;
            Name = fullName;
        }

        public Version Version { get; set; }
        public string Name { get; set; }
    }
}
