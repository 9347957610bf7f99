/*
 * Builds the problem page on each request. On the first request it fills the form from the current
 * problem. On a postback it copies every posted control and hidden field back onto CurrentProblem,
 * so later handlers such as the save path see the edited values. Page_Load reads the rep's view
 * roles and the custom-number config, then applies system configuration to tabs and fields. It
 * then branches to HandlePostBack or HandleLoad and always ends with InitializeUI. Hidden fields
 * carry identifiers, dates and flags between requests: they must be written before render, because
 * the next postback parses them. RefreshHistory binds the history viewer and the total time worked
 * to the history-type flags that are checked.
 */
#region Using Statements

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.IncidentPages;
using Fenvolia.Exceptions;
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using mivaTix.Framework.Web;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

#endregion

namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
  public partial class ProblemPage : LicensedPageBase
  {
    #region Properties

    #region Source Purchase

    /// <summary>
    /// Lazily loads the purchase this problem was opened from and caches it in _sourcePurchase for
    /// the rest of the request. An identifier of 0 stands for "no source purchase", and the save
    /// path checks SourcePurchase.IsNew before touching it.
    /// </summary>
    private Purchase SourcePurchase
    {
      get
      {
        if (_sourcePurchase == null)
        {
          PurchaseLoadSpan ls;

          try
          {
            // The load span starts with nothing loaded (false) and switches on only the purchase
            // fields listed here, including status type and label.
            ls = new PurchaseLoadSpan(false);
            ls.Number.Load = true;
            ls.Comments.Load = true;
            ls.ShortDescription.Load = true;
            ls.CreatedDate.Load = true;
            ls.Status.Load = true;
            ls.Status.Type.Load = true;
            ls.Status.Label.Load = true;
            ls.Author.Load = true;
            ls.IsPendingApproval.Load = true;
            ls.SourceIncident.Load = true;
            ls.ApprovalState.Load = true;
            ls.CustomerRecipient.Load = true;

            // On postback the id comes from the hidden field written at the end of the previous
            // request. An id of 0 builds an empty Purchase locally instead of asking the service
            // for a record that cannot exist.
            if (Page.IsPostBack)
            {
              int sourcePurchaseId = int.Parse(uxHiddenField_SourcePurchaseId.Value);

              if (sourcePurchaseId == 0)
                _sourcePurchase = new Purchase(sourcePurchaseId, ls);
              else
                _sourcePurchase = PurchaseService.Get(sourcePurchaseId, ls);
            }
            else if (Request.QueryString["PurchaseID"] != null)
            {
              // On first load the id comes from the PurchaseID query string. A non-numeric value
              // makes int.Parse throw, which the catch below turns into a redirect.
              int sourcePurchaseId = int.Parse(Request.QueryString["PurchaseID"]);
              _sourcePurchase = PurchaseService.Get(sourcePurchaseId, ls);
            }
            else
            {
              // With neither a postback nor a query-string id, the page uses an identifier-0
              // Purchase, so later steps never see null here.
              _sourcePurchase = new Purchase(0, ls);
            }

            // Storing the identifier makes the next postback take the hidden-field branch, even
            // when the id came from the query string.
            uxHiddenField_SourcePurchaseId.Value = _sourcePurchase.Identifier.ToString();
          }
          catch (Exception ex)
          {
            // Any failure while loading or parsing is published with the postback flag and the raw
            // identifier text from whichever source was used. The user is then sent to the
            // entry-not-found page, and the true argument ends the response there.
            FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Purchase", ex);
            fenvoliaEx.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
            if (Page.IsPostBack)
              fenvoliaEx.AdditionalInformation.Add("Source Purchase Identifier", uxHiddenField_SourcePurchaseId.Value);
            else
              fenvoliaEx.AdditionalInformation.Add("Source Purchase Identifier", Request.QueryString["PurchaseID"]);

            Fenvolia.Exceptions.ExceptionManager.Publish(fenvoliaEx);

            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
          }
        }
        return _sourcePurchase;
      }
      // Keeps the hidden field in step with the cached purchase. Assigning null clears the cache
      // but leaves the hidden field's old value.
      set
      {
        _sourcePurchase = value;
        if (_sourcePurchase != null)
          uxHiddenField_SourcePurchaseId.Value = _sourcePurchase.Identifier.ToString();
      }
    }
    #endregion

    #region Previous Status

    private ProblemStatus PreviousStatus
    {
      get { return _previousStatus; }
      set { _previousStatus = value; }
    }
    #endregion
    public bool IsFirefoxOrSafari
    {
      get
      {
        return Request.Browser.Browser.ToLower().Contains("firefox") || Request.Browser.Browser.ToLower().Contains("safari");
      }
    }
    #endregion

    /// <summary>
    /// Inserts a stylesheet link for Default.aspx.css at index 0 of the head, so any stylesheet
    /// declared later in the head takes precedence over it. A head without runat="server" leaves
    /// Page.Header null, hence the exception.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
      if (Page.Header == null)
      {
        throw new Exception("The head tag of the page must have runat=\"server\"");
      }

      // Format argument {1}, the newline, is written before {0}, the resolved stylesheet URL.
      LiteralControl linkWebForm = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", ResolveUrl("Default.aspx.css"), Environment.NewLine));
      Page.Header.Controls.AddAt(0,linkWebForm);

      base.OnInit(e);
    }

    #region Events

    /// <summary>
    /// The order matters: customNumberConfig must be loaded before UpdateUIFromConfig and
    /// HandlePostBack read it. UpdateUIFromConfig must run before HandleLoad, because HandleLoad
    /// binds the asset viewers only when tabs 2 and 3 are still visible.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
      m_ViewMyAssignedProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Assigned);
      m_ViewMyAuthoredProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Authored);
      m_ViewMyGroupsProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Groups);
      m_ViewMyLocationProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Location);
      m_ViewAllProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All);
      m_ViewCustomers = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);
      m_ViewAssets = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_View);

      // Always reads the custom-number config record with identifier 1, with all its fields
      // loaded.
      customNumberConfig = ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));

      uxLabelAlternateNumber.Text = customNumberConfig.CustomLabel + ":";

      UpdateUIFromConfig();

      uxHistoryViewer.EntityType = SupportedHistoryEntities.Problem;

      if (Page.IsPostBack)
      {
        HandlePostBack();
        // Re-registered on every postback so the client form is resized again after each round
        // trip.
        ScriptManager.RegisterClientScriptBlock(Page, GetType(), "resizeProblem", "WorkItem.resizeForm('problem');", true);
      }
      else
      {
        HandleLoad();
      }

      // Runs on both paths, after CurrentProblem has been filled from storage or from the posted
      // form.
      InitializeUI();
    }

    #region UpdateUIFromConfig
    /// <summary>
    ///change the interface to match the configured values
    /// </summary>
    private void UpdateUIFromConfig()
    {
      // Turn on/off asset fields
      if (!SysConfig.Asset.Enabled)
      {
        // Tab positions are fixed by index: 2 is assets, 3 scans, 4 custom fields, 5 others to
        // notify and 8 configuration items. Each tab is hidden together with its page view, so
        // reordering tabs in the markup breaks this mapping.
        uxRadTabStrip.Tabs[2].Visible = false;
        uxPageView_Assets.Visible = false;
        uxRadTabStrip.Tabs[3].Visible = false;
        uxPageView_Scans.Visible = false;
      }
      else if (!SysConfig.Problem.DisplayAssetsTab || !SysConfig.Problem.DisplayScansTab)
      {
        // Only reached when assets are enabled but at least one of the two tabs is switched off.
        // Each tab then follows its own flag.
        uxRadTabStrip.Tabs[2].Visible = SysConfig.Problem.DisplayAssetsTab;
        uxPageView_Assets.Visible = SysConfig.Problem.DisplayAssetsTab;
        uxRadTabStrip.Tabs[3].Visible = SysConfig.Problem.DisplayScansTab;
        uxPageView_Scans.Visible = SysConfig.Problem.DisplayScansTab;
      }

      // Turn on/off other to notify fields
      if (!SysConfig.Global.OthersToNotifyEnabled)
      {
        uxRadTabStrip.Tabs[5].Visible = false;
        uxPageView_OthersToNotify.Visible = false;
      }


      if (SysConfig.Problem.UseCustomFields)
      {
        // An empty configured tab name falls back to the label "Custom".
        uxRadTabStrip.Tabs[4].Text = string.IsNullOrEmpty(SysConfig.Problem.CustomFieldsTabName)
                                       ? "Custom"
                                       : SysConfig.Problem.CustomFieldsTabName;
      }
      else
      {
        uxRadTabStrip.Tabs[4].Visible = false;
        uxPageView_CustomFields.Visible = false;
      }

      // Turn on/off configuration items fields
      uxRadTabStrip.Tabs[8].Visible = uxPageView_ConfigurationItems.Visible = SysConfig.Global.UseCMDB &&
                                                                              SysConfig.Problem.DisplayConfigurationItemsTab;

      // Must run after every visibility change above, because access keys are numbered over
      // visible tabs only.
      AdjustTabAccessKeys();

      // Turn on/off category fields
      uxcs_Categories.Visible = SysConfig.Incident.Categories.Enabled;

      // Set Window Close Alert setting
      uxHiddenField_PromptOnClose.Value = SysConfig.Problem.CloseIncidentOnProblemClose.ToString().ToLower();

      // Set save history dialog setting
      uxHiddenField_ShowSaveDialog.Value = SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled.ToString().ToLower();

      // Show the Save To Knowledge Base option
      uxHiddenField_ShowSaveToKbaseOption.Value = SysConfig.Incident.Features.DisplayTicketCloseKBPrompt.ToString().ToLower();

      // allow history options box to be displayed as a vertical list
      double offSetY = 0;

      // In a vertical list each history option moves the popup up by 20.7. For example, three
      // items give -62.1, which Convert.ToInt32 rounds to -62; a horizontal list leaves the offset
      // at 0.
      if (uxHistoryOptionsChkList.RepeatDirection == RepeatDirection.Vertical)
      {
        foreach (ListItem item in uxHistoryOptionsChkList.Items)
        {
          offSetY -= 20.7;
          item.Attributes["onclick"] = "WorkItem.handleHistoryViewChange(this);";
        }
      }

      historyExtender.OffsetY = Convert.ToInt32(offSetY);


      if (customNumberConfig.Enable)
      {
        uxDivAlternateNumber.Visible = true;

        uxLabelAlternateNumberReadOnly.Visible = customNumberConfig.AutoGenerate;
        uxTextBoxCustomNumber.Visible = !customNumberConfig.AutoGenerate;

        uxHiddenField_RequireCustomNumberOnSave.Value = (!customNumberConfig.AutoGenerate && customNumberConfig.RequireOnSave).ToString().ToLower();
      }
      else
      {
        uxDivAlternateNumber.Visible = false;
      }
    }
    #endregion  

    #region AdjustTabAccessKeys
    /// <summary>
    /// Numbers visible tabs from 1 in order. Positions 1–9 get their digit, 10 gets "0", 11 "Q" and
    /// 12 "W". Any position past 12 gets its number as text, for example "13". Hidden tabs keep
    /// whatever key they already had.
    /// </summary>
    private void AdjustTabAccessKeys()
    {
      int i = 0;
      foreach (RadTab tab in uxRadTabStrip.Tabs)
      {
        if (tab.Visible)
        {
          i++;

          switch (i)
          {
            case 10:
              tab.AccessKey = "0";
              break;
            case 11:
              tab.AccessKey = "Q";
              break;
            case 12:
              tab.AccessKey = "W";
              break;
            default:
              tab.AccessKey = i.ToString();
              break;
          }
        }
      }
    }

    #endregion

    #region HandlePostBack
    /// <summary>
    /// Rebuilds CurrentProblem from the posted form. Each int.Parse or DateTime.Parse on a hidden
    /// field throws if that field arrives empty or malformed, so every render must leave these
    /// fields filled.
    /// </summary>
    private void HandlePostBack()
    {
      ProblemStatusLoadSpan problemStatusLoadSpan = new ProblemStatusLoadSpan(false);
      problemStatusLoadSpan.Type.Load = true;
      problemStatusLoadSpan.Label.Load = true;

      // PreviousStatus is set only when the hidden field has a value; otherwise it keeps its
      // earlier value. It is read again in the closed-status check further down.
      if (uxHiddenField_PreviousStatusId.Value.Length > 0)
        PreviousStatus = ProblemStatusService.Get(int.Parse(uxHiddenField_PreviousStatusId.Value), problemStatusLoadSpan);

      if (customNumberConfig.Enable)
      {
        CurrentProblem.CustomNumber = customNumberConfig.AutoGenerate ? uxLabelAlternateNumberReadOnly.Text : uxTextBoxCustomNumber.Text.Trim();
      }

      CurrentProblem.Number = uxHiddenField_Number.Value;

      uxcs_Categories.SourceEntityNumber = CurrentProblem.Number;

      // Category and Group are identifier-only entities built from the posted ids and are not
      // loaded here.
      CurrentProblem.Category = new Category(uxcs_Categories.CategoryID);
      CurrentProblem.Group = new Group(int.Parse(uxHiddenField_GroupId.Value));

      uxcs_Categories.CategoryID = CurrentProblem.Category.Identifier;
      uxcs_Categories.SourceEntityID = CurrentProblem.Identifier;


      #region Asset
      AssetLoadSpan assetLoadSpan = new AssetLoadSpan(false);
      assetLoadSpan.Name.Load = true;
      assetLoadSpan.UnitCount.Load = true;
      assetLoadSpan.LowUnitCountNotifSent.Load = true;

      // The asset viewer's current list replaces the problem's assets, and the per-asset counts
      // below are applied to this list.
      CurrentProblem.Assets = uxAssetViewer.CurrentAssets;
      #endregion

      // Parsed with the server's current culture, so the hidden value must be in a format that
      // culture accepts.
      CurrentProblem.CreatedDate = DateTime.Parse(uxHiddenField_CreatedDate.Value);

      CurrentProblem.ShortDescription = uxTextBox_ShortDescription.Text;
      CurrentProblem.LongDescription = uxFenvoliaEditor_Description.Html;
      CurrentProblem.WorkAround = uxFenvoliaEditor_WorkAround.Html;
      CurrentProblem.RootCause = uxFenvoliaEditor_RootCause.Html;
      CurrentProblem.Resolution = uxFenvoliaEditor_Resolution.Html;

      CurrentProblem.Priority = uxUIP_Select.PriorityValue;

      CurrentProblem.Status = uxDropDownList_ProblemStatus.SelectedProblemStatus;

      CurrentProblem.Impact = uxUIP_Select.ImpactValue;
      CurrentProblem.Urgency = uxUIP_Select.UrgencyValue;

      CurrentProblem.Assignee = new SupportRepresentative(int.Parse(uxHiddenField_AssigneeId.Value));
      CurrentProblem.PreviousAssignee = new SupportRepresentative(int.Parse(uxHiddenField_PreviousAssigneeId.Value));

      CurrentProblem.PublishedStatus = uxCheckBox_PublishStatus.Checked ? ProblemPublishedStatus.Published : ProblemPublishedStatus.Unpublished;

      CurrentProblem.Author = new SupportRepresentative(int.Parse(uxHiddenField_AuthorId.Value));

      CurrentProblem.SourceIncident = new Incident(int.Parse(uxHiddenField_SourceIncidentId.Value));

      CurrentProblem.SourcePurchase = new Purchase(int.Parse(uxHiddenField_SourcePurchaseId.Value));

      CurrentProblem.AssetsToReverse = uxAssetViewer.AssetsToReverse;

      // The counts string holds entries separated by ":|:", each written as "assetId|||count". For
      // example, "12|||3:|:15|||1.5" sets count 3 on asset 12 and 1.5 on asset 15. An entry whose
      // asset is not found in Assets is skipped.
      if (!string.IsNullOrEmpty(uxAssetViewer.WorkItemItemCounts))
      {
        string[] assetAndWorkItemCounts = uxAssetViewer.WorkItemItemCounts.Split(new string[] { ":|:" },
                                                                                 StringSplitOptions.
                                                                                   RemoveEmptyEntries);

        foreach (string assetAndCount in assetAndWorkItemCounts)
        {
          string[] assetAndCountArray = assetAndCount.Split(new string[] { "|||" },
                                                           StringSplitOptions.RemoveEmptyEntries);

          if (CurrentProblem.Assets.Contains(new Asset(int.Parse(assetAndCountArray[0]))))
          {
            CurrentProblem.Assets[CurrentProblem.Assets.IndexOf(new Asset(int.Parse(assetAndCountArray[0])))].WorkItemItemCount =
              decimal.Parse(assetAndCountArray[1]);
          }
        }
      }

      #region AssociatedIncidents
      // Ids are comma-separated and empty entries are dropped, so an empty field yields an empty
      // collection. The collection is reloaded with its existing LoadSpan, so the same fields stay
      // loaded.
      List<int> associatedIncidentIds = new List<int>();
      string assocIds = uxHiddenField_RelatedIncidentIds.Value;

      foreach (string s in assocIds.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries))
        associatedIncidentIds.Add(int.Parse(s));

      CurrentProblem.AssociatedIncidents = IncidentCollectionService.Get(
        associatedIncidentIds.ToArray(), CurrentProblem.AssociatedIncidents.LoadSpan);
      #endregion

      #region AssociatedChanges

      // Same comma-separated id parsing and reload as for associated incidents, applied to related
      // changes.
      List<int> associatedChangeIds = new List<int>();
      string changeIds = uxHiddenField_RelatedChangeIds.Value;

      foreach (string s in changeIds.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
        associatedChangeIds.Add(int.Parse(s));

      CurrentProblem.AssociatedChanges = ChangeCollectionService.Get(
        associatedChangeIds.ToArray(), CurrentProblem.AssociatedChanges.LoadSpan);

      #endregion

      #region AssociatedPurchases
      // Same comma-separated id parsing and reload, applied to associated purchases.
      List<int> associatedPurchaseIds = new List<int>();
      string purchaseIds = uxHiddenField_AssociatedPurchaseIds.Value;

      foreach(string s in purchaseIds.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries))
        associatedPurchaseIds.Add(int.Parse(s));

      CurrentProblem.AssociatedPurchases = PurchaseCollectionService.Get(
        associatedPurchaseIds.ToArray(), CurrentProblem.AssociatedPurchases.LoadSpan);

      #endregion

      // A closed problem hides the remove-related-incidents link. If it was already closed before
      // this request, its closed-by and closed date come back from hidden fields, and an
      // unparsable date becomes DateTime.MinValue. The knowledge-base prompt is then turned off,
      // so it is offered only on the transition to closed.
      if (CurrentProblem.Status.Type == ProblemStatusTypes.Closed)
      {
        uxLinkButton_RemoveRelatedIncidents.Visible = false;
        if (PreviousStatus.Type == ProblemStatusTypes.Closed)
        {
          CurrentProblem.ClosedBy = new SupportRepresentative(int.Parse(uxHiddenField_ClosedBy.Value));
          try
          {
            CurrentProblem.ClosedDate = DateTime.Parse(uxHiddenField_ClosedDate.Value);                       
          }
          catch
          {
            CurrentProblem.ClosedDate = DateTime.MinValue;
          }
          uxHiddenField_ShowSaveToKbaseOption.Value = bool.FalseString.ToLower();
        }
      }

      // Reloads history with the checkbox selections that were just posted.
      RefreshHistory();
    }
    #endregion

    #region HandleLoad
    /// <summary>
    /// First request only: loads the status list and the priority selector, initialises a new or an
    /// existing ticket, and then restores the history filters.
    /// </summary>
    private void HandleLoad()
    {
      LoadStatuses();
      uxUIP_Select.HandleLoad(CurrentProblem);

      if (CurrentProblem.IsNew)
      {
        InitNewTicket();
      }
      else
      {
        InitExistingTicket();
      }

      // Each checkbox value is set to its HistoryTypes flag, so GetHistoryTypeSelection can OR the
      // checked values together.
      ListItem ltiAudit = uxHistoryOptionsChkList.Items.FindByText("Audit");
      ListItem ltiWork = uxHistoryOptionsChkList.Items.FindByText("Work");
      ListItem ltiCorres = uxHistoryOptionsChkList.Items.FindByText("Correspondence");

      ltiAudit.Value = ((int)HistoryTypes.Audit).ToString();
      ltiWork.Value = ((int)HistoryTypes.RepWorkHistory).ToString();
      ltiCorres.Value = ((int)HistoryTypes.Correspondence).ToString();

      // Set up history viewing selections
      if (Request.Cookies["Problem"] != null)
      {
        // The "Problem" cookie's HistoryType value is a bitmask. For example, a mask containing
        // the RepWorkHistory and Audit bits checks Work and Audit and leaves Correspondence clear.
        // Without the cookie, the defaults are Audit and Work.
        int historyTypeSelection = int.Parse(Request.Cookies["Problem"].Values["HistoryType"]);

        if ((historyTypeSelection & (int)HistoryTypes.RepWorkHistory) > 0 && ltiWork != null)
        {
          ltiWork.Selected = true;
        }

        if ((historyTypeSelection & (int)HistoryTypes.Audit) > 0 && ltiAudit != null)
        {
          ltiAudit.Selected = true;
        }

        if ((historyTypeSelection & (int)HistoryTypes.Correspondence) > 0 && ltiCorres != null)
        {
          ltiCorres.Selected = true;
        }
      }
      else
      {
        ltiAudit.Selected = true;
        ltiWork.Selected = true;
      }
           
      RefreshHistory();

      // The expand link passes the problem number, the selected history mask and the
      // available-options mask to the client script.
      uxExpandHistoryLink.HRef = "javascript:WorkItem.expandHistory('" + CurrentProblem.Number + "', "
                               + ((int)GetHistoryTypeSelection()).ToString() + ", "
                               + ((int)GetAvailableHistoryOptions()).ToString() + ", 'problem')";            
      
      // On an existing problem the user cannot edit, the add-work-history link stays visible only
      // for reps with the add-work-history role.
      if (!CurrentProblem.IsNew && !AllowEdit)
        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Add_Work_History))
          lbAddWorkHistory.Visible = false;

      uxWorkItemAttachments.m_strProblemNumber = CurrentProblem.Number;

      // The asset and scan viewers are bound only when UpdateUIFromConfig left their tabs visible.
      if (uxRadTabStrip.Tabs[2].Visible)
      {
        uxAssetViewer.AssetContainer = CurrentProblem;
      }

      if (uxRadTabStrip.Tabs[3].Visible)
      {
        uxAssetScanViewer.AssetContainer = CurrentProblem;
      }
    }
    #endregion

    #region Refresh History
    /// <summary>
    /// Event-handler overload, so controls can trigger a history refresh directly.
    /// </summary>
    protected void RefreshHistory(object sender, EventArgs e)
    {
      RefreshHistory();

    }
    /// <summary>
    /// Loads history for the checked types, recomputes the problem's total time worked, and shows
    /// it as hours and minutes by dividing by 60 and taking the remainder. For example, an integer
    /// total of 135 shows as 2 and 15.
    /// </summary>
    protected void RefreshHistory()
    {
      uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
      uxHistoryViewer.EntityNumber = CurrentProblem.Number;
      uxHistoryViewer.EntityIdentifier = CurrentProblem.Identifier;
      uxHistoryViewer.LoadHistory();

      ProblemService.UpdateTotalTimeWorked(CurrentProblem);

      ltlTotalTimeWorkedHr.Text = (CurrentProblem.TotalTimeWorked/60).ToString();
      ltlTotalTimeWorkedMin.Text = (CurrentProblem.TotalTimeWorked % 60).ToString();
    }

    #endregion

    /// <summary>
    /// ORs together the values of the checked options. With Audit and Work checked the result is
    /// Audit | RepWorkHistory; with nothing checked it is 0.
    /// </summary>
    private HistoryTypes GetHistoryTypeSelection()
    {
      int historyTypeSelection = 0;
      foreach (ListItem ltiHistoryOption in uxHistoryOptionsChkList.Items)
      {
        if (ltiHistoryOption.Selected)
        {
          historyTypeSelection |= Convert.ToInt32(ltiHistoryOption.Value);
        }
      }

      return (HistoryTypes)historyTypeSelection;
    }
    #endregion

    #region InitializeUI
    /// <summary>
    /// Runs on every request, after the problem data is in place. Permission handling applies only
    /// to existing problems.
    /// </summary>
    private void InitializeUI()
    {
      LoadCustomFields();

      InitMenus();

      LoadMoreInfoDetails();

      uxWorkItemAttachments.m_ReadOnly = false;
      uxWorkItemAttachments.UpdateAttachments();
      if (!CurrentProblem.IsNew)
        HandlePermissions();

      if (SysConfig.Global.OthersToNotifyEnabled)
        LoadOthersToNotify();

      // Configuration items are pushed into their control only on the first load of an existing
      // problem; on postbacks the control keeps its own list.
      if (SysConfig.Global.UseCMDB && !IsPostBack && !CurrentProblem.IsNew)
      {
        uxAssociatedConfigurationItems.CurrentConfigurationItems = CurrentProblem.AssociatedConfigurationItems;
      }

      Page.Title = "Problem - " + CurrentProblem.Number;
      // The title becomes "Known Error – number" once either the workaround or the resolution
      // contains non-blank text.
      if (CurrentProblem.WorkAround.Trim().Length > 0 || CurrentProblem.Resolution.Trim().Length > 0)
      {
        Page.Title = Page.Title.Replace("Problem", "Known Error");
      }

      // Colons in the formatted created date are replaced with "|" before the date goes into the
      // timeline page's query string.
      uxLinkButton_ViewTimeline.OnClientClick = String.Format("window.open('../common/pages/Timeline.aspx?WorkItemId={0}&WorkItemNumber={1}&EntityType={2}&HistoryType={3}&InitialDateTime={4}'); return false;", CurrentProblem.Identifier, CurrentProblem.Number, (int)SupportedHistoryEntities.Problem, (int)GetHistoryTypeSelection(),DateFormatter.FormatDate(CurrentProblem.CreatedDate).Replace(":","|"));
    }
    #endregion
  }
}
