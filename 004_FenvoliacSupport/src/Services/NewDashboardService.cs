using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Manages the retrieval and persistence of <see cref="NewDashboard" /> instances.
    /// </summary>
    public class NewDashboardService : ServiceBase
    {
        #region Constructors

        private NewDashboardService()
        {

        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets an instance of <see cref="NewDashboard" />.
        /// </summary>
        /// <param name="identifier">The identifier of the newDashboard to load.</param>
        /// <param name="loadSpan">The <see cref="NewDashboardLoadSpan" /> that defines the properties to load.</param>
        /// <returns>An instance of <see cref="NewDashboard" />.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="identifier" /> is less than zero.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="loadSpan" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="loadSpan" /> contains dirty properties.
        /// </exception>
        public static NewDashboard Get(int identifier, NewDashboardLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            NewDashboard newObj;

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                newObj = provider.Get(identifier, loadSpan);
            }

            // Each collection is loaded by its own service call once the provider is disposed.
            // Dirty states need no check because ValidateLoadSpan has rejected dirty spans.
            if (newObj.LoadSpan.GroupsWithAccess
                .Load == true)
            {
                newObj.SetLoadingStatus(true);
                newObj.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(newObj, newObj.LoadSpan.GroupsWithAccess);
                newObj.SetLoadingStatus(false);
            }

            if (newObj.LoadSpan.SupportRepresentativesWithAccess
                .Load == true)
            {
                newObj.SetLoadingStatus(true);
                newObj.SupportRepresentativesWithAccess = SupportRepresentativeCollectionService.GetSupportRepresentativesWithAccessForMember(newObj, newObj.LoadSpan.SupportRepresentativesWithAccess);
                newObj.SetLoadingStatus(false);
            }
            
            if (newObj.LoadSpan.PortalComponents
                .Load == true)
            {
                newObj.SetLoadingStatus(true);
                // Components are requested with a NewDashboard that carries only the Identifier,
                // not the loaded instance.
                newObj.PortalComponents = PortalComponentCollectionService.GetComponentsForDashBoard(new NewDashboard(newObj.Identifier), newObj.LoadSpan.PortalComponents);
                newObj.SetLoadingStatus(false);
            }

            return newObj;
        }

        /// <summary>
        /// Fills the unloaded properties of the supplied <paramref name="newDashboard" /> based
        /// on the properties specified by its associated <see cref="NewDashboardLoadSpan" />.
        /// </summary>
        /// <param name="newDashboard">The newDashboard to fill.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="newDashboard " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="newDashboard "/>.LoadSpan is dirty.
        /// </exception>
        internal static void Fill(NewDashboard newDashboard)
        {
            ValidateEntity(newDashboard, "newDashboard");

            if (newDashboard.LoadSpan.LoadProperties)
            {
                using (NewDashboardProvider provider = new NewDashboardProvider())
                {
                    provider.Fill(newDashboard);
                }

                // Dirty collections are skipped so that unsaved access or component changes are
                // not replaced by stored data.
                if (newDashboard.LoadSpan.GroupsWithAccess.Load == true &&
                    newDashboard.LoadSpan.GroupsWithAccess.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    newDashboard.SetLoadingStatus(true);
                    newDashboard.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(newDashboard, newDashboard.LoadSpan.GroupsWithAccess);
                    newDashboard.SetLoadingStatus(false);
                }

                if (newDashboard.LoadSpan.SupportRepresentativesWithAccess.Load == true &&
                    newDashboard.LoadSpan.SupportRepresentativesWithAccess.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    newDashboard.SetLoadingStatus(true);
                    newDashboard.SupportRepresentativesWithAccess = SupportRepresentativeCollectionService.GetSupportRepresentativesWithAccessForMember(newDashboard, newDashboard.LoadSpan.SupportRepresentativesWithAccess);
                    newDashboard.SetLoadingStatus(false);
                }
                
                if (newDashboard.LoadSpan.PortalComponents
                    .Load == true
                    && newDashboard.LoadSpan.PortalComponents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    newDashboard.SetLoadingStatus(true);
                    newDashboard.PortalComponents = PortalComponentCollectionService.GetComponentsForDashBoard(new NewDashboard(newDashboard.Identifier), newDashboard.LoadSpan.PortalComponents);
                    newDashboard.SetLoadingStatus(false);                    
                }
            }
        }

        /// <summary>
        /// Saves the supplied <paramref name="newDashboard" /> to the underlying data store.
        /// </summary>
        /// <param name="newDashboard">The newDashboard to save.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="newDashboard " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="newDashboard "/>.LoadSpan is dirty.
        /// </exception>
        public static void Save(NewDashboard newDashboard)
        {
            ValidateEntity(newDashboard, "newDashboard", false);

            if (!newDashboard.LoadSpan.IsDirty)
            {
                return;
            }

            // saveDashboard starts as IsNew and becomes true when Name, group access, rep access
            // or TeamDashboard is dirty. It only decides whether the duplicate-name check runs.
            // Insert or Update happens either way. A change to layout, components or IsDefault
            // alone skips the check.
            bool saveDashboard = newDashboard.IsNew;
            NewDashboard duplicatedSharedDashboard = null;
            if (newDashboard.IsNew && newDashboard.LoadSpan.Name.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "newDashboard.Name");
            }
            if (newDashboard.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                if (newDashboard.Name == null)
                {
                    throw new ArgumentNullException("newDashboard.Name", "The parameter cannot be null.");
                }
                if (newDashboard.Name == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("newDashboard.Name", newDashboard.Name, "The value is not valid.");
                }
            }

            if (newDashboard.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                saveDashboard = true;
            }

            if (newDashboard.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
            {
                saveDashboard = true;
            }

            if (newDashboard.LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.Dirty)
            {
                saveDashboard = true;
            }
            
            if (newDashboard.LoadSpan.TeamDashboard.State == LoadSpanState.Dirty)
            {
                saveDashboard = true;
            }

            // A new dashboard needs Author as well as Name. This check runs after the Name checks,
            // so a missing Name is reported first.
            if (newDashboard.IsNew && newDashboard.LoadSpan.Author.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "Author");
            }

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                if (saveDashboard)
                {
                    // A dashboard is shared when it has any group access, any rep access or
                    // TeamDashboard set; otherwise it is private. The two checks are exclusive, so
                    // at most one duplicate query runs.
                    if (newDashboard.GroupsWithAccess.Count > 0
                         || newDashboard.SupportRepresentativesWithAccess.Count > 0
                         || newDashboard.TeamDashboard)
                    {
                        //we dont need duplicate checks for admin dashboards since they do not contain reps or group access - when a rep
                        //gets privledges to the admin there may be a naming conclic but i do not belive this is worth checking
                        newDashboard.LoadSpan.Name.Load = true;
                        var loadSpan = new NewDashboardLoadSpan(false);
                        duplicatedSharedDashboard = provider.GetDuplicateSharedDashboard(newDashboard, loadSpan);
                    }
                }
                
                if (saveDashboard && newDashboard.GroupsWithAccess.Count == 0
                    && newDashboard.SupportRepresentativesWithAccess.Count == 0 && !newDashboard.TeamDashboard )
                {
                    //we only need to check for duplicate name and author when it is a private dashboard
                    newDashboard.LoadSpan.Name.Load = true;
                    var loadSpan = new NewDashboardLoadSpan(false);
                    duplicatedSharedDashboard = provider.GetDuplicatePrivateDashboard(newDashboard, loadSpan);
                }

                // A duplicate found by either query throws DuplicateEntryException, carrying the
                // Name, before anything is written.
                if (duplicatedSharedDashboard != null)
                {
                    throw new DuplicateEntryException("Duplicate entry found.")
                    {
                        Parameters = { { "Name", newDashboard.Name.ToString() } }
                    };
                }

                if (newDashboard.IsNew)
                {
                    provider.Insert(newDashboard);
                }
                else
                {
                    // For an existing dashboard whose layout was cleared to null or empty, the
                    // stored component count is read again through Get, which does not include
                    // unsaved components. With more than one stored component the method returns
                    // here. Update, the access lists, components and default are then not written,
                    // and the dirty statuses stay. For example, 3 stored components means nothing
                    // is saved, while 0 or 1 lets the update proceed.
                    if (newDashboard.LoadSpan.DashboardLayout.State == LoadSpanState.Dirty
                         && string.IsNullOrEmpty(newDashboard.DashboardLayout))
                    {
                        var loadSpan = new NewDashboardLoadSpan();
                        loadSpan.PortalComponents.Load = true;
                        NewDashboard fullDashboard = Get(newDashboard.Identifier, loadSpan);
                        if (fullDashboard.PortalComponents.Count > 1)
                        {
                            return;
                        }
                    }

                    provider.Update(newDashboard);
                }
            }
            // Access lists and components are saved after the dashboard row, in separate calls
            // with no transaction. A failure here leaves the row already written.
            if (newDashboard.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
            {
                GroupService.SaveGroupsWithAccessForMember(newDashboard);
            }

            if (newDashboard.LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.Dirty)
            {
                SupportRepresentativeService.SaveSupportRepresentativesWithAccessForMember(newDashboard);
            }
            
            if (newDashboard.LoadSpan.PortalComponents.State == LoadSpanState.Dirty)
            {
                SavePortalComponents(newDashboard);
            }

            // The default is updated when IsDefault was set to true, or when the global default
            // IsNew, in which case any saved dashboard becomes the default. SysConfig.Refresh
            // follows so that SysConfig.Global is read again after the change.
            if ((newDashboard.LoadSpan.IsDefault.State == LoadSpanState.Dirty && newDashboard.IsDefault)
                 || (SysConfig.Global.DefaultDashboard.IsNew))
            {
                UpdateDefaultDashboard(newDashboard);
                SysConfig.Refresh();
            }

            // This runs only when every step above succeeded, so any failure keeps the span dirty.
            UpdateDirtyLoadSpanStatuses(newDashboard.LoadSpan);
        }

        /// <summary>
        /// Brings the stored component links in line with newDashboard.PortalComponents, using the
        /// collection's Contains for matching. For example, stored {A, B} and new {B, C} remove A,
        /// add C and leave B untouched.
        /// </summary>
        private static void SavePortalComponents(NewDashboard newDashboard)
        {
            // Stored components are read with an empty span (false), because only membership is
            // compared.
            PortalComponentCollection oldPortalComponents = PortalComponentCollectionService.GetComponentsForDashBoard(newDashboard, new PortalComponentLoadSpan(false));
            // Removals are collected first, so oldPortalComponents is not changed while it is
            // being enumerated.
            PortalComponentCollection portalComponentsToRemove = new PortalComponentCollection();
            foreach (PortalComponent portalComponent in oldPortalComponents)
            {
                if (!newDashboard.PortalComponents.Contains(portalComponent))
                {
                    portalComponentsToRemove.Add(portalComponent);
                }
            }
            foreach (PortalComponent portalComponent in portalComponentsToRemove)
            {
                RemoveAssociatedPortalComponent(newDashboard, portalComponent);
                // Removed items leave oldPortalComponents, so the next loop adds only components
                // that are not already linked.
                oldPortalComponents.Remove(portalComponent);
            }

            foreach (PortalComponent portalComponent in newDashboard.PortalComponents)
            {
                if (!oldPortalComponents.Contains(portalComponent))
                {
                    SaveAssociatedPortalComponent(newDashboard, portalComponent);
                }
            }
        }

        /// <summary>
        /// Deletes the record for the supplied <paramref name="newDashboard" /> from the underlying data store.
        /// </summary>
        /// <param name="newDashboard">The newDashboard to delete.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="newDashboard" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="newDashboard" /> is marked as new.
        /// </exception>
        public static void Delete(NewDashboard newDashboard)
        {
            ValidateEntity(newDashboard, "newDashboard");

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                provider.Delete(newDashboard);
            }
        }

        /// <summary>
        /// Saves the associated portal component.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="portalComponent">The portal component.</param>
        public static void SaveAssociatedPortalComponent(NewDashboard dashboard, PortalComponent portalComponent)
        {
            ValidateEntity(dashboard, "dashboard");
            ValidateEntity(portalComponent, "portalComponent");

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                provider.SaveAssociatedPortalComponent(dashboard, portalComponent);
            }
        }

        public static void RemoveAssociatedPortalComponent(NewDashboard dashboard, PortalComponent portalComponent)
        {
            ValidateEntity(dashboard, "dashboard");
            ValidateEntity(portalComponent, "portalComponent");

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                provider.RemoveAssociatedPortalComponent(dashboard, portalComponent);
            }
        }
        /// <summary>
        /// Update Default Dashboard.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        public static void UpdateDefaultDashboard(NewDashboard dashboard)
        {
            ValidateEntity(dashboard, "dashboard");

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                provider.UpdateDefaultDashboard(dashboard);
            }
        }

        /// <summary>
        /// Get Default Dashboard
        /// </summary>
        /// <returns></returns>
        public static NewDashboard GetDefaultDashboard()
        {
            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                // No validation is done; whatever the provider returns is passed straight to the
                // caller.
                return provider.GetDefaultDashboard();
            }
        }

        /// <summary>
        /// Update Dashboard Position
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="previousPosition">The previous position.</param>
        /// <param name="newPosition">The new position(this is an integer value).</param>
        /// <param name="rep">Support Representative.</param>
        public static void UpdateDashboardPosition(NewDashboard dashboard, int previousPosition, int newPosition, SupportRepresentative rep)
        {
            // Plain position changes pass dashboardIsBeingRemoved as false.
            UpdateDashboardPosition(dashboard, previousPosition, newPosition, rep, false);
        }

        /// <summary>
        /// Update Dashboard Position
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="previousPosition">The previous position.</param>
        /// <param name="newPosition">The new position(this is an integer value).</param>
        /// <param name="rep">Support Representative.</param>
        /// <param name="dashboardIsBeingRemoved">set this variable to 'true' if you a dashboard is getting deleted</param>
        public static void UpdateDashboardPosition(NewDashboard dashboard, int previousPosition, int newPosition, SupportRepresentative rep, bool dashboardIsBeingRemoved)
        {
            ValidateEntity(dashboard, "dashboard");

            using (NewDashboardProvider provider = new NewDashboardProvider())
            {
                provider.UpdateDashboardPosition(dashboard, previousPosition, newPosition, rep, dashboardIsBeingRemoved);
            }
        }
        #endregion Public Methods
    }
}
