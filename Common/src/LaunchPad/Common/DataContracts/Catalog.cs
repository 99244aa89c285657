/*
 * Catalog is the editable catalog model, raising PropertyChanged when Name or Description is set;
 * CatalogInfo is the plain transfer shape that also carries the catalog's users.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class Catalog : INotifyPropertyChanged
	{
		[DataMember]
		public int ID { get; set; }

		private string _name;
		[DataMember]
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				// The null check skips the raise when nothing is subscribed; only Name and
				// Description notify, so changes to ID or Contents reach no bound view.
				if ( PropertyChanged != null ) {
					PropertyChanged ( this, new PropertyChangedEventArgs ( "Name" ) );
				}
			}
		}

		private string _description;
		[DataMember]
		public string Description
		{
			get { return _description; }
			set
			{
				_description = value;
				if ( PropertyChanged != null ) {
					PropertyChanged ( this, new PropertyChangedEventArgs ( "Description" ) );
				}
			}
		}

		[DataMember]
		public List < Content > Contents { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;
	}

	[DataContract]
	public class CatalogInfo
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public List < Content > Contents { get; set; }

		[DataMember]
		public List < User > Users { get; set; }
	}
}
