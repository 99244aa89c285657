/*
 * Caches opened WCF channel factories for JSON web contracts and hands out client proxies from
 * them, sending a fixed NTLM Windows credential. GetService calls GetFactory, which builds a key
 * from the contract type, the credential and the endpoint address and looks it up in the static
 * Factories dictionary under SyncRoot. On a miss it creates, configures and opens a new
 * ChannelFactory<T>; GetService then creates a channel from it and hooks the channel's Faulted
 * event. The cache, binding and behavior are static, so every ProxyFactory instance shares them,
 * and FactoryFaulted drops a faulted factory from the cache.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace LaunchPad.Common.Factory
{
	public static class ChannelFactoryExtension
	{
		/// <summary>
		/// Returns the first generic argument of the runtime type, which for a
		/// ChannelFactory&lt;T&gt; is the contract T; a non-generic type has none and the indexing
		/// throws.
		/// </summary>
		public static Type GetGenericType ( this ChannelFactory channelFactory )
		{
			return channelFactory.GetType ( ).GetGenericArguments ( )[0];
		}

		public static string GetKey ( this IChannelFactory channelFactory )
		{
			return GetKey ( channelFactory as ChannelFactory );
		}

		public static string GetKey ( this ChannelFactory channelFactory )
		{
			var interfaceType = GetGenericType ( channelFactory );
			if ( channelFactory.Credentials == null ) {
				throw new ArgumentNullException ( "Could not find the ChannelFactory credentials to generate key" );
			}
			var clientCredentials = channelFactory.Credentials.Windows.ClientCredential;
			return GetKey ( clientCredentials, interfaceType, channelFactory.Endpoint.Address.Uri );
		}

		/// <summary>
		/// The key is the type's short name, user name, domain and address joined with no separator,
		/// e.g. IClientService, "svc", "CORP", http://localhost:1/client gives
		/// "IClientServicesvcCORPhttp://localhost:1/client"; namespace and password take no part.
		/// </summary>
		public static string GetKey ( this NetworkCredential networkCredential, Type type, Uri address )
		{
			return string.Format ( "{0}{1}{2}{3}", type.Name, networkCredential.UserName, networkCredential.Domain, address );
		}
	}

	public interface IProxyFactory : IDisposable
	{
		T GetService < T > ( string endpointAddress );
	}

	public class ProxyFactory : IProxyFactory
	{
		public static IDictionary < string, ChannelFactory > Factories =
			new Dictionary < string, ChannelFactory > ( );

		private static readonly object SyncRoot = new object ( );
		/// <summary>
		/// Shared by every factory: TransportCredentialOnly with Ntlm sends the Windows credential
		/// at the HTTP transport level, and the system default proxy is not used.
		/// </summary>
		private static readonly WebHttpBinding Binding = new WebHttpBinding
		{
			AllowCookies = true,
			Security =
			{
				Mode = WebHttpSecurityMode.TransportCredentialOnly,
				Transport =
				{
					ClientCredentialType = HttpClientCredentialType.Ntlm
				}
			},
			UseDefaultWebProxy = false,
		};
		/// <summary>
		/// Lets the client map calls to the WebGet/WebInvoke templates; these Bare and JSON
		/// defaults apply only where an operation sets none of its own.
		/// </summary>
		private static readonly WebHttpBehavior Behavior = new WebHttpBehavior
		{
			DefaultBodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Bare,
			DefaultOutgoingRequestFormat = System.ServiceModel.Web.WebMessageFormat.Json,
			DefaultOutgoingResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json
		};
		private readonly NetworkCredential _clientCredentials;

		public static void CloseCallback< T > ( IAsyncResult asyncResult )
		{
			var channel = ( T )asyncResult.AsyncState;
			var client = ( IClientChannel )channel;
			client.EndClose ( asyncResult );
		}

		/// <summary>
		/// Attached to every channel from GetService: tries an orderly Close, falls back to Abort
		/// if Close throws.
		/// </summary>
		public static void ChannelFaulted ( object sender, EventArgs e )
		{
			var channel = sender as IClientChannel;
			if ( channel == null ) {
				throw new ArgumentNullException ( "Could not close channel in faulted state" );
			}

			try {
				channel.Close ( );
			} catch {
				channel.Abort ( );
			}
		}

		public static void FactoryFaulted ( object sender, EventArgs args )
		{
			var channelFactory = ( IChannelFactory )sender;

			try {
				channelFactory.Close ( );
			} catch {
				channelFactory.Abort ( );
			}

			var key = channelFactory.GetKey ( );
			lock ( SyncRoot ) {
				if ( Factories.ContainsKey ( key ) )
					Factories.Remove ( key );
			}
		}

		public ProxyFactory ( string userName, string password, string domain = "" )
		{
			_clientCredentials = new NetworkCredential ( userName, password, domain );
		}

		public ProxyFactory ( NetworkCredential clientCredentials )
		{
			_clientCredentials = clientCredentials;
		}

		private ChannelFactory < T > GetNewChannelFactory < T > ( string endpointAddress )
		{
			var endpoint = new EndpointAddress ( endpointAddress );
			var channelFactory = new ChannelFactory < T > ( Binding, endpoint );
			channelFactory.Faulted += FactoryFaulted;
			channelFactory.Endpoint.Behaviors.Add ( Behavior );
			if ( ( this._clientCredentials != null ) && ( channelFactory.Credentials != null ) ) {
				channelFactory.Credentials.Windows.ClientCredential = this._clientCredentials;
			}
			// Credentials are assigned before Open because a factory's ClientCredentials become
			// read-only once it is opened.
			channelFactory.Open ( );
			return channelFactory;
		}

		private ChannelFactory < T > GetFactory < T > ( string endpointAddress )
		{
			var key = _clientCredentials.GetKey ( typeof ( T ), new Uri ( endpointAddress ) );
			// The lock covers both lookup and creation, so two callers with the same key cannot
			// both build a factory; Add would throw on the duplicate.
			lock ( SyncRoot ) {
				ChannelFactory channelFactory;
				if ( !Factories.TryGetValue ( key, out channelFactory ) ) {
					channelFactory = GetNewChannelFactory < T > ( endpointAddress );
					Factories.Add ( key, channelFactory );
				}
				return channelFactory as ChannelFactory < T >;
			}
		}

		public T GetService < T > ( string endpointAddress )
		{
			var factory = GetFactory < T > ( endpointAddress );
			var channel = factory.CreateChannel ( ) as IClientChannel;
			if ( channel == null ) {
				throw new ArgumentNullException ( "Could not create service, factory created null instance" );
			}

			channel.Faulted += ChannelFaulted;
			return ( T )channel;
		}

		/// <summary>
		/// Closes every cached factory, including those other instances created, because Factories
		/// is static.
		/// </summary>
		public void Dispose ( )
		{
			lock ( SyncRoot ) {
				foreach ( var channelFactory in Factories.Values ) {
					try {
						channelFactory.Close ( );
					} catch {
						channelFactory.Abort ( );
					}
				}
				Factories.Clear ( );
			}
		}
	}
}
