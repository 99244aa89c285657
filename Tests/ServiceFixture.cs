/*
 * Starts the back end program as a user would, on a free port and a fresh data file that holds a
 * few contents, for the tests of both services; stops it when they are done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LaunchPad.Common.DataContracts;
using LaunchPad.Service;
using Version = LaunchPad.Common.DataContracts.Version;

namespace LaunchPad.Tests
{
	public class ServiceFixture : IDisposable
	{
		/// <summary>
		/// Set in the constructor from a free port; the data file and the icon folder are fresh
		/// temporary paths.
		/// </summary>
		public readonly string BaseAddress;
		public readonly string DataFile = Path.GetTempFileName ( );
		public readonly string IconFolder = Path.Combine ( Path.GetTempPath ( ), Path.GetRandomFileName ( ) );
		private Process _program;

		public ServiceFixture ( )
		{
			// Port 0 lets the system pick a free port. The listener is stopped again so that the
			// program can bind that port.
			var listener = new TcpListener ( IPAddress.Loopback, 0 );
			listener.Start ( );
			BaseAddress = "http://localhost:" + ( ( IPEndPoint )listener.LocalEndpoint ).Port;
			listener.Stop ( );
			// data.json must sit in the test domain's base folder beside LaunchPad.Service.exe.
			File.Copy ( Program.GetPath ( "data.json" ), DataFile, true );
			var store = Store.Load ( DataFile );
			// Mail fits iOS 5.0 iPhones only, Maps Android 2.3 phones only, Notes iOS 4.0 iPhones
			// only, Everyone every platform (null), and Tablets any iPad.
			AddContent ( store, 1, "Mail", new Platform ( OS.iOS, Version.iOS5_0, Target.iPhone ), 1, GroupType.Apps );
			AddContent ( store, 2, "Maps", new Platform ( OS.Android, Version.GingerBread2_3, Target.Android_Phone ), 2, GroupType.Apps );
			AddContent ( store, 3, "Notes", new Platform ( OS.iOS, Version.iOS4_0, Target.iPhone ), 1, GroupType.Docs );
			AddContent ( store, 4, "Everyone", null, 3, GroupType.Links );
			AddContent ( store, 5, "Tablets", new Platform ( OS.All, Version.All, Target.iPad ), 3, GroupType.Apps );
			store.Save ( );
			// The config is written beside the executable, so the program reads these settings
			// when it starts. It has no Settings key.
			File.WriteAllText ( Program.GetPath ( "LaunchPad.Service.exe.config" ), string.Format ( "<configuration><appSettings>"
				+ "<add key='BaseAddress' value='{0}'/><add key='DataFile' value='{1}'/><add key='Lang' value='en'/>"
				+ "<add key='IconFolder' value='{2}'/><add key='IconUrl' value='/icons/'/>"
				+ "<add key='LdapPath' value='LDAP://localhost:3890/dc=example,dc=com'/>"
				+ "</appSettings></configuration>", BaseAddress, DataFile, IconFolder ) );
			Start ( );
		}

		private static void AddContent ( Store store, int id, string name, Platform platform, int categoryId, GroupType type )
		{
			store.Contents.Add ( new Content { ID = id, Name = name, platform = platform, GroupType = type } );
			// data.json must already hold links for categories 1 to 3, otherwise Find returns null
			// and this line throws.
			store.CategoryContents.Find ( l => l.CategoryID == categoryId ).ContentIDs.Add ( id );
		}

		public void Start ( )
		{
			// Standard output is redirected so that Start can wait for the program's first line.
			_program = Process.Start ( new ProcessStartInfo ( "mono", Program.GetPath ( "LaunchPad.Service.exe" ) ) {
				UseShellExecute = false,
				RedirectStandardOutput = true
			} );
			// The program says where it serves once its hosts are open.
			_program.StandardOutput.ReadLine ( );
		}

		public void Dispose ( )
		{
			// Killing the program and waiting for it to exit lets the next fixture start on a
			// fresh port and config.
			_program.Kill ( );
			_program.WaitForExit ( );
		}
	}
}
