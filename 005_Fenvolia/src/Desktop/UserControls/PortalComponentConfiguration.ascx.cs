namespace Fenvolia.Desktop.UserControls
{
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine;

    /// <summary>
    /// The settings panel of a desktop component, shown in the component's own page (in the
    /// dock's frame) in place of its content: the title, the size, the refresh interval and the
    /// component's parameter (an address, a feed, a postal code, a report, a view or a chart). Saving
    /// writes the component and calls fireConfigurationChanged_{PortalId} in the desktop page,
    /// which TableDesktopContainer registers, so the dock takes the new settings.
    /// </summary>
    public partial class PortalComponentConfiguration : System.Web.UI.UserControl
    {
        private const string PortalIdKey = "PortalId";

        /// <summary>
        /// The identifier of the component being configured; kept in view state.
        /// </summary>
        public int PortalId
        {
            get { return ViewState[PortalIdKey] == null ? 0 : (int)ViewState[PortalIdKey]; }
            set { ViewState[PortalIdKey] = value; }
        }

        /// <summary>
        /// Loads the component's settings into the panel, showing the parameter fields that its
        /// kind uses.
        /// </summary>
        public void ToggleConfiguration()
        {
            PortalComponent component = PortalComponentService.Get(PortalId, new PortalComponentLoadSpan(true));

            uxTextBox_Title.Text = component.Name;
            SelectValue(uxDropDownList_Width, component.Width.ToString("0", CultureInfo.InvariantCulture));
            SelectValue(uxDropDownList_Height, component.Height.ToString(CultureInfo.InvariantCulture));
            uxTextBox_RefreshInterval.Text = component.RefreshInterval.ToString(CultureInfo.InvariantCulture);

            bool usesView = component.Type == PortalComponentType.QueryViewer;
            bool usesChart = component.Type == PortalComponentType.QueryChartViewer;
            bool usesParameter = component.Type == PortalComponentType.URLViewer || component.Type == PortalComponentType.RSSViewer
                || component.Type == PortalComponentType.Weather || component.Type == PortalComponentType.ReportViewer;

            uxPanel_Parameter.Visible = usesParameter;
            uxTextBox_Parameter1.Text = component.Parameter_1;
            uxPanel_Query.Visible = usesView;
            if (usesView)
            {
                uxQueryPicker.PortalId = PortalId;
                uxQueryPicker.QueryPickerType = QueryPicker.PickerType.ComponentPicker;
                ResetQueryPicker();
                uxQueryPicker.SetSelectedQuery(component.Parameter_1);
            }
            uxPanel_Chart.Visible = usesChart;
            if (usesChart)
            {
                uxChartPicker.PortalId = PortalId;
                uxChartPicker.ChartPickerType = ChartPicker.PickerType.ComponentPicker;
                uxChartPicker.SelectedChart = component.Parameter_1;
                uxChartPicker.SetSelectedQueryChart();
            }
        }

        /// <summary>
        /// Builds the view picker again, so that views added or removed meanwhile are listed.
        /// </summary>
        public void ResetQueryPicker()
        {
            uxQueryPicker.RenderStart();
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            PortalComponent component = PortalComponentService.Get(PortalId, new PortalComponentLoadSpan(true));

            component.Name = uxTextBox_Title.Text.Trim();
            component.Width = decimal.Parse(uxDropDownList_Width.SelectedValue, CultureInfo.InvariantCulture);
            component.Height = int.Parse(uxDropDownList_Height.SelectedValue, CultureInfo.InvariantCulture);

            int refreshInterval;
            if (int.TryParse(uxTextBox_RefreshInterval.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out refreshInterval) && refreshInterval > 0)
            {
                component.RefreshInterval = refreshInterval;
            }

            if (uxPanel_Parameter.Visible)
            {
                component.Parameter_1 = uxTextBox_Parameter1.Text.Trim();
            }
            else if (uxPanel_Query.Visible && !string.IsNullOrEmpty(uxQueryPicker.SelectedQuery))
            {
                component.Parameter_1 = uxQueryPicker.SelectedQuery;
            }
            else if (uxPanel_Chart.Visible && uxChartPicker.SelectedChart != "0")
            {
                component.Parameter_1 = uxChartPicker.SelectedChart;
            }

            PortalComponentService.Save(component);
            // The desktop page builds its docks from the rep's cached dashboards: they are read
            // again, so the dock shows the new settings.
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            this.Visible = false;
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "configurationChanged",
                string.Format("if (window.parent && window.parent.fireConfigurationChanged_{0}) {{ window.parent.fireConfigurationChanged_{0}(); }}", PortalId),
                true);
        }

        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Back to the component's content, which the page hid when it opened the panel.
            this.Visible = false;
            Control content = this.NamingContainer.FindControl("uxPanel_Content");
            if (content != null)
            {
                content.Visible = true;
            }
        }

        private static void SelectValue(ListControl list, string value)
        {
            ListItem item = list.Items.FindByValue(value);
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }
    }
}
