/*
 * Static facade over ConfigEUDProxyService for reading, saving, deleting and copying
 * EndUserDesktop configurations. Each method creates its own proxy in a using block, so no proxy
 * or state is shared between calls. Get, GetURL and GetAll pass straight through to the proxy, and
 * FindByURL first normalizes its URL. Save and Delete check their argument before a proxy exists.
 * DuplicateEUD reads an existing desktop through Get and builds an unsaved copy section by
 * section, using the caller's URL. The copy reaches storage only if the caller later passes it to
 * Save.
 */
using System;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    ///     The EndUserDesktopService class.
    /// </summary>
    public sealed class EndUserDesktopService : ServiceBase
    {
        #region Private Constructors

        /// <summary>
        ///     Private constructor - all methods are static.
        /// </summary>
        private EndUserDesktopService() { }

        #endregion


        #region Methods - Public

        /// <summary>
        ///     Retrieve a specific EndUserDesktop.
        /// </summary>
        /// <param name="identifier">The EndUserDesktop's unique identifier.</param>
        /// <returns></returns>
        public static EndUserDesktop Get(int identifier)
        {
            // Returning from inside the using block still disposes the proxy once it has produced
            // the desktop, so the caller never holds a live proxy.
            using (ConfigEUDProxyService cefEudProxyService = new ConfigEUDProxyService())
            {
                return cefEudProxyService.Get(identifier);
            }
        }

        /// <summary>
        ///     Retrieve a specific EndUserDesktop's base url property .
        /// </summary>
        /// <param name="identifier">The EndUserDesktop's unique identifier.</param>
        /// <returns></returns>
        public static EndUserDesktop GetURL(int identifier)
        {
            // This follows the same pattern as Get but calls the proxy's GetURL, with a separate
            // proxy instance for this lookup.
            using (ConfigEUDProxyService cefEudProxyService = new ConfigEUDProxyService())
            {
                return cefEudProxyService.GetURL(identifier);
            }
        }

        /// <summary>
        ///     Retrieve information regarding all EUD's
        /// </summary>        
        /// <returns>collection of the euds</returns>
        public static EndUserDesktopCollection GetAll()
        {
            // The proxy's collection is handed back as it is; no filtering, sorting or copying
            // happens here.
            using (ConfigEUDProxyService cefEudProxyService = new ConfigEUDProxyService())
            {
                return cefEudProxyService.GetAll();
                
            }
        }
        

        /// <summary>
        ///     Attempt to locate an EndUserDesktop based on the specified URL.
        /// </summary>
        /// <param name="url">The URL to look up.</param>
        /// <returns>An EndUserDesktop, null if the URL is not registered as an EUD.</returns>
        public static EndUserDesktop FindByURL(string url)
        {
            // A null or empty URL returns null without creating a proxy, the same result a caller
            // sees for an unknown URL.
            if (url == null || url.Length == 0) { return null; }

            // One trailing slash is removed, so "portal/" is looked up as "portal". Only a single
            // slash goes, so "portal//" becomes "portal/". A bare "/" becomes the empty string,
            // and that empty string is still sent to the proxy, because the emptiness check has
            // already run.
            if (url.EndsWith("/")) { url = url.Substring(0, url.Length - 1); }

            using (ConfigEUDProxyService cefEudProxyService = new ConfigEUDProxyService())
            {
                // The proxy receives the normalized URL, not the caller's original string.
                return cefEudProxyService.FindByURL(url);
            }
        }
        /// <summary>
        ///     Save the specified EndUserDesktop.
        /// </summary>
        /// <param name="endUserDesktop">The EndUserDesktop to save.</param>
        /// <returns></returns>
        public static int Save(EndUserDesktop endUserDesktop)
        {
            // Argument checks run before any proxy exists, so a rejected desktop is never sent to
            // storage.
            if (endUserDesktop == null) { throw new ArgumentNullException("endUserDesktop"); }

            // The length is taken after Trim, so a URL of only spaces counts as empty. For
            // example, "   " trims to length 0 and is rejected with the parameter name
            // endUserDesktop.URL.
            if (endUserDesktop.Features.URL.Trim().Length == 0) { throw new ArgumentException("A URL is required.", "endUserDesktop.URL"); }
            
            using (ConfigEUDProxyService cefEudProxyService = new ConfigEUDProxyService())
            {
                // Whatever integer the proxy's Save returns is passed back unchanged to the
                // caller.
                return cefEudProxyService.Save(endUserDesktop);
            }
        }

        /// <summary>
        ///     Duplicate sepecified EndUserDesktop.
        /// </summary>
        /// <param name="existingEudID">The identifier of the EndUserDesktop to duplicate.</param>
        /// <param name="newEudUrl">The URL of the new EndUserDesktop.</param>
        /// <returns></returns>
        public static EndUserDesktop DuplicateEUD(int existingEudID, string newEudUrl)
        {
            // Identifiers below 1, such as 0 or -3, are refused before any lookup is made;
            // positive values go on to Get.
            if (existingEudID < 1) { throw new ArgumentException("Existing EUD ID is invalid.", "endUserDesktop.ID"); }

            // Like Save, this takes the length after Trim, so a whitespace-only URL fails the same
            // way as an empty one.
            if (newEudUrl.Trim().Length == 0) { throw new ArgumentException("New EUD URL is required.", "endUserDesktop.URL"); }

            // The source desktop is fetched through Get, which opens and disposes its own proxy.
            // Every value copied below is read from this one instance.
            EndUserDesktop existingEud = EndUserDesktopService.Get(existingEudID);

            // every piece of information from the existing EUD must be
            // copied, so it isn't something like a collection object that
            // needs a little more work.
            EndUserDesktop newEud = new EndUserDesktop();

            // copy the simple properties
            newEud.Enabled = existingEud.Enabled;

            // share properties
            newEud.Features.URL = newEudUrl;
            // Every remaining feature setting is copied from the source by plain assignment. Only
            // URL takes the caller's value, so the copy differs from the source in its address but
            // not in these feature values. A feature property missing from this list keeps
            // whatever value a new EndUserDesktop starts with.
            newEud.Features.AuthenticationMethod = existingEud.Features.AuthenticationMethod;
            newEud.Features.BannerUrl = existingEud.Features.BannerUrl;
            newEud.Features.ContentURL = existingEud.Features.ContentURL;
            newEud.Features.DefaultAuthenticationPageTitle = existingEud.Features.DefaultAuthenticationPageTitle;
            newEud.Features.DefaultForgotPasswordPageTitle = existingEud.Features.DefaultForgotPasswordPageTitle;
            newEud.Features.DefaultRegisterPageTitle = existingEud.Features.DefaultRegisterPageTitle;
            newEud.Features.DisableConfigurationSessionCache = existingEud.Features.DisableConfigurationSessionCache;
            newEud.Features.EnableBanner = existingEud.Features.EnableBanner;
            newEud.Features.ForgotLoginTemplateID = existingEud.Features.ForgotLoginTemplateID;
            newEud.Features.ForgotPasswordEmailExpiration = existingEud.Features.ForgotPasswordEmailExpiration;
            newEud.Features.HomePageContent = existingEud.Features.HomePageContent;
            newEud.Features.HomePageTitle = existingEud.Features.HomePageTitle;
            newEud.Features.ShowForgotPasswordLink = existingEud.Features.ShowForgotPasswordLink;
            newEud.Features.ShowRegisterLink = existingEud.Features.ShowRegisterLink;
            newEud.Features.Theme = existingEud.Features.Theme;
            newEud.Features.NavigationLayout = existingEud.Features.NavigationLayout;
            newEud.Features.HomePageComponentLayout = existingEud.Features.HomePageComponentLayout;
            newEud.Features.EnableHomePageComponentReposition = existingEud.Features.EnableHomePageComponentReposition;
            newEud.Features.EnableIncidentPrioritySelect = existingEud.Features.EnableIncidentPrioritySelect;
            newEud.Features.EnableChangePrioritySelect = existingEud.Features.EnableChangePrioritySelect;
            // The home page components are added as the same objects the source holds, not
            // rebuilt. Both desktops' lists therefore reference shared component instances, and a
            // change to one component object shows in either list.
            foreach (EudPortalComponent component in existingEud.Features.HomePageComponents)
            {
                newEud.Features.HomePageComponents.Add(component);
            }

            //  incident
            newEud.Incident.AllowCustomerCreation = existingEud.Incident.AllowCustomerCreation;
            // Incident settings are copied one property at a time. A property added to the
            // incident section must be added here as well, or the duplicate keeps the default
            // value for it.
            newEud.Incident.AllowEmailToAssignee = existingEud.Incident.AllowEmailToAssignee;
            newEud.Incident.DefaultIncidentPriority = existingEud.Incident.DefaultIncidentPriority;
            newEud.Incident.DefaultIncidentStatus = existingEud.Incident.DefaultIncidentStatus;
            newEud.Incident.DefaultIncidentMappingID = existingEud.Incident.DefaultIncidentMappingID;
            newEud.Incident.DefaultOwner = existingEud.Incident.DefaultOwner;
            newEud.Incident.DefaultOwnerGroup = existingEud.Incident.DefaultOwnerGroup;
            newEud.Incident.DisplayApprovalHistory = existingEud.Incident.DisplayApprovalHistory;
            newEud.Incident.DisplayApprovalNotification = existingEud.Incident.DisplayApprovalNotification;
            newEud.Incident.DisplayCategories = existingEud.Incident.DisplayCategories;
            newEud.Incident.DisplayCustomerWorkHistory = existingEud.Incident.DisplayCustomerWorkHistory;
            newEud.Incident.DisplayCustomFields = existingEud.Incident.DisplayCustomFields;
            newEud.Incident.DisplayDateClosed = existingEud.Incident.DisplayDateClosed;
            newEud.Incident.DisplayPriority = existingEud.Incident.DisplayPriority;
            newEud.Incident.DisplayImpact = existingEud.Incident.DisplayImpact;
            newEud.Incident.DisplayUrgency = existingEud.Incident.DisplayUrgency;
            newEud.Incident.DisplayResolution = existingEud.Incident.DisplayResolution;
            newEud.Incident.DisplayStatus = existingEud.Incident.DisplayStatus;
            newEud.Incident.EnableApprovals = existingEud.Incident.EnableApprovals;
            newEud.Incident.EnableAssetDisplay = existingEud.Incident.EnableAssetDisplay;
            newEud.Incident.EnableAssetSubmit = existingEud.Incident.EnableAssetSubmit;
            newEud.Incident.EnableAttachments = existingEud.Incident.EnableAttachments;
            newEud.Incident.EnableLocationOverride = existingEud.Incident.EnableLocationOverride;
            // The load-balanced routing values are copied along with RouteMethod, so the
            // duplicate's incident routing settings match the source's.
            newEud.Incident.LoadBalancedRouteCategoryLevel = existingEud.Incident.LoadBalancedRouteCategoryLevel;
            newEud.Incident.LoadBalancedRouteGroup = existingEud.Incident.LoadBalancedRouteGroup;
            newEud.Incident.LoadBalancedRouteLocation = existingEud.Incident.LoadBalancedRouteLocation;
            newEud.Incident.SubmitMessage = existingEud.Incident.SubmitMessage;
            newEud.Incident.RouteMethod = existingEud.Incident.RouteMethod;
            newEud.Incident.DisplayAuditHistory = existingEud.Incident.DisplayAuditHistory;
            newEud.Incident.DisplayCorrespondenceHistory = existingEud.Incident.DisplayCorrespondenceHistory;
            newEud.Incident.DisplaySLAHistory = existingEud.Incident.DisplaySLAHistory;
            newEud.Incident.DisplayShortDescription = existingEud.Incident.DisplayShortDescription;
            // The display and enable flags from here down to DisplayServiceContract are copied as
            // plain values, with no checks or conversions.
            newEud.Incident.DisplayAlternateNumber = existingEud.Incident.DisplayAlternateNumber;
            newEud.Incident.DisplayAssignee = existingEud.Incident.DisplayAssignee;
            newEud.Incident.EnableConfigurationItemDisplay = existingEud.Incident.EnableConfigurationItemDisplay;
            newEud.Incident.DisplayGenericCustomerAuditHistory = existingEud.Incident.DisplayGenericCustomerAuditHistory;
            newEud.Incident.EnableConfigurationItemSubmit = existingEud.Incident.EnableConfigurationItemSubmit;
            newEud.Incident.DisplayServiceContract = existingEud.Incident.DisplayServiceContract;

            //  problem
            newEud.Problem.AllowCreateIncident = existingEud.Problem.AllowCreateIncident;
            // The problem section holds only AllowCreateIncident and display flags, all copied
            // value by value. Its status list is rebuilt further down.
            newEud.Problem.DisplayAssets = existingEud.Problem.DisplayAssets;
            newEud.Problem.DisplayCategory = existingEud.Problem.DisplayCategory;
            newEud.Problem.DisplayCustomFields = existingEud.Problem.DisplayCustomFields;
            newEud.Problem.DisplayImpact = existingEud.Problem.DisplayImpact;
            newEud.Problem.DisplayLongDescription = existingEud.Problem.DisplayLongDescription;
            newEud.Problem.DisplayPriority = existingEud.Problem.DisplayPriority;
            newEud.Problem.DisplayRootCause = existingEud.Problem.DisplayRootCause;
            newEud.Problem.DisplayStatus = existingEud.Problem.DisplayStatus;
            newEud.Problem.DisplayUrgency = existingEud.Problem.DisplayUrgency;
            newEud.Problem.DisplayWorkaround = existingEud.Problem.DisplayWorkaround;
            newEud.Problem.DisplayResolution = existingEud.Problem.DisplayResolution;
            newEud.Problem.DisplayConfigurationItems = existingEud.Problem.DisplayConfigurationItems;
            newEud.Problem.DisplayAltNumber = existingEud.Problem.DisplayAltNumber;

            //  change
            newEud.Change.EnableAssetSelection = existingEud.Change.EnableAssetSelection;
            // The change section copies its submit message, display flags, defaults and routing
            // values here. Its location and status lists are rebuilt further down, after the
            // scalar sections.
            newEud.Change.EnableAttachmentSelection = existingEud.Change.EnableAttachmentSelection;
            newEud.Change.SubmitMessage = existingEud.Change.SubmitMessage;
            newEud.Change.DisplayApprovalAlertBar = existingEud.Change.DisplayApprovalAlertBar;
            newEud.Change.DisplayApprovalHistory = existingEud.Change.DisplayApprovalHistory;
            newEud.Change.DisplayAuditHistory = existingEud.Change.DisplayAuditHistory;
            newEud.Change.DisplayCorrespondenceHistory = existingEud.Change.DisplayCorrespondenceHistory;
            newEud.Change.DisplayCustomerWorkHistory = existingEud.Change.DisplayCustomerWorkHistory;
            newEud.Change.DisplaySlaHistory = existingEud.Change.DisplaySlaHistory;
            newEud.Change.DisplayAssets = existingEud.Change.DisplayAssets;
            newEud.Change.DisplayCategory = existingEud.Change.DisplayCategory;
            newEud.Change.DisplayCustomFields = existingEud.Change.DisplayCustomFields;
            newEud.Change.DisplayDateClosed = existingEud.Change.DisplayDateClosed;
            newEud.Change.DisplayImpact = existingEud.Change.DisplayImpact;
            newEud.Change.DisplayPriority = existingEud.Change.DisplayPriority;
            newEud.Change.DisplayReason = existingEud.Change.DisplayReason;
            newEud.Change.DisplayResults = existingEud.Change.DisplayResults;
            newEud.Change.DisplayScheduledImpDate = existingEud.Change.DisplayScheduledImpDate;
            newEud.Change.DisplayStatus = existingEud.Change.DisplayStatus;
            newEud.Change.DisplayType = existingEud.Change.DisplayType;
            newEud.Change.DisplayUrgency = existingEud.Change.DisplayUrgency;
            newEud.Change.UpdateEnabled = existingEud.Change.UpdateEnabled;
            // The default identifiers are copied as plain values. The duplicate therefore refers
            // to the same change type, mapping, owner group, owner and status records as the
            // source; no new records are created.
            newEud.Change.DefaultChangeTypeId = existingEud.Change.DefaultChangeTypeId;
            newEud.Change.DefaultMappingId = existingEud.Change.DefaultMappingId;
            newEud.Change.DefaultOwnerGroup = existingEud.Change.DefaultOwnerGroup;
            newEud.Change.DefaultOwnerId = existingEud.Change.DefaultOwnerId;
            newEud.Change.DefaultStatusId = existingEud.Change.DefaultStatusId;
            newEud.Change.EnableLocationOverride = existingEud.Change.EnableLocationOverride;
            newEud.Change.LoadBalancedRouteCategoryLevel = existingEud.Change.LoadBalancedRouteCategoryLevel;
            newEud.Change.LoadBalancedRouteGroup = existingEud.Change.LoadBalancedRouteGroup;
            newEud.Change.LoadBalancedRouteLocation = existingEud.Change.LoadBalancedRouteLocation;
            // RouteMethod and the three load-balanced values are copied together, mirroring the
            // incident section's routing block.
            newEud.Change.RouteMethod = existingEud.Change.RouteMethod;
            newEud.Change.DisplayAssignee = existingEud.Change.DisplayAssignee;
            newEud.Change.DisplayConfigurationItems = existingEud.Change.DisplayConfigurationItems;
            newEud.Change.EnableConfigurationItemSelection = existingEud.Change.EnableConfigurationItemSelection;
            newEud.Change.DisplayAltNumber = existingEud.Change.DisplayAltNumber;
            newEud.Change.DisplayServiceContract = existingEud.Change.DisplayServiceContract;

            // purchase
            newEud.Purchase.DefaultPurchaseStatus = existingEud.Purchase.DefaultPurchaseStatus;
            // Every purchase setting, including HistoryTypesToDisplay and RequesterSubmitter, is
            // copied by straight assignment.
            newEud.Purchase.DisplayApprovalAlertBar = existingEud.Purchase.DisplayApprovalAlertBar;
            newEud.Purchase.DisplayAssets = existingEud.Purchase.DisplayAssets;
            newEud.Purchase.DisplayBillTo = existingEud.Purchase.DisplayBillTo;
            newEud.Purchase.DisplayComments = existingEud.Purchase.DisplayComments;
            newEud.Purchase.DisplayCostCenter = existingEud.Purchase.DisplayCostCenter;
            newEud.Purchase.DisplayCustomFields = existingEud.Purchase.DisplayCustomFields;
            newEud.Purchase.DisplayDateClosed = existingEud.Purchase.DisplayDateClosed;
            newEud.Purchase.DisplayFor = existingEud.Purchase.DisplayFor;
            newEud.Purchase.DisplayJobFunction = existingEud.Purchase.DisplayJobFunction;
            newEud.Purchase.DisplayLineItems = existingEud.Purchase.DisplayLineItems;
            newEud.Purchase.DisplayRequestedBy = existingEud.Purchase.DisplayRequestedBy;
            newEud.Purchase.DisplayStatus = existingEud.Purchase.DisplayStatus;
            newEud.Purchase.EnableAssetSelection = existingEud.Purchase.EnableAssetSelection;
            newEud.Purchase.EnableAttachmentSelection = existingEud.Purchase.EnableAttachmentSelection;
            newEud.Purchase.HistoryTypesToDisplay = existingEud.Purchase.HistoryTypesToDisplay;
            newEud.Purchase.SubmitMessage = existingEud.Purchase.SubmitMessage;
            newEud.Purchase.RequesterSubmitter = existingEud.Purchase.RequesterSubmitter;
            newEud.Purchase.DisplayAltNumber = existingEud.Purchase.DisplayAltNumber;

            //  service contract
            newEud.ServiceContract.AllowCourtesyTickets = existingEud.ServiceContract.AllowCourtesyTickets;
            // Service contract settings, including NoContractMessage and the UseWith flags, are
            // copied by straight assignment.
            newEud.ServiceContract.DisplayAltNumber = existingEud.ServiceContract.DisplayAltNumber;
            newEud.ServiceContract.DisplayAuditHistory = existingEud.ServiceContract.DisplayAuditHistory;
            newEud.ServiceContract.DisplayComments = existingEud.ServiceContract.DisplayComments;
            newEud.ServiceContract.DisplayCorrespondenceHistory = existingEud.ServiceContract.DisplayCorrespondenceHistory;
            newEud.ServiceContract.DisplayCustomFields = existingEud.ServiceContract.DisplayCustomFields;
            newEud.ServiceContract.DisplayDuration = existingEud.ServiceContract.DisplayDuration;
            newEud.ServiceContract.DisplayType = existingEud.ServiceContract.DisplayType;
            newEud.ServiceContract.NoContractMessage = existingEud.ServiceContract.NoContractMessage;
            newEud.ServiceContract.UseWithChange = existingEud.ServiceContract.UseWithChange;
            newEud.ServiceContract.UseWithIncident = existingEud.ServiceContract.UseWithIncident;

            //  knowledge
            newEud.KnowledgeBase.DisplayCustomFields = existingEud.KnowledgeBase.DisplayCustomFields;

            // These two receipt-confirmation flags belong to the incident and change sections but
            // are set here, after the knowledge base. Anyone looking through those sections'
            // blocks above will not find them there.
            newEud.Incident.EnableUpdateReceiptConfirmation = existingEud.Incident.EnableUpdateReceiptConfirmation;
            newEud.Change.EnableUpdateReceiptConfirmation = existingEud.Change.EnableUpdateReceiptConfirmation;

            // copy collection objects.
            foreach (Fenvolia.cSupport.Entities.Location location in existingEud.Incident.RepLocationsToDisplay)
            {
                // Each location is recreated from its Identifier alone. The duplicate's list
                // therefore holds new Location objects that carry only the identifier, not the
                // source's instances or their other loaded values.
                newEud.Incident.RepLocationsToDisplay.Add(new Fenvolia.cSupport.Entities.Location(location.Identifier));
            }

            // copy collection objects.
            foreach (Fenvolia.cSupport.Entities.Location location in existingEud.Change.RepLocationsToDisplay)
            {
                // The change section's locations get the same identifier-only rebuild, in the
                // source's order.
                newEud.Change.RepLocationsToDisplay.Add(new Fenvolia.cSupport.Entities.Location(location.Identifier));
            }

            //  incident
            foreach (IncidentStatus incidentStatus in existingEud.Incident.IncidentStatusesToDisplay)
            {
                // Incident statuses are rebuilt the same way: one new IncidentStatus per source
                // entry, built from its identifier, keeping the source order. An empty source list
                // leaves the duplicate's list as it was constructed.
                newEud.Incident.IncidentStatusesToDisplay.Add(new IncidentStatus(incidentStatus.Identifier));
            }

            // problem 
            foreach (ProblemStatus problemStatus in existingEud.Problem.ProblemStatusesToDisplay)
            {
                // Problem statuses are rebuilt from their identifiers in the same way.
                newEud.Problem.ProblemStatusesToDisplay.Add(new ProblemStatus(problemStatus.Identifier));
            }

            // change
            foreach (ChangeStatus changeStatus in existingEud.Change.StatusesToDisplay)
            {
                // Change statuses are rebuilt from their identifiers in the same way.
                newEud.Change.StatusesToDisplay.Add(new ChangeStatus(changeStatus.Identifier));
            }

            // purchase
            foreach (PurchaseStatus purchaseStatus in existingEud.Purchase.StatusesToDisplay)
            {
                // Purchase statuses are rebuilt from their identifiers in the same way.
                newEud.Purchase.StatusesToDisplay.Add(new PurchaseStatus(purchaseStatus.Identifier));
            }

            // Service contract statuses finish the list rebuilds. Each status list across the five
            // sections follows the same identifier-only pattern.
            foreach (ServiceContractStatus serviceContractStatus in existingEud.ServiceContract.StatusesToDisplay)
            {
                newEud.ServiceContract.StatusesToDisplay.Add(new ServiceContractStatus(serviceContractStatus.Identifier));
            }

            // navigation
            newEud.Navigator = EudNavigator.Deserialize(existingEud.Navigator.Serialize()); // force a deep copy

            // The returned desktop has not been saved, and its Identifier is not copied from the
            // source. To store it, the caller must pass it to Save, which checks the URL again.
            return newEud;
        }
        
        /// <summary>
        ///     Delete the specified EndUserDesktop.
        /// </summary>
        /// <param name="endUserDesktop">The EndUserDesktop to delete.</param>
        public static void Delete(EndUserDesktop endUserDesktop)
        {
            // Null is refused by name first, because the next line reads
            // endUserDesktop.Identifier.
            if (endUserDesktop == null) { throw new ArgumentNullException("endUserDesktop"); }

            // The identifier is validated before a proxy is opened. Only the identifier, not the
            // whole desktop, is then handed to the proxy's Delete.
            ServiceBase.ValidateIdentifier(endUserDesktop.Identifier);

            using (ConfigEUDProxyService cefEudProxyService = new ConfigEUDProxyService())
            {
                cefEudProxyService.Delete(endUserDesktop.Identifier);
            }
        }

        #endregion
    }
}
