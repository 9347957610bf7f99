/*
 * Exposes change-management operations as SOAP web methods that turn end-user requests into saved
 * changes, attachments, approval actions and history listings. A new change starts in SaveChange
 * or SaveChangeForCustomer. SaveChangeForCustomer takes its defaults either from a change template
 * or from SysConfig and the EndUserDesktop found by URL. It routes the change through
 * SetChangeAssignee when no assignee has been set, then writes the change, its notification, its
 * audit history and any service contract usage inside one TransactionManager transaction. Read
 * methods fill a load span and cast the domain entities to their web service counterparts before
 * returning them. TransactionManager is the shared state here: each write block begins a
 * transaction, commits it, and on failure rolls it back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Utilities;
using Fenvolia.Web;
using System.Text;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;

namespace Fenvolia.WebServices
{
    /// <summary>
    /// Summary description for WebServiceChange
    /// </summary>
    [WebService(Namespace = "http://webservices.example")]
    public class ChangeService : System.Web.Services.WebService
    {
        /// <summary>
        /// Builds a load span that loads only the template's category, so the template constructor
        /// fetches just the category, and returns that category's identifier.
        /// </summary>
        [WebMethod]
        public int GetTemplateCategory(int templateId)
        {
            ChangeTemplateLoadSpan loadSpan = new ChangeTemplateLoadSpan(false);
            loadSpan.Category.Load = true;
            ChangeTemplate template = new ChangeTemplate(templateId, loadSpan);
            return template.Category.Identifier;
        }

        /// <summary>
        /// Copies a template's description, category, header and footer into a new web Change,
        /// which seeds a new change form. The template's Guid is then used to collect its
        /// attachments. When saveAttachments is true, those attachments are also stored against
        /// changeNumber.
        /// </summary>
        [WebMethod]
        public Fenvolia.cSupport.WebServices.Entities.Change GetDefaultsFromTemplate(int templateId, string changeNumber, bool saveAttachments)
        {
            Fenvolia.cSupport.WebServices.Entities.Change change = new Fenvolia.cSupport.WebServices.Entities.Change();

            // The load span starts with nothing loaded, so each template field read below must
            // have its Load flag set here first.
            ChangeTemplateLoadSpan loadSpan = new ChangeTemplateLoadSpan(false);
            loadSpan.Description.Load = true;
            loadSpan.Category.Load = true;
            loadSpan.Header.Load = true;
            loadSpan.Footer.Load = true;
            loadSpan.Guid.Load = true;

            ChangeTemplate template = new ChangeTemplate(templateId, loadSpan);
            // Strips invalid hex values from the template description before it goes into the
            // serialized response.
            change.Description = HtmlUtility.RemoveInvalidHexValues(template.Description);
            change.Category = new Fenvolia.cSupport.WebServices.Entities.Category();
            change.Category.Identifier = template.Category.Identifier;
            // CategoryLabel holds the category's ToEudString text, while Category carries only its
            // identifier.
            change.CategoryLabel = template.Category.ToEudString();
            change.Header = template.Header;
            change.Footer = template.Footer;
            Guid templateGuid = template.Guid;

            // The attachment helper receives only the template Guid and rebuilds a template shell
            // around it for the lookup.
            change.Attachments = GetChangeAttachmentsFromChangeTemplate(templateGuid, changeNumber, saveAttachments); ;

            return change;
        }

        /// <summary>
        /// Builds a Customer from the submitted contact fields and resolves its identifier through
        /// CustomerService. It then hands every other argument unchanged to SaveChangeForCustomer,
        /// which does all of the change creation.
        /// </summary>
        [WebMethod(Description = "Save a new or existing an incident.")]
        public int SaveChange(string changeNumber, string changeAltNumber, int[] categories, string fName, string lName, string company, string location, string phone, string email, string changeDescription, string reason, int idTemplate, string eudURL, int idLocation, int idPriority, int assetId, int serviceContractId, bool isCourtesyTicket, int[] configurationItems, int multiCompanyId)
        {
            Customer customer = new Customer();
            Company comp = new Company();
            int idCustomer = 0;
            customer.FirstName = fName;
            customer.LastName = lName;
            customer.Location = location;
            customer.Phone = phone;
            customer.EmailAddress = email;
            // New customer records created on this path are flagged as approved for EUD access and
            // carry the EndUserDesktop source.
            customer.ApprovedToAccessEUD = true;
            customer.Source = CustomerSource.EndUserDesktop;

            comp.Name = company;
            customer.Company = comp;

            // The two boolean arguments are passed straight to CustomerService. Only the
            // Identifier of the customer it returns is used after this.
            idCustomer = CustomerService.GetCustomerByFirstLastEmail(customer, true, true).Identifier;

            return SaveChangeForCustomer(changeNumber, changeAltNumber, categories, idCustomer, changeDescription, reason, idTemplate, fName, lName, eudURL, idLocation, idPriority, assetId, serviceContractId, isCourtesyTicket, configurationItems, multiCompanyId);
        }

        /// <summary>
        ///   Save a new change for the specified customer
        /// </summary>
        /// <param name="changeNumber"></param>
        /// <param name="categories"></param>
        /// <param name="idCustomer"></param>
        /// <param name="changeDescription"></param>
        /// <param name="idTemplate"></param>
        [WebMethod(Description = "Save a new or existing a change.")]
        public int SaveChangeForCustomer(string changeNumber, string changeAltNumber, int[] categories, int idCustomer, string changeDescription, string reason, int idTemplate, string customerFirstName, string customerLastName, string eudURL, int idLocation, int idPriority, int assetId, int serviceContractId, bool isCourtesyTicket, int[] configurationItems, int multiCompanyId)
        {
            // Creates the change and returns its new identifier. Defaults come from the template
            // when idTemplate is positive and it loads; otherwise they come from SysConfig and the
            // EndUserDesktop matching eudURL. Routing runs only if no assignee was set, and
            // idPriority, assetId and configurationItems are applied after that. Everything is
            // written in one transaction, so a failure in any save rolls back the change, its
            // notification, its audit rows and any service contract update together.
            IncidentRoutingService facade = new IncidentRoutingService();
            EndUserDesktop desktop = EndUserDesktopService.FindByURL(eudURL);
            Change change = new Change();
            // The template span also pulls in the default mapping names, status and type labels,
            // and the assignee and group names that the template branch below copies into the
            // change.
            ChangeTemplateLoadSpan templateSpan = new ChangeTemplateLoadSpan(true);

            templateSpan.DefaultMapping.Impact.Name.Load = true;
            templateSpan.DefaultMapping.Priority.Load = true;
            templateSpan.DefaultMapping.Urgency.Name.Load = true;
            templateSpan.DefaultStatus.Label.Load = true;
            templateSpan.DefaultChangeType.Label.Load = true;
            templateSpan.Assignee.DisplayName.Load = true;
            templateSpan.AssigneeGroup.Name.Load = true;

            // This default instance stays in use when idTemplate is zero or negative, and the
            // IsNew test below then takes the SysConfig and desktop defaults branch.
            ChangeTemplate template = new ChangeTemplate();
            if (idTemplate > 0)
            {
                template = ChangeTemplateService.Get(idTemplate, templateSpan);
            }

            change.LoadSpan.Group.Name.Load = true;
            // CreatedDate, ModifiedDate and LastEscalationDate all share this one timestamp. The
            // notification's DateCreated later reuses it as well.
            change.CreatedDate = DateTime.Now;
            change.ModifiedDate = change.CreatedDate;
            change.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative();
            // Strips a single space that follows a newline, then turns each newline into an HTML
            // break. For example, "a\n b" becomes "a\nb" and then "a<br />\r\nb".
            // changeDescription must not be null, because Replace is called on it directly.
            change.Description = changeDescription.Replace("\n ", "\n").Replace("\n", "<br />\r\n");
            change.Source = IncidentSource.EndUserDesktop;
            change.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
            change.LoadSpan.Customer.FirstName.Load = true;
            change.LoadSpan.Customer.LastName.Load = true;
            change.LastEscalationDate = change.CreatedDate;
            change.LoadSpan.AssigneeTimelineEvents.Load = true;
            change.LoadSpan.CategoryTimelineEvents.Load = true;
            change.LoadSpan.PriorityTimelineEvents.Load = true;
            change.LoadSpan.StatusTimelineEvents.Load = true;
            change.CustomNumber = changeAltNumber;
            // The alternate number from the caller is kept unless the custom number configuration
            // is both enabled and set to auto-generate. In that case the service generates the
            // number and the caller's value is overwritten.
            ChangeCustomNumberConfig customConfig = ChangeCustomNumberConfigService.Get(1,new ChangeCustomNumberConfigLoadSpan(true));
            if(customConfig.Enable && customConfig.AutoGenerate)
            {
                change.CustomNumber = ChangeCustomNumberConfigService.GetChangeCustomNumber();
            }
           
            change.Number = changeNumber;
            change.Customer = new Customer(idCustomer);
            change.Customer.LoadSpan.Company.DisplayName.Load = true;
            // An explicit multiCompanyId greater than zero wins. Zero or a negative value falls
            // back to the company of the customer loaded just above.
            change.Company = new Company(multiCompanyId > 0 ? multiCompanyId : change.Customer.Company.Identifier);
            change.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative();

            // The span covers the contract fields the transaction block reads later: contract
            // type, duration count type, used count, Guid and modification fields. The sc instance
            // there is built with this same span.
            ServiceContractLoadSpan serviceContractSpan = new ServiceContractLoadSpan();
            serviceContractSpan.DurationCountType.Load = true;
            serviceContractSpan.ContractType.Load = true;
            serviceContractSpan.UsedCount.Load = true;
            serviceContractSpan.ModifiedBy.Load = true;
            serviceContractSpan.ModifiedDate.Load = true;
            serviceContractSpan.Guid.Load = true;

            change.ServiceContract = new ServiceContract(serviceContractId, serviceContractSpan);
            change.ServiceContract.LoadSpan.Name.Load = true;
            change.IsCourtesyTicket = isCourtesyTicket;

            // Set Template Settings
            if (template.IsNew)
            {
                // Without a template, the caller's reason is used as given, and no Results value
                // is set.
                change.Reason = reason;

                // Each interval counts whole days from today's midnight and is applied only when
                // positive. For example, an interval of 3 on a Monday gives a due date of Thursday
                // at 00:00.
                if (SysConfig.Change.DefaultDueInterval > 0)
                {
                    change.DueDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultDueInterval);
                }

                if (SysConfig.Change.DefaultReviewInterval > 0)
                {
                    change.ReviewDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultReviewInterval);
                }

                if (SysConfig.Change.DefaultScheduledImplementationInterval > 0)
                {
                    change.ScheduleImplementationDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultScheduledImplementationInterval);
                }

                UrgencyImpactMappingLoadSpan loadSpan = new UrgencyImpactMappingLoadSpan(false);
                loadSpan.Impact.Load = true;
                loadSpan.Urgency.Load = true;
                loadSpan.Priority.Load = true;

                // The urgency, impact and priority defaults come from the desktop's default
                // mapping. A new Impact and a new Urgency are built from the mapping's identifier
                // and load span, while Priority is copied as it is.
                UrgencyImpactMapping mapping = UrgencyImpactMappingService.Get(desktop.Change.DefaultMappingId, loadSpan);

                change.Impact = new Impact(mapping.Impact.Identifier, mapping.Impact.LoadSpan);
                change.Priority = mapping.Priority;
                change.Urgency = new Urgency(mapping.Urgency.Identifier, mapping.Urgency.LoadSpan);

                ChangeStatusLoadSpan statusSpan = new ChangeStatusLoadSpan(false);
                statusSpan.Label.Load = true;
                statusSpan.Type.Load = true;

                // The status and change type use the desktop's own defaults and load their label
                // and type.
                change.Status = ChangeStatusService.Get(desktop.Change.DefaultStatusId, statusSpan);

                CustomChangeTypeLoadSpan changeSpan = new CustomChangeTypeLoadSpan(false);
                changeSpan.Label.Load = true;
                changeSpan.Type.Load = true;
                change.ChangeType = CustomChangeTypeService.Get(desktop.Change.DefaultChangeTypeId, changeSpan);

                // Only the last selected category is kept, which is the deepest choice in the
                // picked path. For example, categories [4, 17, 23] give category 23. A null or
                // empty array leaves the category unset.
                if (categories != null && categories.Length > 0)
                {
                    change.Category = new Fenvolia.cSupport.Entities.Category(categories[categories.Length - 1]);
                }
            }
            else
            {
                // The template supplies Reason and Results, and the caller's reason argument is
                // ignored on this branch.
                change.Reason = template.Reason;
                change.Results = template.Results;

                // A positive template interval takes precedence; otherwise the SysConfig interval
                // applies when positive. If both are zero or negative, the date is left unset. The
                // review and scheduled implementation dates below follow the same order.
                if (template.DefaultDueInterval > 0)
                {
                    change.DueDate = DateTime.Now.Date.AddDays(template.DefaultDueInterval);
                }
                else if (SysConfig.Change.DefaultDueInterval > 0)
                {
                    change.DueDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultDueInterval);
                }

                if (template.DefaultReviewInterval > 0)
                {
                    change.ReviewDate = DateTime.Now.Date.AddDays(template.DefaultReviewInterval);
                }
                else if (SysConfig.Change.DefaultReviewInterval > 0)
                {
                    change.ReviewDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultReviewInterval);
                }

                if (template.DefaultScheduledImplementationInterval > 0)
                {
                    change.ScheduleImplementationDate = DateTime.Now.Date.AddDays(template.DefaultScheduledImplementationInterval);
                }
                else if (SysConfig.Change.DefaultScheduledImplementationInterval > 0)
                {
                    change.ScheduleImplementationDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultScheduledImplementationInterval);
                }

                // The impact, priority, urgency, status and change type come from the template's
                // default mapping and defaults. They were loaded by templateSpan above.
                change.Impact = new Impact(template.DefaultMapping.Impact.Identifier, template.DefaultMapping.Impact.LoadSpan);

                change.Priority = template.DefaultMapping.Priority;

                change.Urgency = new Urgency(template.DefaultMapping.Urgency.Identifier, template.DefaultMapping.Urgency.LoadSpan);

                change.Status = new ChangeStatus(template.DefaultStatus.Identifier, template.DefaultStatus.LoadSpan);

                change.ChangeType = new CustomChangeType(template.DefaultChangeType.Identifier, template.DefaultChangeType.LoadSpan);
                
                // The routing service is given the template and the change so it can apply the
                // template's assignee and group to the change.
                facade.SetChangeAssigneeFromTemplate(template, change);

                //If still no assignee, set the default assignee if one exists.
                if (change.Assignee.IsNew && !SysConfig.Change.DefaultAssignee.IsNew)
                {
                    // This runs only when the template left no assignee and SysConfig has a
                    // default assignee. The group is taken from that assignee's DefaultGroup, so
                    // the two stay consistent.
                    change.Assignee = SysConfig.Change.DefaultAssignee;
                    change.Group = SysConfig.Change.DefaultAssignee.DefaultGroup;
                }

                if (SysConfig.Incident.Categories.Enabled)
                {
                    // The category is copied from the template only when the
                    // SysConfig.Incident.Categories.Enabled flag is set.
                    change.Category = new Fenvolia.cSupport.Entities.Category(template.Category.Identifier);
                }

                // Save Template Identifier
                change.Template = new ChangeTemplate(template.Identifier);
            }

            // Route the change if no assignee has been set yet.
            if (change.Assignee.IsNew)
            {
                // Routing runs whether or not a template was used, as long as no assignee has been
                // set. It also fills in a group.
                SetChangeAssignee(change, categories, desktop, idCustomer, idLocation);
            }

            // Override the defaults with the passed end user value
            if (idPriority != -1)
            {
                // -1 is the value meaning no priority was chosen. Any other value, including 0,
                // replaces the priority from the template or defaults through a direct cast.
                change.Priority = (IncidentPriority)idPriority;
            }

            // Set the asset object if necessary
            if (assetId > 0)
            {
                // The asset is attached by identifier with only its name loaded. An assetId of
                // zero or less adds no asset.
                AssetLoadSpan loadSpan = new AssetLoadSpan(false);
                loadSpan.Name.Load = true;
                change.Assets.Add(new Asset(assetId, loadSpan));
            }

            // Set the Affected CIs object if necessary.
            if (configurationItems != null && configurationItems.Length > 0)
            {
                // Each configuration item identifier becomes one associated item that shares the
                // same name-only span. Duplicate identifiers are added once per occurrence.
                ConfigurationItemLoadSpan loadSpan = new ConfigurationItemLoadSpan(false);
                loadSpan.Name.Load = true;
                foreach (int ci in configurationItems)
                {
                    change.AssociatedConfigurationItems.Add(new ConfigurationItem(ci, loadSpan));
                }
            }

            try
            {
                // Everything between here and the commit belongs to one transaction. The change is
                // saved first because the notification, audit rows and contract message below read
                // the Identifier and Number it produces.
                TransactionManager.BeginTransaction();

                // Save the change
                Fenvolia.cSupport.Services.ChangeService.Save(change);

                // Save Notification
                ChangeNotification notification = new ChangeNotification();
                // The created-by-agent notification is saved with blank support representative
                // shells for the author, the initiator and the old assignee. Only the assignee
                // identifier is taken from the change.
                notification.ChangeEvent = ChangeNotificationEvent.ChangeCreatedByAgent;
                notification.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
                notification.DateCreated = change.CreatedDate;
                notification.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(change.Assignee.Identifier);
                notification.Change = new Change(change.Identifier);
                notification.ChangeNumber = change.Number;
                notification.InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                notification.OldAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative();

                ChangeNotificationService.Save(notification);

                // Audit History
                ChangeAuditHistory history = new ChangeAuditHistory();
                // The audit entry is keyed by change number rather than identifier, and its text
                // contains fixed HTML bold tags.
                history.ChangeNumber = change.Number;
                history.CreatedDate = change.CreatedDate;
                history.Entry = "- New change created <b>From:</b> End User Desktop.";

                ChangeAuditHistoryService.Save(history);

                // Notify and increment used count of the Service Contract.
                if (!change.ServiceContract.IsNew && !change.IsCourtesyTicket)//from EUD if app wants to invoice we don't notify sys admin.
                {
                    // The contract is decremented only when its ContractType is neither -1 nor 0
                    // and its DurationCountType has the Changes flag set, tested with a bitwise
                    // AND. In that case UsedCount goes up by one, for example from 4 to 5, and a
                    // ContractDecremented notification carrying "Change:<id>" is saved.
                    if (change.ServiceContract.ContractType != -1 &&
                        change.ServiceContract.ContractType != 0 &&
                        (DurationCountType.Changes & change.ServiceContract.DurationCountType) > 0)
                    {
                        ServiceContractNotification scNotification = new ServiceContractNotification();
                        scNotification.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
                        scNotification.DateCreated = DateTime.Now;
                        scNotification.InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                        scNotification.ServiceContract = new ServiceContract(change.ServiceContract.Identifier);
                        scNotification.ServiceContractEvent = ServiceContractNotificationEvent.ContractDecremented;
                        scNotification.Message = string.Format("{0}:{1}", EntityTypes.Change.ToString(), change.Identifier);

                        // The contract is re-read with the span from above so UsedCount and Guid
                        // are current. The change then points at this updated instance, so the
                        // audit link below refers to it.
                        ServiceContract sc = new ServiceContract(change.ServiceContract.Identifier, change.ServiceContract.LoadSpan);
                        sc.UsedCount = sc.UsedCount + 1;
                        sc.ModifiedDate = DateTime.Now;
                        sc.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative();
                        scNotification.Guid = sc.Guid;

                        ServiceContractService.Save(sc);
                        change.ServiceContract = sc;

                        ServiceContractNotificationService.Save(scNotification);
                    }

                    // These two audit rows are written for any non-new, non-courtesy contract,
                    // even when the type and count checks above skipped the decrement.
                    ChangeAuditHistory scHistory = new ChangeAuditHistory();
                    scHistory.ChangeNumber = change.Number;
                    scHistory.CreatedDate = DateTime.Now;
                    scHistory.Entry = string.Format("- Applied against Service Contract: {0}.", ServiceContractService.GetServiceContractLink(change.ServiceContract));
                    ChangeAuditHistoryService.Save(scHistory);

                    ServiceContractAuditHistory scServiceContractHistory = new ServiceContractAuditHistory();
                    scServiceContractHistory.CreatedDate = DateTime.Now;
                    scServiceContractHistory.Entry = string.Format("- Service Contract applied to Change {0}.", Fenvolia.cSupport.Services.ChangeService.GetChangeLink(change));
                    // The owner is built from identifier 0, which the inline comment marks as the
                    // system.
                    scServiceContractHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0); // System
                    scServiceContractHistory.ServiceContract = new ServiceContract(change.ServiceContract.Identifier);

                    ServiceContractAuditHistoryService.Save(scServiceContractHistory);
                }

                // Commit
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception e)
            {
                // The rollback happens only if a transaction is still open. The original exception
                // is then rethrown, so the caller sees the failure and no identifier is returned.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }
                throw;
            }
            // The identifier is the one assigned by the save inside the committed transaction.
            return change.Identifier;
        }

        /// <summary>
        ///   Save new changes for a hierarchy
        /// </summary>
        /// <param name="idTemplate">
        ///   The id number of the template to use as the base for the hierarchy settings.
        /// </param>
        /// <param name="sourceChangeId">
        ///   The id number of the target change to start the hierarchy with.
        /// </param>
        [WebMethod(Description = "Save children changes of a hierarchy.")]
        public void SaveChangesForHierarchy(int idTemplate, int sourceChangeId)
        {
            // Expands a workflow template into child changes below an existing source change.
            // Nothing happens unless the template loads and is flagged as a workflow template. The
            // first hierarchy item is bound to the source change, and the hierarchy is serialized
            // into a new ChangeWorkflow and saved. Child changes are then generated from it, and
            // the source change's current workflow identifier is updated.
            ChangeTemplateLoadSpan templateSpan = new ChangeTemplateLoadSpan(true);
            templateSpan.DefaultMapping.Impact.Name.Load = true;
            templateSpan.DefaultMapping.Priority.Load = true;
            templateSpan.DefaultMapping.Urgency.Name.Load = true;
            templateSpan.DefaultStatus.Label.Load = true;
            templateSpan.DefaultChangeType.Label.Load = true;
            templateSpan.Assignee.DisplayName.Load = true;
            templateSpan.AssigneeGroup.Name.Load = true;

            ChangeTemplate template = new ChangeTemplate();
            if (idTemplate > 0)
            {
                template = ChangeTemplateService.Get(idTemplate, templateSpan);
            }

            // We are done if we have no template.
            if (template.IsNew || !template.IsWorkflowTemplate)
            {
                // A non-positive idTemplate, or a template that is not a workflow template,
                // returns without writing anything.
                return;
            }

            ChangeWorkflow changeWorkflow = new ChangeWorkflow();
            ChangeWorkflowHierarchy changeHierarchy = new ChangeWorkflowHierarchy();
            Change targetChange = new Change(sourceChangeId);

            ChangeWorkflowDefinitionLoadSpan workflowDefinitionLoadSpan = new ChangeWorkflowDefinitionLoadSpan(true);

            // Get the change workflow definition
            ChangeWorkflowDefinition changeWorkflowDefinition = ChangeWorkflowDefinitionService.GetByTemplateId(template.Identifier, workflowDefinitionLoadSpan);
            // The hierarchy comes from the workflow definition linked to the template. Its first
            // item acts as the root, and it is bound to the existing source change so that only
            // the items below it are generated as new changes.
            changeHierarchy = changeWorkflowDefinition.WorkflowHierarchy;
            // Items must contain at least one entry, or this indexer throws.
            changeHierarchy.Items[0].ChangeId = targetChange.Identifier;

            // Set the workflow values
            changeWorkflow.Workflow = changeHierarchy.Serialize();

            // Save the new change workflow
            ChangeWorkflowService.Save(changeWorkflow);

            // Save the changes
            Fenvolia.cSupport.Services.ChangeService.GenerateChangesForWorkflow(changeWorkflow, new Fenvolia.cSupport.Entities.SupportRepresentative(), targetChange.Identifier, true);

            // Update the current change workflow identifier.
            Fenvolia.cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(targetChange, changeWorkflow);
        }

        //will send email to assignee & AB & saves a change audit in the DB
        [WebMethod(Description = "Sends an email update to the assignee regarding the specified change.")]
        public void SendChangeUpdateToAssignee (int changeID, int attachmentCount, string update, string customerName, string customerEmail, string eudUrl)
        {
            // Records an end-user update on a change and sends email about it. The audit entry is
            // committed in its own transaction before any email is sent, so a failed email cannot
            // undo it. Email failures are published through ExceptionManager instead of being
            // thrown. A change that cannot be found is published the same way and the method
            // returns.
            EndUserDesktop endUserDesktop = EndUserDesktopService.FindByURL(eudUrl);
            // Only the fields that the emails and the receipt text use are loaded: the assignee
            // and author emails, number, creation date and description.
            ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
            loadSpan.Assignee.EmailAddress.Load = true;
            loadSpan.Author.EmailAddress.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.CreatedDate.Load = true;
            loadSpan.Description.Load = true;

            Change change = new Change();

            try
            {
                change = Fenvolia.cSupport.Services.ChangeService.Get(changeID, loadSpan);
            }
            catch (EntryNotFoundException ex)
            {
                // A missing change is logged with its identifier and ends the method quietly, so
                // no audit or email follows.
                ex.AdditionalInformation.Add("Change Identifier", changeID.ToString());
                ExceptionManager.Publish(ex);
                return;
            }

            // Builds the attachment wording from the count. 0 gives an empty string, 1 gives "
            // with attachment ", and 3 gives " with attachments ".
            string attachmentSegment = attachmentCount > 0 ? string.Format(" with attachment{0} ", attachmentCount == 1 ? string.Empty : "s") : string.Empty;
            // An empty customerName reduces the sender text to the email address. Otherwise the
            // result is "name, email".
            string customerInfo = customerName != string.Empty ? customerName + ", " + customerEmail : customerEmail;
            // For example, name Ann, email a@x, 2 attachments and update "Done" give "Update
            // submitted by Ann, a@x via the End User Desktop with attachments :\nDone".
            string noteText = string.Format("Update submitted by {0} via the End User Desktop{1}:\n{2}", customerInfo, attachmentSegment, update);

            //only send audits and emails if the change exists.
            if (!change.IsNew)
            {
                string message = noteText;
                string changeNumber = change.Number;

                string assigneeEmail = string.Empty;

                // The assignee's email is used when there is an assignee, otherwise the author's.
                // When neither exists, the string stays empty and no support email is sent.
                if (!change.Assignee.IsNew)
                {
                    assigneeEmail = change.Assignee.EmailAddress;
                }
                else if (!change.Author.IsNew)
                {
                    assigneeEmail = change.Author.EmailAddress;
                }

                //Change audit
                ChangeAuditHistory changeAuditNote = new ChangeAuditHistory();
                changeAuditNote.CreatedDate = DateTime.Now;
                changeAuditNote.ChangeNumber = changeNumber;
                // Angle brackets in the audit copy are escaped as HTML entities and the text is
                // trimmed. The email message keeps the raw noteText.
                changeAuditNote.Entry = noteText.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                changeAuditNote.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();

                try
                {
                    TransactionManager.BeginTransaction();
                    ChangeAuditHistoryService.Save(changeAuditNote);
                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception de)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(de);
                    }
                    throw;
                }

                // Adds an HTML link to the technician view, built from TechClientURL plus the
                // change page and this changeID.
                message = string.Concat(message, string.Format("<p>Click the following link to view this change:<br><a href=\"{0}\">{0}</a>", SysConfig.Global.TechClientURL + "Change/Default.aspx?ID=" + changeID.ToString()));

                //Notify Support
                if (assigneeEmail != string.Empty)
                {
                    string emailSubject = string.Empty;
                    string emailBody = string.Empty;
                    // A custom notification for the assignee recipient replaces the subject and
                    // the body when its text is non-blank. The body's CRLFs become <br> tags
                    // before tag replacement fills in values from the change and the update.
                    ChangeCustomNotification custom = ChangeCustomNotificationService.GetForEventTypeAndRecipient(new ChangeCustomNotificationLoadSpan(true), ChangeNotificationEvent.EndUserDesktopUpdateSubmitted, IncidentNotificationRecipient.Assignee);

                    if (!custom.IsNew)
                    {
                        using (CorrespondenceProxyService correspProxy = new CorrespondenceProxyService())
                        {
                            emailSubject = custom.Subject;
                            if (emailSubject.Trim().Length > 0)
                            {
                                emailSubject = correspProxy.ReplaceTagsWithValues(change, emailSubject, update);
                            }
                            emailBody = custom.Message;
                            if (emailBody.Trim().Length > 0)
                            {
                                emailBody = emailBody.Replace("\r\n", "<br>");
                                emailBody = correspProxy.ReplaceTagsWithValues(change, emailBody, update);
                            }
                        }
                    }

                    Email email = new Email();
                    // A blank custom subject or body falls back to the default "Update regarding
                    // change number N" subject and the linked message.
                    email.Subject = emailSubject == string.Empty ? string.Format("Update regarding change number {0}", changeNumber) : emailSubject;
                    email.To = assigneeEmail;
                    email.Body = emailBody == string.Empty ? message : emailBody;
                    
                    // The email appears to come from the customer when an address was given,
                    // otherwise from the default outbound reply-to address.
                    if(customerEmail==string.Empty)
                    {
                        email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
                    }
                    else
                    {
                        email.From = customerEmail;
                    }

                    try
                    {
                        EmailService.Send(email);
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException eu = new FenvoliaException("Change Update from EUD notification Failed to send.", ex);
                        eu.AdditionalInformation.Add("Change Number", changeNumber);
                        ExceptionManager.Publish(eu);
                    }
                }

                // The customer receipt is sent only when the desktop was found and has receipt
                // confirmation enabled, and when customerEmail is non-empty.
                if (endUserDesktop != null && endUserDesktop.Change.EnableUpdateReceiptConfirmation)
                {
                    StringBuilder updateReceivedText = new StringBuilder(string.Empty);
                    updateReceivedText.AppendFormat("Your update to this change has been submitted." + "<br><br><b>Change Details</b><br>");
                    // The receipt lists the change number, the opening date and time, and the
                    // stored description, followed by the user-facing change link from
                    // UriProvider.
                    updateReceivedText.AppendFormat("Change Number: {0}<br>" + "Date/Time Opened: {1}<br><br>", changeNumber, change.CreatedDate);
                    updateReceivedText.AppendFormat("<b>Description</b><br>" + "{0}", change.Description);
                    updateReceivedText.AppendFormat(
                        "<p>Click the following link to view this change:<br><a href=\"{0}\">{0}</a>",
                        UriProvider.GetUserChangeUrl(change));

                    message = updateReceivedText.ToString();
                    
                    if (customerEmail != string.Empty)
                    {
                        string emailSubject = string.Empty;
                        string emailBody = string.Empty;

                        // The receipt uses the same custom notification lookup, but for the
                        // customer recipient, with the same CRLF and tag handling as the assignee
                        // email.
                        ChangeCustomNotification custom = ChangeCustomNotificationService.GetForEventTypeAndRecipient(new ChangeCustomNotificationLoadSpan(true), ChangeNotificationEvent.EndUserDesktopUpdateSubmitted, IncidentNotificationRecipient.Customer);

                        if (!custom.IsNew)
                        {
                            using (CorrespondenceProxyService correspProxy = new CorrespondenceProxyService())
                            {
                                emailSubject = custom.Subject;
                                if (emailSubject.Trim().Length > 0)
                                {
                                    emailSubject = correspProxy.ReplaceTagsWithValues(change, emailSubject, update);
                                }
                                emailBody = custom.Message;
                                if (emailBody.Trim().Length > 0)
                                {
                                    emailBody = emailBody.Replace("\r\n", "<br>");
                                    emailBody = correspProxy.ReplaceTagsWithValues(change, emailBody, update);
                                }
                            }
                        }

                        Email email = new Email();

                        email.Subject = emailSubject == string.Empty ? string.Format("[iSupport] Change #{0} Updated", changeNumber) : emailSubject;
                        email.To = customerEmail;
                        email.Body = emailBody == string.Empty ? message : emailBody;
                        // Customer receipts are always sent from the default outbound reply-to
                        // address.
                        email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

                        try
                        {
                            EmailService.Send(email);
                        }
                        catch (Exception ex)
                        {
                            FenvoliaException eu = new FenvoliaException("Change Update from EUD notification to Customer Failed to send.", ex);
                            eu.AdditionalInformation.Add("Change Number", changeNumber);
                            ExceptionManager.Publish(eu);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Assignee and Group for the change being created.
        /// </summary>
        /// <param name="change">The change to map Assignee and Group (if none is found the default is set).</param>
        /// <param name="selectedCategories">The  categories selected in the UI.</param>
        /// <param name="endUserDesktop">The EUD setting to reference</param>
        /// <param name="idCustomer">Identifier of the customer </param>
        /// <param name="idLocation">Identifier of location</param>
        private void SetChangeAssignee(Change change, int[] selectedCategories, EndUserDesktop endUserDesktop, int idCustomer, int idLocation)
        {
            // Picks a routing key from the desktop's RouteMethod and takes the first candidate
            // row, giving ID as the assignee and ID_GROUP as the group. If either the assignee or
            // the group is still new afterwards, both are replaced by the desktop's default owner
            // and owner group. That also happens when RouteMethod is None or no candidate row
            // comes back.
            if (endUserDesktop.Change.RouteMethod != IncidentRouteMethod.None)
            {
                IncidentRoutingService facade = new IncidentRoutingService();
                int routeId = 0;
                int locationRouteId = 0;
                int customerLocationId = 0;

                if (endUserDesktop.Change.RouteMethod == IncidentRouteMethod.ByGroup)
                {
                    // Group routing uses the desktop's load-balanced route group as the key.
                    routeId = endUserDesktop.Change.LoadBalancedRouteGroup;
                }
                else if (endUserDesktop.Change.RouteMethod == IncidentRouteMethod.ByLocation)
                {
                    // Location precedence runs from the explicit idLocation, to the customer's
                    // primary-group or company location, to the desktop's load-balanced route
                    // location. For example, idLocation 0 with a customer location of 12 routes by
                    // 12.
                    customerLocationId = GetCustomerLocation(idCustomer);

                    if (idLocation != 0)
                    {
                        routeId = idLocation;
                    }
                    else if (customerLocationId != 0)
                    {
                        routeId = customerLocationId;
                    }
                    else
                    {
                        routeId = endUserDesktop.Change.LoadBalancedRouteLocation;
                    }
                }
                else if (endUserDesktop.Change.RouteMethod == IncidentRouteMethod.BySkill)
                {
                    if (selectedCategories != null && selectedCategories.Length > 0)
                    {
                        // Skill routing uses the last selected category. With no categories,
                        // routeId stays 0.
                        routeId = selectedCategories[selectedCategories.Length - 1];
                    }
                }
                else if (endUserDesktop.Change.RouteMethod == IncidentRouteMethod.ByLocationBySkill && selectedCategories != null && selectedCategories.Length > 0)
                {
                    // The combined method sets both keys: the category for skill and a location
                    // chosen in the same order as ByLocation. Without categories this branch is
                    // skipped and both keys stay 0.
                    routeId = selectedCategories[selectedCategories.Length - 1];
                    customerLocationId = GetCustomerLocation(idCustomer);
                    if (idLocation != 0)
                    {
                        locationRouteId = idLocation;
                    }
                    else if (customerLocationId != 0)
                    {
                        locationRouteId = customerLocationId;
                    }
                    else
                    {
                        locationRouteId = endUserDesktop.Change.LoadBalancedRouteLocation;
                    }
                }

                // The routing keys are passed as boxed objects together with the change. A null
                // result, an empty result or a result without rows leaves the assignee unchanged
                // for the fallback below.
                DataSet routingData = facade.GetRoutingCandidates(endUserDesktop.Change.RouteMethod, true, (object)routeId, (object)locationRouteId, change, true);

                if (routingData != null && routingData.Tables.Count > 0 && routingData.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = routingData.Tables[0].Rows[0];

                    change.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative((int)dr["ID"]);
                    change.Group = new Group((int)dr["ID_GROUP"]);
                }
            }

            // Either side being new resets both, so a routed assignee without a group is replaced
            // as well.
            if (change.Assignee.IsNew || change.Group.IsNew)
            {
                change.Group = new Group(endUserDesktop.Change.DefaultOwnerGroup);
                change.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(endUserDesktop.Change.DefaultOwnerId);
            }
        }

        /// <summary>
        /// Gets the identifier of the default location of the passed customer.
        /// </summary>
        /// <param name="idCustomer">Identifier of the customer.</param>
        /// <returns>Identifier of the customer's default location, 0 if none is found.</returns>
        private int GetCustomerLocation(int idCustomer)
        {
            // Loads only the customer's primary group location and the company's primary group
            // location. The customer's own group location wins, then the company's, and 0 means
            // neither exists.
            int locationId = 0;
            CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
            loadSpan.PrimaryGroup.Location.Load = true;
            loadSpan.Company.PrimaryGroup.Location.Load = true;

            Customer customer = CustomerService.Get(idCustomer, loadSpan);

            if (!customer.PrimaryGroup.Location.IsNew)
            {
                locationId = customer.PrimaryGroup.Location.Identifier;
            }
            else if(!customer.Company.PrimaryGroup.Location.IsNew)
            {
                locationId = customer.Company.PrimaryGroup.Location.Identifier;
            }

            return locationId;
        }

        /// <summary>
        ///   Retrieves a collection of changes based on the query given.
        /// </summary>
        /// <param name="eudIdentifier"> The identifier of the End User Desktop.</param>
        /// <param name="query"> An instance of the <see cref="Fenvolia.cSupport.EntityQuery">query</see></param>
        /// <returns> A <see href="Collection">collection</see> of changes. </returns>
        [WebMethod(Description = "Retrieves a collection of changes.")]
        public ChangeCollection GetChangesForEud(int eudIdentifier, EntityQuery query)
        {
            // Lists changes for a desktop and query, then copies each into a web Change. For each
            // one, the description is stripped of HTML using this service's Server object and
            // shortened when it is too long for the listing.
            ChangeLoadSpan loadSpan = new ChangeLoadSpan();
            loadSpan.CreatedDate.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.Status.EudLabel.Load = true;
            loadSpan.Status.Label.Load = true;
            loadSpan.Customer.DisplayName.Load = true;
            loadSpan.Description.Load = true;

            Fenvolia.cSupport.Entities.Collections.ChangeCollection entityCollection = null;
            entityCollection = ChangeCollectionService.GetChangesForEud(eudIdentifier, query, loadSpan);

            // Remove HTML from the description, trim it then pass it back to the EUD.
            string description = null;
            Fenvolia.cSupport.WebServices.Entities.Change webChange = null;
            Fenvolia.cSupport.WebServices.Entities.Collections.ChangeCollection returnCollection = new Fenvolia.cSupport.WebServices.Entities.Collections.ChangeCollection();

            foreach (Fenvolia.cSupport.Entities.Change entityChange in entityCollection)
            {
                // The explicit cast converts the domain change into its web service form.
                webChange = (Fenvolia.cSupport.WebServices.Entities.Change)entityChange;

                //Max Description to 500 characters.
                description = HtmlUtility.RemoveHtmlFromText(webChange.Description, Server);
                if (description.Length > 500)
                {
                    description = description.Remove(499);
                }
                webChange.Description = description;

                returnCollection.Add(webChange);
            }

            return returnCollection;
        }

        /// <summary>
        ///   Retrieves the count of changes based on the query given.
        /// </summary>
        /// <param name="eudIdentifier"> The identifier of the End User Desktop.</param>
        /// <param name="query"> An instance of the <see cref="Fenvolia.cSupport.EntityQuery">query</see></param>
        /// <returns> A count of changes. </returns>
        [WebMethod(Description = "Retrieves a count of changes.")]
        public int GetChangesForEudCount(int eudIdentifier, EntityQuery query)
        {
            // The count uses the same desktop identifier and query as GetChangesForEud, but no
            // load span.
            return ChangeCollectionService.GetChangesForEudCount(eudIdentifier, query);
        }

        /// <summary>
        /// Loads the change with the shared GetChangeLoadSpan and returns it only when the stored
        /// number equals changeNumber. A mismatch returns null, so a caller must know both the
        /// identifier and the number.
        /// </summary>
        [WebMethod(Description = "Returns a change object from the specified id and number.")]
        public Fenvolia.cSupport.WebServices.Entities.Change GetChange(int id, string changeNumber)
        {
            ChangeLoadSpan loadSpan = this.GetChangeLoadSpan();
            Fenvolia.cSupport.Entities.Change change = Fenvolia.cSupport.Services.ChangeService.Get(id, loadSpan);

            return change.Number == changeNumber ? (Fenvolia.cSupport.WebServices.Entities.Change)change : null;
        }

        /// <summary>
        /// Submits an approval action.
        /// </summary>
        /// <param name="changeIdentifier">The change identifier.</param>
        /// <param name="customerIdentifier">The customer identifier.</param>
        /// <param name="action">The approval requested action.</param> 
        /// <param name="comment">
        /// A comment associated with the actions, not used by all actions.
        /// </param>
        [WebMethod(Description = "Submits an approval action for the specified approver and change.")]
        public void SubmitApprovalAction(int changeIdentifier, int customerIdentifier, Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction action, string comment)
        {
            // Get the incident
            Change change = new Change(changeIdentifier);
            // The change shell carries a span loaded with the status, the approval state, the
            // current cycle and the workflow group fields that the approval services read.
            change.LoadSpan.Number.Load = true;
            change.LoadSpan.Status.Label.Load = true;
            change.LoadSpan.Status.Type.Load = true;
            change.LoadSpan.ClosedDate.Load = true;
            change.LoadSpan.IsPendingApproval.Load = true;
            change.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            change.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            change.LoadSpan.CurrentApprovalCycle.CanceledStatus.Label.Load = true;
            change.LoadSpan.CurrentWorkflowGroup.Load = true;

            // Get the customer
            Customer commenter = new Customer(customerIdentifier);
            // The customer acting on the approval is passed with only the display name loaded.
            commenter.LoadSpan.DisplayName.Load = true;

            // Switch on the action.
            switch (action)
            {
                // Each action calls the matching ChangeService operation. An action value outside
                // these four cases matches no case and does nothing.
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Approve:
                    Fenvolia.cSupport.Services.ChangeService.ApproveApproval(change, commenter, null, comment);
                    break;
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Decline:
                    Fenvolia.cSupport.Services.ChangeService.DeclineApproval(change, commenter, null, comment);
                    break;
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Comment:
                    Fenvolia.cSupport.Services.ChangeService.CommentOnApproval(change, commenter, comment);
                    break;
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Cancel:
                    Fenvolia.cSupport.Services.ChangeService.CancelApproval(change, commenter, comment);
                    break;
            }
        }

        /// <summary>
        /// Gets the approval history for a change.
        /// </summary>
        /// <param name="changeNumber">The change's number.</param>
        /// <returns>Returns the approval history collection.</returns>
        [WebMethod(Description = "Gets approval history for an existing change.")]
        public ChangeApprovalHistoryCollection GetApprovalHistory(string changeNumber)
        {
            // Loads approval history entries by change number, keeping only the creation date and
            // the entry text, and casts each one to its web type. The audit, correspondence and
            // SLA getters below use the same pattern.
            ChangeApprovalHistoryCollection returnCollection = new ChangeApprovalHistoryCollection();
            ChangeApprovalHistoryLoadSpan loadSpan = new ChangeApprovalHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            foreach (ChangeApprovalHistory history in ChangeApprovalHistoryCollectionService.Get(loadSpan, changeNumber))
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.ChangeApprovalHistory)history);
            }

            return returnCollection;
        }

        /// <summary>
        /// Gets the audit history for a change.
        /// </summary>
        /// <param name="changeNumber">The change's number.</param>
        /// <returns>Returns the audit history collection.</returns>
        [WebMethod(Description = "Gets audit history for an existing change.")]
        public ChangeAuditHistoryCollection GetAuditHistory(string changeNumber)
        {
            ChangeAuditHistoryCollection returnCollection = new ChangeAuditHistoryCollection();
            ChangeAuditHistoryLoadSpan loadSpan = new ChangeAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            foreach (ChangeAuditHistory history in ChangeAuditHistoryCollectionService.Get(loadSpan, changeNumber))
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.ChangeAuditHistory)history);
            }

            return returnCollection;
        }

        /// <summary>
        /// Gets the correspondence history for a change.
        /// </summary>
        /// <param name="changeNumber">The change's number.</param>
        /// <returns>Returns the correspondence history collection.</returns>
        [WebMethod(Description = "Gets Correspondence history for an existing change.")]
        public ChangeCorrespondenceHistoryCollection GetCorrespondenceHistory(string changeNumber)
        {
            ChangeCorrespondenceHistoryCollection returnCollection = new ChangeCorrespondenceHistoryCollection();
            ChangeCorrespondenceHistoryLoadSpan loadSpan = new ChangeCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            foreach (ChangeCorrespondenceHistory history in ChangeCorrespondenceHistoryCollectionService.Get(loadSpan, changeNumber))
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.ChangeCorrespondenceHistory)history);
            }

            return returnCollection;
        }

        /// <summary>
        /// Gets the customer work history for a change.
        /// </summary>
        /// <param name="changeNumber">The change's number.</param>
        /// <returns>Returns the customer work history collection.</returns>
        [WebMethod(Description = "Gets CustomerWork history for an existing change.")]
        public ChangeCustomerWorkHistoryCollection GetCustomerWorkHistory(string changeNumber)
        {
            // Lists the customer work history entries that were not created by the system for the
            // given number. The generic method below uses IsTrue on the same flag, so between them
            // the two methods split one history.
            EntityQuery query = new EntityQuery(); ;
             //Query to make sure that the customer work history created by system is not shown in the listing.
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsSystemCreated", EntityQuery.SearchFilterCondition.IsFalse, null));
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ChangeNumber", EntityQuery.SearchFilterCondition.Is, changeNumber));

            ChangeCustomerWorkHistoryCollection returnCollection = new ChangeCustomerWorkHistoryCollection();
            ChangeCustomerWorkHistoryLoadSpan loadSpan = new ChangeCustomerWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            foreach (ChangeCustomerWorkHistory history in ChangeCustomerWorkHistoryCollectionService.Get(query, loadSpan))
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.ChangeCustomerWorkHistory)history);
            }

            return returnCollection;
        }

        /// <summary>
        /// Gets the aggregated and generic customer work history for a change, including customer approval, customer notes etc.
        /// </summary>
        /// <param name="changeNumber">The change's number.</param>
        /// <returns>Returns the customer work history collection.</returns>
        [WebMethod(Description = "Gets generic customer workt history for an existing change.")]
        public ChangeCustomerWorkHistoryCollection GetGenericCustomerWorkHistory(string changeNumber)
        {
            // Returns only the system-created entries for the change number, the counterpart of
            // GetCustomerWorkHistory.
            EntityQuery query = new EntityQuery(); ;
            //Query to make sure the auto generated history related to Removed customer approval is shown in the listing.
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsSystemCreated", EntityQuery.SearchFilterCondition.IsTrue, null));
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ChangeNumber", EntityQuery.SearchFilterCondition.Is, changeNumber));

            ChangeCustomerWorkHistoryCollection returnCollection = new ChangeCustomerWorkHistoryCollection();
            ChangeCustomerWorkHistoryLoadSpan loadSpan = new ChangeCustomerWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            foreach (ChangeCustomerWorkHistory history in ChangeCustomerWorkHistoryCollectionService.Get(query, loadSpan))
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.ChangeCustomerWorkHistory)history);
            }

            return returnCollection;
        }

        /// <summary>
        /// Gets the SLA history for a change.
        /// </summary>
        /// <param name="changeNumber">The change's number.</param>
        /// <returns>Returns the SLA history collection.</returns>
        [WebMethod(Description = "Gets Sla history for an existing change.")]
        public ChangeSLAHistoryCollection GetSLAHistory(string changeNumber)
        {
            ChangeSLAHistoryCollection returnCollection = new ChangeSLAHistoryCollection();
            ChangeSLAHistoryLoadSpan loadSpan = new ChangeSLAHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            foreach (ChangeSLAHistory history in ChangeSLAHistoryCollectionService.Get(loadSpan, changeNumber))
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.ChangeSLAHistory)history);
            }

            return returnCollection;
        }

        /// <summary>
        /// A customerId of zero or less returns an empty collection without querying. Otherwise the
        /// changes needing this customer's approval are loaded with the full shared span and cast
        /// to web changes.
        /// </summary>
        [WebMethod(Description = "Retrieves a collection of changes requiring a customers approval")]
        public ChangeCollection GetChangesRequiringCustomerApproval(int customerId)
        {
            if (customerId <= 0)
            {
                return new ChangeCollection();
            }

            ChangeLoadSpan loadSpan = GetChangeLoadSpan();

            Fenvolia.cSupport.WebServices.Entities.Collections.ChangeCollection webChanges = new Fenvolia.cSupport.WebServices.Entities.Collections.ChangeCollection();

            Fenvolia.cSupport.Entities.Collections.ChangeCollection entityChanges = ChangeCollectionService.GetChangesRequiringCustomerApproval(loadSpan, customerId);

            foreach (Fenvolia.cSupport.Entities.Change cc in entityChanges)
            {
                webChanges.Add((Fenvolia.cSupport.WebServices.Entities.Change) cc);
            }

            return webChanges;
        }

        /// <summary>
        /// Loads the change's current approvers with an empty span. The result depends on the
        /// collection's Contains matching a Customer built only from customerIdentifier.
        /// </summary>
        [WebMethod(Description = "Returns true if the specified customer is a current approver for the specifed change.")]
        public bool IsCurrentCustomerApprover(int changeIdentifier, int customerIdentifier)
        {
            Change change = new Change(changeIdentifier);
            Customer customer = new Customer(customerIdentifier);
            Fenvolia.cSupport.Entities.Collections.CustomerCollection approvers = CustomerCollectionService.GetCurrentApprovers(change, new CustomerLoadSpan(false));

            return approvers.Contains(customer);
        }

        /// <summary>
        /// Builds the full span used by GetChange and GetChangesRequiringCustomerApproval.
        /// Attachment FileData is included, so every attachment's contents travel with each change.
        /// Without a WebMethod attribute this method is not exposed as a SOAP operation.
        /// </summary>
        public ChangeLoadSpan GetChangeLoadSpan()
        {
            ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
            loadSpan.AssociatedCost.Load = true;
            loadSpan.IsPendingApproval.Load = true;
            loadSpan.IsCourtesyTicket.Load = true;
            loadSpan.CreatedDate.Load = true;
            loadSpan.ClosedDate.Load = true;
            loadSpan.ScheduleImplementationDate.Load = true;
            loadSpan.Category.Load = true;
            // LoadAllProperties is called on the category span in addition to its Load flag.
            loadSpan.Category.LoadAllProperties();
            loadSpan.Description.Load = true;
            loadSpan.Results.Load = true;
            loadSpan.Reason.Load = true;
            loadSpan.Priority.Load = true;
            loadSpan.Status.EudLabel.Load = true;
            loadSpan.Status.Label.Load = true;
            loadSpan.ChangeType.EudLabel.Load = true;
            loadSpan.ChangeType.Label.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.CustomNumber.Load = true;
            loadSpan.Impact.Name.Load = true;
            loadSpan.Urgency.Name.Load = true;
            loadSpan.Assignee.DisplayName.Load = true;
            loadSpan.Attachments.FileData.Load = true;
            loadSpan.Attachments.FileName.Load = true;
            loadSpan.Attachments.FileSize.Load = true;
            loadSpan.Attachments.FileType.Load = true;
            loadSpan.Customer.FirstName.Load = true;
            loadSpan.Customer.LastName.Load = true;
            loadSpan.Customer.EmailAddress.Load = true;
            loadSpan.Customer.Location.Load = true;
            loadSpan.Customer.Phone.Load = true;
            loadSpan.Company.DisplayName.Load = true;
            loadSpan.Customer.IsVendor.Load = true;
            loadSpan.Customer.AllowedToSelectVendor.Load = true;
            loadSpan.Customer.AllowedToSubmitPurchase.Load = true;
            loadSpan.ServiceContract.Name.Load = true;
            loadSpan.ServiceContract.Number.Load = true;
            loadSpan.ServiceContract.CustomNumber.Load = true;
            loadSpan.ServiceContract.Comments.Load = true;
            loadSpan.ServiceContract.UsedCount.Load = true;
            loadSpan.ServiceContract.DurationCount.Load = true;
            loadSpan.ServiceContract.DurationStart.Load = true;
            loadSpan.ServiceContract.DurationEnd.Load = true;
            loadSpan.ServiceContract.CreatedDate.Load = true;
            loadSpan.ServiceContract.ContractType.Load = true;
            loadSpan.ServiceContract.DurationCountType.Load = true;
            loadSpan.ChangeWorkflowGroups.WorkflowGroupGuid.Load = true;

            return loadSpan;
        }

        #region "WebMethod :: Get Customers With Incidents"
        /// <summary>
        ///   Retrieves a collection of all customers whose changes may be viewed by the specified customer.
        /// </summary>
        /// <param name="currentUserIdentifier"> The identifier of the customer that is logged in.</param>
        /// <param name="eudIdentifier"> The identifier of the End User Desktop.</param>
        /// <returns> A <see href="Collection">collection</see> of customers. </returns>
        [WebMethod(Description = "Retrieves a collection of all customers whose tickets may be viewed by the specified customer.")]
        public CustomerCollection GetCustomersWithChanges(int currentUserIdentifier, int eudIdentifier)
        {
            // Uses EntityTypes.Change to limit the lookup to customers whose changes the current
            // user may view on this desktop, then casts each one to the web Customer type.
            Fenvolia.cSupport.Entities.Collections.CustomerCollection entityCollection = null;
            entityCollection = CustomerCollectionService.GetCustomersWithEudWorkItems(eudIdentifier, currentUserIdentifier, EntityTypes.Change);
            CustomerCollection returnCollection = new CustomerCollection();

            foreach (Fenvolia.cSupport.Entities.Customer c in entityCollection)
            {
                returnCollection.Add((Fenvolia.cSupport.WebServices.Entities.Customer)c);
            }

            return returnCollection;
        }
        #endregion

        #region "Service Methods :: Change Attachments"
        /// <summary>
        ///   Retreives a file attachment for the specified id.
        /// </summary>
        /// <param name="id"> An attachment's id</param>
        [WebMethod(Description = "Retreives a file attachment for the specified change id.")]
        public Fenvolia.cSupport.WebServices.Entities.ChangeAttachment GetChangeAttachment(int id)
        {
           // The full load span (true) returns the attachment with all of its fields.
           return (Fenvolia.cSupport.WebServices.Entities.ChangeAttachment)ChangeAttachmentService.Get(id, new ChangeAttachmentLoadSpan(true));
        }

        /// <summary>
        ///   Returns a collection of attachment objects that were created from the ones in the suplied change template.
        /// </summary>
        /// <param name="guid">
        ///   The guid of the change template object.
        /// </param>
        /// <param name="changeNumber">
        ///   The number of the change that the attachment has to be assigned to.
        /// </param>
        /// <param name="saveAttachments">
        ///   Whether or not to save these attachments or just return dummy objects
        /// </param>
        /// <returns>
        ///   Returns a change attachment collection object.
        /// </returns>
        private ChangeAttachmentCollection GetChangeAttachmentsFromChangeTemplate(Guid guid, string changeNumber, bool saveAttachments)
        {
            // Looks up the template's attachments through a template shell that carries only the
            // Guid. Each attachment becomes a web attachment with name, size and type but no data.
            // When saveAttachments is true, a ChangeAttachment with the file data is also saved
            // under changeNumber, and its identifier goes into the web copy. When it is false, the
            // copy gets the identifier of an unsaved attachment.
            ChangeAttachmentCollection attachements = new ChangeAttachmentCollection();

            ChangeTemplate template = new ChangeTemplate();
            template.Guid = guid;

            Fenvolia.cSupport.Entities.Collections.AttachmentCollection templateAttachments = new Fenvolia.cSupport.Entities.Collections.AttachmentCollection();
            templateAttachments = AttachmentService.GetAll(template, true);

            Change change = new Change();
            change.Number = changeNumber;
            // All attachments saved in one call share this single creation timestamp.
            DateTime now = DateTime.Now;

            // A null attachment collection from the service produces an empty result instead of an
            // exception.
            if (templateAttachments != null)
            {
                ChangeAttachment attachment;

                foreach (Fenvolia.cSupport.DomainObjects.Attachment templateAttachment in templateAttachments)
                {
                    attachment = new ChangeAttachment();

                    if (saveAttachments)
                    {
                        attachment.FileName = templateAttachment.Name;
                        attachment.FileSize = templateAttachment.Size;
                        attachment.FileType = templateAttachment.Type;
                        attachment.FileData = templateAttachment.Data;
                        attachment.CreatedDate = now;
                        attachment.Number = changeNumber;

                        ChangeAttachmentService.Save(attachment);
                    }

                    Fenvolia.cSupport.WebServices.Entities.ChangeAttachment webServiceAttachment = new Fenvolia.cSupport.WebServices.Entities.ChangeAttachment();
                    webServiceAttachment.FileName = templateAttachment.Name;
                    webServiceAttachment.FileSize = templateAttachment.Size;
                    webServiceAttachment.FileType = templateAttachment.Type;
                    webServiceAttachment.Identifier = attachment.Identifier;
                    
                    attachements.Add(webServiceAttachment);
                }
            }

            return attachements;
        }

        /// <summary>
        ///   Deletes a file attachment for the specified id.
        /// </summary>
        /// <param name="id"> The attachment's id</param>
        [WebMethod(Description = "Deletes a file attachment for the specified id.")]
        public void DeleteChangeAttachment(int id)
        {
            // Deletes by identifier through a shell attachment, with nothing loaded first.
            ChangeAttachmentService.Delete(new ChangeAttachment(id));
        }

        /// <summary>
        ///   Saves a new attachment for the specified change.
        /// </summary>
        /// <param name="changeNumber">The change number.</param>
        /// <param name="fileName"> The file name.</param>
        /// <param name="fileType"> The type of file.</param>
        /// <param name="bytes"> A stream of bytes.</param>
        [WebMethod(Description = "Saves a new attachment for the specified change.")]
        public int SaveAttachment(string changeNumber, string fileName, string fileType, byte[] bytes)
        {
            // FileSize is taken from the byte array's length, so bytes must not be null. The
            // identifier returned is the one assigned by ChangeAttachmentService.Save.
            ChangeAttachment attachment = new ChangeAttachment();
            attachment.FileName = fileName;
            attachment.FileSize = bytes.Length;
            attachment.FileType = fileType;
            attachment.FileData = bytes;
            attachment.Number = changeNumber;

            ChangeAttachmentService.Save(attachment);
            return attachment.Identifier;
        }
        #endregion
    }
}
