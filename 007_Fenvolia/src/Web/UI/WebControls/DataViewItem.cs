/*
 * Holds one label or data value, or a label/data pair, for a data view, with Type choosing how
 * HorizontalDataView renders it; the fields are internal so the renderer reads label and data
 * directly.
 */
using System;

namespace Fenvolia.Web.UI.WebControls
{
	public class DataViewItem
	{
		public enum DataType
		{
			None,
			Label,
			Data
		}

		private DataType _dataType;

		internal string label = String.Empty;
		internal string data = String.Empty;

		/// <summary>
		/// Passing String.Empty selects the (string, string) overload, so Type stays at its default
		/// None.
		/// </summary>
		public DataViewItem(string data):this(String.Empty, data){}

		public DataViewItem(DataType type, string data)
		{
			this._dataType = type;
			this.data = data;
		}

		public DataViewItem(string label, string data)
		{
			this.label = label;
			this.data = data;
		}

		public string Label
		{
			get {return this.label;}
			set {this.label = value;}
		}

		public string Data
		{
			get {return this.data;}
			set {this.data = value;}
		}

		public DataType Type
		{
			get {return this._dataType;}
			set {this._dataType = value;}
		}
	}
}
