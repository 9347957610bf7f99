/*
 * Shows a tabbed page of group grids for support reps, customers, assets and configuration items,
 * and supplies the grids' data and row logic. During init it adds two stylesheet links to the page
 * head. On the first load it hides the asset and configuration item tabs when those features are
 * off, then selects the tab that matches GroupType. The static Load methods fetch each kind of
 * group with its name, description and member lists, and sort by member count in memory when
 * asked. DataBound handlers turn each name link into a client-side call, and the delete handlers
 * remove the selected groups one at a time and rebind their grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Web.Common;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration
{
  public partial class Groups : UserControl
  {
    #region Enums

    /// <summary>
    /// The order matches the tab and page view indexes used in Page_Load: Rep is 0, Customer 1,
    /// Asset 2 and ConfigurationItem 3.
    /// </summary>
    public enum GroupTypes
    {
      Rep,
      Customer,
      Asset,
      ConfigurationItem,
    }

    #endregion

    /// <summary>
    /// Nothing here assigns it, so it stays Rep unless the hosting page sets it. It is a plain
    /// field, so its value is not carried across postbacks, and Page_Load reads it only on the
    /// first request.
    /// </summary>
    private GroupTypes _groupType;

    public GroupTypes GroupType
    {
      get { return _groupType; }
      set { _groupType = value; }
    }

    #region Overrides

    protected override void OnInit(EventArgs e)
    {
      // The stylesheet link below goes into Page.Header, so a head tag without runat=server would
      // leave no control to add it to. Throwing here gives a clear message before anything else
      // runs.
      if (this.Page.Header == null)
        throw new Exception("The head tag of the page must have runat=\"server\"");

      LiteralControl link = new LiteralControl(
            string.Format(
            "{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
            this.ResolveUrl("Groups.ascx.css"),
            Environment.NewLine));

      // Index 0 puts the link before any stylesheets already in the head. If Page_Init is wired to
      // Init, it runs inside base.OnInit after this line and also inserts at index 0, so the tab
      // strip stylesheet ends up ahead of this one.
      this.Page.Header.Controls.AddAt(0, link);

      base.OnInit(e);
    }

    #endregion

    #region Event Handlers

    protected void Page_Init(object sender, EventArgs e)
    {
      // The path is built from the application root. TrimEnd stops a root application path of "/"
      // from giving a double slash: "/" becomes "" while "/app" stays "/app".
      LiteralControl link = new LiteralControl(
            string.Format(
            "{1}<link href=\"{0}/RadControls/FenvoliaOffice2007/TabStrip.FenvoliaOffice2007.css\" type=\"text/css\" rel=\"Stylesheet\" />{1}",
            this.Request.ApplicationPath.TrimEnd('/'),
            Environment.NewLine));

      this.Page.Header.Controls.AddAt(0, link);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
      // The include key makes the script register only once per page, even when the page holds
      // more than one instance of this control.
      if (!Page.ClientScript.IsClientScriptIncludeRegistered("ConfigurationGroupsJavascript"))
      {
        Page.ClientScript.RegisterClientScriptInclude("ConfigurationGroupsJavascript", this.ResolveClientUrl("Groups.ascx.js"));
      }

      // Tab visibility and selection are set only on the first request and are not applied again
      // on postbacks.
      if (!IsPostBack)
      {
        // Index 2 is the asset tab. The tab and its page view are hidden together so that no
        // orphaned content is left selectable.
        if (!SysConfig.Asset.Enabled)
        {
          this.uxRadTabStrip.Tabs[2].Visible = false;
          this.uxPageViewAsset.Visible = false;
        }

        if (!SysConfig.Global.UseCMDB)
        {
          this.uxRadTabStrip.Tabs[3].Visible = false;
          this.uxPageViewConfigurationItem.Visible = false;
        }
        
        // If the requested type's feature is turned off, no index is set here and the current
        // selection is left as it is.
        switch (GroupType)
        {
          case GroupTypes.Rep:
            this.uxRadTabStrip.SelectedIndex = 0;
            this.uxRadMultiPage.SelectedIndex = 0;
            break;

          case GroupTypes.Customer:
            this.uxRadTabStrip.SelectedIndex = 1;
            this.uxRadMultiPage.SelectedIndex = 1;
            break;

          case GroupTypes.Asset:
            if (SysConfig.Asset.Enabled)
            {
              this.uxRadTabStrip.SelectedIndex = 2;
              this.uxRadMultiPage.SelectedIndex = 2;
            }
            break;

          case GroupTypes.ConfigurationItem:
            if (SysConfig.Global.UseCMDB)
            {
              this.uxRadTabStrip.SelectedIndex = 3;
              this.uxRadMultiPage.SelectedIndex = 3;
            }
            break;
        }
      }
    }

    #endregion

    #region Data Sources

    /// <summary>
    /// Starts from GroupLoadSpan(false) and turns on name, description and the rep member list. The
    /// two member-count expressions fetch all rep groups and sort the collection by
    /// SupportRepMemberCount, ascending or DESC. Any other expression, null included, falls to
    /// default and is passed to the service as the query's SortExpression. For example,
    /// "SupportRepMembers.Count DESC" orders groups with 5, 2 and 9 members as 9, 5, 2.
    /// </summary>
    public static GroupCollection LoadRepGroups(string sortExpression)
    {
      GroupCollection myGroupCollection = null;

      GroupLoadSpan myLoadSpan = new GroupLoadSpan(false);
      myLoadSpan.Name.Load = true;
      myLoadSpan.Description.Load = true;
      myLoadSpan.SupportRepMembers.Load = true;

      switch (sortExpression)
      {

        case "SupportRepMembers.Count":
          {
            myGroupCollection = GroupCollectionService.GetSupportRepGroups(myLoadSpan);
            myGroupCollection.Sort("SupportRepMemberCount");
            break;

          }
        case "SupportRepMembers.Count DESC":
          {
            myGroupCollection = GroupCollectionService.GetSupportRepGroups(myLoadSpan);
            myGroupCollection.Sort("SupportRepMemberCount DESC");
            break;
          }
        default:
          {
            EntityQuery query = new EntityQuery();
            query.SortExpression = sortExpression;
            myGroupCollection = GroupCollectionService.GetSupportRepGroups(query, myLoadSpan);
            break;
          }
      }

      return myGroupCollection;
    }

    /// <summary>
    /// Follows the same pattern as LoadRepGroups: the AssetMembers.Count expressions sort in memory
    /// by AssetMemberCount, and every other expression goes to the service query.
    /// </summary>
    public static GroupCollection LoadAssetGroups(string sortExpression)
    {
      GroupCollection myGroupCollection = null;

      GroupLoadSpan myLoadSpan = new GroupLoadSpan(false);
      myLoadSpan.Name.Load = true;
      myLoadSpan.Description.Load = true;
      myLoadSpan.AssetMembers.Load = true;

      switch (sortExpression)
      {

        case "AssetMembers.Count":
          {
            myGroupCollection = GroupCollectionService.GetAssetGroups(myLoadSpan);
            myGroupCollection.Sort("AssetMemberCount");
            break;

          }
        case "AssetMembers.Count DESC":
          {
            myGroupCollection = GroupCollectionService.GetAssetGroups(myLoadSpan);
            myGroupCollection.Sort("AssetMemberCount DESC");
            break;
          }
        default:
          {
            EntityQuery query = new EntityQuery();
            query.SortExpression = sortExpression;
            myGroupCollection = GroupCollectionService.GetAssetGroups(query, myLoadSpan);
            break;
          }
      }

      return myGroupCollection;
    }

    /// <summary>
    /// Loads both the customer and the company member lists so either count can be sorted on. Each
    /// of the four count expressions maps to its matching MemberCount key and is sorted in memory;
    /// the rest go to the query.
    /// </summary>
    public static GroupCollection LoadCustomerGroups(string sortExpression)
    {
      GroupCollection myGroupCollection = null;

      GroupLoadSpan myLoadSpan = new GroupLoadSpan(false);
      myLoadSpan.Name.Load = true;
      myLoadSpan.Description.Load = true;
      myLoadSpan.CustomerMembers.Load = true; ;
      myLoadSpan.CompanyMembers.Load = true;

      switch (sortExpression)
      {

        case "CompanyMembers.Count":
          {
            myGroupCollection = GroupCollectionService.GetCustomerGroups(myLoadSpan);
            myGroupCollection.Sort("CompanyMemberCount");
            break;

          }
        case "CompanyMembers.Count DESC":
          {
            myGroupCollection = GroupCollectionService.GetCustomerGroups(myLoadSpan);
            myGroupCollection.Sort("CompanyMemberCount DESC");
            break;
          }
        case "CustomerMembers.Count":
          {
            myGroupCollection = GroupCollectionService.GetCustomerGroups(myLoadSpan);
            myGroupCollection.Sort("CustomerMemberCount");
            break;

          }
        case "CustomerMembers.Count DESC":
          {
            myGroupCollection = GroupCollectionService.GetCustomerGroups(myLoadSpan);
            myGroupCollection.Sort("CustomerMemberCount DESC");
            break;
          }
        default:
          {
            EntityQuery query = new EntityQuery();
            query.SortExpression = sortExpression;
            myGroupCollection = GroupCollectionService.GetCustomerGroups(query, myLoadSpan);
            break;
          }
      }

      return myGroupCollection;
    }

    /// <summary>
    /// Follows the same pattern for configuration item groups, sorting in memory by
    /// ConfigurationItemMemberCount for the two count expressions.
    /// </summary>
    public static GroupCollection LoadConfigurationItemGroups(string sortExpression)
    {
      GroupCollection myGroupCollection = null;

      GroupLoadSpan myLoadSpan = new GroupLoadSpan(false);
      myLoadSpan.Name.Load = true;
      myLoadSpan.Description.Load = true;
      myLoadSpan.ConfigurationItemMembers.Load = true;

      switch (sortExpression)
      {

        case "ConfigurationItemMembers.Count":
          {
            myGroupCollection = GroupCollectionService.GetConfigurationItemGroups(myLoadSpan);
            myGroupCollection.Sort("ConfigurationItemMemberCount");
            break;

          }
        case "ConfigurationItemMembers.Count DESC":
          {
            myGroupCollection = GroupCollectionService.GetConfigurationItemGroups(myLoadSpan);
            myGroupCollection.Sort("ConfigurationItemMemberCount DESC");
            break;
          }
        default:
          {
            EntityQuery query = new EntityQuery();
            query.SortExpression = sortExpression;
            myGroupCollection = GroupCollectionService.GetConfigurationItemGroups(query, myLoadSpan);
            break;
          }
      }


      return myGroupCollection;
    }

    /// <summary>
    /// For each data row, points the name LinkButton at a client-side openRepGroups call built from
    /// the row's Identifier data key. For example, Identifier 42 gives "openRepGroups(42);return
    /// false;", and the return false keeps the link from posting back. Header and footer rows are
    /// skipped because they have no data key.
    /// </summary>
    protected void uxggv_RepGroups_DataBound(object sender, EventArgs e)
    {
      LinkButton link;

      foreach (GridViewRow row in (sender as GridView).Rows)
      {
        if (row.RowType == DataControlRowType.DataRow)
        {
          link = row.FindControl("uxLabel_NameItemTemplate") as LinkButton;
          link.OnClientClick = string.Format("openRepGroups({0});return false;", (sender as GridView).DataKeys[row.RowIndex]["Identifier"].ToString());
        }
      }
    }

    /// <summary>
    /// Works like the rep handler but writes an openCustomerGroups call.
    /// </summary>
    protected void uxggv_CustomerGroups_DataBound(object sender, EventArgs e)
    {
      LinkButton link;

      foreach (GridViewRow row in (sender as GridView).Rows)
      {
        if (row.RowType == DataControlRowType.DataRow)
        {
          link = row.FindControl("uxLabel_NameItemTemplate") as LinkButton;
          link.OnClientClick = string.Format("openCustomerGroups({0});return false;", (sender as GridView).DataKeys[row.RowIndex]["Identifier"].ToString());
        }
      }
    }
    
    /// <summary>
    /// Works like the rep handler but writes an openAssetGroups call.
    /// </summary>
    protected void uxggv_AssetGroups_DataBound(object sender, EventArgs e)
    {
      LinkButton link;

      foreach (GridViewRow row in (sender as GridView).Rows)
      {
        if (row.RowType == DataControlRowType.DataRow)
        {
          link = row.FindControl("uxLabel_NameItemTemplate") as LinkButton;
          link.OnClientClick = string.Format("openAssetGroups({0});return false;", (sender as GridView).DataKeys[row.RowIndex]["Identifier"].ToString());
        }
      }
    }

    /// <summary>
    /// Works like the rep handler but writes an openConfigurationItemGroups call.
    /// </summary>
    protected void uxggv_ConfigurationItemGroups_DataBound(object sender, EventArgs e)
    {
      LinkButton link;

      foreach (GridViewRow row in (sender as GridView).Rows)
      {
        if (row.RowType == DataControlRowType.DataRow)
        {
          link = row.FindControl("uxLabel_NameItemTemplate") as LinkButton;
          link.OnClientClick = string.Format("openConfigurationItemGroups({0});return false;", (sender as GridView).DataKeys[row.RowIndex]["Identifier"].ToString());
        }
      }
    }

    #endregion

    #region Deletion

    /// <summary>
    /// Deletes each selected asset group in turn. A value that fails to parse, or a delete that
    /// throws, moves on to the next value without rebinding. A value of 0 deletes nothing.
    /// </summary>
    protected void uxButton_DeleteAssetGroup_Click(object sender, EventArgs e)
    {
      int n = 0;
      foreach (string v in this.uxggv_AssetGroups.RowSelector.SelectedValues)
      {
        try
        {
          n = int.Parse(v);
          if (n != 0)
          {
            // In order to force a check inside the delete action of the group type - set the group type property to loaded.
            GroupLoadSpan loadSpan = new GroupLoadSpan(false);
            loadSpan.GroupType.Load = true;

            GroupService.Delete(new Group(n, loadSpan));
          }
        }
        catch
        {
          continue;
        }

        // This rebind is inside the loop, so the grid rebinds after every value that did not
        // throw, including a 0.
        this.uxggv_AssetGroups.DataBind();
      }
    }

    /// <summary>
    /// Works like asset deletion, except for how a FenvoliaException is handled. A
    /// FenvoliaException with any code other than DeleteNotAllowed is caught by the inner block, so
    /// the loop continues and the grid rebinds. Any other exception reaches the outer catch and
    /// skips to the next value.
    /// </summary>
    protected void uxButton_DeleteRepGroup_Click(object sender, EventArgs e)
    {
      int n = 0;
      foreach (string v in this.uxggv_RepGroups.RowSelector.SelectedValues)
      {
        try
        {
          n = int.Parse(v);
          if (n != 0)
          {
            try
            {
              // In order to force a check inside the delete action of the rep group - set the group type property to loaded.
              GroupLoadSpan loadSpan = new GroupLoadSpan(false);
              loadSpan.GroupType.Load = true;

              GroupService.Delete(new Group(n, loadSpan));
            }
            catch (FenvoliaException fenvoliaEx)
            {
              if (fenvoliaEx.ExceptionCode == ExceptionCodes.DeleteNotAllowed)
              {
                // Single quotes become %27 so the message cannot close the JavaScript string
                // literal, and unescape turns them back before the alert. For example, Can't is
                // written as Can%27t in the script and shown as Can't on screen.
                ScriptManager.RegisterClientScriptBlock(
                  this,
                  this.GetType(),
                  "containsPrimaryMembersJS",
                  "<script language=\"JavaScript\">alert(unescape('" + fenvoliaEx.Message.Replace("'", "%27") + "'))</script>",
                  false);

                // Returning ends the whole handler, so later selected groups are not deleted and
                // the grid is not rebound for this value.
                return;
              }
            }
          }
        }
        catch
        {
          continue;
        }

        this.uxggv_RepGroups.DataBind();
      }
    }

    /// <summary>
    /// Same flow as asset deletion, applied to the customer grid's selected values.
    /// </summary>
    protected void uxButton_DeleteCustomerGroup_Click(object sender, EventArgs e)
    {
      int n = 0;
      foreach (string v in this.uxggv_CustomerGroups.RowSelector.SelectedValues)
      {
        try
        {
          n = int.Parse(v);
          if (n != 0)
          {
            // In order to force a check inside the delete action of the customer group type - set the group type property to loaded.
            GroupLoadSpan loadSpan = new GroupLoadSpan(false);
            loadSpan.GroupType.Load = true;

            GroupService.Delete(new Group(n, loadSpan));
          }
        }
        catch
        {
          continue;
        }

        this.uxggv_CustomerGroups.DataBind();
      }
    }

    /// <summary>
    /// Same flow as asset deletion, applied to the configuration item grid's selected values.
    /// </summary>
    protected void uxButton_DeleteConfigurationItemGroup_Click(object sender, EventArgs e)
    {
      int n = 0;
      foreach (string v in this.uxggv_ConfigurationItemGroups.RowSelector.SelectedValues)
      {
        try
        {
          n = int.Parse(v);
          if (n != 0)
          {
            // In order to force a check inside the delete action of the configuration item group type - set the group type property to loaded.
            GroupLoadSpan loadSpan = new GroupLoadSpan(false);
            loadSpan.GroupType.Load = true;

            GroupService.Delete(new Group(n, loadSpan));
          }
        }
        catch
        {
          continue;
        }

        this.uxggv_ConfigurationItemGroups.DataBind();
      }
    }

    #endregion




  }
}
