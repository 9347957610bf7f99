/*
 * Loads support representatives with the related data their load span asks for, validates and
 * saves them inside a transaction, and brings several stored association lists into line with the
 * lists held on an entity. Both Get overloads fetch the rep through a
 * SupportRepresentativeProvider, fill nested references (notify reps, location, default group,
 * avatar) through the matching services, then fetch the requested collections; Fill does the same
 * for an entity that already has an identity. Save checks every dirty field, rejects a duplicate
 * login, inserts or updates, saves groups and roles and commits, then syncs dashboards and finally
 * calls UpdateDirtyLoadSpanStatuses. The association savers all diff the stored list against the
 * current one, removing stored entries that are gone and adding current entries not yet stored.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Business Service for the SupportRepresentative entity.
    /// </summary>
    public class SupportRepresentativeService : ServiceBase
    {
        /// <summary>
        /// Every member of the class is static, so the private constructor leaves no way to create
        /// an instance.
        /// </summary>
        private SupportRepresentativeService()
        {
        }

        /// <summary>
        /// Gets the specified identifier.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static SupportRepresentative Get(int identifier, SupportRepresentativeLoadSpan loadSpan)
        {
            // Both checks run before any provider is created, so invalid arguments fail before any
            // data access starts.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            SupportRepresentative supportRepresentative;

            // The provider is disposed when this block ends, so only the rep itself and its roles
            // come from it; the nested fills and collection loads below each go through their own
            // service.
            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                // The loaded entity carries its own LoadSpan, and every later step reads that span
                // rather than the loadSpan argument.
                supportRepresentative = provider.Get(identifier, loadSpan);

                // Roles are read through the same provider while it is still open, and only when
                // the Roles sub-span asks for them.
                if (supportRepresentative.LoadSpan.Roles.Load)
                {
                    provider.GetRoles(supportRepresentative);
                }
            }

            // Since FirstRepToNotify is a support rep, it can be populated
            if (supportRepresentative.LoadSpan.FirstRepToNotify.State == LoadSpanState.Loaded
                && !supportRepresentative.FirstRepToNotify.IsNew
                && supportRepresentative.LoadSpan.FirstRepToNotify.LoadProperties)
            {
                // A nested rep is filled only when three things hold: the reference was loaded, it
                // points at a stored rep (not IsNew), and its sub-span asks for properties. Fill
                // is this class's own method and does nothing unless the nested rep's own
                // LoadProperties is set, so a notify rep can bring in its own groups and
                // dashboards as well.
                Fill(supportRepresentative.FirstRepToNotify);
            }

            // Since SecondRepToNotify is a support rep, it can be populated
            if (supportRepresentative.LoadSpan.SecondRepToNotify.State == LoadSpanState.Loaded
                && !supportRepresentative.SecondRepToNotify.IsNew
                && supportRepresentative.LoadSpan.SecondRepToNotify.LoadProperties)
            {
                // Same three conditions as the first notify rep, checked on its own sub-span, so
                // either rep can be filled without the other.
                Fill(supportRepresentative.SecondRepToNotify);
            }

            // If location is loaded into the support rep lets fill out its properties
            if (supportRepresentative.LoadSpan.Location.State == LoadSpanState.Loaded
                && !supportRepresentative.Location.IsNew
                && supportRepresentative.LoadSpan.Location.LoadProperties)
            {
                // The location is filled by LocationService under the same loaded, stored and
                // LoadProperties conditions.
                LocationService.Fill(supportRepresentative.Location);
            }

            // Since DefaultGroup is a group, it can be populated
            if (supportRepresentative.LoadSpan.DefaultGroup.State == LoadSpanState.Loaded
                && !supportRepresentative.DefaultGroup.IsNew
                && supportRepresentative.LoadSpan.DefaultGroup.LoadProperties)
            {
                // The default group is filled by GroupService, following the same pattern as the
                // notify reps.
                GroupService.Fill(supportRepresentative.DefaultGroup);
            }

            // If AvatarImage is loaded into the support rep lets fill out its properties
            if (supportRepresentative.LoadSpan.AvatarImage.State == LoadSpanState.Loaded
                && !supportRepresentative.AvatarImage.IsNew
                && supportRepresentative.LoadSpan.AvatarImage.LoadProperties)
            {
                // The avatar image is filled by UserAvatarImageService only when its sub-span is
                // loaded, stored and asks for properties.
                UserAvatarImageService.Fill(supportRepresentative.AvatarImage);
            }

            // The collection steps run after the provider is disposed, and each is driven only by
            // the Load flag of its sub-span; the sub-span's state is not checked here, unlike in
            // Fill.
            if (supportRepresentative.LoadSpan.Groups.Load)
            {
                // Each collection assignment is bracketed by SetLoadingStatus(true) and
                // SetLoadingStatus(false), and every collection step below follows the same order.
                supportRepresentative.SetLoadingStatus(true);
                // Groups are fetched with the rep as the member and the Groups sub-span as the
                // fetch strategy for the returned groups.
                supportRepresentative.Groups = GroupCollectionService.GetGroupsForMember(supportRepresentative
                                                                                       , supportRepresentative.LoadSpan.Groups);
                supportRepresentative.SetLoadingStatus(false);
            }

            // Dashboards are fetched for this rep using the Dashboards sub-span.
            if (supportRepresentative.LoadSpan.Dashboards.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                supportRepresentative.Dashboards = NewDashboardCollectionService
                    .GetDashboardsForRep(supportRepresentative, supportRepresentative.LoadSpan.Dashboards);

                supportRepresentative.SetLoadingStatus(false);
            }

            // Active alerts are queried through AlertCollectionService using the
            // ActiveDashboardAlerts sub-span.
            if (supportRepresentative.LoadSpan.ActiveDashboardAlerts.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                // The alert query receives a new SupportRepresentative built from the identifier
                // alone, not the loaded instance.
                supportRepresentative.ActiveDashboardAlerts = AlertCollectionService
                    .GetActiveAlertsForRep(supportRepresentative.LoadSpan.ActiveDashboardAlerts
                    , new SupportRepresentative(supportRepresentative.Identifier));

                supportRepresentative.SetLoadingStatus(false);
            }

            // Favorite queries are fetched for this rep with the FavoriteQueries sub-span.
            if (supportRepresentative.LoadSpan.FavoriteQueries.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                supportRepresentative.FavoriteQueries = QueryCollectionService
                    .GetFavoriteQueriesForRep(supportRepresentative, supportRepresentative.LoadSpan.FavoriteQueries);

                supportRepresentative.SetLoadingStatus(false);
            }

            // The returned rep holds whatever the provider and the requested sub-spans supplied;
            // parts whose sub-spans were not requested are left as the provider returned them.
            return supportRepresentative;
        }

        
        /// <summary>
        /// Gets the specified email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static SupportRepresentative Get(string email, SupportRepresentativeLoadSpan loadSpan)
        {
            // Only the load span is validated; the email is passed to the provider exactly as
            // given.
            ValidateLoadSpan(loadSpan, "loadSpan");

            SupportRepresentative supportRepresentative;

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                // This provider method takes the load span first and the email second, the reverse
                // of the identifier overload's order.
                supportRepresentative = provider.GetRepByEmail(loadSpan, email);

                // From here on the steps match the identifier overload step for step, so a change
                // to one overload's loading rules usually needs the same change in the other.
                if (supportRepresentative.LoadSpan.Roles.Load)
                {
                    provider.GetRoles(supportRepresentative);
                }
            }

            // Since FirstRepToNotify is a support rep, it can be populated
            if (supportRepresentative.LoadSpan.FirstRepToNotify.State == LoadSpanState.Loaded
                && !supportRepresentative.FirstRepToNotify.IsNew
                && supportRepresentative.LoadSpan.FirstRepToNotify.LoadProperties)
            {
                // Same loaded, stored and LoadProperties conditions as in the identifier overload.
                Fill(supportRepresentative.FirstRepToNotify);
            }

            // Since SecondRepToNotify is a support rep, it can be populated
            if (supportRepresentative.LoadSpan.SecondRepToNotify.State == LoadSpanState.Loaded
                && !supportRepresentative.SecondRepToNotify.IsNew
                && supportRepresentative.LoadSpan.SecondRepToNotify.LoadProperties)
            {
                // The second notify rep is filled under its own sub-span, independent of the
                // first.
                Fill(supportRepresentative.SecondRepToNotify);
            }

            // If location is loaded into the support rep lets fill out its properties
            if (supportRepresentative.LoadSpan.Location.State == LoadSpanState.Loaded
                && !supportRepresentative.Location.IsNew
                && supportRepresentative.LoadSpan.Location.LoadProperties)
            {
                // Location is filled by LocationService under the same three conditions.
                LocationService.Fill(supportRepresentative.Location);
            }

            // Since DefaultGroup is a group, it can be populated
            if (supportRepresentative.LoadSpan.DefaultGroup.State == LoadSpanState.Loaded
                && !supportRepresentative.DefaultGroup.IsNew
                && supportRepresentative.LoadSpan.DefaultGroup.LoadProperties)
            {
                // The default group is filled by GroupService under the same three conditions.
                GroupService.Fill(supportRepresentative.DefaultGroup);
            }

            // If AvatarImage is loaded into the support rep lets fill out its properties
            if (supportRepresentative.LoadSpan.AvatarImage.State == LoadSpanState.Loaded 
                && !supportRepresentative.AvatarImage.IsNew 
                && supportRepresentative.LoadSpan.AvatarImage.LoadProperties)
            {
                // The avatar image is filled by UserAvatarImageService under the same three
                // conditions.
                UserAvatarImageService.Fill(supportRepresentative.AvatarImage);
            }

            // Collection loads, as above, depend only on each sub-span's Load flag.
            if (supportRepresentative.LoadSpan.Groups.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                supportRepresentative.Groups = GroupCollectionService.GetGroupsForMember(supportRepresentative
                                                                                       , supportRepresentative.LoadSpan.Groups);
                supportRepresentative.SetLoadingStatus(false);
            }

            // Dashboards are fetched with the Dashboards sub-span.
            if (supportRepresentative.LoadSpan.Dashboards.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                supportRepresentative.Dashboards = NewDashboardCollectionService
                    .GetDashboardsForRep(supportRepresentative, supportRepresentative.LoadSpan.Dashboards);

                supportRepresentative.SetLoadingStatus(false);
            }

            // As in the identifier overload, alerts are queried with an identifier-only rep.
            if (supportRepresentative.LoadSpan.ActiveDashboardAlerts.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                supportRepresentative.ActiveDashboardAlerts = AlertCollectionService
                    .GetActiveAlertsForRep(supportRepresentative.LoadSpan.ActiveDashboardAlerts
                    , new SupportRepresentative(supportRepresentative.Identifier));

                supportRepresentative.SetLoadingStatus(false);
            }

            // Favorite queries are the last collection loaded before returning.
            if (supportRepresentative.LoadSpan.FavoriteQueries.Load)
            {
                supportRepresentative.SetLoadingStatus(true);
                supportRepresentative.FavoriteQueries = QueryCollectionService
                    .GetFavoriteQueriesForRep(supportRepresentative, supportRepresentative.LoadSpan.FavoriteQueries);

                supportRepresentative.SetLoadingStatus(false);
            }

            return supportRepresentative;
        }


        /// <summary>
        /// Fills the specified SupportRepresentative.
        /// </summary>
        /// <param name="supportRepresentative">The support representative.</param>
        internal static void Fill(SupportRepresentative supportRepresentative)
        {
            // Called with two arguments here, while Save passes a third argument of false.
            ValidateEntity(supportRepresentative, "supportRepresentative");

            // When the rep's span does not ask for properties the method returns without touching
            // the entity, which is why the nested fills in Get can be no-ops.
            if (supportRepresentative.LoadSpan.LoadProperties)
            {
                using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
                {
                    // The provider fills the rep's own properties first; the roles below reuse
                    // this provider before it is disposed.
                    provider.Fill(supportRepresentative);

                    // Roles are fetched only while their state is New, so roles already Loaded are
                    // not read again and Dirty roles holding unsaved edits are not replaced.
                    if (supportRepresentative.LoadSpan.Roles.Load && supportRepresentative.LoadSpan.Roles.State == LoadSpanState.New)
                    {
                        supportRepresentative.SetLoadingStatus(true);
                        supportRepresentative.Roles = provider.GetRoles(supportRepresentative);
                        supportRepresentative.SetLoadingStatus(false);
                    }
                }

                // Collections are refetched unless their state is Dirty. For example, a Groups
                // sub-span in the Loaded state is reloaded, while a Dirty one keeps the caller's
                // pending changes.
                if (supportRepresentative.LoadSpan.Groups.Load && supportRepresentative.LoadSpan.Groups.State != LoadSpanState.Dirty)
                {
                    supportRepresentative.SetLoadingStatus(true);
                    supportRepresentative.Groups = GroupCollectionService.GetGroupsForMember(supportRepresentative
                                                                                           , supportRepresentative.LoadSpan.Groups);
                    supportRepresentative.SetLoadingStatus(false);
                }

                // Same Dirty guard for dashboards.
                if (supportRepresentative.LoadSpan.Dashboards.Load && supportRepresentative.LoadSpan.Dashboards.State != LoadSpanState.Dirty)
                {
                    supportRepresentative.SetLoadingStatus(true);
                    supportRepresentative.Dashboards = NewDashboardCollectionService
                        .GetDashboardsForRep(supportRepresentative, supportRepresentative.LoadSpan.Dashboards);

                    supportRepresentative.SetLoadingStatus(false);
                }

                // Same Dirty guard for active alerts, again queried through an identifier-only
                // rep.
                if (supportRepresentative.LoadSpan.ActiveDashboardAlerts.Load && supportRepresentative.LoadSpan.ActiveDashboardAlerts.State != LoadSpanState.Dirty)
                {
                    supportRepresentative.SetLoadingStatus(true);
                    supportRepresentative.ActiveDashboardAlerts = AlertCollectionService
                        .GetActiveAlertsForRep(supportRepresentative.LoadSpan.ActiveDashboardAlerts
                        , new SupportRepresentative(supportRepresentative.Identifier));

                    supportRepresentative.SetLoadingStatus(false);
                }

                // Same Dirty guard for favorite queries.
                if (supportRepresentative.LoadSpan.FavoriteQueries.Load && supportRepresentative.LoadSpan.FavoriteQueries.State != LoadSpanState.Dirty)
                {
                    supportRepresentative.SetLoadingStatus(true);
                    supportRepresentative.FavoriteQueries = QueryCollectionService
                        .GetFavoriteQueriesForRep(supportRepresentative, supportRepresentative.LoadSpan.FavoriteQueries);

                    supportRepresentative.SetLoadingStatus(false);
                }
            }
        }


        /// <summary>
        /// Saves the specified support representative.
        /// </summary>
        /// <param name="supportRepresentative">The support representative.</param>
        public static void Save(SupportRepresentative supportRepresentative)
        {
            // The third argument, false, sets this check apart from the two-argument calls used by
            // the other methods.
            ValidateEntity(supportRepresentative, "supportRepresentative", false);

            // When nothing is dirty the method returns at once: no transaction is opened,
            // dashboards are not synced and the span statuses are left as they are.
            if (!supportRepresentative.LoadSpan.IsDirty)
            {
                return;
            }

            // A new rep always has its login checked for uniqueness; an existing rep is checked
            // only if its login changes (see below).
            bool requireUniqueLogin = supportRepresentative.IsNew;

            // Stays null unless the duplicate lookup runs and finds a match.
            SupportRepresentative oldSupportRepresentative = null;

            #region Validate properties

            // On insert the Guid must have been assigned, which the code reads as its sub-span
            // being Dirty; existing reps are checked only when the Guid was changed.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "supportRepresentative.Guid");
            }

            // An assigned Guid.Empty is rejected whether the rep is new or existing.
            if (supportRepresentative.LoadSpan.Guid.State == LoadSpanState.Dirty && supportRepresentative.Guid == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException("supportRepresentative.Guid", supportRepresentative.Guid, "The value cannot be an empty string.");
            }

            // Each required field follows the same two-step rule: a new rep must have it assigned
            // (Dirty), and any Dirty value must be neither null nor empty. For example, an
            // existing rep whose FirstName state is Loaded skips both checks, while a new rep with
            // FirstName set to an empty string gets ArgumentOutOfRangeException.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.FirstName.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "supportRepresentative.FirstName");
            }
            if (supportRepresentative.LoadSpan.FirstName.State == LoadSpanState.Dirty)
            {
                if (supportRepresentative.FirstName == null)
                {
                    throw new ArgumentNullException("supportRepresentative.FirstName", "The parameter cannot be null.");
                }
                if (supportRepresentative.FirstName == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("supportRepresentative.FirstName", supportRepresentative.FirstName, "The value cannot be an empty string");
                }
            }

            // LastName follows the same required-and-non-empty rule.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.LastName.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "supportRepresentative.LastName");
            }
            if (supportRepresentative.LoadSpan.LastName.State == LoadSpanState.Dirty)
            {
                if (supportRepresentative.LastName == null)
                {
                    throw new ArgumentNullException("supportRepresentative.LastName", "The parameter cannot be null.");
                }
                if (supportRepresentative.LastName == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("supportRepresentative.LastName", supportRepresentative.LastName, "The value cannot be an empty string.");
                }
            }

            // EmailAddress follows the same rule; only null and empty are rejected here, with no
            // format check.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.EmailAddress.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "supportRepresentative.EmailAddress");
            }
            if (supportRepresentative.LoadSpan.EmailAddress.State == LoadSpanState.Dirty)
            {
                if (supportRepresentative.EmailAddress == null)
                {
                    throw new ArgumentNullException("supportRepresentative.EmailAddress", "The parameter cannot be null.");
                }
                if (supportRepresentative.EmailAddress == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("supportRepresentative.EmailAddress", supportRepresentative.EmailAddress, "The value is not valid.");
                }
            }

            // Login follows the same rule before the uniqueness decision below.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.Login.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "supportRepresentative.Login");
            }
            if (supportRepresentative.LoadSpan.Login.State == LoadSpanState.Dirty)
            {
                if (supportRepresentative.Login == null)
                {
                    throw new ArgumentNullException("supportRepresentative.Login", "The parameter cannot be null.");
                }
                if (supportRepresentative.Login == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("supportRepresentative.Login", supportRepresentative.Login, "The value is not valid.");
                }
            }

            // A changed login on an existing rep also triggers the uniqueness lookup, so renaming
            // onto a login another rep already uses is rejected.
            if (supportRepresentative.LoadSpan.Login.State == LoadSpanState.Dirty)
            {
                requireUniqueLogin = true;
            }

            // Password is required on insert and, when Dirty, may be neither null nor empty.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.Password.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "supportRepresentative.Password");
            }
            if (supportRepresentative.LoadSpan.Password.State == LoadSpanState.Dirty)
            {
                if (supportRepresentative.Password == null)
                {
                    throw new ArgumentNullException("supportRepresentative.Password", "The parameter cannot be null.");
                }
                if (supportRepresentative.Password == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("supportRepresentative.Password", supportRepresentative.Password, "The value is not valid.");
                }
            }

            // The default group is required on insert.
            if (supportRepresentative.IsNew && supportRepresentative.LoadSpan.DefaultGroup.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "DefaultGroup");
            }
            if (supportRepresentative.LoadSpan.DefaultGroup.State == LoadSpanState.Dirty)
            {
                if (supportRepresentative.DefaultGroup == null)
                {
                    throw new ArgumentNullException("supportRepresentative.DefaultGroup", "The parameter cannot be null.");
                }
                // A Dirty default group must already be stored, because only its identifier is
                // used to add it to Groups below.
                if (supportRepresentative.DefaultGroup.IsNew)
                {
                    throw new ArgumentOutOfRangeException("supportRepresentative.DefaultGroup", supportRepresentative.DefaultGroup, "The value is not valid.");
                }
            }

            #endregion Validate properties

            // Set at the moment of insert, so the default-components step knows this call created
            // the rep regardless of what IsNew reports after Insert.
            bool supportRepIsNew = false;

            try
            {
                // Everything from the duplicate check through default components runs inside this
                // transaction; the dashboard sync after the catch does not.
                TransactionManager.BeginTransaction();

                using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
                {
                    if (requireUniqueLogin)
                    {
                        // The rep's Login sub-span is flagged for loading before the lookup, and
                        // the lookup uses a fresh SupportRepresentativeLoadSpan(false) as the
                        // fetch strategy for any match.
                        supportRepresentative.LoadSpan.Login.Load = true;
                        SupportRepresentativeLoadSpan fetchStrategy = new SupportRepresentativeLoadSpan(false);
                        oldSupportRepresentative = provider.GetDuplicateEntity(supportRepresentative, fetchStrategy);
                    }

                    // Any match raises DuplicateEntryException carrying the login as a parameter;
                    // it is thrown inside the try, so the catch below rolls back.
                    if (oldSupportRepresentative != null)
                    {
                        throw new DuplicateEntryException("Duplicate entry found.")
                        {
                            Parameters = { { "Login", supportRepresentative.Login.ToString()} }
                        };
                    }

                    // IsNew decides between Insert and Update; Insert also sets the flag used
                    // later for default components.
                    if (supportRepresentative.IsNew)
                    {
                        supportRepIsNew = true;
                        provider.Insert(supportRepresentative);
                    }
                    else
                    {
                        provider.Update(supportRepresentative);
                    }

                    // A SupportCenterId of 0 or above links the rep to that support center; -1 or
                    // lower skips the link.
                    if (supportRepresentative.SupportCenterId > -1)
                    {
                        using (SupportCenterProxyService proxyService = new SupportCenterProxyService())
                        {
                            proxyService.AddRepToSupportCenter(supportRepresentative);
                        }
                    }

                    // A rep is a member of his default group, as the reps page saves him
                    // (RepProxyService.Save with the primary group among his groups).
                    if (supportRepresentative.LoadSpan.DefaultGroup.State == LoadSpanState.Dirty && !supportRepresentative.Groups.Contains(supportRepresentative.DefaultGroup))
                    {
                        // The default group is added by identifier only when it changed and is not
                        // already among the groups. The group save below still runs only when the
                        // Groups sub-span is Dirty.
                        supportRepresentative.Groups.Add(new Group(supportRepresentative.DefaultGroup.Identifier));
                    }

                    if (supportRepresentative.LoadSpan.Groups.State == LoadSpanState.Dirty)
                    {
                        // Group membership is written through GroupService inside the same
                        // transaction.
                        GroupService.SaveGroupsForMember(supportRepresentative);
                    }

                    if (supportRepresentative.LoadSpan.Roles.State == LoadSpanState.Dirty)
                    {
                        // Roles are written only when their sub-span is Dirty.
                        provider.SaveRoles(supportRepresentative);
                    }

                    if (supportRepIsNew)
                    {
                        // Default portal components are created only for a rep inserted in this
                        // call, using an identifier-only rep.
                        PortalComponentService.CreateDefaultComponents(new SupportRepresentative(supportRepresentative.Identifier));
                    }
                }

                // The commit comes before the reset below, so the reset runs only after the data
                // is stored.
                TransactionManager.ActiveTransaction.Commit();

                // ResetSupportRepresentative runs only when there is a current HTTP context, so
                // saves made outside a web request skip it.
                if (HttpContext.Current != null)
                {
                    CurrentRepProxyService.ResetSupportRepresentative(supportRepresentative.Identifier);
                }
            }
            catch (Exception ex)
            {
                // Rollback runs only if a transaction is still active; the bare throw rethrows the
                // original exception with its stack trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }

            // Dashboards are synced after the commit and outside the transaction, so a failure
            // there does not undo the rep already saved and skips the status update below.
            if (supportRepresentative.LoadSpan.Dashboards.State == LoadSpanState.Dirty)
            {
                SaveDashboards(supportRepresentative);
            }

            // Reached only when the whole save succeeded; an exception at any earlier step leaves
            // the span statuses unchanged.
            UpdateDirtyLoadSpanStatuses(supportRepresentative.LoadSpan);
        }

        /// <summary>
        /// Saves the othersToNotify
        /// </summary>
        /// <param name="othersToNotifyContainer">IOthersToNotifyContainer Object.</param>
        internal static void SaveOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer)
        {
            // The container is checked as an EntityBase; the as cast yields null for a container
            // that is not one.
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");

            // The stored list is read with a minimal load span, since only membership is compared.
            SupportRepresentativeCollection oldReps = (SupportRepresentativeCollectionService
                .GetOthersToNotify(othersToNotifyContainer, new SupportRepresentativeLoadSpan(false)));

            // Worked example: stored {A, B} and current {B, C} queue A for removal; A is removed,
            // C is added and B is left as it is.
            SupportRepresentativeCollection deleteQueue = new SupportRepresentativeCollection();

            foreach (SupportRepresentative oldRep in oldReps)
            {
                if (!othersToNotifyContainer.OtherRepsToNotify.Contains(oldRep))
                {
                    deleteQueue.Add(oldRep);
                }
            }

            #region Actual database save

            // One provider handles all removals and additions.
            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                foreach (SupportRepresentative deleteRep in deleteQueue)
                {
                    provider.RemoveOtherToNotify(othersToNotifyContainer, deleteRep);
                    // Removed reps are also taken out of oldReps, so the add loop compares against
                    // what is still stored.
                    oldReps.Remove(deleteRep);
                }

                // Each current rep that is not stored is added; reps in both lists cause no write.
                foreach (SupportRepresentative newRep in othersToNotifyContainer.OtherRepsToNotify)
                {
                    if (!oldReps.Contains(newRep))
                    {
                        provider.AddOtherToNotify(othersToNotifyContainer, newRep);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Syncs the dashboards of the rep with the stored ones
        /// </summary>
        /// <param name="supportRepresentative">supportRepresentative</param>
        private static void SaveDashboards(SupportRepresentative supportRepresentative)
        {
            // Same diff as the notify list, applied to the rep's dashboards, with the stored
            // dashboards read using a minimal span.
            NewDashboardCollection oldDashboards = NewDashboardCollectionService
                .GetDashboardsForRep(supportRepresentative, new NewDashboardLoadSpan(false));

            NewDashboardCollection deleteQueue = new NewDashboardCollection();

            foreach (NewDashboard oldDashboard in oldDashboards)
            {
                if (!supportRepresentative.Dashboards.Contains(oldDashboard))
                {
                    deleteQueue.Add(oldDashboard);
                }
            }

            // Each removed dashboard gets its own provider for the position call, then its
            // association is removed through RemoveAssociatedDashboard.
            foreach (NewDashboard dashboard in deleteQueue)
            {
                using (NewDashboardProvider provider = new NewDashboardProvider())
                {
                    // UpdateDashboardPosition is called with 0, 0 and true for this rep before the
                    // association is removed.
                    provider.UpdateDashboardPosition(dashboard, 0, 0, supportRepresentative, true);
                }

                RemoveAssociatedDashboard(supportRepresentative, dashboard);
                // Taking the dashboard out of the stored list keeps the add loop from treating it
                // as still present.
                oldDashboards.Remove(dashboard);
            }

            // Dashboards held on the rep but not stored are associated through
            // SaveAssociatedDashboard.
            foreach (NewDashboard newDashboard in supportRepresentative.Dashboards)
            {
                if (!oldDashboards.Contains(newDashboard))
                {
                    SaveAssociatedDashboard(supportRepresentative, newDashboard);
                }
            }
        }

        /// <summary>
        /// This method syncs the supportReps.
        /// That basically means that setting the array that contains the new values,
        /// and it will verify which elements need to be either added or removed.
        /// </summary>
        /// <param name="member">ISupportRepresentativeWithAccessMember.</param>
        public static void SaveSupportRepresentativesWithAccessForMember(ISupportRepresentativeWithAccessMember member)
        {
            // Same diff pattern as SaveOthersToNotify, applied to the member's reps with access.
            ValidateEntity(member as EntityBase, "member");

            // The stored list is read with a minimal load span, since only membership is compared.
            SupportRepresentativeCollection oldReps = (SupportRepresentativeCollectionService
                .GetSupportRepresentativesWithAccessForMember(member, new SupportRepresentativeLoadSpan(false)));

            SupportRepresentativeCollection deleteQueue = new SupportRepresentativeCollection();

            foreach (SupportRepresentative oldRep in oldReps)
            {
                if (!member.SupportRepresentativesWithAccess.Contains(oldRep))
                {
                    deleteQueue.Add(oldRep);
                }
            }

            #region Actual database save

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                // Unlike SaveOthersToNotify, removed reps stay in oldReps; they are absent from
                // the current list, so the add loop is not affected.
                foreach (SupportRepresentative deleteRep in deleteQueue)
                {
                    provider.RemoveSupportRepresentativeWithAccessFromMember(member, deleteRep);
                }

                // Reps in the current list but not stored are added; reps in both lists cause no
                // write.
                foreach (SupportRepresentative newRep in member.SupportRepresentativesWithAccess)
                {
                    if (!oldReps.Contains(newRep))
                    {
                        provider.AddSupportRepresentativeWithAccessToMember(member, newRep);
                    }
                }
            }

            #endregion
        }

        #region Associated Dashboards

        /// <summary>
        /// Saves the associated dashboard.
        /// </summary>
        /// <param name="rep">The rep.</param>
        /// <param name="dashboard">The dashboard.</param>
        public static void SaveAssociatedDashboard(SupportRepresentative rep, NewDashboard dashboard)
        {
            // Each of the three dashboard association methods validates its entities and opens its
            // own provider per call, so SaveDashboards creates one provider per dashboard it
            // touches.
            ValidateEntity(rep, "rep");
            ValidateEntity(dashboard, "dashboard");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.SaveAssociatedDashboard(rep, dashboard);
            }
        }

        /// <summary>
        /// Removes the associated dashboard.
        /// </summary>
        /// <param name="rep">The rep.</param>
        /// <param name="dashboard">The dashboard.</param>
        public static void RemoveAssociatedDashboard(SupportRepresentative rep, NewDashboard dashboard)
        {
            // Both entities are validated before the provider removes the association.
            ValidateEntity(rep, "rep");
            ValidateEntity(dashboard, "dashboard");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.RemoveAssociatedDashboard(rep, dashboard);
            }
        }

        /// <summary>
        /// Updates the associated dashboard.
        /// </summary>
        /// <param name="rep">The rep.</param>
        /// <param name="newDashboard">The new dashboard.</param>
        /// <param name="oldDashboard">The old dashboard.</param>
        public static void UpdateAssociatedDashboard(SupportRepresentative rep, NewDashboard newDashboard, NewDashboard oldDashboard)
        {
            // All three entities are validated before the provider is asked to move the
            // association from the old dashboard to the new one.
            ValidateEntity(rep, "rep");
            ValidateEntity(newDashboard, "newDashboard");
            ValidateEntity(oldDashboard, "oldDashboard");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.UpdateAssociatedDashboard(rep, newDashboard, oldDashboard);
            }
        }
        #endregion

        #region Service Contracts

        /// <summary>
        /// The contract and the rep are validated; the contact type is passed to the provider
        /// unchecked.
        /// </summary>
        public static void AddServiceContractrepContact(ServiceContract serviceContract, SupportRepresentative rep,
            ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContract, "serviceContract");
            ValidateEntity(rep, "rep");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.AddServiceContractRepContact(serviceContract, rep, serviceContractContactType);
            }

        }

        /// <summary>
        /// Mirror of the add method, with the same checks, removing the contact of the given type.
        /// </summary>
        public static void RemoveServiceContractRepContact(ServiceContract serviceContract, SupportRepresentative rep,
            ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContract, "serviceContract");
            ValidateEntity(rep, "rep");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.RemoveServiceContractRepContact(serviceContract, rep, serviceContractContactType);
            }

        }
        #endregion

        #region Service Contract Templates

        /// <summary>
        /// Same as the contract version but for a contract template; the contact type is passed
        /// through unchecked.
        /// </summary>
        public static void AddServiceContractTemplateRepContact(ServiceContractTemplate serviceContractTemplate,
            SupportRepresentative rep, ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
            ValidateEntity(rep, "rep");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.AddServiceContractTemplateRepContact(serviceContractTemplate, rep, serviceContractContactType);
            }

        }

        /// <summary>
        /// Removes the template contact after the same two checks.
        /// </summary>
        public static void RemoveServiceContractTemplateRepContact(ServiceContractTemplate serviceContractTemplate,
            SupportRepresentative rep, ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
            ValidateEntity(rep, "rep");

            using (SupportRepresentativeProvider provider = new SupportRepresentativeProvider())
            {
                provider.RemoveServiceContractTemplateRepContact(serviceContractTemplate, rep, serviceContractContactType);
            }

        }
        #endregion

        /// <summary>
        /// Replaces the rep's default group, keeping Groups consistent with it and optionally
        /// taking over the new group's roles, then saves the rep.
        /// </summary>
        public static void SetDefaultGroup(SupportRepresentative rep, Group newDefaultGroup, bool copyPermissions)
        {
            try
            {
                // The load flags are set before DefaultGroup, Groups and the new group's Roles are
                // read below.
                rep.LoadSpan.DefaultGroup.Load = true;
                rep.LoadSpan.Groups.Load = true;
                newDefaultGroup.LoadSpan.Roles.Load = true;
                // The old default is rebuilt from its identifier with an empty span and is used
                // both for the comparison and for the removal from Groups.
                Group oldDefault = new Group(rep.DefaultGroup.Identifier, new GroupLoadSpan(false));

                // When the new group has the same identifier as the current default, nothing is
                // changed and no transaction is started.
                if (oldDefault.Identifier != newDefaultGroup.Identifier)
                {
                    // Save, called below, also calls BeginTransaction and commits; this outer
                    // transaction wraps the whole group change.
                    TransactionManager.BeginTransaction();

                    // The old default is dropped from the rep's groups before the new one is
                    // added.
                    rep.Groups.Remove(oldDefault);

                    // The new default is added only if it is not already a member, which keeps
                    // Groups free of duplicates.
                    if (!rep.Groups.Contains(newDefaultGroup))
                    {
                        rep.Groups.Add(newDefaultGroup);
                    }

                    rep.DefaultGroup = newDefaultGroup;

                    if (copyPermissions)
                    {
                        // With copyPermissions the rep's roles are replaced by the new default
                        // group's roles.
                        rep.Roles = newDefaultGroup.Roles;
                    }

                    // Save applies its full validation, so, for instance, a Dirty default group
                    // that is still IsNew is rejected there and rolled back by the catch below.
                    Save(rep);

                    TransactionManager.ActiveTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // A failure in Save or in the group changes rolls back the transaction if one is
                // still active, then rethrows.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
        }
    }
}
