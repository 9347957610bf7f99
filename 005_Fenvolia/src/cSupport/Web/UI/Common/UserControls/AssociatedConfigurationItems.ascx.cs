using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	/// <summary>
	/// This is the code-behind class for the AssociatedConfigurationItems UserControl.
	/// </summary>
	public partial class AssociatedConfigurationItems : System.Web.UI.UserControl
	{

		public ConfigurationItemCollection _currentConfigurationItems;
		public List<int> _currentConfigurationItemList;

		/// <summary>
		/// Gets or sets the current configuration Items.
		/// </summary>
		/// <value>The current configuration items.</value>
		[System.ComponentModel.Browsable(false)]
		public ConfigurationItemCollection CurrentConfigurationItems
		{
			get
			{
				if (_currentConfigurationItems == null)
				{
					// Only identifiers are kept in ViewState, so on a postback the items are
					// reloaded from the service with just their name and type name. An empty or
					// missing list skips the query.
					if (this.Page.IsPostBack)
						if (this.ViewState["CurrentConfigurationItems"] is List<int>)
							if ((this.ViewState["CurrentConfigurationItems"] as List<int>).Count > 0)
							{
								ConfigurationItemLoadSpan load = new ConfigurationItemLoadSpan(false);
								load.Name.Load = true;
								load.Type.Name.Load = true;

								EntityQuery query = new EntityQuery();
								query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.In,
																		(this.ViewState["CurrentConfigurationItems"] as List<int>).ToArray()));

								_currentConfigurationItems = ConfigurationItemCollectionService.Get(query, load);
							}
					// This covers the first request, an empty stored list, and a ViewState entry
					// that is not a List<int>. Each case gets an empty collection and an empty
					// list, so later requests find a list under the key.
					if (_currentConfigurationItems == null)
					{
						_currentConfigurationItems = new ConfigurationItemCollection();
						_currentConfigurationItemList = new List<int>();
						this.ViewState["CurrentConfigurationItems"] = _currentConfigurationItemList;
					}
				}
				return _currentConfigurationItems;
			}
			set
			{
				_currentConfigurationItems = value;

				// Store the Primary Identifier of all selected values
				_currentConfigurationItemList = new List<int>();
				// The value must not be null, because it is enumerated here. Only this setter
				// refreshes the ViewState list, so changes made in place to the returned
				// collection are lost on the next postback.
				foreach (ConfigurationItem configurationItem in _currentConfigurationItems)
					_currentConfigurationItemList.Add(configurationItem.Identifier);

				this.ViewState["CurrentConfigurationItems"] = _currentConfigurationItemList;
			}
		}

		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Handles the Click event of the uxButton_OK control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void uxButton_OK_Click(object sender, EventArgs e)
		{
			ConfigurationItemLoadSpan load = new ConfigurationItemLoadSpan(false);
			load.Name.Load = true;
			load.Type.Name.Load = true;

			ConfigurationItemCollection configurationItems = new ConfigurationItemCollection();
			// Changes are made to a copy and then assigned back, so that the setter records the
			// new identifiers in ViewState.
			configurationItems.Merge(this.CurrentConfigurationItems);

			foreach (ConfigurationItem selectedConfigurationItem in uxConfigurationItemSelect.SelectedConfigurationItems)
			{
				configurationItems.Add(new ConfigurationItem(selectedConfigurationItem.Identifier, load));
				uxConfigurationItemSelect.PreSelectedConfigurationItems.Add(new ConfigurationItem(selectedConfigurationItem.Identifier, load));
			}

			this.CurrentConfigurationItems = configurationItems;
			uxConfigurationItemSelect.SelectedConfigurationItems.Clear();

			// Binding raises the data source's Selecting event, which rebuilds the hidden field
			// from the updated set.
			uxGridView_AssociatedConfigurationItems.DataBind();

			uxPanel_AddAssociatedItems.Visible = false;
			uxPanel_AssociatedItemsViewer.Visible = true;
		}

		/// <summary>
		/// Handles the Click event of the uxButton_Cancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void uxButton_Cancel_Click(object sender, EventArgs e)
		{
			uxPanel_AddAssociatedItems.Visible = false;
			uxPanel_AssociatedItemsViewer.Visible = true;

			uxConfigurationItemSelect.SelectedConfigurationItems.Clear();
		}

		/// <summary>
		/// Handles the Click event of the uxLinkButton_AddAssociatedItems control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void uxLinkButton_AddAssociatedItems_Click(object sender, EventArgs e)
		{
			uxPanel_AssociatedItemsViewer.Visible = false;
			uxPanel_AddAssociatedItems.Visible = true;

			// Populate the uxConfigurationItemSelect with the current set off selected configuration items
			uxConfigurationItemSelect.PreSelectedConfigurationItems.Clear();
			// Both lists are cleared first, so the picker opens with exactly the current set
			// pre-selected and nothing left over from an earlier visit.
			uxConfigurationItemSelect.SelectedConfigurationItems.Clear();
			foreach (ConfigurationItem pre in this.CurrentConfigurationItems)
				uxConfigurationItemSelect.PreSelectedConfigurationItems.Add(pre);
		}

		/// <summary>
		/// Handles the Click event of the uxLinkButton_RemoveAssociatedItems control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void uxLinkButton_RemoveAssociatedItems_Click(object sender, EventArgs e)
		{
			ConfigurationItemCollection configurationItems = new ConfigurationItemCollection();
			configurationItems.Merge(this.CurrentConfigurationItems);

			foreach (string selectedValue in uxGridView_AssociatedConfigurationItems.RowSelector.SelectedValues)
			{
				// Removal uses a new instance that holds only the identifier, so it depends on
				// ConfigurationItem equality matching by Identifier. int.Parse throws on a
				// non-numeric value.
				ConfigurationItem toBeRemoved = new ConfigurationItem(int.Parse(selectedValue));
				configurationItems.Remove(toBeRemoved);
				uxConfigurationItemSelect.PreSelectedConfigurationItems.Remove(toBeRemoved);
			}

			this.CurrentConfigurationItems = configurationItems;

			uxGridView_AssociatedConfigurationItems.RowSelector.SelectedValues.Clear();
			// The hidden field holds the identifiers as a comma-separated list. For example, items
			// 3, 7 and 12 give "3,7,12", and an empty set gives "".
			uxHiddenField_CurrentConfigurationItems.Value = "";
			foreach(ConfigurationItem selectedItem in this.CurrentConfigurationItems)
				uxHiddenField_CurrentConfigurationItems.Value += selectedItem.Identifier.ToString() + ",";
			uxHiddenField_CurrentConfigurationItems.Value = uxHiddenField_CurrentConfigurationItems.Value.TrimEnd(',');
			
			uxGridView_AssociatedConfigurationItems.DataBind();
		}

		/// <summary>
		/// Handles the Selecting event of the uxObjectDataSource_AssociatedConfigurationItems control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
		protected void uxObjectDataSource_AssociatedConfigurationItems_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// This is rebuilt on every select so that the hidden field always matches the set
			// being bound.
			uxHiddenField_CurrentConfigurationItems.Value = "";
			foreach (ConfigurationItem selectedItem in this.CurrentConfigurationItems)
				uxHiddenField_CurrentConfigurationItems.Value += selectedItem.Identifier.ToString() + ",";
			uxHiddenField_CurrentConfigurationItems.Value = uxHiddenField_CurrentConfigurationItems.Value.TrimEnd(',');

			// The key must match the parameter name of Select for the ObjectDataSource to bind it.
			e.InputParameters.Add("allAssociatedConfigurationItems", this.CurrentConfigurationItems);
		}

		/// <summary>
		/// Selects the specified configuration items.
		/// </summary>
		/// <param name="allAssociatedConfigurationItems">The configuration items.</param>
		/// <param name="sortExpression">The sort expression.</param>
		public static ConfigurationItemCollection Select(ConfigurationItemCollection allAssociatedConfigurationItems, string sortExpression)
		{
			// A null or empty sort expression leaves the order unchanged. Otherwise the passed
			// collection is sorted in place and the same instance is returned.
			if (sortExpression != null && sortExpression != string.Empty)
			{
				allAssociatedConfigurationItems.Sort(sortExpression);
			}
			return allAssociatedConfigurationItems;
		}

	}
}
