/*
 * Tests of what runs without the back end: redirector.exe, User's names from distinguished names,
 * and ProxyFactory's cache of channel factories.
 */
using System;
using System.IO;
using GtkSharpInstaller;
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
			Assert.Equal ( 0, Redirector.Main ( new [] { "/bin/pwd", file } ) );
			Assert.Equal ( Directory.GetCurrentDirectory ( ), File.ReadAllText ( file ).Trim ( ) );
		}

		[Fact]
		public void RedirectorAnswersAWrongArgumentCountWithItsUsage ( )
		{
			var error = new StringWriter ( );
			Console.SetError ( error );
			Assert.Equal ( 1, Redirector.Main ( new [] { "/bin/pwd" } ) );
			Assert.Contains ( "Usage: redirector.exe <program> <file>", error.ToString ( ) );
		}

		[Fact]
		public void UserTakesItsNameFromTheFirstComponent ( )
		{
			var group = new User ( "CN=Sales,OU=Groups,DC=example,DC=com", UserType.Group );
			Assert.Equal ( "Sales", group.Name );
			Assert.True ( group.IsUserGroup );
			var unit = new User ( "OU=People,DC=example,DC=com", UserType.User );
			Assert.Equal ( "People", unit.Name );
			Assert.False ( unit.IsUserGroup );
			Assert.Equal ( "", new User ( "DC=example,DC=com", UserType.User ).Name );
		}

		[Fact]
		public void ProxyFactoryCachesOneFactoryPerContractAndCredential ( )
		{
			using ( var factory = new ProxyFactory ( "svc", "secret", "CORP" ) ) {
				factory.GetService < IClientService > ( "http://localhost:1/client" );
				factory.GetService < IClientService > ( "http://localhost:1/client" );
				new ProxyFactory ( "other", "secret", "CORP" ).GetService < IClientService > ( "http://localhost:1/client" );
				factory.GetService < IConsoleService > ( "http://localhost:1/console" );
				Assert.Equal ( 3, ProxyFactory.Factories.Count );
				var cached = ProxyFactory.Factories [ "IClientServicesvcCORP" ];
				Assert.Equal ( "IClientServicesvcCORP", cached.GetKey ( ) );
				factory.Dispose ( );
				Assert.Empty ( ProxyFactory.Factories );
				Assert.Equal ( System.ServiceModel.CommunicationState.Closed, cached.State );
			}
		}
	}
}
