/*
 * Data grid preset in its constructor with the application's sort-arrow images and the
 * time-zone-aware DateFormatter for its dates.
 */
namespace Fenvolia.cSupport.Web.UI.WebControls
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	

	public class cSupportDataGrid : Fenvolia.Web.UI.WebControls.FenvoliaDataGrid
	{

		public cSupportDataGrid() 
		{
			this.AscendingSortImage = "~/Common/image/imgSortUp.gif";
			this.DescendingSortImage = "~/Common/image/imgSortDown.gif";
			this.DateFormatter = new DateFormatter();
		}
	}
}
