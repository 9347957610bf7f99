/*
 * Lets users maintain impacts, urgencies and the mappings that pair one impact with one urgency to
 * give a priority, each in its own grid. Every grid works the same way. The Selecting handler
 * loads a collection and passes it as an input parameter, and the static Select method sorts it.
 * When an add flag is set, Selected puts a blank entity at index 0 and DataBound opens row 0 for
 * editing. RowUpdating does the real save, because the Update methods are empty. The mapping
 * drop-down lists only offer impact/urgency pairs that are not yet mapped; they draw on the lazily
 * loaded CurrentImpacts and CurrentUrgencies and on two hidden fields that hold the impact and
 * urgency of the mapping being edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.Desktop.UserControls.Configuration
{
	/// <summary>
	/// Saves through the entity and configuration services. Errors reach the browser as alert
	/// scripts registered with ScriptManager, so they also appear after partial postbacks.
	/// </summary>
	public class ImpactUrgency : System.Web.UI.UserControl
	{
		#region Member Variables
		/// <summary>
		/// Set only by the add button's click handler, and not persisted, so it lasts for the one
		/// request. It tells the Selected handler to insert a blank row and the DataBound handler
		/// to open that row for editing.
		/// </summary>
		private bool _addImpact = false;
		private bool _addUrgency = false;
		/// <summary>
		/// Also read by PopulateMappingDropDownLists, which shows the mapping warning only while an
		/// add is in progress.
		/// </summary>
		private bool _addMapping = false;

		/// <summary>
		/// Per-request cache behind CurrentImpacts. It is null again on each new request, so every
		/// postback reloads from the services.
		/// </summary>
		private ImpactCollection _currentImpacts = null;
		private UrgencyCollection _currentUrgencies = null;
		#endregion

		#region Controls
		protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
		protected Telerik.Web.UI.RadPageView uxPageViewImpact;
		protected UpdatePanel uxUpdatePanel_Impact;
		protected LinkButton uxLinkButton_AddImpact;
		protected LinkButton uxLinkButton_DeleteImact;
		protected FenvoliaGridView uxGridView_Impact;
		protected ObjectDataSource uxObjectDataSource_Impact;
		protected Telerik.Web.UI.RadPageView RadPageViewUrgency;
		protected UpdatePanel uxUpdatePanel_Urgency;
		protected LinkButton uxLinkButton_AddUrgency;
		protected LinkButton uxLinkButton_DeleteUrgency;
		protected FenvoliaGridView uxGridView_Urgency;
		protected ObjectDataSource uxObjectDataSource_Urgency;
		protected Telerik.Web.UI.RadPageView RadPageViewMappins;
		protected UpdatePanel UpdatePanel_Mapping;
		protected PlaceHolder uxPlaceHolder_AddDeleteMappingButtons;
		protected LinkButton uxLinkButton_AddMapping;
		protected LinkButton uxLinkButton_DeleteMapping;
		protected PlaceHolder uxPlaceHolder_MappingWarning;
		protected LinkButton uxLinkButton_DeleteMapping2;
		protected FenvoliaGridView uxGridView_Mapping;
		protected HiddenField uxHiddenField_EditingMapImpact;
		protected HiddenField uxHiddenField_EditingMapUrgency;
		protected ObjectDataSource uxObjectDataSource_Mapping;
		protected ObjectDataSource uxObjectDataSource_ImpactList;
		protected ObjectDataSource uxObjectDataSource_UrgencyList;
		#endregion

		#region Properties
		/// <summary>
		/// Loads impacts on first access with their names, their mappings (each with its urgency)
		/// and their pending-deletion flag. The drop-down population and the option filters then
		/// read this same collection, so every check in a request sees one consistent snapshot.
		/// </summary>
		private ImpactCollection CurrentImpacts
		{
			get
			{
				if (_currentImpacts == null)
				{
					ImpactLoadSpan impactLoadSpan = new ImpactLoadSpan(false);
					impactLoadSpan.Name.Load = true;
					impactLoadSpan.Mappings.Load = true;
					impactLoadSpan.Mappings.Urgency.Load = true;
					impactLoadSpan.PendingDeletion.Load = true;

					_currentImpacts = ImpactCollectionService.Get(impactLoadSpan, true);
				}

				return _currentImpacts;
			}
			set
			{
				_currentImpacts = value;
			}
		}

		/// <summary>
		/// Mirror of CurrentImpacts. Each urgency's mappings carry the mapped impact, which
		/// RemoveInvalidUrgencyOptions compares against the selected impact.
		/// </summary>
		private UrgencyCollection CurrentUrgencies
		{
			get
			{
				if (_currentUrgencies == null)
				{
					UrgencyLoadSpan urgencyLoadSpan = new UrgencyLoadSpan(false);
					urgencyLoadSpan.Name.Load = true;
					urgencyLoadSpan.Mappings.Load = true;
					urgencyLoadSpan.Mappings.Impact.Load = true;
					urgencyLoadSpan.PendingDeletion.Load = true;

					_currentUrgencies = UrgencyCollectionService.Get(urgencyLoadSpan, true);
				}

				return _currentUrgencies;
			}
			set
			{
				_currentUrgencies = value;
			}
		}
		#endregion

		#region Page Events
		/// <summary>
		/// Runs only on the first request. Columns 5, 6 and 7 are addressed by position, so
		/// reordering the mapping grid's columns in markup means changing these indexes.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				if (!SysConfig.Incident.Features.MappingEnabled)
				{
					uxGridView_Mapping.Columns[5].Visible = false;
				}
				if (!SysConfig.Global.UseProblemManagement)
				{
					uxGridView_Mapping.Columns[6].Visible = false;
				}
				if (!SysConfig.Global.UseChangeManagement)
				{
					uxGridView_Mapping.Columns[7].Visible = false;
				}
			}
		}

		/// <summary>
		/// Fills the list with "1" to count, where text and value are the same. selectedValue is
		/// 1-based: 3 selects index 2, and 0 leaves the selection as the list sets it.
		/// </summary>
		private void InitPositionDropDownList(DropDownList control, int count, int selectedValue)
		{
			control.Items.Clear();
			for (int index = 1; index <= count; index++)
			{
				control.Items.Add(new ListItem(index.ToString(), index.ToString()));
			}

			if (selectedValue != 0)
			{
				control.SelectedIndex = selectedValue - 1;
			}
		}
		#endregion

		#region Impact Control Event Handlers
		protected void uxLinkButton_AddImpact_Click(object sender, EventArgs e)
		{
			// Must be set before DataBind, because the Selected and DataBound handlers read it
			// during that call.
			_addImpact = true;
			uxGridView_Impact.DataBind();
		}

		protected void uxLinkButton_DeleteImpact_Click(object sender, EventArgs e)
		{
			// Refuses the delete when every displayed row is selected, so at least one impact
			// remains. For example, 3 rows with 3 selected gives the alert and nothing is deleted.
			if (uxGridView_Impact.Rows.Count == uxGridView_Impact.RowSelector.SelectedValues.Count)
			{
				// force the screen to include an impact record to before we delete (or risk deleting the last one)
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "error", "alert('Unable to delete, there must be at least one defined impact definition');", true);
				return;
			}

			// Records whether any selected impact was skipped; the other selected impacts are
			// still deleted.
			bool lastDeleteFailed = false;

			foreach (string selectedValue in uxGridView_Impact.RowSelector.SelectedValues)
			{
				// Identifier 0 is the unsaved blank row added by the add button, so it is skipped.
				int identifier = Int32.Parse(selectedValue);
				if (identifier != 0)
				{
					// Looks up every mapping that references this impact; if any exist, the impact
					// is kept and only the flag is set.
					UrgencyImpactMappingCollection urgencyImpactMappings = UrgencyImpactMappingCollectionService.Get(new EntityQuery() { SearchFilters = { new EntityQuery.SearchFilterCriteria("Impact.Identifier", EntityQuery.SearchFilterCondition.Is, identifier) } }, new UrgencyImpactMappingLoadSpan(false));
					if (urgencyImpactMappings.Count > 0)
					{
						lastDeleteFailed = true;
					}
					else
					{
						ImpactService.Delete(new Impact(identifier));
					}
				}
			}

			if (lastDeleteFailed)
			{
				ScriptManager.RegisterClientScriptBlock(
					Page,
					this.GetType(),
					"alertDefault",
					"alert('Selected entries cannot be deleted because they are being used in an Impact/Urgency/Priority mapping.')",
					true);
			}

			// Clears the selection and leaves edit mode before rebinding, so the grid reloads
			// without the deleted rows and without a stale blank row.
			uxGridView_Impact.RowSelector.SelectedValues.Clear();
			uxGridView_Impact.EditIndex = -1;
			uxGridView_Impact.DataBind();
		}

		/// <summary>
		/// Loads a fresh collection on every bind. The parameter name "impacts" must match the
		/// Select method's parameter name, or the ObjectDataSource cannot find the method.
		/// </summary>
		protected void uxObjectDataSource_Impact_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			ImpactCollection impacts = ImpactCollectionService.Get(new ImpactLoadSpan(true));
			e.InputParameters.Add("impacts", impacts);
		}

		protected void uxObjectDataSource_Impact_Selected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			// ReturnValue is the collection the static Select method returned, so the inserted row
			// stays at the top even after sorting.
			ImpactCollection impacts = (ImpactCollection)e.ReturnValue;

			if (_addImpact)
			{
				Impact impact = new Impact();
				// A new impact defaults to the next position: with 4 existing impacts, the blank
				// row gets position 5.
				impact.Position = impacts.Count + 1;
				impacts.Insert(0, impact);
			}
		}

		/// <summary>
		/// Called by the ObjectDataSource; sortExpression is empty when the grid has not been
		/// sorted, and then the collection keeps its loaded order.
		/// </summary>
		public static ImpactCollection uxObjectDataSource_Impact_Select(ImpactCollection impacts, string sortExpression)
		{

			// Sort the collection even if the gridview wasn't sorted. The sortExpression is the value of the
			// uxObjectDataSource's "SortParameterName" attribute.
			if (!String.IsNullOrEmpty(sortExpression))
			{
				impacts.Sort(sortExpression);
			}

			return impacts;
		}

		protected void uxGridView_Impact_DataBound(object sender, EventArgs e)
		{
			if (_addImpact)
			{
				// Row 0 is the blank impact that Selected inserted, so the new entry opens
				// straight into edit mode.
				uxGridView_Impact.EditIndex = 0;
			}
		}

		// We need this method because ObjectDataSource requires a corresponding update method
		public static void uxObjectDataSource_Impact_Update(int Identifier, int Position, string Name)
		{
			// intentionally blank - update handled by uxGridView_Impact_RowUpdating
		}

		protected void uxGridView_Impact_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			// enforce the required fields
			if (e.NewValues["Name"] == null || e.NewValues["Name"].ToString().Trim().Length == 0)
			{
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "nameRequired", "alert('A name is required.');", true);
				return;
			}

			// build comparison impact from database
			ImpactLoadSpan impactLoadSpan = new ImpactLoadSpan(false);
			impactLoadSpan.Name.Load = true;
			impactLoadSpan.Position.Load = true;

			// Key 0 marks the blank row, so a new Impact is created instead of loading one.
			int impactIdentifier = Int32.Parse(e.Keys["Identifier"].ToString());
			Impact impact;
			// get the current Impact based on the Identifier
			if (impactIdentifier != 0)
			{
				impact = ImpactService.Get(Int32.Parse(e.Keys["Identifier"].ToString()), impactLoadSpan);
			}
			else
			{
				impact = new Impact();
				//show the Impacts and add Mapping buttons
				if (uxPlaceHolder_MappingWarning.Visible == true)
				{
					uxPlaceHolder_MappingWarning.Visible = false;
					uxPlaceHolder_AddDeleteMappingButtons.Visible = true;
				}
			}

			impact.Name = e.NewValues["Name"].ToString().Trim();
			// Int32.Parse throws on an empty or non-numeric position; only the name is checked
			// above.
			impact.Position = Int32.Parse(e.NewValues["Position"].ToString());

			try
			{
				ImpactService.Save(impact);
			}
			catch (DuplicateEntryException dex)
			{
				// Cancelling keeps the row in edit mode so the user can change the duplicate name.
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(
					Page,
					GetType(),
					"duplicateEntryJS",
					"alert('An impact with the name \"" + EncodeJsString(Convert.ToString(dex.Parameters.Get("Name"))) + "\" already exists.')",
					true);
			}
		}
		#endregion

		#region Urgency Control Event Handlers
		protected void uxLinkButton_AddUrgency_Click(object sender, EventArgs e)
		{
			// Same one-request flag pattern as the impact add button.
			_addUrgency = true;
			uxGridView_Urgency.DataBind();
		}

		protected void uxLinkButton_DeleteUrgency_Click(object sender, EventArgs e)
		{
			// Keeps at least one urgency: selecting all displayed rows blocks the delete.
			if (uxGridView_Urgency.Rows.Count == uxGridView_Urgency.RowSelector.SelectedValues.Count)
			{
				// force the screen to include an Urgency record to before we delete (or risk deleting the last one)
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "error", "alert('Unable to delete, there must be at least one defined urgency definition');", true);
				return;
			}

			bool lastDeleteFailed = false;

			foreach (string selectedValue in uxGridView_Urgency.RowSelector.SelectedValues)
			{
				// Identifier 0 is the unsaved blank row and is skipped.
				int identifier = Int32.Parse(selectedValue);
				if (identifier != 0)
				{
					// An urgency referenced by any mapping is kept, and only the alert flag is
					// set.
					UrgencyImpactMappingCollection urgencyImpactMappings = UrgencyImpactMappingCollectionService.Get(
						new EntityQuery() { SearchFilters = { new EntityQuery.SearchFilterCriteria("Urgency.Identifier", EntityQuery.SearchFilterCondition.Is, identifier) } }, new UrgencyImpactMappingLoadSpan(false));
						
					if (urgencyImpactMappings.Count > 0)
					{
						lastDeleteFailed = true;
					}
					else
					{
						UrgencyService.Delete(new Urgency(identifier));
					}
				}
			}

			if (lastDeleteFailed)
			{
				ScriptManager.RegisterClientScriptBlock(
					Page,
					GetType(),
					"alertDefault",
					"alert('Selected entries cannot be deleted because they are being used in an Impact/Urgency/Priority mapping.')",
					true);
			}

			// Resets selection and edit state, then rebinds to show the remaining urgencies.
			uxGridView_Urgency.RowSelector.SelectedValues.Clear();
			uxGridView_Urgency.EditIndex = -1;
			uxGridView_Urgency.DataBind();
		}

		protected void uxObjectDataSource_Urgency_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// The parameter name "urgency" must match uxObjectDataSource_Urgency_Select's first
			// parameter.
			UrgencyCollection urgency = UrgencyCollectionService.Get(new UrgencyLoadSpan(true));
			e.InputParameters.Add("urgency", urgency);
		}

		protected void uxObjectDataSource_Urgency_Selected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			UrgencyCollection urgency = (UrgencyCollection)e.ReturnValue;

			if (_addUrgency)
			{
				Urgency newUrgency = new Urgency();
				// A new urgency gets the next position, for example 3 existing urgencies give
				// position 4.
				newUrgency.Position = urgency.Count + 1;
				urgency.Insert(0, newUrgency);
			}
		}

		/// <summary>
		/// Sorts only when the ObjectDataSource supplies a sort expression.
		/// </summary>
		public static UrgencyCollection uxObjectDataSource_Urgency_Select(UrgencyCollection urgency, string sortExpression)
		{
			if (!String.IsNullOrEmpty(sortExpression))
			{
				urgency.Sort(sortExpression);
			}

			return urgency;
		}

		protected void uxGridView_Urgency_DataBound(object sender, EventArgs e)
		{
			if (_addUrgency)
			{
				// Opens the inserted blank urgency (row 0) for editing.
				uxGridView_Urgency.EditIndex = 0;
			}
		}

		protected void uxGridView_Urgency_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			// enforce the required fields
			if (e.NewValues["Name"] == null || e.NewValues["Name"].ToString().Trim().Length == 0)
			{
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "nameRequired", "alert('A name is required.');", true);
				return;
			}

			// build comparison Urgency from database
			UrgencyLoadSpan urgencyLoadSpan = new UrgencyLoadSpan(false);
			urgencyLoadSpan.Name.Load = true;
			urgencyLoadSpan.Position.Load = true;

			// Key 0 means the blank add row, handled by creating a new Urgency.
			int urgencyIdentifier = Int32.Parse(e.Keys["Identifier"].ToString());
			Urgency urgency;
			// get the current urgency based on the Identifier
			if (urgencyIdentifier != 0)
			{
				urgency = UrgencyService.Get(Int32.Parse(e.Keys["Identifier"].ToString()), urgencyLoadSpan);
			}
			else
			{
				urgency = new Urgency();
				//show the urgencies and add Mapping buttons
				if (uxPlaceHolder_MappingWarning.Visible == true)
				{
					uxPlaceHolder_MappingWarning.Visible = false;
					uxPlaceHolder_AddDeleteMappingButtons.Visible = true;
				}
			}

			urgency.Name = e.NewValues["Name"].ToString().Trim();
			// The position must parse as an integer or Int32.Parse throws.
			urgency.Position = Int32.Parse(e.NewValues["Position"].ToString());

			try
			{
				UrgencyService.Save(urgency);
			}
			catch (DuplicateEntryException dex)
			{
				// Cancels so the row stays editable, then reports the encoded duplicate name.
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(
					Page,
					GetType(),
					"duplicateEntryJS",
					"alert('An urgency with the name \"" + EncodeJsString(Convert.ToString(dex.Parameters.Get("Name"))) + "\" already exists.')",
					true);
			}
		}

		// We need this method because ObjectDataSource requires a corresponding update method
		public static void uxObjectDataSource_Urgency_Update(int Identifier, int Position, string Name)
		{
			// intentionally blank - update handled by uxGridView_Urgency_RowUpdating
		}
		#endregion

		#region Mapping Event Handlers
		protected void uxLinkButton_AddMapping_Click(object sender, EventArgs e)
		{
			// Must be set before PopulateMappingDropDownLists, because that method only shows the
			// warning while an add is in progress.
			_addMapping = true;
			// Populates throwaway lists only to count the choices. When either list would hold
			// just "Select", DisplayMappingWarning runs. Both hidden fields must hold integers
			// here, since int.Parse is used on them.
			PopulateMappingDropDownLists(new DropDownList(), new DropDownList(), false);

			// If there are no items to map, postpone databind until page is refreshed (so as not to break other things)
			if (!uxPlaceHolder_MappingWarning.Visible)
			{
				// Binding is skipped when nothing can be mapped, so no blank row is opened.
				uxGridView_Mapping.DataBind();
			}
		}

		protected void uxLinkButton_DeleteMapping_Click(object sender, EventArgs e)
		{
			// Becomes true only for the delete of a non-default mapping; the default branches
			// leave it false.
			bool somethingWasDeleted = false;
			foreach (string selectedValue in uxGridView_Mapping.RowSelector.SelectedValues)
			{
				// Skips the unsaved blank row (identifier 0).
				if (Int32.Parse(selectedValue) != 0)
				{
					int identifier = Int32.Parse(selectedValue);
					// A mapping that is a module default is checked in this order: problem,
					// change, incident. If the module using that default is enabled, the delete is
					// refused with an alert. Otherwise the default is moved elsewhere first, then
					// the mapping is deleted.
					if (identifier == SysConfig.Problem.DefaultMapping.Identifier)
					{
						if (SysConfig.Global.UseProblemManagement)
						{
							ScriptManager.RegisterClientScriptBlock(
								Page,
								GetType(),
								"alertDefault",
								"alert('This mapping is currently the default; you must designate another mapping as default prior to deleting it.')",
								true);
						}
						else
						{
							// Point the problem default at the change default before deleting, to avoid a foreign key violation
							SysConfig.Problem.DefaultMapping = new UrgencyImpactMapping(SysConfig.Change.DefaultMapping.Identifier);
							ProblemConfigurationService.Save(SysConfig.Problem);
							UrgencyImpactMappingService.Delete(new UrgencyImpactMapping(identifier));
						}
					}
					// Change default
					else if (identifier == SysConfig.Change.DefaultMapping.Identifier)
					{
						if (SysConfig.Global.UseChangeManagement)
						{
							ScriptManager.RegisterClientScriptBlock(
								Page,
								GetType(),
								"alertDefault",
								"alert('This mapping is currently the default; you must designate another mapping as default prior to deleting it.')",
								true);
						}
						else
						{
							// Mirror of the problem branch: the change default takes the problem
							// default's mapping before the delete.
							SysConfig.Change.DefaultMapping = new UrgencyImpactMapping(SysConfig.Problem.DefaultMapping.Identifier);
							ChangeConfigurationService.Save(SysConfig.Change);
							UrgencyImpactMappingService.Delete(new UrgencyImpactMapping(identifier));
						}
					}
					// Incident - issue update through the Proxy method
					else if (identifier == SysConfig.Incident.Features.DefaultMapping.Identifier)
					{
						if (SysConfig.Incident.Features.MappingEnabled)
						{
							ScriptManager.RegisterClientScriptBlock(
								Page,
								GetType(),
								"alertDefault",
								"alert('This mapping is currently the default; you must designate another mapping as default prior to deleting it.')",
								true);
						}
						else
						{
							// update the Incident Config with Change's default
							using (ConfigProxyService config = new ConfigProxyService())
							{
								config.UpdateIncidentDefaultMapping(SysConfig.Change.DefaultMapping);
							}

							// if we are not using change and problem, and we are not enabling the Incident default, just delete
							UrgencyImpactMappingService.Delete(new UrgencyImpactMapping(identifier));

							// refresh the System Config
							SysConfig.Refresh();
						}
					}

					// identifier doesn't equal any of the defaults, go ahead and try to delete it
					else
					{
						// Any other mapping is deleted directly.
						UrgencyImpactMappingService.Delete(new UrgencyImpactMapping(identifier));
						somethingWasDeleted = true;
					}
				}
			}

			// Resets selection and edit state and rebinds so the deleted mappings disappear.
			uxGridView_Mapping.RowSelector.SelectedValues.Clear();
			uxGridView_Mapping.EditIndex = -1;
			uxGridView_Mapping.DataBind();

			// A deleted mapping frees an impact/urgency pair, so the warning is removed, but only
			// when a non-default mapping was deleted.
			if (uxPlaceHolder_MappingWarning.Visible)
			{
				if (somethingWasDeleted)
				{
					uxPlaceHolder_MappingWarning.Visible = false;
					uxPlaceHolder_AddDeleteMappingButtons.Visible = true;
				}
			}
		}

		protected void uxGridView_Mapping_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			// Reads the edited row's controls through the sender grid and e.RowIndex, because the
			// update parameters do not carry the drop-down and checkbox values.
			GridView sentBy = sender as GridView;

			int mappingIdentifier = Int32.Parse(e.Keys["Identifier"].ToString());

			string impactIndentifier = ((DropDownList)sentBy.Rows[e.RowIndex].FindControl("uxDropDownList_MappingGridImpact")).SelectedValue;
			string urgencyIndentifier = ((DropDownList)sentBy.Rows[e.RowIndex].FindControl("uxDropDownList_MappingGridUrgency")).SelectedValue;
			// The priority is the list's SelectedIndex, later cast to IncidentPriority, so the
			// priority items must be in the same order as the enum values.
			int priorityIndentifier = ((DropDownList)sentBy.Rows[e.RowIndex].FindControl("uxDropDownList_MappingPriority")).SelectedIndex;

			CheckBox problemDefault = (CheckBox)sentBy.Rows[e.RowIndex].FindControl("uxCheckBox_MappingIsProblemDefault_Edit");
			// A checkbox counts only if it is both checked and enabled, so a disabled, pre-checked
			// box does not reassign a default.
			bool isProblemDefault = problemDefault.Checked && problemDefault.Enabled;

			CheckBox changeDefault = (CheckBox)sentBy.Rows[e.RowIndex].FindControl("uxCheckBox_MappingIsChangeDefault_Edit");
			bool isChangeDefault = changeDefault.Checked && changeDefault.Enabled;

			CheckBox incidentDefault = (CheckBox)sentBy.Rows[e.RowIndex].FindControl("uxCheckBox_MappingIsIncidentDefault_Edit");
			bool isIncidentDefault = incidentDefault.Checked && incidentDefault.Enabled;

			// "0" is the "Select" placeholder value added by PopulateMappingDropDownLists, so both
			// lists must have a real choice.
			if (impactIndentifier != "0" && urgencyIndentifier != "0")
			{
				UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
				urgencyImpactMappingLoadSpan.Impact.Load = true;
				urgencyImpactMappingLoadSpan.Urgency.Load = true;
				urgencyImpactMappingLoadSpan.Priority.Load = true;

				UrgencyImpactMapping mapping;
				// Key 0 is the blank add row, so a new mapping is created; otherwise the stored
				// mapping is loaded and overwritten.
				if (mappingIdentifier != 0)
				{
					mapping = UrgencyImpactMappingService.Get(mappingIdentifier, urgencyImpactMappingLoadSpan);
				}
				else
				{
					mapping = new UrgencyImpactMapping();
				}

				mapping.Impact = new Impact(Int32.Parse(impactIndentifier));
				mapping.Urgency = new Urgency(Int32.Parse(urgencyIndentifier));
				mapping.Priority = (IncidentPriority)priorityIndentifier;
				try
				{
					// The defaults below are assigned only after this save succeeds and use
					// mapping.Identifier. A duplicate pair returns early, so no default changes.
					UrgencyImpactMappingService.Save(mapping);
				}
				catch (DuplicateEntryException dex)
				{
					e.Cancel = true;
					ScriptManager.RegisterClientScriptBlock(
						Page,
						GetType(),
						"mappingExists",
						String.Format("alert('A mapping for the impact \"{0}\" and the urgency \"{1}\" already exists.');", EncodeJsString(Convert.ToString(dex.Parameters["Impact"])), EncodeJsString(Convert.ToString(dex.Parameters["Urgency"]))),
						true);
					return;
				}

				// Collects whether any default changed, so SysConfig.Refresh runs once at most.
				bool isDefaultUpdate = false;

				// assign new default if one is set
				if (isProblemDefault)
				{
					SysConfig.Problem.DefaultMapping = new UrgencyImpactMapping(mapping.Identifier);
					ProblemConfigurationService.Save(SysConfig.Problem);
					isDefaultUpdate = true;
				}
				if (isChangeDefault)
				{
					SysConfig.Change.DefaultMapping = new UrgencyImpactMapping(mapping.Identifier);
					ChangeConfigurationService.Save(SysConfig.Change);
					isDefaultUpdate = true;
				}
				if (isIncidentDefault)
				{
					// Issue Incident Configuration update through the proxy call
					using (ConfigProxyService config = new ConfigProxyService())
					{
						config.UpdateIncidentDefaultMapping(mapping);
					}
					isDefaultUpdate = true;
				}

				if (isDefaultUpdate)
				{
					SysConfig.Refresh();
				}
			}
			else
			{
				e.Cancel = true;
				StringBuilder alertMessage = new StringBuilder();
				if (impactIndentifier == "0")
				{
					// The doubled backslashes put the characters \r\n into the script text, where
					// JavaScript reads them as a line break; if both are missing, the alert shows
					// two lines.
					alertMessage.Append("An impact is required.\\r\\n");
				}
				if (urgencyIndentifier == "0")
				{
					alertMessage.Append("An urgency is required.\\r\\n");
				}

				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "invalid", string.Format("alert('{0}');", alertMessage), true);
			}
		}

		protected void uxGridView_Mapping_DataBound(object sender, EventArgs e)
		{
			if (_addMapping)
			{
				// Opens row 0, the blank mapping inserted by Selected, for editing.
				uxGridView_Mapping.EditIndex = 0;
			}
		}

		protected void uxObjectDataSource_Mapping_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Loads only the impact name, urgency name and priority of each mapping, which is what
			// the grid displays.
			UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
			urgencyImpactMappingLoadSpan.Impact.Name.Load = true;
			urgencyImpactMappingLoadSpan.Urgency.Name.Load = true;
			urgencyImpactMappingLoadSpan.Priority.Load = true;

			UrgencyImpactMappingCollection urgencyImpactMappingCollection = UrgencyImpactMappingCollectionService.Get(urgencyImpactMappingLoadSpan);
			// Adds the parameter only if it is not already present, so a repeated Selecting call
			// does not fail on a duplicate key.
			if (!e.InputParameters.Contains("urgencyImpactMappingCollection"))
			{
				e.InputParameters.Add("urgencyImpactMappingCollection", urgencyImpactMappingCollection);
			}
		}

		/// <summary>
		/// Sorts in place when a sort expression is supplied and returns the same collection.
		/// </summary>
		public static UrgencyImpactMappingCollection uxObjectDataSource_Mapping_Select(UrgencyImpactMappingCollection urgencyImpactMappingCollection, string sortExpression)
		{
			if (!String.IsNullOrEmpty(sortExpression))
			{
				urgencyImpactMappingCollection.Sort(sortExpression);
			}

			return urgencyImpactMappingCollection;
		}

		protected void uxObjectDataSource_Mapping_Selected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			UrgencyImpactMappingCollection urgencyImpactMappingCollection = (UrgencyImpactMappingCollection)e.ReturnValue;

			if (_addMapping)
			{
				UrgencyImpactMapping newMapping = new UrgencyImpactMapping();
				// The blank mapping starts with priority 0.
				newMapping.Priority = 0;
				urgencyImpactMappingCollection.Insert(0, newMapping);
			}
		}

		// We need this method because ObjectDataSource requires a corresponding update method
		public static void uxObjectDataSource_Mapping_Update(int Identifier, string Priority)
		{
			// intentionally blank - update handled by uxGridView_Mapping_RowUpdating
		}

		protected void uxObjectDataSource_ImpactList_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Shares the per-request CurrentImpacts, so the grid's impact list is bound from the
			// same data the filtering methods read.
			e.InputParameters.Add("impactCollection", CurrentImpacts);
		}

		public static ImpactCollection uxObjectDataSource_ImpactList_Select(ImpactCollection impactCollection)
		{
			return impactCollection;
		}

		protected void uxObjectDataSource_UrgencyList_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Shares the per-request CurrentUrgencies with the urgency list binding and filtering.
			e.InputParameters.Add("urgencyCollection", CurrentUrgencies);
		}

		public static UrgencyCollection uxObjectDataSource_UrgencyList_Select(UrgencyCollection urgencyCollection)
		{
			return urgencyCollection;
		}

		private void PopulateMappingDropDownLists(DropDownList impactList, DropDownList urgencyList, bool rememberSelection)
		{
			// Captures the current selections before the lists are cleared, so they can be
			// restored when rememberSelection is true.
			string selectedImpactValue = impactList.SelectedValue;
			string selectedUrgencyValue = urgencyList.SelectedValue;

			// These hold the impact and urgency of the mapping being edited, written by the
			// drop-down DataBound handlers; int.Parse throws if either is empty.
			int editingMapImpact = int.Parse(uxHiddenField_EditingMapImpact.Value);
			int editingMapUrgency = int.Parse(uxHiddenField_EditingMapUrgency.Value);

			impactList.ClearSelection();
			urgencyList.ClearSelection();

			impactList.Items.Clear();
			urgencyList.Items.Clear();

			// add the blank selection item to both lists
			impactList.Items.Add(new ListItem("Select", "0"));
			urgencyList.Items.Add(new ListItem("Select", "0"));

			// populate impact drop down list
			foreach (Impact impact in CurrentImpacts)
			{
				// If the impact has not been mapped, or it's the item currently being edited, add it to the list
				if (impact.Mappings.Count < CurrentUrgencies.Count || editingMapImpact == impact.Identifier)
				{
					ListItem impactItem = new ListItem(impact.Name, impact.Identifier.ToString());
					if (rememberSelection && selectedImpactValue == impactItem.Value)
					{
						// Only one item can end up selected, so any earlier selection is cleared
						// first.
						impactList.ClearSelection();
						impactItem.Selected = true;
					}

					// Impacts pending deletion are left out, unless they belong to the mapping
					// being edited.
					if ((!impact.PendingDeletion) || (editingMapImpact == impact.Identifier))
					{
						impactList.Items.Add(impactItem);
					}
				}
			}

			// populate urgency drop down list
			foreach (Urgency urgency in CurrentUrgencies)
			{
				// If the urgency has not been mapped, or it's the item currently being edited, add it to the list
				if (urgency.Mappings.Count < CurrentImpacts.Count || editingMapUrgency == urgency.Identifier)
				{
					ListItem urgencyItem = new ListItem(urgency.Name, urgency.Identifier.ToString());
					if (rememberSelection && selectedUrgencyValue == urgencyItem.Value)
					{
						urgencyList.ClearSelection();
						urgencyItem.Selected = true;
					}

					// Urgencies pending deletion are excluded unless they belong to the mapping
					// being edited.
					if ((!urgency.PendingDeletion) || (editingMapUrgency == urgency.Identifier))
					{
						urgencyList.Items.Add(urgencyItem);
					}
				}
			}

			// If there is less than 2 items in the list (the BlankSelection and an actual item), then there aren't
			// any items to map with in the list box so do not perform databind and instead, display warning message.
			if (_addMapping)
			{
				// A count of 1 means only the "Select" placeholder is left, so no new pair can be
				// formed.
				if (impactList.Items.Count == 1 || urgencyList.Items.Count == 1)
				{
					DisplayMappingWarning();
				}
			}
		}

		protected void uxDropDownList_MappingGridImpact_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Parent.Parent is the GridViewRow that holds the list (the list's parent is the
			// cell), which is where the paired urgency list is found.
			if (sender is DropDownList && (sender as DropDownList).Parent.Parent is GridViewRow)
			{
				HandleMappingListChange(
					(sender as DropDownList),
					(sender as DropDownList).Parent.Parent.FindControl("uxDropDownList_MappingGridUrgency") as DropDownList);
			}
		}

		protected void uxDropDownList_MappingGridUrgency_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (sender is DropDownList && (sender as DropDownList).Parent.Parent is GridViewRow)
			{
				// Locates the impact list in the same row and applies the same filtering as the
				// impact handler.
				HandleMappingListChange(
					(sender as DropDownList).Parent.Parent.FindControl("uxDropDownList_MappingGridImpact") as DropDownList,
					(sender as DropDownList));
			}
		}

		protected void uxDropDownList_MappingGridImpact_DataBound(object sender, EventArgs e)
		{
			if (sender is DropDownList && (sender as DropDownList).Parent.Parent is GridViewRow)
			{
				// When the edit row binds, the bound impact is recorded as the one being edited.
				// This keeps it offered even though it is already fully mapped or pending
				// deletion.
				uxHiddenField_EditingMapImpact.Value = (sender as DropDownList).SelectedValue;
				HandleMappingListChange(
					(sender as DropDownList),
					(sender as DropDownList).Parent.Parent.FindControl("uxDropDownList_MappingGridUrgency") as DropDownList);
			}
		}

		protected void uxDropDownList_MappingGridUrgency_DataBound(object sender, EventArgs e)
		{
			if (sender is DropDownList && (sender as DropDownList).Parent.Parent is GridViewRow)
			{
				// Records the bound urgency as the one being edited, then filters both lists.
				uxHiddenField_EditingMapUrgency.Value = (sender as DropDownList).SelectedValue;
				HandleMappingListChange(
					(sender as DropDownList).Parent.Parent.FindControl("uxDropDownList_MappingGridImpact") as DropDownList,
					(sender as DropDownList));
			}
		}

		protected void uxCheckBox_MappingIsProblemDefault_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is CheckBox && (sender as CheckBox).Parent.Parent is GridViewRow)
			{
				// The row's DataKey is the mapping identifier; the new problem default is saved
				// immediately, not on row update.
				int selectedIdentifier = (int)uxGridView_Mapping.DataKeys[((sender as CheckBox).Parent.Parent as GridViewRow).RowIndex].Value;
				SysConfig.Problem.DefaultMapping = new UrgencyImpactMapping(selectedIdentifier);
				ProblemConfigurationService.Save(SysConfig.Problem);
				SysConfig.Refresh();

				// Rebinds so the grid shows the new default.
				uxGridView_Mapping.DataBind();
			}
		}

		protected void uxCheckBox_MappingIsChangeDefault_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is CheckBox && (sender as CheckBox).Parent.Parent is GridViewRow)
			{
				int selectedIdentifier = (int)uxGridView_Mapping.DataKeys[((sender as CheckBox).Parent.Parent as GridViewRow).RowIndex].Value;
				// Saves the new change default immediately, refreshes settings and rebinds.
				SysConfig.Change.DefaultMapping = new UrgencyImpactMapping(selectedIdentifier);
				ChangeConfigurationService.Save(SysConfig.Change);
				SysConfig.Refresh();

				uxGridView_Mapping.DataBind();
			}
		}

		protected void uxCheckBox_MappingIsIncidentDefault_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is CheckBox && (sender as CheckBox).Parent.Parent is GridViewRow)
			{
				// The incident default goes through the proxy service, like the other incident
				// default updates.
				int selectedIdentifier = (int)uxGridView_Mapping.DataKeys[((sender as CheckBox).Parent.Parent as GridViewRow).RowIndex].Value;

				// Issue Incident Configuration update through the proxy call
				using (ConfigProxyService config = new ConfigProxyService())
				{
					config.UpdateIncidentDefaultMapping(new UrgencyImpactMapping(selectedIdentifier));
				}
				SysConfig.Refresh();

				uxGridView_Mapping.DataBind();
			}
		}

		/// <summary>
		/// Hides the Add/Delete Mapping PlaceHolder and displays the Mapping Warning PlaceHolder.
		/// </summary>
		private void DisplayMappingWarning()
		{
			// Hides the mapping buttons and shows the warning instead.
			uxPlaceHolder_AddDeleteMappingButtons.Visible = false;
			uxPlaceHolder_MappingWarning.Visible = true;
		}

		/// <summary>
		/// Encodes a value for use inside a JavaScript string literal within a script block.
		/// </summary>
		private static string EncodeJsString(string value)
		{
			// Null or empty input gives an empty string.
			if (String.IsNullOrEmpty(value))
			{
				return String.Empty;
			}

			StringBuilder encoded = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': encoded.Append("\\\\"); break;
					case '\'': encoded.Append("\\'"); break;
					case '"': encoded.Append("\\\""); break;
					case '<': encoded.Append("\\u003c"); break;
					case '>': encoded.Append("\\u003e"); break;
					case '&': encoded.Append("\\u0026"); break;
					default:
						if (c < ' ' || c == '\u2028' || c == '\u2029')
						{
							encoded.AppendFormat("\\u{0:x4}", (int)c);
						}
						else
						{
							encoded.Append(c);
						}
						break;
				}
			}

			return encoded.ToString();
		}

		/// <summary>
		/// Index 0 is the "Select" placeholder. Whichever lists have a real choice keep it through
		/// repopulation, and then the other list loses options that would repeat an existing pair.
		/// With neither selected, the lists are rebuilt with no selections.
		/// </summary>
		private void HandleMappingListChange(DropDownList impactList, DropDownList urgencyList)
		{
			// Both lists are filtered: urgencies against the selected impact, and impacts against
			// the selected urgency.
			if ((urgencyList.SelectedIndex != 0) && (impactList.SelectedIndex != 0))
			{
				// Remember EditingMapUrgency and EditingMapImpact when repopulating mapping dropdownlists
				PopulateMappingDropDownLists(impactList, urgencyList, true);

				// Remove options from other drop down list that would cause invalid use case
				RemoveInvalidUrgencyOptions(impactList, urgencyList);
				RemoveInvalidImpactOptions(impactList, urgencyList);
			}
			else if (urgencyList.SelectedIndex != 0)
			{
				// Remember EditingMapUrgency and EditingMapImpact when repopulating mapping dropdownlists
				PopulateMappingDropDownLists(impactList, urgencyList, true);

				// Remove options from other drop down list that would cause invalid use case
				RemoveInvalidImpactOptions(impactList, urgencyList);
			}
			else if (impactList.SelectedIndex != 0)
			{
				// Remember EditingMapUrgency and EditingMapImpact when repopulating mapping dropdownlists
				PopulateMappingDropDownLists(impactList, urgencyList, true);

				// Remove options from other drop down list that would cause invalid use case
				RemoveInvalidUrgencyOptions(impactList, urgencyList);
			}
			else
			{
				// Populate Mapping Drop Down Lists without remembering any selections
				PopulateMappingDropDownLists(impactList, urgencyList, false);
			}
		}

		/// <summary>
		/// Removes from impactList every impact already mapped to the selected urgency, except the
		/// impact of the mapping being edited.
		/// </summary>
		private void RemoveInvalidImpactOptions(DropDownList impactList, DropDownList urgencyList)
		{
			// Callers invoke this only when the urgency list has a real selection, so the value
			// parses as an identifier.
			int urgencyIdentifier = int.Parse(urgencyList.SelectedValue);
			int editingMapImpact = 0;
			// TryParse leaves editingMapImpact at 0 when the hidden field is empty or not a
			// number.
			int.TryParse(uxHiddenField_EditingMapImpact.Value, out editingMapImpact);

			// Remove options from impactList that would cause invalid use case when add is fired
			foreach (Impact impact in CurrentImpacts)
			{
				if (impact.Identifier != editingMapImpact)
				{
					foreach (UrgencyImpactMapping mapping in impact.Mappings)
					{
						if (mapping.Urgency.Identifier == urgencyIdentifier)
						{
							// This impact is mapped to the selected urgency, do not allows this to be mapped to the same urgency again
							// by removing it from the impact choices
							impactList.Items.Remove(new ListItem(impact.Name, impact.Identifier.ToString()));
							// One matching mapping is enough to remove the impact, so the inner
							// loop stops.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes from urgencyList every urgency already mapped to the selected impact, sparing
		/// the urgency of the mapping being edited.
		/// </summary>
		private void RemoveInvalidUrgencyOptions(DropDownList impactList, DropDownList urgencyList)
		{
			// Only reached when the impact list has a real selection, which guarantees a parsable
			// value.
			int impactIdentifier = int.Parse(impactList.SelectedValue);
			int editingMapUrgency = 0;
			// If the hidden field does not parse, editingMapUrgency stays 0 and no urgency is
			// spared.
			int.TryParse(uxHiddenField_EditingMapUrgency.Value, out editingMapUrgency);

			// Remove options from urgencyList that would cause invalid use case when add is fired
			foreach (Urgency urgency in CurrentUrgencies)
			{
				if (urgency.Identifier != editingMapUrgency)
				{
					foreach (UrgencyImpactMapping mapping in urgency.Mappings)
					{
						if (mapping.Impact.Identifier == impactIdentifier)
						{
							// This urgency is mapped to the selected impact, do not allows this to be mapped to the same urgency again
							// by removing it from the urgency choices
							urgencyList.Items.Remove(new ListItem(urgency.Name, urgency.Identifier.ToString()));
							break;
						}
					}
				}
			}
		}
		#endregion
	}
}
