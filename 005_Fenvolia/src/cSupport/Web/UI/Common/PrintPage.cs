/*
 * Builds printable pages by loading one print user control per requested entry and handing each
 * its entry identifier, the work item and a numeric set of selected print options. The work item
 * comes from the workItemType query value, and its type also picks the name of the cookie that
 * keeps the user's option choices between visits. Options travel as a single long: checkbox values
 * are added up when read from the form and tested with bitwise AND when restored from the cookie,
 * so each checkbox needs a distinct single-bit value. Derived pages call LoadPrintUI during load,
 * optionally passing their option lists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.Common
{
    public class PrintPage : ActionPageBase
    {
        #region Members

        /// <summary>
        /// Cached cookie name; empty means not yet worked out, so it is recomputed on each access
        /// while no work item type matches.
        /// </summary>
        private string _printPageCookieName = string.Empty;

        /// <summary>
        /// Format pattern for the cookie name, filled with the work item's type label, e.g.
        /// "IncidentPrintPageCookie".
        /// </summary>
        private const string printPageCookie = "{0}PrintPageCookie";
        /// <summary>
        /// Key inside the cookie that holds the summed option total.
        /// </summary>
        private const string PrintOptionValue = "PrintValues";

        /// <summary>
        /// Lazily created work item; it stays null, and the lookup repeats, when the query value is
        /// missing or unrecognized.
        /// </summary>
        private EntityBase _workItem = null; 

        protected HtmlAnchor idPrintButton;

        #endregion

        #region Properties

        public EntityBase WorkItem
        {
            get
            {
                if (_workItem == null)
                {
                    string workItemType = this.Page.Request.QueryString["workItemType"];

                    // The match is exact and case sensitive, so "configurationItem" must keep its
                    // capital I; any other value leaves the work item null.
                    switch (workItemType)
                    {
                        case "change":
                            _workItem = new Change();
                            break;
                        case "problem":
                            _workItem = new Problem();
                            break;
                        case "purchase":
                            _workItem = new Purchase();
                            break;
                        case "incident":
                            _workItem = new Incident();
                            break;
                        case "headline":
                            _workItem = new Headline();
                            break;
                        case "faq":
                            _workItem = new FrequentlyAskedQuestion();
                            break;
                        case "servicecontract":
                            _workItem = new ServiceContract();
                            break;
                        case "configurationItem":
                            _workItem = new ConfigurationItem();
                            break;
                        default:
                            break;
                    }
                }
                return _workItem;
            }
        }

        public string PrintPageCookieName
        {
            get
            {
                if (_printPageCookieName == string.Empty)
                {
                    // Each branch tests the runtime type of the work item; when it is null none
                    // matches and the name stays empty.
                    if (WorkItem is Problem)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "Problem");
                    }
                    else if (WorkItem is Change)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "Change");
                    }
                    else if (WorkItem is Purchase)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "Purchase");
                    }
                    else if (WorkItem is Headline)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "Headline");
                    }
                    else if (WorkItem is FrequentlyAskedQuestion)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "FAQ");
                    }
                    else if (WorkItem is Incident)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "Incident");
                    }
                    else if (WorkItem is ServiceContract)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "ServiceContract");
                    }
                    else if (WorkItem is ConfigurationItem)
                    {
                        _printPageCookieName = string.Format(printPageCookie, "ConfigurationItem");
                    }
                }
                return _printPageCookieName;
            }
        }

        #endregion

        #region Protected Methods

        protected void LoadPrintUI(string printControlName)
        {
            // An empty list gives an option total of 0, so the print controls get no options
            // selected.
            this.LoadPrintUI(printControlName, new List<CheckBoxList>());
        }

        protected void LoadPrintUI(string printControlName, List<CheckBoxList> controls)
        {
            // The option total is computed once and shared by every control built below.
            long selectedOptions = long.Parse(this.GetPrintOptionsFromControls(controls));
            // A selection list from the action base takes precedence over a single id in the query
            // string.
            if (this.SelectedIdentifiers != null)
            {
                foreach (string id in this.SelectedIdentifiers)
                {
                    PrintControl printControl = this.LoadControl(printControlName) as PrintControl;
                    // Each control's ID is built from its entry id, e.g. "printControl42", so IDs
                    // differ per entry.
                    printControl.ID = "printControl" + id;
                    printControl.SourceEntryIdentifier = id;
                    printControl.SelectedOptions = selectedOptions;
                    printControl.WorkItem = this.WorkItem;
                    this.Page.Controls.Add(printControl);

                    // A horizontal rule of size 4 separates consecutive entries.
                    HtmlGenericControl divider = new HtmlGenericControl("hr");
                    divider.Attributes.Add("size", "4");
                    this.Page.Controls.Add(divider);
                }

                // Drops the divider added after the last entry; on a page, Page refers to the page
                // itself, so this is the same collection just appended to.
                this.Controls.RemoveAt(this.Controls.Count - 1);
            }
            else
            {
                // With no id in the query either, nothing is loaded and the page prints empty.
                if (this.Request.QueryString["id"] != null)
                {
                    PrintControl printControl = this.LoadControl(printControlName) as PrintControl;
                    printControl.ID = "printControl" + this.Request.QueryString["id"];
                    printControl.SourceEntryIdentifier = this.Request.QueryString["id"];
                    printControl.SelectedOptions = selectedOptions;
                    printControl.WorkItem = this.WorkItem;
                    // Here the control goes inside the page form rather than into the page's own
                    // control collection.
                    this.Page.Form.Controls.Add(printControl);
                }
            }
        }

        protected void SaveOptions(List<CheckBoxList> controls)
        {
            // Reusing the incoming cookie keeps any other values it holds; a new one under the
            // same name is made when none was sent.
            HttpCookie printPageCookie = Request.Cookies[PrintPageCookieName];
            if (printPageCookie == null)
            {
                printPageCookie = new HttpCookie(PrintPageCookieName);
            }

            printPageCookie.Values.Set(PrintOptionValue, GetPrintOptionsFromControls(controls));
            // Setting the expiry on every save renews the 30-day lifetime.
            printPageCookie.Expires = DateTime.Now.AddDays(30);
            Response.Cookies.Add(printPageCookie);
        }

        private long GetPrintOptionsFromCookie()
        {
            // Stays zero when no cookie was sent, which leaves every checkbox cleared on restore.
            long printOptions = 0;

            if (Request.Cookies[PrintPageCookieName] != null)
            {
                printOptions = long.Parse(Request.Cookies[PrintPageCookieName].Values[PrintOptionValue]);
            }

            return printOptions;
        }

        protected void LoadSavedOptions(List<CheckBoxList> controls)
        {
            long printOptions = GetPrintOptionsFromCookie();
            foreach (CheckBoxList control in controls)
            {
                foreach (ListItem li in control.Items)
                {
                    // An item is checked when its value shares a bit with the saved total: with 5
                    // saved, item 4 gives 4 & 5 = 4 and is checked, item 2 gives 0 and is not.
                    li.Selected = ((long.Parse(li.Value) & printOptions) > 0);
                }
            }
        }

        /// <summary>
        /// Add up the numbers for each checkbox on the passed in controls and return the result as a string.
        /// </summary>
        /// <param name="controls">A List of CheckBoxLists to add up for print options.</param>
        /// <returns>A string of all the selected value of all checkboxes combined.</returns>
        private string GetPrintOptionsFromControls(List<CheckBoxList> controls)
        {
            // Values are summed, which matches the bitwise decoding only when they are distinct
            // powers of two: items 1 and 4 selected give 5.
            long selectedOptions = 0;
            foreach (CheckBoxList control in controls)
            {
                foreach (ListItem li in control.Items)
                {
                    if (li.Selected)
                    {
                        selectedOptions += long.Parse(li.Value);
                    }
                }
            }
            // Returned as text; LoadPrintUI parses it back into a long and SaveOptions stores it
            // in the cookie as is.
            return selectedOptions.ToString();
        }

        #endregion
    }
}
