/*
 * Shows exactly one of three selectors, chosen on every request by the type drop-down's index.
 * Index 0 shows customers, 1 shows reps and 2 shows companies. Any other index, such as -1 when
 * nothing is selected, hides all three.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs
{
	/// <summary>
	///	This object is a class representation of the cSupport
	///	SelectVendor.aspx.cs.
	/// </summary>
	public class SelectVendor : LicensedPageBase
	{
		#region Declarations
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected System.Web.UI.WebControls.Label uxLabel_Header;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_Type;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect uxAssociatedItem_Customer;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect uxAssociatedItem_Rep;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect uxAssociatedItem_Company;
		#endregion

		#region Page Events
		protected void Page_Load(object sender, System.EventArgs e)
		{
			this.uxAssociatedItem_Company.Visible = this.uxDropDownList_Type.SelectedIndex == 2;
			this.uxAssociatedItem_Customer.Visible = this.uxDropDownList_Type.SelectedIndex == 0;
			this.uxAssociatedItem_Rep.Visible = this.uxDropDownList_Type.SelectedIndex == 1;
		}
		#endregion
	}
}
