/*
 * Presents service catalogs and their root entries for selection, both as a panel list and as a
 * searchable combo box, and prefixes "* " to anything the current customer's groups cannot access.
 * The customer's identifier lives in uxHiddenField_Customer, and the Customer getter lazily loads
 * that customer with its groups into _customer. LoadCatalogs and the combo box both carry the
 * choice as a "catalog:entry" pair, with "catalog:0" for a whole catalog, and the panel links pass
 * it to the client function returnServiceCatalog. OnInit adds the stylesheet to the page head, and
 * Page_Load adds the script through the page's ScriptManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ServiceCatalogSelect : System.Web.UI.UserControl
    {
         /// <summary>
         /// Starts as a new Customer, so IsNew stays true until the getter loads a real one.
         /// </summary>
         private Customer _customer = new Customer();

        #region Properties

        /// <summary>
        /// Used to filter the search results.  If it is New, then all of the service catalog entries are returned, otherwise only those that the customer's groups are eligible to view are returned.
        /// </summary>
        public Customer Customer
        {
            get
            {
                // The hidden value must be numeric, or int.Parse throws. A value of 0 or less
                // keeps the new customer, so nothing is marked as inaccessible.
                int customerIdentifier = int.Parse(this.uxHiddenField_Customer.Value);

                if (_customer.IsNew && customerIdentifier > 0)
                {
                    CustomerLoadSpan loadSpan = new CustomerLoadSpan();
                    // Groups and their GroupType are loaded because the access checks in
                    // LoadCatalogs read Customer.Groups.
                    loadSpan.Groups.GroupType.Load = true;

                    _customer = CustomerService.Get(customerIdentifier, loadSpan);
                }

                return _customer;
            }
            set
            {
                // Only the identifier is stored, and an already cached _customer is left as it is.
                this.uxHiddenField_Customer.Value = value.Identifier.ToString();
            }
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            // The stylesheet link needs a server-side head, so the control throws without one.
            if (this.Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }
            LiteralControl literalControl = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("ServiceCatalogSelect.ascx.css"), Environment.NewLine));
            // AddAt(0) places the link first in the head.
            this.Page.Header.Controls.AddAt(0, literalControl);

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page must have a ScriptManager, because sm is used without a null check.
            ScriptManager sm = ScriptManager.GetCurrent(Page);

            sm.Scripts.Add(new ScriptReference(this.ResolveUrl("ServiceCatalogSelect.ascx.js")));
        }
  
        protected void uxRadComboBox_ItemsRequested(object o, RadComboBoxItemsRequestedEventArgs e)
        {
            // Searches with the typed text and the item offset from NumberOfItems, scoped to the
            // current rep and filtered by Customer.
            List<ServiceCatalogSearchItem> serviceCatalogSearchItems = ServiceCatalogCollectionService.GetServiceCatalogSearchItems(e.Text, e.NumberOfItems, new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.LoadSpan), Customer);

            if (serviceCatalogSearchItems.Count > 0)
            {
                // The total count is read from the first item and applied to the whole result.
                int totalCount = serviceCatalogSearchItems[0].TotalCount;

                foreach (ServiceCatalogSearchItem serviceCatalogSearchItem in serviceCatalogSearchItems)
                {
                    // The value uses the same "id:id" format that the selection handler and
                    // SelectCustomerDialogEventArgs split on the colon.
                    RadComboBoxItem comboBoxItem = new RadComboBoxItem(string.Format("{0}{1}", 
                                                                                     serviceCatalogSearchItem.CustomerHasNoAccess ? "* " : string.Empty,
                                                                                     serviceCatalogSearchItem.Name), 
                                                                       string.Format("{0}:{1}", serviceCatalogSearchItem.ServiceID, serviceCatalogSearchItem.ServiceRequestID));

                    // Items with a positive thumbnail id get the handler image, and the rest get
                    // the default catalog icon.
                    if (serviceCatalogSearchItem.ThumbnailIdentifier > 0)
                    {
                        comboBoxItem.ImageUrl = string.Format("../../Handlers/ServiceCatalogEntryHandler.ashx?ID={0}", serviceCatalogSearchItem.ThumbnailIdentifier);
                    }
                    else
                    {
                        comboBoxItem.ImageUrl = "../../ServiceRequest/Images/Service.Catalog.18.png";
                    }
                    uxRadComboBox.Items.Add(comboBoxItem);
                }

                // For example, with NumberOfItems 0 and totalCount 25, end is 10 and more items
                // remain. With NumberOfItems 20, end is 25, so EndOfItems becomes true. An empty
                // result sets neither value.
                int end = Math.Min(e.NumberOfItems + 10, totalCount);
                e.EndOfItems = end == totalCount;
                e.Message = totalCount <= 0 ? "No results" : string.Format("Items <b>1</b>-<b>{0}</b> out of <b>{1}</b>", end, totalCount);
            }
        }

        protected void uxHiddenField_SelectedValue_ValueChanged(object sender, EventArgs e)
        {
            // An empty value is ignored. Otherwise both parts are parsed as ints, so "007:3" is
            // sent on as "7:3", and the redirect ends the response.
            if (!string.IsNullOrEmpty(uxHiddenField_SelectedValue.Value))
            {
                string[] idCombo = uxHiddenField_SelectedValue.Value.Split(":".ToCharArray());
                int serviceCatalogId = int.Parse(idCombo[0]);
                int serviceCatalogEntryId = int.Parse(idCombo[1]);

                Response.Redirect(string.Format("javascript:returnServiceCatalog('{0}:{1}')", serviceCatalogId, serviceCatalogEntryId), true);
            }
        }

        public void LoadCatalogs()
        {
            // Catalogs without root services are skipped below, so each rendered list item has at
            // least one entry.
            ServiceCatalogCollection serviceCatalogs = ServiceCatalogCollectionService.GetForLandingPage(new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.LoadSpan));

            foreach (ServiceCatalog serviceCatalog in serviceCatalogs)
            {
                if (serviceCatalog.RootServices.Count > 0)
                {
                    //Create a new HTML List Item
                    bool customerHasNoAccess = !Customer.IsNew && !ServiceCatalogService.CanCustomerGroupsAccessServiceCatalog(serviceCatalog, Customer.Groups);
                    // Each catalog gets its own list item holding a RadPanelBar with one expanded,
                    // non-collapsible header.
                    HtmlGenericControl listItem = new HtmlGenericControl("li");
                    RadPanelBar child = new RadPanelBar();
                    child.Skin = "Windows7";
                    // The catalog header returns "catalogId:0", meaning the catalog itself.
                    RadPanelItem panelItem = new RadPanelItem(string.Format("{0}{1}", customerHasNoAccess ? "* " : string.Empty, serviceCatalog.Name), 
                                                              string.Format("javascript:returnServiceCatalog('{0}:0')", serviceCatalog.Identifier));

                    panelItem.Expanded = true;
                    panelItem.ChildGroupHeight = Unit.Pixel(100);
                    panelItem.PreventCollapse = true;
                    foreach (ServiceCatalogEntry serviceCatalogEntry in serviceCatalog.RootServices)
                    {
                        // Each entry gets its own access check, and no entry is marked when
                        // Customer is new.
                        bool customerGroupHasNoAccess = !Customer.IsNew && !ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(serviceCatalogEntry, Customer.Groups);

                        RadPanelItem childItem = new RadPanelItem(string.Format("{0}{1}", customerGroupHasNoAccess ? "* " : string.Empty, serviceCatalogEntry.Name),
                                                                         string.Format("javascript:returnServiceCatalog('{0}:{1}')", serviceCatalog.Identifier, serviceCatalogEntry.Identifier));


                        // An entry with a saved thumbnail gets the handler image, and the rest get
                        // the default icon.
                        if (!serviceCatalogEntry.ServiceCatalogEntryThumbnail.IsNew)
                        {
                            childItem.ImageUrl = string.Format("../../Handlers/ServiceCatalogEntryHandler.ashx?ID={0}", serviceCatalogEntry.ServiceCatalogEntryThumbnail.Identifier);
                        }
                        else
                        {
                            childItem.ImageUrl = "../../ServiceRequest/Images/Service.Catalog.18.png";
                        }
                        childItem.Height = Unit.Pixel(30);
                        panelItem.Items.Add(childItem);
                    }
                    child.Items.Add(panelItem);
                    //Add the panel bar to the list item
                    listItem.Controls.Add(child);

                    //Append the List Item to the List
                    uxUl_ServiceCatalogs.Controls.Add(listItem);
                }
            }
        }
    }
}
