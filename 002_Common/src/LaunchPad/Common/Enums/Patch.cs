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
            // Only letters and underscores are stripped, so digits, dots and hyphens remain and
            // must form a dotted version to parse.
            Version.TryParse( Regex.Replace(fullName, @"[a-zA-Z_]", ""), out var version);
            // A failed parse leaves Version null instead of throwing.
            Version = version;
            Name = fullName;
        }

        public Version Version { get; set; }
        public string Name { get; set; }
    }
}
