/*
 * Renders one saved query chart or gauge, either as a Silverlight plugin fed through
 * InitParameters or as a server-side ASP.NET Chart control. Page_Load reads the query string and
 * hidden fields, then either opens the configuration panel, forces one extra postback, or calls
 * DrawSeries. DrawSeries loads the chart, checks the rep's access and hands off to DrawChartSeries
 * or DrawGaugeSeries. For server-side charts, both of those build a DataTable with COUNT_DISPLAY
 * and COUNT columns and pass it to SetAspNetChartSeries. Hidden fields carry state between
 * requests and to client script: render mode, size overrides, the pending-postback flag and the
 * query, column and date part that were drawn.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Telerik.Charting;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.ComponentPages
{
    /// <summary>
    /// This page renders a chart or gauge of a given type for a given query chart, either as a
    /// Silverlight plugin or as a server side ASP.NET chart.
    /// </summary>
    public partial class QueryChartViewer : LicensedPageBase
    {
        /// <summary>
        /// Set only on the first GET from the IsConfigured query value and reset once used, so it
        /// never survives into a postback; being a plain field, it is rebuilt false on every
        /// request.
        /// </summary>
        private bool showConfiguration = false;

        /// <summary>
        /// Sizes passed to the Silverlight chart and gauge plugins as their Height and Width
        /// parameters; nothing in this class changes them.
        /// </summary>
        int visifireChartWidth = 333;
        int visifireChartHeight = 190;
        int visifireGaugeWidth = 200;
        int visifireGaugeHeight = 425;

        /// <summary>
        /// Default ASP.NET chart and gauge sizes in pixels, used only while the size hidden fields
        /// hold 0. Page_Load enlarges them for full-screen requests, so it must run before any
        /// drawing reads the Adjusted properties.
        /// </summary>
        int aspNetChartWidth = 333;
        int aspNetChartHeight = 185;
        int aspNetGaugeWidth = 185;
        int aspNetGaugeHeight = 410;

        /// <summary>
        /// Set from the ScaleMode query value in Page_Load and copied onto the colorable and
        /// thermometer gauge plugins only.
        /// </summary>
        private System.Web.UI.SilverlightControls.ScaleMode _scaleMode;

        /// <summary>
        /// Silverlight rendering needs both the global configuration switch and the current rep's
        /// own setting; turning off either one selects the ASP.NET chart path.
        /// </summary>
        public bool useSilverlightCharts
        {
            get { return SysConfig.Global.UseSilverlightCharts && CurrentRepProxyService.SupportRepresentative.UseSilverlightCharts; }
        }

        /// <summary>
        /// Matches the browser name case-insensitively by lowercasing it, so "Firefox" and
        /// "firefox" both count.
        /// </summary>
        public bool IsFirefox
        {
            get { return Request.Browser.Browser.ToLower().Contains("firefox"); }
        }

        /// <summary>
        /// Kept in a hidden field so it survives postbacks. The getter uses bool.Parse, so the
        /// field must hold "true" or "false" in any casing; an empty value throws. The setter
        /// always writes lowercase.
        /// </summary>
        public bool NeedsSilverlightPostBack
        {
            get { return bool.Parse(uxHiddenField_NeedsSilverlightPostBack.Value); }
            set { uxHiddenField_NeedsSilverlightPostBack.Value = value.ToString().ToLower(); }
        }

        /// <summary>
        /// A nonzero value in uxHiddenField_AspNetChartWidth overrides the default, and 0 falls
        /// back to it. For example, "0" returns 333, or 1000 in full screen, while "640" returns
        /// 640. The field must hold an integer, or int.Parse throws.
        /// </summary>
        public int AdjustedAspNetChartWidth
        {
            get
            {
                if (int.Parse(uxHiddenField_AspNetChartWidth.Value) != 0)
                {
                    return int.Parse(uxHiddenField_AspNetChartWidth.Value);
                }
                return aspNetChartWidth;
            }
        }
        public int AdjustedAspNetChartHeight
        {
            get
            {
                if (int.Parse(uxHiddenField_AspNetChartHeight.Value) != 0)
                {
                    return int.Parse(uxHiddenField_AspNetChartHeight.Value);
                }
                return aspNetChartHeight;
            }
        }
        /// <summary>
        /// The gauge properties read the same width and height hidden fields as the chart
        /// properties, so one override resizes charts and gauges alike; only the fallback defaults
        /// differ, such as 185 by 410 instead of 333 by 185.
        /// </summary>
        public int AdjustedAspNetGaugeWidth
        {
            get
            {
                if (int.Parse(uxHiddenField_AspNetChartWidth.Value) != 0)
                {
                    return int.Parse(uxHiddenField_AspNetChartWidth.Value);
                }
                return aspNetGaugeWidth;
            }
        }
        public int AdjustedAspNetGaugeHeight
        {
            get
            {
                if (int.Parse(uxHiddenField_AspNetChartHeight.Value) != 0)
                {
                    return int.Parse(uxHiddenField_AspNetChartHeight.Value);
                }
                return aspNetGaugeHeight;
            }
        }

        public System.Web.UI.SilverlightControls.ScaleMode ScaleMode
        {
            get { return _scaleMode; }
            set { _scaleMode = value; }
        }

        /// <summary>
        /// Set the render style of the chart and draw the chart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Refreshed on every request so client script always sees the current render mode,
            // even after a rep turns Silverlight off.
            uxHiddenField_IsSilverlightChart.Value = useSilverlightCharts.ToString().ToLower();
            // Copied from the query string on every load; it stays empty when PortalId is absent.
            // The configuration handler int.Parses this value, so opening the configuration panel
            // needs a PortalId.
            uxHidden_PortalId.Value = Request.QueryString["PortalId"];

            // Only the first GET decides between configuration and chart. IsConfigured=true opens
            // configuration and clears the postback flag; IsConfigured=false sets the flag so the
            // Firefox postback below can fire. Without the parameter, the flag keeps whatever
            // value the hidden field already holds.
            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = bool.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
                NeedsSilverlightPostBack = !showConfiguration;
            }
            // Any non-empty FullScreen value counts. The title comes from the portal component
            // when PortalId is present; otherwise it comes from the query chart. The load spans
            // request only the name or title field.
            if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
            {
                if (!string.IsNullOrEmpty(uxHidden_PortalId.Value))
                {
                    PortalComponentLoadSpan portalComponentLoadSpan = new PortalComponentLoadSpan(false);
                    portalComponentLoadSpan.Name.Load = true;

                    Page.Title = PortalComponentService.Get(int.Parse(uxHidden_PortalId.Value), portalComponentLoadSpan).Name;
                }
                else if (!string.IsNullOrEmpty(Request.QueryString["QueryChartId"]))
                {
                    QueryChartLoadSpan queryChartLoadSpan = new QueryChartLoadSpan(false);
                    queryChartLoadSpan.Title.Load = true;

                    Page.Title = QueryChartService.Get(int.Parse(Request.QueryString["QueryChartId"]), queryChartLoadSpan).Title;
                }

                // Larger fallback sizes for full screen. They still yield to nonzero size hidden
                // fields, so a stored resize beats these values.
                aspNetChartWidth = 1000;
                aspNetChartHeight = 555;
                aspNetGaugeWidth = 270;
                aspNetGaugeHeight = 600;
            }

            // The integer is cast to the enum directly, so an undefined number still becomes a
            // ScaleMode value; a non-numeric value makes int.Parse throw.
            if (!string.IsNullOrEmpty(Request.QueryString["ScaleMode"]))
            {
                ScaleMode = (System.Web.UI.SilverlightControls.ScaleMode)int.Parse(Request.QueryString["ScaleMode"]);
            }

            // Calling the click handler directly with placeholder arguments reuses its toggle.
            // Because uxConfiguration starts hidden here, the call shows it, and the chart is not
            // drawn on this request.
            if (showConfiguration)
            {
                uxButton_Configuration_Click(new object(), new EventArgs());
                showConfiguration = false;
            }
            else
            {
                // For Silverlight in Firefox, the first load only registers a script that posts
                // the page back, and it clears the flag. The postback it triggers then reaches
                // DrawSeries. All other cases draw at once.
                if (NeedsSilverlightPostBack && IsFirefox && useSilverlightCharts)
                {
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "silverlightPostBack", "__doPostBack('', '');", true);
                    NeedsSilverlightPostBack = false;
                }
                else
                {
                    DrawSeries();
                }
            }
        }

        /// <summary>
        /// Sets a flag used to determine when configuration gauge buttons are accidentally clicked. We don't
        /// want to update the resize property when this happens.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_ResizeAspNetChart_Click(object sender, EventArgs e)
        {
            // Only records a lowercase "true" in the hidden field; this handler changes nothing
            // else.
            uxHiddenField_ClickedResizeButton.Value = bool.TrueString.ToLower();
        }

        /// <summary>
        /// Configuration button has been clicked, push the configuration panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_Configuration_Click(object sender, EventArgs e)
        {
            // Toggles between the configuration control and the chart panel; exactly one of the
            // two is visible afterwards.
            if (!uxConfiguration.Visible)
            {
                uxConfiguration.Visible = true;
                uxPanel_Content.Visible = false;
                // The portal id must be set before ToggleConfiguration runs so the control works
                // on the right portal component. int.Parse throws if the hidden portal id is
                // empty.
                uxConfiguration.PortalId = int.Parse(uxHidden_PortalId.Value);
                uxConfiguration.ToggleConfiguration();
            }
            else
            {
                uxConfiguration.Visible = false;
                uxPanel_Content.Visible = true;
            }
        }

        protected void uxButton_DisableSilverlightCharts_Click(object sender, EventArgs e)
        {
            // A new entity built from the current rep's identifier is saved with the flag cleared.
            // Only what this object carries goes to SupportRepresentativeService.Save.
            SupportRepresentative currRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            currRep.UseSilverlightCharts = false;

            SupportRepresentativeService.Save(currRep);

            // Full-screen pages reload themselves by redirecting to the same URL, so the next
            // request reads the saved setting and draws an ASP.NET chart. Embedded pages instead
            // ask the parent window to reload the dock.
            if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
            {
                Response.Redirect(Request.Url.ToString());
            }
            else
            {
                // The script key includes the portal id, so each portal component on a page
                // registers its own redirect script.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), string.Format("redirectTabbedDockToSelf_{0}", uxHidden_PortalId.Value), "parent.redirectTabbedDockToSelf();", true);
            }
        }

        /// <summary>
        /// Draws the series for the selected chart type
        /// </summary>
        private void DrawSeries()
        {
            // The child query is loaded with its module, query text and view name, which the
            // results service and the permission check use later.
            QueryChartLoadSpan queryChartLoadSpan = new QueryChartLoadSpan(true);
            queryChartLoadSpan.Query.Module.Load = true;
            queryChartLoadSpan.Query.Query.Load = true;
            queryChartLoadSpan.Query.ViewName.Load = true;

            // With no QueryChartId, the page shows a prompt and draws nothing.
            if (string.IsNullOrEmpty(Request.QueryString["QueryChartId"]))
            {
                uxDiv_NotificationBar.Visible = true;
                uxDiv_NotificationBar.InnerHtml = "Select a chart to display.";
            }
            else
            {
                QueryChart queryChart;
                try
                {
                    // int.Parse runs inside the try. Only EntryNotFoundException and
                    // ArgumentOutOfRangeException become the "no longer exists" message.
                    queryChart = QueryChartService.Get(int.Parse(Request.QueryString["QueryChartId"]), queryChartLoadSpan);

                    // Total gauges skip the column check because they count all rows. Other charts
                    // stop with a message once their column no longer exists in the view; the
                    // message says "chart" or "gauge" according to IsChart.
                    if (!(queryChart.IsTotalGauge || queryChart.ColumnExists))
                    {
                        uxDiv_NotificationBar.Visible = true;
                        uxDiv_NotificationBar.InnerHtml =
                            string.Format("The underlying view has changed. Edit {0} to correct.",
                                          queryChart.IsChart ? "chart" : "gauge");
                        return;
                    }
                }
                catch (EntryNotFoundException)
                {
                    // A deleted chart and an out-of-range lookup show the same message and draw
                    // nothing.
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerHtml = "The requested chart no longer exists.";
                    return;
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Same outcome as the missing-entry case.
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerHtml = "The requested chart no longer exists.";
                    return;
                }

                // Make sure the rep has access to the query before rendering it
                QueryChartCollection repsQueryCharts = QueryChartCollectionService.Get(new QueryChartLoadSpan(false), CurrentRepProxyService.SupportRepresentative);
                // Taken as a whole, the condition passes only when the chart is in the rep's own
                // chart collection and QueryService.HasPermission grants the rep access to the
                // chart's query.
                if (repsQueryCharts.Contains(queryChart) && (!repsQueryCharts.Contains(queryChart) || QueryService.HasPermission(queryChart.Query, CurrentRepProxyService.SupportRepresentative)))
                {
                    // IsChart picks the chart path; any other chart is drawn as a gauge.
                    if (queryChart.IsChart)
                    {
                        DrawChartSeries(queryChart);
                    }
                    else
                    {
                        DrawGaugeSeries(queryChart);
                    }
                }
                else
                {
                    uxDiv_NotificationBar.Visible = true;
                    uxDiv_NotificationBar.InnerHtml = "You are not authorized to view this chart.";
                }
            }
        }

        /// <summary>
        /// Draws Gauge Series
        /// </summary>
        private void DrawGaugeSeries(QueryChart queryChart)
        {
            StringBuilder gaugeColorSection = new StringBuilder();

            DataSet tempDataSet;
            // A DatePart of -1 means no date grouping. Only on this path are single quotes in
            // GaugeColumn doubled, so "O'Neil" becomes "O''Neil"; the date-part overload receives
            // the column unchanged.
            if (queryChart.DatePart == -1)
            {
                // The rep is passed as a new entity holding only the current identifier.
                tempDataSet = QueryResultsService.GetGaugeCount(queryChart.Query, queryChart.CountColumn,
                                                              queryChart.GaugeColumn.Replace("'", "''"),
                                                              new SupportRepresentative(
                                                                  CurrentRepProxyService.SupportRepresentative.Identifier),
                                                              queryChart.IsTotalGauge);
            }
            else
            {
                tempDataSet = QueryResultsService.GetGaugeCount(queryChart.Query, queryChart.CountColumn,
                                                              queryChart.GaugeColumn,
                                                              new SupportRepresentative(
                                                                  CurrentRepProxyService.SupportRepresentative.Identifier),
                                                              queryChart.DatePart, queryChart.IsTotalGauge);
            }

            // The color scale runs along a rainbow. The percentage set below picks finalColor,
            // which every path uses unless the gauge has its own color.
            ColorCalculator colorCalculator = new ColorCalculator();
            colorCalculator.SetColorScale(ColorScale.Rainbow);

            int gaugeCount = 0;
            int gaugeCountPercentageCount = 0;
            double gaugeCountPercentage = 0;
            // An empty GaugeColor means the color comes from the scale. A set GaugeColor applies
            // only to the colorable and thermometer plugins.
            bool useColorScale = queryChart.GaugeColor == string.Empty;

            // The result set must have at least one row in its first table, and COUNT must hold a
            // boxed int, because the unboxing cast fails on any other type.
            gaugeCount = (int)tempDataSet.Tables[0].Rows[0]["COUNT"];
            gaugeCountPercentageCount = gaugeCount;
            // The count is capped at MaxGaugeValue for the color percentage only. The unclamped
            // gaugeCount is still displayed and charted.
            if (gaugeCount > queryChart.MaxGaugeValue)
            {
                gaugeCountPercentageCount = queryChart.MaxGaugeValue;
            }

            // Gives a fraction from 0 to 1. For example, a count of 40 with a maximum of 200 gives
            // 0.2, and a count of 150 with a maximum of 100 is capped to 100, giving 1.0.
            gaugeCountPercentage = (double)gaugeCountPercentageCount / (double)queryChart.MaxGaugeValue;
            colorCalculator.SetPercentage(gaugeCountPercentage);

            if (useSilverlightCharts)
            {
                // Only the Vertical and Horizontal gauges use the shared chart plugin, so only
                // they are flagged as such to client script.
                uxHiddenField_IsVisifireChart.Value = (queryChart.GaugeType == GaugeType.Vertical || queryChart.GaugeType == GaugeType.Horizontal ? bool.TrueString : bool.FalseString).ToLower();

                VisifireChartContainer.Visible = true;
                uxChart.Visible = false;

                string startColor = string.Empty;
                string endColor = string.Empty;
                // The chosen color becomes two "R:G:B" strings: the face start color and a darker
                // end color.
                GetColorByteString(useColorScale ? colorCalculator.GetHexString(colorCalculator.finalColor) : queryChart.GaugeColor, ref startColor, ref endColor);

                // Each case replaces any earlier plugin in the container. A gauge type not listed
                // here leaves the container empty but still visible.
                switch ((int)queryChart.GaugeType)
                {
                    // The four colorable and thermometer cases differ only in the .xap they load.
                    // InitParameters is a comma-separated key=value list, so commas in the title
                    // are swapped for ":|:" to keep it one value.
                    case GaugeType.FullColorable:
                        System.Web.UI.SilverlightControls.Silverlight fullGaugeChart = new System.Web.UI.SilverlightControls.Silverlight();
                        fullGaugeChart.BackColor = Color.FromArgb(232, 232, 232);
                        fullGaugeChart.Source = "../TabbedPages/QueryEngine/Gauges/FullGauge3.xap";
                        fullGaugeChart.OnPluginLoaded = "onGaugeLoad";
                        fullGaugeChart.Windowless = true;
                        fullGaugeChart.ScaleMode = ScaleMode;
                        fullGaugeChart.Width = Unit.Percentage(100);
                        fullGaugeChart.Height = Unit.Percentage(100);
                        fullGaugeChart.MinimumVersion = "3.0.40624.0";
                        fullGaugeChart.InitParameters = string.Format("DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}", tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), startColor, endColor);
                        fullGaugeChart.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(fullGaugeChart);
                        // All cases use the same key. ASP.NET registers a block only once per type
                        // and key, so silverlightClientID names the single plugin added on this
                        // request.
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", fullGaugeChart.ClientID), true);
                        break;
                    case GaugeType.HalfColorable:
                        System.Web.UI.SilverlightControls.Silverlight halfGaugeChart = new System.Web.UI.SilverlightControls.Silverlight();
                        halfGaugeChart.BackColor = Color.FromArgb(232, 232, 232);
                        halfGaugeChart.Source = "../TabbedPages/QueryEngine/Gauges/HalfGauge3.xap";
                        halfGaugeChart.OnPluginLoaded = "onGaugeLoad";
                        halfGaugeChart.Windowless = true;
                        halfGaugeChart.ScaleMode = ScaleMode;
                        halfGaugeChart.Width = Unit.Percentage(100);
                        halfGaugeChart.Height = Unit.Percentage(100);
                        halfGaugeChart.MinimumVersion = "3.0.40624.0";
                        halfGaugeChart.InitParameters = string.Format("DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}", tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), startColor, endColor);
                        halfGaugeChart.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(halfGaugeChart);
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", halfGaugeChart.ClientID), true);
                        break;
                    case GaugeType.QuarterColorable:
                        System.Web.UI.SilverlightControls.Silverlight quarterGaugeChart = new System.Web.UI.SilverlightControls.Silverlight();
                        quarterGaugeChart.BackColor = Color.FromArgb(232, 232, 232);
                        quarterGaugeChart.Source = "../TabbedPages/QueryEngine/Gauges/QuarterGauge3.xap";
                        quarterGaugeChart.OnPluginLoaded = "onGaugeLoad";
                        quarterGaugeChart.Windowless = true;
                        quarterGaugeChart.ScaleMode = ScaleMode;
                        quarterGaugeChart.Width = Unit.Percentage(100);
                        quarterGaugeChart.Height = Unit.Percentage(100);
                        quarterGaugeChart.MinimumVersion = "3.0.40624.0";
                        quarterGaugeChart.InitParameters = string.Format("DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}", tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), startColor, endColor);
                        quarterGaugeChart.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(quarterGaugeChart);
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", quarterGaugeChart.ClientID), true);
                        break;
                    case GaugeType.HorizontalThermometer:
                        System.Web.UI.SilverlightControls.Silverlight horizontalThermometerChart = new System.Web.UI.SilverlightControls.Silverlight();
                        horizontalThermometerChart.BackColor = Color.FromArgb(232, 232, 232);
                        horizontalThermometerChart.Source = "../TabbedPages/QueryEngine/Gauges/HorizontalThermometer3.xap";
                        horizontalThermometerChart.OnPluginLoaded = "onGaugeLoad";
                        horizontalThermometerChart.Windowless = true;
                        horizontalThermometerChart.ScaleMode = ScaleMode;
                        horizontalThermometerChart.Width = Unit.Percentage(100);
                        horizontalThermometerChart.Height = Unit.Percentage(100);
                        horizontalThermometerChart.MinimumVersion = "3.0.40624.0";
                        horizontalThermometerChart.InitParameters = string.Format("DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}", tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), startColor, endColor);
                        horizontalThermometerChart.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(horizontalThermometerChart);
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", horizontalThermometerChart.ClientID), true);
                        break;
                    case GaugeType.VerticalThermometer:
                        System.Web.UI.SilverlightControls.Silverlight verticalThermometerChart = new System.Web.UI.SilverlightControls.Silverlight();
                        verticalThermometerChart.BackColor = Color.FromArgb(232, 232, 232);
                        verticalThermometerChart.Source = "../TabbedPages/QueryEngine/Gauges/VerticalThermometer3.xap";
                        verticalThermometerChart.OnPluginLoaded = "onGaugeLoad";
                        verticalThermometerChart.Windowless = true;
                        verticalThermometerChart.ScaleMode = ScaleMode;
                        verticalThermometerChart.Width = Unit.Percentage(100);
                        verticalThermometerChart.Height = Unit.Percentage(100);
                        verticalThermometerChart.MinimumVersion = "3.0.40624.0";
                        verticalThermometerChart.InitParameters = string.Format("DisplayValue={0},MaxValue={1},Title={2},FaceColorStart={3},FaceColorEnd={4}", tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), startColor, endColor);
                        verticalThermometerChart.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(verticalThermometerChart);
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", verticalThermometerChart.ClientID), true);
                        break;
                    // Vertical and Horizontal use the shared chart plugin as a gauge and always
                    // take their color from the scale, ignoring GaugeColor. They also set no
                    // BackColor or ScaleMode.
                    case GaugeType.Vertical:
                        System.Web.UI.SilverlightControls.Silverlight circularGauge = new System.Web.UI.SilverlightControls.Silverlight();
                        circularGauge.Source = "../TabbedPages/QueryEngine/Visifire/Silverlight3Visifire.xap";
                        circularGauge.OnPluginLoaded = "onVisifireLoad";
                        circularGauge.Windowless = true;
                        circularGauge.MinimumVersion = "3.0.40624.0";
                        circularGauge.Width = Unit.Percentage(100);
                        circularGauge.Height = Unit.Percentage(100);
                        // Vertical sends HorizontalGauge=True with Height 200 and Width 425. The
                        // label is "Total" for total gauges and otherwise the gauge column with
                        // commas escaped.
                        circularGauge.InitParameters = string.Format("IsGauge={0},HorizontalGauge={1},Count={2},CountDisplay={3},GaugeColor={4},GaugeMax={5},ChartName={6},Height={7},Width={8},SortDirection={9},Take={10}", bool.TrueString, bool.TrueString, tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.IsTotalGauge ? "Total" : queryChart.GaugeColumn.Replace(",", ":|:"), colorCalculator.GetHexString(colorCalculator.finalColor), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), visifireGaugeWidth, visifireGaugeHeight, "1", queryChart.Take);
                        circularGauge.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(circularGauge);
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", circularGauge.ClientID), true);
                        break;
                    case GaugeType.Horizontal:
                        System.Web.UI.SilverlightControls.Silverlight horizontalGauge = new System.Web.UI.SilverlightControls.Silverlight();
                        horizontalGauge.Source = "../TabbedPages/QueryEngine/Visifire/Silverlight3Visifire.xap";
                        horizontalGauge.Windowless = true;
                        horizontalGauge.OnPluginLoaded = "onVisifireLoad";
                        horizontalGauge.MinimumVersion = "3.0.40624.0";
                        horizontalGauge.Width = Unit.Percentage(100);
                        horizontalGauge.Height = Unit.Percentage(100);
                        // Horizontal sends HorizontalGauge=False with the size pair reversed:
                        // Height 425 and Width 200.
                        horizontalGauge.InitParameters = string.Format("IsGauge={0},HorizontalGauge={1},Count={2},CountDisplay={3},GaugeColor={4},GaugeMax={5},ChartName={6},Height={7},Width={8},SortDirection={9},Take={10}", bool.TrueString, bool.FalseString, tempDataSet.Tables[0].Rows[0]["COUNT"].ToString(), queryChart.IsTotalGauge ? "Total" : queryChart.GaugeColumn.Replace(",", ":|:"), colorCalculator.GetHexString(colorCalculator.finalColor), queryChart.MaxGaugeValue, queryChart.Title.Replace(",", ":|:"), visifireGaugeHeight, visifireGaugeWidth, "1", queryChart.Take);
                        horizontalGauge.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                        VisifireChartContainer.Controls.Clear();
                        VisifireChartContainer.Controls.Add(horizontalGauge);
                        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", horizontalGauge.ClientID), true);
                        break;
                }
            }
            else if (queryChart.GaugeType == GaugeType.Vertical || queryChart.GaugeType == GaugeType.Horizontal || queryChart.GaugeType == GaugeType.HorizontalThermometer || queryChart.GaugeType == GaugeType.VerticalThermometer)
            {
                // Only Vertical, Horizontal and the two thermometers have an ASP.NET form. For the
                // dial types, this branch is skipped and neither container's visibility is
                // changed.
                VisifireChartContainer.Visible = false;
                uxChart.Visible = true;

                // A single-row table in the same COUNT_DISPLAY and COUNT shape that
                // SetAspNetChartSeries reads for charts; it holds the unclamped count.
                DataTable tempTable = new DataTable();
                tempTable.Columns.Add("COUNT_DISPLAY");
                tempTable.Columns.Add("COUNT");

                DataRow drTemp = tempTable.NewRow();
                drTemp["COUNT_DISPLAY"] = queryChart.IsTotalGauge ? "Total" : queryChart.GaugeColumn;
                drTemp["COUNT"] = gaugeCount;
                tempTable.Rows.Add(drTemp);

                // Vertical and HorizontalThermometer are drawn as Bar, with horizontal bars;
                // Horizontal and VerticalThermometer are drawn as Column.
                SetAspNetChartSeries(queryChart, colorCalculator, tempTable, queryChart.GaugeType == GaugeType.Vertical || queryChart.GaugeType == GaugeType.HorizontalThermometer ? SeriesChartType.Bar : SeriesChartType.Column);

                // Set after SetAspNetChartSeries, overriding the chart size it applies. Column
                // gauges get the gauge size, for example 185 by 410, or 270 by 600 in full screen.
                // Bar gauges keep the chart size.
                uxChart.Width = queryChart.GaugeType == GaugeType.Vertical || queryChart.GaugeType == GaugeType.HorizontalThermometer ? Unit.Pixel(AdjustedAspNetChartWidth) : Unit.Pixel(AdjustedAspNetGaugeWidth);
                uxChart.Height = queryChart.GaugeType == GaugeType.Vertical || queryChart.GaugeType == GaugeType.HorizontalThermometer ? Unit.Pixel(AdjustedAspNetChartHeight) : Unit.Pixel(AdjustedAspNetGaugeHeight);
            }

            // Written on every gauge render path, whichever control drew the gauge. DatePart is
            // stored as its integer value, so -1 marks no date grouping.
            uxHiddenField_ChartFilterColumn.Value = queryChart.CountColumn;
            uxHiddenField_ChartColumn.Value = queryChart.GaugeColumn;
            uxHiddenField_QueryId.Value = queryChart.Query.Identifier.ToString();
            uxHiddenField_DatePart.Value = ((int)queryChart.DatePart).ToString();
        }

        /// <summary>
        /// Draw the chart series for the given chart type and query results from the given query
        /// </summary>
        /// <param name="queryChart"></param>
        private void DrawChartSeries(QueryChart queryChart)
        {
            // Charts set the same hidden fields as gauges except uxHiddenField_ChartColumn, which
            // keeps its earlier value.
            uxHiddenField_ChartFilterColumn.Value = queryChart.CountColumn;
            uxHiddenField_QueryId.Value = queryChart.Query.Identifier.ToString();
            uxHiddenField_DatePart.Value = ((int)queryChart.DatePart).ToString();

            if (useSilverlightCharts)
            {
                VisifireChartContainer.Visible = true;
                uxChart.Visible = false;

                uxHiddenField_IsVisifireChart.Value = bool.TrueString.ToLower();

                System.Web.UI.SilverlightControls.Silverlight newChart = new System.Web.UI.SilverlightControls.Silverlight();
                // A TagCloud chart loads the word-cloud plugin; every other chart type loads the
                // shared chart plugin.
                newChart.Source = string.Format("../TabbedPages/QueryEngine/{0}", (ChartSeriesType)queryChart.ChartType == ChartSeriesType.TagCloud ? "TagCloud/WordCloud.xap" : "Visifire/Silverlight3Visifire.xap");
                newChart.OnPluginLoaded = "onVisifireLoad";
                newChart.Windowless = true;
                newChart.MinimumVersion = "3.0.40624.0";
                newChart.Width = Unit.Percentage(100);
                newChart.Height = Unit.Percentage(100);
                // The plugin gets the query id, rep id, columns, date part, top, sort and take
                // values, so the data is fetched by the plugin itself rather than here. The title
                // has its commas escaped as ":|:".
                newChart.InitParameters = string.Format("QueryIdentifier={0},CountColumn={1},OrderByColumn={2},ChartDate={3},Top={4},RepIdentifier={5},ChartSeriesType={6},ChartName={7},Height={8},Width={9},SortDirection={10},Take={11}", queryChart.Query.Identifier, queryChart.CountColumn, queryChart.OrderByColumn, (int)queryChart.DatePart, queryChart.Top, CurrentRepProxyService.SupportRepresentative.Identifier, queryChart.ChartType, queryChart.Title.Replace(",", ":|:"), visifireChartHeight, visifireChartWidth, ((int)queryChart.SortDirection).ToString(), queryChart.Take);
                newChart.PluginNotInstalledTemplate = new SilverlightNotInstalledTemplate();
                // Clearing first keeps only one plugin in the container when a postback redraws.
                VisifireChartContainer.Controls.Clear();
                VisifireChartContainer.Controls.Add(newChart);
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "silverlightClientID", string.Format("var silverlightClientID = '{0}';", newChart.ClientID), true);
            }
            else
            {
                // Column is the fallback. TagCloud, Column and any unlisted type stay Column, and
                // Scatter maps to Point.
                SeriesChartType seriesChartType = SeriesChartType.Column;

                switch ((ChartSeriesType)queryChart.ChartType)
                {
                    case ChartSeriesType.Line:
                        seriesChartType = SeriesChartType.Line;
                        break;
                    case ChartSeriesType.Pie:
                        seriesChartType = SeriesChartType.Pie;
                        break;
                    case ChartSeriesType.Area:
                        seriesChartType = SeriesChartType.Area;
                        break;
                    case ChartSeriesType.Scatter:
                        seriesChartType = SeriesChartType.Point;
                        break;
                    case ChartSeriesType.Bubble:
                        seriesChartType = SeriesChartType.Bubble;
                        break;
                    case ChartSeriesType.TagCloud:
                        break;
                    case ChartSeriesType.Column:
                        break;
                }

                DataSet tempDataSet;
                // Same -1 convention as the gauges. The date-part overload additionally groups by
                // queryChart.DatePart.
                if (queryChart.DatePart == -1)
                {
                    tempDataSet = QueryResultsService.GetGroupCounts(queryChart.Query, queryChart.CountColumn,
                                                                     queryChart.OrderByColumn,
                                                                     queryChart.Top,
                                                                     new SupportRepresentative(
                                                                         CurrentRepProxyService.SupportRepresentative.
                                                                             Identifier), queryChart.SortDirection, queryChart.Take);
                }
                else
                {
                    tempDataSet = QueryResultsService.GetGroupCounts(queryChart.Query, queryChart.CountColumn,
                                                                     queryChart.OrderByColumn,
                                                                     queryChart.DatePart,
                                                                     queryChart.Top,
                                                                     new SupportRepresentative(
                                                                         CurrentRepProxyService.SupportRepresentative.
                                                                             Identifier), queryChart.SortDirection, queryChart.Take);
                }

                VisifireChartContainer.Visible = false;
                uxChart.Visible = true;
                // Unless DataAccessHelper reports rows, an empty table is passed, which gives no
                // points and no click-through script. The first table must expose COUNT_DISPLAY
                // and COUNT columns.
                SetAspNetChartSeries(queryChart, null, DataAccessHelper.DataSetContainsRows(tempDataSet) ? tempDataSet.Tables[0] : new DataTable(), seriesChartType);
            }
        }

        private void SetAspNetChartSeries(QueryChart queryChart, ColorCalculator colorCalculator, DataTable tempTable, SeriesChartType seriesChartType)
        {
            // Applies the chart size; gauge callers may override it afterwards.
            uxChart.Width = Unit.Pixel(AdjustedAspNetChartWidth);
            uxChart.Height = Unit.Pixel(AdjustedAspNetChartHeight);

            // Add new series to our chart
            Series series = new Series("Series");

            // Set series type
            series.ChartType = seriesChartType;

            // Border width = 3
            series.BorderWidth = 3;

            // Shadow Off Set = 2
            series.ShadowOffset = 2;

            // Only gauges pass a color calculator. Charts pass null and keep the control's default
            // series color.
            if (colorCalculator != null)
            {
                series.Color = Color.FromArgb((int)colorCalculator.finalColor.R, (int)colorCalculator.finalColor.G, (int)colorCalculator.finalColor.B);
            }

            // Clearing first stops postbacks from stacking series. The name "Series" is used for
            // the lookups below.
            uxChart.Series.Clear();

            uxChart.Series.Add(series);

            // DrawingStyle is a custom series property of the charting library; Emboss shades the
            // bars and columns.
            uxChart.Series["Series"]["DrawingStyle"] = "Emboss";

            // Gauges pin the Y axis top to MaxGaugeValue so the bar reads against the configured
            // maximum. The chart area must be named uxChartArea.
            if (!queryChart.IsChart)
            {
                uxChart.ChartAreas["uxChartArea"].AxisY.Maximum = queryChart.MaxGaugeValue;
            }

            SetAspNetChartTitle(queryChart);

            DataPoint dataPoint;

            foreach (DataRow dataRow in tempTable.Rows)
            {
                dataPoint = new DataPoint();
                // COUNT is parsed from its string form, so it must be numeric.
                dataPoint.AxisLabel = dataRow["COUNT_DISPLAY"].ToString();
                dataPoint.YValues = new double[] { double.Parse(dataRow["COUNT"].ToString()) };

                dataPoint.ToolTip = string.Format("{0}, {1}", dataPoint.AxisLabel, dataPoint.YValues.GetValue(0));

                // The charting library replaces #INDEX with each point's zero-based index, which
                // indexes aspNetChartClickThruValues on the client.
                dataPoint.MapAreaAttributes = "onclick=\"javascript:onAspNetChartClick(#INDEX);\"";
                uxChart.Series["Series"].Points.Add(dataPoint);
            }

            // Output the click-thru values
            if (uxChart.Series["Series"].Points.Count > 0)
            {
                // Builds a JavaScript array of the point labels in point order, each one encoded
                // for JavaScript. For labels Open and Closed, TrimEnd drops the last comma, giving
                // new Array("Open","Closed").
                StringBuilder clickThruValues = new StringBuilder();

                foreach (DataPoint clickThruPoint in uxChart.Series["Series"].Points)
                {
                    clickThruValues.AppendFormat("\"{0}\",", HttpUtility.JavaScriptStringEncode(clickThruPoint.AxisLabel));
                }

                string aspNetChartClickThruValuesScript =
                    string.Format("var aspNetChartClickThruValues = new Array({0});",
                                  clickThruValues.ToString().TrimEnd(','));
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "aspNetChartClickThruValues",
                                                        aspNetChartClickThruValuesScript, true);
            }
        }

        private void SetAspNetChartTitle(QueryChart queryChart)
        {
            // Clearing first keeps a single title after postbacks. The same text is also used as
            // the tooltip.
            uxChart.Titles.Clear();
            uxChart.Titles.Add(queryChart.Title);
            uxChart.Titles[0].Text = queryChart.Title;
            uxChart.Titles[0].Font = new Font("Tahoma", 8, FontStyle.Bold);
            uxChart.Titles[0].ForeColor = Color.MidnightBlue;
            uxChart.Titles[0].BorderColor = Color.Transparent;
            uxChart.Titles[0].BackColor = Color.Transparent;
            uxChart.Titles[0].Alignment = System.Drawing.ContentAlignment.TopCenter;
            uxChart.Titles[0].ToolTip = queryChart.Title;
        }

        protected void uxHiddenField_ChartColumn_ValueChanged(object sender, EventArgs e)
        {
        }

        private void GetColorByteString(string colorString, ref string startString, ref string endString)
        {
            // Produces "R:G:B" strings such as "255:0:0" for #FF0000. The end color is that color
            // darkened by ControlPaint.Dark with a factor of 0.18.
            Color hexColor = ParseColor(colorString, Color.Crimson);
            startString = string.Format("{0}:{1}:{2}", hexColor.R, hexColor.G, hexColor.B);

            hexColor = ControlPaint.Dark(hexColor, 0.18f);
            endString = string.Format("{0}:{1}:{2}", hexColor.R, hexColor.G, hexColor.B);
        }

        private Color ParseColor(string color, Color defaultColor)
        {
            // Empty strings, and any length other than 6 or 7, return White rather than
            // defaultColor; "12345" gives White.
            if (color == string.Empty || color.Length < 6 || color.Length > 7)
            {
                return Color.White;
            }

            // #{R}{G}{B}
            if (color.Length == 7 && color.StartsWith("#"))
            {
                // Seven characters starting with '#' go straight to ColorTranslator.FromHtml.
                return System.Drawing.ColorTranslator.FromHtml(color);
            }

            // {R}{G}{B}
            if (color.Length == 6 && !color.StartsWith("#"))
            {
                // Six characters without '#' gain one first, so "00FF00" becomes "#00FF00".
                color = '#' + color;
                return System.Drawing.ColorTranslator.FromHtml(color);
            }

            // Reached only for a 7-character string without '#' or a 6-character string starting
            // with '#', such as "#12345".
            return defaultColor;
        }
    }
}
