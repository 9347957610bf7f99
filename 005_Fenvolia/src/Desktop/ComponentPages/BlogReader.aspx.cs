/*
 * Shows the newest posts of one community RSS feed, picked by an item Guid, in a paged grid, and
 * can swap the grid for a configuration panel. On the first load the page copies the portal id and
 * item Guid from the query string into hidden fields. It then builds the static CommunityFeeds
 * catalogue, using the evaluation variant when the license is an evaluation one. The
 * ObjectDataSource calls the static select and count methods with the Guid from the hidden field.
 * Both methods resolve the feed URL through the shared catalogue, download the feed and read its
 * item elements. The Selected handler turns a failed load or an unknown Guid into a message in
 * place of the grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Desktop.UserControls;
using Fenvolia.Rss.Toolkit;
using Fenvolia.Web.Community;

namespace Fenvolia.Desktop.ComponentPages
{
    public class BlogReader : LicensedPageBase
    {
        private const string CommunitySiteUrl = "http://community.example";
        /// <summary>
        /// Static, so one catalogue serves every request in the application domain and is replaced
        /// on each first load. The static GetFeedUrl and the Selected handler read it, so a first
        /// load must have set it before any select runs.
        /// </summary>
        static CommunityFeeds feeds;
        /// <summary>
        /// Set only on a first load, from the IsConfigured query value, and cleared once the
        /// configuration panel has been opened.
        /// </summary>
        private bool showConfiguration = false;

        protected HtmlForm form1;
        protected ScriptManager scriptManager;
        protected UpdatePanel updatePanel;
        protected Panel uxPanelMessage;
        protected Label uxLabel_Error;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxgv_cSupportBlogFeed;
        protected ObjectDataSource uxods_cSupportBlogFeed;
        protected HiddenField uxHiddenField_ItemGuid;
        protected PortalComponentConfiguration uxConfiguration;
        protected Button uxButton_Configuration;
        protected HtmlInputHidden uxHidden_PortalId;
        protected Button uxbtn_Refresh;

        /// <summary>
        /// Holds a value only during a first load; postbacks read the Guid back from
        /// uxHiddenField_ItemGuid instead.
        /// </summary>
        Guid itemGuid = Guid.Empty;

        protected void Page_Load( object sender, EventArgs e )
        {
            // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces; any
            // other non-empty value throws FormatException.
            if ( !this.Page.IsPostBack && !string.IsNullOrEmpty( HttpUtility.UrlDecode( Request.QueryString["IsConfigured"] ) ) )
            {
                showConfiguration = bool.Parse( HttpUtility.UrlDecode( Request.QueryString["IsConfigured"] ) );
            }

            if (!IsPostBack)
            {

                // Both values go into hidden fields so that they survive postbacks. new Guid
                // throws if the Guid query value is missing or malformed.
                uxHidden_PortalId.Value = Request.QueryString["PortalId"];
                itemGuid = new Guid( Request.QueryString["Guid"] );
                uxHiddenField_ItemGuid.Value = itemGuid.ToString();

                //Check whether the User has an evaluation License
                if ( !IsEvalLicense() )
                {
                    feeds = new CommunityFeeds();
                }
                else
                {
                    feeds = new CommunityFeeds( true );
                }
            }

            // The click handler toggles the panel, so calling it here opens the configuration only
            // if the panel is hidden at this point.
            if ( showConfiguration )
            {
                uxButton_Configuration_Click( new object(), new EventArgs() );
                showConfiguration = false;
            }

            //This determines our page size.  Row Heights determine set rows (like iFrame) from pixels (like XSLT).
            uxgv_cSupportBlogFeed.PageSize = int.Parse( Request.QueryString["Height"] ) == 2 ? 10 : 4;
        }

        /// <summary>
        /// Build dropDownList Width Values
        /// </summary>
        /// <param name="dropDownList">The Menu this List will be applied to.</param>
        /// <param name="selectedValue">Value we want selected.</param>
        private void BuildWidthList( DropDownList dropDownList, string selectedValue )
        {
            // Each item shows a percentage label but carries a different number formatted with N2
            // under the current culture, for example 31.6 becomes "31.60" in en-US.
            decimal thirtyPercent = new decimal( 31.6 );
            decimal fiftyPercent = new decimal( 48 );
            decimal seventyPercent = new decimal( 64.5 );
            decimal hundredPercent = new decimal( 97.2 );
            dropDownList.Items.Clear();
            dropDownList.Items.Add( new ListItem( "30%", string.Format( "{0:N2}", thirtyPercent ) ) );
            dropDownList.Items.Add( new ListItem( "50%", string.Format( "{0:N2}", fiftyPercent ) ) );
            dropDownList.Items.Add( new ListItem( "70%", string.Format( "{0:N2}", seventyPercent ) ) );
            dropDownList.Items.Add( new ListItem( "100%", string.Format( "{0:N2}", hundredPercent ) ) );
            // A value is selected only on an exact text match with one of the formatted strings,
            // so "48.00" selects the 50% item but "48" selects nothing.
            if ( selectedValue != null && dropDownList.Items.FindByValue( selectedValue ) != null )
            {
                dropDownList.Items.FindByValue( selectedValue ).Selected = true;
            }
        }

        /// <summary>
        /// Opening the panel hides the grid, passes it the portal id parsed from the hidden field
        /// and calls ToggleConfiguration. Closing it only swaps the visibility back and makes no
        /// call on the panel.
        /// </summary>
        protected void uxButton_Configuration_Click( object sender, EventArgs e )
        {
            if ( !uxConfiguration.Visible )
            {
                uxConfiguration.Visible = true;
                uxgv_cSupportBlogFeed.Visible = false;
                uxConfiguration.PortalId = int.Parse( uxHidden_PortalId.Value );
                uxConfiguration.ToggleConfiguration();
            }
            else
            {
                uxConfiguration.Visible = false;
                uxgv_cSupportBlogFeed.Visible = true;
            }
        }

        protected void DataList3_ItemDataBound( object sender, DataListItemEventArgs e )
        {
        }

        /// <summary>
        /// The Guid is read from the hidden field on every select, so postbacks fetch the same
        /// feed. An existing key is overwritten rather than added, which avoids a duplicate-key
        /// error from Add.
        /// </summary>
        protected void uxods_cSupportBlogFeed_Selecting( object sender, ObjectDataSourceSelectingEventArgs e )
        {
            if ( !e.InputParameters.Contains( "ItemGuid" ) )
                e.InputParameters.Add("ItemGuid", new Guid(uxHiddenField_ItemGuid.Value));
            else
                e.InputParameters["ItemGuid"] = new Guid( uxHiddenField_ItemGuid.Value );
        }

        #region ObjectDataSource Methods

        /// <summary>
        /// Populates cSupport Blog Posts
        /// </summary>
        /// <param name="maximumRows"></param>
        /// <param name="StartRowIndex"></param>
        /// <returns></returns>
        [System.ComponentModel.DataObjectMethod( System.ComponentModel.DataObjectMethodType.Select, false )]
        public static PagedDataSource uxods_cSupportBlogFeed_SelectMethod( int maximumRows, int startRowIndex, Guid ItemGuid )
        {
            // Every call downloads and parses the whole feed and sorts all of its items; paging is
            // applied only afterwards, through the PagedDataSource.
            PagedDataSource pagedDataSource = new PagedDataSource();

            List<RssFeedItem> items = new List<RssFeedItem>();

            XmlDataDocument testDoc = new XmlDataDocument();
            LoadFeed( testDoc, ItemGuid );
            // Matches every element named item at any depth of the document, in document order.
            XmlNodeList nodelist = testDoc.GetElementsByTagName("item");

            foreach ( XmlNode node in nodelist )
            {
                items.Add( new RssFeedItem( node ) );
            }

            // Sorted newest first, so page 0 holds the latest posts whatever order the feed uses.
            Utilities<RssFeedItem>.Sort( "PublicationDate DESC", items );

            pagedDataSource.DataSource = items;
            pagedDataSource.AllowPaging = true;
            // The row offset becomes a page index, for example startRowIndex 20 with maximumRows
            // 10 gives page 2, the third page; a maximumRows of 0 throws DivideByZeroException.
            pagedDataSource.CurrentPageIndex = startRowIndex / maximumRows;
            pagedDataSource.PageSize = maximumRows;

            return pagedDataSource;
        }

        /// <summary>
        /// Allow us to keep the default paging in effect. This is used in conjunction with SelectMethod.
        /// Also, see the ObjectDataSource and update the TypeName to match this class.
        /// </summary>
        /// <returns>PagedDataSource.Count</returns>
        public static int uxods_cSupportBlogFeed_SelectCount( Guid ItemGuid )
        {
            XmlDataDocument testDoc = new XmlDataDocument();
            // A feed that cannot be read counts no rows: the select's own failure shows the error,
            // and Mono's ObjectDataSource takes no count from a failed count call.
            try
            {
                LoadFeed( testDoc, ItemGuid );
            }
            catch ( Exception )
            {
                return 0;
            }
            // Counts the same item elements the select method wraps, before any paging, so the
            // grid can work out the number of pages, for example 23 items at 4 per page make 6
            // pages.
            XmlNodeList nodelist = testDoc.GetElementsByTagName( "item" );
            return nodelist.Count;
        }

        protected void uxods_cSupportBlogFeed_Selected( object sender, ObjectDataSourceStatusEventArgs e )
        {
            // Marking the exception handled keeps it from reaching the page; the grid is hidden
            // and the connection message is shown in its place.
            if ( e.Exception != null )
            {
                e.ExceptionHandled = true;
                uxgv_cSupportBlogFeed.Visible = false;
                uxPanelMessage.Visible = true;
                uxLabel_Error.Text = "The connection to the c.Support Community Site cannot be established.";
            }
            else
            {
                uxgv_cSupportBlogFeed.Visible = true;
                uxPanelMessage.Visible = false;
                // The Guid is looked up again in the static catalogue, and a null result replaces
                // the grid with the missing-feed message.
                CommunityItem ci = feeds.GetItemByGuid( new Guid( uxHiddenField_ItemGuid.Value ) );

                if ( ci == null )
                {
                    uxLabel_Error.Text = "The configured feed no longer exists, select a new one.";
                    uxgv_cSupportBlogFeed.Visible = false;
                    uxPanelMessage.Visible = true;
                }
            }
        }

        /// <summary>
        /// An unknown Guid gives an empty string rather than null, and LoadFeed passes that string
        /// on to XmlReader.Create.
        /// </summary>
        private static string GetFeedUrl( Guid ItemGuid )
        {
            string url = string.Empty;
            CommunityItem ci = feeds.GetItemByGuid( ItemGuid );
            if ( ci != null )
            {
                url = ci.RssUrl;
            }

            return url;
        }

        private static void LoadFeed( XmlDocument document, Guid ItemGuid )
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // Ignore skips a DOCTYPE declaration; with the default Prohibit setting, a feed that
            // declares one would throw.
            settings.DtdProcessing = DtdProcessing.Ignore;
            // The using block disposes the reader and its download stream even when Load throws;
            // the exception itself still reaches the caller.
            using ( XmlReader reader = XmlReader.Create( GetFeedUrl( ItemGuid ), settings ) )
            {
                document.Load( reader );
            }
        }
        #endregion

        #region GridView Events
        /// <summary>
        /// Event Sets Panel Messages and turns Grid visibility on or off.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxgv_cSupportBlogFeed_DataBound( object sender, EventArgs e )
        {
            GridView grid = sender as GridView;

            // A bind that yields no rows hides the grid, and any later bind with rows shows it
            // again.
            if ( grid.Rows.Count == 0 )
                grid.Visible = false;
            else
                grid.Visible = true;
        }
        #endregion

        /// <summary>
        /// Method return whether user has eval license.
        /// </summary>
        /// <returns></returns>
        private bool IsEvalLicense()
        {
            // Read only on first loads, where it decides which CommunityFeeds constructor builds
            // the catalogue.
            return SysConfig.License.IsEval;
        }

        protected void uxbtn_Refresh_Click( object sender, EventArgs e )
        {
            // Rebinding makes the ObjectDataSource run the count and select methods again, which
            // downloads the feed afresh.
            uxgv_cSupportBlogFeed.DataBind();
        }
    }
}
