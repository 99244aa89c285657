/*
 * Tests of the back end program, started by ServiceFixture: the clients' packages through
 * ProxyFactory.
 */
using System.Linq;
using LaunchPad.Common.DataContracts;
using LaunchPad.Common.Factory;
using LaunchPad.Service;
using Xunit;
using Version = LaunchPad.Common.DataContracts.Version;

namespace LaunchPad.Tests
{
	/// <summary>
	/// This class gets its own fixture, and so its own back end on a fresh copy of the data, apart
	/// from ConsoleTests.
	/// </summary>
	public class ServiceTests : IClassFixture < ServiceFixture >
	{
		private readonly ServiceFixture _service;

		public ServiceTests ( ServiceFixture service )
		{
			_service = service;
		}

		[Fact]
		public void AnIPhonePackageHoldsWhatFitsTheIPhone ( )
		{
			using ( var factory = new ProxyFactory ( "", "" ) ) {
				var package = factory.GetService < IClientService > ( _service.BaseAddress + "/client" ).GetContentForiOSiPhone ( "5.0" );
				// Of the five contents, only Mail (iOS 5.0 iPhone) and Everyone (null platform)
				// fit, in store order.
				Assert.Equal ( new [] { "Mail", "Everyone" }, package.Contents.Select ( c => c.Name ) );
				// Mail sits in category 1 and Everyone in category 3, so only these two categories
				// are left.
				Assert.Equal ( new [] { "Business", "Training" }, package.Categories.Select ( c => c.Name ) );
				// Each link keeps only its fitting content IDs, and links left empty are dropped.
				Assert.Equal ( new [] { 1 }, package.CategoryContents [ 0 ].ContentIDs );
				Assert.Equal ( new [] { 4 }, package.CategoryContents [ 1 ].ContentIDs );
				// Lang comes from the config that the fixture writes.
				Assert.Equal ( "en", package.Lang );
			}
		}

		[Fact]
		public void VersionsAreReadWithinTheirOS ( )
		{
			Assert.Equal ( Version.iOS5_0, ClientService.GetVersion ( OS.iOS, "5.0" ) );
			Assert.Equal ( Version.GingerBread2_3, ClientService.GetVersion ( OS.Android, "2.3" ) );
			// "2.3" names an Android version, which lies outside iOS's hundreds block, so nothing
			// matches.
			Assert.Equal ( Version.Unknown, ClientService.GetVersion ( OS.iOS, "2.3" ) );
			Assert.Equal ( Version.Unknown, ClientService.GetVersion ( OS.iOS, "0" ) );
		}
	}
}
