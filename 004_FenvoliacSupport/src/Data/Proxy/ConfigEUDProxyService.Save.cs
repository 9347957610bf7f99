/*
 * Saves an end user desktop configuration and its related lists. It first loads every setting from
 * the desktop's feature, incident, change, problem, service contract, purchase and knowledge base
 * sections as parameters on the das member. It then starts a transaction, runs the SAVE_EUD_CONFIG
 * stored procedure and takes its return value as the configuration key. That key drives a series
 * of text batches: each deletes the rows linked to the configuration in one child table and
 * inserts one row per selected item. A final step deletes the home page components and saves each
 * again through EudPortalComponentService. Parameters are cleared between the procedure call and
 * the text batches and again in the finally block, and a failure after the transaction starts
 * rolls it back and rethrows.
 */
using System;
using System.Text;
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Data;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
    public partial class ConfigEUDProxyService : DataProxyService
    {
        /// <summary>
        /// Persists endUserDesktop and returns the key produced by SAVE_EUD_CONFIG. Every section
        /// of the desktop (Features, Incident, Change, Problem, ServiceContract, Purchase,
        /// Navigator, KnowledgeBase) is read while parameters are built, so a null section throws
        /// before the transaction begins; the finally block still clears whatever parameters were
        /// added. A -10001 result becomes a DuplicateEntryException, and any exception from the
        /// procedure or the child-table batches rolls back the active transaction before being
        /// rethrown.
        /// </summary>
        public int Save(EndUserDesktop endUserDesktop)
        {
            // Declared outside the try so it is still in scope for the return after the finally
            // block. It is assigned only through GetParameterValue, and every path that skips that
            // call ends in a rethrow.
            int identifier;

            // Everything from building parameters to the last child-table write sits in one try,
            // so both catch blocks can roll back and the finally can reset the das parameter list
            // whichever step fails.
            try
            {
                //Add parameters to send to the database.
                das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Identifier);
                // The duplicate-entry message built when the procedure returns -10001 quotes this
                // same URL value.
                das.AddParameter("@url", ParameterDirection.Input, ParameterType.AnsiString, 255, endUserDesktop.Features.URL);
                // Calls like this one pass a column member in place of an explicit direction, type
                // and size. The call list mixes both AddParameter forms, and each name has to
                // match a parameter that SAVE_EUD_CONFIG accepts.
                das.AddParameter("@theme", ThemeColumn, endUserDesktop.Features.Theme);
                // The incident default owner is sent even when it is zero or negative, unlike the
                // default owner group that follows.
                das.AddParameter("@defaultOwnerID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.DefaultOwner);
                // The default owner group is sent only when a default owner group is set. When
                // DefaultOwnerGroup is zero or negative the parameter is left out of the call
                // entirely.
                if( endUserDesktop.Incident.DefaultOwnerGroup > 0)
                {
                    das.AddParameter("@defaultOwnerGroupID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.DefaultOwnerGroup);
                }
                // Same rule as the owner group above: a route group of zero or less leaves
                // @loadBalancedRouteGroupID out of the call instead of sending the value.
                if (endUserDesktop.Incident.LoadBalancedRouteGroup > 0)
                {
                    das.AddParameter("@loadBalancedRouteGroupID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.LoadBalancedRouteGroup);
                }
                // The incident route location is always sent, including zero. The change route
                // location further down is only added when it is greater than zero.
                das.AddParameter("@loadBalancedRouteLocationID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.LoadBalancedRouteLocation);
                // Boolean flags are sent with size 1. Each Display or Enable property maps
                // one-to-one onto a named procedure parameter, so a rename on one side has to be
                // matched on the other.
                das.AddParameter("@displayCategories", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayCategories);
                das.AddParameter("@displayResolution", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayResolution);
                das.AddParameter("@displayCustWorkHistory", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayCustomerWorkHistory);
                das.AddParameter("@displayCustomFields", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayCustomFields);
                das.AddParameter("@displayStatus", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayStatus);				
                das.AddParameter("@defaultIncidentStatusID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.DefaultIncidentStatus);
                das.AddParameter("@defaultIncidentMappingID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.DefaultIncidentMappingID);
                das.AddParameter("@displayPriority", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayPriority);
                das.AddParameter("@displayIncidentImpact", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayImpact);
                das.AddParameter("@displayIncidentUrgency", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayUrgency);
                das.AddParameter("@displayDateClosed", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayDateClosed);
                das.AddParameter("@enableAsset", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.EnableAssetDisplay);
                das.AddParameter("@enableAssetSubmit", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.EnableAssetSubmit);
                das.AddParameter("@enableAttachments", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.EnableAttachments);
                das.AddParameter("@changeEnableAsset", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Change.EnableAssetSelection);
                das.AddParameter("@changeEnableAttachments", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Change.EnableAttachmentSelection);
                das.AddParameter("@emailAssigneeEnabled", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.AllowEmailToAssignee);
                das.AddParameter("@changeUpdateEnabled", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Change.UpdateEnabled);
                das.AddParameter("@showCustRegistrationLink", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Features.ShowRegisterLink);
                das.AddParameter("@showForgotPasswordLink", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Features.ShowForgotPasswordLink);
                das.AddParameter("@forgottenLoginTemplateID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Features.ForgotLoginTemplateID);
                das.AddParameter("@forgottenPasswordEmailExpiration", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Features.ForgotPasswordEmailExpiration);
                // Message texts use ParameterType.String with size 255. The URL uses AnsiString
                // with the same size.
                das.AddParameter("@submitMessage", ParameterDirection.Input, ParameterType.String, 255, endUserDesktop.Incident.SubmitMessage);
                das.AddParameter("@changeSubmitMessage", ParameterDirection.Input, ParameterType.String, 255, endUserDesktop.Change.SubmitMessage);
                das.AddParameter("@authenticationMethod", AuthenticationMethodColumn, endUserDesktop.Features.AuthenticationMethod);
                // The home page title is sent with size 50, smaller than the 255 used for the
                // messages.
                das.AddParameter("@homePageTitle", ParameterDirection.Input, ParameterType.String, 50, endUserDesktop.Features.HomePageTitle);
                das.AddParameter("@homePageContent", ParameterDirection.Input, ParameterType.Text, 0, endUserDesktop.Features.HomePageContent);
                // RouteMethod is an enum cast to int and sent as a Byte parameter of size 1, so
                // only values that fit in a byte can be stored. The change route method below is
                // sent the same way.
                das.AddParameter("@routeMethod", ParameterDirection.Input, ParameterType.Byte, 1, (int)endUserDesktop.Incident.RouteMethod);
                das.AddParameter("@routeSkillLevel", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.LoadBalancedRouteCategoryLevel);
                // The navigator goes into a single column as whatever Serialize returns. Its
                // template identifier lists are also written row by row into the template tables
                // near the end of this method.
                das.AddParameter("@navigator", NavigatorColumn, endUserDesktop.Navigator.Serialize());
                das.AddParameter("@defaultAuthPageTitle", DefaultAuthenticationPageTitleColumn, endUserDesktop.Features.DefaultAuthenticationPageTitle);
                das.AddParameter("@defaultForgotPassPageTitle", DefaultForgotPasswordPageTitleColumn, endUserDesktop.Features.DefaultForgotPasswordPageTitle);
                das.AddParameter("@defaultRegisterPageTitle", DefaultRegisterPageTitleColumn, endUserDesktop.Features.DefaultRegisterPageTitle);
                das.AddParameter("@disableConfigSessionCache", DisableConfigSessionChacheColumn, endUserDesktop.Features.DisableConfigurationSessionCache);

                das.AddParameter("@defaultPriority", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Incident.DefaultIncidentPriority);
                das.AddParameter("@locationOverrideEnabled", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.EnableLocationOverride);
                das.AddParameter("@displayApprovalHistory", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayApprovalHistory);
                das.AddParameter("@displayApprovalNotification", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayApprovalNotification);
                das.AddParameter("@enableGroupPermissions", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Features.EnableGroupPermissions);
                das.AddParameter("@displayAuditHistory", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayAuditHistory);
                das.AddParameter("@displayCorrespondenceHistory", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayCorrespondenceHistory);
                das.AddParameter("@displaySLAHistory", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplaySLAHistory);
                das.AddParameter("@displayGenericCustomerAuditHistory", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Incident.DisplayGenericCustomerAuditHistory);

                 //Problem parameters
                das.AddParameter("@allowIncidentCreate", ProblemAllowCreateIncidentColumn, endUserDesktop.Problem.AllowCreateIncident);
                // The problem settings all use the column-member form of AddParameter, starting
                // with @allowIncidentCreate just above.
                das.AddParameter("@displayProblemAssets", ProblemShowAssetsColumn, endUserDesktop.Problem.DisplayAssets);
                das.AddParameter("@displayProblemCategory", ProblemShowCategoryColumn, endUserDesktop.Problem.DisplayCategory);
                das.AddParameter("@displayProblemCustomFields", ProblemShowCustomFieldsColumn, endUserDesktop.Problem.DisplayCustomFields);
                das.AddParameter("@displayProblemImpact", ProblemShowImpactColumn, endUserDesktop.Problem.DisplayImpact);
                das.AddParameter("@displayProblemLongDescription", ProblemShowLongDescriptionColumn, endUserDesktop.Problem.DisplayLongDescription);
                das.AddParameter("@displayProblemPriority", ProblemShowPriorityColumn, endUserDesktop.Problem.DisplayPriority);
                das.AddParameter("@displayProblemRootCause", ProblemShowRootCauseColumn, endUserDesktop.Problem.DisplayRootCause);
                das.AddParameter("@displayProblemStatus", ProblemShowStatusColumn, endUserDesktop.Problem.DisplayStatus);
                das.AddParameter("@displayProblemUrgency", ProblemShowUrgencyColumn, endUserDesktop.Problem.DisplayUrgency);
                das.AddParameter("@displayProblemWorkaround", ProblemShowWorkaroundColumn, endUserDesktop.Problem.DisplayWorkaround);
                das.AddParameter("@displayProblemResolution", ProblemShowResolutionColumn, endUserDesktop.Problem.DisplayResolution);
               
                //Change parameters
                das.AddParameter("@displayChangePriority", ChangePriorityColumn, endUserDesktop.Change.DisplayPriority);
                das.AddParameter("@displayChangeUrgency", ChangeUrgencyColumn, endUserDesktop.Change.DisplayUrgency);
                das.AddParameter("@displayChangeCategory", ChangeCategoryColumn, endUserDesktop.Change.DisplayCategory);
                das.AddParameter("@displayChangeStatus", ChangeStatusColumn, endUserDesktop.Change.DisplayStatus);
                das.AddParameter("@displayChangeResults", ChangeResultsColumn, endUserDesktop.Change.DisplayResults);
                das.AddParameter("@displayChangeReason", ChangeReasonColumn, endUserDesktop.Change.DisplayReason);
                das.AddParameter("@displayChangeCustomFields", ChangeCustomFieldsColumn, endUserDesktop.Change.DisplayCustomFields);
                das.AddParameter("@displayChangeImpact", ChangeImpactColumn, endUserDesktop.Change.DisplayImpact);
                das.AddParameter("@displayChangeAssets", ChangeAssetsColumn, endUserDesktop.Change.DisplayAssets);
                
                das.AddParameter("@displayChangeApprovalHistory", ChangeApprovalHistoryColumn, endUserDesktop.Change.DisplayApprovalHistory);
                das.AddParameter("@displayChangeApprovalAlertBar", ChangeApprovalAlertBarColumn, endUserDesktop.Change.DisplayApprovalAlertBar);
                das.AddParameter("@displayChangeScheduledImpDate", ChangeScheduledImpDateColumn, endUserDesktop.Change.DisplayScheduledImpDate);
                das.AddParameter("@displayChangeDateClosed", ChangeDateClosedColumn, endUserDesktop.Change.DisplayDateClosed);
                das.AddParameter("@displayChangeType", ChangeTypeColumn, endUserDesktop.Change.DisplayType);
                das.AddParameter("@displayChangeAuditHistory", ChangeAuditHistoryColumn, endUserDesktop.Change.DisplayAuditHistory);
                das.AddParameter("@displayChangeCorrespondenceHistory", ChangeCorrespondenceHistoryColumn, endUserDesktop.Change.DisplayCorrespondenceHistory);
                das.AddParameter("@displayChangeCustomerWorkHistory", ChangeCustomerWorkHistoryColumn, endUserDesktop.Change.DisplayCustomerWorkHistory);
                das.AddParameter("@displayChangeGenericCustomerWorkHistory", ChangeGenericCustomerWorkHistoryColumn, endUserDesktop.Change.DisplayGenericCustomerAuditHistory);
                das.AddParameter("@displayChangeSlaHistory", ChangeSlaHistoryColumn, endUserDesktop.Change.DisplaySlaHistory);
                // The default change mapping, status and type identifiers are sent as they are,
                // including zero. The change owner and route values further down are sent only
                // when positive.
                das.AddParameter("@defaultChangeMappingID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.DefaultMappingId);
                das.AddParameter("@defaultChangeStatusID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.DefaultStatusId);
                das.AddParameter("@defaultChangeTypeID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.DefaultChangeTypeId);
                das.AddParameter("@changeRouteMethod", ParameterDirection.Input, ParameterType.Byte, 1, (int)endUserDesktop.Change.RouteMethod);
                das.AddParameter("@changeRouteSkillLevel", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.LoadBalancedRouteCategoryLevel);
                das.AddParameter("@changeLocationOverrideEnabled", ParameterDirection.Input, ParameterType.Boolean, 1, endUserDesktop.Change.EnableLocationOverride);
                
                //ServiceContract Parameters
                das.AddParameter("@displayServiceContractAuditHistory", ServiceContractAuditHistoryColumn, endUserDesktop.ServiceContract.DisplayAuditHistory);
                das.AddParameter("@displayServiceContractCorrespondenceHistory", ServiceContractCorrespondenceHistoryColumn, endUserDesktop.ServiceContract.DisplayCorrespondenceHistory);
                das.AddParameter("@useServiceContractWithIncident", ServiceContractUseWithIncidentColumn, endUserDesktop.ServiceContract.UseWithIncident);
                das.AddParameter("@useServiceContractWithChange", ServiceContractUseWithChangeColumn, endUserDesktop.ServiceContract.UseWithChange);
                das.AddParameter("@displayServiceContractCustomFields", ServiceContractShowCustomFieldsColumn, endUserDesktop.ServiceContract.DisplayCustomFields);
                das.AddParameter("@displayServiceContractType", ServiceContractShowTypeColumn, endUserDesktop.ServiceContract.DisplayType);
                das.AddParameter("@displayServiceContractDuration", ServiceContractShowDurationColumn, endUserDesktop.ServiceContract.DisplayDuration);
                das.AddParameter("@displayServiceContractComments", ServiceContractShowCommentsColumn, endUserDesktop.ServiceContract.DisplayComments);
                das.AddParameter("@serviceContractNoContractMessage", ServiceContractNoContractMessageColumn, endUserDesktop.ServiceContract.NoContractMessage);
                das.AddParameter("@serviceContractAllowCourtesyTickets", ServiceContractAllowCourtesyTicketsColumn, endUserDesktop.ServiceContract.AllowCourtesyTickets);
                
                //Change parameters
                if (endUserDesktop.Change.DefaultOwnerId > 0)
                {
                    // The four change assignment values here (owner, owner group, route group,
                    // route location) are each added only when greater than zero. A zero or
                    // negative value leaves its parameter out of the call entirely.
                    das.AddParameter("@defaultChangeOwnerID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.DefaultOwnerId);
                }

                if (endUserDesktop.Change.DefaultOwnerGroup > 0)
                {
                    das.AddParameter("@defaultChangeOwnerGroupID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.DefaultOwnerGroup);
                }

                if (endUserDesktop.Change.LoadBalancedRouteGroup > 0)
                {
                    das.AddParameter("@changeLoadBalancedRouteGroupID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.LoadBalancedRouteGroup);
                }

                if (endUserDesktop.Change.LoadBalancedRouteLocation > 0)
                {
                    das.AddParameter("@changeLoadBalancedRouteLocationID", ParameterDirection.Input, ParameterType.Int32, 4, endUserDesktop.Change.LoadBalancedRouteLocation);
                }

                // The purchase display flags all go through column members. HistoryTypesToDisplay
                // at the end of this group is cast to int before it is passed.
                das.AddParameter("@displayPurchaseStatus", PurchaseShowStatusColumn, endUserDesktop.Purchase.DisplayStatus);
                das.AddParameter("@displayPurchaseDateClosed", PurchaseShowDateClosedColumn, endUserDesktop.Purchase.DisplayDateClosed);
                das.AddParameter("@displayPurchaseRequestedBy", PurchaseShowRequestedByColumn, endUserDesktop.Purchase.DisplayRequestedBy);
                das.AddParameter("@displayPurchaseFor", PurchaseShowForColumn, endUserDesktop.Purchase.DisplayFor);
                das.AddParameter("@displayPurchaseBillTo", PurchaseShowBillToColumn, endUserDesktop.Purchase.DisplayBillTo);
                das.AddParameter("@displayPurchaseApprovalAlertBar", PurchaseShowApprovalAlertBarColumn, endUserDesktop.Purchase.DisplayApprovalAlertBar);
                das.AddParameter("@displayPurchaseAssets", PurchaseShowAssetsColumn, endUserDesktop.Purchase.DisplayAssets);
                das.AddParameter("@displayPurchaseComments", PurchaseShowCommentsColumn, endUserDesktop.Purchase.DisplayComments);
                das.AddParameter("@displayPurchaseCostCenter", PurchaseShowCostCenterColumn, endUserDesktop.Purchase.DisplayCostCenter);
                das.AddParameter("@displayPurchaseJobFunction", PurchaseShowJobFunctionColumn, endUserDesktop.Purchase.DisplayJobFunction);
                das.AddParameter("@displayPurchaseCustomFields", PurchaseShowCustomFieldsColumn, endUserDesktop.Purchase.DisplayCustomFields);
                das.AddParameter("@displayPurchaseLineItems", PurchaseShowLineItemsColumn, endUserDesktop.Purchase.DisplayLineItems);
                // The cast sends the numeric value of HistoryTypesToDisplay rather than the enum
                // itself.
                das.AddParameter("@displayPurchaseHistoryTypesToDisplay", PurchaseHistoryTypesToDisplayColumn, (int)endUserDesktop.Purchase.HistoryTypesToDisplay);

                if (endUserDesktop.Purchase.DefaultPurchaseStatus > 0)
                {
                    // The default purchase status follows the same positive-only rule as the owner
                    // and route values. A status of zero or less sends nothing for this parameter.
                    das.AddParameter("@displayPurchasePurchaseStatus", PurchaseDefaultStatusColumn, endUserDesktop.Purchase.DefaultPurchaseStatus);
                }

                das.AddParameter("@displayPurchaseAssetEnabled", PurchaseAssetEnabledColumn, endUserDesktop.Purchase.EnableAssetSelection);
                das.AddParameter("@displayPurchaseAttachmentsEnabled", PurchaseAttachmentsEnabledColumn, endUserDesktop.Purchase.EnableAttachmentSelection);

                das.AddParameter("@purchaseRequestorSubmitter", PurchaseRequestorSubmitterColumn, endUserDesktop.Purchase.RequesterSubmitter);
                // The purchase submit message uses the explicit String and 255 form, like the
                // incident and change submit messages above.
                das.AddParameter("@purchaseSubmitMessage", ParameterDirection.Input, ParameterType.String, 255, endUserDesktop.Purchase.SubmitMessage);

                // The receipt confirmation settings for incident and change are sent side by side.
                // Each is read from its own section's EnableUpdateReceiptConfirmation.
                das.AddParameter("@incidentUpdateRecConf", IncidentUpdateReceiptConfirmationColumn, endUserDesktop.Incident.EnableUpdateReceiptConfirmation);
                das.AddParameter("@changeUpdateRecConf", ChangeUpdateReceiptConfirmationColumn, endUserDesktop.Change.EnableUpdateReceiptConfirmation);

                das.AddParameter("@displayIncidentShortDescription", IncidentShowShortDescriptionColumn, endUserDesktop.Incident.DisplayShortDescription);
                das.AddParameter("@displayIncidentAltNumber", IncidentShowAltNumberColumn, endUserDesktop.Incident.DisplayAlternateNumber);

                das.AddParameter("@homePageComponentLayout", HomePageComponentLayoutColumn, endUserDesktop.Features.HomePageComponentLayout);
                // NavigationLayout is an enum cast to int, in the same way as the purchase history
                // types.
                das.AddParameter("@navigationLayout", NavigationLayoutColumn, (int)endUserDesktop.Features.NavigationLayout);
                das.AddParameter("@enableHomePageComponentReposition", EnableHomePageComponentRepositionColumn, endUserDesktop.Features.EnableHomePageComponentReposition);
                das.AddParameter("@enableIncidentPrioritySelect", EnableIncidentPrioritySelectColumn, endUserDesktop.Features.EnableIncidentPrioritySelect);
                das.AddParameter("@enableChangePrioritySelect", EnableChangePrioritySelectColumn, endUserDesktop.Features.EnableChangePrioritySelect);

                // The alternate-number flags for the service contract, change, problem and
                // purchase sections are grouped here. Each is read from its own section object.
                das.AddParameter("@displayServiceContractAltNumber", ServiceContractDisplayAltNumberColumn, endUserDesktop.ServiceContract.DisplayAltNumber);
                das.AddParameter("@displayChangeAltNumber", ChangeDisplayAltNumberColumn, endUserDesktop.Change.DisplayAltNumber);
                das.AddParameter("@displayProblemAltNumber", ProblemDisplayAltNumberColumn, endUserDesktop.Problem.DisplayAltNumber);
                das.AddParameter("@displayPurchaseAltNumber", PurchaseDisplayAltNumberColumn, endUserDesktop.Purchase.DisplayAltNumber);

                // The configuration item settings for incident, problem and change sit together
                // here, although they come from different sections of the desktop.
                das.AddParameter("@displayConfigurationItems", ConfigurationItemEnabledColumn, endUserDesktop.Incident.EnableConfigurationItemDisplay);
                das.AddParameter("@enableConfigurationItemSubmit", EnableConfigurationItemSubmitColumn, endUserDesktop.Incident.EnableConfigurationItemSubmit);
                das.AddParameter("@problemShowConfigurationItems", ProblemShowConfigurationItemsColumn, endUserDesktop.Problem.DisplayConfigurationItems);
                das.AddParameter("@changeShowConfigurationItems", ChangeShowConfigurationItemsColumn, endUserDesktop.Change.DisplayConfigurationItems);
                das.AddParameter("@changeConfigurationItemSubmitEnabled", ChangeConfigurationItemsSubmitEnabledColumn, endUserDesktop.Change.EnableConfigurationItemSelection);

                das.AddParameter("@displayIncidentAssignee", IncidentShowAssigneeColumn, endUserDesktop.Incident.DisplayAssignee);
                das.AddParameter("@displayChangeAssignee", ChangeShowAssigneeColumn, endUserDesktop.Change.DisplayAssignee);

                das.AddParameter("@displayIncidentServiceContract", IncidentShowServiceContractColumn, endUserDesktop.Incident.DisplayServiceContract);
                das.AddParameter("@displayChangeServiceContract", ChangeShowServiceContractColumn, endUserDesktop.Change.DisplayServiceContract);

                // The knowledge base section contributes only this one setting.
                das.AddParameter("@displayKnowledgeBaseCustomFields", KnowledgeBaseCustomFieldsColumn, endUserDesktop.KnowledgeBase.DisplayCustomFields);
                

                // Registers the return-value slot before execution; after Execute,
                // GetParameterValue reads the procedure's return into identifier. No value
                // argument is given because this parameter only receives output.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

                // The transaction starts only after all parameters are built. An exception while
                // reading the desktop's properties therefore reaches the catch blocks with no
                // transaction open, which is why they check InTransaction before rolling back.
                TransactionManager.BeginTransaction();

                // This one procedure call writes every scalar setting. The list-valued settings
                // are written afterwards as separate text commands, all before the commit.
                das.Execute(CommandType.StoredProcedure, "SAVE_EUD_CONFIG");

                // The return value becomes the configuration key. Every child-table batch below
                // uses it as ID_CONFIG_EUD, and it is the value Save returns. For example, a
                // return of 7 makes each DELETE end in "WHERE ID_CONFIG_EUD = 7".
                das.GetParameterValue("@return", out identifier);
                
                // Clears the procedure's parameters before the text commands run, so the batches
                // below execute without the values collected for SAVE_EUD_CONFIG still attached.
                das.ClearParameters();

                // -10001 is the only return value treated specially; any other result is used as
                // the key as it is. The check comes after ClearParameters, so the parameter list
                // is already empty when the exception leaves. The DuplicateEntryException catch
                // below rolls the transaction back.
                if (identifier == -10001)
                {
                    throw new DuplicateEntryException(string.Format("An EUD definition with the URL \"{0}\" already exists.", endUserDesktop.Features.URL));
                }
                
                //Incident statuses to display
                StringBuilder stringBuilder = new StringBuilder("DELETE FROM ");
                // Each list below is saved as one text batch: a DELETE that removes every row for
                // this configuration, then one INSERT per selected item. With key 7 and statuses 3
                // and 5, the batch reads "DELETE FROM … WHERE ID_CONFIG_EUD = 7 INSERT INTO
                // EUD_INCIDENT_STATUSES_TO_DISPLAY (ID_STATUS, ID_CONFIG_EUD) VALUES (3, 7) INSERT
                // INTO … VALUES (5, 7)".
                stringBuilder.Append(INCIDENT_STATUSES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                // Each status contributes its Identifier. A status that appears twice in the list
                // produces two identical INSERT statements.
                foreach (IncidentStatus incidentStatus in endUserDesktop.Incident.IncidentStatusesToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_INCIDENT_STATUSES_TO_DISPLAY");
                    stringBuilder.Append(" (ID_STATUS, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(incidentStatus.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    // The statements are separated only by the leading space in each appended
                    // piece, so the batch relies on the database accepting several statements in
                    // one command text.
                    stringBuilder.Append(")");
                }
                // The batch runs even when the list is empty, and then only the DELETE executes. A
                // save therefore always replaces the previous selection rather than adding to it.
                das.Execute(CommandType.Text, stringBuilder.ToString());
                //Problem statuses to display
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Problem statuses follow the same delete-then-insert pattern, taking their items
                // from ProblemStatusesToDisplay.
                stringBuilder.Append(PROBLEM_STATUSES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (ProblemStatus problemStatus in endUserDesktop.Problem.ProblemStatusesToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_PROBLEM_STATUSES_TO_DISPLAY");
                    stringBuilder.Append(" (ID_STATUS, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(problemStatus.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }
                das.Execute(CommandType.Text, stringBuilder.ToString());

                //Change statuses to display
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Change statuses use the same pattern, with items from Change.StatusesToDisplay.
                stringBuilder.Append(CHANGE_STATUSES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (ChangeStatus changeStatus in endUserDesktop.Change.StatusesToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_CHANGE_STATUSES_TO_DISPLAY");
                    stringBuilder.Append(" (ID_STATUS, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(changeStatus.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }
                das.Execute(CommandType.Text, stringBuilder.ToString());

                //Purchase statuses to display
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Purchase statuses use the same pattern, with items from
                // Purchase.StatusesToDisplay.
                stringBuilder.Append(PURCHASE_STATUSES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (PurchaseStatus purchaseStatus in endUserDesktop.Purchase.StatusesToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_PURCHASE_STATUSES_TO_DISPLAY");
                    stringBuilder.Append(" (ID_STATUS, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(purchaseStatus.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }
                das.Execute(CommandType.Text, stringBuilder.ToString());

                //Service contract statuses to display
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Service contract statuses use the same pattern, with items from
                // ServiceContract.StatusesToDisplay.
                stringBuilder.Append(SERVICE_CONTRACT_STATUSES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (ServiceContractStatus serviceContractStatus in endUserDesktop.ServiceContract.StatusesToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY");
                    stringBuilder.Append(" (ID_STATUS, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(serviceContractStatus.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }
                das.Execute(CommandType.Text, stringBuilder.ToString());

                //Incident representative locations to display
                stringBuilder = new StringBuilder("DELETE FROM ");
                // The location lists insert into ID_LOCATION instead of ID_STATUS. Otherwise the
                // batch is built the same way, here from Incident.RepLocationsToDisplay.
                stringBuilder.Append(REP_LOCATIONS);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (Fenvolia.cSupport.Entities.Location location in endUserDesktop.Incident.RepLocationsToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_REP_LOCATIONS_TO_DISPLAY");
                    stringBuilder.Append(" (ID_LOCATION, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(location.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }
                das.Execute(CommandType.Text, stringBuilder.ToString());

                //Change representative locations to display
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Change representative locations use the same layout as the incident ones above,
                // but a separate table and the Change section's list.
                stringBuilder.Append(CHANGE_REP_LOCATIONS);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (Fenvolia.cSupport.Entities.Location location in endUserDesktop.Change.RepLocationsToDisplay)
                {
                    stringBuilder.Append(" INSERT INTO EUD_CHANGE_REP_LOCATIONS_TO_DISPLAY");
                    stringBuilder.Append(" (ID_LOCATION, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(location.Identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }
                das.Execute(CommandType.Text, stringBuilder.ToString());
                // Incident templates to show in navigator
                stringBuilder = new StringBuilder("DELETE FROM ");
                // The template lists hold plain int identifiers from the navigator rather than
                // entity objects, so each value is appended directly. They come from the same
                // navigator whose serialized form was sent to the procedure as @navigator.
                stringBuilder.Append(INCIDENT_TEMPLATES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (int incidentTemplateIdentifier in endUserDesktop.Navigator.IncidentTemplateIdentifiers)
                {
                    stringBuilder.Append(" INSERT INTO CONFIG_EUD_INCIDENT_TEMPLATES");
                    stringBuilder.Append(" (ID_INCIDENT_TEMPLATE, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(incidentTemplateIdentifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }

                das.Execute(CommandType.Text, stringBuilder.ToString());
                // Change templates to show in navigator
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Change templates use the same pattern, with ChangeTemplateIdentifiers as the
                // source.
                stringBuilder.Append(CHANGE_TEMPLATES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (int changeTemplateIdentifier in endUserDesktop.Navigator.ChangeTemplateIdentifiers)
                {
                    stringBuilder.Append(" INSERT INTO CONFIG_EUD_CHANGE_TEMPLATES");
                    stringBuilder.Append(" (ID_CHANGE_TEMPLATE, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(changeTemplateIdentifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }

                das.Execute(CommandType.Text, stringBuilder.ToString());
                // Purchase templates to show in navigator
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Purchase templates use the same pattern, with PurchaseTemplateIdentifiers as the
                // source.
                stringBuilder.Append(PURCHASE_TEMPLATES_TABLE);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (int purchaseTemplateIdentifier in endUserDesktop.Navigator.PurchaseTemplateIdentifiers)
                {
                    stringBuilder.Append(" INSERT INTO CONFIG_EUD_PURCHASE_TEMPLATES");
                    stringBuilder.Append(" (ID_PURCHASE_TEMPLATE, ID_CONFIG_EUD) VALUES (");
                    stringBuilder.Append(purchaseTemplateIdentifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(")");
                }

                das.Execute(CommandType.Text, stringBuilder.ToString());

                // Groups allowed to access EUD
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Group permissions reverse the column order: ID_CONFIG_EUD comes first, so the
                // key is appended before the group identifier, unlike every batch above. Keep the
                // column list and the value order matched if either changes.
                stringBuilder.Append(EUD_GROUP_PERMISSIONS);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                foreach (Group group in endUserDesktop.Features.GroupsWithAccessToEUD)
                {
                    stringBuilder.Append(" INSERT INTO EUD_GROUP_PERMISSIONS");
                    stringBuilder.Append(" (ID_CONFIG_EUD, ID_GROUP) VALUES (");
                    stringBuilder.Append(identifier.ToString());
                    stringBuilder.Append(", ");
                    stringBuilder.Append(group.Identifier.ToString());
                    stringBuilder.Append(")");
                }

                das.Execute(CommandType.Text, stringBuilder.ToString());
                // Home Page Components
                stringBuilder = new StringBuilder("DELETE FROM ");
                // Home page components are not inserted by a batch. The DELETE runs on its own,
                // and each component is then written through EudPortalComponentService.Save.
                stringBuilder.Append(EUD_PORTAL_COMPONENTS);
                stringBuilder.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
                // The DELETE has to run before the loop. The saves below add fresh rows for this
                // key, and deleting afterwards would remove them.
                das.Execute(CommandType.Text, stringBuilder.ToString());
                foreach (EudPortalComponent eudPortalComponent in endUserDesktop.Features.HomePageComponents)
                {
                    // Each component is copied into a new EudPortalComponent whose EudID is the
                    // key from the procedure, so the saved row links to this configuration
                    // whatever EudID the original held. Only the properties listed are copied; any
                    // other property keeps the default of a new object.
                    EudPortalComponentService.Save(new EudPortalComponent()
                        {
                            EudID = identifier,
                            DetailPageTitle = eudPortalComponent.DetailPageTitle,
                            Parameter_1 = eudPortalComponent.Parameter_1,
                            Parameter_2 = eudPortalComponent.Parameter_2,
                            Parameter_3 = eudPortalComponent.Parameter_3,
                            Title = eudPortalComponent.Title,
                            UniqueName = eudPortalComponent.UniqueName,
                            WorkItemQueryType = eudPortalComponent.WorkItemQueryType,
                            Type = eudPortalComponent.Type
                        });
                }

                // The commit happens only after the procedure and every child-table write have
                // finished. An exception from any of them skips this line and reaches a catch
                // block.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (DuplicateEntryException)
            {
                // The duplicate exception raised above is thrown after BeginTransaction, but the
                // check still guards Rollback for any DuplicateEntryException that arrives before
                // a transaction is open.
                if (TransactionManager.InTransaction)
                {
                    // Rolled back without passing the exception, unlike the general catch below.
                    // Callers then receive the DuplicateEntryException with its URL message.
                    TransactionManager.ActiveTransaction.Rollback();
                }

                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
            catch (Exception exception)
            {
                // This catch covers every other failure. InTransaction is false when the exception
                // arose while parameters were being built, because BeginTransaction had not run
                // yet.
                if (TransactionManager.InTransaction)
                {
                    // This Rollback overload receives the exception, which is then rethrown
                    // unchanged.
                    TransactionManager.ActiveTransaction.Rollback(exception);
                }

                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the das member keeps no parameters from
                // this call. On the success path the list is already empty from the earlier
                // ClearParameters.
                if (das != null)
                {
                    das.ClearParameters();
                }
            }
            
            // Reached only when Commit returned without an exception, so the returned key refers
            // to a committed configuration.
            return identifier;
        }
    }
}
