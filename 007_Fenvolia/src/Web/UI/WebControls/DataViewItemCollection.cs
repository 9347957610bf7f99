/*
 * Typed list of DataViewItem over CollectionBase, where the two-string Add expands one label/data
 * pair into separate Label and Data items.
 */
using System.Collections;

namespace Fenvolia.Web.UI.WebControls
{
	public class DataViewItemCollection : CollectionBase
	{
		public DataViewItemCollection()
		{
		}

		public virtual void Add(DataViewItem obj)
		{
			this.List.Add(obj);
		}

		public virtual void Add(string label, string data)
		{
			// The label text goes into the Label item's data field, which is what
			// HorizontalDataView prints for Label items; each call adds two items to Count.
			DataViewItem obj = new DataViewItem(DataViewItem.DataType.Label, label);
			this.List.Add(obj);
			obj = new DataViewItem(DataViewItem.DataType.Data, data);
			this.List.Add(obj);
		}

		public virtual DataViewItem this[int index]
		{
			get {return ((DataViewItem)this.List[index]);}
		}
	}
}
