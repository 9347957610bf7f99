/*
 * Builds a print dialog that offers two check-box lists of print fields: item details and other
 * sections. Which options appear depends on the runtime type of WorkItem and on system
 * configuration flags. On the first request, Page_Load fills the lists through one Initialize
 * method and stores SelectedIdentifiers in a hidden field. Each postback reads the identifiers
 * back from that field. The checkBoxListControls field is filled on every request and shared by
 * the Initialize methods and the Continue handler. Continue saves the chosen options and loads a
 * print user control, while the link-button handlers switch panels and bulk-toggle the lists.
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
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// This code-behind handles the logic of the Print.aspx page.
    /// </summary>
    public partial class Print : PrintPage
    {
        /// <summary>
        /// Holds the detail list first and the other-options list second. It starts empty on every
        /// request because each request gets a new page instance. Page_Load refills it, so every
        /// later handler must run after Page_Load, which the ASP.NET lifecycle guarantees for
        /// postback click events.
        /// </summary>
        List<CheckBoxList> checkBoxListControls = new List<CheckBoxList>();

        /// <summary>
        /// Handles the Page_Load event.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">An EventArgs object.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, first load and postback alike, so the time-zone label always
            // shows the current rep's zone name.
            ltlTimeZone.Text = Data.Proxy.CurrentRepProxyService.TimeZone.Name;

            // Both lists are registered before the type dispatch below because every Initialize
            // method passes this collection to LoadSavedOptions. The Continue handler on a later
            // postback also hands it to SaveOptions and LoadPrintUI.
            checkBoxListControls.Add(uxCheckBoxList_DetailsPrintOptions);
            checkBoxListControls.Add(uxCheckBoxList_OtherPrintOptions);

            // Options are added only on the first request. On postbacks the CheckBoxList items and
            // their posted selections come back through view state and form data. Adding them
            // again here would duplicate every entry.
            if (!IsPostBack)
            {
                // Guards the join below, because string.Join throws on a null sequence. When
                // nothing was selected, the hidden field keeps its markup value.
                if (this.SelectedIdentifiers != null)
                {
                    this.txtSelectedIdentifiers.Value = string.Join(",", this.SelectedIdentifiers);
                }

                // Initialize the Print Options depending on the dialog type.
                if (this.WorkItem is Purchase)
                {
                    // Only the first matching type test runs. Change, Problem and any type not
                    // listed fall through to InitializeOptions at the else branch.
                    InitializePurchaseOptions();
                }
                else if (this.WorkItem is Incident)
                {
                    InitializeIncidentOptions();
                }
                else if (this.WorkItem is Headline)
                {
                    InitializeHeadlineOptions();
                }
                else if (this.WorkItem is FrequentlyAskedQuestion)
                {
                    InitializeFAQOptions();
                }
                else if (this.WorkItem is ServiceContract)
                {
                    InitializeServiceContractOptions();
                }
                else if (this.WorkItem is ConfigurationItem)
                {
                    InitializeConfigurationItemOptions();
                }
                else
                {
                    // InitializeOptions handles Change and Problem work items itself. For any
                    // other type it still adds the shared options, with no type-specific extras
                    // and no Alt Number.
                    InitializeOptions();
                }
            }
            else
            {
                // An empty hidden field leaves SelectedIdentifiers as the base page supplies it on
                // this request, rather than setting it to an array holding one empty string.
                if (txtSelectedIdentifiers.Value != string.Empty)
                {
                    // Split restores the array written on the first request. "12,15" yields two
                    // elements, and a single identifier "7" yields a one-element array.
                    this.SelectedIdentifiers = txtSelectedIdentifiers.Value.Split(',');
                }
            }

            // Set the images and titles for the Print.aspx page.
            if (this.WorkItem is Problem)
            {
                // The image paths are relative to the Common/Dialogs folder, which is why each one
                // climbs two levels before entering the module folder.
                uximg_Header.Src = "../../Problem/images/problem_header.gif";
                uximg_Header.Alt = "Problem";
                Page.Title = "Dialog - Print Problem";
            }
            else if (this.WorkItem is Change)
            {
                uximg_Header.Src = "../../Change/images/change_header.gif";
                uximg_Header.Alt = "Change";
                Page.Title = "Dialog - Print Change";
            }
            else if (this.WorkItem is Purchase)
            {
                uximg_Header.Src = "../../Desktop/Images/logo_purchase.gif";
                uximg_Header.Alt = "Purchase";
                Page.Title = "Dialog - Print Purchase";
            }
            else if (this.WorkItem is Incident)
            {
                uximg_Header.Src = "../../Incident/Images/incident_header.gif";
                uximg_Header.Alt = "Incident";
                Page.Title = "Dialog - Print Incident";
            }
            else if (this.WorkItem is Headline)
            {
                uximg_Header.Src = "../../Desktop/Images/logo_headlines.gif";
                uximg_Header.Alt = "Headline";
                Page.Title = "Dialog - Print Headline";
            }
            else if (this.WorkItem is FrequentlyAskedQuestion)
            {
                uximg_Header.Src = "../../Desktop/Images/logo_faqs.gif";
                uximg_Header.Alt = "FAQ";
                Page.Title = "Dialog - Print FAQ";
            }
            else if (this.WorkItem is ServiceContract)
            {
                uximg_Header.Src = "../../Desktop/Images/logo_servicecontracts.gif";
                uximg_Header.Alt = "Service Contract";
                Page.Title = "Dialog - Print Service Contract";
            }
            else if (this.WorkItem is ConfigurationItem)
            {
                uximg_Header.Src = "../../Desktop/Images/logo_configurationitems.gif";
                uximg_Header.Alt = "Configuration Item";
                Page.Title = "Dialog - Print Configuration Item";
            }
        }

        /// <summary>
        /// Initializes the print options for Purchase dialogs.
        /// </summary>
        private void InitializePurchaseOptions()
        {
            // Each ListItem pairs a display label with the string form of a PrintTypes member as
            // its Value. The Value, not the label, is what identifies the option to the code that
            // receives these lists. For example, the label "Opened Date" carries the value of
            // PrintTypes.Purchase.Opened.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Number", PrintTypes.Purchase.Number.ToString()));

            // Check custom number configuration
            PurchaseCustomNumberConfig customNumberConfig = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));

            // The purchase numbering configuration is fetched with id 1. Alt Number is offered
            // only when custom numbering is enabled, and it is inserted directly after Number so
            // the list order stays stable.
            if (customNumberConfig.Enable)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Alt Number", PrintTypes.Purchase.AltNumber.ToString()));
            }

            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Request Number", PrintTypes.Purchase.RequestNumber.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Status", PrintTypes.Purchase.StatusName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Opened Date", PrintTypes.Purchase.Opened.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Modified Date", PrintTypes.Purchase.Modified.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Closed Date", PrintTypes.Purchase.Closed.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Recipient", PrintTypes.Purchase.Recipient.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Requested By", PrintTypes.Purchase.RequestedBy.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Bill To", PrintTypes.Purchase.BillTo.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Cost Center", PrintTypes.Purchase.CostCenter.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Job Function", PrintTypes.Purchase.JobFunction.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Short Description", PrintTypes.Purchase.ShortDescription.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Comments", PrintTypes.Purchase.Comments.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Line Items", PrintTypes.Purchase.LineItems.ToString()));

            // The second list holds sections such as History and Attachments, rather than single
            // fields of the record.
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.Purchase.History.ToString()));
            // The Custom Fields option appears only when purchasing custom fields are turned on.
            // Otherwise History is followed directly by Attachments.
            if (Data.Proxy.Config.SysConfig.Purchasing.UseCustomFields)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Custom Fields", PrintTypes.Purchase.CustomFields.ToString()));
            }
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Attachments", PrintTypes.Purchase.Attachments.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Associated Work Items", PrintTypes.Purchase.AssociatedWorkItems.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Assets", PrintTypes.Purchase.Assets.ToString()));

            // Unlike the Headline, FAQ, Incident and Change/Problem initializers, this method does
            // not preselect any item before LoadSavedOptions runs.
            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Initializes the print options for Headline dialogs.
        /// </summary>
        private void InitializeHeadlineOptions()
        {
            // Headlines have no configuration-dependent options, so both lists always hold the
            // same four detail items and two other items.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Headline Audience", PrintTypes.Headline.Audience.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Headline Expiration", PrintTypes.Headline.ExpirationDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Headline Message", PrintTypes.Headline.Message.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Headline Details", PrintTypes.Headline.Details.ToString()));

            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Group Access", PrintTypes.Headline.GroupAccess.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.Headline.History.ToString()));

            // Every item in both lists starts checked. LoadSavedOptions is called afterwards, so
            // it acts on lists that are already fully selected.
            foreach (ListItem item in this.uxCheckBoxList_DetailsPrintOptions.Items)
            {
                item.Selected = true;
            }

            foreach (ListItem item in this.uxCheckBoxList_OtherPrintOptions.Items)
            {
                item.Selected = true;
            }

            // Runs last, once both lists hold all their items and default selections.
            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Initializes the print options for FAQ dialogs.
        /// </summary>
        private void InitializeFAQOptions()
        {
            // FAQ options are fixed: five detail items and two other items. All of them are
            // preselected below before the saved options are applied.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("FAQ Topic", PrintTypes.FAQ.Topics.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("FAQ Position", PrintTypes.FAQ.Position.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("FAQ Available To", PrintTypes.FAQ.Audience.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("FAQ Question", PrintTypes.FAQ.Question.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("FAQ Answer", PrintTypes.FAQ.Answer.ToString()));

            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Group Access", PrintTypes.FAQ.GroupAccess.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.FAQ.History.ToString()));

            // Both loops run before LoadSavedOptions, matching the Headline initializer.
            foreach (ListItem item in this.uxCheckBoxList_DetailsPrintOptions.Items)
            {
                item.Selected = true;
            }

            foreach (ListItem item in this.uxCheckBoxList_OtherPrintOptions.Items)
            {
                item.Selected = true;
            }

            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Initializes the print options for Incident dialogs.
        /// </summary>
        private void InitializeIncidentOptions()
        {
            // Incident details begin with Customer and Number. The remaining entries are added in
            // display order, and several of them depend on configuration flags.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Customer", PrintTypes.Incident.Customer.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Number", PrintTypes.Incident.Number.ToString()));

            // Check custom number configuration
            IncidentCustomNumberConfig customNumberConfig = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));

            // Uses the incident numbering configuration with id 1. Alt Number appears right after
            // Number only when that configuration is enabled.
            if (customNumberConfig.Enable)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Alt Number", PrintTypes.Incident.AltNumber.ToString()));
            }

            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Status", PrintTypes.Incident.StatusName.ToString()));

            // Impact and Urgency are offered only when incident mapping is enabled. Either both
            // appear, between Status and Priority, or neither does.
            if (Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Impact", PrintTypes.Incident.ImpactName.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Urgency", PrintTypes.Incident.UrgencyName.ToString()));
            }

            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Priority", PrintTypes.Incident.PriorityName.ToString()));

            // Category uses the full category name value and appears only when incident categories
            // are enabled.
            if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Category", PrintTypes.Incident.CategoryFullName.ToString()));
            }

            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Assignee", PrintTypes.Incident.AssigneeName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Group", PrintTypes.Incident.GroupName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Effective SLA", PrintTypes.Incident.ResolutionSlaName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Next Escalation Date", PrintTypes.Incident.NextEscalationDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Opened Date", PrintTypes.Incident.Opened.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Modified Date", PrintTypes.Incident.Modified.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Closed Date", PrintTypes.Incident.Closed.ToString()));

            // Followup Date is added last among the dates, and only when follow-ups are enabled
            // for incidents.
            if (Data.Proxy.Config.SysConfig.Incident.Followup.Enabled)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Followup Date", PrintTypes.Incident.FollowupDate.ToString()));
            }

            // From here, options go into the other-options list. Later code, such as Service
            // Contract and Short Description, switches back to the details list, so each call's
            // target list decides where an item lands, not its position in this method.
            if (Data.Proxy.Config.SysConfig.Global.OthersToNotifyEnabled)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Others to Notify", PrintTypes.Incident.OthersToNotify.ToString()));
            }

            // Associated Work Items appears if any one of change management, problem management or
            // purchasing is in use. For example, purchasing alone is enough.
            if (Data.Proxy.Config.SysConfig.Global.UseChangeManagement || Data.Proxy.Config.SysConfig.Global.UseProblemManagement || Data.Proxy.Config.SysConfig.Global.UsePurchasing)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Associated Work Items", PrintTypes.Incident.AssociatedWorkItems.ToString()));
            }

            if (Data.Proxy.Config.SysConfig.Global.UseCMDB)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Associated Configuration Items", PrintTypes.Incident.AssociatedConfigurationItems.ToString()));
            }

            // Related Hierarchy is always added, and its value is the RelatedIncidents member.
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Related Hierarchy", PrintTypes.Incident.RelatedIncidents.ToString()));

            if (Data.Proxy.Config.SysConfig.Incident.CustomFields.Enabled)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Custom Fields", PrintTypes.Incident.CustomFields.ToString()));
            }

            if (Data.Proxy.Config.SysConfig.Asset.Enabled)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Assets", PrintTypes.Incident.Assets.ToString()));
            }

            // Both the global service-contract switch and the incident-specific switch must be on.
            // Either one off leaves Service Contract out.
            if (Data.Proxy.Config.SysConfig.Global.UseServiceContracts && Data.Proxy.Config.SysConfig.ServiceContract.UseWithIncidents)
            {
                // This goes to the details list even though it is added after other-options
                // entries. In the details list it follows Closed Date, or Followup Date when
                // present.
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Service Contract", PrintTypes.Incident.ServiceContract.ToString()));
            }

            if (Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Short Description", PrintTypes.Incident.ShortDescription.ToString()));
            }

            // Description and Resolution always close the details list. Attachments, History and
            // SLA Matrix always close the other-options list.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Description", PrintTypes.Incident.Description.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Resolution", PrintTypes.Incident.Resolution.ToString()));

            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Attachments", PrintTypes.Incident.Attachments.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.Incident.History.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("SLA Matrix", PrintTypes.Incident.SLAMatrix.ToString()));

            // Everything added above is preselected, including the configuration-dependent items
            // that were included.
            foreach (ListItem item in this.uxCheckBoxList_DetailsPrintOptions.Items)
            {
                item.Selected = true;
            }

            foreach (ListItem item in this.uxCheckBoxList_OtherPrintOptions.Items)
            {
                item.Selected = true;
            }

            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Initializes the print options for Change and Problem dialogs.
        /// </summary>
        private void InitializeOptions()
        {
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Number", PrintTypes.Change.Number.ToString()));

            // Check custom number configuration
            ICustomNumberConfig customNumberConfig = null;
            // customNumberConfig stays null when the work item is neither Change nor Problem,
            // because this method is also the fallback from Page_Load.
            if (this.WorkItem is Change)
            {
                customNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
            }
            else if (this.WorkItem is Problem)
            {
                customNumberConfig = ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));
            }

            // The null check lets the fallback path skip Alt Number instead of failing. For Change
            // or Problem, the option appears only when the fetched configuration is enabled.
            if (customNumberConfig != null && customNumberConfig.Enable)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Alt Number", PrintTypes.Change.AltNumber.ToString()));
            }

            // Shared options use PrintTypes.Change values for both Change and Problem items. Only
            // the Problem-only entries use PrintTypes.Problem values.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Status", PrintTypes.Change.StatusName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Priority", PrintTypes.Change.PriorityName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Impact", PrintTypes.Change.ImpactName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Urgency", PrintTypes.Change.UrgencyName.ToString()));

            // Change adds Change Type and Customer after Urgency. A Problem adds Published Status
            // in the same place instead.
            if (this.WorkItem is Change)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Change Type", PrintTypes.Change.Type.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Customer", PrintTypes.Change.Customer.ToString()));
            }

            if (this.WorkItem is Problem)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Published Status", PrintTypes.Problem.PublishedStatusName.ToString()));
            }

            // Worked example for a Problem with custom numbering, service contracts and custom
            // fields off: the details read Number, Status, Priority, Impact, Urgency, Published
            // Status, Assignee, Group, Category, Opened Date, Modified Date, Closed Date, Short
            // Description, Description, Workaround, Root Cause, Resolution.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Assignee", PrintTypes.Change.AssigneeName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Group", PrintTypes.Change.AssigneeGroupName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Category", PrintTypes.Change.CategoryFullname.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Opened Date", PrintTypes.Change.OpenedDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Modified Date", PrintTypes.Change.LastDate.ToString()));

            // The five scheduling dates exist only for Change. They sit between Modified Date and
            // Closed Date.
            if (this.WorkItem is Change)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Scheduled Implementation Date", PrintTypes.Change.ImpScheduledDate.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Actual Implementation Date", PrintTypes.Change.ImpActualDate.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Autorization Date", PrintTypes.Change.AuthorizationDate.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Due Date", PrintTypes.Change.DueDate.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Review Date", PrintTypes.Change.ReviewDate.ToString()));
            }

            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Closed Date", PrintTypes.Change.ClosedDate.ToString()));

            // Service Contract requires a Change item plus both the global and the change-specific
            // service-contract switches.
            if (this.WorkItem is Change && Data.Proxy.Config.SysConfig.Global.UseServiceContracts && Data.Proxy.Config.SysConfig.ServiceContract.UseWithChanges)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Service Contract", PrintTypes.Change.ServiceContract.ToString()));
            }

            if (this.WorkItem is Problem)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Short Description", PrintTypes.Problem.ShortDescription.ToString()));
            }

            // Description is always present. Reason and Results follow it for Change, and
            // Workaround, Root Cause and Resolution follow it for Problem.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Description", PrintTypes.Change.Description.ToString()));

            if (this.WorkItem is Change)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Reason", PrintTypes.Change.Reason.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Results", PrintTypes.Change.Results.ToString()));
            }

            if (this.WorkItem is Problem)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Workaround", PrintTypes.Problem.Workaround.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Root Cause", PrintTypes.Problem.RootCause.ToString()));
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Resolution", PrintTypes.Problem.Resolution.ToString()));
            }

            // Others to Notify is the first entry in the other-options list when enabled.
            if (Data.Proxy.Config.SysConfig.Global.OthersToNotifyEnabled)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Others to Notify", PrintTypes.Change.OthersToNotifyIDs.ToString()));
            }

            // Only print custom fields when option is available. It is dependent on whether custom fields are used or not.
            if ((this.WorkItem is Problem && Data.Proxy.Config.SysConfig.Problem.UseCustomFields)
                || (this.WorkItem is Change && Data.Proxy.Config.SysConfig.Change.UseCustomFields))
            {
                // The same Custom Fields value serves both Problem and Change, even though the
                // flag is checked per type.
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Custom Fields", PrintTypes.Change.CustomFields.ToString()));
            }

            if (Data.Proxy.Config.SysConfig.Asset.Enabled)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Assets", PrintTypes.Change.Assets.ToString()));
            }
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Attachments", PrintTypes.Change.Attachments.ToString()));
            // The label says History, but the value is the Diary member of PrintTypes.Change.
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.Change.Diary.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Associated Work Items", PrintTypes.Change.AssociatedWorkItems.ToString()));

            if (Data.Proxy.Config.SysConfig.Global.UseCMDB)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Associated Configuration Items", PrintTypes.Change.AssociatedConfigurationItems.ToString()));
            }
            // Both lists start fully selected before LoadSavedOptions runs, matching the Incident
            // initializer.
            foreach (ListItem item in this.uxCheckBoxList_DetailsPrintOptions.Items)
            {
                item.Selected = true;
            }

            foreach (ListItem item in this.uxCheckBoxList_OtherPrintOptions.Items)
            {
                item.Selected = true;
            }

            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Initializes the print options for Service Contract dialogs.
        /// </summary>
        private void InitializeServiceContractOptions()
        {
            // Service contract details are fixed apart from Alt Number, which depends on numbering
            // configuration id 1 being enabled.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Number", PrintTypes.ServiceContract.Number.ToString()));

            // Check custom number configuration
            ServiceContractCustomNumberConfig customNumberConfig = ServiceContractCustomNumberConfigService.Get(1, new ServiceContractCustomNumberConfigLoadSpan(true));

            if (customNumberConfig.Enable)
            {
                uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Alt Number", PrintTypes.ServiceContract.AltNumber.ToString()));
            }

            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Status", PrintTypes.ServiceContract.Status.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Opened Date", PrintTypes.ServiceContract.OpenedDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Modified Date", PrintTypes.ServiceContract.ModifiedDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Expiration Date", PrintTypes.ServiceContract.ExpirationDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Contract Name", PrintTypes.ServiceContract.ContractName.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Contract Type", PrintTypes.ServiceContract.ContractType.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Duration Start", PrintTypes.ServiceContract.DurationStart.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Duration End", PrintTypes.ServiceContract.DurationEnd.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Duration Count", PrintTypes.ServiceContract.DurationCount.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Expiration Reminder Enabled", PrintTypes.ServiceContract.ExpirationReminderEnabled.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Contract ID", PrintTypes.ServiceContract.ContractID.ToString()));

            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.ServiceContract.History.ToString()));
            // Custom Fields sits between History and Attachments, and only when custom fields are
            // enabled for service contracts.
            if (Data.Proxy.Config.SysConfig.ServiceContract.UseCustomFields)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Custom Fields", PrintTypes.ServiceContract.CustomFields.ToString()));
            }
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Attachments", PrintTypes.ServiceContract.Attachments.ToString()));

            // Assets depends on the global asset switch, the same flag the Incident and
            // Change/Problem initializers check.
            if (Data.Proxy.Config.SysConfig.Asset.Enabled)
            {
                uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Assets", PrintTypes.ServiceContract.Assets.ToString()));
            }

            // The contact, company, customer, schedule and blocked-date sections are always
            // offered.
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Internal Contacts", PrintTypes.ServiceContract.InternalContacts.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("External Contacts", PrintTypes.ServiceContract.ExternalContacts.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Companies", PrintTypes.ServiceContract.Companies.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Customers", PrintTypes.ServiceContract.Customers.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Hours of Operation", PrintTypes.ServiceContract.HoursOfOperation.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Blocked Dates", PrintTypes.ServiceContract.BlockedDates.ToString()));

            // As with Purchase, no default selection is made here before the saved options are
            // applied.
            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Initializes the print options for Configuration Item dialogs.
        /// </summary>
        private void InitializeConfigurationItemOptions()
        {
            // Configuration items use no configuration flags at all. The lists always hold
            // fourteen detail items and six other items, with no default selection before
            // LoadSavedOptions.
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Name", PrintTypes.ConfigurationItem.Name.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Type", PrintTypes.ConfigurationItem.Type.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Description", PrintTypes.ConfigurationItem.Description.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Source", PrintTypes.ConfigurationItem.Source.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Owner", PrintTypes.ConfigurationItem.Owner.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Vendor", PrintTypes.ConfigurationItem.Vendor.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Associated Item", PrintTypes.ConfigurationItem.AssociatedConfigurationItem.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Location", PrintTypes.ConfigurationItem.Location.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Status", PrintTypes.ConfigurationItem.Status.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Maintenance Date", PrintTypes.ConfigurationItem.MaintenanceDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Warranty Date", PrintTypes.ConfigurationItem.WarrantyDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Lease Date", PrintTypes.ConfigurationItem.LeaseDate.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Hours of Operation", PrintTypes.ConfigurationItem.HoursOfOperation.ToString()));
            uxCheckBoxList_DetailsPrintOptions.Items.Add(new ListItem("Comments", PrintTypes.ConfigurationItem.Comments.ToString()));

            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("History", PrintTypes.ConfigurationItem.History.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Custom Fields", PrintTypes.ConfigurationItem.CustomFields.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Others to Notify", PrintTypes.ConfigurationItem.OthersToNotify.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Groups", PrintTypes.ConfigurationItem.Groups.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Relationships", PrintTypes.ConfigurationItem.Relationships.ToString()));
            uxCheckBoxList_OtherPrintOptions.Items.Add(new ListItem("Attachments", PrintTypes.ConfigurationItem.Attachments.ToString()));

            LoadSavedOptions(this.checkBoxListControls);
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_ChangeOptions control.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">An EventArgs object.</param>
        protected void uxLinkButton_ChangeOptions_Click(object sender, EventArgs e)
        {
            // Switches back to the options panel. The lists are not rebuilt on this postback, so
            // they show the selections from the last submit.
            this.uxPanel_Print.Visible = false;
            this.uxPanel_PrintOptions.Visible = true;
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_SelectAll control.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">An EventArgs object.</param>
        protected void uxLinkButton_SelectAll_Click(object sender, EventArgs e)
        {
            // Checks every option in both lists for this postback only. Nothing is saved until
            // Continue is clicked.
            foreach (ListItem item in this.uxCheckBoxList_DetailsPrintOptions.Items)
            {
                item.Selected = true;
            }
            foreach (ListItem item in this.uxCheckBoxList_OtherPrintOptions.Items)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_ClearAll control.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">An EventArgs object.</param>
        protected void uxLinkButton_ClearAll_Click(object sender, EventArgs e)
        {
            // Clears every option in both lists. Like Select All, it changes only what is posted
            // on the next submit.
            foreach (ListItem item in this.uxCheckBoxList_DetailsPrintOptions.Items)
            {
                item.Selected = false;
            }
            foreach (ListItem item in this.uxCheckBoxList_OtherPrintOptions.Items)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the uxLinkButton_Continue control.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">An EventArgs object.</param>
        protected void uxLinkButton_Continue_Click(object sender, EventArgs e)
        {
            // Hides the options panel and shows the print panel. Change Options reverses this.
            this.uxPanel_Print.Visible = true;
            this.uxPanel_PrintOptions.Visible = false;

            // Saves the posted selections first, so they are stored before the print control is
            // built from the same lists.
            SaveOptions(this.checkBoxListControls);

            // Configuration items get their own print control. Every other work item, including
            // Change and Problem, uses the shared work-item control. Both paths are relative to
            // the Dialogs folder.
            if (this.WorkItem is ConfigurationItem)
            {
                LoadPrintUI("../UserControls/PrintConfigurationItemControl.ascx", this.checkBoxListControls);
            }
            else
            {
                LoadPrintUI("../UserControls/PrintWorkItemControl.ascx", this.checkBoxListControls);
            }
        }
    }
}
