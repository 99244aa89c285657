/*
 * Tests of the console's service on the back end program that ServiceFixture starts: reads through
 * ProxyFactory, changes over plain HTTP (Mono's WCF client cannot post a JSON body), and what the
 * program wrote back read from its data file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using LaunchPad.Common.DataContracts;
using LaunchPad.Common.Factory;
using LaunchPad.Service;
using Xunit;
using Version = LaunchPad.Common.DataContracts.Version;

namespace LaunchPad.Tests
{
	/// <summary>
	/// The class fixture starts one back end for all tests in this class, so their changes add up
	/// on one store. Each test creates its own catalogs and checks only contents that the others
	/// leave in place.
	/// </summary>
	public class ConsoleTests : IClassFixture < ServiceFixture >, IDisposable
	{
		private readonly ServiceFixture _service;
		/// <summary>
		/// Empty credentials, since the back end started by the fixture checks none.
		/// </summary>
		private readonly ProxyFactory _factory = new ProxyFactory ( "", "" );

		public ConsoleTests ( ServiceFixture service )
		{
			_service = service;
		}

		public void Dispose ( )
		{
			_factory.Dispose ( );
		}

		/// <summary>
		/// Read calls go through ProxyFactory's cached channel; changes go over WebClient in Post.
		/// </summary>
		private IConsoleService Console
		{
			get { return _factory.GetService < IConsoleService > ( _service.BaseAddress + "/console" ); }
		}

		private string Get ( string route )
		{
			return new WebClient ( ).DownloadString ( _service.BaseAddress + "/console/" + route );
		}

		/// <summary>
		/// A call with no body goes as a form: Mono's host fails on an empty JSON body.
		/// </summary>
		private string Post ( string route, string body, string type = "application/json" )
		{
			var web = new WebClient ( );
			web.Headers [ HttpRequestHeader.ContentType ] = body == "" ? "application/x-www-form-urlencoded" : type;
			return web.UploadString ( _service.BaseAddress + "/console/" + route, body );
		}

		/// <summary>
		/// WebClient throws a WebException for an error status, so the status code is read from the
		/// response that the exception carries.
		/// </summary>
		private HttpStatusCode StatusOf ( Action call )
		{
			try {
				call ( );
				return HttpStatusCode.OK;
			} catch ( WebException e ) {
				using ( var response = ( HttpWebResponse )e.Response ) {
					return response.StatusCode;
				}
			}
		}

		private int CreateCatalog ( string contents )
		{
			// The service answers with the new catalog's ID, which is parsed from the response
			// body.
			return int.Parse ( Post ( "LaunchPad/catalog", "{\"Name\":\"Field\",\"Description\":\"Sales staff\",\"Contents\":[" + contents + "]}" ) );
		}

		[Fact]
		public void CategoriesListTheirContentsByType ( )
		{
			// Category Business holds Mail (Apps) and Notes (Docs) from the fixture, and the
			// groups are expected in that order.
			var business = Console.GetAllCategoriesWithContents ( ).Single ( c => c.Name == "Business" );
			Assert.Equal ( new [] { "Apps", "Docs" }, business.ContentsByType.Select ( g => g.GroupType.ToString ( ) ) );
			Assert.Equal ( "Notes", business.ContentsByType [ 1 ].Contents.Single ( ).Name );
		}

		[Fact]
		public void CatalogsAreCreatedChangedAndDeleted ( )
		{
			// Catalog contents are stored in store order, so IDs 1 and 3 read back as Mail and
			// Notes.
			var id = CreateCatalog ( "{\"ID\":1},{\"ID\":3}" );
			var catalog = Console.GetCatalog ( id.ToString ( ) );
			Assert.Equal ( new [] { "Mail", "Notes" }, catalog.Contents.Select ( c => c.Name ) );
			Assert.Contains ( Console.GetAllCatalogs ( ), c => c.ID == id && c.Name == "Field" );
			Post ( "LaunchPad/catalog/update/" + id, "{\"Name\":\"Office\",\"Description\":\"All staff\"}" );
			// The contents are replaced with 3 (Notes) and 5 (Tablets). The next call removes 5,
			// which leaves only Notes.
			Post ( "LaunchPad/catalogcontents", "{\"ID\":" + id + ",\"Contents\":[{\"ID\":3},{\"ID\":5}]}" );
			Post ( "LaunchPad/cataloginfo/delete/library", "{\"ID\":" + id + ",\"Contents\":[{\"ID\":5}]}" );
			// Reading the data file checks what the program wrote back, not just its memory.
			catalog = Store.Load ( _service.DataFile ).Catalogs.Single ( c => c.ID == id );
			Assert.Equal ( "Office", catalog.Name );
			Assert.Equal ( "All staff", catalog.Description );
			Assert.Equal ( "Notes", catalog.Contents.Single ( ).Name );
			// An empty body goes as a form, and the delete route needs no body.
			Post ( "LaunchPad/catalog/delete/" + id, "" );
			Assert.Equal ( HttpStatusCode.NotFound, StatusOf ( ( ) => Get ( "LaunchPad/catalog/" + id ) ) );
		}

		[Fact]
		public void ContentIsSavedWithItsCheckedCategories ( )
		{
			// {0}, {1} and {2} stand for the ID, the name and whether category 2 is checked;
			// category 3 is always checked.
			var json = "{\"content\":{\"ID\":{0},\"Name\":\"{1}\"},\"categoryForBinding\":[{\"ID\":2,\"IsChecked\":{2}},{\"ID\":3,\"IsChecked\":true}]}";
			// ID 0 matches no stored content, so the content is added under the highest stored ID
			// plus one, which is above the fixture's 1 to 5.
			var id = int.Parse ( Post ( "LaunchPad/SaveContent", json.Replace ( "{0}", "0" ).Replace ( "{1}", "Wiki" ).Replace ( "{2}", "true" ) ) );
			Assert.True ( id > 5 );
			// Three categories in store order: the first is unchecked, and 2 and 3 are checked as
			// posted.
			Assert.Equal ( new [] { false, true, true }, Console.GetContent ( id ).categoryForBinding.Select ( c => c.IsChecked ) );
			// Posting the same ID again replaces the content and unchecks category 2. The same ID
			// comes back.
			Assert.Equal ( id.ToString ( ), Post ( "LaunchPad/SaveContent", json.Replace ( "{0}", id.ToString ( ) ).Replace ( "{1}", "Team wiki" ).Replace ( "{2}", "false" ) ) );
			var saved = Console.GetContent ( id );
			Assert.Equal ( "Team wiki", saved.content.Name );
			Assert.Equal ( new [] { false, false, true }, saved.categoryForBinding.Select ( c => c.IsChecked ) );
			// Replacing must not add a second copy to the data file.
			Assert.Single ( Store.Load ( _service.DataFile ).Contents, c => c.ID == id );
		}

		[Fact]
		public void RemovedContentLeavesItsCategoriesAndCatalogs ( )
		{
			// The catalog holds Maps (ID 2) and Mail (ID 1). Removing Maps must drop it from the
			// contents, from every category link and from this catalog.
			var catalogId = CreateCatalog ( "{\"ID\":2},{\"ID\":1}" );
			// RemoveContent is reached with a plain GET and the ID in the query.
			Get ( "LaunchPad/RemoveContent?contentId=2" );
			var store = Store.Load ( _service.DataFile );
			Assert.DoesNotContain ( store.Contents, c => c.ID == 2 );
			Assert.DoesNotContain ( store.CategoryContents, l => l.ContentIDs.Contains ( 2 ) );
			Assert.Equal ( "Mail", store.Catalogs.Single ( c => c.ID == catalogId ).Contents.Single ( ).Name );
		}

		[Fact]
		public void UnknownIDsAnswerNotFound ( )
		{
			// No catalog or content has ID 99; the highest ID added by these tests stays far below
			// it.
			Assert.Equal ( HttpStatusCode.NotFound, StatusOf ( ( ) => Get ( "LaunchPad/catalog/99" ) ) );
			Assert.Equal ( HttpStatusCode.NotFound, StatusOf ( ( ) => Get ( "LaunchPad/content?contentId=99" ) ) );
			Assert.Equal ( HttpStatusCode.NotFound, StatusOf ( ( ) => Post ( "LaunchPad/catalog/update/99", "{\"Name\":\"x\"}" ) ) );
			// Posting an icon for an unknown content must still answer 404.
			Assert.Equal ( HttpStatusCode.NotFound, StatusOf ( ( ) => Post ( "LaunchPad/content/99/icon", "icon", "image/png" ) ) );
		}

		[Fact]
		public void PlatformsComeFromTheDataFile ( )
		{
			// The twenty platforms come from data.json. The fixture adds none.
			Assert.Equal ( 20, Console.GetAllPlatforms ( ).Count );
			Assert.Contains ( Console.GetAllPlatforms ( ), p => p.OS == OS.iOS && p.Version == Version.iOS5_0 && p.Target == Target.iPad );
		}

		[Fact]
		public void AnIconIsWrittenAndGivenToItsContent ( )
		{
			// The URL is IconUrl "/icons/" followed by the ID and ".png". The body is plain text,
			// since the bytes are only copied to the file.
			Assert.Contains ( "/icons/1.png", Post ( "LaunchPad/content/1/icon", "PNG icon", "image/png" ) );
			Assert.Equal ( "PNG icon", File.ReadAllText ( Path.Combine ( _service.IconFolder, "1.png" ) ) );
			Assert.Equal ( "/icons/1.png", Console.GetContent ( 1 ).content.Icon );
		}

		[Fact]
		public void DetailRowsJoinCategoriesAndUsers ( )
		{
			var id = CreateCatalog ( "{\"ID\":1},{\"ID\":3}" );
			// This route has no LaunchPad prefix.
			Post ( "SaveCatalogUsers", "{\"ID\":" + id + ",\"Users\":[{\"DistinguishedName\":\"cn=A,dc=x\"},{\"DistinguishedName\":\"cn=B,dc=x\"}]}" );
			// Of Mail (Apps) and Notes (Docs), only Notes is of type Docs. Its only category is
			// Business.
			var row = Console.GetContentsByCatalogIdAndContentType ( id, "Docs" ).Single ( );
			Assert.Equal ( "Notes", row.Name );
			Assert.Equal ( "Docs", row.Type );
			Assert.Equal ( "Business", row.CategoryName );
			Assert.Equal ( "cn=A,dc=x; cn=B,dc=x", row.DistinguishedName );
			// The type may also be given as a number: "0" is expected to parse to Apps, which
			// matches only Mail in this catalog.
			Assert.Equal ( "Mail", Console.GetContentsByCatalogIdAndContentType ( id, "0" ).Single ( ).Name );
		}

		[Fact]
		public void SearchFindsDirectoryUsersAndGroupsByPartOfTheirNames ( )
		{
			// Needs a directory server at the LdapPath that the fixture writes, holding a person
			// "Alice Smith" and a group "Sales", both matched by cn=*al*.
			var found = Console.SearchADUser ( "al" );
			Assert.Equal ( new [] { "Alice Smith", "Sales" }, found.Select ( u => u.Name ) );
			Assert.Equal ( new [] { false, true }, found.Select ( u => u.IsUserGroup ) );
		}

		[Fact]
		public void CatalogUsersAreSavedOnceListedAndDeleted ( )
		{
			var id = CreateCatalog ( "" );
			var alice = "{\"DistinguishedName\":\"cn=Alice Smith,ou=People,dc=example,dc=com\",\"Name\":\"Alice Smith\"}";
			var sales = "{\"DistinguishedName\":\"cn=Sales,ou=Groups,dc=example,dc=com\",\"Name\":\"Sales\",\"IsUserGroup\":true}";
			// Alice is posted twice in one call but stored once.
			Post ( "SaveCatalogUsers", "{\"ID\":" + id + ",\"Users\":[" + alice + "," + alice + "]}" );
			// Alice is already stored and is skipped, so only Sales is added.
			Post ( "SaveCatalogUsers", "{\"ID\":" + id + ",\"Users\":[" + alice + "," + sales + "]}" );
			Assert.Equal ( new [] { "Alice Smith", "Sales" }, Console.GetCatalogUsers ( id ).Select ( u => u.Name ) );
			// Users are deleted by distinguished name.
			Post ( "LaunchPad/cataloginfo/delete/users", "{\"ID\":" + id + ",\"Users\":[" + alice + "]}" );
			Assert.Equal ( "Sales", Console.GetCatalogUsers ( id ).Single ( ).Name );
		}
	}
}
