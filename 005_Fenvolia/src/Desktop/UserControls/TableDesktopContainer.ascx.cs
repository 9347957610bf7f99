/*
 * Hosts one portal component inside an iframe on a desktop page. On every request, LoadComponent
 * chooses a page URL from the component type in contentNumber and fills it from the public fields
 * the host has set. It then registers client scripts keyed by id_Portal, and SetHeight sizes the
 * inner area and the frame. The scripts let the browser open the component's configuration and
 * refresh the frame on a timer. They can also post back through a button, so the server reloads
 * the stored component and raises ConfigurationChanged. OnInit puts the control's stylesheet first
 * in the page head, which needs a server-side head tag.
 */
namespace Fenvolia.Desktop.UserControls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Generated;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;

    public class TableDesktopContainer : System.Web.UI.UserControl
    {
        /// <summary>
        /// Query-string templates for the pages loaded into the frame, one per component type. The
        /// placeholder order differs from template to template, so each string.Format call in
        /// LoadComponent must pass its values in that template's own order.
        /// </summary>
        private const string BlogReaderUrl = "../ComponentPages/BlogReader.aspx?PortalId={0}&Guid={1}&Width={2}&Name={3}&Height={4}&IsConfigured={5}";
        private const string RssReaderUrl = "../ComponentPages/RssViewer.aspx?RssFeed={0}&RssName={1}&id_Portal={2}&Width={3}&Name={4}&Height={5}&IsConfigured={6}";
        private const string GoalsUrl = "../ComponentPages/Goals.aspx?PortalId={0}&Width={1}&Name={2}&Height={3}&IsConfigured={4}";
        private const string KBaseSearchUrl = "../ComponentPages/KnowledgeSearch.aspx?PortalId={0}&Width={1}&Name={2}&Height={3}&IsConfigured={4}";
        private const string UrlViewerUrl = "../ComponentPages/UrlViewer.aspx?Url={0}&PortalId={1}&Width={2}&Name={3}&Height={4}&IsConfigured={5}";
        private const string WeatherUrl = "../ComponentPages/Weather.aspx?Zip={0}&PortalId={1}&Width={2}&Name={3}&Height={4}&IsConfigured={5}";
        private const string ReportUrl = "../ComponentPages/ReportViewer.aspx?Report={0}&PortalId={1}&Width={2}&Name={3}&Height={4}&RefreshInterval={5}&IsConfigured={6}";
        private const string FavoriteViewsUrl = "../ComponentPages/FavoriteViews.aspx?PortalId={0}&Width={1}&Name={2}&Height={3}&IsConfigured={4}";
        /// <summary>
        /// QueryChartId sits after Name and ScaleMode comes last, which is why the QueryChartViewer
        /// case passes param1 fourth and param2 last.
        /// </summary>
        private const string QueryChartViewerUrl = "../ComponentPages/QueryChartViewer.aspx?PortalId={0}&Width={1}&Name={2}&QueryChartId={3}&Height={4}&IsConfigured={5}&ScaleMode={6}";
        private const string QueryViewerUrl = "../ComponentPages/QueryViewer.aspx?PortalId={0}&Width={1}&Name={2}&QueryId={3}&Height={4}&IsConfigured={5}";
        private const string ConfigurationItemRelationshipViewerUrl = "../ComponentPages/ConfigurationItemRelationshipViewer.aspx?PortalId={0}&Width={1}&Name={2}&SelectedConfigurationItemId={3}&Height={4}&IsConfigured={5}";
        private const string TwitterViewerUrl = "../ComponentPages/TwitterViewer.aspx?PortalId={0}&Width={1}&Name={2}&Height={3}&IsConfigured={4}";
        private const string ProgressImageName = "ProgressBar_{0}";
        /// <summary>
        /// Frame names take the form iFrame_{id_Portal}. Both registered scripts locate the frame
        /// by this name, so every place that formats it must use this same constant.
        /// </summary>
        private const string IFrameName = "iFrame_{0}";
        private const string FullScreenImageName = "FullScreenImage_{0}";

        /// <summary>
        /// Pixels per unit of height, used by SetHeight.
        /// </summary>
        private const int heightMultiplier = 200;

        /// <summary>
        /// Component type, matched against the PortalComponentType constants in LoadComponent. A
        /// value that matches no case leaves the frame without a src, but the names and scripts are
        /// still set.
        /// </summary>
        public int contentNumber;
        public string header = String.Empty;
        /// <summary>
        /// Multiplied by 1000 before it is passed to the client refreshTimer call, and sent as
        /// RefreshInterval only to the report viewer.
        /// </summary>
        public int refreshInterval = Int32.MaxValue;

        /// <summary>
        /// Their meaning depends on contentNumber. param1 is the blog guid, URL, feed, report, zip,
        /// query id, chart id or configuration item id. param2 is the feed name or the chart scale
        /// mode. ToString is called on them, so the types that read them need them non-null.
        /// </summary>
        public object param1;
        public object param2;
        public object param3;
        public object param4;

        /// <summary>
        /// Identifies the component. It is sent to every page, forms the frame and progress-image
        /// names, keys the registered scripts so several containers on one page keep separate
        /// functions, and is used to reload the component when its configuration changes.
        /// </summary>
        public int id_Portal;
        public decimal width;
        /// <summary>
        /// Copied into ConfigurationChangedEventArgs so subscribers know which dock holds this
        /// component.
        /// </summary>
        public string ParentDockID = String.Empty;
        public int height;
        /// <summary>
        /// Sent to the component page as the IsConfigured query value.
        /// </summary>
        public bool showConfig;

        private System.Guid itemGuid = System.Guid.Empty;
        private ChartViewerType chartValue = ChartViewerType.Null;
        private EntityTypes workItemType = EntityTypes.Unknown;

        protected System.Web.UI.UpdatePanel uxupn_ContentContainer;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_MainContent;
        protected System.Web.UI.WebControls.Panel uxDiv_InnerArea;
        protected System.Web.UI.WebControls.Panel uxpn_Content;
        protected System.Web.UI.HtmlControls.HtmlImage uximg_ProgressBar;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxFrame_Content;
        protected System.Web.UI.WebControls.Button uxButton_FireConfigurationChanged;


        public delegate void ConfigurationChangedEventHandler(object sender, ConfigurationChangedEventArgs e);
        /// <summary>
        /// Raised after the postback from fireConfigurationChanged_{id_Portal}, carrying the
        /// component's settings as reloaded from storage.
        /// </summary>
        public event ConfigurationChangedEventHandler ConfigurationChanged;

        protected override void OnInit(EventArgs e)
        {
            // The stylesheet link is added to Page.Header, so a page whose head is not server-side
            // cannot host this control.
            if (this.Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            LiteralControl internalStyleLink = new LiteralControl(String.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("TableDesktopContainer.ascx.css"), Environment.NewLine));
            // Inserting at index 0 puts this stylesheet ahead of everything else in the head, so
            // page stylesheets that come later override its rules of equal specificity.
            this.Page.Header.Controls.AddAt(0, internalStyleLink);

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {            
            // Runs on postbacks too, so the host must set the public fields before Load for the
            // URL, names and scripts to be right.
            this.LoadComponent();
            this.SetHeight();
        }

        private void SetHeight()
        {
            // Each height unit is 200px, plus a 36px border unless the height is exactly 1. For
            // example, height 1 gives 200px, height 2 gives 400 + 36 = 436px, and height 0 gives
            // 36px.
            int border = this.height == 1 ? 0 : 36;

            this.uxDiv_InnerArea.Style.Add(System.Web.UI.HtmlTextWriterStyle.Height, string.Format("{0}px", (heightMultiplier * this.height) + border));
            // The frame gets the same height as the inner area.
            this.uxFrame_Content.Style.Add(System.Web.UI.HtmlTextWriterStyle.Height, string.Format("{0}px", (heightMultiplier * this.height) + border));
        }

        private void LoadComponent()
        {
            int contentType = this.contentNumber;

            switch (contentType)
            {
                case PortalComponentType.cSupportBlog:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(BlogReaderUrl, this.id_Portal.ToString(), this.param1.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.URLViewer:
                {
                    // The target URL is url-encoded as a query value. This is the only case that
                    // turns scrolling off for the frame.
                    this.uxFrame_Content.Attributes["src"] = string.Format(UrlViewerUrl, HttpUtility.UrlEncode(this.param1.ToString()), this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                    this.uxFrame_Content.Attributes["scrolling"] = "no";
                }

                break;
                case PortalComponentType.RSSViewer:
                {
                    // param1 is the feed address and param2 the feed name shown by the viewer.
                    this.uxFrame_Content.Attributes["src"] = string.Format(RssReaderUrl, HttpUtility.UrlEncode(this.param1.ToString()), HttpUtility.HtmlEncode(this.param2.ToString()), this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.ReportViewer:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(ReportUrl, HttpUtility.UrlEncode(this.param1.ToString()), this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.refreshInterval.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.KnowledgeSearch:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(KBaseSearchUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.Weather:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(WeatherUrl, HttpUtility.UrlEncode(this.param1.ToString()), this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.RepGoals:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(GoalsUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.FavoriteQueries:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(FavoriteViewsUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.QueryChartViewer:
                {
                    // The chart id is inserted as-is. ScaleMode falls back to "0" when param2
                    // renders as an empty string, so param2 = "" gives ScaleMode=0.
                    this.uxFrame_Content.Attributes["src"] = string.Format(QueryChartViewerUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), this.param1.ToString(), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()), string.IsNullOrEmpty(this.param2.ToString()) ? "0" : this.param2.ToString());
                }

                break;
                case PortalComponentType.QueryViewer:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(QueryViewerUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), this.param1.ToString(), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.ConfigurationItemRelationshipViewer:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(ConfigurationItemRelationshipViewerUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), this.param1.ToString(), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
                case PortalComponentType.TwitterViewer:
                {
                    this.uxFrame_Content.Attributes["src"] = string.Format(TwitterViewerUrl, this.id_Portal.ToString(), HttpUtility.UrlEncode(this.width.ToString()), HttpUtility.UrlEncode(this.header), HttpUtility.UrlEncode(this.height.ToString()), HttpUtility.UrlEncode(this.showConfig.ToString()));
                }

                break;
            }

            // These are set after the switch, so they exist even when no case matched.
            this.uxFrame_Content.Attributes["name"] = string.Format(IFrameName, this.id_Portal.ToString());
            this.uximg_ProgressBar.Attributes["name"] = string.Format(ProgressImageName, this.id_Portal.ToString());

            // Defines toggleConfig_{id_Portal}, once per key. It calls configure() on the document
            // inside this component's frame, expands the sender if it is collapsed and cancels the
            // client event. Doubled braces are literal braces for string.Format.
            ScriptManager.RegisterClientScriptBlock(this.Page,
                                                        this.Page.GetType(),
                                                        string.Format("openConfig_{0}", this.id_Portal),
                                                        string.Format("function toggleConfig_{0}(sender, eventArgs){{ $('iframe[name={1}]').contents()[0].configure(); if (sender.get_collapsed()) {{ sender.set_collapsed(false); }} eventArgs.set_cancel(true); return false; }}{2}",
                                                                this.id_Portal,
                                                                string.Format(TableDesktopContainer.IFrameName, this.id_Portal.ToString()),
                                                                Environment.NewLine),
                                                        true);


            // Starts the frame's refresh timer after the page loads. The interval is converted to
            // milliseconds in long arithmetic and capped at Int32.MaxValue: 300 gives 300000,
            // while the default Int32.MaxValue gives 2147483647000, which is capped to 2147483647.
            // The key includes the interval, so a changed interval registers a separate script.
            ScriptManager.RegisterStartupScript(this.Page,
                                                        this.Page.GetType(),
                                                        string.Format("refresh_{0}_{1}", this.id_Portal, this.refreshInterval),
                                                        string.Format("refreshTimer('{0}', {1}, true);",
                                                                string.Format(TableDesktopContainer.IFrameName, this.id_Portal.ToString()),
                                                                Math.Min((long)this.refreshInterval * 1000, Int32.MaxValue)),
                                                        true);

            // fireConfigurationChanged_{id_Portal} posts back with the hidden button's UniqueID as
            // the event target, which makes ASP.NET raise that button's server-side Click.
            ScriptManager.RegisterClientScriptBlock(this.Page,
                                                        this.Page.GetType(),
                                                        string.Format("configurationChanged_{0}", this.id_Portal),
                                                        string.Format("function fireConfigurationChanged_{0}(){{ __doPostBack('{1}', ''); }}{2}",
                                                                this.id_Portal,
                                                                uxButton_FireConfigurationChanged.UniqueID,
                                                                Environment.NewLine),
                                                        true);

        }

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise it reloads the component by
        /// id_Portal, so the event carries the saved settings rather than this control's fields,
        /// together with this control's ParentDockID.
        /// </summary>
        protected void uxButton_FireConfigurationChanged_OnClick(Object sender, EventArgs e)
        {
            if (this.ConfigurationChanged != null)
            {
                PortalComponent component = PortalComponentService.Get(this.id_Portal, new PortalComponentLoadSpan(true));
                
                ConfigurationChangedEventArgs ce = new ConfigurationChangedEventArgs();
                ce.ParentDockID = this.ParentDockID;
                ce.Width = component.Width;
                ce.Title = component.Name;
                ce.Parameter1 = component.Parameter_1;
                ce.Parameter2 = component.Parameter_2;
                ce.PortalComponentType = component.Type;
                ce.PortalId = component.Identifier.ToString();

                this.ConfigurationChanged(this, ce);
            }
        }
    }
}
