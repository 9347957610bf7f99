/*
 * Shows a dialog holding a tree of built service-catalog entries related to one Change or
 * Purchase, with statuses, links, dependency tooltips and a total of time worked.
 * ShowServiceHierarchyDialogDialog records the work item's id and kind in ViewState, resets the
 * time total and binds the tree. It then reads the total and opens the dialog through a startup
 * script. During binding, NodeDataBound parses each node's Value string, styles or decorates the
 * node, and adds its minutes to TotalTimeWorked. The displayed total therefore depends on binding
 * finishing before the label is written. OnInit injects the stylesheet, and Page_Load registers
 * the script and shows the change and purchase sections according to global configuration.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities;
using System.Web.UI.HtmlControls;
using System.Text;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ServiceHierarchyDialog : UserControl
    {
        #region ViewState Properties

        /// <summary>
        /// Each ViewState-backed property returns its default (0 or false) until it has been set,
        /// so reads before ShowServiceHierarchyDialogDialog are safe.
        /// </summary>
        public int WorkItemIdentifier
        {
            get
            {
                int result = 0;

                if (ViewState["WorkItemIdentifier"] != null)
                {
                    result = (int)ViewState["WorkItemIdentifier"];
                }

                return result;
            }
            set { ViewState["WorkItemIdentifier"] = value; }
        }

        public bool IsChange
        {
            get
            {
                bool result = false;

                if (ViewState["IsChange"] != null)
                {
                    result = (bool)ViewState["IsChange"];
                }

                return result;
            }
            set { ViewState["IsChange"] = value; }
        }
        
        public bool IsPurchase
        {
            get
            {
                bool result = false;

                if (ViewState["IsPurchase"] != null)
                {
                    result = (bool)ViewState["IsPurchase"];
                }

                return result;
            }
            set { ViewState["IsPurchase"] = value; }
        }

        /// <summary>
        /// Used as an accumulator: reset to 0 before binding, increased once per bound node, then
        /// read for the label.
        /// </summary>
        public int TotalTimeWorked
        {
            get
            {
                int result = 0;

                if (ViewState["TotalTimeWorked"] != null)
                {
                    result = (int)ViewState["TotalTimeWorked"];
                }

                return result;
            }
            set { ViewState["TotalTimeWorked"] = value; }
        }

        #endregion

        #region Calculated Properties

        //Known issue: Firefox and Safari don't appear to support CSS3 sibling's Asian selectors consistently, this is a workaround
        public bool IsFirefoxOrSafari {
            get {
                // Matches by substring of the lowercased browser name, so any browser whose name
                // contains "firefox" or "safari" gets the alternate alignment.
                return Request.Browser.Browser.ToLower().Contains("firefox") || Request.Browser.Browser.ToLower().Contains("safari");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adding a void because it will likely break horribly if you don't have a head with runat="server" which isn't uncommon since asp:Content does it by default
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The stylesheet link is inserted into the page head, which exists as a control only
            // when the head tag has runat="server"; otherwise initialization stops with this
            // exception.
            if (this.Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            LiteralControl literalControl = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("ServiceHierarchyDialog.ascx.css"), Environment.NewLine));
            // Inserting at index 0 puts this stylesheet before the head's other content, so later
            // stylesheets can override its rules.
            this.Page.Header.Controls.AddAt(0, literalControl);

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //Register client side script
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("ServiceHierarchyDialogJavascript")) {
                // Registered by name once per page, even when several instances of the dialog are
                // present.
                this.Page.ClientScript.RegisterClientScriptInclude("ServiceHierarchyDialogJavascript", this.ResolveClientUrl("ServiceHierarchyDialog.ascx.js"));
            }

            uxPlaceHolder_Change.Visible = SysConfig.Global.UseChangeManagement;
            uxPlaceHolder_Purchase.Visible = SysConfig.Global.UsePurchasing;

            // The separator appears only when both the change and purchase sections are shown,
            // since with one section there is nothing to separate.
            uxLiteral_BoxSeparator.Visible = (uxPlaceHolder_Change.Visible && uxPlaceHolder_Purchase.Visible);
        }

        public void ShowServiceHierarchyDialogDialog(IWorkItem workItem)
        {
            // The hierarchy is rooted at the built catalog entry found for this work item.
            BuiltServiceCatalogEntry builtServiceCatalogEntry = BuiltServiceCatalogEntryService.GetBuiltServiceCatalogEntryForWorkItem(workItem);

            // These values are stored before DataBind because NodeDataBound compares each node
            // against them to mark the active node.
            this.WorkItemIdentifier = workItem.Identifier;
            this.IsChange = workItem is Change;
            this.IsPurchase = workItem is Purchase;
            this.TotalTimeWorked = 0;

            // The tree is bound to the entries for a new BuiltServiceCatalogEntry carrying only
            // the found entry's Identifier.
            uxRadTreeView_Hierarchy.DataSource = Fenvolia.cSupport.Services.BuiltServiceCatalogEntryCollectionService.GetBuiltServiceCatalogEntriesForEntry(new BuiltServiceCatalogEntry(builtServiceCatalogEntry.Identifier));
            uxRadTreeView_Hierarchy.DataBind();
            uxRadTreeView_Hierarchy.ExpandAllNodes();

            // TotalTimeWorked has been summed by NodeDataBound during DataBind above and is split
            // into hours and minutes, for example 135 becomes "2 Hours(s) 15 Minute(s)".
            uxLabel_TotalTimeWorked.Text = string.Format("Total Time Worked: {0} Hours(s) {1} Minute(s)", TotalTimeWorked / 60, TotalTimeWorked % 60);

            // The dialog is opened on the client by a startup script, and the update panel is
            // refreshed so a partial postback carries the new tree and label.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "showServiceHierarchyDialogDialog", string.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_ServiceHierarchy.ClientID), true);
            uxUpdatePanel_Details.Update();
        }

        #endregion

        #region Button Events

        protected void uxButton_Close_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Telerik Events

        protected void uxRadTreeView_Hierarchy_NodeDataBound(object sender, RadTreeNodeEventArgs e)
        {
            // A node's Value is split on ":|:" into fields: kind, work item id, number, status
            // label, status id, minutes worked, and for link nodes a URL in the seventh field.
            string[] nodeValues = e.Node.Value.Split(new string[] { ":|:" }, StringSplitOptions.None); 

            // Only the first field picks the branch below; a kind matching none of them still has
            // its time added at the end.
            bool isChange = nodeValues[0] == "IsChange";
            bool isPurchase = nodeValues[0] == "IsPurchase";
            bool isChangeDependent = nodeValues[0] == "IsChangeDependent";
            bool isPurchaseDependent = nodeValues[0] == "IsPurchaseDependent";
            bool isLink = nodeValues[0] == "IsLink";
            bool isDeleted = nodeValues[0] == "IsDeleted";

            // Fields 1, 4 and 5 must parse as ints, or int.Parse throws and binding stops.
            int workItemIdentifier = int.Parse(nodeValues[1]);
            string workItemNumber = nodeValues[2];
            string workItemStatus = nodeValues[3];
            int workItemStatusIdentifier = int.Parse(nodeValues[4]);
            int timeWorked = int.Parse(nodeValues[5]);

            if (isChange)
            {
                e.Node.CssClass = "radTreeNode_Change";

                // The active highlight requires that the dialog's own work item is also a Change,
                // so a Purchase with the same numeric id is not highlighted here.
                if (IsChange && workItemIdentifier == this.WorkItemIdentifier)
                {
                    e.Node.CssClass += " radTreeNode_Active";
                }

                Change change = new Change(workItemIdentifier);
                change.Number = workItemNumber;

                ChangeStatusTypes changeStatus = (ChangeStatusTypes)workItemStatusIdentifier;

                // The status type name is appended after the label only when the two differ, for
                // example label "Open" with type name "Open" gives "Name (Open): link".
                e.Node.Text = string.Format("{0} ({1}{2}): {3}", e.Node.Text, workItemStatus, (workItemStatus == changeStatus.ToString() ? string.Empty : string.Format(" - {0}", changeStatus.ToString())), Fenvolia.cSupport.Services.ChangeService.GetChangeLink(change));
            }
            else if (isPurchase)
            {
                e.Node.CssClass = "radTreeNode_Purchase";

                // Same rule as for changes: highlighting needs both the same kind and the same id.
                if (IsPurchase && workItemIdentifier == this.WorkItemIdentifier)
                {
                    e.Node.CssClass += " radTreeNode_Active";
                }

                Purchase purchase = new Purchase(workItemIdentifier);
                purchase.Number = workItemNumber;

                PurchaseStatusTypes purchaseStatus = (PurchaseStatusTypes)workItemStatusIdentifier;

                // Built like the change text, with the link produced by PurchaseService from a
                // Purchase carrying only its id and number.
                e.Node.Text = string.Format("{0} ({1}{2}): {3}", e.Node.Text, workItemStatus, (workItemStatus == purchaseStatus.ToString() ? string.Empty : string.Format(" - {0}", purchaseStatus.ToString())), Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(purchase));
            }
            else if (isChangeDependent)
            {
                e.Node.CssClass = "radTreeNode_Change";

                e.Node.Text = string.Format("{0}", e.Node.Text);
            }
            else if (isPurchaseDependent)
            {
                e.Node.CssClass = "radTreeNode_Purchase";

                e.Node.Text = string.Format("{0}", e.Node.Text);
            }
            else if (isDeleted)
            {
                e.Node.CssClass = "radTreeNode_Deleted";
            }
            else if (isLink)
            {
                string text = e.Node.Text;
                // Link nodes read the seventh field, so their Value must have at least seven
                // parts; the link opens in a new window.
                string url = nodeValues[6];

                HyperLink hyperLink = new HyperLink();
                hyperLink.Text = text;
                hyperLink.NavigateUrl = url;
                hyperLink.Target = "_blank";

                e.Node.Controls.Add(hyperLink);
            }

            //Is there a popup defined?
            if (isChangeDependent || isPurchaseDependent)
            {
                // Only dependent nodes get a tooltip, and only when their bound entry has at least
                // one dependency.
                BuiltServiceCatalogEntry builtServiceCatalogEntry = e.Node.DataItem as BuiltServiceCatalogEntry;

                if (builtServiceCatalogEntry.Dependencies.Count > 0)
                {
                    //We need the following:
                    //Hover text
                    //Anchor we can attach to
                    //The popup itself


                    //We will wrap the Label that the tree manufactured for us
                    Label wrappedLabel = new Label();

                    //Main Text
                    wrappedLabel.Text = e.Node.Text;

                    // The node's text is wrapped in a Label so the arrow image and tooltip can sit
                    // beside it among the node's child controls.
                    e.Node.Controls.Add(wrappedLabel);

                    //Anchor
                    Image image = new Image();

                    image.ID = "dependencyBubble";
                    image.ImageAlign = IsFirefoxOrSafari ? ImageAlign.AbsMiddle : ImageAlign.Middle;
                    image.ImageUrl = "../Image/dependencyArrow.png";
                    image.AlternateText = "Click for details";

                    image.Style.Add(HtmlTextWriterStyle.PaddingLeft, "5px");
                    image.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
                    image.Attributes.Add("onMouseOver", "this.title = 'Click for details';");

                    e.Node.Controls.Add(image);

                    //Popup
                    RadToolTip popup = new RadToolTip();

                    popup.ShowEvent = ToolTipShowEvent.OnMouseOver;
                    popup.HideEvent = ToolTipHideEvent.ManualClose;
                    popup.Width = Unit.Pixel(350);
                    popup.Height = Unit.Pixel(150);
                    // The tooltip attaches to the arrow image through the image's ID, opens on
                    // mouse-over and stays open until closed by hand.
                    popup.TargetControlID = image.ID;
                    popup.ContentScrolling = ToolTipScrolling.Y;
                    popup.Skin = "Web20";
                    popup.Position = ToolTipPosition.BottomRight;

                    HtmlGenericControl div = new HtmlGenericControl("div");
                    div.Style.Add(HtmlTextWriterStyle.WhiteSpace, "normal");

                    Literal literal = new Literal();

                    StringBuilder stringBuilder = new StringBuilder();

                    stringBuilder.AppendFormat("Depends on closure of:<br />");

                    int position = 0;

                    foreach (BuiltServiceCatalogEntry item in builtServiceCatalogEntry.Dependencies)
                    {
                        string statusLabel = string.Empty;
                        
                        // A dependency's status comes from its Change when that is not new,
                        // otherwise from its Purchase; when both are new only the name is shown.
                        if (item.Change.IsNew == false)
                        {
                            statusLabel = string.Format(" ({0}{1}): {2}", item.Change.StatusLabel, (item.Change.StatusLabel == item.Change.Status.Type.ToString() ? string.Empty : string.Format(" - {0}", item.Change.Status.Type.ToString())), Fenvolia.cSupport.Services.ChangeService.GetChangeLink(item.Change));
                        }
                        else if (item.Purchase.IsNew == false)
                        {
                            statusLabel = string.Format(" ({0}{1}): {2}", item.Purchase.StatusLabel, (item.Purchase.StatusLabel == item.Purchase.Status.Type.ToString() ? string.Empty : string.Format(" - {0}", item.Purchase.Status.Type.ToString())), Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(item.Purchase));
                        }

                        // Every line except the last ends with a break; position counts entries so
                        // the final one is recognised, for example three dependencies give two
                        // breaks.
                        stringBuilder.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;- {0}{1}{2}", item.Name, statusLabel, (position != builtServiceCatalogEntry.Dependencies.Count - 1 ? "<br />" : string.Empty));

                        position++;
                    }

                    literal.Text = stringBuilder.ToString();

                    //Set the alt text of the image to this as well so people can hover over the text to get their info
                    image.AlternateText = literal.Text;

                    div.Controls.Add(literal);

                    popup.Controls.Add(div);

                    e.Node.Controls.Add(popup);
                }
            }

            // Runs for every node kind, so each node's minutes count toward the total shown after
            // binding.
            TotalTimeWorked += timeWorked;
        }

        #endregion
    }
}
