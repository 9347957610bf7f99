/*
 * Fills a read-only details dialog for one support representative named by the RepID query value.
 * Page_Load first shows either the active or the disabled email and pager labels, depending on
 * whether an IsNewIncident value is present. It then reads a multi-table DataSet from
 * RepProxyService and copies contact fields, the two notification contacts, groups and, when
 * categories are enabled, skills into the page's controls. The support center and its time zone
 * come from a separate service call, with a default when the rep has none.
 */
namespace Fenvolia.cSupport.Web.UI.IncidentPages.dialogs
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Data.Proxy;
    using Services;

    public partial class ViewRepDetails : LicensedPageBase
    {
        protected ScriptManager uxScriptManager;
        /// <summary>
        /// Names the table positions in the DataSet from GetLimitedRepDetails; the indexes used in
        /// Page_Load follow this order.
        /// </summary>
        private struct TableNames
        {
            public const int REP_DETAILS = 0;
            public const int REP_IST_MANAGER = 1;
            public const int REP_SECOND_MANAGER = 2;
            public const int GROUP_INFORMATION = 3;
            public const int REP_SKILLS = 4;
        }
        protected Label   lblRepName;

        protected Label   lblEmail;
        protected Label   lblDisabledEmail;
        protected Literal ltlEmail;

        protected Label   lblPager;
        protected Label   lblDisabledPager;
        protected Literal ltlPager;

        protected Label   lblPhone;
        protected Literal ltlPhone;

        protected Label   lblCellular;
        protected Literal ltlCellular;

        protected Label   lblFax;
        protected Literal ltlFax;

        protected Label   lblLocation;
        protected Literal ltlLocation;

        protected Label   lblFirstRepToNotify;
        protected Literal ltlFirstRepToNotify;

        protected Label   lblSecRepToNotify;
        protected Literal ltlSecRepToNotify;

        protected Label   lblGroups;
        protected ListBox lbGroups;

        protected HtmlTableRow trSkillsLabel;
        protected Label        lblSkills;

        protected HtmlTableRow trSkills;
        protected ListBox      lbSkills;

        protected Label        lblSupportCenter;
        protected Literal      ltlSupportCenter;

        protected Label        lblSupportCenterTimeZone;
        protected Literal      ltlSupportCenterTimeZone;

        protected HtmlInputButton btnOk;

        /// <summary>
        /// Hidden copies of the raw email and pager values, set alongside the HTML-encoded
        /// literals.
        /// </summary>
        protected HtmlInputHidden txtRepEmailAddress;
        protected HtmlInputHidden txtRepPagerAddress;

        protected void Page_Load(object sender, EventArgs e)
        {
            // RepID must be present and numeric; int.Parse throws otherwise and the page fails.
            int RepID = int.Parse(this.Request.QueryString["RepID"]);
            bool isNewIncident = false;
            // Only presence matters: any value, even an empty one, marks the dialog as opened from
            // a new incident.
            if (Request.QueryString["IsNewIncident"] != null)
            {
                isNewIncident = true;
            }

            if (isNewIncident)
            {
                // For a new incident the disabled email and pager labels are shown in place of the
                // normal ones.
                lblDisabledEmail.Visible = true;
                lblDisabledPager.Visible = true;

                lblEmail.Visible = false;
                lblPager.Visible = false;
            }
            else
            {
                lblDisabledEmail.Visible = false;
                lblDisabledPager.Visible = false;

                lblEmail.Visible = true;
                lblPager.Visible = true;
            }

            using (RepProxyService proxy = new RepProxyService())
            {
                DataSet repInfo = proxy.GetLimitedRepDetails(RepID);

                // With no rows the method returns before filling anything, leaving every control
                // as declared.
                if (!DataProxyService.DataSetContainsRows(repInfo))
                    return;

                // Each name part has its leading spaces trimmed before joining, so " Ann" and
                // "Lee" give "Ann Lee"; trailing spaces are kept.
                lblRepName.Text = this.Server.HtmlEncode(repInfo.Tables[0].Rows[0]["FNAME"].ToString().TrimStart() + ' ' + repInfo.Tables[0].Rows[0]["LNAME"].ToString().TrimStart());
                this.ltlLocation.Text = this.Server.HtmlEncode(repInfo.Tables[0].Rows[0]["FNAME"].ToString().TrimStart() + ' ' + repInfo.Tables[0].Rows[0]["LNAME"].ToString().TrimStart());

                string email = repInfo.Tables[0].Rows[0]["EMAIL"].ToString();
                string pager = repInfo.Tables[0].Rows[0]["PAGER"].ToString();
                this.ltlEmail.Text = this.Server.HtmlEncode(email);
                this.ltlPager.Text = this.Server.HtmlEncode(pager);

                this.txtRepEmailAddress.Value = email;
                // Comparing the encoded text serves as an emptiness check because encoding leaves
                // an empty string empty; with no pager the hidden pager value stays unset and the
                // label becomes "Pager:".
                if (this.ltlPager.Text != string.Empty)
                {
                    this.txtRepPagerAddress.Value = pager;
                }
                else
                {
                    this.lblPager.Text = "Pager:";
                }

                this.ltlPhone.Text = this.Server.HtmlEncode(repInfo.Tables[0].Rows[0]["PHONE"].ToString());
                this.ltlCellular.Text = this.Server.HtmlEncode(repInfo.Tables[0].Rows[0]["CELLULAR"].ToString());
                this.ltlFax.Text = this.Server.HtmlEncode(repInfo.Tables[0].Rows[0]["FAX"].ToString());
                this.ltlLocation.Text = this.Server.HtmlEncode(repInfo.Tables[0].Rows[0]["LOCATION_NAME"].ToString());

                // Tables 1 and 2 may be empty; the matching literal then keeps its declared text.
                if (repInfo.Tables[1].Rows.Count > 0)
                {
                    this.ltlFirstRepToNotify.Text = this.Server.HtmlEncode(repInfo.Tables[1].Rows[0]["FNAME"].ToString().TrimStart() + ' ' + repInfo.Tables[1].Rows[0]["LNAME"].ToString().TrimStart());
                }

                if (repInfo.Tables[2].Rows.Count > 0)
                {
                    this.ltlSecRepToNotify.Text = this.Server.HtmlEncode(repInfo.Tables[2].Rows[0]["FNAME"].ToString().TrimStart() + ' ' + repInfo.Tables[2].Rows[0]["LNAME"].ToString().TrimStart());
                }

                // Binds group names as the visible text and group IDs as the item values.
                this.lbGroups.DataSource = repInfo.Tables[3].DefaultView;
                this.lbGroups.DataMember = "GROUP_NAME";
                this.lbGroups.DataTextField = "GROUP_NAME";
                this.lbGroups.DataValueField = "ID";
                this.lbGroups.DataBind();

                // Skills are bound and their rows shown only when categories are enabled;
                // otherwise both rows keep their declared visibility.
                if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                {
                    this.lbSkills.DataSource = repInfo.Tables[4].DefaultView;
                    this.lbSkills.DataTextField = @"CATEGORY_SKILL";
                    this.lbSkills.DataValueField = @"ID_CATEGORY_ID_SKILL";
                    this.lbSkills.DataBind();

                    this.trSkillsLabel.Visible = true;
                    this.trSkills.Visible = true;
                }

                Fenvolia.cSupport.DomainObjects.SupportCenter supportCenter = Fenvolia.cSupport.Services.SupportCentersService.GetForSupportRepresentative(RepID);
                // A rep with no support center is shown as "Default" with the name of
                // WorldTimeZone.LocalTimeZone.
                if (supportCenter == null)
                {
                    this.ltlSupportCenter.Text = "Default";
                    // Only ampersands are escaped in the time zone name, unlike the HtmlEncode
                    // used for the other fields.
                    this.ltlSupportCenterTimeZone.Text = Fenvolia.Globalization.WorldTimeZone.LocalTimeZone.Name.Replace("&", "&amp;");
                }
                else
                {
                    this.ltlSupportCenter.Text = this.Server.HtmlEncode(supportCenter.Name);
                    this.ltlSupportCenterTimeZone.Text = supportCenter.TimeZone.Name.Replace("&", "&amp;");
                }
            }
        }
    }
}
