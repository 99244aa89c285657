/*
 * The mobile clients' service: each route fixes the OS and the target, the {version} segment gives
 * the version within that OS, and the package holds what fits that platform.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using LaunchPad.Common.Data_Contracts;
using LaunchPad.Common.DataContracts;
using Version = LaunchPad.Common.DataContracts.Version;

namespace LaunchPad.Service
{
	[ServiceBehavior ( InstanceContextMode = InstanceContextMode.Single )]
	public class ClientService : IClientService
	{
		private readonly Store _store;

		public ClientService ( Store store )
		{
			_store = store;
		}

		public Package GetContentForiOSiPhone ( string version )
		{
			return GetPackage ( OS.iOS, version, Target.iPhone );
		}

		public Package GetContentForiOSiPad ( string version )
		{
			return GetPackage ( OS.iOS, version, Target.iPad );
		}

		public Package GetContentForAndroidPhone ( string version )
		{
			return GetPackage ( OS.Android, version, Target.Android_Phone );
		}

		public Package GetContentForAndroidTablet ( string version )
		{
			return GetPackage ( OS.Android, version, Target.Android_Tablet );
		}

		/// <summary>
		/// The version of the OS's hundreds block whose number follows its name: "5.0" within iOS
		/// gives iOS5_0, "2.3" within Android GingerBread2_3; no match gives Unknown.
		/// </summary>
		public static Version GetVersion ( OS os, string version )
		{
			return Enum.GetValues ( typeof ( Version ) ).Cast < Version > ( ).FirstOrDefault ( v =>
				( int )v / 100 == ( int )os / 100 && Regex.Replace ( v.ToString ( ), "^[A-Za-z]+", "" ) == version.Replace ( '.', '_' ) );
		}

		/// <summary>
		/// A null platform fits all; else each of OS, Version and Target is All or the request's.
		/// </summary>
		public static bool Fits ( Platform platform, Platform request )
		{
			return platform == null || ( ( platform.OS == OS.All || platform.OS == request.OS )
				&& ( platform.Version == Version.All || platform.Version == request.Version )
				&& ( platform.Target == Target.All || platform.Target == request.Target ) );
		}

		private Package GetPackage ( OS os, string version, Target target )
		{
			var request = new Platform ( os, GetVersion ( os, version ), target );
			var contents = _store.Contents.Where ( c => Fits ( c.platform, request ) ).ToList ( );
			var links = _store.CategoryContents.Select ( l => new CategoryContents {
				CategoryID = l.CategoryID,
				ContentIDs = l.ContentIDs.Where ( id => contents.Any ( c => c.ID == id ) ).ToList ( )
			} ).Where ( l => l.ContentIDs.Any ( ) ).ToList ( );
			return new Package {
				Lang = ConfigurationManager.AppSettings [ "Lang" ],
				Settings = ConfigurationManager.AppSettings [ "Settings" ],
				Categories = _store.Categories.Where ( c => links.Any ( l => l.CategoryID == c.ID ) ).ToList ( ),
				Contents = contents,
				CategoryContents = links
			};
		}
	}
}
