/*
 * Code-behind for the asset type form, which creates, edits and deletes one asset type. On first
 * load it reads the type's fields through the proxy service into the controls, and it loads the
 * full AssetType entity with its custom notification maps into a session slot keyed per page
 * instance. Postbacks read that cached entity back. Submit rebuilds a DTO from the controls and
 * saves it through the proxy to get the type's ID. It then reconciles the notification tree's
 * drop-down choices against the cached maps and saves them through AssetTypeService under that ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Telerik.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
	public class Types : LicensedPageBase
	{
		#region members

        /// <summary>
        /// Holds the asset type ID as text. On first load it comes from the query string, and on
        /// postback from the hidden txtID field. An empty value means a new type, which Submit
        /// turns into "0".
        /// </summary>
        private string m_strID = string.Empty;
        /// <summary>
        /// ViewState key under which this page instance keeps its own GUID for locating its session
        /// slot.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        /// <summary>
        /// Per-request cache of the session dictionary, so Session is looked up at most once per
        /// request.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Per-request cache of the entity behind CurrentAssetType; the session holds the copy that
        /// lasts across postbacks.
        /// </summary>
        private AssetType _currentAssetType;

        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageViewBasics;
        protected Label lblAssetName;
        protected TextBox txtAssetName;
        protected HtmlTableRow uxtr_Inventory;
        protected Label uxLabel_IsInventoryType;
        protected RadioButtonList uxRadioButtonList_IsInventoryType;
        protected HtmlTable tableLowItemInfo;
        protected Label lblLowItemWhoToNotify;
        protected CheckBoxList chkLowItemWhoToNotify;
        protected Label lblOtherLowItemEmailRecips;
        protected TextBox txtOtherLowItemEmailRecips;
        protected Label lblLowItemThreshold;
        protected RadNumericTextBox uxRadNumericTextBox_LowItemThreshold;
        protected Label lblPCAsset;
        protected RadioButtonList rblPCAsset;
        protected Label lblUserName;
        protected TextBox txtUserName;
        protected System.Web.UI.WebControls.Label lblPassword;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnResetScanPassword;
        protected System.Web.UI.WebControls.HyperLink hlAssetScanPassword;
        protected System.Web.UI.WebControls.Label lblCommunity;
        protected System.Web.UI.WebControls.TextBox txtCommunity;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.CheckBox cbOwner;
        protected System.Web.UI.WebControls.CheckBox cbLocation;
        protected System.Web.UI.WebControls.CheckBox cbModel;
        protected System.Web.UI.WebControls.CheckBox cbManufacturer;
        protected System.Web.UI.WebControls.CheckBox cbTagNumber;
        protected System.Web.UI.WebControls.CheckBox cbSerialNumber;
        protected System.Web.UI.WebControls.CheckBox cbPurchaseDate;
        protected System.Web.UI.WebControls.CheckBox cbComments;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ifraAssetTypes;
        protected RadPageView uxPageViewMaintWarranty;
        protected Label lblTrackMaintInfo;
        protected RadioButtonList rbTrackMaintInfo;
        protected Label lblMaintWhoToNotify;
        protected CheckBoxList chkMaintWhoToNotify;
        protected Label lblOtherMaintEmailRecips;
        protected TextBox txtOtherMaintEmailRecips;
        protected Label lblDefaultMaintInterval;
        protected TextBox txtDefaultMaintInterval;
        protected Label lblMaintExpirationThreshold;
        protected TextBox txtMaintExpirationThreshold;
        protected Label lblTrackWarrantyInfo;
        protected RadioButtonList rbTrackWarrantyInfo;
        protected Label lblWarrantyWhoToNotify;
        protected CheckBoxList chkWarrantyWhoToNotify;
        protected Label lblOtherWarrantyEmailRecips;
        protected TextBox txtOtherWarrantyEmailRecips;
        protected Label lblDefaultWarrantyInterval;
        protected TextBox txtDefaultWarrantyInterval;
        protected Label lblWarrantyExpirationThreshold;
        protected TextBox txtWarrantyExpirationThreshold;
        protected RadPageView uxPageViewCustomNotifications;
        protected RadTreeView uxTreeView_CustomNotifications;
        protected ObjectDataSource uxObjectDataSource_CustomNotifications;
        protected Button uxButton_Submit;
        protected HtmlGenericControl idDeleteButton;
        protected Button uxButton_Delete;
        /// <summary>
        /// Hidden field that carries the asset type ID across postbacks; after a save it receives
        /// the ID returned by the proxy.
        /// </summary>
        protected HtmlInputHidden txtID;
        /// <summary>
        /// Hidden field that carries the custom field collection ID used to build the custom fields
        /// iframe URL and stored on save.
        /// </summary>
        protected HtmlInputHidden txtCustFieldCollID;
		#endregion
        
        #region private properties

        /// <summary>
        /// Returns a GUID string that is made once per page instance and kept in ViewState, so
        /// every postback of the same form gets the same key. Two forms open in one browser session
        /// get different keys and so never share cached state.
        /// </summary>
        private string SessionKey {
            get
            {
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid guid = Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, guid.ToString());
                }

                return ViewState[SESSION_KEY] as string;
                
            }
        }

        /// <summary>
        /// Lazily binds to the ListDictionary stored in Session under SessionKey, creating and
        /// storing an empty one when the slot is missing or holds another type.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    if (Session[SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    }
                    else
                    {
                        Session[SessionKey] = _sessionItems = new ListDictionary();
                    }
                }

                return _sessionItems;
            }
        }

        /// <summary>
        /// Resolves the asset type being edited. The first GET builds it from the query string ID,
        /// or as a new AssetType when no ID is given, and stores it in the session slot. A postback
        /// reuses the session copy. A postback with no session copy and no ID starts a new type. A
        /// postback with an ID but no session copy redirects to the session-expired error page,
        /// since the edits can't be rebuilt.
        /// </summary>
        private AssetType CurrentAssetType
        {
            get
            {
                if (_currentAssetType == null)
                {
					if (!this.Page.IsPostBack)
					{
						if (Request.QueryString["ID"] != null)
						{
							// The load span starts with nothing loaded and opts into the custom
							// notification maps, their related parts and the three who-to-notify
							// values that InitializeCustomNotifications and RetreveData read.
							AssetTypeLoadSpan ls = new AssetTypeLoadSpan(false);
							ls.CustomNotifications.Load = true;
							ls.CustomNotifications.AssetCustomNotification.Subject.Load = true;
							ls.CustomNotifications.NotificationEvent.Load = true;
							ls.CustomNotifications.Recipients.Load = true;
							ls.CustomNotifications.AssetType.Load = true;
                            ls.MaintenanceWhoToNotify.Load = true;
                            ls.WarrantyWhoToNotify.Load = true;
                            ls.LowUnitWhoToNotify.Load = true;
							_currentAssetType = AssetTypeService.Get(int.Parse(Request.QueryString["ID"]), ls);
						}
						else
						{
							_currentAssetType = new AssetType();
						}

						SessionItems["CurrentAssetType"] = _currentAssetType;
					}
					else if (SessionItems["CurrentAssetType"] is AssetType)
					{
						_currentAssetType = SessionItems["CurrentAssetType"] as AssetType;
					}
					else if (string.IsNullOrEmpty(Request.QueryString["ID"]))
					{
						_currentAssetType = new AssetType();
						SessionItems["CurrentAssetType"] = _currentAssetType;
					}
					else
					{
						// The path and query are URL-encoded so the error page gets the original
						// address as a single parameter value.
						Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery));
					}
				}

                return _currentAssetType;
            }
            set
            {
                // The setter keeps the request cache and the session copy pointing at the same
                // object.
                _currentAssetType = value;
                SessionItems["CurrentAssetType"] = _currentAssetType;
            }
        }
        #endregion

        #region page events
		/// <summary>
		/// A postback only restores the ID and the iframe source, then returns. Rebinding the tree
		/// or reloading data at that point would overwrite what the user chose before the click
		/// handlers read it.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Page.IsPostBack)
			{
				m_strID = txtID.Value;
                // The iframe source is reassigned on every postback from the hidden collection ID,
                // here URL-encoded.
                ifraAssetTypes.Attributes["src"] = "../../../../Configuration/options/resources/CustomFieldsIframe.aspx?ID=" + HttpUtility.UrlEncode(txtCustFieldCollID.Value);
				return;
			}

			RadTreeNode treeNode;
			RadTreeNode parent;
			List<RadTreeNode> nodes;

			m_strID = Request.QueryString["ID"];

			// The inventory row and low-item table are shown only when the license is not
			// asset-management-only.
			uxtr_Inventory.Visible = tableLowItemInfo.Visible = !SysConfig.License.IsAssetManagementOnly;

            // We do not need the low unit count notification for Asset Management only instance;
            if (SysConfig.License.IsAssetManagementOnly)
            {
                // Finds the tree node whose text is "Low Unit Count Notification" and whose value
                // is "4" and detaches it from its parent, so it gets no drop-down or saved
                // mapping. A root node is left in place because it has no parent.
                nodes = uxTreeView_CustomNotifications.GetAllNodes() as List<RadTreeNode>;
                treeNode = nodes.Find(rtn => rtn.Text == "Low Unit Count Notification" && rtn.Value == "4");
                if (treeNode != null && treeNode.ParentNode != null)
                {
                    parent = treeNode.ParentNode;
                    parent.Nodes.Remove(treeNode);
                }
            }

			// Binding must come before InitializeCustomNotifications, because the drop-downs it
			// looks up live in the bound nodes.
			uxTreeView_CustomNotifications.DataBind();
			InitializeCustomNotifications();

			// Field values are read only for an existing type; a new type keeps the controls'
			// defaults.
			if (m_strID != null && m_strID != "")
			{
				txtID.Value = m_strID;
				RetreveData();
			}
		}

		/// <summary>
		/// Enables or disables each leaf node and its drop-down. The parent node's Value is the
		/// notification event and the leaf's Value is a recipient bit. A leaf is enabled only when
		/// the type's who-to-notify mask for that event has that bit. For example, a mask of 3 and
		/// a node value of 2 gives 3 &amp; 2 = 2, so the node is enabled, while a mask of 1 gives 0
		/// and disables it. Events with no matching case are disabled.
		/// </summary>
		private void InitializeCustomNotifications()
		{
			foreach (RadTreeNode node in uxTreeView_CustomNotifications.GetAllNodes())
			{
				RadComboBox combo = node.FindControl("uxDropDownList_CustomNotifications") as RadComboBox;
				if (combo != null)
				{
                    bool val = false;
                    // Every node that holds a drop-down must have a parent with an integer Value,
                    // otherwise int.Parse throws.
                    switch(int.Parse(node.ParentNode.Value))
                    {
                        case AssetNotificationEvent.MaintenanceExpirationReminder:
                            val = ((CurrentAssetType.MaintenanceWhoToNotify & int.Parse(node.Value)) > 0);
                            break;
                        case AssetNotificationEvent.WarrantyExpirationReminder:
                            val = ((CurrentAssetType.WarrantyWhoToNotify & int.Parse(node.Value)) > 0);
                            break;
                        case AssetNotificationEvent.LowUnitCount:
                            val = ((CurrentAssetType.LowUnitWhoToNotify& int.Parse(node.Value)) > 0);
                            break;
                        default:
                            val = false;
                            break;
                    }
                    
                    node.Enabled = val;
                    combo.Enabled = val;
				}
			}
		}

		/// <summary>
		/// Copies the stored row for m_strID into the controls, then selects each notification
		/// drop-down from the cached entity's maps. It runs only on the first GET, so it only sets
		/// selections and never clears them.
		/// </summary>
		private void RetreveData()
		{
			AssetTypeProxyService proxy = new AssetTypeProxyService();
			DataSet ds = null;

			// The proxy is disposed as soon as the DataSet is returned, before any row is read.
			try
			{
				ds = proxy.GetAssetTypeByID(m_strID);
			}
			finally
			{
				if (proxy != null) proxy.Dispose();
			}

			// When the ID matches no row, every control keeps its default.
			if (ds.Tables["ASSET_TYPES"].Rows.Count > 0)
			{
				DataRow row = ds.Tables["ASSET_TYPES"].Rows[0];

				InitUIComponent(txtAssetName, row["TYPE"].ToString());
				InitUIComponent(rblPCAsset, ((bool)row["IS_PC_ASSET"]));
				InitUIComponent(txtUserName, row["SCAN_ID"].ToString());
				// For a stored type the password box is hidden and the reset span is shown
				// instead; the stored password is never written to a control.
				txtPassword.Style.Add("display", "none");
				spnResetScanPassword.Style.Clear();
				InitUIComponent(txtCommunity, row["SNMP_COMMUNITY"].ToString());
				// OPTIONAL_FIELDS is a bit mask that SetOptionalFieldsAsInteger spreads over the
				// checkboxes.
				int nOptionalFields = int.Parse(row["OPTIONAL_FIELDS"].ToString());
				SetOptionalFieldsAsInteger((AssetTypeOptionalFields)nOptionalFields);

				string customFieldCollectionID = row["CUSTOM_FIELD_COLLECTION_ID"].ToString();
				// An empty collection ID becomes "0", so the hidden field always holds text that
				// int.Parse accepts on submit.
				if (customFieldCollectionID == string.Empty) customFieldCollectionID = "0";

				txtCustFieldCollID.Value = customFieldCollectionID;
                ifraAssetTypes.Attributes["src"] = "../../../../Configuration/options/resources/CustomFieldsIframe.aspx?ID=" + customFieldCollectionID;

				//Maintenance Info
				InitUIComponent(rbTrackMaintInfo, (bool)row["TRACK_MAINT"]);
				// Item 0 of each who-to-notify list stands for Owner and item 1 for Other. Submit
				// rebuilds the mask with the same mapping, so the list order must match it.
				AssetNotificationRecipient maintWho = (AssetNotificationRecipient)int.Parse(row["MAINT_WHO_TO_NOTIFY"].ToString());
				if ((maintWho & AssetNotificationRecipient.Owner) > 0)
				{
					chkMaintWhoToNotify.Items[0].Selected = true;
				}

				if ((maintWho & AssetNotificationRecipient.Other) > 0)
				{
					chkMaintWhoToNotify.Items[1].Selected = true;
				}

				txtOtherMaintEmailRecips.Text = row["MAINT_OTHER_EMAIL"].ToString();
				txtDefaultMaintInterval.Text = row["DEF_MAINT_INTERVAL"].ToString();
				txtMaintExpirationThreshold.Text = row["MAINT_EXPIRY_THRESH"].ToString();

				//Warranty Info
				InitUIComponent(rbTrackWarrantyInfo, (bool)row["TRACK_WARRANTY"]);
				AssetNotificationRecipient warrantyWho = (AssetNotificationRecipient)int.Parse(row["WARRANTY_WHO_TO_NOTIFY"].ToString());
				if ((warrantyWho & AssetNotificationRecipient.Owner) > 0)
				{
					chkWarrantyWhoToNotify.Items[0].Selected = true;
				}

				if ((warrantyWho & AssetNotificationRecipient.Other) > 0)
				{
					chkWarrantyWhoToNotify.Items[1].Selected = true;
				}

				txtOtherWarrantyEmailRecips.Text = row["WARRANTY_OTHER_EMAIL"].ToString();
				txtDefaultWarrantyInterval.Text = row["DEF_WARRANTY_INTERVAL"].ToString();
				txtWarrantyExpirationThreshold.Text = row["WARRANTY_EXIPRY_THRESH"].ToString();

				InitUIComponent(uxRadioButtonList_IsInventoryType, (bool)row["IS_INVENTORY_TYPE"]);
				AssetNotificationRecipient lowAssetWho = (AssetNotificationRecipient)int.Parse(row["LOW_UNIT_WHO_TO_NOTIFY"].ToString());
				if ((lowAssetWho & AssetNotificationRecipient.Owner) > 0)
				{
					chkLowItemWhoToNotify.Items[0].Selected = true;
				}

				if ((lowAssetWho & AssetNotificationRecipient.Other) > 0)
				{
					chkLowItemWhoToNotify.Items[1].Selected = true;
				}

				txtOtherLowItemEmailRecips.Text = row["LOW_UNIT_OTHER_EMAIL"].ToString();
				// Parsing the threshold as text throws if the column is empty.
				uxRadNumericTextBox_LowItemThreshold.Value = double.Parse(row["LOW_UNIT_THRESHOLD"].ToString());

				// The delete button is shown only for a type that already exists.
				idDeleteButton.Visible = true;

                RadComboBox combo;
                foreach (RadTreeNode node in uxTreeView_CustomNotifications.GetAllNodes())
                {
                    combo = node.FindControl("uxDropDownList_CustomNotifications") as RadComboBox;
                    if (combo != null)
                    {
                        AssetTypeCustomNotificationMapCollection map = CurrentAssetType.CustomNotifications;
                        // Matches a map to a node when the map's recipient equals the leaf's Value
                        // and its event equals the parent's Value.
                        AssetTypeCustomNotificationMap foundMap = map.Find(
                            match =>
                                {
                                    int value = (int)match.Recipients;
                                    return value.ToString() == node.Value && ((int)match.NotificationEvent).ToString() == node.ParentNode.Value;
                                }
                            );

                        if (foundMap != null)
                        {
                            combo.ClearSelection();
                            // When the saved notification is missing from the bound items, an item
                            // is made from its subject and identifier, so the saved choice still
                            // shows as selected.
                            RadComboBoxItem item = combo.Items.FindItemByValue(foundMap.AssetCustomNotification.Identifier.ToString());
                            if (item == null)
                            {
                                item = new RadComboBoxItem(foundMap.AssetCustomNotification.Subject, foundMap.AssetCustomNotification.Identifier.ToString());
                                combo.Items.Add(item);
                            }
                            item.Selected = true;
                        }
                        else
                        {
                            // Nodes with no saved map get the same enable rule as
                            // InitializeCustomNotifications. Nodes with a map keep the state that
                            // method already set.
                            bool val = false;
                            switch (int.Parse(node.ParentNode.Value))
                            {
                                case AssetNotificationEvent.MaintenanceExpirationReminder:
                                    val = ((CurrentAssetType.MaintenanceWhoToNotify & int.Parse(node.Value)) > 0);
                                    break;
                                case AssetNotificationEvent.WarrantyExpirationReminder:
                                    val = ((CurrentAssetType.WarrantyWhoToNotify & int.Parse(node.Value)) > 0);
                                    break;
                                case AssetNotificationEvent.LowUnitCount:
                                    val = ((CurrentAssetType.LowUnitWhoToNotify & int.Parse(node.Value)) > 0);
                                    break;
                                default:
                                    val = false;
                                    break;
                            }

                            node.Enabled = val;
                            combo.Enabled = val;
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Builds the DTO from the controls and saves it through the proxy, which returns the ID.
		/// It then reconciles the custom notification maps, saves them on a fresh AssetType with
		/// that ID, and redirects to the list. A duplicate entry shows an alert and keeps the form
		/// open.
		/// </summary>
		protected void uxButton_Submit_Click(object sender, EventArgs e)
		{
			AssetTypeProxyService proxy = new AssetTypeProxyService();
            AssetTypeData dto = new AssetTypeData();
            // Each who-to-notify mask starts at zero and is reset before each group, so bits never
            // carry from one group to the next.
            AssetNotificationRecipient notification = (AssetNotificationRecipient)0;

			// An empty ID marks a new type, sent as 0.
			if (m_strID == String.Empty)
			{
				m_strID = "0";
			}

			dto.ID = int.Parse(m_strID);
			dto.Type = txtAssetName.Text;
			dto.IsPcAsset = rblPCAsset.Items.FindByValue("1").Selected;
			dto.ScanID = txtUserName.Text;
			dto.ScanPassword = txtPassword.Text;
			dto.SnmpCommunity = txtCommunity.Text;
			dto.OptionalFields = GetOptionalFieldsAsInteger();
			// Throws if the hidden collection ID is not an integer; RetreveData and the iframe
			// path keep it numeric.
			dto.CustomFieldCollectionID = int.Parse(txtCustFieldCollID.Value);

			//Maintenance Info
			dto.TrackMaintenanceInfo = rbTrackMaintInfo.SelectedIndex == 0 ? true : false;

			if (chkMaintWhoToNotify.Items[0].Selected)
			{
				notification = AssetNotificationRecipient.Owner;
			}

			if (chkMaintWhoToNotify.Items[1].Selected)
			{
				notification = notification | AssetNotificationRecipient.Other;
			}

			dto.MaintenanceWhoToNotify = notification;
			dto.OtherMaintenanceEmailRecips = txtOtherMaintEmailRecips.Text;

			// Entries that aren't whole numbers are ignored here and below, leaving the matching
			// DTO property unassigned rather than failing the save.
			try
			{
				dto.DefaultMaintenanceInterval = int.Parse(txtDefaultMaintInterval.Text);
			}
			catch
			{}

			try
			{
				dto.MaintenanceExpirationThreshold = int.Parse(txtMaintExpirationThreshold.Text);
			}
			catch
			{}

			//Warranty Info
			dto.TrackWarrantyInfo = rbTrackWarrantyInfo.SelectedIndex == 0 ? true : false;
			notification = (AssetNotificationRecipient)0;
			if (chkWarrantyWhoToNotify.Items[0].Selected)
			{
				notification = AssetNotificationRecipient.Owner;
			}

			if (chkWarrantyWhoToNotify.Items[1].Selected)
			{
				notification = notification | AssetNotificationRecipient.Other;
			}

			dto.WarrantyWhoToNotify = notification;
			dto.OtherWarrantyEmailRecips = txtOtherWarrantyEmailRecips.Text;

			try
			{
				dto.DefaultWarrantyInterval = int.Parse(txtDefaultWarrantyInterval.Text);
			}
			catch
			{}

			try
			{
				dto.WarrantyExpirationThreshold = int.Parse(txtWarrantyExpirationThreshold.Text);
			}
			catch
			{}

			dto.IsInventoryType = uxRadioButtonList_IsInventoryType.Items.FindByValue("1").Selected;
			notification = (AssetNotificationRecipient)0;
			if (chkLowItemWhoToNotify.Items[0].Selected)
			{
				notification = AssetNotificationRecipient.Owner;
			}

			if (chkLowItemWhoToNotify.Items[1].Selected)
			{
				notification = notification | AssetNotificationRecipient.Other;
			}

            dto.LowUnitWhoToNotify = notification;
			dto.OtherLowItemEmailRecips = txtOtherLowItemEmailRecips.Text;

			try
			{
				// An empty numeric box is saved as a threshold of 0.
				dto.LowUnitThreshold = uxRadNumericTextBox_LowItemThreshold.Value.HasValue ? (decimal)uxRadNumericTextBox_LowItemThreshold.Value.Value : 0;
			}
			catch
			{}

			try
			{
				// The returned ID is written back to the hidden field before the maps are built,
				// since new maps and the fresh AssetType both need it.
				txtID.Value = proxy.SaveAssetType(dto).ToString();
                AssetType type = new AssetType(int.Parse(txtID.Value), CurrentAssetType.LoadSpan);
                AssetTypeCustomNotificationMap map;
				RadComboBox combo;
				foreach (RadTreeNode node in uxTreeView_CustomNotifications.GetAllNodes())
				{
					combo = node.FindControl("uxDropDownList_CustomNotifications") as RadComboBox;
					if (combo != null)
					{
                        int recipentValue = int.Parse(node.Value);
                        int notificationEventValue  = int.Parse(node.ParentNode.Value);
						// For each leaf, the cached map for that recipient and event is found. A
						// drop-down value of "0" counts as no notification chosen. The three cases
						// are: a map exists and a choice is made, so the map is repointed; a map
						// exists and no choice is made, so the map is removed; no map exists and a
						// choice is made, so a new map is added.
						int index = CurrentAssetType.CustomNotifications.FindIndex(
							match => (int)match.Recipients == recipentValue && (int)match.NotificationEvent == notificationEventValue
							);

						if (index > -1 && combo.SelectedValue != "0")
						{
							CurrentAssetType.CustomNotifications[index].AssetCustomNotification = new AssetCustomNotification(int.Parse(combo.SelectedValue));
							// The new notification reference starts unloaded. The map and the
							// collection are then marked Dirty so the save writes the changed
							// pointer.
							if (CurrentAssetType.CustomNotifications[index].AssetCustomNotification.LoadSpan.State == LoadSpanState.NotLoaded)
							{
								CurrentAssetType.CustomNotifications[index].LoadSpan.SetState(LoadSpanState.Dirty);
                                CurrentAssetType.CustomNotifications.LoadSpan.SetState(LoadSpanState.Dirty);
							}
						}
						else if (index > -1)
						{
							CurrentAssetType.CustomNotifications.RemoveAt(index);
						}
						else if (combo.SelectedValue != "0")
						{
                            map = new AssetTypeCustomNotificationMap();
                            map.AssetCustomNotification = new AssetCustomNotification(int.Parse(combo.SelectedValue));
                            map.AssetType = new AssetType(int.Parse(txtID.Value));
                            map.NotificationEvent = (AssetNotificationEvent)notificationEventValue;
                            map.Recipients = (AssetNotificationRecipient) recipentValue;
                            CurrentAssetType.CustomNotifications.Add(map);
						}
					}
				}

                // Only the custom notification part of the fresh entity's load span is switched
                // on. The maps are copied into a new collection because AssetTypeService.Save acts
                // on this entity and not on the cached one.
                type.LoadSpan.CustomNotifications.Load = true;
                type.CustomNotifications = new AssetTypeCustomNotificationMapCollection();
                foreach (AssetTypeCustomNotificationMap map1 in CurrentAssetType.CustomNotifications)
                {
                    type.CustomNotifications.Add(map1);
                }
                
                AssetTypeService.Save(type);
			}
			catch (Exceptions.DuplicateEntryException ex)
			{
				// Apostrophes in the message are sent as %27, which the client's unescape turns
				// back, so they can't close the JavaScript string literal.
				System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS",
					"<script language=\"JavaScript\">alert(unescape('" + ex.Message.Replace("'", "%27") + "'))</script>", false);
				// Returning here skips the redirect, so the user stays on the form with their
				// entries; the finally block still disposes the proxy.
				return;
			}
			finally
			{
				if (proxy != null) proxy.Dispose();
			}

			this.Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=assetTypes", true);
		}

		/// <summary>
		/// Deletes the type named by m_strID and returns to the list. ID 0, a type not yet saved,
		/// deletes nothing and stays on the page.
		/// </summary>
		protected void uxButton_Delete_Click(Object Source, EventArgs e)
		{
			AssetTypeProxyService proxy = new AssetTypeProxyService();

			int intID = int.Parse(m_strID);

			if (intID != 0)
			{
				try
				{
					proxy.DeleteType(intID);
					// With endResponse true, Redirect ends the request, but the finally block
					// still runs and disposes the proxy.
					this.Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=assetTypes", true);
				}
				finally
				{
					if (proxy != null) proxy.Dispose();
				}
			}
		}
        #endregion
		#region private methods

		/// <summary>
		/// Checks each box whose flag is set in the mask and never unchecks any, which fits its
		/// single use on the first load. It is the inverse of GetOptionalFieldsAsInteger.
		/// </summary>
		private void SetOptionalFieldsAsInteger(AssetTypeOptionalFields intOptionalFields)
		{
			if ((((int)AssetTypeOptionalFields.Owner) & (int)intOptionalFields) > 0)
			{
				cbOwner.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Model) & (int)intOptionalFields) > 0)
			{
				cbModel.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Manufacturer) & (int)intOptionalFields) > 0)
			{
				cbManufacturer.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Tag_Number) & (int)intOptionalFields) > 0)
			{
				cbTagNumber.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Serial_Number) & (int)intOptionalFields) > 0)
			{
				cbSerialNumber.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Purchase_Date) & (int)intOptionalFields) > 0)
			{
				cbPurchaseDate.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Comments) & (int)intOptionalFields) > 0)
			{
				cbComments.Checked = true;
			}
			if ((((int)AssetTypeOptionalFields.Location) & (int)intOptionalFields) > 0)
			{
				cbLocation.Checked = true;
			}
		}

		/// <summary>
		/// ORs the flag of every checked box into one mask, starting from 0 when none is checked.
		/// For example, Owner and Location checked gives Owner | Location, which
		/// SetOptionalFieldsAsInteger turns back into those two checked boxes.
		/// </summary>
		private int GetOptionalFieldsAsInteger()
		{
			AssetTypeOptionalFields optionalFields = 0;

			if (cbOwner.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Owner;
			}
			if (cbModel.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Model;
			}
			if (cbManufacturer.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Manufacturer;
			}
			if (cbTagNumber.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Tag_Number;
			}
			if (cbSerialNumber.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Serial_Number;
			}
			if (cbPurchaseDate.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Purchase_Date;
			}
			if (cbComments.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Comments;
			}
			if (cbLocation.Checked)
			{
				optionalFields |= AssetTypeOptionalFields.Location;
			}
            
			return (int)optionalFields;
		}

        /// <summary>
        /// Static and parameterless, it returns the custom notification collection with only the
        /// Subject part requested by its load span.
        /// </summary>
        public static AssetCustomNotificationCollection uxObjectDataSource_CustomNotifications_Select()
        {
            AssetCustomNotificationLoadSpan ls = new AssetCustomNotificationLoadSpan(false);
            ls.Subject.Load = true;
            return AssetCustomNotificationCollectionService.Get(ls);
        }
		#endregion
	}
}
