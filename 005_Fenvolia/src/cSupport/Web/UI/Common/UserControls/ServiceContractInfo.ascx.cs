/*
 * Shows a work item's service contract in one of three client-side panels, filled from the
 * IWorkItem assigned to the control. Setting WorkItem does all of the work. It picks a panel index
 * and registers a startup call to setServiceContractDivVisibility. It then writes the name, ID and
 * usage labels and sets the client-click scripts for the select link and, through
 * ViewOnClientClick, the details link. Page_Load adds the ServiceContractInfo.ascx.js script
 * reference on every request. ListObject is a separate IComparer that orders ListItems by their
 * Text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ServiceContractInfo : System.Web.UI.UserControl
    {
        #region Data Members

        private IWorkItem _workItem;
        private bool _enabled = true;
        private bool _showLink = true;
        private string _viewOnClientClick;

        #endregion

        /// <summary>
        /// Toggles between the select link (true) and the disabled label (false). The getter
        /// reports only the last value set, not the controls' actual visibility.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
                
            }
            set
            {
                _enabled = value;
                uxLinkButton_ServiceContract.Visible = _enabled;
                uxLabel_ServiceContractDisabled.Visible = !_enabled;
            }
        }

        public bool ShowLink 
        {
            get 
            {
                return _showLink;
            }
            set
            {
                _showLink = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public IWorkItem WorkItem
        {
            get
            {
                return _workItem;
            }
            set
            {
                // The setter reads _workItem.ServiceContract straight away, so both the value and
                // its ServiceContract must be non-null.
                _workItem = value;

                int divIndex = 0;

                // A courtesy ticket wins whether or not a contract exists. For example, an
                // existing contract on a courtesy ticket gives 1, and index 0 needs a new contract
                // and no courtesy flag.
                if (_workItem.ServiceContract.IsNew && !_workItem.IsCourtesyTicket)
                {
                    divIndex = 0;//No service contract
                }
                else if (_workItem.IsCourtesyTicket)
                {
                    divIndex = 1; //Courtesy ticket

                }
                else if (!_workItem.ServiceContract.IsNew)
                {
                    divIndex = 2; //Service contract
                }

                // The key includes the current tick count, so each set registers its own script
                // rather than being dropped as a duplicate of an earlier registration with the
                // same type and key.
                ScriptManager.RegisterStartupScript(Page,
                    Page.GetType(), string.Format("setServiceContractDivVisibility_{0}", DateTime.Now.Ticks),
                    string.Format("setServiceContractDivVisibility({0});", divIndex), true);

                uxLabel_ServiceContract.Text = _workItem.ServiceContract.Name;
                uxLabel_ContractID.Text = _workItem.ServiceContract.ContractID;
                // The trailing "return false;" stops the link button from posting back; the entity
                // type is passed as its integer value.
                uxLinkButton_ServiceContract.OnClientClick = string.Format("WorkItem.selectNewServiceContract({0}); return false;", (int)_workItem.EntityType);

                // A contract type matching none of the three cases leaves the duration label's
                // previous text in place.
                switch ((int)_workItem.ServiceContract.ContractType)
                {
                    case ServiceContractType.Count:
                        uxLabel_DurationInfo.Text = string.Format("{0} / {1} {2}", _workItem.ServiceContract.AdjustedUsedCount, _workItem.ServiceContract.AdjustedDurationCount, _workItem.ServiceContract.DurationCountType);
                        break;
                    case ServiceContractType.Duration:
                        uxLabel_DurationInfo.Text = string.Format("Start: {0}<br />End: {1}", _workItem.ServiceContract.DurationStart, _workItem.ServiceContract.DurationEnd);
                        break;
                    case ServiceContractType.Both:
                        uxLabel_DurationInfo.Text = string.Format("Count: {0} / {1} {2}<br />Start: {3}<br />End: {4}", _workItem.ServiceContract.AdjustedUsedCount, _workItem.ServiceContract.AdjustedDurationCount, _workItem.ServiceContract.DurationCountType, _workItem.ServiceContract.DurationStart, _workItem.ServiceContract.DurationEnd);
                        break;
                }

                // For an existing contract with Identifier 42 this gives
                // "window.open('../ServiceContract/Default.aspx?ID=42'); return false;". A new
                // contract opens the page with no query string.
                ViewOnClientClick = string.Format("window.open('../ServiceContract/Default.aspx{0}'); return false;",
                                                  _workItem.ServiceContract.IsNew
                                                      ? string.Empty
                                                      : string.Format("?ID={0}", _workItem.ServiceContract.Identifier));
            }
        }

        /// <summary>
        /// Set-only. True adds an onclick that shows the tooltip, while false adds nothing and does
        /// not remove a handler added earlier.
        /// </summary>
        public bool ToolTipOnClick
        {
            set
            {
                if (value)
                {
                    uxDiv_ServiceContractWithDetails.Attributes.Add("onclick",
                                                                   string.Format("WorkItem.showToolTip('{0}');",
                                                                                 uxRadToolTip_MoreInfo.ClientID));
                }
            }
        }

        public string ViewOnClientClick
        {
            get
            {
                return _viewOnClientClick;
            }
            set
            {
                // Stored and pushed to the details link together, so the getter matches what the
                // link runs.
                _viewOnClientClick = value;
                uxLinkButton_ViewServiceContractDetails.OnClientClick = _viewOnClientClick;
            }
        }

        #region Control Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the script reference is present each
            // time the page renders.
            ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(this.ResolveUrl("ServiceContractInfo.ascx.js")));

            if (!Page.IsPostBack)
            {
                // Applied on the first load only.
                if (Request.Browser.Type == "IE6")
                {
                    uxRadToolTip_MoreInfo.Width = Unit.Pixel(250);
                }
            }
        }

        #endregion
        
    }

    /// <summary>
    /// Compares ListItems by Text, with the sign set by direction. Either argument that is not a
    /// ListItem throws an InvalidCastException at the cast.
    /// </summary>
    public class ListObject : IComparer
    {
        public enum Directions
        {
            ascending = 1,
            descending = -1
        }
        /// <summary>
        /// Defaults to 1, so the parameterless constructor sorts ascending.
        /// </summary>
        private int direction = 1;

        public ListObject() { }

        public ListObject(Directions direction) { this.direction = (int)direction; }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            string xText = ((ListItem)x).Text;
            string yText = ((ListItem)y).Text;
            // Multiplying by direction reverses the order. For example, "Apple" against "Banana"
            // is negative ascending but positive with descending (-1).
            return (xText.CompareTo(yText) * direction);
        }

        #endregion
    }
}
