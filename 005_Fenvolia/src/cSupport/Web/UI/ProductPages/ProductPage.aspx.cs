/*
 * Edits one product in a popup window: it loads or creates the product, fills the form, copies
 * posted form values back onto it, and saves or deletes it through ProductService, checking the
 * rep's roles at each step. CurrentProduct resolves the product once per request and keeps its
 * identifier in a hidden field, so each postback reloads the same record. Page_Load copies posted
 * values onto that product before the button click handlers run, so a save persists the user's
 * edits. Menus and toolbar buttons are rebuilt on every load, and again after a save, to match the
 * rep's roles. Saves run inside a transaction that also stores the vendor links of a new product.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.Common;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Data.Access;

using Telerik.Web.UI;

using Fenvolia.Exceptions;

using Fenvolia.Framework.UI.WebControls;

using Fenvolia.cSupport.Data.Proxy;


namespace Fenvolia.cSupport.Web.UI.ProductPages
{
    public partial class ProductPage : LicensedPageBase
    {
		protected FenvoliaRadMenu uxRadMenu;

		/// <summary>
		/// Set on every Page_Load from the view role; InitExistingTicket uses it to turn away reps
		/// who may not view existing products.
		/// </summary>
		private bool m_ViewProducts;

		private Product _currentProduct = null;

		private bool _allowEdit = true;
		/// <summary>
		/// Caches the edit-role check for AllowEdit; SaveProduct clears it so the check runs again
		/// after a save.
		/// </summary>
		private bool allowEditLoaded = false;

		public Product CurrentProduct
		{
			get
			{
				// Purchasing must be enabled in the configuration, otherwise reroute to the error page
				if (!SysConfig.Global.UsePurchasing)
				{
					// Response.Redirect with true ends the request, so nothing below runs when
					// purchasing is switched off.
					Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Purchasing", true);  // End this Request
				}

				if (_currentProduct == null)
				{
					try
					{
						ProductLoadSpan loadSpan = new ProductLoadSpan(true);

						loadSpan.AssetType.Type.Load = true;

						// On postback the identifier comes from the hidden field rather than the
						// query string, because after the first save of a new product only the
						// hidden field holds its database key.
						if (Page.IsPostBack)
						{
							int identifier = Int32.Parse(this.uxHiddenField_Identifier.Value);

							// Identifier 0 marks a product that has not been saved yet, e.g. a new
							// product posted back before its first save, so it is built in memory
							// instead of fetched.
							if (identifier == 0)
							{
								_currentProduct = new Product(identifier, loadSpan);
							}
							else
							{
								_currentProduct = ProductService.Get(identifier, loadSpan);
							}
						}
						else if (this.Request.QueryString["ID"] != null)
						{
							_currentProduct = ProductService.Get(Int32.Parse(this.Request.QueryString["ID"]), loadSpan);
						}
						else
						{
							_currentProduct = new Product(0, loadSpan);
						}

						// Writing the identifier back lets the next postback find the same
						// product, including a new one with identifier 0.
						this.uxHiddenField_Identifier.Value = _currentProduct.Identifier.ToString();
					}
					catch (Exception e)
					{
						FenvoliaException ge = new FenvoliaException("Unable to get the specified Product", e);
						ge.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());

						if (Page.IsPostBack)
						{
							ge.AdditionalInformation.Add("Product Identifier", this.uxHiddenField_Identifier.Value);
						}
						else
						{
							ge.AdditionalInformation.Add("Product Identifier", this.Request.QueryString["ID"]);
						}

						ExceptionManager.Publish(ge);
						// Any failure while resolving the product is published with the request
						// state, then the rep is sent to the not-found page.
						this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
					}
				}

				return _currentProduct;
			}
			set
			{
				_currentProduct = value;

				if (_currentProduct != null)
				{
					this.uxHiddenField_Identifier.Value = _currentProduct.Identifier.ToString();
				}
			}
		}

		private bool AllowEdit
		{
			get
			{
				// _allowEdit starts true and this check can only set it to false.
				if (!allowEditLoaded)
				{
					if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Products))
					{
						_allowEdit = false;
					}

					allowEditLoaded = true;
				}

				return _allowEdit;
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//Authorize feature for current rep
			this.m_ViewProducts = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Products);

			// Copying posted values here happens before Save or Delete click handlers fire, so
			// those handlers see the edited product.
			if (Page.IsPostBack)
			{
				this.HandlePostBack();
			}
			else
			{
				this.HandleLoad();
			}

			this.InitializeUI();
		}

		private void HandlePostBack()
		{
			this.CurrentProduct.AssetType = new AssetType(
				Int32.Parse(this.uxDropDownList_AssetType.SelectedValue));

			this.CurrentProduct.AvailableToEUD = this.uxCheckBox_AvailableToEud.Checked;

			this.CurrentProduct.AllowPartialQuantities = this.uxCheckBox_AllowPartialQuantities.Checked;

			this.CurrentProduct.Description = this.uxFenvoliaEditor_Description.Html;

			this.CurrentProduct.Name = this.uxTextBox_ProductName.Text;
		}

		private void HandleLoad()
		{
			// The asset type list is bound before LoadFieldValues, which needs the items to exist
			// when it selects the product's type.
			this.uxDropDownList_AssetType.DataBind();

			if (this.CurrentProduct.IsNew)
			{
				this.InitNewTicket();
			}
			else
			{
				this.InitExistingTicket();
			}
		}

		private void InitializeUI()
		{
			this.InitMenus();

			if (!this.CurrentProduct.IsNew)
			{
				HandlePermissions();
			}

			this.uxProductVendorViewer.ProductId = this.CurrentProduct.Identifier;
			this.uxProductVendorViewer.ProductName = this.CurrentProduct.Name;
		}

		private void HandlePermissions()
		{
		}

		#region UI Initializers

		private void InitMenus()
		{
			// InitializeUI runs on every load and again after a save, so the old items are cleared
			// first to avoid duplicate menu groups.
			uxRadMenu.Items.Clear();

			this.InitSelectionMenu();

			this.InitNewMenu();
		}

		private void InitSelectionMenu()
		{
			string groupName = "Selection";
			string groupId = uxRadMenu.ClientID;

			FenvoliaRadMenuItem parentMenuItem = new FenvoliaRadMenuItem(groupName);
			string closeMenuUri = string.Empty;

			// If either of these are true, save items will be displayed
			if ((
					this.CurrentProduct.IsNew &&

					CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products)
				)
				|| this.AllowEdit)
			{
				parentMenuItem.Items.Add(
					new FenvoliaRadMenuItem("Save...", "javascript:WorkItem.HandleSave('false');", groupName, groupId));

				parentMenuItem.Items.Add(
					new FenvoliaRadMenuItem("Save and Close Window...", "javascript:WorkItem.HandleSave('true');", groupName, groupId));

				this.uxToolbar_Save.Visible = true;
				this.uxToolbar_SaveAndClose.Visible = true;

				closeMenuUri = "javascript:cSupport.doCloseWindow();";
			}
			else
			{
				this.uxToolbar_Save.Visible = false;
				this.uxToolbar_SaveAndClose.Visible = false;

				closeMenuUri = "javascript:WorkItem.doClose();";
			}

			// Delete is offered only for products that already exist in the database.
			if (!this.CurrentProduct.IsNew &&
				CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Products))
			{
				parentMenuItem.Items.Add(
					new FenvoliaRadMenuItem("Delete", "javascript:WorkItem.doDelete();", groupName, groupId));
			}

			parentMenuItem.Items.Add(
				new FenvoliaRadMenuSeparatorItem());

			parentMenuItem.Items.Add(
				new FenvoliaRadMenuItem("Close Window", closeMenuUri, groupName, groupId));

			uxRadMenu.Items.Add(parentMenuItem);
		}

		private void InitNewMenu()
		{
			string groupName = "New";
			string groupId = uxRadMenu.ClientID;

			FenvoliaRadMenuItem parentMenuItem = new FenvoliaRadMenuItem(groupName);

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products))
			{
				parentMenuItem.Items.Add(
					new FenvoliaRadMenuItem("Product...",
					String.Format("javascript:window.open('{0}');", ResolveClientUrl("~/Product/default.aspx")), groupName, groupId));

				this.uxToolbar_NewProduct.Visible = true;
			}
			else
			{
				this.uxToolbar_NewProduct.Visible = false;
			}

			this.uxRadMenu.Items.Add(parentMenuItem);
		}

		#endregion

		private void InitNewTicket()
		{
			if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products))
			{
				DenyPermission();
			}
		}

		private void InitExistingTicket()
		{
			this.LoadFieldValues();

			if (!m_ViewProducts)
			{
				this.DenyPermission();
			}
		}

		private void LoadFieldValues()
		{
			if (!this.CurrentProduct.IsNew)
			{
				this.uxTextBox_ProductName.Text = this.CurrentProduct.Name;
				this.uxFenvoliaEditor_Description.Html = this.CurrentProduct.Description;

				try
				{
					// If the product's asset type is not among the bound items, it is added from
					// the product itself so the current value can still be shown and selected.
					ListItem assetType = this.uxDropDownList_AssetType.Items.FindByValue(this.CurrentProduct.AssetType.Identifier.ToString());

					if (assetType == null)
					{
						assetType = new ListItem(this.CurrentProduct.AssetType.Type, this.CurrentProduct.AssetType.Identifier.ToString());
						this.uxDropDownList_AssetType.Items.Add(assetType);
					}

					// Clearing first keeps a single selected item in the drop-down list.
					this.uxDropDownList_AssetType.ClearSelection();
					assetType.Selected = true;
				}
				catch { }

				this.uxCheckBox_AvailableToEud.Checked = this.CurrentProduct.AvailableToEUD;

				this.uxCheckBox_AllowPartialQuantities.Checked = this.CurrentProduct.AllowPartialQuantities;
			}
		}

		protected void uxButton_SaveAndClose_Click(object sender, System.EventArgs e)
		{
			this.SaveProduct(true);
		}

		protected void uxButton_Save_Click(object sender, System.EventArgs e)
		{
			this.SaveProduct(false);
		}

		private void SaveProduct(bool closeWindow)
		{
			DateTime saveDate = DateTime.Now;

			bool isNew = false;

			// New products need the author role and existing ones need the edit role; either
			// failure redirects before any data is written.
			if (this.CurrentProduct.IsNew)
			{
				if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products))
				{
					this.DenyPermission();
					return;
				}
				else
				{
					isNew = true;
				}
			}
			else if (!this.AllowEdit)
			{
				this.DenyPermission();
				return;
			}

			try
			{
				try
				{
					TransactionManager.BeginTransaction();

					try
					{
						// A duplicate name and asset type pair is reported to the browser with a
						// JavaScript-encoded alert, and the transaction is rolled back.
						ProductService.Save(this.CurrentProduct);
					}
					catch (DuplicateEntryException ex)
					{
						ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", "alert('A product with the name \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name"))) + "\" and asset type \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("AssetType"))) + "\" already exists.')", true);

						if (TransactionManager.InTransaction)
						{
							TransactionManager.ActiveTransaction.Rollback(ex);
						}

						return;
					}

					// The vendor links of a new product can only be stored after Save has given it
					// a database key, and they share the same transaction.
					if (isNew)
					{
						// Since product is new, we have to save any product vendor relationships after the product has gotten a new db generated key
						this.uxProductVendorViewer.UpdatePreInsertProductVendors(CurrentProduct);
					}

					TransactionManager.ActiveTransaction.Commit();

					// When the window stays open, the form is rebuilt as for an existing product
					// and the edit role is checked again, because a new product has become an
					// existing one.
					if (!closeWindow)
					{
						// Update the identifier, in case this product is now an existing Product
						this.uxHiddenField_Identifier.Value = this.CurrentProduct.Identifier.ToString();

						// setup UI as an updated product
						this.allowEditLoaded = false;
						this.LoadFieldValues();
						this.InitializeUI();
					}
					else
					{
						//close popup window
						ScriptManager.RegisterStartupScript(this, GetType(), "closeWindow", "self.close();", true);
					}
				}
				catch (DuplicateEntryException gde)
				{
					ExceptionManager.Publish(gde);

					StringBuilder link = new StringBuilder("../ErrorPages/CustomError.aspx");

					link.AppendFormat("?Error=DuplicateEntry&Message=Product {0} has been saved.",
										gde.Parameters["Number"]);

					if (TransactionManager.InTransaction)
					{
						TransactionManager.ActiveTransaction.Rollback(gde);
					}

					Response.Redirect(link.ToString());
				}
				catch (Exception e)
				{
					// Other errors roll back the transaction and are rethrown unchanged.
					if (TransactionManager.InTransaction)
					{
						TransactionManager.ActiveTransaction.Rollback(e);
					}

					throw;
				}
			}
			finally
			{
				// On every exit path, a transaction that is still reported as open is rolled back.
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
			}
		}

		protected void uxButton_Delete_Click(object sender, EventArgs e)
		{
			if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Products))
			{
				this.DenyPermission();
				return;
			}

			try
			{
				// A constraint failure means other records still use this product, so the window
				// stays open and the rep gets an alert.
				ProductService.Delete(this.CurrentProduct);

				ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "closeWindow", "self.close();", true);
			}
			catch (FenvoliaConstraintException)
			{
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "constrainExceptionJS", "alert('This product cannot be deleted because it is being used by another feature in iSupport.');", true);
			}
		}

		private void DenyPermission()
		{
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}

		/// <summary>
		/// Returns the asset type collection with each type's Type text loaded, which the drop-down
		/// needs for its item labels.
		/// </summary>
		public static AssetTypeCollection uxObjectDataSource_SelectAssetTypes()
		{
			AssetTypeLoadSpan ls = new AssetTypeLoadSpan();
			ls.Type.Load = true;

			return AssetTypeCollectionService.Get(ls);
		}
    }
}
