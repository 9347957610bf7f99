/*
 * Shows the vendors (customers, companies or support representatives) of one product in a grid fed
 * by an ObjectDataSource whose select and count methods are the static methods below. Clicking add
 * sets a per-request flag, so the select handler prepends a blank VendorProduct, DataBound opens
 * that row for editing and RowDataBound swaps its labels for type and name drop-downs. When
 * ProductId is 0, each saved vendor row's identifier is appended to a colon-delimited list in view
 * state. That list is passed to every select so the rows stay visible, and
 * UpdatePreInsertProductVendors later attaches them to the saved product. Adding or removing a
 * customer or company vendor writes an audit history entry for that vendor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.Web;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Exceptions;
using System.Globalization;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public partial class ProductVendorViewer : UserControl
	{
		#region Constants

		/// <summary>
		/// Audit entry formats, with the product name going into {0}. Each ends with an HTML line
		/// break.
		/// </summary>
		public const string VENDOR_AUDIT_PRODUCT_ADDED = "- Added to Vendor Products: {0}.<br>";
		public const string VENDOR_AUDIT_PRODUCT_REMOVED = "- Removed from Vendor Products: {0}.<br>";

		#endregion

		#region Private Variables

		/// <summary>
		/// Set only by the add-vendor click and not kept in view state, so it is true only during
		/// the postback in which the click happens. Selected, Selecting and DataBound read it to
		/// add and open the blank row.
		/// </summary>
		private bool _addVendor;

		#endregion

		#region Properties

		public int ProductId { get; set; }
		public string ProductName { get; set; }

		/// <summary>
		/// Holds ids as ":12:15:", with a colon on both sides of every id, so that one id can be
		/// removed by replacing ":id:". The getter reads view state only; the setter also copies
		/// the value into the hidden field.
		/// </summary>
		private string PreInsertIdsValue
		{
			get { return (ViewState["PreInsertIds"] as string) ?? String.Empty; }
			set
			{
				ViewState["PreInsertIds"] = value;
				uxHiddenField_PreInsertIds.Value = value;
			}
		}

		/// <summary>
		/// Builds a new list on each read. For example, ":12:15:" splits into "", "12", "15", "",
		/// and RemoveEmptyEntries leaves 12 and 15. Any non-numeric piece makes int.Parse throw.
		/// </summary>
		public List<int> PreInsertIds
		{
			get
			{
				List<int> ids = new List<int>();
				if (PreInsertIdsValue != String.Empty)
				{
					string[] Ids = PreInsertIdsValue.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					foreach (string id in Ids)
					{
						ids.Add(int.Parse(id));
					}
				}
				return ids;
			}
		}

		/// <summary>
		/// Same ":id:" format, but read straight from the hidden field with no view state copy.
		/// RowUpdating appends customer ids here when a customer vendor is added.
		/// </summary>
		public List<int> PreInsertCustomerIds
		{
			get
			{
				List<int> ids = new List<int>();
				if (uxHiddenField_PreInsertCustomerIds.Value != String.Empty)
				{
					string[] Ids = uxHiddenField_PreInsertCustomerIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					foreach (string id in Ids)
					{
						ids.Add(int.Parse(id));
					}
				}
				return ids;
			}
		}

		/// <summary>
		/// Company counterpart of PreInsertCustomerIds, filled by RowUpdating when a company vendor
		/// is added.
		/// </summary>
		public List<int> PreInsertCompanyIds
		{
			get
			{
				List<int> ids = new List<int>();
				if (uxHiddenField_PreInsertCompanyIds.Value != String.Empty)
				{
					string[] Ids = uxHiddenField_PreInsertCompanyIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					foreach (string id in Ids)
					{
						ids.Add(int.Parse(id));
					}
				}
				return ids;
			}
		}

		/// <summary>
		/// Support representative counterpart of PreInsertCustomerIds, filled by RowUpdating when a
		/// rep vendor is added.
		/// </summary>
		public List<int> PreInsertRepIds
		{
			get
			{
				List<int> ids = new List<int>();
				if (uxHiddenField_PreInsertRepIds.Value != String.Empty)
				{
					string[] Ids = uxHiddenField_PreInsertRepIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					foreach (string id in Ids)
					{
						ids.Add(int.Parse(id));
					}
				}
				return ids;
			}
		}

		#endregion

		#region Page Events

		protected void Page_Load(object sender, EventArgs e)
		{

		}

		#endregion

		#region GridViewEvents

		/// <summary>
		/// After an add click, row 0 is the blank VendorProduct inserted in the Selected handler,
		/// so setting EditIndex to 0 opens it for input.
		/// </summary>
		protected void uxGridView_Vendors_DataBound(object sender, EventArgs e)
		{
			if (_addVendor)
			{
				uxGridView_Vendors.EditIndex = 0;
			}
		}

		protected void uxGridView_Vendors_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// The row's data key decides whether it is the blank new row. An Identifier of 0
				// marks the row prepended for adding.
				int identifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
				// Only the new row in edit mode gets the type and name drop-downs and the editable
				// price box, with their read-only labels hidden.
				if (identifier == 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
				{
					Label uxLabel_TypeEditItemTemplate = (Label)e.Row.FindControl("uxLabel_TypeEditItemTemplate");
					uxLabel_TypeEditItemTemplate.Visible = false;
					Label uxLabel_NameEditItemTemplate = (Label)e.Row.FindControl("uxLabel_NameEditItemTemplate");
					uxLabel_NameEditItemTemplate.Visible = false;
					Label uxLabel_PriceEditItemTemplate_Currency = (Label)e.Row.FindControl("uxLabel_PriceEditItemTemplateCurrency");
					uxLabel_PriceEditItemTemplate_Currency.Visible = true;
					Label uxLabel_PriceEditItemTemplate = (Label)e.Row.FindControl("uxLabel_PriceEditItemTemplate");
					uxLabel_PriceEditItemTemplate.Visible = false;

					DropDownList uxDropDownList_TypeEditItemTemplate = (DropDownList)e.Row.FindControl("uxDropDownList_TypeEditItemTemplate");
					uxDropDownList_TypeEditItemTemplate.Visible = true;
					DropDownList uxDropDownList_NameEditItemTemplate = (DropDownList)e.Row.FindControl("uxDropDownList_NameEditItemTemplate");
					uxDropDownList_NameEditItemTemplate.Visible = true;
					RadNumericTextBox uxTextBox_PriceEditItemTemplate = (RadNumericTextBox)e.Row.FindControl("uxTextBox_PriceEditItemTemplate");
					uxTextBox_PriceEditItemTemplate.Visible = true;
				}
				// Every row in edit mode shows the current culture's currency symbol next to the
				// price.
				if ((e.Row.RowState & DataControlRowState.Edit) > 0)
				{
					Label uxLabel_PriceEditItemTemplate_Currency = (Label)e.Row.FindControl("uxLabel_PriceEditItemTemplateCurrency");
					uxLabel_PriceEditItemTemplate_Currency.Text = (NumberFormatInfo.CurrentInfo.CurrencySymbol);
				}
			}
		}

		/// <summary>
		/// Runs after the static select method returns. Prepending a blank VendorProduct gives the
		/// grid a row for the new entry, and the count method adds 1 to match.
		/// </summary>
		protected void uxObjectDataSource_Vendors_Selected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			if (_addVendor && e.ReturnValue is VendorProductCollection)
			{
				VendorProductCollection vendors = (VendorProductCollection)e.ReturnValue;
				VendorProduct newVendor = new VendorProduct();
				vendors.Insert(0, newVendor);
			}
		}

		/// <summary>
		/// Supplies the instance state that the static select and count methods need. productId and
		/// addVendor are added only when missing, but preInsertIds is always overwritten so the
		/// latest list is used.
		/// </summary>
		protected void uxObjectDataSource_Vendors_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			if (!e.InputParameters.Contains("productId"))
			{
				e.InputParameters.Add("productId", ProductId);
			}

			if (!e.InputParameters.Contains("addVendor"))
			{
				e.InputParameters.Add("addVendor", _addVendor);
			}

			if (!e.InputParameters.Contains("preInsertIds"))
			{
				e.InputParameters.Add("preInsertIds", PreInsertIds);
			}
			else
			{
                e.InputParameters["preInsertIds"] = PreInsertIds;
			}
		}

		#endregion

		#region ObjectDataSourceEvents

		/// <summary>
		/// Builds a paged query and loads only display names and price. It then sorts the returned
		/// collection in memory. For example, "Price DESC" gives Descending order and the column
		/// name "Price", while "Price" alone stays Ascending.
		/// </summary>
		public static VendorProductCollection uxObjectDataSource_Vendors_Select(string sortExpression, int maximumRows, int startRowIndex, bool addVendor, int productId, List<int> preInsertIds)
		{ 
			// create query
			EntityQuery query = new EntityQuery();
			query.EnablePaging = true;
			query.MaximumRows = maximumRows;
			query.StartRowIndex = startRowIndex;

			//Set Load Span
			VendorProductLoadSpan vendorProductLoadSpan = new VendorProductLoadSpan(false);
			vendorProductLoadSpan.Company.DisplayName.Load = true;
			vendorProductLoadSpan.Customer.DisplayName.Load = true;
			vendorProductLoadSpan.SupportRepresentative.DisplayName.Load = true;
			vendorProductLoadSpan.Price.Load = true;
			

			//Get the VendorProductCollection
			VendorProductCollection list = VendorProductCollectionService.GetForProduct(vendorProductLoadSpan, query, new Product(productId), preInsertIds);

			//Sets the Sorting information
			if (!String.IsNullOrEmpty(sortExpression))
			{
				Fenvolia.Collections.GenericComparer<VendorProduct>.SortDirection sortDirection = Fenvolia.Collections.GenericComparer<VendorProduct>.SortDirection.Ascending;

				if (sortExpression.Contains(" DESC"))
				{
					sortDirection = Fenvolia.Collections.GenericComparer<VendorProduct>.SortDirection.Descending;
				}

				string[] arrRankAndSortDirection = sortExpression.Split(new char[] { ' ' });
				string rankColumnName = arrRankAndSortDirection[0];

				// Sort the collection using the typed comparer
				list.Sort(new Fenvolia.Collections.GenericComparer<VendorProduct>(sortDirection, rankColumnName));
			}

			return list;
		}

		/// <summary>
		/// Adds 1 when addVendor is true, so the row count includes the blank row prepended in the
		/// Selected handler.
		/// </summary>
		public static int uxObjectDataSource_Vendors_SelectCount(bool addVendor, int productId, List<int> preInsertIds)
		{
			return VendorProductCollectionService.GetForProductCount(new Product(productId), preInsertIds) + ((addVendor) ? 1 : 0);
		}

		/// <summary>
		/// A non-zero key loads the existing vendor product. A zero key builds a new one for
		/// ProductId from the two drop-downs.
		/// </summary>
		protected void uxGridView_Vendors_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{

			VendorProductLoadSpan tLoadSpan = new VendorProductLoadSpan(true);

			int vendorProductId = int.Parse(e.Keys["Identifier"].ToString());
			VendorProduct tEntity;
			int vendorId = 0;
			EntityTypes vendorType = 0;

			if (vendorProductId != 0)
			{
				tEntity = VendorProductService.Get(int.Parse(e.Keys["Identifier"].ToString()), tLoadSpan);
			}
			else
			{
				tEntity = new VendorProduct();
				tEntity.Product = new Product(ProductId);

				if (vendorProductId == 0)
				{
					DropDownList uxDropDownList_NameEditItemTemplate = (DropDownList)(sender as GridView).Rows[e.RowIndex].FindControl("uxDropDownList_NameEditItemTemplate");
					vendorId = int.Parse(uxDropDownList_NameEditItemTemplate.SelectedValue);

					// A value of 0 is the "-- Select a Vendor --" placeholder added when the type
					// changes, so the update is cancelled with an alert.
					if (vendorId == 0)
					{
						e.Cancel = true;
						ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "vendorRequired", "alert('A vendor is required.');", true);
						return;
					}

					DropDownList uxDropDownList_TypeEditItemTemplate = (DropDownList)(sender as GridView).Rows[e.RowIndex].FindControl("uxDropDownList_TypeEditItemTemplate");
					vendorType = (EntityTypes)int.Parse(uxDropDownList_TypeEditItemTemplate.SelectedValue);

					// Attaches the vendor by type and records its id in the matching hidden list.
					// For example, an empty list plus id 7 becomes ":" and then ":7:"; this
					// happens before the price check and the save.
					switch ((int)vendorType)
					{
						case EntityTypes.Customer:
							tEntity.Customer = new Customer(vendorId);
							if (uxHiddenField_PreInsertCustomerIds.Value == string.Empty)
							{
								uxHiddenField_PreInsertCustomerIds.Value = ":";
							}
							uxHiddenField_PreInsertCustomerIds.Value = string.Format("{0}{1}:", uxHiddenField_PreInsertCustomerIds.Value, vendorId);
							break;
						case EntityTypes.Company:
							tEntity.Company = new Company(vendorId);
							if (uxHiddenField_PreInsertCompanyIds.Value == string.Empty)
							{
								uxHiddenField_PreInsertCompanyIds.Value = ":";
							}
							uxHiddenField_PreInsertCompanyIds.Value = string.Format("{0}{1}:", uxHiddenField_PreInsertCompanyIds.Value, vendorId);
							break;
						case EntityTypes.Rep:
							tEntity.SupportRepresentative = new SupportRepresentative(vendorId);
							if (uxHiddenField_PreInsertRepIds.Value == string.Empty)
							{
								uxHiddenField_PreInsertRepIds.Value = ":";
							}
							uxHiddenField_PreInsertRepIds.Value = string.Format("{0}{1}:", uxHiddenField_PreInsertRepIds.Value, vendorId);
							break;
					}
				}
			}

			// Parses the price with the current culture. It then writes the decimal back into
			// NewValues, which is what the data source passes as the Price argument of the update
			// method.
			tEntity.Price = decimal.Parse(e.NewValues["Price"].ToString());
			string rateCheck = e.NewValues["Price"].ToString().Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, string.Empty);
			e.NewValues["Price"] = tEntity.Price;
			// Counts characters once the decimal separator is removed. In en-US, "1234.56" becomes
			// "123456", which is 6 characters; anything over 18 cancels the update.
			if (rateCheck.Length > 18)
			{
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "priceTooBig", "alert('Rate is too large.');", true);
				return;
			}

			try
			{
				// save entity
				bool isNew = tEntity.IsNew;
				// IsNew is read before Save so that isNew reflects the state before saving.
				VendorProductService.Save(tEntity);
				// For a product not yet saved, the new row's id is appended. For example, ":12:"
				// plus 15 becomes ":12:15:", so later selects still return that row.
				if (ProductId == 0 && isNew)
				{
					if (PreInsertIdsValue == string.Empty)
					{
						PreInsertIdsValue = ":";
					}
					PreInsertIdsValue = string.Format("{0}{1}:", PreInsertIdsValue, tEntity.Identifier);
				}

				// Audit entries are written only for new rows of a saved product, and only for
				// customer or company vendors. vendorType is set only on the new-row path.
				if (ProductId != 0)
				{
					if (isNew)
					{
						switch ((int)vendorType)
						{
							case EntityTypes.Customer:
								CustomerAuditHistory customerAuditHistory = new CustomerAuditHistory();
								customerAuditHistory.CreatedDate = DateTime.Now;
								customerAuditHistory.Entry = string.Format(VENDOR_AUDIT_PRODUCT_ADDED, ProductName);
								customerAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
								customerAuditHistory.Customer = new Customer(vendorId);
								CustomerAuditHistoryService.Save(customerAuditHistory);
								break;
							case EntityTypes.Company:
								CompanyAuditHistory companyAuditHistory = new CompanyAuditHistory();
								companyAuditHistory.CreatedDate = DateTime.Now;
								companyAuditHistory.Entry = string.Format(VENDOR_AUDIT_PRODUCT_ADDED, ProductName);
								companyAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
								companyAuditHistory.Company = new Company(vendorId);
								CompanyAuditHistoryService.Save(companyAuditHistory);
								break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Cancelling keeps the grid in edit mode. The exception is published and the user
				// gets an alert instead of an error page.
				e.Cancel = true;
				ExceptionManager.Publish(ex);
				ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "saveFailed", "alert('The vendor could not be saved.');", true);
			}
		}

		/// <summary>
		/// Update target of the ObjectDataSource, called with the key and the parsed price. The
		/// saving itself happens in RowUpdating.
		/// </summary>
		public static void uxObjectDataSource_Vendors_Update(int Identifier, decimal Price)
		{

		}

		#endregion

		#region DropDownListEvents

		protected void uxDropDownList_TypeEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Works on the row at EditIndex, the row that holds both drop-downs.
			DropDownList uxDropDownList_NameEditItemTemplate = (DropDownList)uxGridView_Vendors.Rows[uxGridView_Vendors.EditIndex].FindControl("uxDropDownList_NameEditItemTemplate");
			EntityTypes vendorType = (EntityTypes)int.Parse(((DropDownList)uxGridView_Vendors.Rows[uxGridView_Vendors.EditIndex].FindControl("uxDropDownList_TypeEditItemTemplate")).SelectedValue);
			uxDropDownList_NameEditItemTemplate.Items.Clear();
			// The "0" value of this placeholder is what RowUpdating checks to detect that no
			// vendor was chosen.
			uxDropDownList_NameEditItemTemplate.Items.Add(new ListItem("-- Select a Vendor --", "0"));
			// Passes the per-type ids added during this session along with the product, so the
			// lookup can take vendors that are not saved yet into account.
			uxDropDownList_NameEditItemTemplate.DataSource = VendorProductCollectionService.GetVendorsForVendorType(vendorType, new Product(ProductId), PreInsertCustomerIds, PreInsertCompanyIds, PreInsertRepIds);
			uxDropDownList_NameEditItemTemplate.DataBind();
		}

		#endregion

		#region LinkButtonEvents

		public void uxLinkButton_AddVendor_Click(object sender, EventArgs e)
		{
			// The flag lasts only for this request, so the DataBind must happen now for the blank
			// row to appear.
			_addVendor = true;
			this.uxGridView_Vendors.DataBind();
		}

		public void uxLinkButton_DeleteVendor_Click(object sender, EventArgs e)
		{
			VendorProductLoadSpan tLoadSpan = new VendorProductLoadSpan();
			tLoadSpan.Product.Name.Load = true;
			tLoadSpan.Customer.Load = true;
			tLoadSpan.Company.Load = true;
			tLoadSpan.SupportRepresentative.Load = true;

			VendorProduct vProd;
			CustomerAuditHistory customerAuditHistory;
			CompanyAuditHistory companyAuditHistory;

			// Selected values are row keys as strings. "0" is the blank new row, which has nothing
			// to delete.
			foreach (string index in this.uxGridView_Vendors.RowSelector.SelectedValues)
			{
				if (int.Parse(index) != 0)
				{
					// Loads the customer, company and rep before deleting so the audit entry can
					// name the vendor afterwards.
					vProd = VendorProductService.Get(int.Parse(index),tLoadSpan);

					try 
					{
						VendorProductService.Delete(new VendorProduct(int.Parse(index)));
						// A customer vendor takes precedence over a company vendor, and rep
						// vendors get no audit entry.
						if (!vProd.Customer.IsNew)
						{
							customerAuditHistory = new CustomerAuditHistory();
							customerAuditHistory.CreatedDate = DateTime.Now;
							customerAuditHistory.Entry = string.Format(VENDOR_AUDIT_PRODUCT_REMOVED, ProductName);
							customerAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
							customerAuditHistory.Customer = new Customer(vProd.Customer.Identifier);
							CustomerAuditHistoryService.Save(customerAuditHistory);
						}
						else if (!vProd.Company.IsNew)
						{
							companyAuditHistory = new CompanyAuditHistory();
							companyAuditHistory.CreatedDate = DateTime.Now;
							companyAuditHistory.Entry = string.Format(VENDOR_AUDIT_PRODUCT_REMOVED, ProductName);
							companyAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
							companyAuditHistory.Company = new Company(vProd.Company.Identifier);
							CompanyAuditHistoryService.Save(companyAuditHistory);
						}

						if (PreInsertIdsValue != string.Empty)
						{
							// Removes the deleted id from the pending list. For example, removing
							// "12" turns ":12:15:" into ":15:".
							PreInsertIdsValue = PreInsertIdsValue.Replace(string.Format(":{0}:", index), ":");
						}
					}
					catch (FenvoliaConstraintException)
					{
						//Let the user know that the product is in use so they don't attempt to delete the product again.
						ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "constrainExceptionJS", "alert('The selected vendor product cannot be deleted because it is being used by another feature in iSupport.');", true);
					}
				}
			}
			
			// Clears the selection, leaves edit mode and rebinds so the grid reflects the
			// deletions.
			uxGridView_Vendors.RowSelector.SelectedValues.Clear();
			uxGridView_Vendors.EditIndex = -1;
			uxGridView_Vendors.DataBind();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Meant to be called once the product has been saved. It attaches every pending vendor row
		/// to the product and writes an "added" audit entry for each customer or company vendor,
		/// using the product name loaded with the row. It does nothing when the list is empty, and
		/// it does not clear the list.
		/// </summary>
		public void UpdatePreInsertProductVendors(Product product)
		{
			if (PreInsertIds.Count > 0)
			{
				VendorProductCollectionService.UpdatePreInsertForProduct(product, PreInsertIds);
				VendorProductLoadSpan tLoadSpan = new VendorProductLoadSpan();
				tLoadSpan.Product.Name.Load = true;
				tLoadSpan.Customer.Load = true;
				tLoadSpan.Company.Load = true;
				tLoadSpan.SupportRepresentative.Load = true;

				VendorProduct vProd;
				CustomerAuditHistory customerAuditHistory;
				CompanyAuditHistory companyAuditHistory;
				foreach (int id in PreInsertIds)
				{

					vProd = VendorProductService.Get(id, tLoadSpan);

					if (!vProd.Customer.IsNew)
					{
						customerAuditHistory = new CustomerAuditHistory();
						customerAuditHistory.CreatedDate = DateTime.Now;
						customerAuditHistory.Entry = string.Format(VENDOR_AUDIT_PRODUCT_ADDED, vProd.ProductName);
						customerAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
						customerAuditHistory.Customer = new Customer(vProd.Customer.Identifier);
						CustomerAuditHistoryService.Save(customerAuditHistory);
					}
					else if (!vProd.Company.IsNew)
					{
						companyAuditHistory = new CompanyAuditHistory();
						companyAuditHistory.CreatedDate = DateTime.Now;
						companyAuditHistory.Entry = string.Format(VENDOR_AUDIT_PRODUCT_ADDED, vProd.ProductName);
						companyAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
						companyAuditHistory.Company = new Company(vProd.Company.Identifier);
						CompanyAuditHistoryService.Save(companyAuditHistory);
					}
				}
			}
		}
		#endregion
	}
}
