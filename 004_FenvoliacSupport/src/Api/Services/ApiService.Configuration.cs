/*
 * Builds a snapshot of solution-wide settings for API callers by copying values from SysConfig
 * into a new Configuration object with Global, Incident and Change sections. Most members are
 * direct copies or enum casts of SysConfig values. A few need data access: the incident default
 * owner is looked up through SupportRepresentativeService, and the incident statuses, change
 * statuses and custom change types are fetched through their collection services and converted to
 * API lists. Nothing is cached, so each call rereads the settings and repeats those queries.
 */
using System;
using System.ServiceModel;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Api.Entities;
using SupportRepresentative = Fenvolia.cSupport.Api.Entities.SupportRepresentative;
using ChangeStatus = Fenvolia.cSupport.Api.Entities.ChangeStatus;
using CustomChangeType = Fenvolia.cSupport.Api.Entities.CustomChangeType;
using UrgencyImpactMapping = Fenvolia.cSupport.Api.Entities.UrgencyImpactMapping;
using RoutingMethod = Fenvolia.cSupport.Api.Entities.RoutingMethod;
using IncidentStatus = Fenvolia.cSupport.Api.Entities.IncidentStatus;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region Configuration
        /// <summary>
        /// Get solution wide configuration options
        /// </summary>
        /// <returns>Configuration object</returns>
        public Fenvolia.cSupport.Api.Entities.Configuration GetConfiguration()
        {
            // The three section objects are created before any member is assigned, because every
            // later assignment writes through config.Global, config.Incident or config.Change and
            // would throw NullReferenceException on a null section.
            var config = new Fenvolia.cSupport.Api.Entities.Configuration();
            config.Global = new Configuration.GlobalConfiguration();
            config.Incident = new Configuration.IncidentConfiguration();
            config.Change = new Configuration.ChangeConfiguration();

            //Gobal
            config.Global.LoginTimeOut = SysConfig.Global.LoginTimeOut;
            // Two API names differ from their SysConfig sources: MultiLevelCompanyEnabled comes
            // from UseMultiLevelCompanies, and ChangeEnabled comes from UseChangeManagement.
            config.Global.PermissionsEnabled = SysConfig.Global.PermissionsEnabled;
            config.Global.MobileDesktopEnabled = SysConfig.Global.MobileDesktopEnabled;
            config.Global.MultiLevelCompanyEnabled = SysConfig.Global.UseMultiLevelCompanies;
            config.Global.ChangeEnabled = SysConfig.Global.UseChangeManagement;

            //Incident
            config.Incident.AcknowledgementEnabled = SysConfig.Incident.Features.AcknowledgementEnabled ;
            config.Incident.PromptForWorkHistoryOnSave = SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled;
            config.Incident.AddWorkHistoryToClosedIncidentsEnabled = SysConfig.Incident.WorkHistory.AllowAddWorkHistoryOnClosedIncidents;
            config.Incident.TimeWorkedForWorkHistoryRequired = SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired;
            config.Incident.ApprovalsEnabled = SysConfig.Incident.Approvals.Enabled;
            config.Incident.CategoriesEnabled = SysConfig.Incident.Categories.Enabled;
            config.Incident.CategoriesDepth = SysConfig.Incident.Categories.Depth;
            config.Incident.UrgencyImpactMappingEnabled = SysConfig.Incident.Features.MappingEnabled;
            // Enum casts like this one convert by underlying numeric value. C# does not check that
            // the value names a member, so a stored value with no matching API member passes
            // through as an unnamed enum value rather than failing.
            config.Incident.DefaultUrgencyImpactMapping = (UrgencyImpactMapping)SysConfig.Incident.Features.DefaultMapping;
            config.Incident.CustomerWorkHistoryEnabled = SysConfig.Incident.CustWorkHistory.Enabled;
            config.Incident.GroupBasedRoutingEnabled = SysConfig.Incident.Routing.GroupBased.Enabled;
            config.Incident.GroupBasedRoutingMethod = (RoutingMethod)SysConfig.Incident.Routing.GroupBased.Method;
            config.Incident.LocationBasedRoutingEnabled = SysConfig.Incident.Routing.LocationBased.Enabled;
            config.Incident.LocationBasedRoutingMethod = (RoutingMethod)SysConfig.Incident.Routing.LocationBased.Method;
            config.Incident.NameBasedRoutingEnabled = SysConfig.Incident.Routing.NameBased.Enabled;
            config.Incident.NameBasedRoutingMethod = (RoutingMethod)SysConfig.Incident.Routing.NameBased.Method;
            config.Incident.CustomFieldsEnabled = SysConfig.Incident.CustomFields.Enabled;
            config.Incident.CustomFieldsTabName = SysConfig.Incident.CustomFields.TabName;
            config.Incident.FollowupDateEnabled = SysConfig.Incident.Followup.Enabled;
            config.Incident.FollowupDateInterval = SysConfig.Incident.Followup.Days;
            config.Incident.InsertCallScriptsInWorkHistory = SysConfig.Incident.WorkHistory.PostFromCallScripts;
            config.Incident.InsertRouteCommentsInWorkHistory = SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory;
            config.Incident.PromptForCommentsOnRouteToSelf = SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled;
            config.Incident.ShortDescriptionEnabled = SysConfig.Incident.Features.ShortDescriptionEnabled;
            config.Incident.ShortDescriptionRequired = SysConfig.Incident.Features.ShortDescriptionRequired;
            config.Incident.InsertWorkHistoryInCustomerWorkHistory =
                (CustomerWorkHistoryInsertType)SysConfig.Incident.CustWorkHistory.AutoPost;
            // The priority is cast to int first and then to the API IncidentPriority, so the
            // result depends only on the numeric values the two enums share.
            config.Incident.DefaultPriority = (Fenvolia.cSupport.Api.Entities.IncidentPriority)(int)SysConfig.Incident.Features.DefaultPriority;
            config.Incident.DefaultStatus = (IncidentStatus)SysConfig.Incident.Features.DefaultIncidentStatus;
            // An empty SupportRepresentative is the default owner unless the configured owner type
            // is Other. Only in that case is a stored representative loaded, so for other owner
            // types callers get a blank object rather than null.
            config.Incident.DefaultOwner = new SupportRepresentative();
            if (SysConfig.Incident.Assignment.DefaultOwnerType == OwnerType.Other)
            {
                // Only FirstName, LastName and DefaultGroup are flagged on this span, so the
                // lookup below requests just those representative fields.
                var notificationLoadSpan = new SupportRepresentativeLoadSpan(false);
                notificationLoadSpan.FirstName.Load = true;
                notificationLoadSpan.LastName.Load = true;
                notificationLoadSpan.DefaultGroup.Load = true;
                // The identifier comes from DefaultOwnerID. The returned entity is turned into the
                // API type by an explicit cast, and it replaces the empty object assigned above.
                config.Incident.DefaultOwner = (SupportRepresentative)SupportRepresentativeService.Get(SysConfig.Incident.Assignment.DefaultOwnerID , notificationLoadSpan);
            }
            // The status type argument and the two boolean arguments are fixed literals, and the
            // resulting collection is converted to a list of API statuses. Change statuses and
            // custom change types are fetched the same way below.
            config.Incident.CustomStatuses = Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection.ConvertToApiList(IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(true), (Fenvolia.cSupport.Entities.IncidentStatusTypes)7, false, true));


            // Change
            config.Change.CloseAssociatedIncidentsOnChangeClosure = SysConfig.Change.CloseIncidentOnChangeClose;
            // IncidentClosureStatus is cast to the API IncidentStatus, the same enum used for the
            // incident DefaultStatus.
            config.Change.IncidentStatusWhenClosedFromChange = (IncidentStatus)SysConfig.Change.IncidentClosureStatus;
            config.Change.CloseAssociatedProblemOnChangeClosure = SysConfig.Change.CloseProblemOnChangeClose;
            config.Change.CustomNumberEnabled = SysConfig.Change.CustomNumberEnabled;
            config.Change.CustomFieldsEnabled = SysConfig.Change.UseCustomFields;
            config.Change.CustomFieldsTabName = SysConfig.Change.CustomFieldsTabName;
            config.Change.CustomerWorkHistoryEnabled = SysConfig.Change.IncludeCustomerWorkHistory;
            // IncludeWorkHistoryNotes goes through Int32 before the cast to
            // CustomerWorkHistoryInsertType, so only its numeric value carries over.
            config.Change.InsertWorkHistoryInCustomerWorkHistory = (CustomerWorkHistoryInsertType)(Int32)SysConfig.Change.IncludeWorkHistoryNotes;
            config.Change.SetAssigneeAsAuthor = SysConfig.Change.SetAssigneeAsAuthor;
            // Unlike the incident default owner, no service lookup happens here. DefaultAssignee
            // is converted directly by an explicit cast, so the result holds whatever that value
            // already contains.
            config.Change.DefaultOwner = (SupportRepresentative)SysConfig.Change.DefaultAssignee;
            config.Change.DefaultScheduledImplementationInterval = SysConfig.Change.DefaultScheduledImplementationInterval;
            config.Change.DefaultReviewInterval = SysConfig.Change.DefaultReviewInterval;
            config.Change.DefaultDueInterval = SysConfig.Change.DefaultDueInterval;
            config.Change.DefaultStatus = (ChangeStatus)SysConfig.Change.DefaultStatus;
            config.Change.CustomStatuses = Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection.ConvertToApiList(ChangeStatusCollectionService.Get(new ChangeStatusLoadSpan(true), (Fenvolia.cSupport.Entities.ChangeStatusTypes)7, false, true));
            config.Change.DefaultChangeType = (CustomChangeType)SysConfig.Change.DefaultChangeType;
            config.Change.CustomChangeTypes = Fenvolia.cSupport.Entities.Collections.CustomChangeTypeCollection.ConvertToApiList(CustomChangeTypeCollectionService.Get(new CustomChangeTypeLoadSpan(true), false, true));
            config.Change.DefaultUrgencyImpactMapping = (UrgencyImpactMapping)SysConfig.Change.DefaultMapping;
            // From here to the end of the Change section, every value is read from
            // SysConfig.Incident. These change settings therefore always equal their incident
            // counterparts and follow any change to the incident configuration.
            config.Change.PromptForWorkHistoryOnSave = SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled;
            config.Change.AddWorkHistoryToClosedChangesEnabled = SysConfig.Incident.WorkHistory.AllowAddWorkHistoryOnClosedIncidents;
            config.Change.TimeWorkedForWorkHistoryRequired = SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired;
            config.Change.ApprovalsEnabled = SysConfig.Incident.Approvals.Enabled;
            config.Change.CategoriesEnabled = SysConfig.Incident.Categories.Enabled;
            config.Change.CategoriesDepth = SysConfig.Incident.Categories.Depth;
            config.Change.GroupBasedRoutingEnabled = SysConfig.Incident.Routing.GroupBased.Enabled;
            config.Change.GroupBasedRoutingMethod = (RoutingMethod)SysConfig.Incident.Routing.GroupBased.Method;
            config.Change.LocationBasedRoutingEnabled = SysConfig.Incident.Routing.LocationBased.Enabled;
            config.Change.LocationBasedRoutingMethod = (RoutingMethod)SysConfig.Incident.Routing.LocationBased.Method;
            config.Change.NameBasedRoutingEnabled = SysConfig.Incident.Routing.NameBased.Enabled;
            config.Change.NameBasedRoutingMethod = (RoutingMethod)SysConfig.Incident.Routing.NameBased.Method;
            config.Change.InsertCallScriptsInWorkHistory = SysConfig.Incident.WorkHistory.PostFromCallScripts;
            config.Change.InsertRouteCommentsInWorkHistory = SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory;
            config.Change.PromptForCommentsOnRouteToSelf = SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled;
            config.Change.InsertWorkHistoryInCustomerWorkHistory =
                (CustomerWorkHistoryInsertType)SysConfig.Incident.CustWorkHistory.AutoPost;

            return config;
        }
        #endregion Configuration
    }
}
