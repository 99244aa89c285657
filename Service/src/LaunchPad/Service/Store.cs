/*
 * The back end's data, shared by both services: categories, contents, the category links,
 * catalogs and platforms. It is loaded from one data file at start and written back after each
 * change, in the JSON form of the data contracts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using LaunchPad.Common.Data_Contracts;
using LaunchPad.Common.DataContracts;

namespace LaunchPad.Service
{
	[DataContract]
	public class Store
	{
		private static readonly DataContractJsonSerializer Serializer = new DataContractJsonSerializer ( typeof ( Store ) );
		private string _path;

		[DataMember]
		public List < Category > Categories { get; set; }

		[DataMember]
		public List < Content > Contents { get; set; }

		[DataMember]
		public List < CategoryContents > CategoryContents { get; set; }

		[DataMember]
		public List < CatalogInfo > Catalogs { get; set; }

		[DataMember]
		public List < Platform > Platforms { get; set; }

		public static Store Load ( string path )
		{
			using ( var file = File.OpenRead ( path ) ) {
				var store = ( Store )Serializer.ReadObject ( file );
				store._path = path;
				store.Catalogs.ForEach ( c => c.Contents = store.GetContents ( c.Contents ) );
				return store;
			}
		}

		/// <summary>
		/// The stored contents whose IDs the given ones have, so that a catalog shares its
		/// contents with the store.
		/// </summary>
		public List < Content > GetContents ( List < Content > given )
		{
			return Contents.Where ( c => given.Any ( g => g.ID == c.ID ) ).ToList ( );
		}

		public void Save ( )
		{
			using ( var file = File.Create ( _path ) ) {
				Serializer.WriteObject ( file, this );
			}
		}
	}
}
