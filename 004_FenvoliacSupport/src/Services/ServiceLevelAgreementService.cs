using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains methods to work with the <see cref="ServiceLevelAgreement"/> object.
    /// </summary>
    public class ServiceLevelAgreementService : ServiceBase
    {
        /// <summary>
        /// Instantiates a new <see cref="ServiceLevelAgreementService"/> object.
        /// </summary>
        private ServiceLevelAgreementService() { }

        /// <summary>
        /// Returns a <see cref="ServiceLevelAgreement"/> object from its unique identifier.
        /// </summary>
        /// <param name="identifier">The unique identifier of the <see cref="ServiceLevelAgreement"/> object to retrieve.</param>
        /// <param name="loadSpan">A container to specify how the <see cref="ServiceLevelAgreement"/> should be loaded.</param>
        /// <exception cref="System.ArgumentException"><paramref name="identifier"/> is less than zero.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference (Nothing in VB.NET).</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="loadSpan"/> is not marked as dirty.</exception>
        /// <returns>A <see cref="ServiceLevelAgreement"/> object with an id equal to <paramref name="identifier"/> or a null reference (Nothing in VB.NET) if no record exists in the data store.</returns>
        public static ServiceLevelAgreement Get(int identifier, ServiceLevelAgreementLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ServiceLevelAgreement serviceLevelAgreement = null;
            using (ServiceLevelAgreementProvider provider = new ServiceLevelAgreementProvider())
            {
                serviceLevelAgreement = provider.Get(identifier, loadSpan);

                // if the blocked dates should be loaded
                if (serviceLevelAgreement.LoadSpan.BlockedDates.Load)
                {
                    // The blocked-date assignment is wrapped in the loading status so it counts as
                    // loading rather than as an edit.
                    serviceLevelAgreement.SetLoadingStatus(true);                            

                    // get the blocked dates
                    serviceLevelAgreement.BlockedDates = provider.GetBlockedDates(serviceLevelAgreement);

                    serviceLevelAgreement.SetLoadingStatus(false);
                }
            }

            return serviceLevelAgreement;
        }

        /// <summary>
        /// Fills an existing <see cref="ServiceLevelAgreement"/> object with properties from the store using its unique identifier as a lookup key.
        /// </summary>
        /// <param name="serviceLevelAgreement">The <see cref="ServiceLevelAgreement"/> object to fill.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="serviceLevelAgreement"/> is a null reference (Nothing in VB.NET).</exception>
        internal static void Fill(ServiceLevelAgreement serviceLevelAgreement)
        {
            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

            // if the properties should be loaded
            if (serviceLevelAgreement.LoadSpan.LoadProperties)
            {
                using (ServiceLevelAgreementProvider provider = new ServiceLevelAgreementProvider())
                {
                    // fill the object
                    provider.Fill(serviceLevelAgreement);

                    // Blocked dates that are already dirty are not reloaded, so unsaved edits
                    // survive the fill.
                    if (serviceLevelAgreement.LoadSpan.BlockedDates.Load && serviceLevelAgreement.LoadSpan.BlockedDates.State != LoadSpanState.Dirty)
                    {
                        serviceLevelAgreement.SetLoadingStatus(true);

                        // get the blocked dates
                        serviceLevelAgreement.BlockedDates = provider.GetBlockedDates(serviceLevelAgreement);

                        serviceLevelAgreement.SetLoadingStatus(false);
                    }
                }
            }
        }

        #region Save Methods

        /// <summary>
        /// Saves a <see cref="ServiceLevelAgreement"/> object in the data store and sets its status to clean.
        /// Only those fields recorded in the object's <see cref="LoadSpan"/> will be saved.
        /// </summary>
        /// <param name="serviceLevelAgreement">The <see cref="ServiceLevelAgreement"/> object to save.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="serviceLevelAgreement"/> is a null reference (Nothing in VB.NET).</exception>
        /// <exception cref="Fenvolia.Exceptions.DuplicateEntryException"><paramref name="serviceLevelAgreement"/> is a duplicate of an existing row.</exception>
        public static void Save(ServiceLevelAgreement serviceLevelAgreement)
        {
            // delegate to the overload
            Save(serviceLevelAgreement, null, true);
        }


        /// <summary>
        /// Saves a <see cref="ServiceLevelAgreement"/> object and its related <paramref name="blockedDates"/> in the data store and sets its
        /// status to clean. Only those fields recorded in the object's <see cref="LoadSpan"/> will be saved, as will the blocked dates list.
        /// </summary>
        /// <param name="serviceLevelAgreement">The <see cref="ServiceLevelAgreement"/> object to save.</param>
        /// <param name="blockedDates">A lsit of blocked dates which belong to the SLA being saved.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="serviceLevelAgreement"/> is a null reference (Nothing in VB.NET).</exception>
        /// <exception cref="Fenvolia.Exceptions.DuplicateEntryException"><paramref name="serviceLevelAgreement"/> is a duplicate of an existing row.</exception>
        public static void Save(ServiceLevelAgreement serviceLevelAgreement, List<DateTime> blockedDates)
        {
            // delegate to the overload
            Save(serviceLevelAgreement, blockedDates, true);
        }

        /// <summary>
        /// Saves a <see cref="ServiceLevelAgreement"/> object and its related <paramref name="blockedDates"/> in the data store and sets its
        /// status to clean. Only those fields recorded in the object's <see cref="LoadSpan"/> will be saved, as will the blocked dates list.
        /// is important to note that the service will not update the sysconfig cache if the refreshSysConfig parameter is set to false. In
        /// this case it is the responsibility of the calling client to refresh the sysconfig cache when appropriate
        /// </summary>
        /// <param name="serviceLevelAgreement">The <see cref="ServiceLevelAgreement"/> object to save.</param>
        /// <param name="blockedDates">A lsit of blocked dates which belong to the SLA being saved.</param>
        /// <param name="refreshSysConfig">Determines if the service should update the sysconfig cache.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="serviceLevelAgreement"/> is a null reference (Nothing in VB.NET).</exception>
        /// <exception cref="Fenvolia.Exceptions.DuplicateEntryException"><paramref name="serviceLevelAgreement"/> is a duplicate of an existing row.</exception>
        public static void Save(ServiceLevelAgreement serviceLevelAgreement, List<DateTime> blockedDates, bool refreshSysConfig)
        {
            // A null blockedDates list means the stored dates are left alone. A non-null list,
            // even an empty one, replaces all of them.
            bool blockedDatesDirty = (blockedDates != null);

            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement", false);

            // Nothing to write: no field is dirty and no blocked dates were passed.
            if (!serviceLevelAgreement.LoadSpan.IsDirty && !blockedDatesDirty) return;

            // A duplicate check is needed for a new agreement and, further down, for any rename.
            bool checkForDuplicate = serviceLevelAgreement.IsNew;
            ServiceLevelAgreement duplicateServiceLevelAgreement = null;

            // name must be set for a new SLA
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.Name.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.Name");
            }

            // name must be filled in first
            if (serviceLevelAgreement.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                // An assigned name must be neither null nor empty.
                if (serviceLevelAgreement.Name == null)
                {
                    throw new ArgumentNullException("serviceLevelAgreement.Name", "The parameter cannot be null.");
                }

                if (serviceLevelAgreement.Name == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("serviceLevelAgreement.Name", serviceLevelAgreement.Name, "The value is not valid.");
                }
            }

            if (serviceLevelAgreement.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                checkForDuplicate = true;
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.IsDefault.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.IsDefault");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.SundayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.SundayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.SundayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.SundayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.MondayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.MondayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.MondayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.MondayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.TuesdayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.TuesdayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.TuesdayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.TuesdayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.WednesdayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.WendesdayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.WednesdayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.WendesdayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.ThursdayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.ThursdayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.ThursdayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.ThursdayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.FridayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.FridayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.FridayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.FridayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.SaturdayStartTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.SaterdayStartTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.SaturdayEndTime.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreement.SaterdayEndTime");
            }
            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.DaysOpen.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "DaysOpen");
            }

            if (serviceLevelAgreement.IsNew && serviceLevelAgreement.LoadSpan.EscalationType.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "EscalationType");
            }

            using (ServiceLevelAgreementProvider provider = new ServiceLevelAgreementProvider())
            {
                if (checkForDuplicate)
                {
                    // make sure the name is loaded
                    serviceLevelAgreement.LoadSpan.Name.Load = true;

                    // not bothering to load the entire object, there is no nested hierarchy.
                    ServiceLevelAgreementLoadSpan loadSpan = new ServiceLevelAgreementLoadSpan(false);
                    duplicateServiceLevelAgreement = provider.GetDuplicateEntity(serviceLevelAgreement, loadSpan);
                }
                if (duplicateServiceLevelAgreement != null)
                {
                    DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
                    exception.Parameters.Add("Name", serviceLevelAgreement.Name.ToString());
                    throw exception;
                }

                // Everything after this block reads serviceLevelAgreement.Identifier, so it runs
                // only after the row is written.
                if (serviceLevelAgreement.IsNew)
                {
                    provider.Insert(serviceLevelAgreement);
                }
                else
                {
                    provider.Update(serviceLevelAgreement);
                }

            }
            // The previous default is read here, before SetDefaultSLA and SysConfig.Refresh below
            // change it, so UpdateMatrices can find the incidents that ran under it. When this
            // agreement is not becoming the default, the new object is passed on but not used,
            // since defaultDirty is then false.
            ServiceLevelAgreement defaultSla = new ServiceLevelAgreement();

            if (serviceLevelAgreement.LoadSpan.IsDefault.State == LoadSpanState.Dirty && serviceLevelAgreement.IsDefault == true)
            {
                defaultSla = SysConfig.Incident.Features.DefaultSla;
            }

            // Only setting IsDefault to true counts here. Clearing it does not change the stored
            // default.
            bool defaultDirty = serviceLevelAgreement.LoadSpan.IsDefault.State == LoadSpanState.Dirty && serviceLevelAgreement.IsDefault;

            // isDirty covers the fields that change timing: blocked dates, open days, hours,
            // thresholds and intervals. A change to Name or IsDefault alone does not set it. The
            // acknowledgment threshold counts only while acknowledgement is enabled.
            bool isDirty = blockedDatesDirty || serviceLevelAgreement.LoadSpan.EscalationType.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.DaysOpen.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.FirstAutoRouteThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.SecondAutoRouteThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.ThirdAutoRouteThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.FourthAutoRouteThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.LowPriorityThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.LowPriorityWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.MediumPriorityThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.MediumPriorityWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.HighPriorityThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.HighPriorityWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.EmergencyPriorityThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningInterval.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.EmergencyPriorityMaxEscalaions.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.ClosureExceededThreshold.State == LoadSpanState.Dirty || serviceLevelAgreement.LoadSpan.ClosureWarningInterval.State == LoadSpanState.Dirty || (SysConfig.Incident.Features.AcknowledgementEnabled && serviceLevelAgreement.LoadSpan.AcknowledgmentExceededThreshold.State == LoadSpanState.Dirty);
            using (SLAProxyService slaProxy = new SLAProxyService())
            {
                // When no default exists at all, this agreement becomes the default even if
                // IsDefault was not set. defaultDirty stays false in that case, so the first pass
                // in UpdateMatrices does not run.
                if (defaultDirty)
                {
                    // quickly use the proxy service to update the default if it is dirty
                    slaProxy.SetDefaultSLA(serviceLevelAgreement.Identifier);
                }
                else if(SysConfig.Incident.Features.DefaultSla == null)
                {
                    // if there is no default, set this as the current SLA
                    slaProxy.SetDefaultSLA(serviceLevelAgreement.Identifier);
                }
            }

            // Blocked dates are written after the insert, so a new agreement already has its
            // identifier.
            if (blockedDatesDirty)
            {
                SaveBlockedDates(serviceLevelAgreement.Identifier, blockedDates);
            }
            
            // With refreshSysConfig false, SysConfig keeps its cached values for the rest of this
            // call, and the caller has to refresh it.
            if (refreshSysConfig)
            {
                SysConfig.Refresh();
            }

            // Runs after the refresh, so any SysConfig value read while incidents are saved
            // reflects this save when refreshSysConfig is true.
            UpdateMatrices(serviceLevelAgreement, defaultSla, defaultDirty, isDirty);

            // Runs last, so if an earlier step throws, the fields stay marked dirty.
            UpdateDirtyLoadSpanStatuses(serviceLevelAgreement.LoadSpan);
        }

        /// <summary>
        /// Inserts all new blocked dates and deletes all removed dates for the SLA. Also ignores dates that already exist for the SLA.
        /// </summary>
        /// <param name="SLAID">The ID of the SLA that we want to update.</param>
        /// <param name="blockedDates">A list ofblocked dates.</param>
        /// <returns>A boolean indicating success.</returns>
        private static bool SaveBlockedDates(int SLAID, List<DateTime> blockedDates) 
        {
            SLAProxyService SLAService = new SLAProxyService();
            try
            {
                // Replace, not merge: every stored date is deleted first and each listed date is
                // then added back.
                SLAService.DeleteBlockedDatesForSLA(SLAID);
                
                foreach (DateTime date in blockedDates)
                {
                    try
                    {
                        // A failed add is swallowed so the remaining dates are still added.
                        SLAService.AddBlockedDateForSLA(date, SLAID);
                    }
                    catch
                    {
                        // eat it
                    }
                }
                
            }
            finally
            {
                // The proxy is disposed even when the delete or an add throws.
                SLAService.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Re-saves incidents affected by this save. Each re-saved incident carries the SlaChanged
        /// escalation event.
        /// </summary>
        private static void UpdateMatrices(ServiceLevelAgreement serviceLevelAgreement, ServiceLevelAgreement oldDefaultSla, bool defaultDirty, bool isDirty)
        {
            #region Update

            // First pass, only when this agreement has just become the default: incidents found
            // through the previous default.
            if (defaultDirty)
            {
                IncidentLoadSpan defaultLoadSpan = new IncidentLoadSpan(false);
                defaultLoadSpan.CurrentSlaMatrix.LoadAllProperties();
                defaultLoadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
                defaultLoadSpan.Number.Load = true;
                defaultLoadSpan.LastEscalationDate.Load = true;
                defaultLoadSpan.ModifiedBy.Load = true;
                defaultLoadSpan.ModifiedDate.Load = true;
                defaultLoadSpan.CreatedDate.Load = true;
                defaultLoadSpan.EffectiveSla.LoadAllProperties();
                defaultLoadSpan.EscalationEvent.Load = true;
                defaultLoadSpan.AutoRouteLevel.Load = true;
                defaultLoadSpan.Priority.Load = true;
                defaultLoadSpan.SlaClosureNotificationStatus.Load = true;
                defaultLoadSpan.Source.Load = true;
                defaultLoadSpan.EffectiveSla.Name.Load = true;
                defaultLoadSpan.MissedEmergencyEscalationsCount.Load = true;
                defaultLoadSpan.ChangeMessage.Load = true;
                defaultLoadSpan.Category.ServiceLevelAgreement.Load = true;
                defaultLoadSpan.Customer.ServiceLevelAgreement.Load = true;
                defaultLoadSpan.Company.ServiceLevelAgreement.Load = true;
                defaultLoadSpan.Template.ServiceLevelAgreement.Load = true;
                defaultLoadSpan.Status.Type.Load = true;
                defaultLoadSpan.Status.Label.Load = true;
                defaultLoadSpan.Assignee.Load = true;

                // Closed, Open and Resolved are combined so incidents in all three states are
                // included.
                IncidentStatusTypes types = IncidentStatusTypes.Closed;
                types |= IncidentStatusTypes.Open;
                types |= IncidentStatusTypes.Resolved;

                IncidentCollection incidents = IncidentCollectionService.Get(defaultLoadSpan, types, oldDefaultSla);
                foreach (Incident incident in incidents)
                {
                    // Re-save only if this agreement is now the incident's effective one, its
                    // current matrix still records another, and none of category, customer,
                    // company or template assigns an agreement of its own.
                    if ( (incident.EffectiveSla == serviceLevelAgreement) && //new sla is in effect
                        (incident.CurrentSlaMatrix.EffectiveSla != serviceLevelAgreement) && //just changed the last time
                        (incident.Category.ServiceLevelAgreement.IsNew) && //and it is not free because of category
                        (incident.Customer.ServiceLevelAgreement.IsNew) && //and not free because of customer
                        (incident.Company.ServiceLevelAgreement.IsNew) && //and not free because of company
                        (incident.Template.ServiceLevelAgreement.IsNew))//and not free because of template
                    {

                        incident.ModifiedBy = new SupportRepresentative();
                        incident.ModifiedDate = DateTime.Now;
                        incident.EscalationEvent = EscalationEvents.SlaChanged;
                        incident.ChangeMessage = "true";
                        IncidentService.Save(incident);
                    }
                }
            }

            #endregion

            #region Update

            // Second pass, when a timing field or the blocked dates changed: incidents found
            // through this agreement.
            if (isDirty)
            {
                IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
                loadSpan.CurrentSlaMatrix.LoadAllProperties();
                loadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
                loadSpan.Number.Load = true;
                loadSpan.LastEscalationDate.Load = true;
                loadSpan.ModifiedBy.Load = true;
                loadSpan.ModifiedDate.Load = true;
                loadSpan.CreatedDate.Load = true;
                loadSpan.EffectiveSla.LoadAllProperties();
                loadSpan.EscalationEvent.Load = true;
                loadSpan.AutoRouteLevel.Load = true;
                loadSpan.Priority.Load = true;
                loadSpan.SlaClosureNotificationStatus.Load = true;
                loadSpan.Source.Load = true;
                loadSpan.EffectiveSla.Name.Load = true;
                loadSpan.MissedEmergencyEscalationsCount.Load = true;
                loadSpan.Status.Type.Load = true;
                loadSpan.Status.Label.Load = true;
                loadSpan.Assignee.Load = true;
                loadSpan.CurrentAcknowledgment.LastWarningSentDate.Load = true;
                loadSpan.CurrentAcknowledgment.RouteDate.Load = true;

                IncidentStatusTypes types = IncidentStatusTypes.Closed;
                types |= IncidentStatusTypes.Open;
                types |= IncidentStatusTypes.Resolved;

                IncidentCollection incidents = IncidentCollectionService.Get(loadSpan, types, serviceLevelAgreement);
                foreach (Incident incident in incidents)
                {
                    // Without a default change, every such incident is re-saved. With one, only
                    // incidents whose category, customer, company or template assigns an agreement
                    // are re-saved here.
                    if (!defaultDirty || (defaultDirty && (!incident.Category.ServiceLevelAgreement.IsNew || !incident.Customer.ServiceLevelAgreement.IsNew || !incident.Company.ServiceLevelAgreement.IsNew || !incident.Template.ServiceLevelAgreement.IsNew))) 
                    {
                        incident.ModifiedBy = new SupportRepresentative();
                        incident.ModifiedDate = DateTime.Now;
                        incident.EscalationEvent = EscalationEvents.SlaChanged;
                    
                        IncidentService.Save(incident);
                    }
                }
            }
            #endregion
        }

        #endregion

        #region Delete Method

        /// <summary>
        /// Deletes the specified <see cref="ServiceLevelAgreement"/> object from the data store and sets its status to new.
        /// </summary>
        /// <param name="serviceLevelAgreement">The <see cref="ServiceLevelAgreement"/> object to delete.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="serviceLevelAgreement"/> is a null reference (Nothing in VB.NET).</exception>
        public static void Delete(ServiceLevelAgreement serviceLevelAgreement)
        {
            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

            using (ServiceLevelAgreementProvider provider = new ServiceLevelAgreementProvider())
            {
                try
                {
                    provider.Delete(serviceLevelAgreement);
                }
                catch (FenvoliaConstraintException)
                {
                    // A constraint failure on delete leads to the agreement being flagged
                    // PendingDeletion instead of removed. Other exceptions propagate.
                    serviceLevelAgreement.LoadSpan.PendingDeletion.Load = true;

                    // An agreement already flagged needs no further write.
                    if (!serviceLevelAgreement.PendingDeletion)
                    {
                        ServiceLevelAgreementLoadSpan loadSpan = serviceLevelAgreement.LoadSpan;
                        // A fresh, empty load span is swapped in so Update writes PendingDeletion
                        // without the caller's other pending changes.
                        serviceLevelAgreement.SetLoadSpan(new ServiceLevelAgreementLoadSpan(false));
                        serviceLevelAgreement.PendingDeletion = true;
                        provider.Update(serviceLevelAgreement);
                        // The caller's span is put back with PendingDeletion marked loaded, so the
                        // flag reads as stored, not as a pending edit.
                        loadSpan.PendingDeletion.Load = true;
                        loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                        serviceLevelAgreement.SetLoadSpan(loadSpan);                        
                    } 
                }
            }
        }

        #endregion        

        #region Helper Methods

        /// <summary>
        /// Returns the default <see cref="ServiceLevelAgreement"/> object.
        /// </summary>
        /// <param name="loadSpan">A container to specify how the <see cref="ServiceLevelAgreement"/> should be loaded.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference (Nothing in VB.NET).</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="loadSpan"/> is not marked as dirty.</exception>
        internal static ServiceLevelAgreement GetDefaultSla(ServiceLevelAgreementLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            ServiceLevelAgreement serviceLevelAgreement = null;
            int identifier = 0;

            using (SLAProxyService proxy = new SLAProxyService())
            {
                identifier = proxy.GetDefaultSLAID();
            }

            // A non-positive identifier from the proxy means no default is set, and null is
            // returned.
            if (identifier > 0)
            {
                serviceLevelAgreement = Get(identifier, loadSpan);
            }

            return serviceLevelAgreement;
        }

        /// <summary>
        /// Returns the effective <see cref="ServiceLevelAgreement"/> for the specified <paramref name="incident">Incident</paramref>.
        /// </summary>
        /// <param name="incident">The <see cref="Incident"/> object for which to retrieve the effective <see cref="ServiceLevelAgreement"/> object.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="incident"/> is a null reference (Nothing in VB.NET).</exception>
        public static ServiceLevelAgreement GetEffectiveSla(Incident incident)
        {
            ValidateEntity(incident, "incident");

            // The incident's own EffectiveSla span is marked for loading, then handed on as the
            // span for the result.
            incident.LoadSpan.EffectiveSla.Load = true;

            return GetEffectiveSla(incident.Template, incident.Customer, incident.Company, incident.Category, incident.LoadSpan.EffectiveSla, incident);
        }

        

        /// <summary>
        /// Returns the effective <see cref="ServiceLevelAgreement"/> for the specified <paramref name="change">Change</paramref>.
        /// </summary>
        /// <param name="change">The <see cref="Change"/> object for which to retrieve the effective <see cref="ServiceLevelAgreement"/> object.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="change"/> is a null reference (Nothing in VB.NET).</exception>
        public static ServiceLevelAgreement GetEffectiveSla(Change change)
        {
            ValidateEntity(change, "change");

            // Same as for an incident: the change's EffectiveSla span is marked for loading and
            // used for the result.
            change.LoadSpan.EffectiveSla.Load = true;
            return GetEffectiveSla(change.Template, change.Customer, change.Company, change.Category, change.LoadSpan.EffectiveSla, change);
        }

        /// <summary>
        /// Determines the effective <see cref="ServiceLevelAgreement"/> of a <see cref="IWorkItem"/>.
        /// </summary>
        /// <param name="template">The <see cref="ITemplateContainer"/> of which the effective <see cref="ServiceLevelAgreement"/> is sought.</param>
        /// <param name="customer">The <see cref="Customer"/> of which the effective <see cref="ServiceLevelAgreement"/> is sought.</param>
        /// <param name="company">The <see cref="Company"/> of which the effective <see cref="ServiceLevelAgreement"/> is sought.</param>
        /// <param name="category">The <see cref="Category"/> of which the effective <see cref="ServiceLevelAgreement"/> is sought.</param>
        /// <param name="loadSpan">A container to specify how the <see cref="ServiceLevelAgreement"/> should be loaded.</param>
        /// <param name="workItem">The work item whose kind decides which default <see cref="ServiceLevelAgreement"/> applies.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference (Nothing in VB.NET).</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="loadSpan"/> is not marked as dirty.</exception>
        public static ServiceLevelAgreement GetEffectiveSla(ITemplateContainer template, Customer customer, Company company, Category category, ServiceLevelAgreementLoadSpan loadSpan, IWorkItem workItem)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            int serviceLevelAgreementId = 0;

            // A saved template with its own agreement wins over every other source.
            if (template != null && !template.IsNew && !template.ServiceLevelAgreement.IsNew)
            {
                serviceLevelAgreementId = template.ServiceLevelAgreement.Identifier;

            }
            else
            {

                bool customerOverride = false;
                bool companyOverride = false;
                // A source counts as an override only when the entity is saved and its agreement
                // is not new.
                bool categoryOverride = (category != null && !category.IsNew && !category.ServiceLevelAgreement.IsNew);

                if (customer != null && !customer.IsNew)
                {
                    // The customer's agreement is marked for loading before it is read.
                    customer.LoadSpan.ServiceLevelAgreement.Load = true;
                    customerOverride = !customer.ServiceLevelAgreement.IsNew;
                }

                if (company != null && !company.IsNew)
                {
                    company.LoadSpan.ServiceLevelAgreement.Load = true;
                    companyOverride = !company.ServiceLevelAgreement.IsNew;
                }


                // When both a customer or company agreement and a category agreement apply, the
                // setting for the template's kind decides. A template that is neither an
                // IncidentTemplate nor a ChangeTemplate, including a null one, leaves the setting
                // false, so the category wins.
                if ((customerOverride || companyOverride) && categoryOverride)
                {
                    bool useIndividualCustomerSetting = false;
                    if (template is IncidentTemplate)
                    {
                        useIndividualCustomerSetting = SysConfig.Incident.Features.CustomerSLASettingsWin;
                    }
                    else if (template is ChangeTemplate)
                    {
                        useIndividualCustomerSetting = SysConfig.Change.CustomerSLASettingsWin;
                    }

                    if (useIndividualCustomerSetting)
                    {
                        // When the setting favours the customer side, the customer's own agreement
                        // wins over the company's.
                        if (customerOverride)
                        {
                            serviceLevelAgreementId = customer.ServiceLevelAgreement.Identifier;
                        }
                        else
                        {
                            serviceLevelAgreementId = company.ServiceLevelAgreement.Identifier;
                        }
                    }
                    else
                    {
                        serviceLevelAgreementId = category.ServiceLevelAgreement.Identifier;
                    }
                }
                else
                {
                    // Without that conflict the order is customer, then category, then company,
                    // then the default.
                    if (customerOverride)
                    {
                        serviceLevelAgreementId = customer.ServiceLevelAgreement.Identifier;
                    }
                    else
                    {
                        if (categoryOverride)
                        {
                            serviceLevelAgreementId = category.ServiceLevelAgreement.Identifier;
                        }
                        else
                        {
                            if (companyOverride)
                            {
                                serviceLevelAgreementId = company.ServiceLevelAgreement.Identifier;
                            }
                            else
                            {
                                // The default is returned straight from SysConfig, without loading
                                // it by loadSpan. Which default applies depends only on whether
                                // the work item is a Change.
                                bool isChange = workItem is Change;

                                if (isChange)
                                {
                                    return SysConfig.Change.DefaultSla;
                                }
                                else
                                {
                                    return SysConfig.Incident.Features.DefaultSla;
                                }


                            }
                        }
                    }
                }
            }

            // An identifier of 0 means no source chose an agreement, and null is returned.
            if (serviceLevelAgreementId > 0)
            {
                return Get(serviceLevelAgreementId, loadSpan);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Calculates the number of Minutes which have elapsed since a given Date/Time and another 
        /// Date/Time based on the <paramref name="serviceLevelAgreement">Service Level Agreement</paramref>
        /// </summary>
        /// <param name="serviceLevelAgreement">The <paramref name="serviceLevelAgreement">Service Level Agreement</paramref>
        /// to use for calculation</param>
        /// <param name="startDateTime">Starting <see cref="System.DateTime">Date and Time</see></param>
        /// <param name="endDateTime">Ending <see cref="System.DateTime">Date and Time</see></param>
        /// <returns></returns>
        public static int GetElapsedMinutesDuringBusinessHours(ServiceLevelAgreement serviceLevelAgreement,
                                                               DateTime startDateTime, DateTime endDateTime)
        {
            // An agreement with no open days never accrues business minutes.
            if (serviceLevelAgreement.DaysOpen == 0)
                return 0;

            int businessDayStartTime = 0;
            int businessDayEndTime = 0;
            int minutesToFit = 0;
            int numberOfRatingDays = 0;
            TimeSpan timeSpan;

            // numberOfRatingDays counts calendar-date boundaries crossed, not 24-hour periods:
            // 23:00 to 01:00 the next day gives 1. An end date earlier than the start date gives a
            // negative count, which matches neither branch below, so 0 is returned.
            if (!endDateTime.Date.Equals(startDateTime.Date))
            {
                timeSpan = endDateTime.Date.Subtract(startDateTime.Date);
                numberOfRatingDays = (int)Math.Round(timeSpan.TotalDays);
            }

            // Both times are put into the same HHMM form as the stored business hours so they can
            // be compared directly.
            int startTime = (startDateTime.Hour * 100) + startDateTime.Minute;
            int endTime = (endDateTime.Hour * 100) + endDateTime.Minute;

            GetStartAndEndTimesForBusinessDay(startDateTime.DayOfWeek, serviceLevelAgreement, out businessDayStartTime, out businessDayEndTime);

            // The start is clamped into the first day's hours, so time before opening or after
            // closing on that day is not counted.
            if (startTime < businessDayStartTime) // move the time up to the start of the day
            {
                startTime = businessDayStartTime;
            }
            else if (startTime > businessDayEndTime) // and the same with the end, but down
            {
                startTime = businessDayEndTime;
            }

            // Same-day span. An end before opening counts nothing, and an end after closing is
            // capped at closing time.
            if ((numberOfRatingDays == 0))
            {
                if (endTime < businessDayStartTime || (GetWeekDay(startDateTime) & serviceLevelAgreement.DaysOpen) <= 0 || serviceLevelAgreement.BlockedDates.IndexOf(startDateTime.Date) != -1)
                {
                    minutesToFit = 0;
                }
                else if (endTime > businessDayEndTime)
                {
                    minutesToFit = Get24HourClockTimeDifference(startTime, businessDayEndTime);
                }
                else
                {
                    minutesToFit = Get24HourClockTimeDifference(startTime, endTime);
                }
            }
            else if (numberOfRatingDays > 0)
            {
                // The first day counts from the clamped start to closing time, and only if that
                // day is open and not blocked.
                if ((GetWeekDay(startDateTime) & serviceLevelAgreement.DaysOpen) > 0 && serviceLevelAgreement.BlockedDates.IndexOf(startDateTime.Date) == -1)
                {
                    minutesToFit = Get24HourClockTimeDifference(startTime, businessDayEndTime);
                }
                
                // Example: Monday 15:00 to Wednesday 10:00, weekdays 0800 to 1700, gives 120
                // (Monday) + 540 (Tuesday) + 120 (Wednesday) = 780 minutes.
                startDateTime = startDateTime.AddDays(1);
                numberOfRatingDays--; // we took care of the entire first day

                // Each full day in between adds its whole business-day length when it is open and
                // not blocked. Its own hours are looked up, because they can differ per weekday.
                while (numberOfRatingDays > 0)
                {
                    if ((GetWeekDay(startDateTime) & serviceLevelAgreement.DaysOpen) > 0 && serviceLevelAgreement.BlockedDates.IndexOf(startDateTime.Date) == -1)
                    {
                        GetStartAndEndTimesForBusinessDay(startDateTime.DayOfWeek, serviceLevelAgreement, out businessDayStartTime, out businessDayEndTime);
                        minutesToFit += Get24HourClockTimeDifference(businessDayStartTime, businessDayEndTime);
                    }

                    startDateTime = startDateTime.AddDays(1);
                    numberOfRatingDays--;
                }

                // startDateTime now sits on the end date, so these are the last day's hours. The
                // last day counts from its opening to the end time, capped at closing.
                GetStartAndEndTimesForBusinessDay(startDateTime.DayOfWeek, serviceLevelAgreement, out businessDayStartTime, out businessDayEndTime);

                if (endTime < businessDayStartTime || (GetWeekDay(startDateTime) & serviceLevelAgreement.DaysOpen) <= 0 || serviceLevelAgreement.BlockedDates.IndexOf(startDateTime.Date) != -1)
                {
                    minutesToFit = minutesToFit;
                }
                else if (endTime > businessDayEndTime)
                {
                    minutesToFit += Get24HourClockTimeDifference(businessDayStartTime, businessDayEndTime);
                }
                else
                {
                    minutesToFit += Get24HourClockTimeDifference(businessDayStartTime, endTime);
                }
            }

            return minutesToFit;
        }

        /// <summary>
        /// Calculates whether the given DateTime falls within the Business hours as
        /// specified by the given <paramref name="businessHoursEntity">Business hours</paramref>
        /// </summary>
        /// <param name="dateTime">Date to test</param>
        /// <param name="businessHoursEntity">The <paramref name="businessHoursEntity">Business hours</paramref>
        /// to use for calculation</param>
        /// <returns></returns>
        public static bool IsDateInsideBusinessHours(DateTime dateTime, IBusinessHoursEntity businessHoursEntity)
        {
            int businessDayStartTime = 0;
            int businessDayEndTime = 0;
            int dateTimeTotal = 0;            

            // A blocked date, or a day missing from DaysOpen, is outside whatever the time.
            if ((GetWeekDay(dateTime) & businessHoursEntity.DaysOpen) > 0 &&
                businessHoursEntity.BlockedDates.IndexOf(dateTime.Date) == -1)
            {
                dateTimeTotal = (dateTime.Hour * 100) + dateTime.Minute;
                GetStartAndEndTimesForBusinessDay(dateTime.DayOfWeek, businessHoursEntity, out businessDayStartTime,
                                                  out businessDayEndTime);

                // Both bounds are exclusive and seconds are ignored. With hours 0800 to 1700,
                // 08:00 and 17:00 are outside, while 08:01 and 16:59 are inside.
                if (dateTimeTotal > businessDayStartTime && dateTimeTotal < businessDayEndTime)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the start and end time of the given day with the given SLA.
        /// </summary>
        /// <param name="day"><see cref="System.DayOfWeek"/></param>
        /// <param name="businessHoursStartTime">The start time for the <param name="day">day</param>r</param>
        /// <param name="businessHoursEndTime">The end time for the <param name="day">day</param>r</param>
        /// <param name="businessHoursEntity">The <paramref name="businessHoursEntity">Business hours</paramref>
        /// to use for calculation</param>
        private static void GetStartAndEndTimesForBusinessDay(DayOfWeek day, IBusinessHoursEntity businessHoursEntity,
                                                               out int businessHoursStartTime, out int businessHoursEndTime)
        {
            // Reads the stored HHMM opening and closing times for the given weekday.
            switch (day)
            {
                case DayOfWeek.Sunday:
                    {
                        businessHoursStartTime = businessHoursEntity.SundayStartTime;
                        businessHoursEndTime = businessHoursEntity.SundayEndTime;
                        break;
                    }
                case DayOfWeek.Monday:
                    {
                        businessHoursStartTime = businessHoursEntity.MondayStartTime;
                        businessHoursEndTime = businessHoursEntity.MondayEndTime;
                        break;
                    }
                case DayOfWeek.Tuesday:
                    {
                        businessHoursStartTime = businessHoursEntity.TuesdayStartTime;
                        businessHoursEndTime = businessHoursEntity.TuesdayEndTime;
                        break;
                    }
                case DayOfWeek.Wednesday:
                    {
                        businessHoursStartTime = businessHoursEntity.WednesdayStartTime;
                        businessHoursEndTime = businessHoursEntity.WednesdayEndTime;
                        break;
                    }
                case DayOfWeek.Thursday:
                    {
                        businessHoursStartTime = businessHoursEntity.ThursdayStartTime;
                        businessHoursEndTime = businessHoursEntity.ThursdayEndTime;
                        break;
                    }
                case DayOfWeek.Friday:
                    {
                        businessHoursStartTime = businessHoursEntity.FridayStartTime;
                        businessHoursEndTime = businessHoursEntity.FridayEndTime;
                        break;
                    }
                case DayOfWeek.Saturday:
                    {
                        businessHoursStartTime = businessHoursEntity.SaturdayStartTime;
                        businessHoursEndTime = businessHoursEntity.SaturdayEndTime;
                        break;
                    }
                default:
                    {
                        businessHoursStartTime = 0;
                        businessHoursEndTime = 0;
                        break;
                    }
            }
            // Both times zero means the day has no hours set, and it is treated as open all day,
            // 0000 to 2359 (1439 minutes). A start later than the end collapses the day to zero
            // length, so callers get an empty span instead of a negative one.
            if ((businessHoursStartTime == 0) && (businessHoursEndTime == 0))
            {
                businessHoursEndTime = 2359;
            }
            else if (businessHoursStartTime > businessHoursEndTime)
            {
                businessHoursEndTime = businessHoursStartTime;
            }
        }

        /// <summary>
        /// Determines the difference between <paramref name="startTime">Start Time</paramref>
        /// and <paramref name="endTime">End Time</paramref>. 
        /// </summary>
        /// <param name="startTime">Start </param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        private static int Get24HourClockTimeDifference(int startTime, int endTime)
        {
            // Times are kept as HHMM integers (hour * 100 + minute), so each is split and turned
            // into minutes since midnight before subtracting. Example: start 845 and end 1730 give
            // (17*60+30) - (8*60+45) = 1050 - 525 = 525 minutes. The result is negative when
            // endTime is earlier than startTime.
            int startHour = startTime / 100;
            int startMinute = startTime % 100;
            int startTimeTotalMinute = (startHour * 60) + startMinute;

            int endHour = endTime / 100;
            int endMinute = endTime % 100;
            int endTimeTotalMinute = (endHour * 60) + endMinute;

            return endTimeTotalMinute - startTimeTotalMinute;
        }

        /// <summary>
        /// Returns a <see cref="WeekDays">Weekday</see> which corresponds to the 
        /// given <see cref="DateTime">Date and Time</see>.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private static WeekDays GetWeekDay(DateTime dateTime)
        {
            // Maps DayOfWeek to the WeekDays flags so a day can be tested against DaysOpen with a
            // bitwise AND.
            switch (dateTime.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    {
                        return WeekDays.Sunday;
                    }
                case DayOfWeek.Monday:
                    {
                        return WeekDays.Monday;
                    }
                case DayOfWeek.Tuesday:
                    {
                        return WeekDays.Tuesday;
                    }
                case DayOfWeek.Wednesday:
                    {
                        return WeekDays.Wednesday;
                    }
                case DayOfWeek.Thursday:
                    {
                        return WeekDays.Thursday;
                    }
                case DayOfWeek.Friday:
                    {
                        return WeekDays.Friday;
                    }
                case DayOfWeek.Saturday:
                    {
                        return WeekDays.Saturday;
                    }
                default:
                    {
                        //should never get here
                        return WeekDays.Sunday;
                    }
            }
        }

        /// <summary>
        /// Calculates the number of Minutes which have elapsed between the SLA interval labeled warning threshold
        /// and the SLA interval labeled T3 escalation Threshold or the end of day.
        /// </summary>
        /// <param name="currentTime">time at which the calculation begins</param>
        /// <param name="serviceLevelAgreement">The <paramref name="serviceLevelAgreement">Service Level Agreement</paramref>
        /// to use for calculation</param>
        /// <param name="timeRemaining">number of minutes till the SLA interval warning threshold</param>
        public static int GetMinutesToEscalation(DateTime currentTime, 
                                                   ServiceLevelAgreement serviceLevelAgreement, 
                                                   int timeRemaining)
        {     
            int businessHoursStartTime;
            int businessHoursEndTime;
            int currentTimeCalculation;
            int endOfDayTimeRemaining = 0;
            int beforeStartOfDay = 0;
            int afterEndOfDay = 0;
            
            // Only the date and day of week of nextBusinessDay are used below; the time of day it
            // carries over from currentTime plays no part.
            DateTime nextBusinessDay = currentTime.AddDays(GetDaysTillNextBusinessDay(currentTime, serviceLevelAgreement, 1));
            GetStartAndEndTimesForBusinessDay(currentTime.DayOfWeek, serviceLevelAgreement, out businessHoursStartTime, out businessHoursEndTime);
            currentTimeCalculation = currentTime.Hour * 100 + currentTime.Minute;

            // endOfDayTimeRemaining is the part of timeRemaining that does not fit between now and
            // today's closing time. When it is 0, the escalation falls today.
            endOfDayTimeRemaining = GetRemainingThresholdMinutesAfterEndOfBusinessDay(timeRemaining, currentTimeCalculation,
                                                   businessHoursEndTime);

            // Before opening, the wait until opening is added. After closing, the minutes already
            // past closing are subtracted, because GetMinutesTillNextBusinessDay counts from
            // closing time, not from now.
            if (currentTimeCalculation < businessHoursStartTime)
            {
                beforeStartOfDay = Get24HourClockTimeDifference(currentTimeCalculation, businessHoursStartTime);
            }
            else if (currentTimeCalculation > businessHoursEndTime)
            {
                afterEndOfDay = Get24HourClockTimeDifference(businessHoursEndTime, currentTimeCalculation);
            }

            int timeRemainingUntilStartOfNextBusinessDay = timeRemaining - endOfDayTimeRemaining;

            // Example: Monday 15:00, weekdays 0800 to 1700, timeRemaining 180. 120 minutes fit
            // today and 60 spill over. The result is 900 (17:00 to 08:00) + 60 + 120 = 1080
            // minutes, which lands on Tuesday 09:00.
            if (endOfDayTimeRemaining > 0)
            {            
                return
                    beforeStartOfDay - afterEndOfDay + 
                    GetMinutesTillNextBusinessDay(currentTime, serviceLevelAgreement) +
                    GetMinutesToEscalationForBusinessDay(nextBusinessDay, serviceLevelAgreement,
                                                           endOfDayTimeRemaining, timeRemainingUntilStartOfNextBusinessDay);
            }
            else
            {
                return timeRemainingUntilStartOfNextBusinessDay + beforeStartOfDay - afterEndOfDay; 
            }
        }

        /// <summary>
        /// Calculates the number of minutes until an SLA event occurs. This method is recursive.
        /// </summary>
        /// <param name="currentDate">The date of the business day in question.</param>
        /// <param name="serviceLevelAgreement">The business hours instance.</param>
        /// <param name="timeRemaining">The remaining time at this stage of the reculcurion.</param>
        /// <param name="minutesToEscalation">The number of minutes which remain in this interval.</param>
        /// <returns>The number of minutes which remain in this interval.</returns>
        private static int GetMinutesToEscalationForBusinessDay(DateTime currentDate, ServiceLevelAgreement serviceLevelAgreement,
                                                                  int timeRemaining, int minutesToEscalation)
        {
            int remainingMinutesAfterEndOfDay = 0;
            int businessHoursStartTime;
            int businessHoursEndTime;           
            // Each call places as much of timeRemaining as fits in currentDate's business hours.
            // The rest is carried to the next business day, and the recursion ends on the day
            // where it all fits. minutesToEscalation collects the minutes used on earlier days
            // plus the closed gaps between them.
            GetStartAndEndTimesForBusinessDay(currentDate.DayOfWeek, serviceLevelAgreement, out businessHoursStartTime, out businessHoursEndTime);
            remainingMinutesAfterEndOfDay = GetRemainingThresholdMinutesAfterEndOfBusinessDay(timeRemaining,
                                                   businessHoursStartTime, businessHoursEndTime);
            if (remainingMinutesAfterEndOfDay == 0)
            {
                // no remaining time allowed for this day and no remaining time to be allocated to next day
                // SLA point occured during this business day
                return timeRemaining + minutesToEscalation;
            }

            DateTime nextBusinessDay = currentDate.AddDays(
                GetDaysTillNextBusinessDay(currentDate, serviceLevelAgreement, 1));
            // Before moving on, add the closed gap after today and the full business hours used
            // today (timeRemaining minus what spills over).
            minutesToEscalation += GetMinutesTillNextBusinessDay(currentDate, serviceLevelAgreement); 
            minutesToEscalation +=timeRemaining - remainingMinutesAfterEndOfDay;
            return GetMinutesToEscalationForBusinessDay(nextBusinessDay, serviceLevelAgreement,
                                                           remainingMinutesAfterEndOfDay, minutesToEscalation);
        }

        /// <summary>
        /// Determines whether there will remain time to reach the next SLA interval past the end of the business day.
        /// </summary>
        /// <param name="MinutesToFit">The number minutes which should remain after the end of this day.</param>
        /// <param name="startTime">The time of day at which the calculation starts.</param>
        /// <param name="endTime">The time of day at which the calculation ends.</param>
        /// <returns></returns>
        private static int GetRemainingThresholdMinutesAfterEndOfBusinessDay(int MinutesToFit, int startTime, int endTime)
        {
            // Returns how many of MinutesToFit do not fit between startTime and endTime. Example:
            // 120 minutes with 1600 to 1700 leaves 60 available and 60 over. With 1500 to 1700
            // everything fits and 0 is returned. A window of zero or negative length leaves all of
            // MinutesToFit over.
            int totalAvailableMinutes = Get24HourClockTimeDifference(startTime, endTime);
            if (totalAvailableMinutes >= MinutesToFit)
            {
                return 0;
            }
            else if (totalAvailableMinutes <= 0)
            {
                return MinutesToFit;
            }
            else
            {
                return MinutesToFit - totalAvailableMinutes;
            }
        }

        /// <summary>
        /// Determines the number of minutes between the end of the day and the next business day.
        /// </summary>
        /// <param name="currentDate">The current time on the current business day.</param>
        /// <param name="serviceLevelAgreement">The business hours instance.</param>
        /// <returns>The number of minutes between the end of the day and the next business day.</returns>
        private static int GetMinutesTillNextBusinessDay(DateTime currentDate,  ServiceLevelAgreement serviceLevelAgreement)
        {
            int daysToNextBusinessDay;
            int currentDateBusinessHoursStartTime;
            int currentDateBusinessHoursEndTime;
            int nextDateBusinessHoursStartTime;
            int nextDateBusinessHoursEndTime;
            DayOfWeek currentDayOfWeek = currentDate.DayOfWeek;
            daysToNextBusinessDay = GetDaysTillNextBusinessDay(currentDate, serviceLevelAgreement, 1);
            DateTime nextBusinessDay = currentDate.AddDays(daysToNextBusinessDay);
            DayOfWeek nextBusinessDayOfTheWeek = nextBusinessDay.DayOfWeek;
            GetStartAndEndTimesForBusinessDay(currentDayOfWeek, serviceLevelAgreement, out currentDateBusinessHoursStartTime, out currentDateBusinessHoursEndTime);
            GetStartAndEndTimesForBusinessDay(nextBusinessDayOfTheWeek, serviceLevelAgreement, out nextDateBusinessHoursStartTime, out nextDateBusinessHoursEndTime);
            {
                // convertedTime is today's closing time minus the next business day's opening
                // time, in minutes. Subtracting it from the whole days in between leaves the
                // closed gap. Example: Monday closes at 1700 and Tuesday opens at 0800, one day
                // apart: 1440 - (1020 - 480) = 900 minutes, which is 17:00 to 08:00.
                int convertedTime = Get24HourClockTimeDifference(nextDateBusinessHoursStartTime, currentDateBusinessHoursEndTime);
                return (daysToNextBusinessDay * 24 * 60 - convertedTime);
            }
        }

        /// <summary>
        /// Determines the number of days until the next business day.
        /// </summary>
        /// <param name="currentDate">The current time on the current business day.</param>
        /// <param name="daysPassed">The number of days which were traversed.  This is used during recursion.
        /// Simply pass 1 when using this method, do not increment this parameter manually.</param>
        /// <returns>The number of days until the next business day.</returns>
        private static int GetDaysTillNextBusinessDay(DateTime currentDate, ServiceLevelAgreement serviceLevelAgreement, int daysPassed)
        {
            // The search starts from the day after currentDate, so the result is at least 1 even
            // when currentDate itself is open. The recursion stops only on a day whose flag is in
            // DaysOpen and whose date is not in BlockedDates, so DaysOpen must hold at least one
            // day or it does not end.
            currentDate = currentDate.AddDays(1);
            WeekDays weekDay = GetWeekDay(currentDate);
            if ((weekDay & serviceLevelAgreement.DaysOpen) > 0 && serviceLevelAgreement.BlockedDates.IndexOf(currentDate.Date) == -1)
            {
                return daysPassed;
            }
            else
            {
                return GetDaysTillNextBusinessDay(currentDate, serviceLevelAgreement, daysPassed + 1);
            }
        }

        /// <summary>
        /// Used when a user assigns a starting SLA point to an incident. This method adjust the starting
        /// SLA point to the next possible business day if the business day being examined falls on a day we are
        /// not open or a day which the user has told us is a blocked day.
        /// </summary>
        /// <param name="serviceLevelAgreement"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime AdjustBlockedOrDisabledDate(ServiceLevelAgreement serviceLevelAgreement, DateTime date)
        {
            // A date that is open and not blocked comes back unchanged, even when it falls outside
            // that day's hours.
            if (serviceLevelAgreement.BlockedDates.IndexOf(date.Date) != -1 || (GetWeekDay(date) & serviceLevelAgreement.DaysOpen) <= 0)
            {
                // .Date drops the original time of day, so the result starts at midnight of the
                // next open, unblocked day.
                date = date.AddDays(GetDaysTillNextBusinessDay(date, serviceLevelAgreement, 1)).Date;
                int businessHoursStartTime, businessHoursEndTime;

                GetStartAndEndTimesForBusinessDay(date.DayOfWeek, serviceLevelAgreement, out businessHoursStartTime, out businessHoursEndTime);
                // HHMM is converted to minutes before adding. Example: 830 becomes 8*60 + 30 =
                // 510, so the result is 08:30.
                businessHoursStartTime = businessHoursStartTime / 100 * 60 + businessHoursStartTime % 100;
                date = date.AddMinutes(businessHoursStartTime);
            }

            return date;
        }

        #endregion
    }
}
