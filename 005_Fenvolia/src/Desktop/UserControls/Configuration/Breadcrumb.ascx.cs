/*
 * Renders a configuration page's breadcrumb trail and wires up its help button. On the first
 * request it gets a stack of ConfigurationItem entries for MenuId from Shared and keeps it in
 * ViewState. On every request Page_Load walks that stack and adds a bold hyperlink and a separator
 * for each entry except the last one enumerated. For that final entry, query-string and page-name
 * tests choose a builder. A builder adds a link back to the entry plus a bold label for the
 * current page, or else a plain bold label is added, and the same tests choose the help id passed
 * to the client-side help script.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Desktop.UserControls.Configuration
{
    public partial class Breadcrumb : System.Web.UI.UserControl
    {
        /// <summary>
        /// Fixed help ids are used instead of the menu item's ContextHelpID on the End User Desktop
        /// basics, interface and create-group pages. They are placed unquoted into the help
        /// button's script.
        /// </summary>
        const string EUD_BASICS_CONTEXT_HELP_ID = "52";
        const string EUD_UI_CONTEXT_HELP_ID = "53";
        const string CREATE_GROUP_CONTEXT_HELP_ID = "49";

        /// <summary>
        /// MenuId must already be set when this runs on the first request. On postbacks the stored
        /// stack is reused and MenuId is not read again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {            
            
            // The stack is fetched only once and then kept in ViewState, so postbacks rebuild the
            // trail without calling Shared again.
            if (!Page.IsPostBack)
            {
                var stack = new Shared();                                
                var breadcrumb = stack.GetBreadcrumbStack(_menuId);
                BreadcrumbStack = breadcrumb;


                //Show help for support and above
                uxImageButtonHelp.Visible = !Fenvolia.cSupport.Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly;
            }

            // Dynamic controls are not kept across postbacks, so the trail is rebuilt on every
            // request. i counts down as the stack enumerates from its top. With three entries i
            // goes 2, 1, 0, so the first two become links with separators and the third is treated
            // as the current page. An empty stack adds nothing and leaves the help button's click
            // script unset.
            var i = BreadcrumbStack.Count - 1;
            foreach (var item in BreadcrumbStack)
            {
                if (i == 0)
                {
                    //is custom notification, need to handle it differently.
                    //build out complete url which contains query string.
                    bool setUiInterfaceHelpId = false, setEndUserBasicsHelpId = false, setGroupHelpId = false;
                    string helpId = string.Empty;
                    // The tests run in this order and the first match wins. A request with both
                    // EntityType and NotificationEvent is treated as a custom notification even on
                    // a page whose name a later test checks.
                    if (IsCustomNotification())
                    {
                        BuildCustomNotificationBreadCrumb(item);
                    }
                    else if (IsCategoryDetail())
                    {
                        BuildCategoryDetailBreadCrumb(item);
                    }
                    else if (IsCostCenter())
                    {
                        BuildCostCenterBreadCrumb(item);
                    }
                    else if (IsEudCustomFieldManagement())
                    {
                        BuildEudCustomFieldManagementBreadCrumb(item);
                    }
                    else if (IsEudBasics())
                    {
                        setEndUserBasicsHelpId = true;
                        helpId = EUD_BASICS_CONTEXT_HELP_ID;
                        BuildEudBasicsBreadCrumb(item);
                    }
                    else if (IsEudUI())
                    {
                        setUiInterfaceHelpId = true;
                        helpId = EUD_UI_CONTEXT_HELP_ID;
                        BuildEudUIBreadCrumb(item);
                    }
                    else if (IsCreateGroup())
                    {
                        // This branch only sets the help id and adds no control for the current
                        // entry.
                        setGroupHelpId = true;
                        helpId = CREATE_GROUP_CONTEXT_HELP_ID;                        
                    }
                    else if (IsAssetIntegrationDefinition())
                    {
                        BuildAssetIntegrationDefinitionBreadCrumb(item);
                    }
                    else
                    {
                        //create a label for the last item.                        
                        Label uxItemLabel = new Label();
                        uxItemLabel.ID = item.Id;
                        uxItemLabel.Text = item.Text;
                        uxItemLabel.Font.Bold = true;
                        uxPlaceHolder.Controls.Add(uxItemLabel);
                    }

                    //use the menu item's help id...if one is not defined, then use default.                    
                    if (!setUiInterfaceHelpId && !setEndUserBasicsHelpId && !setGroupHelpId)
                    {
                        helpId = item.ContextHelpID;
                    }

                    //set the help button properties.
                    uxImageButtonHelp.ImageUrl = "~/Common/image/help.gif";
                    // helpId is joined into the script without quotes, so the script receives it
                    // as a bare JavaScript value. The help root is resolved to a client URL first.
                    uxImageButtonHelp.OnClientClick = "cSupport.Help.showHelpWindow(" + helpId + ", '" + this.ResolveClientUrl("~/help") + "'); return false;";
                }
                else
                {
                    //build the hyperlink
                    uxPlaceHolder.Controls.Add(Hyperlink(item.Id, item.Text, this.ResolveUrl(item.Url)));
                    // Each non-final entry gets a separator after it, so the trail reads link >
                    // link > current page.
                    uxPlaceHolder.Controls.Add(Seperator());
                }
                i--;
            }            
        }

        /// <summary>
        /// Reads ViewState on each access. When nothing is stored it returns a fresh empty stack
        /// without saving it.
        /// </summary>
        private Stack<ConfigurationItem> BreadcrumbStack
        {
            get
            {
                var stack = ViewState["BreadcrumbStack"];
                return stack != null ? (Stack<ConfigurationItem>)stack : new Stack<ConfigurationItem>();
            }
            set { ViewState["BreadcrumbStack"] = value; }
        }

        /// <summary>
        /// Builds the bold link used for every non-final entry and for the parent link in each
        /// specialised builder. Callers pass a URL already resolved from an app-relative path.
        /// </summary>
        private HyperLink Hyperlink(String id, String text, String navigateUrl)
        {
            var hyp = new HyperLink();
            hyp.ID = id;
            hyp.Text = text;
            hyp.NavigateUrl = navigateUrl;
            hyp.Font.Bold = true;

            return hyp;
        }

        /// <summary>
        /// Renders as a non-breaking space, a greater-than sign and another non-breaking space
        /// between crumbs.
        /// </summary>
        private Literal Seperator()
        {
            var literal = new Literal();
            literal.Text = "&nbsp;&gt;&nbsp;";
            return literal;
        }

        string _menuId = string.Empty;

        /// <summary>
        /// Selects which menu's breadcrumb Shared builds. It is read only on the first request.
        /// </summary>
        public string MenuId
        {
            get { return _menuId; }
            set { _menuId = value; }
        }

        private bool IsCustomNotification()
        {
            // Checks only that the keys are present, so an empty value still matches and then
            // makes Parse throw in BuildCustomNotificationBreadCrumb.
            return Request.QueryString["EntityType"] != null && Request.QueryString["NotificationEvent"] != null;
        }

        private bool IsCategoryDetail()
        {
            // The last entry of Segments is the file name: for /Config/CategoryDetailPage.aspx it
            // is CategoryDetailPage.aspx. The comparison is exact and case-sensitive, so a path
            // with different casing does not match, and a categoryID key is also required.
            return (Request.Url.Segments[Request.Url.Segments.Length - 1] == "CategoryDetailPage.aspx" && Request.QueryString["categoryID"] != null);
        }

        private bool IsCostCenter()
        {
            return (Request.Url.Segments[Request.Url.Segments.Length - 1] == "CostCenter.aspx");
        }

        private bool IsEudCustomFieldManagement()
        {
            return (Request.Url.Segments[Request.Url.Segments.Length - 1] == "ManageEudCustomFieldAccess.aspx");
        }

        private bool IsEudBasics()
        {
            return (Request.Url.Segments[Request.Url.Segments.Length - 1] == "EndUserDesktopNewStyle.aspx");
        }

        private bool IsEudUI()
        {
            return (Request.Url.Segments[Request.Url.Segments.Length - 1] == "EndUserDesktopDesign.aspx");
        }

        private bool IsAssetIntegrationDefinition()
        {
            return (Request.Url.Segments[Request.Url.Segments.Length - 1] == "AssetIntegrationDefinition.aspx");
        }

        private bool IsCreateGroup()
        {
            // Matches when the query string has both EntityType and a key literally named
            // Group.aspx.
            return Request.QueryString["EntityType"] != null && Request.QueryString["Group.aspx"] != null;
        }

        private void BuildCustomNotificationBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to custom notification page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());

            //need to transform url query params into identifiers.
            String notificationEventDescription = string.Empty;
            // Both values must be numeric: a missing, empty or non-numeric value makes Parse throw
            // and the load fails. The event id is cast to the entity's notification enum, whose
            // ToString gives the member name, or the plain number when no member has that value.
            Int64 notificationEventId = Int64.Parse(Request.QueryString["NotificationEvent"]);
            switch (Int32.Parse(Request.QueryString["EntityType"]))
            {
                // Each case label must be a constant for the switch to compile. An entity type
                // with no case leaves the description empty, so the label shows blank.
                case Fenvolia.cSupport.Entities.EntityTypes.Change:
                    notificationEventDescription = ((Fenvolia.cSupport.Entities.ChangeNotificationEvent)notificationEventId).ToString();
                    break;
                case Fenvolia.cSupport.Entities.EntityTypes.Incident:
                    notificationEventDescription = ((Fenvolia.cSupport.Entities.IncidentNotifcationEvent)notificationEventId).ToString();
                    break;
                case Fenvolia.cSupport.Entities.EntityTypes.Problem:
                    notificationEventDescription = ((Fenvolia.cSupport.Entities.ProblemNotificationEvent)notificationEventId).ToString();
                    break;
                case Fenvolia.cSupport.Entities.EntityTypes.Purchase:
                    notificationEventDescription = ((Fenvolia.cSupport.Entities.PurchaseNotificationEvent)notificationEventId).ToString();
                    // For purchase events with id 8192 the enum name is replaced by a fixed
                    // caption.
                    if (notificationEventId == 8192)
                    {
                        notificationEventDescription = "Email Update Notification to Recipient"; //group task custom label.
                    }
                    break;
                case Fenvolia.cSupport.Entities.EntityTypes.ServiceContract:
                    notificationEventDescription = ((Fenvolia.cSupport.Entities.ServiceContractNotificationEvent)notificationEventId).ToString();
                    break;
                default: //has to be a group task, no names.
                    break;
            }

            //create a label for the last item.                        
            Label uxItemLabel = new Label();
            // Prefixing the item id keeps the label's ID different from the hyperlink above, which
            // already uses configurationItem.Id in the same placeholder.
            uxItemLabel.ID = String.Format("uxLabel_{0}", configurationItem.Id);
            uxItemLabel.Text = notificationEventDescription;
            uxItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(uxItemLabel);
        }
       
        private void BuildCategoryDetailBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to the parent page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());
            
            //create a label to show we are in the category details.                        
            Label categoryItemLabel = new Label();
            // The current-page text is fixed, and the categoryID value is not read here.
            categoryItemLabel.ID = "uxLabel_category";
            categoryItemLabel.Text = "Category";
            categoryItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(categoryItemLabel);
        }

        private void BuildCostCenterBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to the parent page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());

            //create a label to show we are in the cost center page.                        
            Label uxItemLabel = new Label();
            // The cost center case depends only on the page name, so no query value is read.
            uxItemLabel.ID = "uxLabel_costCenter";
            uxItemLabel.Text = "Cost Center";
            uxItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(uxItemLabel);
        }

        private void BuildEudCustomFieldManagementBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to the parent page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());

            //create a label to show we are in Manage Eud Custom Field page.                        
            Label uxItemLabel = new Label();
            uxItemLabel.ID = "uxLabel_EudCustomFieldManagement";
            uxItemLabel.Text = "Manage Custom Fields Access";
            uxItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(uxItemLabel);
        }

        private void BuildEudBasicsBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to End User Desktop page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());

            //get eud url for breadcrumb label text.
            String eudUrl = string.Empty;
            if (!String.IsNullOrEmpty(Request.QueryString["ID"]))
            {
                // The ID must parse as an Int32, or Parse throws. Without an ID the label reads
                // only "Basics - " with nothing after it.
                eudUrl = Fenvolia.cSupport.Services.EndUserDesktopService.GetURL(Int32.Parse(Request.QueryString["ID"])).Features.URL;
            }
            
            //create a label for the current page.
            Label uxItemLabel = new Label();
            uxItemLabel.ID = "uxLabel_EudBasics";
            uxItemLabel.Text  = string.Format("Basics - {0}", eudUrl);
            uxItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(uxItemLabel);
        }

        private void BuildEudUIBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to End User Desktop page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());

            //get eud url for breadcrumb label text.
            String eudUrl = string.Empty;
            if (!String.IsNullOrEmpty(Request.QueryString["ID"]))
            {
                // This is the same lookup as the basics builder, so the same parse rule applies.
                // Only the label ID and the text prefix differ.
                eudUrl = Fenvolia.cSupport.Services.EndUserDesktopService.GetURL(Int32.Parse(Request.QueryString["ID"])).Features.URL;
            }

            //create a label for the current page.
            Label uxItemLabel = new Label();
            uxItemLabel.ID = "uxLabel_EudUI";
            uxItemLabel.Text = string.Format("Interface - {0}", eudUrl);
            uxItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(uxItemLabel);
        }

        private void BuildAssetIntegrationDefinitionBreadCrumb(ConfigurationItem configurationItem)
        {
            //create hyperlink to the parent page.
            uxPlaceHolder.Controls.Add(Hyperlink(configurationItem.Id, configurationItem.Text, this.ResolveUrl(configurationItem.Url)));
            uxPlaceHolder.Controls.Add(Seperator());
            
            //create a label for the last item.                        
            Label uxItemLabel = new Label();
            // Each builder uses its own fixed label ID, and only one builder runs per request, so
            // these IDs do not clash.
            uxItemLabel.ID = "uxLabel_integrationDefinition";
            uxItemLabel.Text = "Integration Definition";
            uxItemLabel.Font.Bold = true;
            uxPlaceHolder.Controls.Add(uxItemLabel);
        }
    }
}
