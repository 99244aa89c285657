/*
 * The admin console's service: catalogs with their contents and directory users, contents with
 * their categories, platforms and icons, kept in the store shared with the clients' service.
 * An unknown ID answers 404.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using LaunchPad.Common.DataContracts;

namespace LaunchPad.Service
{
	[ServiceBehavior ( InstanceContextMode = InstanceContextMode.Single )]
	public class ConsoleService : IConsoleService
	{
		private readonly Store _store;

		public ConsoleService ( Store store )
		{
			_store = store;
		}

		public List < CategoryWithContents > GetAllCategoriesWithContents ( )
		{
			return _store.Categories.Select ( category => new CategoryWithContents {
				ID = category.ID,
				Name = category.Name,
				ContentsByType = _store.Contents.Where ( c => Holds ( category, c ) ).GroupBy ( c => c.GroupType )
					.Select ( g => new ContentsByType { GroupType = g.Key, Contents = g.ToList ( ) } ).ToList ( )
			} ).ToList ( );
		}

		public CatalogInfo GetCatalog ( string id )
		{
			return FindCatalog ( id );
		}

		public int CreateCatalog ( CatalogInfo catalog )
		{
			catalog.ID = _store.Catalogs.Select ( c => c.ID ).DefaultIfEmpty ( ).Max ( ) + 1;
			catalog.Contents = _store.GetContents ( catalog.Contents ?? new List < Content > ( ) );
			catalog.Users = catalog.Users ?? new List < User > ( );
			_store.Catalogs.Add ( catalog );
			_store.Save ( );
			return catalog.ID;
		}

		public void SaveCatalogContents ( Catalog catalog )
		{
			Change ( FindCatalog ( catalog.ID.ToString ( ) ), found => found.Contents = _store.GetContents ( catalog.Contents ) );
		}

		public void UpdateCatalog ( Catalog catalog, string id )
		{
			Change ( FindCatalog ( id ), found => {
				found.Name = catalog.Name;
				found.Description = catalog.Description;
			} );
		}

		public void DeleteCatalog ( string id )
		{
			Change ( FindCatalog ( id ), found => _store.Catalogs.Remove ( found ) );
		}

		public void DeleteCatalogLibrary ( CatalogInfo catalog )
		{
			Change ( FindCatalog ( catalog.ID.ToString ( ) ), found => found.Contents.RemoveAll ( c => catalog.Contents.Any ( g => g.ID == c.ID ) ) );
		}

		public void DeleteCatalogUsers ( CatalogInfo catalog )
		{
			Change ( FindCatalog ( catalog.ID.ToString ( ) ), found => found.Users.RemoveAll ( u => catalog.Users.Any ( g => g.DistinguishedName == u.DistinguishedName ) ) );
		}

		/// <summary>
		/// A content whose ID is not stored yet is added under a new ID, a stored one replaced, in
		/// its catalogs too; either way its categories become the checked ones.
		/// </summary>
		public int CreateContent ( ContentWithCategoryList contentWithCategoryList )
		{
			var content = contentWithCategoryList.content;
			var index = _store.Contents.FindIndex ( c => c.ID == content.ID );
			if ( index < 0 ) {
				content.ID = _store.Contents.Select ( c => c.ID ).DefaultIfEmpty ( ).Max ( ) + 1;
				_store.Contents.Add ( content );
			} else {
				_store.Contents [ index ] = content;
				_store.Catalogs.ForEach ( catalog => catalog.Contents = catalog.Contents.Select ( c => c.ID == content.ID ? content : c ).ToList ( ) );
			}
			foreach ( var link in _store.CategoryContents ) {
				link.ContentIDs.Remove ( content.ID );
				if ( contentWithCategoryList.categoryForBinding.Any ( c => c.IsChecked && c.ID == link.CategoryID ) ) {
					link.ContentIDs.Add ( content.ID );
				}
			}
			_store.Save ( );
			return content.ID;
		}

		public ContentWithCategoryList GetContent ( int contentId )
		{
			var content = FindContent ( contentId.ToString ( ) );
			return content == null ? null : new ContentWithCategoryList {
				content = content,
				categoryForBinding = _store.Categories.Select ( c => new CategoryForBinding { ID = c.ID, Name = c.Name, IsChecked = Holds ( c, content ) } ).ToList ( )
			};
		}

		public void RemoveContent ( int contentId )
		{
			Change ( FindContent ( contentId.ToString ( ) ), content => {
				_store.Contents.Remove ( content );
				_store.CategoryContents.ForEach ( l => l.ContentIDs.Remove ( content.ID ) );
				_store.Catalogs.ForEach ( c => c.Contents.Remove ( content ) );
			} );
		}

		public List < Platform > GetAllPlatforms ( )
		{
			return _store.Platforms;
		}

		/// <summary>
		/// Writes the icon into the IconFolder of the settings and gives the content its url path,
		/// under IconUrl.
		/// </summary>
		public string SaveContentIcon ( string id, Stream icon )
		{
			var content = FindContent ( id );
			if ( content == null ) {
				// Read, so that Mono's listener keeps the connection for the next request.
				icon.CopyTo ( Stream.Null );
				return null;
			}
			var folder = Program.GetPath ( ConfigurationManager.AppSettings [ "IconFolder" ] );
			Directory.CreateDirectory ( folder );
			using ( var file = File.Create ( Path.Combine ( folder, id + ".png" ) ) ) {
				icon.CopyTo ( file );
			}
			Change ( content, c => c.Icon = ConfigurationManager.AppSettings [ "IconUrl" ] + id + ".png" );
			return content.Icon;
		}

		/// <summary>
		/// One row per content of the catalog of that GroupType, given by name or number, with its
		/// categories' names and the catalog users' distinguished names each joined by "; ".
		/// </summary>
		public List < ContentInDetailView > GetContentsByCatalogIdAndContentType ( int catalogId, string contentType )
		{
			var catalog = FindCatalog ( catalogId.ToString ( ) );
			if ( catalog == null ) {
				return null;
			}
			var type = ( GroupType )Enum.Parse ( typeof ( GroupType ), contentType, true );
			return catalog.Contents.Where ( c => c.GroupType == type ).Select ( c => new ContentInDetailView {
				Name = c.Name,
				Type = type.ToString ( ),
				CategoryName = string.Join ( "; ", _store.Categories.Where ( g => Holds ( g, c ) ).Select ( g => g.Name ) ),
				DistinguishedName = string.Join ( "; ", catalog.Users.Select ( u => u.DistinguishedName ) )
			} ).ToList ( );
		}

		public List < User > GetCatalogUsers ( int catalogId )
		{
			var catalog = FindCatalog ( catalogId.ToString ( ) );
			return catalog == null ? null : catalog.Users;
		}

		public List < Catalog > GetAllCatalogs ( )
		{
			return _store.Catalogs.Select ( c => new Catalog { ID = c.ID, Name = c.Name, Description = c.Description, Contents = c.Contents } ).ToList ( );
		}

		/// <summary>
		/// Users and groups of the directory at LdapPath whose name holds the text: person and
		/// group in Active Directory, groupOfNames in OpenLDAP. The distinguished name follows the
		/// server in each result's path.
		/// </summary>
		public List < User > SearchADUser ( string username )
		{
			var root = new DirectoryEntry ( ConfigurationManager.AppSettings [ "LdapPath" ] );
			var filter = string.Format ( "(&(|(objectClass=person)(objectClass=group)(objectClass=groupOfNames))(cn=*{0}*))", username );
			return new DirectorySearcher ( root, filter ).FindAll ( ).Cast < SearchResult > ( ).Select ( r => new User (
				r.Path.Substring ( r.Path.IndexOf ( '/', "LDAP://".Length ) + 1 ),
				r.Properties [ "objectClass" ].Contains ( "person" ) ? UserType.User : UserType.Group ) ).ToList ( );
		}

		public void SaveCatalogUsers ( CatalogInfo catalog )
		{
			Change ( FindCatalog ( catalog.ID.ToString ( ) ), found => found.Users.AddRange ( catalog.Users
				.Where ( u => !found.Users.Any ( f => f.DistinguishedName == u.DistinguishedName ) )
				.GroupBy ( u => u.DistinguishedName ).Select ( g => g.First ( ) ) ) );
		}

		private bool Holds ( Category category, Content content )
		{
			return _store.CategoryContents.Any ( l => l.CategoryID == category.ID && l.ContentIDs.Contains ( content.ID ) );
		}

		private CatalogInfo FindCatalog ( string id )
		{
			return Found ( _store.Catalogs.Find ( c => c.ID.ToString ( ) == id ) );
		}

		private Content FindContent ( string id )
		{
			return Found ( _store.Contents.Find ( c => c.ID.ToString ( ) == id ) );
		}

		/// <summary>
		/// Answers 404 where nothing was found; Mono has no WebFaultException.
		/// </summary>
		private static T Found < T > ( T found ) where T : class
		{
			if ( found == null ) {
				WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.NotFound;
			}
			return found;
		}

		/// <summary>
		/// Makes the change on what was found and writes the store back.
		/// </summary>
		private void Change < T > ( T found, Action < T > change ) where T : class
		{
			if ( found != null ) {
				change ( found );
				_store.Save ( );
			}
		}
	}
}
