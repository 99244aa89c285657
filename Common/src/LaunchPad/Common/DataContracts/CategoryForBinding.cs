/*
 * ContentWithCategoryList pairs one content item with a list of categories, each marked by
 * IsChecked; CategoryForBinding raises PropertyChanged on IsChecked so bound views follow changes.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LaunchPad.Common.DataContracts
{
	[DataContract]
	public class ContentWithCategoryList
	{
		[DataMember]
		public Content content { get; set; }

		[DataMember]
		public System.Collections.Generic.List< CategoryForBinding > categoryForBinding { get; set; }

	}

	[DataContract]
	public class CategoryForBinding : INotifyPropertyChanged
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		private bool _ischecked;

		[DataMember]
		public bool IsChecked
		{
			get { return _ischecked; }
			set
			{
				_ischecked = value;
				if ( PropertyChanged != null ) {
					PropertyChanged ( this, new PropertyChangedEventArgs ( "IsChecked" ) );
				}
			}
		}

		/// <summary>
		/// Not a data member, so subscribers are never serialized.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
