/*
 * REST contract for mobile clients: four GET operations returning a Package, where the device
 * comes from a fixed last path segment and the OS version from the {version} segment as a raw
 * string.
 */
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace LaunchPad.Common.DataContracts
{
	[ServiceContract]
	public interface IClientService
	{
		#region Content for Platforms
		/// <summary>
		/// Retrieves a package of launch pad artifacts based on a given iOS device.
		/// 
		/// The returned package of artifacts would be all the artifacts from the
		/// catalog associated with the given iOS platform.
		/// 
		/// The package consists of categories, content, and optionally, settings - 
		/// basically everything needed to draw the launch pad and respond to 
		/// user events.
		/// </summary>
		/// <param name="version"></param>
		[OperationContract, WebGet ( UriTemplate = "platform/ios/{version}/iphone", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json ), Description ( "Retrieves a package for iOS iPhone" )]
		Package GetContentForiOSiPhone ( string version );

		/// <summary>
		/// Same shape as the iPhone call with only the final segment changed, e.g. GET
		/// platform/ios/5.0/ipad binds version to "5.0".
		/// </summary>
		[OperationContract, WebGet ( UriTemplate = "platform/ios/{version}/ipad", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json ), Description ( "Retrieves a package for iOS iPad" )]
		Package GetContentForiOSiPad ( string version );

		/// <summary>
		/// The Android operations end in android_phone and android_tablet; Bare style returns the
		/// Package object itself, not wrapped in an outer JSON member.
		/// </summary>
		[OperationContract, WebGet ( UriTemplate = "platform/android/{version}/android_phone", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json ), Description ( "Retrieves a package for Android phone" )]
		Package GetContentForAndroidPhone ( string version );

		[OperationContract, WebGet ( UriTemplate = "platform/android/{version}/android_tablet", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json ), Description ( "Retrieves a package for Android tablet" )]
		Package GetContentForAndroidTablet ( string version );
		#endregion
	}
}
