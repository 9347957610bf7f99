using System;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Facade.AgentServices.MiscellaneousTasks
{
    /// <summary>
    /// This class is used to do miscellaneous system clean up, which 
    /// doesnt fit into the other services.
    /// </summary>
    public class CleanUpService
    {

        /// <summary>
        /// Entry point
        /// </summary>
        public static void Execute()
        {
            // Each step has its own try, so one failure does not stop the others. Errors are
            // collected and thrown together at the end.
            StringBuilder errors = new StringBuilder();

            // Step #1: Worker related clean up
            // ================================
            // a. Purge Support representative custom views
            // b. Remove Support Representative Sessions that exceed day limit set in the web.config file.
            // c. Remove expired entries in cSupportSystem's Database Session Table.
            try
            {
                using (AgentServicesProxyService proxy = new AgentServicesProxyService())
                {
                    proxy.CleanUpSystemData();
                }
            }
            catch (Exception ex)
            {
                errors.Append(ex.ToString());
                errors.Append(Environment.NewLine);
            }


            // Step #2:
            // Remove Inventory Scan Log older than mentioned days in Agent Configuration
            try
            {
                using (Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService proxy = new Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService())
                {
                    proxy.PurgeInventoryScanLog(SysConfig.Asset.InventoryScanLogDaysToAutoPurge);
                }

            }
            catch (Exception ex)
            {
                errors.Append(ex.ToString());
                errors.Append(Environment.NewLine);
            }

            try
            {
                // Purges entries older than the configured days. With 30 days, anything dated
                // before now minus 30 days goes.
                DateTime dateOfExpunge = DateTime.Now.AddDays(-SysConfig.Global.DatabaseEventLogDaysToAutoPurge);
                EventLogEntryService.AutoPurge(dateOfExpunge);
            }
            catch (Exception ex)
            {
                errors.Append(ex.ToString());
                errors.Append(Environment.NewLine);
                
            }


            // Step #3:
            // Remove dangling Statuses and Groups marked for deletion
            // Reason for this is because for performance, we will pass these off via service agents instead of in the UI.
            try
            {
                IncidentStatusLoadSpan loadSpan = new IncidentStatusLoadSpan(false);                
                loadSpan.PendingDeletion.Load = true;
                // All statuses are loaded to find those flagged PendingDeletion. A failed delete
                // stops the remaining status deletes but not the later steps.
                IncidentStatusCollection allStatuses = IncidentStatusCollectionService.Get(loadSpan, true, false);
                
                foreach (IncidentStatus status in allStatuses)
                {
                    if (status.PendingDeletion)
                    {
                        IncidentStatusService.Delete(status);
                    }
                }                
            }
            catch (Exception ex)
            {
                errors.Append(ex.ToString());
                errors.Append(Environment.NewLine);
                
            }


            // removing groups

            try
            {
                GroupLoadSpan loadSpan = new GroupLoadSpan(false);
                loadSpan.PendingDeletion.Load = true;
                loadSpan.GroupType.Load = true;

                GroupCollection allGroups = GroupCollectionService.Get(loadSpan, true);

                foreach (Group group in allGroups)
                {
                    if (group.PendingDeletion)
                    {
                        try
                        {
                            GroupService.Delete(group);
                        }
                        catch (FenvoliaException ex)
                        {
                            // A locked group is skipped and left for a later run. Any other error
                            // aborts the remaining group deletes.
                            if (ex.ExceptionCode != ExceptionCodes.GroupIsLocked)
                            {
                                throw;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errors.Append(ex.ToString());
                errors.Append(Environment.NewLine);

            }


            // Step #4 
            // Delete Unused Service Catalog Hierarchies
            try
            {
                BuiltServiceCatalogEntryCollectionService.DeleteExtinctHierarchies();
            }
            catch (Exception ex)
            {
                errors.Append(ex.ToString());
                errors.Append(Environment.NewLine);

            }

            // Throws only if some step failed: a heading line, then each exception's full text.
            if (errors.Length > 0)
            {
                errors.Insert(0, Environment.NewLine);
                errors.Insert(0, "The Following errors occurred during database maintenance:");
                throw new FenvoliaException(errors.ToString());                
            }            
        }


    }
}
