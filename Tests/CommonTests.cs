/*
 * Tests of what runs without the back end: redirector.exe, User's names from distinguished names,
 * Patch's version from its name, and ProxyFactory's cache of channel factories.
 */
using System;
using System.IO;
using System.ServiceModel;
using GtkSharpInstaller;
using Launchpad.Common.Enums;
using LaunchPad.Common.DataContracts;
using LaunchPad.Common.Factory;
using Xunit;

// Tests share ProxyFactory's static cache, the console and one running back end: one at a time.
[assembly: CollectionBehavior ( DisableTestParallelization = true )]

namespace LaunchPad.Tests
{
	public class CommonTests
	{
		[Fact]
		public void RedirectorWritesTheProgramsOutputIntoTheFile ( )
		{
			var file = Path.GetTempFileName ( );
			// Runs /bin/pwd through the redirector with two arguments, the program and the output
			// file, and expects exit code 0. Trim drops the newline that pwd ends its output with.
			Assert.Equal ( 0, Redirector.Main ( new [] { "/bin/pwd", file } ) );
			Assert.Equal ( Directory.GetCurrentDirectory ( ), File.ReadAllText ( file ).Trim ( ) );
		}

		/// <summary>
		/// Swaps standard error for a StringWriter so the usage text can be read back.
		/// </summary>
		[Fact]
		public void RedirectorAnswersAWrongArgumentCountWithItsUsage ( )
		{
			var error = new StringWriter ( );
			Console.SetError ( error );
			// With only one argument the redirector is expected to answer 1 and print its usage
			// instead of running the program.
			Assert.Equal ( 1, Redirector.Main ( new [] { "/bin/pwd" } ) );
			Assert.Contains ( "Usage: redirector.exe <program> <file>", error.ToString ( ) );
		}

		[Fact]
		public void UserTakesItsNameFromTheFirstComponent ( )
		{
			// The name is expected to be the value of the first component, here "CN=Sales".
			var group = new User ( "CN=Sales,OU=Groups,DC=example,DC=com", UserType.Group );
			Assert.Equal ( "Sales", group.Name );
			Assert.True ( group.IsUserGroup );
			// The first component may also be OU. IsUserGroup follows the UserType passed in, not
			// the component's kind.
			var unit = new User ( "OU=People,DC=example,DC=com", UserType.User );
			Assert.Equal ( "People", unit.Name );
			Assert.False ( unit.IsUserGroup );
			// A name that starts with DC is expected to give an empty Name.
			Assert.Equal ( "", new User ( "DC=example,DC=com", UserType.User ).Name );
		}

		[Fact]
		public void PatchTakesItsVersionFromTheDateInItsName ( )
		{
			// The three dash-separated numbers after the name become major, minor and build.
			Assert.Equal ( new System.Version ( 2012, 3, 15 ), new Patch ( "game_release-2012-3-15" ).Version );
			// A "_2" suffix becomes the fourth component, and ".zip" is ignored.
			Assert.Equal ( new System.Version ( 2012, 3, 15, 2 ), new Patch ( "game_release-2012-3-15_2.zip" ).Version );
		}

		[Fact]
		public void ProxyFactoryCachesOneFactoryPerContractCredentialAndAddress ( )
		{
			using ( var factory = new ProxyFactory ( "svc", "secret", "CORP" ) ) {
				factory.GetService < IClientService > ( "http://localhost:1/client" );
				factory.GetService < IClientService > ( "http://localhost:1/client" );
				// A second ProxyFactory with another user name shares the same static cache but
				// adds its own entry, because the key holds the contract's name, the user name,
				// the domain and the address, but not the password.
				new ProxyFactory ( "other", "secret", "CORP" ).GetService < IClientService > ( "http://localhost:1/client" );
				factory.GetService < IConsoleService > ( "http://localhost:1/console" );
				factory.GetService < IClientService > ( "http://localhost:2/client" );
				Assert.Equal ( 4, ProxyFactory.Factories.Count );
				var cached = ProxyFactory.Factories [ "IClientServicesvcCORPhttp://localhost:1/client" ];
				Assert.Equal ( "IClientServicesvcCORPhttp://localhost:1/client", cached.GetKey ( ) );
				// Disposing one factory is expected to empty the whole static cache, including the
				// entry added by the other factory, and to close the cached ChannelFactory. The
				// using block then disposes it a second time.
				factory.Dispose ( );
				Assert.Empty ( ProxyFactory.Factories );
				Assert.Equal ( CommunicationState.Closed, cached.State );
			}
		}

		[Fact]
		public void ProxyFactoryClosesAFaultedChannelAndDropsAFaultedFactory ( )
		{
			using ( var factory = new ProxyFactory ( "svc", "secret", "CORP" ) ) {
				var channel = ( IClientChannel )factory.GetService < IClientService > ( "http://localhost:1/client" );
				var key = "IClientServicesvcCORPhttp://localhost:1/client";
				// The fault handlers are called directly, so no running service is needed. A
				// faulted channel should end closed, and a faulted factory should leave the cache.
				ProxyFactory.ChannelFaulted ( channel, EventArgs.Empty );
				ProxyFactory.FactoryFaulted ( ProxyFactory.Factories [ key ], EventArgs.Empty );
				Assert.Equal ( CommunicationState.Closed, channel.State );
				Assert.False ( ProxyFactory.Factories.ContainsKey ( key ) );
			}
		}
	}
}
