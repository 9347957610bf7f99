/*
 * Shows a weather forecast for a zip code, using a web service proxy. On each request the zip code
 * and portal id come from the query string. A full-screen request instead loads the component's
 * stored name and first parameter through PortalComponentService and uses that parameter as the
 * zip code. The forecast is fetched on each load, and its entries are bound to a DataList whose
 * item handler fills in the temperature labels and the links. The forecast, the zip-code error
 * panel and the service error panel are shown one at a time.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.WeatherService;

namespace Fenvolia.Desktop.ComponentPages
{
    public partial class Weather : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        public string zipCode = string.Empty;
        public int id_Portal;
        private bool showConfiguration = false;

        #region Page Event
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                zipCode = HttpUtility.UrlDecode(Request.QueryString["Zip"]);
                id_Portal = Int32.Parse(Request.QueryString["PortalId"]);
            }
            catch
            {
                // If PortalId is missing or not a number, everything below is skipped, including
                // the forecast.
                return;
            }

            // The full-screen branch reads the portal id back from this field, so it must be set
            // first.
            uxHidden_PortalId.Value = id_Portal.ToString();

            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = Boolean.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            // Special full screen request.
            if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
            {
                // The load span starts with nothing flagged; only Name and Parameter_1 are then
                // flagged, and they are the only values used.
                PortalComponentLoadSpan pcLoadSpan = new PortalComponentLoadSpan(false);
                pcLoadSpan.Name.Load = true;
                pcLoadSpan.Parameter_1.Load = true;

                PortalComponent pcLoad = PortalComponentService.Get(Int32.Parse(uxHidden_PortalId.Value), pcLoadSpan);
                Page.Title = pcLoad.Name;
                // In full-screen mode the stored parameter replaces the query-string zip code, and
                // the item links use it too.
                zipCode = pcLoad.Parameter_1;
            }

            // Exclude unnecessary postbacks caused by viewing extended forecasts.
            if (Request.Form.Get(postEventSourceID) == null || !Request.Form.Get(postEventSourceID).Contains("uxbtn_OkWeather"))
            {
                // Skipped when the form field named by postEventSourceID contains
                // "uxbtn_OkWeather"; any other request, including other postbacks, calls the
                // service again.
                GetWeather();
            }

            // Display configuration page if applicable
            if (showConfiguration)
            {
                uxButton_Configuration_Click(new Object(), new EventArgs());
                showConfiguration = false;
            }
        }

        /// <summary>
        /// Calls the service for zipCode and switches to one of the three panels depending on the
        /// result.
        /// </summary>
        private void GetWeather()
        {
            //Create a proxy to the webservice and get a forecast.
            WeatherForecast weather = new WeatherForecast();
            try
            {
                WeatherForecasts forecast = weather.GetWeatherByZipCode(zipCode);
                List<WeatherData> wdList = new List<WeatherData>();

                // A reply with no Details is treated as an unknown zip code rather than as a
                // service failure.
                if (forecast.Details == null)
                {
                    uxPanel_ServiceError.Visible = false;
                    uxdl_Forecast.Visible = false;
                    uxPanel_ZipCodeError.Visible = true;
                }
                else
                {
                    foreach (var wd in forecast.Details)
                    {
                        // Entries without a WeatherImage are dropped before binding.
                        if (wd.WeatherImage != null)
                        {
                            wdList.Add(wd);
                        }
                    }
                    uxdl_Forecast.DataSource = wdList;
                    uxdl_Forecast.DataBind();

                    uxdl_Forecast.Visible = true;
                    uxPanel_ServiceError.Visible = false;
                    uxPanel_ZipCodeError.Visible = false;
                }
            }
            catch
            {
                // Any exception, from the service call or from binding, shows the service error
                // panel.
                uxPanel_ServiceError.Visible = true;
                uxdl_Forecast.Visible = false;
                uxPanel_ZipCodeError.Visible = false;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Toggles between the forecast panel and the configuration control, and gives the control
        /// the portal id from the hidden field when it opens.
        /// </summary>
        protected void uxButton_Configuration_Click(object sender, EventArgs e)
        {
            if (!uxConfiguration.Visible)
            {
                uxConfiguration.Visible = true;
                uxPanel_Content.Visible = false;
                uxConfiguration.PortalId = Int32.Parse(uxHidden_PortalId.Value);
                uxConfiguration.ToggleConfiguration();
            }
            else
            {
                uxConfiguration.Visible = false;
                uxPanel_Content.Visible = true;
            }
        }

        protected void uxdl_Forecast_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            Label bla = e.Item.FindControl("HighLabel") as Label;
            // The item template must contain HighLabel, LowLabel and both anchors, and each
            // DataItem must be a WeatherData. For example, a MaxTemperatureF of 72 gives "High:
            // 72° f".
            bla.Text = string.Format("High: {0}° f", ((WeatherData)e.Item.DataItem).MaxTemperatureF);

            bla = e.Item.FindControl("LowLabel") as Label;
            bla.Text = string.Format("Low: {0}° f", ((WeatherData)e.Item.DataItem).MinTemperatureF);

            HtmlAnchor ha = e.Item.FindControl("uxa_Yahoo") as HtmlAnchor;
            // Both outside forecast links are built from zipCode, so every item gets the same two
            // links.
            ha.HRef = string.Format("http://weather.yahoo.com/forecast/{0}_f.html", zipCode);

            ha = e.Item.FindControl("uxa_WeatherCom") as HtmlAnchor;
            ha.HRef = string.Format("http://www.weather.com/weather/local/{0}", zipCode);
        }
        #endregion
    }
}
