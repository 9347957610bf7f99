/*
 * Edits the settings of one portal component. Which field groups are visible depends on the
 * component type held in view state, and properties wrap the form controls so callers can read and
 * write the values. On every load the control resets and shows field groups for that type and
 * fills the width list if it is empty. On postback it also takes the width straight from the
 * posted form, so Width already holds the user's new choice when the width list's change handler
 * raises WidthChanged with the parent dock ID.
 */
using System;
using Fenvolia.cSupport.Entities;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.UserControls.Configuration.CustomerManagement {
	/// <summary>
	/// Carries the parent dock ID and the chosen width to WidthChanged subscribers; if they are
	/// never set, the ID is an empty string and the width is zero.
	/// </summary>
	public class WidthChangedEventArgs : EventArgs {
		private double _width;
		private string _parentDockID = string.Empty;

		public string ParentDockID {
			get { return _parentDockID; }
			set { _parentDockID = value; }
		}

		public double Width {
			get { return _width; }
			set { _width = value; }
		}
	}

	public partial class EudPortalComponentControl : System.Web.UI.UserControl {
		public delegate void WidthChangedEventHandler(object sender, WidthChangedEventArgs e);
		public event WidthChangedEventHandler WidthChanged;

		/// <summary>
		/// Null until Width is set or first read from view state; the getter caches the view-state
		/// value here.
		/// </summary>
		private double? _width;
		private bool _IsNewComponent;

		#region Properties

		public EudPortalComponentType ComponentType {
			// Must be set before it is read, because the unboxing cast cannot turn a missing
			// view-state entry into an enum value.
			get { return (EudPortalComponentType)ViewState["HomePageComponent_ComponentType"]; }
			set { ViewState["HomePageComponent_ComponentType"] = value; }
		}

		public string ParentDockID {
			get { return (string)ViewState["HomePageComponent_ParentDockID"]; }
			set { ViewState["HomePageComponent_ParentDockID"] = value; }
		}

		public WorkItemViewerQueryType WorkItemType {
			get { return (WorkItemViewerQueryType)int.Parse(uxDropDownListWorkItemType.SelectedValue); }
			set {
				try {
					// Fills the list only while it holds a single item, so setting the property
					// again adds no duplicates. Any failure in the lookup or the selection is
					// swallowed, and the list is then left with nothing selected.
					if (uxDropDownListWorkItemType.Items.Count == 1) {
						LoadWorkItemTypes();
					}
					uxDropDownListWorkItemType.ClearSelection();
					uxDropDownListWorkItemType.Items.FindByValue(((int)value).ToString()).Selected = true;
				} catch {
				}
			}
		}

		public string CustomURL {
			get { return uxTextBoxURL.Text.Trim(); }
			set { uxTextBoxURL.Text = value; }
		}

		public double Width {
			get {
				// Checks the cached field first and then view state; if neither holds a value, it
				// returns 98.5, the full-width value offered in the width list.
				if (!_width.HasValue && ViewState["EudPortalComponentControl.Width"] is double) {
					_width = (double)ViewState["EudPortalComponentControl.Width"];
				}
				return _width ?? 98.5;
			}
			set {
				_width = value;
				ViewState["EudPortalComponentControl.Width"] = _width;
			}
		}

		public string FaqsTopicsLabel {
			get { return uxTextBoxHomePageFaqsTopicsLabel.Text; }
			set { uxTextBoxHomePageFaqsTopicsLabel.Text = value; }
		}

		public string ComponentLabel {
			get { return uxTextBoxComponentTitle.Text; }
			set { uxTextBoxComponentTitle.Text = value; }
		}

		public string ComponentDetailPageTitle {
			get { return uxTextBoxComponentDetailPageTitle.Text; }
			set { uxTextBoxComponentDetailPageTitle.Text = value; }
		}

		public bool EnableKnowledgeFeedback {
			get { return uxToggleButtonNavigatorItemFeedbackEnabled.On; }
			set { uxToggleButtonNavigatorItemFeedbackEnabled.On = value; }
		}

		public bool KnowledgeFeedbackCommentsVisible {
			get { return uxToggleButtonNavigatorItemFeedbackCommentsVisible.On; }
			set { uxToggleButtonNavigatorItemFeedbackCommentsVisible.On = value; }
		}

		public bool EnableKnowledgeUsefulness {
			get { return uxToggleButtonNavigatorItemUsefulnessVisible.On; }
			set { uxToggleButtonNavigatorItemUsefulnessVisible.On = value; }
		}

		public bool IsNewComponent {
			get { return _IsNewComponent; }
			set { _IsNewComponent = value; }
		}

		#endregion

		#region Events

		protected void Page_Load(object sender, EventArgs e) {
			AdjustComponentDisplay();
			BuildWidthList(uxDropDownListComponentWidth);

			if (!IsPostBack) {
				uxTextBoxComponentTitle.Text = ComponentLabel;
				uxTextBoxComponentDetailPageTitle.Text = ComponentDetailPageTitle;
				uxTextBoxHomePageFaqsTopicsLabel.Text = FaqsTopicsLabel;

				if (uxDropDownListWorkItemType.Items.Count == 1) {
					LoadWorkItemTypes();
				}
			} else {
				// Reads the raw posted value rather than the control's own state, so Width is
				// updated during Page_Load, before the width list's change event fires.
				if (!string.IsNullOrEmpty(Request.Form[uxDropDownListComponentWidth.UniqueID])) {
					Width = double.Parse(Request.Form[uxDropDownListComponentWidth.UniqueID]);
				}
			}

			// Formats Width the same way as the list values, so 98.5 becomes "98.50" and matches
			// the full-width item. A width with no matching item leaves the current selection
			// unchanged.
			if (uxDropDownListComponentWidth.Items.FindByValue(string.Format("{0:N2}", Width)) != null) {
				uxDropDownListComponentWidth.ClearSelection();
				uxDropDownListComponentWidth.Items.FindByValue(string.Format("{0:N2}", Width)).Selected = true;
			}
		}

		/// <summary>
		/// Adds the two fixed choices only when the list is empty, so items restored from view
		/// state on postback are not duplicated.
		/// </summary>
		private void BuildWidthList(DropDownList dropDownList) {
			decimal halfWidth = new decimal(49);
			decimal fullWidth = new decimal(98.5);

			if (dropDownList.Items.Count == 0) {
				dropDownList.Items.Add(new ListItem("50%", string.Format("{0:N2}", halfWidth)));
				dropDownList.Items.Add(new ListItem("100%", string.Format("{0:N2}", fullWidth)));
			}
		}
		
		private void LoadWorkItemTypes() {
			// Adds each entry only when its feature is enabled in system configuration. The
			// approval entries for changes and purchases also require incident approvals to be
			// enabled.
			if (SysConfig.Incident.Approvals.Enabled) {
				uxDropDownListWorkItemType.Items.Add(new ListItem("Incidents Pending my Approval", WorkItemViewerQueryType.IncidentsPendingMyApproval.ToString()));
			}
			if (SysConfig.Global.UseProblemManagement) {
				uxDropDownListWorkItemType.Items.Add(new ListItem("Problems", WorkItemViewerQueryType.Problems.ToString()));
			}
			if (SysConfig.Global.UseChangeManagement) {
				uxDropDownListWorkItemType.Items.Add(new ListItem("Changes", WorkItemViewerQueryType.Changes.ToString()));
				if (SysConfig.Incident.Approvals.Enabled) {
					uxDropDownListWorkItemType.Items.Add(new ListItem("Changes Pending my Approval", WorkItemViewerQueryType.ChangesPendingMyApproval.ToString()));
				}
			}
			if (SysConfig.Global.UsePurchasing) {
				uxDropDownListWorkItemType.Items.Add(new ListItem("Purchases", WorkItemViewerQueryType.Purchases.ToString()));
				if (SysConfig.Incident.Approvals.Enabled) {
					uxDropDownListWorkItemType.Items.Add(new ListItem("Purchase Requests Pending my Approval", WorkItemViewerQueryType.PurchaseRequestsPendingMyApproval.ToString()));
				}
			}
		}

		private void AdjustComponentDisplay() {
			// Resets every group to its default on each load, then the switch shows only what the
			// current type needs. Headlines keeps the defaults, and Spacer also hides the common
			// fields.
			uxDivFaqTopicLabel.Style.Add("display", "none");
			uxDivURLViewer.Style.Add("display", "none");
			uxDivWorkItemType.Style.Add("display", "none");
			uxDivNonSpacerFields.Style.Add("display", "inline");
			uxDivKnowledgeSearchBar.Style.Add("display", "none");
			uxDivUsefulnessEnable.Style.Add("display", "none");

			switch ((int)ComponentType) {
				case EudPortalComponentType.Headlines:
					break;
				case EudPortalComponentType.Faqs:
					uxDivFaqTopicLabel.Style.Add("display", "inline");
					break;
				case EudPortalComponentType.WorkItemViewer:
					uxDivWorkItemType.Style.Add("display", "inline");
					break;
				case EudPortalComponentType.Spacer:
					uxDivNonSpacerFields.Style.Add("display", "none");
					break;
				case EudPortalComponentType.URLViewer:
					uxDivURLViewer.Style.Add("display", "inline");
					uxDivDetailPageTitle.Style.Add("display", "none");
					break;
				case EudPortalComponentType.KnowledgeSearch:
					// Shows the knowledge search options only when the matching knowledge feature
					// is enabled in configuration.
					if (SysConfig.Knowledge.UseFeedback) {
						uxDivKnowledgeSearchBar.Style.Add("display", "inline");
					}
					if (SysConfig.Knowledge.UseUsefulness) {
						uxDivUsefulnessEnable.Style.Add("display", "inline");
					}
					break;
			}
		}

		protected void uxDropDownListComponentWidth_SelectedIndexChanged(object sender, EventArgs e) {
			// Raises the event only when there are subscribers; Width here already holds the
			// posted value set in Page_Load.
			if (WidthChanged != null) {
				WidthChangedEventArgs args = new WidthChangedEventArgs();
				args.ParentDockID = ParentDockID;
				args.Width = Width;
				WidthChanged(this, args);
			}
		}


		#endregion
	}
}
