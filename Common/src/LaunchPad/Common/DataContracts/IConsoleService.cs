/*
 * REST contract for the admin console, covering catalogs, content, platforms, icons and directory
 * users. Reads use WebGet and changes, including deletes, go through POST, except RemoveContent,
 * which is a GET. Wrapped operations return their result inside a JSON object keyed by the
 * operation name plus "Result", while Bare ones return the value itself, so clients must read each
 * by its style. Templates without a leading /LaunchPad sit directly under the service base
 * address.
 */
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace LaunchPad.Common.DataContracts
{
	[ServiceContract]
	public interface IConsoleService
	{
		#region Categories
		/// <summary>
		/// Wrapped, so the list arrives as {"GetAllCategoriesWithContentsResult": [...]}.
		/// </summary>
		[OperationContract]
		[WebGet ( UriTemplate = "/LaunchPad/AllCategoriesWithContents", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		List < CategoryWithContents > GetAllCategoriesWithContents ( );

		#region Catalogue
		/// <summary>
		/// Path variables bind only to string parameters, which is why id is a string here and in
		/// the update and delete operations.
		/// </summary>
		[OperationContract]
		[WebGet ( UriTemplate = "/LaunchPad/catalog/{id}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare )]
		CatalogInfo GetCatalog ( string id );

		/// <summary>
		/// The CatalogInfo JSON is the whole request body, and the returned int is sent as a bare
		/// JSON number.
		/// </summary>
		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/catalog", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		int CreateCatalog ( CatalogInfo catalog );

		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/catalogcontents", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		void SaveCatalogContents ( Catalog catalog );

		/// <summary>
		/// Bare style allows one body parameter, so catalog comes from the body and id must stay
		/// bound by the template.
		/// </summary>
		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/catalog/update/{id}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		void UpdateCatalog ( Catalog catalog, string id );

		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/catalog/delete/{id}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		void DeleteCatalog ( string id );

		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/cataloginfo/delete/library", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		void DeleteCatalogLibrary ( CatalogInfo catalog );

		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/cataloginfo/delete/users", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		void DeleteCatalogUsers ( CatalogInfo catalog );
		#endregion

		#region Content
		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/SaveContent", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		int CreateContent ( ContentWithCategoryList contentWithCategoryList );


		/// <summary>
		/// Query variables can bind to int, so contentId is converted from the query string; a
		/// non-numeric value fails before the operation runs.
		/// </summary>
		[WebGet ( UriTemplate = "/LaunchPad/content?contentId={contentId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		[OperationContract]
		ContentWithCategoryList GetContent ( int contentId );

		[WebGet ( UriTemplate = "/LaunchPad/RemoveContent?contentId={contentId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		[OperationContract]
		void RemoveContent ( int contentId );
		#endregion

		#region Platform
		[WebGet ( UriTemplate = "/LaunchPad/platform", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		[OperationContract]
		List < Platform > GetAllPlatforms ( );

		#endregion

		#region Icon
		/// <summary>
		/// A Stream parameter takes the raw request body, so the icon bytes are posted as is, with
		/// the id from the path; no ResponseFormat is set, so the string returns in the endpoint's
		/// default format.
		/// </summary>
		[OperationContract]
		[WebInvoke ( UriTemplate = "/LaunchPad/content/{id}/icon", RequestFormat = WebMessageFormat.Json, Method = "POST" )]
		string SaveContentIcon ( string id, Stream icon );
		#endregion

		/// <summary>
		/// catalogId is parsed from the query as an int, while contentType arrives as the raw
		/// string.
		/// </summary>
		[OperationContract]
		[WebGet ( UriTemplate = "GetContentsByCatalogIdAndContentType?catalogId={catalogId}&contentType={contentType}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		List<ContentInDetailView> GetContentsByCatalogIdAndContentType ( int catalogId, string contentType );

		#endregion

		#region Users
		[OperationContract]
		[WebGet ( UriTemplate = "GetCatalogUsers?catalogId={catalogId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		List < User > GetCatalogUsers ( int catalogId );

		[OperationContract]
		[WebGet ( UriTemplate = "GetAllCatalogs", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		List < Catalog > GetAllCatalogs ( );

		/// <summary>
		/// username comes from the query string; results are User records for people or groups.
		/// </summary>
		[OperationContract]
		[WebGet ( UriTemplate = "SearchADUser?username={username}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped )]
		List < User > SearchADUser ( string username );

		[OperationContract]
		[WebInvoke ( UriTemplate = "SaveCatalogUsers", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST", BodyStyle = WebMessageBodyStyle.Bare )]
		void SaveCatalogUsers ( CatalogInfo catalog );
		#endregion
	}
}
