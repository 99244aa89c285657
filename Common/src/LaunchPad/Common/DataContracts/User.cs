/*
 * Describes a directory user or group by distinguished name, deriving a display name from a
 * leading CN= or OU= component.
 */
using System;
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class User
	{
		[DataMember]
		public bool IsUserGroup { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string DistinguishedName { get; set; }
        
		public User ( string distinguishedName, UserType userType )
		{
			string name = "";

			// Get Name
		    if ( distinguishedName.StartsWith ( "CN=", StringComparison.OrdinalIgnoreCase ) ) {
		        // Takes the text between the prefix and the first comma:
		        // "CN=Sales,OU=Groups,DC=example,DC=com" gives start 3, comma 8, length 5,
		        // "Sales"; with no comma the length is negative and Substring throws, and any
		        // other prefix leaves Name empty.
		        name = distinguishedName.Substring ( distinguishedName.IndexOf ( "CN=", StringComparison.OrdinalIgnoreCase ) + 3, distinguishedName.IndexOf ( "," ) - distinguishedName.IndexOf ( "CN=", StringComparison.OrdinalIgnoreCase ) - 3 );
		    }else if ( distinguishedName.StartsWith ( "OU=", StringComparison.OrdinalIgnoreCase ) ) {
		        name = distinguishedName.Substring ( distinguishedName.IndexOf ( "OU=", StringComparison.OrdinalIgnoreCase ) + 3, distinguishedName.IndexOf ( "," ) - distinguishedName.IndexOf ( "OU=", StringComparison.OrdinalIgnoreCase ) - 3 );
		    }

			// Instantiate
			DistinguishedName = distinguishedName;
			Name = name;
			IsUserGroup = ( userType == UserType.Group );
		}
	}
}
