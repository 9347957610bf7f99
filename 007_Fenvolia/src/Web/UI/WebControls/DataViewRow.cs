/*
 * One rendered table row; the constructor creates its item collection so a new row can be filled
 * through Items at once.
 */
namespace Fenvolia.Web.UI.WebControls
{
	public class DataViewRow
	{
		internal DataViewItemCollection items;

		public DataViewRow()
		{
			items = new DataViewItemCollection();
		}

		public DataViewItemCollection Items
		{
			get {return this.items;}
			set {this.items = value;}
		}
	}
}
