/*
 * Lists the current representative's favorite queries that they still have permission on, each as
 * a link to the full-screen query viewer. Every load, postbacks included, rebinds the grid from
 * Select. When FullScreen is present, the page title is set to the name of the portal component
 * given by PortalId. CompactViewDef carries the name and link pair for each row.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using System.Collections.Generic;

namespace Fenvolia.Desktop.ComponentPages
{
    public class FavoriteViews : LicensedPageBase
    {
        protected HtmlForm form1;
        protected System.Web.UI.WebControls.Image uxImage_Configuration;
        protected ScriptManager scriptManager;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_FavoriteViews;
        protected HtmlInputHidden uxHidden_PortalId;
        protected Button uxbtn_Refresh;

        protected void Page_Load( object sender, EventArgs e )
        {
            uxHidden_PortalId.Value = Request.QueryString["PortalId"];
            // Any non-empty FullScreen value counts, not only "true"; int.Parse throws if PortalId
            // is missing or non-numeric.
            if ( !string.IsNullOrEmpty( Request.QueryString["FullScreen"] ) )
            {
                PortalComponentLoadSpan portalComponentSpan = new PortalComponentLoadSpan( false );
                // Name is the one part switched on in the span, matching the single value read
                // below.
                portalComponentSpan.Name.Load = true;
                this.Page.Title = PortalComponentService.Get( int.Parse( uxHidden_PortalId.Value ), portalComponentSpan ).Name;
            }
            uxGridView_FavoriteViews.DataSource = Select();
            uxGridView_FavoriteViews.DataBind();
        }

        public List<CompactViewDef> Select()
        {
            List<CompactViewDef> viewList = new List<CompactViewDef>( );
            QueryLoadSpan loadSpan = new QueryLoadSpan( false );
            loadSpan.Module.Load = true;
            loadSpan.DisplayName.Load = true;
            foreach ( Query temp in QueryCollectionService.Get( loadSpan, CurrentRepProxyService.SupportRepresentative ) )
            {
                // A query is listed only if it is both among the representative's favorites and
                // permitted to them; the order follows the collection returned by
                // QueryCollectionService.
                if ( CurrentRepProxyService.SupportRepresentative.FavoriteQueries.Contains( temp )
                     && QueryService.HasPermission(temp, CurrentRepProxyService.SupportRepresentative) )
                {
                    // The link is relative to the page's folder, for example Identifier 42 gives
                    // "../ComponentPages/QueryViewer.aspx?FullScreen=true&QueryId=42".
                    viewList.Add( new CompactViewDef( temp.DisplayName, 
                        string.Format( "../ComponentPages/QueryViewer.aspx?FullScreen=true&QueryId={0}", temp.Identifier ) ) );
                }
            }
            return viewList;
        }
    }
    /// <summary>
    /// Name and link pair exposed as properties, so a grid can bind a column to each.
    /// </summary>
    public class CompactViewDef
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _viewLink;
        public string ViewLink
        {
            get { return _viewLink; }
            set { _viewLink = value; }
        }
        public CompactViewDef( string name, string viewLink )
        {
            Name = name;
            ViewLink = viewLink;
        }
    }

}
