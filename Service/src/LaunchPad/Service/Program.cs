/*
 * The back end program: loads the store from the data file of the settings, opens one
 * WebServiceHost for each contract under the base address, and serves until it is stopped.
 */
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using LaunchPad.Common.DataContracts;

namespace LaunchPad.Service
{
	public class Program
	{
		public static void Main ( string [] args )
		{
			var baseAddress = ConfigurationManager.AppSettings [ "BaseAddress" ];
			var store = Store.Load ( GetPath ( ConfigurationManager.AppSettings [ "DataFile" ] ) );
			Open ( typeof ( IClientService ), new ClientService ( store ), baseAddress + "/client" );
			Open ( typeof ( IConsoleService ), new ConsoleService ( store ), baseAddress + "/console" );
			Console.WriteLine ( "LaunchPad back end serving at {0}", baseAddress );
			Thread.Sleep ( Timeout.Infinite );
		}

		/// <summary>
		/// A relative path in the settings is taken from the program's folder.
		/// </summary>
		public static string GetPath ( string setting )
		{
			return Path.Combine ( AppDomain.CurrentDomain.BaseDirectory, setting );
		}

		private static void Open ( Type contract, object service, string address )
		{
			var host = new WebServiceHost ( service, new Uri ( address ) );
			host.AddServiceEndpoint ( contract, new WebHttpBinding ( ), "" );
			host.Open ( );
		}
	}
}
