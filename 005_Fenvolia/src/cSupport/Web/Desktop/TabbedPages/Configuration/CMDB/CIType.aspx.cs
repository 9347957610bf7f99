/*
 * Edits one configuration item type through a server-side web form: its name, icon, statuses,
 * relationships, maintenance, warranty and lease tracking, notification recipients and custom
 * notification mappings. On the first request the type is loaded by the ID query value, or created
 * empty when there is none, and kept in the session under a key held in view state. Every postback
 * handler then reads and changes that same session object rather than reloading it. Page_Load
 * fills the controls once, grid and button handlers edit the object's collections between
 * requests, and the save handler copies the control values back, persists the type and redirects.
 * Relationship icons are uploaded, shrunk to fit 80 pixels and stored separately.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
  public partial class CIType : Fenvolia.cSupport.Web.UI.LicensedPageBase
  {
    #region SessionHandling

    /// <summary>
    /// View-state key under which each page instance keeps the name of its own session slot.
    /// </summary>
    private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

    /// <summary>
    /// The first access creates a new GUID string and stores it in view state. Because view state
    /// travels with each postback, later requests from the same page get the same key, while a
    /// second open copy of the page gets a different one, so two edits in one browser session do
    /// not share state.
    /// </summary>
    private string SessionKey
    {
      get
      {
        if (this.ViewState[SESSION_KEY] is string == false)
        {
          Guid sessionKey = Guid.NewGuid();
          this.ViewState.Add(SESSION_KEY, sessionKey.ToString());
        }
        return this.ViewState[SESSION_KEY] as string;
      }
    }

    /// <summary>
    /// Per-request cache of the page instance's session dictionary once it has been fetched.
    /// </summary>
    private ListDictionary _sessionItems;
    private ListDictionary SessionItems
    {
      get
      {
        // Looks up the dictionary stored in session under SessionKey. When it is missing or of
        // another type, a new empty one is stored in both the session and the field, so later
        // writes on this request and on following postbacks land in the same object.
        if (_sessionItems == null)
        {
          if (Session[this.SessionKey] is ListDictionary)
          {
            _sessionItems = Session[this.SessionKey] as ListDictionary;
          }
          else
          {
            Session[this.SessionKey] = _sessionItems = new ListDictionary();
          }
        }
        return _sessionItems;
      }
    }

    /// <summary>
    /// Per-request cache of the type being edited; the session copy is what survives between
    /// requests.
    /// </summary>
    private ConfigurationItemType _currentConfigurationItemType;
    /// <summary>
    /// Only a first, non-postback request builds the object, either from storage or as a new type.
    /// Postbacks take it from the session slot. A postback whose slot holds no type is redirected
    /// to the error page with the current path and query URL-encoded, and endResponse true stops
    /// the rest of the request.
    /// </summary>
    private ConfigurationItemType CurrentConfigurationItemType
    {
      get
      {
        if (this._currentConfigurationItemType == null)
        {
          if (this.Page.IsPostBack == false)
          {
            // When ID is present it must parse as an integer, or int.Parse throws; without it a
            // new unsaved type is edited.
            if (Request.QueryString["ID"] != null)
            {
              // The load span decides which related data the service fills: labels of the default
              // status, statuses and relationships, and the custom notification maps with their
              // subject, event, type and both recipient fields. The default relationship image's
              // bytes are not loaded, because this page only reads its identifier.
              ConfigurationItemTypeLoadSpan loadSpan = new ConfigurationItemTypeLoadSpan(true);
              loadSpan.DefaultRelationshipImage.ImageData.Load = false;
              loadSpan.DefaultStatus.Label.Load = true;
              loadSpan.Statuses.Label.Load = true;

              loadSpan.Relationships.Label.Load = true;
              loadSpan.Relationships.OppositeLabel.Load = true;

              loadSpan.CustomNotifications.Load = true;
               
              loadSpan.CustomNotifications.ConfigurationItemCustomNotification.Subject.Load = true;
              loadSpan.CustomNotifications.NotificationEvent.Load = true;
              loadSpan.CustomNotifications.Recipients.Load = true;
              loadSpan.CustomNotifications.MaintenanceWarrantyRecipients.Load = true;
              loadSpan.CustomNotifications.ConfigurationItemType.Load = true;

              this._currentConfigurationItemType = ConfigurationItemTypeService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
            }
            else
            {
              this._currentConfigurationItemType = new ConfigurationItemType();
            }

            // Stored for a new type too, so the postbacks that follow find it.
            this.SessionItems["CurrentConfigurationItemType"] = this._currentConfigurationItemType;
          }
          else if (this.SessionItems["CurrentConfigurationItemType"] is ConfigurationItemType)
          {
            this._currentConfigurationItemType = this.SessionItems["CurrentConfigurationItemType"] as ConfigurationItemType;
          }
          else
          {
            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
          }
        }
        return this._currentConfigurationItemType;
      }
      set
      {
        // Replacing the object also updates the session slot, so the next postback sees the
        // replacement.
        this._currentConfigurationItemType = value;
        this.SessionItems["CurrentConfigurationItemType"] = this._currentConfigurationItemType;
      }
    }


    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
      ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("CIType.aspx.js")));

      // Controls are filled only on the first request. On postbacks their values return through
      // view state and posted data, and the session object carries the edits.
      if (!this.IsPostBack)
      {
        this.InitFields();

        // A new type has no stored values to show, so only InitFields runs for it.
        if (!this.CurrentConfigurationItemType.IsNew)
        {
          this.LoadFieldValues();
        }
      }
    }

    /// <summary>
    /// Adjusts the option lists to global settings, binds the custom notification tree, and enables
    /// each recipient's custom notification picker only when that recipient is ticked for its
    /// event.
    /// </summary>
    private void InitFields()
    {
      LoadRelationshipViewerImagePicker();

      // When notifying others is off globally, the Others recipient is removed from all six
      // checkbox lists and its tree node is hidden under the initial-save, status-change and
      // work-history events. Each lookup goes through the first root node, then the event node by
      // value, then the recipient node by value, and expects every one of those nodes to exist.
      if (!SysConfig.Global.OthersToNotifyEnabled)
      {
        RemoveRecipient(ConfigurationItemRecipient.Others);
        this.uxTreeView_CustomNotifications.Nodes[0].Nodes.FindNodeByValue(ConfigurationItemNotificationEvent.OnInitialSave.ToString()).Nodes.FindNodeByValue(ConfigurationItemRecipient.Others.ToString()).Visible = false;
        this.uxTreeView_CustomNotifications.Nodes[0].Nodes.FindNodeByValue(ConfigurationItemNotificationEvent.OnStatusChange.ToString()).Nodes.FindNodeByValue(ConfigurationItemRecipient.Others.ToString()).Visible = false;
        this.uxTreeView_CustomNotifications.Nodes[0].Nodes.FindNodeByValue(ConfigurationItemNotificationEvent.OnWorkHistoryAdded.ToString()).Nodes.FindNodeByValue(ConfigurationItemRecipient.Others.ToString()).Visible = false;
      }

      // With assets disabled, the Asset choice is dropped from the associated item options, so it
      // can be neither ticked nor saved.
      if (!SysConfig.Asset.Enabled)
      {
        this.uxCheckBoxList_AssociatedItemOptions.Items.Remove(this.uxCheckBoxList_AssociatedItemOptions.Items.FindByValue(ConfigurationItemAssociatedItemTypes.Asset.ToString()));
      }

      // Binding creates the templated nodes first, so that FindControl below can reach each node's
      // combo box.
      this.uxTreeView_CustomNotifications.DataBind();

      // Only recipient nodes carry the combo box; for other nodes FindControl returns null and
      // they are skipped. A recipient node's value is its recipient bit, and its parent's value is
      // the event number.
      foreach (RadTreeNode item in this.uxTreeView_CustomNotifications.GetAllNodes())
      {
        var ddl = item.FindControl("uxDropDownList_CustomNotifications") as RadComboBox;

        if (ddl != null)
        {
          var notifEvent = (ConfigurationItemNotificationEvent)int.Parse(item.ParentNode.Value);
          bool recipientEnabled = false;
          // Tests the recipient's bit against the flag field for that event. Example:
          // NotifyOnInitialSave of 5 and a node value of 4 give 5 & 4 = 4, so the node is enabled;
          // a node value of 2 gives 0, so it is disabled. An event outside these six cases leaves
          // the node disabled.
          switch (int.Parse(item.ParentNode.Value))
          {
            case ConfigurationItemNotificationEvent.OnInitialSave:
              recipientEnabled = ((int)this.CurrentConfigurationItemType.NotifyOnInitialSave & int.Parse(item.Value)) > 0;
              break;
            case ConfigurationItemNotificationEvent.OnStatusChange:
              recipientEnabled = ((int)this.CurrentConfigurationItemType.NotifyOnStatusChange & int.Parse(item.Value)) > 0;
              break;
            case ConfigurationItemNotificationEvent.OnWorkHistoryAdded:
              recipientEnabled = ((int)this.CurrentConfigurationItemType.NotifyOnWorkHistoryAdded & int.Parse(item.Value)) > 0;
              break;
            case ConfigurationItemNotificationEvent.OnMaintenanceWindowApproaching:
              recipientEnabled = ((int)this.CurrentConfigurationItemType.MaintenanceWhoToNotify & int.Parse(item.Value)) > 0;
              break;
            case ConfigurationItemNotificationEvent.OnWarrantyWindowApproaching:
              recipientEnabled = ((int)this.CurrentConfigurationItemType.WarrantyWhoToNotify & int.Parse(item.Value)) > 0;
              break;
            case ConfigurationItemNotificationEvent.OnLeaseWindowApproaching:
              recipientEnabled = ((int)this.CurrentConfigurationItemType.LeaseWhoToNotify & int.Parse(item.Value)) > 0;
              break;
          }
          // The node and its combo are always enabled or disabled together.
          item.Enabled = recipientEnabled;
          ddl.Enabled = recipientEnabled;
        }
      }
    }

    /// <summary>
    /// Rebuilds the icon combo from every stored type image sorted by name, loading only the name
    /// and the default flag, not the image bytes. Each item's value is the image identifier:
    /// UpdateCurrentConfigurationItemType parses it as an integer, and the upload handler uses it
    /// to reselect a new image.
    /// </summary>
    private void LoadRelationshipViewerImagePicker()
    {
      this.uxRadComboBox_Icon.Items.Clear();

      var query = new EntityQuery();
      query.SortExpression = "Name ASC";
      var loadSpan = new ConfigurationItemTypeImageLoadSpan(false);
      loadSpan.Name.Load = true;
      loadSpan.IsDefault.Load = true;

      this.uxRadComboBox_Icon.Items.Clear();
      RadComboBoxItem newItem = null;
      foreach (var image in ConfigurationItemTypeImageCollectionService.Get(query, loadSpan))
      {
        newItem = new RadComboBoxItem(image.Name, image.Identifier.ToString());
        // Default images get a DisplayValue attribute of none and the others get inline; the
        // attribute travels with the item to the client.
        newItem.Attributes.Add("DisplayValue", image.IsDefault ? "none" : "inline");
        this.uxRadComboBox_Icon.Items.Add(newItem);
        newItem.DataBind();
      }
    }

    /// <summary>
    /// Copies the stored type into the controls on the first request. It must run after InitFields,
    /// because it relies on the bound notification tree and on the option lists that InitFields has
    /// already trimmed.
    /// </summary>
    private void LoadFieldValues()
    {
      // name
      this.uxTextBox_Name.Text = this.CurrentConfigurationItemType.Name;
      // The hidden field carries the custom field collection identifier back to the save handler,
      // and the iframe edits the collection with that same identifier.
      this.uxHiddenField_CustomFieldCollectionId.Value = this.CurrentConfigurationItemType.CustomFieldCollectionIdentifier.ToString();
      this.uxIFrame_CustomFields.Attributes["src"] = "../../../../Configuration/options/resources/CustomFieldsIframe.aspx?ID=" + this.CurrentConfigurationItemType.CustomFieldCollectionIdentifier.ToString();

      this.LoadDefaultStatusList();
      this.uxToggleButton_RequireWorkHistory.On = this.CurrentConfigurationItemType.RequireWorkHistoryOnSave;
      this.uxToggleButton_UseAssociatedItem.On = this.CurrentConfigurationItemType.AssociatedItemEnabled;
      this.uxToggleButton_RequireAssociatedItem.On = this.CurrentConfigurationItemType.AssociatedItemRequired;

      // Each list item's value is one flag bit, and an item is ticked when the stored flags share
      // that bit.
      foreach (ListItem item in this.uxCheckBoxList_AssociatedItemOptions.Items)
      {
        var value = int.Parse(item.Value);
        item.Selected = ((this.CurrentConfigurationItemType.AvailableAssociatedItemTypes & (ConfigurationItemAssociatedItemTypes)value) > 0);
      }

      foreach (ListItem item in this.uxCheckBoxList_OptionalFields.Items)
      {
        var value = int.Parse(item.Value);
        item.Selected = ((this.CurrentConfigurationItemType.OptionalFields & (ConfigurationItemTypeOptionalFields)value) > 0);
      }

      // Both the single-event and the all-events checkbox sets receive the same recipient flags.
      this.InitNotificationTab();

      // The three tracking toggles mirror the maintenance, warranty and lease bits of
      // OptionalFields. On save those bits are read from the optional fields checkbox list, not
      // from these toggles.
      this.uxToggleButton_TrackMaintInfo.On = (this.CurrentConfigurationItemType.OptionalFields & ConfigurationItemTypeOptionalFields.Maintenance) > 0;
      this.uxToggleButton_TrackWarrantyInfo.On = (this.CurrentConfigurationItemType.OptionalFields & ConfigurationItemTypeOptionalFields.Warranty) > 0;
      this.uxToggleButton_TrackLeaseInfo.On = (this.CurrentConfigurationItemType.OptionalFields & ConfigurationItemTypeOptionalFields.Lease) > 0;
      foreach (ListItem item in this.uxCheckBoxList_MaintWhoToNotify.Items)
      {
        var value = int.Parse(item.Value);
        item.Selected = ((this.CurrentConfigurationItemType.MaintenanceWhoToNotify & (ConfigurationItemMaintenanceWarrantyRecipient)value) > 0);
      }
      foreach (ListItem item in this.uxCheckBoxList_WarrantyWhoToNotify.Items)
      {
        var value = int.Parse(item.Value);
        item.Selected = ((this.CurrentConfigurationItemType.WarrantyWhoToNotify & (ConfigurationItemMaintenanceWarrantyRecipient)value) > 0);
      }
      foreach (ListItem item in this.uxCheckBoxList_LeaseWhoToNotify.Items)
      {
        var value = int.Parse(item.Value);
        item.Selected = ((this.CurrentConfigurationItemType.LeaseWhoToNotify & (ConfigurationItemMaintenanceWarrantyRecipient)value) > 0);
      }
      // Intervals and thresholds are shown as plain integers, and the save reads them back with
      // TryParse.
      this.uxTextBox_DefaultMaintInterval.Text = this.CurrentConfigurationItemType.MaintenanceDefaultInterval.ToString();
      this.uxTextBox_OtherMaintEmailRecips.Text = this.CurrentConfigurationItemType.MaintenanceOtherEmail;
      this.uxTextBox_MaintExpirationThreshold.Text = this.CurrentConfigurationItemType.MaintenanceExpirationDays.ToString();
      this.uxTextBox_DefaultWarrantyInterval.Text = this.CurrentConfigurationItemType.WarrantyDefaultInterval.ToString();
      this.uxTextBox_OtherWarrantyEmailRecips.Text = this.CurrentConfigurationItemType.WarrantyOtherEmail;
      this.uxTextBox_WarrantyExpirationThreshold.Text = this.CurrentConfigurationItemType.WarrantyExpirationDays.ToString();
      this.uxTextBox_DefaultLeaseInterval.Text = this.CurrentConfigurationItemType.LeaseDefaultInterval.ToString();
      this.uxTextBox_OtherLeaseEmailRecips.Text = this.CurrentConfigurationItemType.LeaseOtherEmail;
      this.uxTextBox_LeaseExpirationThreshold.Text = this.CurrentConfigurationItemType.LeaseExpirationDays.ToString();

      // The icon is selected only when its identifier is among the images just loaded into the
      // combo; otherwise nothing is selected here.
      var selectedItem = this.uxRadComboBox_Icon.FindItemByValue(this.CurrentConfigurationItemType.DefaultRelationshipImage.Identifier.ToString());
      if (selectedItem != null)
      {
        selectedItem.Selected = true;
      }

      // relationships
      foreach (ConfigurationItemRelationship association in this.CurrentConfigurationItemType.Relationships)
      {
        this.uxGridView_AllRelationships.RowSelector.PreSelectedValues.Add(association.Identifier.ToString());
      }

      // statuses
      foreach (ConfigurationItemStatus status in this.CurrentConfigurationItemType.Statuses)
      {
        this.uxGridView_AllStatuses.RowSelector.PreSelectedValues.Add(status.Identifier.ToString());
      }
      // custom notification control
      foreach (RadTreeNode item in this.uxTreeView_CustomNotifications.GetAllNodes())
      {
        var ddl = item.FindControl("uxDropDownList_CustomNotifications") as RadComboBox;

        if (ddl != null)
        {
          var notifEvent = (ConfigurationItemNotificationEvent)int.Parse(item.ParentNode.Value);
          ConfigurationItemTypeCustomNotificationMap currentCustomNotificationMapByEvent;
          var customNotificationMapCollection = this.CurrentConfigurationItemType.CustomNotifications;
          // Maintenance, warranty and lease window events keep their recipient in
          // MaintenanceWarrantyRecipients, and the other events keep it in Recipients. The match
          // therefore compares the node value with the field used by the event's family, and both
          // sides are compared as decimal strings of the integer values.
          var customNotificationMap = (notifEvent == ConfigurationItemNotificationEvent.OnMaintenanceWindowApproaching || notifEvent == ConfigurationItemNotificationEvent.OnWarrantyWindowApproaching || notifEvent == ConfigurationItemNotificationEvent.OnLeaseWindowApproaching)
            ? customNotificationMapCollection.Find((map) => { return ((int)map.MaintenanceWarrantyRecipients).ToString() == item.Value && ((int)map.NotificationEvent).ToString() == item.ParentNode.Value; })
            : customNotificationMapCollection.Find((map) => { return ((int)map.Recipients).ToString() == item.Value && ((int)map.NotificationEvent).ToString() == item.ParentNode.Value; });

          currentCustomNotificationMapByEvent = customNotificationMap;

          if (currentCustomNotificationMapByEvent != null)
          {
            ddl.ClearSelection();
            // If the mapped notification is not among the combo's items, an item is added from its
            // subject and identifier, so the stored choice can still be selected.
            RadComboBoxItem selectedNotificationItem = ddl.Items.FindItemByValue(currentCustomNotificationMapByEvent.ConfigurationItemCustomNotification.Identifier.ToString());
            if (selectedNotificationItem == null)
            {
              selectedNotificationItem = new RadComboBoxItem(currentCustomNotificationMapByEvent.ConfigurationItemCustomNotification.Subject, currentCustomNotificationMapByEvent.ConfigurationItemCustomNotification.Identifier.ToString());
              ddl.Items.Add(selectedNotificationItem);
            }

            selectedNotificationItem.Selected = true;
          }
          else
          {
            // Without a map, the enabled state is recomputed exactly as in InitFields; nodes that
            // have a map keep the state InitFields gave them.
            bool recipientEnabled = false;
            switch (int.Parse(item.ParentNode.Value))
            {
              case ConfigurationItemNotificationEvent.OnInitialSave:
                recipientEnabled = ((int)this.CurrentConfigurationItemType.NotifyOnInitialSave & int.Parse(item.Value)) > 0;
                break;
              case ConfigurationItemNotificationEvent.OnStatusChange:
                recipientEnabled = ((int)this.CurrentConfigurationItemType.NotifyOnStatusChange & int.Parse(item.Value)) > 0;
                break;
              case ConfigurationItemNotificationEvent.OnWorkHistoryAdded:
                recipientEnabled = ((int)this.CurrentConfigurationItemType.NotifyOnWorkHistoryAdded & int.Parse(item.Value)) > 0;
                break;
              case ConfigurationItemNotificationEvent.OnMaintenanceWindowApproaching:
                recipientEnabled = ((int)this.CurrentConfigurationItemType.MaintenanceWhoToNotify & int.Parse(item.Value)) > 0;
                break;
              case ConfigurationItemNotificationEvent.OnWarrantyWindowApproaching:
                recipientEnabled = ((int)this.CurrentConfigurationItemType.WarrantyWhoToNotify & int.Parse(item.Value)) > 0;
                break;
              case ConfigurationItemNotificationEvent.OnLeaseWindowApproaching:
                recipientEnabled = ((int)this.CurrentConfigurationItemType.LeaseWhoToNotify & int.Parse(item.Value)) > 0;
                break;
            }
            item.Enabled = recipientEnabled;
            ddl.Enabled = recipientEnabled;

          }
        }
      }
    }

    /// <summary>
    /// Rebinds the default status list from the type's current statuses and keeps the earlier
    /// choice where it still exists. It runs on first load and after statuses are added or removed.
    /// Example: with status 7 selected, removing status 3 keeps 7 selected. Removing 7 falls back
    /// to the type's stored default status, and if that is gone as well, nothing is selected.
    /// </summary>
    private void LoadDefaultStatusList()
    {
      // Read before Items.Clear wipes the selection.
      string previousSelectedValue = this.uxDropDownList_DefaultStatus.SelectedValue;

      this.uxDropDownList_DefaultStatus.Items.Clear();
      this.uxDropDownList_DefaultStatus.DataSource = this.CurrentConfigurationItemType.Statuses;
      this.uxDropDownList_DefaultStatus.DataTextField = "Label";
      this.uxDropDownList_DefaultStatus.DataValueField = "Identifier";
      this.uxDropDownList_DefaultStatus.DataBind();

      ListItem selectedItem = this.uxDropDownList_DefaultStatus.Items.FindByValue(previousSelectedValue);
      if (selectedItem == null)
      {
        selectedItem = this.uxDropDownList_DefaultStatus.Items.FindByValue(this.CurrentConfigurationItemType.DefaultStatus.Identifier.ToString());
      }
      if (selectedItem != null)
      {
        selectedItem.Selected = true;
      }
    }

    /// <summary>
    /// Copies the controls into the session object, saves it, and on success refreshes the global
    /// configuration and redirects to the list page. The custom field collection identifier is
    /// captured before the copy, so a change arriving through the hidden field can be detected.
    /// </summary>
    protected void uxButton_Save_Click(object sender, EventArgs e)
    {
      var originalCustomFieldIdentifier = this.CurrentConfigurationItemType.CustomFieldCollectionIdentifier;

      this.UpdateCurrentConfigurationItemType();

      bool customFieldCollectionChanged = originalCustomFieldIdentifier != this.CurrentConfigurationItemType.CustomFieldCollectionIdentifier;

      try
      {
        ConfigurationItemTypeService.Save(this.CurrentConfigurationItemType);
        // A newly linked custom field collection is saved with PendingDeletion set to false, so it
        // is marked as kept.
        if (customFieldCollectionChanged)
        {
          var customFieldCollection = new CustomFieldCollection(this.CurrentConfigurationItemType.CustomFieldCollectionIdentifier);
          customFieldCollection.PendingDeletion = false;
          CustomFieldCollectionService.Save(customFieldCollection);
        }

        // The redirect with endResponse true ends the request here on success.
        SysConfig.Refresh();
        this.Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=cmdbTypes", true);
      }
      catch (DuplicateEntryException duplicateEx)
      {
        // On a duplicate name the user stays on the page and sees an alert naming the clashing
        // value, JavaScript-encoded. The session object keeps the edits already copied into it.
        ScriptManager.RegisterClientScriptBlock((System.Web.UI.Page)this, this.GetType(), "duplicateEntryJS", string.Format("alert('A configuration item type with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateEx.Parameters.Get("Name")))), true);
      }
    }

    /// <summary>
    /// Writes every control value back into the session object. Flag fields are rebuilt from their
    /// checkbox lists with GetSelectedNotifRecipients, and sections that are switched off have
    /// their fields reset so their old values are not saved.
    /// </summary>
    private void UpdateCurrentConfigurationItemType()
    {
      this.CurrentConfigurationItemType.Name = this.uxTextBox_Name.Text;
      // The icon combo must have a selected value that parses as an integer, or int.Parse throws.
      this.CurrentConfigurationItemType.DefaultRelationshipImage = new ConfigurationItemTypeImage(int.Parse(this.uxRadComboBox_Icon.SelectedValue));

      // A missing or unparsable identifier yields 0, and 0 leaves the existing identifier
      // unchanged.
      int customFieldCollectionId = 0;
      int.TryParse(this.uxHiddenField_CustomFieldCollectionId.Value, out customFieldCollectionId);

      if (customFieldCollectionId != 0)
      {
        this.CurrentConfigurationItemType.CustomFieldCollectionIdentifier = customFieldCollectionId;
      }

      // The default status changes only when a non-empty entry is selected; otherwise the stored
      // one is kept.
      if (this.uxDropDownList_DefaultStatus.SelectedItem != null && this.uxDropDownList_DefaultStatus.SelectedValue != string.Empty)
      {
        this.CurrentConfigurationItemType.DefaultStatus = new ConfigurationItemStatus(int.Parse(this.uxDropDownList_DefaultStatus.SelectedValue));
      }

      this.CurrentConfigurationItemType.RequireWorkHistoryOnSave = this.uxToggleButton_RequireWorkHistory.On;
      this.CurrentConfigurationItemType.AssociatedItemEnabled = this.uxToggleButton_UseAssociatedItem.On;
      // When associated items are turned off, the required flag and the allowed types are cleared
      // whatever the controls show.
      if (this.CurrentConfigurationItemType.AssociatedItemEnabled)
      {
        this.CurrentConfigurationItemType.AssociatedItemRequired = this.uxToggleButton_RequireAssociatedItem.On;
        this.CurrentConfigurationItemType.AvailableAssociatedItemTypes 
          = (ConfigurationItemAssociatedItemTypes)GetSelectedNotifRecipients(this.uxCheckBoxList_AssociatedItemOptions);
      }
      else
      {
        this.CurrentConfigurationItemType.AssociatedItemRequired = false;
        this.CurrentConfigurationItemType.AvailableAssociatedItemTypes = 0;
      }

      this.CurrentConfigurationItemType.OptionalFields = (ConfigurationItemTypeOptionalFields)GetSelectedNotifRecipients(this.uxCheckBoxList_OptionalFields);

      #region NotificationTab sync logic

      // Only one of the two recipient checkbox sets holds the latest edits: the single-event set
      // when its panel shows, and otherwise the all-events set. When the summary panel shows, the
      // summary handler has already synced both sets, so the all-events set read here matches the
      // single-event set.
      if (this.uxPanel_ViewSingle.Visible)
      {
        this.CurrentConfigurationItemType.NotifyOnInitialSave = (ConfigurationItemRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_Creation);
        this.CurrentConfigurationItemType.NotifyOnStatusChange = (ConfigurationItemRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged);
        this.CurrentConfigurationItemType.NotifyOnWorkHistoryAdded = (ConfigurationItemRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory);
      }
      else
      {
        this.CurrentConfigurationItemType.NotifyOnInitialSave = (ConfigurationItemRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_Creation1);
        this.CurrentConfigurationItemType.NotifyOnStatusChange = (ConfigurationItemRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged1);
        this.CurrentConfigurationItemType.NotifyOnWorkHistoryAdded = (ConfigurationItemRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory1);
      }

      #endregion

      // Each tracked section (maintenance, warranty, lease) is gated by its OptionalFields bit.
      // When the bit is set, numbers go through TryParse, so blank or non-numeric text becomes 0.
      // When it is clear, every field of the section is zeroed or emptied.
      if ((this.CurrentConfigurationItemType.OptionalFields & ConfigurationItemTypeOptionalFields.Maintenance) > 0)
      {
        int defaultInterval = 0;
        int.TryParse(this.uxTextBox_DefaultMaintInterval.Text, out defaultInterval);
        this.CurrentConfigurationItemType.MaintenanceDefaultInterval = defaultInterval;
        int expireThreshold = 0;
        int.TryParse(this.uxTextBox_MaintExpirationThreshold.Text, out expireThreshold);
        this.CurrentConfigurationItemType.MaintenanceExpirationDays = expireThreshold;
        this.CurrentConfigurationItemType.MaintenanceOtherEmail = this.uxTextBox_OtherMaintEmailRecips.Text;
        this.CurrentConfigurationItemType.MaintenanceWhoToNotify = (ConfigurationItemMaintenanceWarrantyRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_MaintWhoToNotify);
      }
      else
      {
        this.CurrentConfigurationItemType.MaintenanceDefaultInterval = 0;
        this.CurrentConfigurationItemType.MaintenanceExpirationDays = 0;
        this.CurrentConfigurationItemType.MaintenanceOtherEmail = string.Empty;
        this.CurrentConfigurationItemType.MaintenanceWhoToNotify = 0;
      }

      if ((this.CurrentConfigurationItemType.OptionalFields & ConfigurationItemTypeOptionalFields.Warranty) > 0)
      {
        int defaultInterval = 0;
        int.TryParse(this.uxTextBox_DefaultWarrantyInterval.Text, out defaultInterval);
        this.CurrentConfigurationItemType.WarrantyDefaultInterval = defaultInterval;
        int expireThreshold = 0;
        int.TryParse(this.uxTextBox_WarrantyExpirationThreshold.Text, out expireThreshold);
        this.CurrentConfigurationItemType.WarrantyExpirationDays = expireThreshold;
        this.CurrentConfigurationItemType.WarrantyOtherEmail = this.uxTextBox_OtherWarrantyEmailRecips.Text;
        this.CurrentConfigurationItemType.WarrantyWhoToNotify = (ConfigurationItemMaintenanceWarrantyRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_WarrantyWhoToNotify);
      }
      else
      {
        this.CurrentConfigurationItemType.WarrantyDefaultInterval = 0;
        this.CurrentConfigurationItemType.WarrantyExpirationDays = 0;
        this.CurrentConfigurationItemType.WarrantyOtherEmail = string.Empty;
        this.CurrentConfigurationItemType.WarrantyWhoToNotify = 0;
      }

      if ((this.CurrentConfigurationItemType.OptionalFields & ConfigurationItemTypeOptionalFields.Lease) > 0)
      {
        int defaultInterval = 0;
        int.TryParse(this.uxTextBox_DefaultLeaseInterval.Text, out defaultInterval);
        this.CurrentConfigurationItemType.LeaseDefaultInterval = defaultInterval;
        int expireThreshold = 0;
        int.TryParse(this.uxTextBox_LeaseExpirationThreshold.Text, out expireThreshold);
        this.CurrentConfigurationItemType.LeaseExpirationDays = expireThreshold;
        this.CurrentConfigurationItemType.LeaseOtherEmail = this.uxTextBox_OtherLeaseEmailRecips.Text;
        this.CurrentConfigurationItemType.LeaseWhoToNotify = (ConfigurationItemMaintenanceWarrantyRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_LeaseWhoToNotify);
      }
      else
      {
        this.CurrentConfigurationItemType.LeaseDefaultInterval = 0;
        this.CurrentConfigurationItemType.LeaseExpirationDays = 0;
        this.CurrentConfigurationItemType.LeaseOtherEmail = string.Empty;
        this.CurrentConfigurationItemType.LeaseWhoToNotify = 0;
      }

      // upddate custom notifications
      foreach (RadTreeNode item in this.uxTreeView_CustomNotifications.GetAllNodes())
      {
        var ddl = item.FindControl("uxDropDownList_CustomNotifications") as RadComboBox;

        if (ddl != null)
        {
          int recipentValue = int.Parse(item.Value);
          int notificationEventValue = int.Parse(item.ParentNode.Value);
          var notifEvent = (ConfigurationItemNotificationEvent)notificationEventValue;
          // Finds the index of the map for this event and recipient, matching the recipient
          // against the field of the event's family as LoadFieldValues does; the result is -1 when
          // no such map exists.
          int indexOfAssociatedMap = (notifEvent == ConfigurationItemNotificationEvent.OnMaintenanceWindowApproaching || notifEvent == ConfigurationItemNotificationEvent.OnWarrantyWindowApproaching || notifEvent == ConfigurationItemNotificationEvent.OnLeaseWindowApproaching)
            ? this.CurrentConfigurationItemType.CustomNotifications.FindIndex(
            (map) =>
            {
              return ((int)map.MaintenanceWarrantyRecipients) == recipentValue && ((int)map.NotificationEvent) == notificationEventValue;
            }) : this.CurrentConfigurationItemType.CustomNotifications.FindIndex(
            (map) =>
            {
              return ((int)map.Recipients) == recipentValue && ((int)map.NotificationEvent) == notificationEventValue;
            });

          if (indexOfAssociatedMap > -1 && ddl.SelectedValue != "0")
          {
            var associatedMap = this.CurrentConfigurationItemType.CustomNotifications[indexOfAssociatedMap];
            // The map receives a fresh reference that holds only the chosen identifier.
            associatedMap.ConfigurationItemCustomNotification = new ConfigurationItemCustomNotification(int.Parse(ddl.SelectedValue));

            // force an update
            if (associatedMap.ConfigurationItemCustomNotification.LoadSpan.State == LoadSpanState.Dirty)
            {
              // The dirty state is set on the map and on the whole collection as well, not only on
              // the nested reference.
              associatedMap.LoadSpan.SetState(LoadSpanState.Dirty);
              this.CurrentConfigurationItemType.CustomNotifications.LoadSpan.SetState(LoadSpanState.Dirty);
            }

          }
          else if (indexOfAssociatedMap > -1)
          {
            // RemoveAt shifts later maps down, but each node searches the collection again, so an
            // index found for an earlier node is never reused.
            this.CurrentConfigurationItemType.CustomNotifications.RemoveAt(indexOfAssociatedMap);
          }
          else if (ddl.SelectedValue != "0")
          {
            var newMap = new ConfigurationItemTypeCustomNotificationMap();
            newMap.ConfigurationItemCustomNotification = new ConfigurationItemCustomNotification(int.Parse(ddl.SelectedValue));
            // The new map refers to the type by its identifier only.
            newMap.ConfigurationItemType = new ConfigurationItemType(this.CurrentConfigurationItemType.Identifier);
            newMap.NotificationEvent = (ConfigurationItemNotificationEvent)notificationEventValue;

            // The recipient value goes into the field of the event's family, and the other field
            // is set to None. This matches how LoadFieldValues and the lookup above find maps.
            if (notifEvent == ConfigurationItemNotificationEvent.OnMaintenanceWindowApproaching || notifEvent == ConfigurationItemNotificationEvent.OnWarrantyWindowApproaching || notifEvent == ConfigurationItemNotificationEvent.OnLeaseWindowApproaching)
            {
              newMap.Recipients = ConfigurationItemRecipient.None;
              newMap.MaintenanceWarrantyRecipients = (ConfigurationItemMaintenanceWarrantyRecipient)recipentValue;
            }
            else
            {
              newMap.Recipients = (ConfigurationItemRecipient)recipentValue;
              newMap.MaintenanceWarrantyRecipients = ConfigurationItemMaintenanceWarrantyRecipient.None;
            }

            this.CurrentConfigurationItemType.CustomNotifications.Add(newMap);

          }
        }
      }

    }

    /// <summary>
    /// Fills both checkbox sets from the same stored flags, so the single-event and all-events
    /// views start in agreement. The maintenance, warranty and lease lists are filled separately in
    /// LoadFieldValues.
    /// </summary>
    private void InitNotificationTab()
    {
      this.SetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory, (int)this.CurrentConfigurationItemType.NotifyOnWorkHistoryAdded);
      this.SetSelectedNotifRecipients(this.uxCheckBoxList_Creation, (int)this.CurrentConfigurationItemType.NotifyOnInitialSave);
      this.SetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged, (int)this.CurrentConfigurationItemType.NotifyOnStatusChange);

      this.SetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory1, (int)this.CurrentConfigurationItemType.NotifyOnWorkHistoryAdded);
      this.SetSelectedNotifRecipients(this.uxCheckBoxList_Creation1, (int)this.CurrentConfigurationItemType.NotifyOnInitialSave);
      this.SetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged1, (int)this.CurrentConfigurationItemType.NotifyOnStatusChange);

    }

    protected void uxLinkButton_ViewSingle_Click(object sender, EventArgs e)
    {
      // Before the single-event view appears, ticks made in the all-events view are copied into
      // it. Coming from the summary needs no copy, because showing the summary already synced both
      // sets.
      if (this.uxPanel_ViewAll.Visible)
      {
        this.SyncCheckBoxes(true);
      }

      this.uxPanel_ViewSingle.Visible = true;
      this.uxPanel_ViewAll.Visible = false;
      this.uxPanel_SelectionSummary.Visible = false;
    }

    protected void uxLinkButton_ViewAll_Click(object sender, EventArgs e)
    {
      // Mirrors the single-view handler, copying single-event ticks into the all-events lists
      // before that view appears.
      if (this.uxPanel_ViewSingle.Visible)
      {
        this.SyncCheckBoxes(false);
      }

      this.uxPanel_ViewSingle.Visible = false;
      this.uxPanel_ViewAll.Visible = true;
      this.uxPanel_SelectionSummary.Visible = false;
    }

    private void InitSummary()
    {
      // Chooses which set to summarize from the panel visibility before the summary handler
      // changes it; after that handler's sync, both sets hold the same ticks.
      if (this.uxPanel_ViewAll.Visible == false)
      {
        this.BuildSummary(this.uxCheckBoxList_AddWorkHistory, this.uxLabel_AddWorkHistorySelectionSummary);
        this.BuildSummary(this.uxCheckBoxList_Creation, this.uxLabel_CreationSelectionSummary);
        this.BuildSummary(this.uxCheckBoxList_StatusChanged, this.uxLabel_StatusChangedSelectionSummary);
      }
      else
      {
        this.BuildSummary(this.uxCheckBoxList_AddWorkHistory1, this.uxLabel_AddWorkHistorySelectionSummary);
        this.BuildSummary(this.uxCheckBoxList_Creation1, this.uxLabel_CreationSelectionSummary);
        this.BuildSummary(this.uxCheckBoxList_StatusChanged1, this.uxLabel_StatusChangedSelectionSummary);
      }
    }

    /// <summary>
    /// Joins the texts of ticked items with ", " and trims the trailing separator. Example: ticked
    /// items A and C give "A, C, ", which is trimmed to "A, C". TrimEnd also strips any commas or
    /// spaces that end the last item's own text. With no ticks, a fixed message is shown instead.
    /// </summary>
    private void BuildSummary(CheckBoxList list, Label label)
    {
      string notifRecipients = string.Empty;
      foreach (ListItem item in list.Items)
      {
        if (item.Selected)
        {
          notifRecipients += item.Text + ", ";
        }
      }

      if (notifRecipients.Length > 0)
      {
        notifRecipients = notifRecipients.TrimEnd(new char[] { ',', ' ' });
        label.Text = notifRecipients;
      }
      else
      {
        label.Text = "No recipients selected.";
      }
    }

    /// <summary>
    /// Takes a recipient choice out of all six event lists, single-event and all-events alike, so
    /// it can be neither shown nor ticked. The value is the recipient's integer as text, which is
    /// the form the list item values use.
    /// </summary>
    private void RemoveRecipient(ConfigurationItemRecipient recipient)
    {
      var recipientValue = ((int)recipient).ToString();

      RemoveValueFromList(recipientValue, this.uxCheckBoxList_AddWorkHistory);
      RemoveValueFromList(recipientValue, this.uxCheckBoxList_AddWorkHistory1);
      RemoveValueFromList(recipientValue, this.uxCheckBoxList_Creation);
      RemoveValueFromList(recipientValue, this.uxCheckBoxList_Creation1);
      RemoveValueFromList(recipientValue, this.uxCheckBoxList_StatusChanged);
      RemoveValueFromList(recipientValue, this.uxCheckBoxList_StatusChanged1);
    }

    private void RemoveValueFromList(string value, CheckBoxList control)
    {
      ListItem itemToRemove = null;
      itemToRemove = control.Items.FindByValue(value);
      // A value that is not in the list is ignored.
      if (itemToRemove != null)
      {
        control.Items.Remove(itemToRemove);
      }
    }

    /// <summary>
    /// true copies the all-events lists into the single-event lists, and false copies the other
    /// way. Each copy passes through the combined flag value, so items are matched by bit, not by
    /// position.
    /// </summary>
    private void SyncCheckBoxes(bool useValuesFromAllView)
    {
      if (useValuesFromAllView)
      {
        this.SetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory, this.GetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory1));
        this.SetSelectedNotifRecipients(this.uxCheckBoxList_Creation, this.GetSelectedNotifRecipients(this.uxCheckBoxList_Creation1));
        this.SetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged, this.GetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged1));
      }
      else
      {
        this.SetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory1, this.GetSelectedNotifRecipients(this.uxCheckBoxList_AddWorkHistory));
        this.SetSelectedNotifRecipients(this.uxCheckBoxList_Creation1, this.GetSelectedNotifRecipients(this.uxCheckBoxList_Creation));
        this.SetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged1, this.GetSelectedNotifRecipients(this.uxCheckBoxList_StatusChanged));
      }
    }

    #endregion

    protected void uxDropDownList_Events_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Shows the single-event list for the chosen event: index 0 is creation, 1 is status change
      // and 2 is work history added. This depends on the drop-down's item order, and any other
      // index hides all three lists.
      this.uxCheckBoxList_AddWorkHistory.Visible = this.uxDropDownList_Events.SelectedIndex == 2;
      this.uxCheckBoxList_Creation.Visible = this.uxDropDownList_Events.SelectedIndex == 0;
      this.uxCheckBoxList_StatusChanged.Visible = this.uxDropDownList_Events.SelectedIndex == 1;
    }

    protected void uxLinkButton_ViewSummary_Click(object sender, EventArgs e)
    {
      // Syncs from whichever edit panel is showing into the other set, builds the summary, then
      // shows only the summary panel. If the summary is already showing, no sync runs and the
      // summary is rebuilt from the single-event lists.
      if (this.uxPanel_ViewSingle.Visible)
      {
        this.SyncCheckBoxes(false);
      }

      else if (this.uxPanel_ViewAll.Visible)
      {
        this.SyncCheckBoxes(true);
      }

      this.InitSummary();
      this.uxPanel_SelectionSummary.Visible = true;
      this.uxPanel_ViewAll.Visible = false;
      this.uxPanel_ViewSingle.Visible = false;
    }

    /// <summary>
    /// ORs the integer values of all ticked items into one flag value. Example: ticked items with
    /// values 1, 2 and 8 give 11, and no ticks give 0. Every item value must parse as an integer,
    /// or int.Parse throws. It is used for recipient, optional field and associated item lists
    /// alike.
    /// </summary>
    private int GetSelectedNotifRecipients(ListControl recipientList)
    {
      int recipients = 0;
      foreach (ListItem item in recipientList.Items)
      {
        if (item.Selected)
        {
          recipients |= int.Parse(item.Value);
        }
      }

      return recipients;
    }

    /// <summary>
    /// Ticks exactly the items whose value shares a bit with the given flags and unticks the rest.
    /// Example: flags of 11 tick items 1, 2 and 8 and untick item 4. An item valued 0 is never
    /// ticked.
    /// </summary>
    private void SetSelectedNotifRecipients(ListControl recipientList, int recipients)
    {
      foreach (ListItem item in recipientList.Items)
      {
        if ((recipients & int.Parse(item.Value)) > 0)
        {
          item.Selected = true;
        }
        else
        {
          item.Selected = false;
        }
      }
    }

    #region Grids

    // relationship grid
    protected void uxLinkButton_RemoveRelationship_Click(object sender, EventArgs e)
    {
      // Removes the ticked relationships but never the last one. The count is checked before each
      // removal, so ticking all three of three relationships removes two of them and shows the
      // message for the last one processed. Each removal also clears that row's pre-selection in
      // the full grid.
      bool showMessage = false;

      foreach (string identifier in this.uxGridView_Relationships.RowSelector.SelectedValues)
      {
        if (this.CurrentConfigurationItemType.Relationships.Count == 1)
        {
          showMessage = true;
        }
        else
        {
          var relationshipToRemoveIdentifier = int.Parse(identifier);
          var relationshipToRemove = this.CurrentConfigurationItemType.Relationships.Find((relationship) =>
          {
            if (relationship.Identifier == relationshipToRemoveIdentifier)
            {
              return true;
            }

            return false;
          });

          if (relationshipToRemove != null)
          {
            // The relationship is first moved from its position to the last one, using the same
            // service call as the position drop-down, so the positions left behind stay in
            // sequence after the removal.
            Fenvolia.cSupport.Services.ConfigurationItemTypeService.UpdateRelationshipPositions(relationshipToRemove.Position, this.CurrentConfigurationItemType.Relationships.Count, this.CurrentConfigurationItemType.Relationships);

            this.CurrentConfigurationItemType.Relationships.Remove(relationshipToRemove);
            this.uxGridView_AllRelationships.RowSelector.PreSelectedValues.Remove(identifier);
          }
        }
      }

      this.uxGridView_Relationships.RowSelector.ClearSelectedRows(this.uxGridView_Relationships);
      this.uxGridView_Relationships.DataBind();

      if (showMessage == true)
      {
        ScriptManager.RegisterStartupScript((System.Web.UI.Page)this, this.GetType(), "relationshipRequired", "alert('At least one Relationship must be associated with this Configuration Item Type.');", true);
      }
      
    }

    /// <summary>
    /// Appends each ticked relationship that is not already on the type at position count + 1, with
    /// its labels set to load, and pre-selects it in the full grid. Example: with two linked
    /// relationships, the added one gets position 3.
    /// </summary>
    protected void uxButton_AddRelationship_Click(object sender, EventArgs e)
    {
      foreach (string identifier in this.uxGridView_AllRelationships.RowSelector.SelectedValues)
      {
        var newAssociation = new ConfigurationItemRelationship(int.Parse(identifier));

        if (this.CurrentConfigurationItemType.Relationships.Contains(newAssociation) == false)
        {
          newAssociation.LoadSpan.Label.Load = true;
          newAssociation.LoadSpan.OppositeLabel.Load = true;

          newAssociation.Position = this.CurrentConfigurationItemType.Relationships.Count + 1;

          this.CurrentConfigurationItemType.Relationships.Add(newAssociation);
          this.uxGridView_AllRelationships.RowSelector.PreSelectedValues.Add(identifier);
        }
      }

      this.uxGridView_AllRelationships.RowSelector.ClearSelectedRows(this.uxGridView_AllRelationships);
      this.uxGridView_Relationships.DataBind();
    }

    protected void uxButton_CancelAddRelationship_Click(object sender, EventArgs e)
    {
      // Only clears the ticks; the type is not changed.
      this.uxGridView_AllRelationships.RowSelector.ClearSelectedRows(this.uxGridView_AllRelationships);
    }

    protected void uxObjectDataSource_Relationships_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
      // Feeds the grid from the session object's relationship collection rather than from storage,
      // so unsaved additions, removals and moves are shown.
      e.InputParameters.Add("relationships", this.CurrentConfigurationItemType.Relationships);
    }

    /// <summary>
    /// Static select method for the data source: it sorts by the grid's sort expression when one is
    /// given and returns the collection passed in.
    /// </summary>
    public static ConfigurationItemRelationshipCollection uxObjectDataSource_Relationships_Select(ConfigurationItemRelationshipCollection relationships, string sortExpression)
    {
      if (!string.IsNullOrEmpty(sortExpression))
      {
        relationships.Sort(sortExpression);
      }

      return relationships;
    }

    protected void uxDropDownList_Position_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Moves a relationship from the position stored in its row's data key to the one chosen in
      // the drop-down, then rebinds. The row and the grid are found through the naming containers
      // of the drop-down.
      var ddl = sender as DropDownList;
      GridViewRow gridRow = ddl.NamingContainer as GridViewRow;
      FenvoliaGridView gridView = gridRow.NamingContainer as FenvoliaGridView;

      Fenvolia.cSupport.Services.ConfigurationItemTypeService.UpdateRelationshipPositions(int.Parse(gridView.DataKeys[gridRow.RowIndex]["Position"].ToString()), int.Parse(ddl.SelectedValue), this.CurrentConfigurationItemType.Relationships);

      this.uxGridView_Relationships.DataBind();
    }

    protected void uxObjectDataSource_AllRelationships_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
      // Every select loads all stored relationships with both labels, so the full grid always
      // reflects storage rather than the session object.
      var loadSpan = new ConfigurationItemRelationshipLoadSpan(false);
      loadSpan.Label.Load = true;
      loadSpan.OppositeLabel.Load = true;

      e.InputParameters.Add("relationships", ConfigurationItemRelationshipCollectionService.Get(loadSpan));
    }

    public static ConfigurationItemRelationshipCollection uxObjectDataSource_AllRelationships_Select(ConfigurationItemRelationshipCollection relationships, string sortExpression)
    {
      if (!string.IsNullOrEmpty(sortExpression))
      {
        relationships.Sort(sortExpression);
      }

      return relationships;
    }

    // status grid
    protected void uxLinkButton_RemoveStatus_Click(object sender, EventArgs e)
    {
      // Follows the same rules as relationship removal: the last status is never removed, each
      // status is first moved to the end, and its pre-selection in the full grid is cleared.
      bool showMessage = false;

      foreach (string identifier in this.uxGridView_Statuses.RowSelector.SelectedValues)
      {
        if (this.CurrentConfigurationItemType.Statuses.Count == 1)
        {
          showMessage = true;
        }
        else
        {
          var statusToRemoveIdentifier = int.Parse(identifier);
          var statusToRemove = this.CurrentConfigurationItemType.Statuses.Find((status) =>
          {
            if (status.Identifier == statusToRemoveIdentifier)
            {
              return true;
            }

            return false;
          });

          if (statusToRemove != null)
          {
            Fenvolia.cSupport.Services.ConfigurationItemTypeService.UpdateStatusPositions(statusToRemove.Position, this.CurrentConfigurationItemType.Statuses.Count, this.CurrentConfigurationItemType.Statuses);

            this.CurrentConfigurationItemType.Statuses.Remove(statusToRemove);
            this.uxGridView_AllStatuses.RowSelector.PreSelectedValues.Remove(identifier);
          }
        }

      }

      this.uxGridView_Statuses.RowSelector.ClearSelectedRows(this.uxGridView_Statuses);
      this.uxGridView_Statuses.DataBind();

      // Rebuilds the default status drop-down so that removed statuses drop out of it.
      this.LoadDefaultStatusList();

      if (showMessage == true)
      {
        ScriptManager.RegisterStartupScript((System.Web.UI.Page)this, this.GetType(), "statusRequired", "alert('At least one Status must be associated with this Configuration Item Type.');", true);
      }
    }

    protected void uxButton_AddStatus_Click(object sender, EventArgs e)
    {
      // Appends new statuses at position count + 1 as relationships are appended, and then rebinds
      // the default status list so they can be chosen as default.
      foreach (string identifier in this.uxGridView_AllStatuses.RowSelector.SelectedValues)
      {
        var newStatus = new ConfigurationItemStatus(int.Parse(identifier));

        if (this.CurrentConfigurationItemType.Statuses.Contains(newStatus) == false)
        {
          newStatus.LoadSpan.Label.Load = true;
          newStatus.Position = this.CurrentConfigurationItemType.Statuses.Count + 1;

          this.CurrentConfigurationItemType.Statuses.Add(newStatus);
          this.uxGridView_AllStatuses.RowSelector.PreSelectedValues.Add(identifier);
        }
      }

      this.LoadDefaultStatusList();
      this.uxGridView_AllStatuses.RowSelector.ClearSelectedRows(this.uxGridView_AllStatuses);
      this.uxGridView_Statuses.DataBind();
    }

    protected void uxButton_CancelAddStatus_Click(object sender, EventArgs e)
    {
      this.uxGridView_AllStatuses.RowSelector.ClearSelectedRows(this.uxGridView_AllStatuses);
    }

    protected void uxObjectDataSource_Statuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
      // Feeds the grid the unsaved status collection from the session object.
      e.InputParameters.Add("statuses", this.CurrentConfigurationItemType.Statuses);
    }

    public static ConfigurationItemStatusCollection uxObjectDataSource_Statuses_Select(ConfigurationItemStatusCollection statuses, string sortExpression)
    {
      if (!string.IsNullOrEmpty(sortExpression))
      {
        statuses.Sort(sortExpression);
      }

      return statuses;
    }

    protected void uxDropDownList_StatusPosition_SelectedIndexChanged(object sender, EventArgs e)
    {
      var ddl = sender as DropDownList;
      GridViewRow gridRow = ddl.NamingContainer as GridViewRow;
      FenvoliaGridView gridView = gridRow.NamingContainer as FenvoliaGridView;

      // Performs the same move as the relationship position drop-down, applied to statuses.
      Fenvolia.cSupport.Services.ConfigurationItemTypeService.UpdateStatusPositions(int.Parse(gridView.DataKeys[gridRow.RowIndex]["Position"].ToString()), int.Parse(ddl.SelectedValue), this.CurrentConfigurationItemType.Statuses);

      this.uxGridView_Statuses.DataBind();
    }

    protected void uxObjectDataSource_AllStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
      // Every select loads all stored statuses with their labels.
      var loadSpan = new ConfigurationItemStatusLoadSpan(false);
      loadSpan.Label.Load = true;

      e.InputParameters.Add("statuses", ConfigurationItemStatusCollectionService.Get(loadSpan));
    }

    public static ConfigurationItemStatusCollection uxObjectDataSource_AllStatuses_Select(ConfigurationItemStatusCollection statuses, string sortExpression)
    {
      if (!string.IsNullOrEmpty(sortExpression))
      {
        statuses.Sort(sortExpression);
      }

      return statuses;
    }

    public static ConfigurationItemCustomNotificationCollection uxObjectDataSource_CustomNotifications_Select()
    {
      // Supplies the custom notification combos with every stored custom notification, loading
      // only the subjects.
      var resultLoadSpan = new ConfigurationItemCustomNotificationLoadSpan(false);
      resultLoadSpan.Subject.Load = true;

      return ConfigurationItemCustomNotificationCollectionService.Get(resultLoadSpan);
    }
    
    #endregion

    // Relationship Image Management

    protected void uxButton_SaveIcon_Click(object sender, EventArgs e)
    {
      // Uploads a new relationship icon. A name is required first, and then a non-empty file must
      // decode as an image. Images over 80 pixels on either side are scaled so the longer side
      // becomes 80 with the ratio kept, the result is stored as PNG bytes, and the picker is
      // reloaded with the new image selected. With no file, nothing happens.
      if (String.IsNullOrEmpty(this.uxTextBox_IconName.Text))
      {
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "invalidImageName", "alert('A Name is required.');", true);
        return;
      }

      if (this.uxFileUpload_Icon.PostedFile != null && this.uxFileUpload_Icon.PostedFile.ContentLength > 0)
      {
        System.Drawing.Image sourceImage = null;

        // check for valid image
        try
        {
          // Any decoding failure is caught and reported with the JavaScript-encoded file name, and
          // the handler stops.
          sourceImage = System.Drawing.Image.FromStream(this.uxFileUpload_Icon.PostedFile.InputStream);
        }
        catch
        {
          ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "invalidFileUpload", string.Format("alert('Error! The selected file \"{0}\" was not saved successfully.');", HttpUtility.JavaScriptStringEncode(this.uxFileUpload_Icon.PostedFile.FileName)), true);
          return;
        }

        System.Drawing.Image thumbnail = null;
        if (sourceImage.Height > 80 || sourceImage.Width > 80)
        {
          // Example: a 200 by 100 image gives biggest 200, smallest 100, scale 80/200 = 0.4,
          // alternate 40 and newDimension 200 - 120 = 80, so the thumbnail is 80 by 40. A 100 by
          // 100 image takes the alternate value on both sides, 0.8 × 100 = 80. Whenever this
          // branch runs, newDimension comes out as 80.
          var biggestDimension = Math.Max(sourceImage.Height, sourceImage.Width);
          var smallestDimension = Math.Min(sourceImage.Height, sourceImage.Width);
          var sizeDiffInPx = Math.Abs(biggestDimension - 80);

          var reductionScale = (double)80 / biggestDimension;
          double alternateDimension = reductionScale * smallestDimension;
          int newDimension = biggestDimension - sizeDiffInPx;

          var resizedImage = sourceImage.GetThumbnailImage(
            sourceImage.Width > sourceImage.Height ? newDimension : (int)alternateDimension,
            sourceImage.Height > sourceImage.Width ? newDimension : (int)alternateDimension,
            new System.Drawing.Image.GetThumbnailImageAbort(this.ThumbnailCallback),
            IntPtr.Zero);

          thumbnail = resizedImage;
        }
        else
        {
          thumbnail = sourceImage; // no need to resize
        }

        // convert to bye array
        var stream = new System.IO.MemoryStream();
        // Whatever the source format, the stored bytes are PNG.
        thumbnail.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
        var imageBytes = stream.ToArray();

        // save to db
        var notFoundImage = new ConfigurationItemTypeImage();
        notFoundImage.Name = this.uxTextBox_IconName.Text;
        notFoundImage.ImageData = imageBytes;

        try
        {
          // A duplicate name is reported, yet the picker is still reloaded and the name box
          // cleared below; the new image is selected only if its identifier matches an item.
          ConfigurationItemTypeImageService.Save(notFoundImage);
        }
        catch (DuplicateEntryException duplicateEx)
        {
          ScriptManager.RegisterClientScriptBlock((System.Web.UI.Page)this, this.GetType(), "duplicateEntryJS", string.Format("alert('A configuration item type image with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateEx.Parameters.Get("Name")))), true);
        }

        this.LoadRelationshipViewerImagePicker();


        var selectedItem = this.uxRadComboBox_Icon.FindItemByValue(notFoundImage.Identifier.ToString());
        if (selectedItem != null)
        {
          selectedItem.Selected = true;
        }
        this.uxTextBox_IconName.Text = string.Empty;
      }
    }

    /// <summary>
    /// Supplied as the abort delegate that GetThumbnailImage takes; it always returns true.
    /// </summary>
    public bool ThumbnailCallback()
    {
      return true;
    }

    protected void uxImageButton_DeleteImage_OnCommand(object sender, CommandEventArgs e)
    {
      // Deletes the image whose identifier is the command argument and reloads the picker. If the
      // image is still referenced, the service's constraint exception becomes an alert and the
      // picker is left as it was.
      int imageIdentifier = int.Parse(e.CommandArgument.ToString());

      try
      {
        ConfigurationItemTypeImageService.Delete(new ConfigurationItemTypeImage(imageIdentifier));
        this.LoadRelationshipViewerImagePicker();
      }
      catch (FenvoliaConstraintException)
      {
        ScriptManager.RegisterStartupScript( this, this.GetType(), "test", "alert('The selected image cannot be deleted because it is being used by another feature in iSupport.');", true);
      }
    }
  }
}
