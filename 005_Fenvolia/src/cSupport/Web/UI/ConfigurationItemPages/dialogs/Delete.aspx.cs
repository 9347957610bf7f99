/*
 * Confirms and performs deletion of configuration items, either one item named by ID in the query
 * string or several items selected through ActionPageBase. The chosen identifiers and the single
 * item's identifier are kept in hidden fields, so they survive postbacks. In multi-item mode a
 * drop-down lists the selected items. A grid fed by an object data source shows the relationships
 * of the current item or of the item chosen in the drop-down. The Continue click deletes the item
 * or items and registers a startup script calling finishDeletion.
 */
using System;
using System.Web.UI.WebControls;
using mivaTix.Framework.Web;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs
{
	/// <summary>
	///	This object is a class representation of the cSupport
	///	Delete.aspx.cs.
	/// </summary>
	public class Delete : ActionPageBase
	{
		#region Declarations
		/// <summary>
		/// Backing field for CurrentConfigurationItem; null until the property first loads the
		/// item.
		/// </summary>
		private ConfigurationItem _currentConfigurationItem = null;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label uxLabel_Confirmation;
		protected System.Web.UI.WebControls.Panel uxPanel_Relationships;
		protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ItemSelectorRow;
		protected System.Web.UI.WebControls.Label uxLabel_ItemSelector;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_ItemSelector;
		protected System.Web.UI.WebControls.Label uxLabel_Relationships;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Relationships;
		protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Relationships;
		protected System.Web.UI.WebControls.Button uxButton_Continue;
		protected System.Web.UI.WebControls.Button uxButton_Cancel;
		/// <summary>
		/// Comma-joined selected identifiers; an empty value means single-item mode.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField txtSelectedIdentifiers;
		#endregion

		#region Properties
		/// <summary>
		/// Stores the single item's identifier so each postback reloads the same configuration
		/// item.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
		/// <summary>
		///	Gets and sets the currently used ConfigurationItem
		///	object.
		/// </summary>
		private ConfigurationItem CurrentConfigurationItem
		{
			// The getter redirects to a disabled-feature error page whenever the global UseCMDB
			// setting is off, and the check runs on every access, before any loading.
			get
			{
				if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseCMDB)
				{
					Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=CMDB", true);
				}
				if (this._currentConfigurationItem == null)
				{
					try
					{						
						// The load span also pulls every relationship property, plus the name and
						// type name of both the parent and child item, for the relationships grid.
						ConfigurationItemLoadSpan _loadSpan = new ConfigurationItemLoadSpan(true);
						_loadSpan.Relationships.Relationship.LoadAllProperties();
						_loadSpan.Relationships.ParentConfigurationItem.Name.Load = true;
						_loadSpan.Relationships.ParentConfigurationItem.Type.Name.Load = true;
						_loadSpan.Relationships.ChildConfigurationItem.Name.Load = true;
						_loadSpan.Relationships.ChildConfigurationItem.Type.Name.Load = true;

						if (this.Page.IsPostBack)
						{
							int identifer = int.Parse(this.uxHiddenField_Identifier.Value);
							// An identifier of 0 builds an unsaved item in memory instead of
							// calling the service.
							if (identifer == 0)
							{
								this._currentConfigurationItem = new ConfigurationItem(identifer, _loadSpan);
							}
							else
							{
								this._currentConfigurationItem = ConfigurationItemService.Get(identifer, _loadSpan);
							}
						}
						else if (this.Request.QueryString["ID"] != null)
						{
							this._currentConfigurationItem = ConfigurationItemService.Get(int.Parse(this.Request.QueryString["ID"]), _loadSpan);
						}
						else
						{
							this._currentConfigurationItem = new ConfigurationItem(0, _loadSpan);					
						}
						// Writing the identifier back means a later postback takes the
						// hidden-field branch above.
						this.uxHiddenField_Identifier.Value = this._currentConfigurationItem.Identifier.ToString();
					}
					catch (Exception objException)
					{
						// Any load failure, including an unparsable ID, is published with the
						// postback state and the identifier text that was tried. The user is then
						// sent to the entry-not-found error page.
						FenvoliaException exception = new FenvoliaException("Unable to get the specified Configuration Item", objException);
						exception.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
						if (this.Page.IsPostBack)
						{
							exception.AdditionalInformation.Add("Configuration Item Identifier", this.uxHiddenField_Identifier.Value);
						}
						else
						{
							exception.AdditionalInformation.Add("Configuration Item Identifier", this.Request.QueryString["ID"]);
						}
						ExceptionManager.Publish(exception);
						this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
					}
				}
				return this._currentConfigurationItem;
			}
			set
			{
				this._currentConfigurationItem = value;
				// Setting null clears the cached item but leaves the hidden field unchanged.
				if (this._currentConfigurationItem != null)
				{
					this.uxHiddenField_Identifier.Value = this._currentConfigurationItem.Identifier.ToString();
				}
			}
		}
		#endregion

		#region Page Events
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Delete))
			{
				this.Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
			}
			// First request: SelectedIdentifiers is copied into the hidden field, or an empty
			// string when it is null. Postbacks restore SelectedIdentifiers from a non-empty
			// field.
			if (!this.IsPostBack)
			{
				this.txtSelectedIdentifiers.Value = this.SelectedIdentifiers == null ? string.Empty : string.Join(",", this.SelectedIdentifiers);
			}
			else
			{
				if(this.txtSelectedIdentifiers.Value != string.Empty)
				{
					this.SelectedIdentifiers = this.txtSelectedIdentifiers.Value.Split(new char[] { ',' });
				}
			}
			// The drop-down is filled only on the first request when items are selected; on later
			// requests the control keeps its own items.
			if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0 && !this.IsPostBack)
			{
				this.uxLabel_Confirmation.Text = "OK to delete the selected configuration items?";
				ConfigurationItemLoadSpan loadSpan = new ConfigurationItemLoadSpan(false);
				loadSpan.Name.Load = true;
				EntityQuery query = new EntityQuery();
				// The string identifiers are converted to integers for an Identifier-In filter,
				// for example "3,9" becomes 3 and 9. A non-numeric entry makes Int32.Parse throw.
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.In, Array.ConvertAll(this.SelectedIdentifiers, delegate(string identifier) { return Int32.Parse(identifier); })));
				ConfigurationItemCollection selectedItems = ConfigurationItemCollectionService.Get(query, loadSpan);
				this.uxDropDownList_ItemSelector.DataSource = selectedItems;
				this.uxDropDownList_ItemSelector.DataTextField = "Name";
				this.uxDropDownList_ItemSelector.DataValueField = "Identifier";
				this.uxDropDownList_ItemSelector.DataBind();
			}
		}
		#endregion

		#region Web Form Parent Methods
		/// <summary>
		/// Sorts the given collection in place when a sort expression is supplied and returns that
		/// same collection; an empty or null expression leaves the order unchanged.
		/// </summary>
		public static ConfigurationItemRelationshipMapCollection uxObjectDataSource_Relationships_Select(ConfigurationItemRelationshipMapCollection relationships, string sortExpression)
		{
			if (!string.IsNullOrEmpty(sortExpression))
			{
				relationships.Sort(sortExpression);
			}
			return relationships;
		}
		#endregion

		#region Catalog
		/// <summary>
		/// Supplies the relationships parameter for the select method above, which is a separate
		/// value from the grid's sort expression.
		/// </summary>
		protected void uxObjectDataSource_Relationships_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			ConfigurationItemRelationshipMapCollection itemRelationships = null;
			if (this.SelectedIdentifiers == null || this.SelectedIdentifiers.Length == 0)
			{
				itemRelationships = this.CurrentConfigurationItem.Relationships;
			}
			else
			{
				// Multi-item mode loads the item chosen in the drop-down, reusing the current
				// item's load span. Reading CurrentConfigurationItem here still runs its load
				// logic.
				itemRelationships = Fenvolia.cSupport.Services.ConfigurationItemService.Get(int.Parse(this.uxDropDownList_ItemSelector.SelectedValue), this.CurrentConfigurationItem.LoadSpan).Relationships;
			}
			e.InputParameters.Add("relationships", itemRelationships);
		}
		protected void uxDropDownList_ItemSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebinding raises the Selecting event again, so the grid switches to the newly chosen
			// item's relationships.
			this.uxGridView_Relationships.DataBind();
		}
		protected void uxButton_Continue_Click(object sender, EventArgs e)
		{
			// Single-item mode deletes the loaded item. Multi-item mode deletes each selected
			// identifier through a new ConfigurationItem built from that identifier alone.
			if (this.SelectedIdentifiers == null || this.SelectedIdentifiers.Length == 0)
			{
				ConfigurationItemService.Delete(this.CurrentConfigurationItem);
			}
			else
			{
				foreach (string identifier in this.SelectedIdentifiers)
				{
					ConfigurationItemService.Delete(new ConfigurationItem(int.Parse(identifier)));
				}
			}

			// A startup script runs finishDeletion after the page renders. No error handling
			// surrounds the deletes, so a failure skips it.
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
		}
		#endregion
	}
}
