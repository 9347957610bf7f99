/*
 * Lets the user pick a default urgency/impact mapping from a grid. Mappings load with their impact
 * and urgency names and priority, and the chosen mapping's identifier is kept in a hidden field so
 * it survives postbacks. A grid command loads the mapping by its ID, stores it and raises
 * SelectedMappingChanged.
 */
using System;
using System.ComponentModel;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Web.UI.WebControls;

namespace Fenvolia.Desktop.UserControls.Configuration {
	public partial class DefaultMappingSelect : System.Web.UI.UserControl {


		private UrgencyImpactMapping _selectedMapping = null;
		/// <summary>
		/// Gets or sets the _selected mapping.
		/// </summary>
		/// <value>The _selected mapping.</value>
		[Browsable(false)]
		public UrgencyImpactMapping SelectedMapping {
			get {
				// Loads the mapping on first read from the ID in the hidden field. A missing or
				// unparsable ID, or a failed load, yields a new empty mapping, which is then
				// cached like a loaded one.
				if (_selectedMapping == null) {
					try {
						// Limits the load to the impact and urgency names and the priority.
						UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
						urgencyImpactMappingLoadSpan.Impact.Name.Load = true;
						urgencyImpactMappingLoadSpan.Urgency.Name.Load = true;
						urgencyImpactMappingLoadSpan.Priority.Load = true;
						_selectedMapping = UrgencyImpactMappingService.Get(int.Parse(uxHiddenField_DefaultMappingId.Value), urgencyImpactMappingLoadSpan);
					} catch {
						_selectedMapping = new UrgencyImpactMapping();
					}
				}
				return _selectedMapping;
			}
			set {
				_selectedMapping = value;
				// Keeps the ID in the hidden field so the getter can reload the same mapping on a
				// later request.
				uxHiddenField_DefaultMappingId.Value = _selectedMapping.Identifier.ToString();
			}
		}

		public delegate void EmptyEventHandler();
		public event EmptyEventHandler SelectedMappingChanged;



		#region Events

		#region Page

		protected void Page_Load(object sender, EventArgs e) {
		}

		#endregion

		#region Object Data Source

		protected void uxObjectDataSource_Mappings_Selecting(object sender, ObjectDataSourceSelectingEventArgs e) {
			UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
			urgencyImpactMappingLoadSpan.Impact.Name.Load = true;
			urgencyImpactMappingLoadSpan.Urgency.Name.Load = true;
			urgencyImpactMappingLoadSpan.Priority.Load = true;
			// Passes the full collection as the "mappings" input parameter, which the static
			// select method below receives and sorts.
			e.InputParameters.Add("mappings", UrgencyImpactMappingCollectionService.Get(urgencyImpactMappingLoadSpan));
		}
		public static UrgencyImpactMappingCollection uxObjectDataSource_Mappings_Select(UrgencyImpactMappingCollection mappings, string sortExpression) {
			// With an empty sort expression, the collection is returned in its loaded order.
			if (!string.IsNullOrEmpty(sortExpression)) {
				mappings.Sort(sortExpression);
			}
			return mappings;
		}

		#endregion

		#region Grid View Mapping

		protected void uxGridView_Mapping_Command(object sender, CommandEventArgs e) {
			UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
			urgencyImpactMappingLoadSpan.Impact.Name.Load = true;
			urgencyImpactMappingLoadSpan.Urgency.Name.Load = true;
			urgencyImpactMappingLoadSpan.Priority.Load = true;
			// Treats the command argument as the mapping ID, so it must parse as an integer.
			SelectedMapping = UrgencyImpactMappingService.Get(int.Parse(e.CommandArgument.ToString()), urgencyImpactMappingLoadSpan);
			uxHiddenField_DefaultMappingId.Value = e.CommandArgument.ToString();
			// Notifies subscribers only after the mapping and the hidden field have been updated.
			if (SelectedMappingChanged != null) {
				SelectedMappingChanged();
			}
		}

		#endregion

		#endregion

	}
}
