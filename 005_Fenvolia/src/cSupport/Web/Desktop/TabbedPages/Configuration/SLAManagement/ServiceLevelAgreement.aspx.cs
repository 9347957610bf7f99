/*
 * Drives the page that edits one service level agreement: on each request it attaches the page
 * script, strips the others-to-notify recipient options when that feature is off, and publishes
 * whether change management is on to the browser. On the first load it fills the approval-cycle
 * lists, the notification tabs and the blocked-date calendar. The SLA being edited comes from the
 * lazy CurrentSLA property, which reads the query string on first load and the hidden txtID field
 * on postbacks, and writes the identifier back to txtID. Three linked dropdowns per work item type
 * (incident or change) pick an entity order: the second list offers what the first did not choose,
 * and the third offers what is left. The shared XML options document is loaded once under a static
 * lock and reused by all requests.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Exceptions;

using Telerik.Web.UI;

using SysConfigProxy = Fenvolia.cSupport.Data.Proxy.Config.SysConfig;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
  /// <summary>
  /// This page shows the details for a Service Level Agreement
  /// </summary>
  [ScriptService]
  public partial class ServiceLevelAgreementPage : LicensedPageBase
  {
    #region Events

    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">Identifies the control that raised the event.</param>
    /// <param name="e">The e.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
      // The script reference is added on every request, postbacks included, because the
      // ScriptManager's script list is rebuilt for each request.
      ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(ResolveUrl("ServiceLevelAgreement.aspx.js")));

      // This runs before the IsPostBack check, so the recipient options are removed again on every
      // request while the feature is off.
      if (!SysConfigProxy.Global.OthersToNotifyEnabled)
      {
        DisableOtn(Page);

        RemoveRecipient(IncidentNotificationRecipient.IncidentCustomerOthers);
        RemoveRecipient(IncidentNotificationRecipient.IncidentAssigneeOthers);
        RemoveRecipient(IncidentNotificationRecipient.Customer);
      }

      if (!Page.IsPostBack)
      {
        if (SysConfigProxy.Incident.Approvals.Enabled)
        {
          LoadApprovalCycles();
        }

        cbIsChangeDefault.Visible = SysConfigProxy.Global.UseChangeManagement;

        string sid = Request.QueryString["ID"];

        if (sid == null)
        {
          if (SysConfigProxy.Incident.Features.DefaultSla == null)
          {
            cbIsDefault.Checked = true;
          }
          else
          {
            LoadBlockedDates(SysConfigProxy.Incident.Features.DefaultSla.Identifier);
          }

          if (cbIsChangeDefault.Visible && SysConfigProxy.Change.DefaultSla.IsNew)
          {
            cbIsChangeDefault.Checked = true;
          }
        }
        else if (!CurrentSLA.IsNew)
        {
          LoadFieldValues();
          LoadBlockedDates(int.Parse(sid));

          // The && binds tighter than ||, so this reads: the incident default is checked, or the
          // change default is shown and checked.
          if (cbIsDefault.Checked || cbIsChangeDefault.Visible && cbIsChangeDefault.Checked)
          {
            // A checkbox that is already checked is disabled, so a default SLA cannot be unset
            // from this page; an unchecked box stays enabled.
            cbIsDefault.Enabled = !cbIsDefault.Checked;

            if (cbIsChangeDefault.Visible)
            {
              cbIsChangeDefault.Enabled = !cbIsChangeDefault.Checked;
            }
          }
        }

        if (!SysConfigProxy.Incident.CustWorkHistory.Enabled)
        {
          // When customer work history is off, the event option valued "5" is removed and the
          // related work-history controls are disabled or hidden.
          uxDropDownList_IncidentEvents.Items.Remove(uxDropDownList_IncidentEvents.Items.FindByValue("5"));
          uxLabel_WorkHistorySave.Enabled = false;
          uxCheckBoxList_IncidentWorkHistorySave1.Enabled = false;
          uxPlaceHolder_CustomerWorkHistorySummary.Visible = false;
        }

        if (!SysConfigProxy.Incident.Features.AcknowledgementEnabled)
        {
          uxRadTabStrip_Main.Tabs.FindTabByText("Incident Acknowledgment").Visible = false;
          uxPageViewIncidentAcknowledgment.Visible = false;
        }

        InitIncidentNotificationTab();

        if (SysConfigProxy.Global.UseChangeManagement)
        {
          InitChangeNotificationTab();
        }

        // Setting the display style to an empty string clears any display value on the tab, so the
        // tab shows for an SLA that already has approvals required.
        if (uxCheckBox_ChangeRequireApprovals.Checked)
        {
          uxRadTabStrip_Main.Tabs.FindTabByText("Change Approvals").Style.Add(HtmlTextWriterStyle.Display, string.Empty);
        }

        if (uxCheckBox_IncidentRequireApprovals.Checked)
        {
          uxRadTabStrip_Main.Tabs.FindTabByText("Incident Approvals").Style.Add(HtmlTextWriterStyle.Display, string.Empty);
        }

        // Which auto-reassignment and increment-priority tabs appear depends only on the selected
        // index of ddlType, 1 or 2.
        if (ddlType.SelectedIndex == 1)
        {
          uxRadTabStrip_Main.Tabs.FindTabByText("Change Auto-Reassignment").Style.Add(HtmlTextWriterStyle.Display, string.Empty);
          uxRadTabStrip_Main.Tabs.FindTabByText("Incident Auto-Reassignment").Style.Add(HtmlTextWriterStyle.Display, string.Empty);
        }

        if (ddlType.SelectedIndex == 2)
        {
          uxRadTabStrip_Main.Tabs.FindTabByText("Change Increment Priority").Style.Add(HtmlTextWriterStyle.Display, string.Empty);
          uxRadTabStrip_Main.Tabs.FindTabByText("Incident Increment Priority").Style.Add(HtmlTextWriterStyle.Display, string.Empty);
        }
      }

      // bool.ToString gives "True" or "False", which are not JavaScript literals, so the value is
      // lower-cased to true or false before it becomes the global changeEnabled.
      ScriptManager.RegisterClientScriptBlock(
        Page,
        GetType(),
        "changeEnabled",
        string.Format("var changeEnabled = {0};", SysConfigProxy.Global.UseChangeManagement.ToString().ToLower()),
        true);
    }

    /// <summary>
    /// Walks the control tree depth first and removes the three recipient values from every ListBox
    /// it finds; a ListBox's own children are not searched, and controls that are not ListBoxes are
    /// searched recursively.
    /// </summary>
    private void DisableOtn(Control parentControl)
    {
      if (parentControl.HasControls())
      {
        foreach (Control c in parentControl.Controls)
        {
          if (c is ListBox)
          {
            ListItem li = null;
            ListBox ListBoxControl = c as ListBox;

            // Each value is looked up and removed separately; a list that lacks a value is left as
            // it is, so calling this more than once does no harm.
            li = ListBoxControl.Items.FindByValue(CUSTOMER_CC_OTN);
            if (li != null)
            {
              ListBoxControl.Items.Remove(li);
            }

            li = ListBoxControl.Items.FindByValue(ASSIGNEE_CC_OTN);
            if (li != null)
            {
              ListBoxControl.Items.Remove(li);
            }

            li = ListBoxControl.Items.FindByValue(OTN);
            if (li != null)
            {
              ListBoxControl.Items.Remove(li);
            }
          }
          else
          {
            DisableOtn(c);
          }
        }
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Binds one approval-cycle collection, with only the Name column requested, to the six
    /// incident and change cycle lists.
    /// </summary>
    private void LoadApprovalCycles()
    {
      ApprovalCycleLoadSpan Span = new ApprovalCycleLoadSpan();
      Span.Name.Load = true;
      ApprovalCycleCollection cycles = ApprovalCycleCollectionService.Get(Span);

      this.uxDropDownList_FirstApprovalCycleToRun.DataSource = cycles;
      this.uxDropDownList_ApprovalCycleToRunIfNoneConfigured.DataSource = cycles;
      this.uxDropDownList_LastApprovalCycleToRun.DataSource = cycles;

      this.uxDropDownList_FirstApprovalCycleToRun.DataBind();
      this.uxDropDownList_ApprovalCycleToRunIfNoneConfigured.DataBind();
      this.uxDropDownList_LastApprovalCycleToRun.DataBind();

      // The "0" None entry is inserted after DataBind because binding replaces the list's items
      // and would drop an entry added earlier.
      this.uxDropDownList_FirstApprovalCycleToRun.Items.Insert(
          0,
          new ListItem(NoneText, "0"));
      this.uxDropDownList_ApprovalCycleToRunIfNoneConfigured.Items.Insert(
          0,
          new ListItem(NoneText, "0"));
      this.uxDropDownList_LastApprovalCycleToRun.Items.Insert(
          0,
          new ListItem(NoneText, "0"));

      this.uxDropDownList_FirstChangeApprovalCycleToRun.DataSource = cycles;
      this.uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.DataSource = cycles;
      this.uxDropDownList_LastChangeApprovalCycleToRun.DataSource = cycles;

      this.uxDropDownList_FirstChangeApprovalCycleToRun.DataBind();
      this.uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.DataBind();
      this.uxDropDownList_LastChangeApprovalCycleToRun.DataBind();

      this.uxDropDownList_FirstChangeApprovalCycleToRun.Items.Insert(
          0,
          new ListItem(NoneText, "0"));
      this.uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.Items.Insert(
          0,
          new ListItem(NoneText, "0"));
      this.uxDropDownList_LastChangeApprovalCycleToRun.Items.Insert(
          0,
          new ListItem(NoneText, "0"));


      // The Incident categories setting decides both the incident and the change lists: a Category
      // option in the first list when on, hidden third rows when off.
      if (SysConfigProxy.Incident.Categories.Enabled)
      {
        this.uxDropDownList_FirstConfiguredApprovalCycleToRun.Items.Add(new ListItem(AssociatedCategoryText, EntityTypes.Category.ToString()));

        this.uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.Items.Add(new ListItem(AssociatedCategoryText, EntityTypes.Category.ToString()));
      }
      else
      {
        uxTableRow_ThirdConfiguredApprovalCycleToRun.Visible = false;
        uxTableRow_ThirdConfiguredChangeApprovalCycleToRun.Visible = false;
      }

      // Passing null as the value to select keeps whatever the second and third lists already
      // show, if it is still a valid option.
      this.ReloadSecondEntityList(null, new Incident());
      this.ReloadThirdEntityList(null, new Incident());

      this.ReloadSecondEntityList(null, new Change());
      this.ReloadThirdEntityList(null, new Change());
    }

    /// <summary>
    /// Marks each stored blocked date of the given SLA as selected in the calendar; an SLAID of 0
    /// skips the lookup, so nothing is marked.
    /// </summary>
    private void LoadBlockedDates(int SLAID)
    {
      using (SLAProxyService proxy = new SLAProxyService())
      {
        DataSet set = null;
        StringBuilder builder = new StringBuilder();

        if (SLAID != 0)
        {
          set = proxy.GetBlockedDatesForSLA(SLAID);
          DateTime result;
          // Sorting the view by DATE adds the dates in date order.
          DataView view = new DataView(set.Tables[0]);
          view.Sort = "DATE";
          foreach (DataRowView row in view)
          {
            try
            {
              // A row whose DATE does not parse is skipped by the empty catch, and the remaining
              // rows are still added.
              result = DateTime.Parse(row["DATE"].ToString());
              BlockedDatesCalendar.SelectedDates.Add(new RadDate(result));
            }
            catch
            {
            }
          }
        }
      }
    }

    /// <summary>
    /// Reloads the first configured approval cycle to run.
    /// </summary>
    /// <param name="sender">Identifies the control that raised the event.</param>
    /// <param name="e">The e.</param>
    protected void uxDropDownList_FirstConfiguredApprovalCycleToRun_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The second list is rebuilt before the third because ReloadThirdEntityList reads the second
      // list's current selection.
      this.ReloadSecondEntityList(null, new Incident());
      this.ReloadThirdEntityList(null, new Incident());

      // The fallback cycle list is enabled only when a first entity is chosen; with None there is
      // no configured cycle to fall back from.
      if ((EntityTypes)int.Parse(uxDropDownList_FirstConfiguredApprovalCycleToRun.SelectedValue) == EntityTypes.None)
      {
        uxDropDownList_ApprovalCycleToRunIfNoneConfigured.Enabled = false;
      }
      else
      {
        uxDropDownList_ApprovalCycleToRunIfNoneConfigured.Enabled = true;
      }
    }

    /// <summary>
    /// Reloads the first configured change approval cycle to run.
    /// </summary>
    /// <param name="sender">Identifies the control that raised the event.</param>
    /// <param name="e">The e.</param>
    protected void uxDropDownList_FirstConfiguredChangeApprovalCycleToRun_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ReloadSecondEntityList(null, new Change());
      this.ReloadThirdEntityList(null, new Change());

      if ((EntityTypes)int.Parse(uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.SelectedValue) == EntityTypes.None)
      {
        uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.Enabled = false;
      }
      else
      {
        uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.Enabled = true;
      }
    }

    /// <summary>
    /// Reloads the second configured approval cycle to run.
    /// </summary>
    /// <param name="sender">Identifies the control that raised the event.</param>
    /// <param name="e">The e.</param>
    protected void uxDropDownList_SecondConfiguredApprovalCycleToRun_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A change in the second list can only affect the third, so only the third list is rebuilt
      // here.
      this.ReloadThirdEntityList(null, new Incident());
    }

    /// <summary>
    /// Reloads the second configured change approval cycle to run.
    /// </summary>
    /// <param name="sender">Identifies the control that raised the event.</param>
    /// <param name="e">The e.</param>
    protected void uxDropDownList_SecondConfiguredChangeApprovalCycleToRun_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ReloadThirdEntityList(null, new Change());
    }

    /// <summary>
    /// Reloads the second entity list.
    /// </summary>
    /// <param name="valueToSelect">The value to select.</param>
    /// <param name="workItem">The work item.</param>
    private void ReloadSecondEntityList(string valueToSelect, EntityBase workItem)
    {
      // The new DropDownList objects are placeholders that the incident or change branch below
      // replaces with the page's real lists.
      DropDownList firstList = new DropDownList();
      DropDownList secondList = new DropDownList();

      if (workItem is Incident)
      {
        firstList = uxDropDownList_FirstConfiguredApprovalCycleToRun;
        secondList = uxDropDownList_SecondConfiguredApprovalCycleToRun;
      }
      else if (workItem is Change)
      {
        firstList = uxDropDownList_FirstConfiguredChangeApprovalCycleToRun;
        secondList = uxDropDownList_SecondConfiguredChangeApprovalCycleToRun;
      }

      // With no value given, the list's current selection is kept, so a rebuild after the first
      // list changes keeps a choice that is still offered.
      if (string.IsNullOrEmpty(valueToSelect))
      {
        valueToSelect = secondList.SelectedValue;
      }

      // The list is enabled before it is cleared and refilled, so that only the None case below
      // leaves it disabled.
      secondList.Enabled = true;
      secondList.Items.Clear();
      ListItem noneItem = new ListItem(NoneText, EntityTypes.None.ToString());
      secondList.Items.Add(noneItem);

      // The second list offers the entities the first did not pick. For example, first = Company
      // gives None, Customer and, when categories are on, Category.
      switch (int.Parse(firstList.SelectedValue))
      {
        case EntityTypes.None:
          {
            secondList.Enabled = false;
            break;
          }

        case EntityTypes.Customer:
          {
            secondList.Items.Add(new ListItem(AssociatedCompanyText, EntityTypes.Company.ToString()));
            // this is not an oversite, when a customer is selected only the company and category lists should be available to select
            if (SysConfigProxy.Incident.Categories.Enabled)
            {
              secondList.Items.Add(new ListItem(AssociatedCategoryText, EntityTypes.Category.ToString()));
            }

            break;
          }

        case EntityTypes.Company:
          {
            secondList.Items.Add(new ListItem(AssociatedCustomerText, EntityTypes.Customer.ToString()));
            // this is not an oversite, when a company is selected only the customer and category lists should be available to select
            if (SysConfigProxy.Incident.Categories.Enabled)
            {
              secondList.Items.Add(new ListItem(AssociatedCategoryText, EntityTypes.Category.ToString()));
            }

            break;
          }

        // Category can only be in the first list when categories are on, so no category check is
        // needed in this branch.
        case EntityTypes.Category:
          {
            secondList.Items.Add(new ListItem(AssociatedCustomerText, EntityTypes.Customer.ToString()));
            secondList.Items.Add(new ListItem(AssociatedCompanyText, EntityTypes.Company.ToString()));

            break;
          }
      }

      // If the earlier selection is no longer offered, for example Company after the first list
      // switched to Company, the selection falls back to None.
      ListItem itemToSelect = secondList.Items.FindByValue(valueToSelect);
      if (itemToSelect != null)
      {
        secondList.SelectedIndex = secondList.Items.IndexOf(itemToSelect);
      }
      else
      {
        secondList.SelectedIndex = secondList.Items.IndexOf(noneItem);
      }
    }

    /// <summary>
    /// Reloads the third entity list.
    /// </summary>
    /// <param name="valueToSelect">The value to select.</param>
    /// <param name="workItem">The work item.</param>
    private void ReloadThirdEntityList(string valueToSelect, EntityBase workItem)
    {
      // When categories are off, the third rows are hidden by LoadApprovalCycles and this method
      // leaves the third lists untouched.
      if (SysConfigProxy.Incident.Categories.Enabled)
      {
        DropDownList firstList = new DropDownList();
        DropDownList secondList = new DropDownList();
        DropDownList thirdList = new DropDownList();

        if (workItem is Incident)
        {
          firstList = uxDropDownList_FirstConfiguredApprovalCycleToRun;
          secondList = uxDropDownList_SecondConfiguredApprovalCycleToRun;
          thirdList = uxDropDownList_ThirdConfiguredApprovalCycleToRun;
        }
        else if (workItem is Change)
        {
          firstList = uxDropDownList_FirstConfiguredChangeApprovalCycleToRun;
          secondList = uxDropDownList_SecondConfiguredChangeApprovalCycleToRun;
          thirdList = uxDropDownList_ThirdConfiguredChangeApprovalCycleToRun;
        }

        // A null or empty value keeps the third list's current selection, as in
        // ReloadSecondEntityList.
        if (string.IsNullOrEmpty(valueToSelect))
        {
          valueToSelect = thirdList.SelectedValue;
        }

        thirdList.Enabled = true;
        thirdList.Items.Clear();
        ListItem noneItem = new ListItem(NoneText, EntityTypes.None.ToString());
        thirdList.Items.Add(noneItem);
        // The third list offers the one entity missing from the first two. For example, first
        // Customer and second Category leave only Company; None in either list disables the third.
        switch ((int)(EntityTypes)int.Parse(firstList.SelectedValue))
        {
          case EntityTypes.None:
            {
              thirdList.Enabled = false;
              break;
            }

          case EntityTypes.Customer:
            {
              switch ((int)(EntityTypes)int.Parse(secondList.SelectedValue))
              {
                case EntityTypes.None:
                  {
                    thirdList.Enabled = false;
                    break;
                  }

                case EntityTypes.Company:
                  {
                    thirdList.Items.Add(new ListItem(AssociatedCategoryText, EntityTypes.Category.ToString()));
                    break;
                  }

                case EntityTypes.Category:
                  {
                    thirdList.Items.Add(new ListItem(AssociatedCompanyText, EntityTypes.Company.ToString()));
                    break;
                  }
              }

              break;
            }

          case EntityTypes.Company:
            {
              switch ((int)(EntityTypes)int.Parse(secondList.SelectedValue))
              {
                case EntityTypes.None:
                  {
                    thirdList.Enabled = false;
                    break;
                  }

                case EntityTypes.Customer:
                  {
                    thirdList.Items.Add(new ListItem(AssociatedCategoryText, EntityTypes.Category.ToString()));

                    break;
                  }

                case EntityTypes.Category:
                  {
                    thirdList.Items.Add(new ListItem(AssociatedCustomerText, EntityTypes.Customer.ToString()));
                    break;
                  }
              }

              break;
            }

          case EntityTypes.Category:
            {
              switch ((int)(EntityTypes)int.Parse(secondList.SelectedValue))
              {
                case EntityTypes.None:
                  {
                    thirdList.Enabled = false;
                    break;
                  }
                case EntityTypes.Customer:
                  {
                    thirdList.Items.Add(new ListItem(AssociatedCompanyText, EntityTypes.Company.ToString()));
                    break;
                  }

               case EntityTypes.Company:
                  {
                    thirdList.Items.Add(new ListItem(AssociatedCustomerText, EntityTypes.Customer.ToString()));
                    break;
                  }
              }

              break;
            }
        }

        // A selection that does not fit the new pair falls back to the None entry added above.
        ListItem itemToSelect = thirdList.Items.FindByValue(valueToSelect);
        if (itemToSelect != null)
        {
          thirdList.SelectedIndex = thirdList.Items.IndexOf(itemToSelect);
        }
        else
        {
          thirdList.SelectedIndex = thirdList.Items.IndexOf(noneItem);
        }
      }
    }
    #endregion

    #region Members

    // The constants, the agreement field, the shared document and the controls are declared
    // once, in ServiceLevelAgreementPage.aspx.cs.

    /// <summary>
    /// These are the recipients' numbers as text, the values the recipient list items hold, so
    /// FindByValue in DisableOtn can match them exactly.
    /// </summary>
    private readonly string CUSTOMER_CC_OTN = IncidentNotificationRecipient.IncidentCustomerOthers.ToString();
    /// <summary>
    /// Holds the recipient value of the assignee's others-to-notify entry, as text to match
    /// ListItem values.
    /// </summary>
    private readonly string ASSIGNEE_CC_OTN = IncidentNotificationRecipient.IncidentAssigneeOthers.ToString();
    /// <summary>
    /// OTN holds the Customer recipient value, so DisableOtn also removes the Customer entry from
    /// every ListBox.
    /// </summary>
    private readonly string OTN = IncidentNotificationRecipient.Customer.ToString();
    /// <summary>
    /// Static, so one lock object is shared by all page instances and guards the single lazy load
    /// of the shared XML document.
    /// </summary>
    private static object _lock = new object();
    #endregion

    /// <summary>
    /// Gets or sets the current SLA.
    /// </summary>
    /// <value>The current SLA.</value>
    private ServiceLevelAgreement CurrentSLA
    {
      // Built at most once per page instance; later reads return the cached object and do not
      // query the service again.
      get
      {
        if (_currentSLA == null)
        {
          try
          {
            // The load span is built with true and passed to every load path below.
            ServiceLevelAgreementLoadSpan Span = new ServiceLevelAgreementLoadSpan(true);

            // get the data

            if (Page.IsPostBack)
            {
              // get it from the GUI page
              int id = int.Parse(txtID.Value);

              // An identifier of 0 in txtID means the SLA has not been saved, so an empty
              // in-memory object is built instead of one loaded from the service.
              if (id == 0)
              {
                _currentSLA = new ServiceLevelAgreement(id, Span);
              }
              else
              {
                _currentSLA = ServiceLevelAgreementService.Get(id, Span);
              }
            }
            else
            {
              // On the first request the query string decides: an ID loads that SLA, and no ID
              // builds a new one with identifier 0.
              if (Request.QueryString["ID"] != null)
              {
                _currentSLA = ServiceLevelAgreementService.Get(int.Parse(Request.QueryString["ID"]), Span);
              }
              else
              {
                _currentSLA = new ServiceLevelAgreement(0, Span);
              }
            }

            // Writing the identifier into the hidden field lets the next postback reload the same
            // SLA from txtID rather than from the query string.
            txtID.Value = _currentSLA.Identifier.ToString();
          }
          catch (Exception ex)
          {
            // Any failure, such as an ID that is not a number or a failed service call, is
            // published with the postback state and the identifier that was tried.
            FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Service Level Agreement", ex);
            fenvoliaEx.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
            if (Page.IsPostBack)
            {
              fenvoliaEx.AdditionalInformation.Add("Service Level Agreement Identifier", txtID.Value);
            }
            else
            {
              fenvoliaEx.AdditionalInformation.Add("Service Level Agreement Identifier", Request.QueryString["ID"]);
            }
            ExceptionManager.Publish(fenvoliaEx);
            // With endResponse true, Response.Redirect ends the current request, so the normal
            // return below is not reached after a failure.
            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
          }
        }

        return _currentSLA;
      }
      set
      {
        // The setter keeps txtID in step with the assigned SLA so later postbacks reload it;
        // assigning null leaves txtID unchanged and makes the next get load the SLA again.
        _currentSLA = value;
        if (_currentSLA != null)
        {
          txtID.Value = _currentSLA.Identifier.ToString();
        }
      }
    }


    /// <summary>
    /// CascadingDropDownDataDocument
    /// </summary>
    public static XmlDocument CascadingDropDownDataDocument
    {
      get
      {
        // The check and the load are both inside the lock, so two concurrent first requests cannot
        // both read the file.
        lock (_lock)
        {
          if (_document == null)
          {
            // The document is assigned to _document only after Load succeeds, so a failed load
            // leaves _document null and the next call tries again.
            XmlDocument document = new XmlDocument();
            // MapPath resolves the relative path against the current request, so the first call
            // needs a live HttpContext.
            document.Load(HttpContext.Current.Server.MapPath("../data/SlaApprovalDropDownOptions.xml"));
            _document = document;
          }
        }

        // _document is read after the lock is released; by then it has been set by this call or an
        // earlier one.
        return _document;
      }
    }

  }
}
