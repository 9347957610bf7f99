/*
 * Searches knowledge entries for the current rep and lists matches in a grid, with a button that
 * swaps the search panel for configuration. The Selecting handler passes the search box text, the
 * rep id and the page's server utility to the static Select. Select returns an empty collection
 * for a blank or prompt term, strips HTML from each problem text and sorts by average rating when
 * feedback is on. DataBound hides an empty grid, links each entry number to a client-side open
 * call and shortens long problems. When feedback is off, DataBound and RowDataBound each remove
 * the last cell so the rows and header stay aligned.
 */
namespace Fenvolia.Desktop.ComponentPages
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using Fenvolia.cSupport.Data;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;
    using Fenvolia.cSupport.Services;
    using Fenvolia.Desktop.UserControls;
    using Fenvolia.cSupport.Web;
    using Fenvolia.cSupport.Web.UI;
    using Fenvolia.Web;	
    using Proxy = Fenvolia.cSupport.Data.Proxy;

    public partial class KnowledgeSearch : LicensedPageBase
    {
        public int id_Portal;
        /// <summary>
        /// Set from the IsConfigured query value on the first request only, and cleared once the
        /// configuration panel has been opened.
        /// </summary>
        bool showConfiguration;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.uxHidden_PortalId.Value = Request.QueryString["PortalId"];

            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = bool.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            // There is no else branch, so outside full screen the page size stays as the markup
            // sets it.
            if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
            {
                this.uxggv_Knowledge.PageSize = 20;

                PortalComponentLoadSpan span = new PortalComponentLoadSpan(false);
                span.Name.Load = true;

                Page.Title = PortalComponentService.Get(int.Parse(this.uxHidden_PortalId.Value), span).Name;
            }

            if (this.showConfiguration)
            {
                this.uxButton_Configuration_Click(new object(), new EventArgs());

                this.showConfiguration = false;
            }
        }

        protected void uxButton_Configuration_Click(object sender, EventArgs e)
        {
            if (!this.uxConfiguration.Visible)
            {
                this.uxConfiguration.Visible = true;
                this.uxPanel_Search.Visible = false;
                this.uxConfiguration.PortalId = int.Parse(this.uxHidden_PortalId.Value);
                this.uxConfiguration.ToggleConfiguration();
            }
            else
            {
                this.uxConfiguration.Visible = false;
                this.uxPanel_Search.Visible = true;
                // The grid is rebound only if it is visible, because DataBound hides it when a
                // search returns nothing.
                if (uxggv_Knowledge.Visible)
                {
                    uxggv_Knowledge.DataBind();
                }
            }
        }

        protected void uxggv_Knowledge_DataBound(object sender, EventArgs e)
        {
            if ((sender as GridView).Rows.Count == 0)
            {
                (sender as GridView).Visible = false;
                // The label shows only after a postback with a search term, so an empty grid on
                // first load shows neither the grid nor the message.
                if (this.Page.IsPostBack && !string.IsNullOrEmpty(uxtb_SearchTerm.Text))
                {
                    uxlbl_NoResults.Visible = true;
                }
            }
            else
            {
                (sender as GridView).Visible = true;
                uxlbl_NoResults.Visible = false;
            }

            foreach (GridViewRow row in (sender as GridView).Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    LinkButton linkButton = row.FindControl("uxlb_Number") as LinkButton;
                    // For example, identifier 42 gives "openKnowledge(42);return false;", which
                    // opens the entry on the client and cancels the postback.
                    linkButton.OnClientClick = string.Format("openKnowledge({0});return false;", (sender as GridView).DataKeys[row.RowIndex]["Identifier"].ToString());
                    Label item = row.FindControl("uxLabel_ProblemItemTemplate") as Label;
                    // A 200-character problem becomes its first 150 characters plus "...", so 153
                    // characters in all.
                    if (item.Text.Length > 150)
                    {
                        item.Text = string.Format("{0}...", item.Text.Substring(0, 150));
                    }
                    item = row.FindControl("uxLabel_CreatedDateItemTemplate") as Label;
                    try
                    {
                        item.Text = DateFormatter.FormatDate(DateTime.Parse(item.Text));
                    }
                    catch { }
                }
                if (!Proxy.Config.SysConfig.Knowledge.UseFeedback)
                {
                    // This assumes the feedback column is last. Removing the same cell from each
                    // row as from the header keeps the columns lined up.
                    row.Controls.RemoveAt(row.Controls.Count - 1);
                }
            }
        }

        protected void uxggv_Knowledge_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                if (!Proxy.Config.SysConfig.Knowledge.UseFeedback)
                {
                    e.Row.Controls.RemoveAt(e.Row.Controls.Count - 1);
                }
            }
        }

        public static KnowledgeEntryCollection Select(string searchTerm, int id_rep, HttpServerUtility serverContext)
        {
            // The literal prompt text counts as no term, so no query runs for it.
            if (searchTerm == string.Empty || searchTerm == "Enter a search term.")
            {
                return new KnowledgeEntryCollection();
            }

            KnowledgeEntryLoadSpan span = new KnowledgeEntryLoadSpan();
            span.Author.DisplayName.Load = true;
            span.Number.Load = true;
            span.CreatedDate.Load = true;
            span.Source.Load = true;
            span.Problem.Load = true;
            span.ApprovalStatus.Load = true;
            span.Feedback.Rating.Load = true;

            // Every rep sees all entries unless approval is enabled and the rep is not a knowledge
            // approver.
            bool CanViewAll = true;

            if (Proxy.Config.SysConfig.Knowledge.UseApproval && !Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
            {
                CanViewAll = false;
            }

            KnowledgeEntryCollection keyntries = KnowledgeEntryCollectionService.GetEntriesForKnowledgeComponent(span, new SupportRepresentative(id_rep), CanViewAll, searchTerm);
            foreach (KnowledgeEntry entry in keyntries)
            {
                // HTML is stripped with the server utility, which is why Select takes an
                // HttpServerUtility argument.
                entry.Problem = HtmlUtility.RemoveHtmlFromText(entry.Problem, serverContext);
            }

            if (Proxy.Config.SysConfig.Knowledge.UseFeedback)
            {
                keyntries.Sort("AverageRating DESC");
            }

            return keyntries;
        }

        protected void uxObjectDataSource_Knowledge_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The search term is always overwritten with the current box text because the
            // parameter may already be present. The rep id and server utility are added only when
            // missing.
            if (!e.InputParameters.Contains("searchTerm"))
            {
                e.InputParameters.Add("searchTerm", uxtb_SearchTerm.Text);
            }
            else
            { 
                e.InputParameters["searchTerm"] = uxtb_SearchTerm.Text; 
            }

            if (!e.InputParameters.Contains("id_rep"))
            {
                e.InputParameters.Add("id_rep", Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            }

            if (!e.InputParameters.Contains("serverContext"))
            {
                e.InputParameters.Add("serverContext", this.Page.Server);
            }

        }

        protected void uxbtn_SearchButton_Click(object sender, EventArgs e)
        {
            uxggv_Knowledge.DataBind();
        }
        protected void uxbtn_Refresh_Click(object sender, EventArgs e)
        {
            // A hidden grid, whether empty or not yet searched, stays hidden on refresh.
            if (this.uxggv_Knowledge.Visible)
            {
                uxggv_Knowledge.DataBind();
            }
        }



    }
}
