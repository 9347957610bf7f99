/*
 * Shows a selector dialog for one kind of item that can be associated with a configuration item.
 * On the first request the integer Type query string value picks which selector control becomes
 * visible, and it also sets the page title and header text to match. A missing or non-numeric
 * Type, or a value matching no case, leaves every selector in its markup state and the title
 * unchanged. Postbacks skip the whole method.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs
{
	/// <summary>
	///	This object is a class representation of the cSupport
	///	SelectAssociatedItem.aspx.cs.
	/// </summary>
	public class SelectAssociatedItem : LicensedPageBase
	{
		#region Declarations
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected System.Web.UI.WebControls.Label uxLabel_Header;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect uxAssociatedItem_Customer;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect uxAssociatedItem_Rep;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect uxAssociatedItem_Company;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.AssetSelect uxAssociatedItem_Asset;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxAssociatedItem_RepGroup;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxAssociatedItem_CustomerGoup;
		#endregion

		#region Page Events
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				// TryParse overwrites this with 0 when parsing fails, and the if skips the switch
				// in that case.
				int objectType = 0;

				if (Int32.TryParse(Request.QueryString["Type"], out objectType))
				{
					// The case labels must be compile-time constants for an int switch, so the
					// ConfigurationItemAssociatedItemTypes members used here are constant
					// integers.
					switch (objectType)
					{
						case Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Asset:
							this.Page.Title = "Dialog - Select Associated Asset Item";
							// Only the asset selector gets a ContainerType setting before it is
							// shown.
							this.uxAssociatedItem_Asset.ContainerType = (AssetCollectionContainerType)(-1);
							this.uxAssociatedItem_Asset.Visible = true;
							this.uxLabel_Header.Text = "Select Associated Asset Item";
							break;
						case Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Company:
							this.Page.Title = "Dialog - Select Associated Company Item";
							this.uxAssociatedItem_Company.Visible = true;
							this.uxLabel_Header.Text = "Select Associated Company Item";
							break;
						case Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Customer:
							this.Page.Title = "Dialog - Select Associated Customer Item";
							this.uxAssociatedItem_Customer.Visible = true;
							this.uxLabel_Header.Text = "Select Associated Customer Item";
							break;
						case Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Rep:
							this.Page.Title = "Dialog - Select Associated Support Representative Item";
							this.uxAssociatedItem_Rep.Visible = true;
							this.uxLabel_Header.Text = "Select Associated Support Representative Item";
							break;
						case Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.RepGroup:
							this.Page.Title = "Dialog - Select Associated Support Representative Group Item";
							this.uxAssociatedItem_RepGroup.Visible = true;
							this.uxLabel_Header.Text = "Select Associated Support Representative Group Item";
							break;
						// The customer group selector is shown with a company group title and
						// header.
						case Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.CustomerGroup:
							this.Page.Title = "Dialog - Select Associated Company Group Item";
							this.uxAssociatedItem_CustomerGoup.Visible = true;
							this.uxLabel_Header.Text = "Select Associated Company Group Item";
							break;
					}
				}
			}
		}
		#endregion
	}
}
