/*
 * Typed list of DataViewRow over CollectionBase; rows render in list order, so Insert places a row
 * at that position in the output table.
 */
using System.Collections;

namespace Fenvolia.Web.UI.WebControls
{
	public class DataViewRowCollection : CollectionBase
	{
		public DataViewRowCollection()
		{
		}

		public virtual void Add(DataViewRow obj)
		{
			this.List.Add(obj);
		}

		public virtual void Insert(int index, DataViewRow obj)
		{
			this.List.Insert(index, obj);
		}

		public virtual DataViewRow this[int index]
		{
			get {return (DataViewRow)this.List[index];}
		}
	}
}
