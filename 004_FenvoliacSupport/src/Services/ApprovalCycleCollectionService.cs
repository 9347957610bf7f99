using System;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides access to persisted <see cref="ApprovalCycle"></see> collections.
    /// </summary>
    public class ApprovalCycleCollectionService : ServiceBase
    {
        #region Constructors
        /// <summary>
        /// Private so the type is never instantiated; every member is static.
        /// </summary>
        private ApprovalCycleCollectionService() { }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <param name="loadSpan">
        /// An object that controls which properties are populated on the objects created by the method call.
        /// </param>
        /// <returns>
        /// An <see cref="ApprovalCycleCollection"></see> object populated from the database.
        /// </returns>
        public static ApprovalCycleCollection Get(ApprovalCycleLoadSpan loadSpan)
        {
            // Records pending deletion are left out by default.
            return Get(loadSpan, false);
        }

        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <param name="loadSpan">
        /// An object that controls which properties are populated on the objects created by the method call.
        /// </param>
        /// <param name='includePendingDeletion'>
        /// Include records that are scheduled for deletion in the results.
        /// </param>
        /// <returns>
        /// An <see cref="ApprovalCycleCollection"></see> object populated from the database.
        /// </returns>
        public static ApprovalCycleCollection Get(ApprovalCycleLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The load span is checked before any provider is created, so a rejected load span
            // never opens a provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Each provider serves one call and is disposed on return or on an exception. No
            // provider is shared between calls.
            using (ApprovalCycleCollectionProvider provider = new ApprovalCycleCollectionProvider())
            {
                return provider.Get(loadSpan, includePendingDeletion);
            }
        }

        /// <summary>
        /// Gets all records matching the criteria expresses in the supplied query.
        /// </summary>
        /// <param name='query'>
        /// An <see cref="EntityQuery"></see> object that should have query parameters applied that narrow the
        /// resultset.
        /// </param>
        /// <param name="loadSpan">
        /// An object that controls which properties are populated on the objects created by the method call.
        /// </param>
        /// <returns>
        /// An <see cref="ApprovalCycleCollection"></see> object populated from the database.
        /// </returns>
        public static ApprovalCycleCollection Get(EntityQuery query, ApprovalCycleLoadSpan loadSpan)
        {
            // Records pending deletion are left out by default.
            return Get(query, loadSpan, false);
        }

        /// <summary>
        /// Gets all records matching the criteria expresses in the supplied query.
        /// </summary>
        /// <param name='query'>
        /// An <see cref="EntityQuery"></see> object that should have query parameters applied that narrow the
        /// resultset.
        /// </param>
        /// <param name='includePendingDeletion'>
        /// Include records that are scheduled for deletion in the results.
        /// </param>
        /// <returns>
        /// An <see cref="ApprovalCycleCollection"></see> object populated from the database.
        /// </returns>
        public static ApprovalCycleCollection Get(EntityQuery query, ApprovalCycleLoadSpan loadSpan, bool includePendingDeletion)
        {
            // Unlike the GetCount overloads, which pass a null query to the provider, this lookup
            // rejects null before anything else runs.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ApprovalCycleCollectionProvider provider = new ApprovalCycleCollectionProvider())
            {
                return provider.Get(query, loadSpan, includePendingDeletion);
            }
        }

        /// <summary>
        /// Gets all records that have primary keys included in the supplied identifiers.
        /// </summary>
        /// <param name="identifiers"></param>
        /// <param name="loadSpan">
        /// An object that controls which properties are populated on the objects created by the method call.
        /// </param>
        /// <returns>
        /// An <see cref="ApprovalCycleCollection"/> object populated from the database.
        /// </returns>
        public static ApprovalCycleCollection Get(List<int> identifiers, ApprovalCycleLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ApprovalCycleCollectionProvider provider = new ApprovalCycleCollectionProvider())
            {
                // The last argument is true here and false in GetUnreferenced; that flag alone
                // separates the two lookups. This overload takes no pending-deletion setting.
                return provider.Get(identifiers, loadSpan, true);
            }
        }

        /// <summary>
        /// Gets a collection of an approval cycles that do not have a parent.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static ApprovalCycleCollection GetAdHocCycles(ApprovalCycleLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ApprovalCycleCollectionProvider provider = new ApprovalCycleCollectionProvider())
            {
                return provider.GetAdHocCycles(loadSpan);
            }
        }

        /// <summary>
        /// Gets the count of records in the database.
        /// </summary>
        /// <returns>An <see cref="int"></see> value indicating the amount of records in the database.</returns>
        public static int GetCount()
        {
            // A null query counts every record, and records pending deletion are excluded.
            return GetCount(null, false);
        }

        /// <summary>
        /// Gets the count of records in the database.
        /// </summary>
        /// <param name='query'>
        /// An <see cref="EntityQuery"></see> object that should have query parameters applied that narrow the
        /// resultset.
        /// </param>
        /// <returns>An <see cref="int"></see> value indicating the amount of records in the database.</returns>
        public static int GetCount(EntityQuery query)
        {
            return GetCount(query, false);
        }

        /// <summary>
        /// Gets the count of records in the database.
        /// </summary>
        /// <param name='includePendingDeletion'>
        /// Include records that are scheduled for deletion in the results.
        /// </param>
        /// <returns>An <see cref="int"></see> value indicating the amount of records in the database.</returns>
        public static int GetCount(bool includePendingDeletion)
        {
            return GetCount(null, includePendingDeletion);
        }

        /// <summary>
        /// Gets the count of records in the database.
        /// </summary>
        /// <param name='query'>
        /// An <see cref="EntityQuery"></see> object that should have query parameters applied that narrow the
        /// resultset.
        /// </param>
        /// <param name='includePendingDeletion'>
        /// Include records that are scheduled for deletion in the results.
        /// </param>
        /// <returns>An <see cref="int"></see> value indicating the amount of records in the database.</returns>
        public static int GetCount(EntityQuery query, bool includePendingDeletion)
        {
            // No load span is involved, so nothing is validated here and the query may be null.
            using (ApprovalCycleCollectionProvider provider = new ApprovalCycleCollectionProvider())
            {
                return provider.GetCollectionCount(query, includePendingDeletion);
            }
        }

        /// <summary>
        /// Gets all records that do not specified in the supplied list of identifiers.
        /// </summary>
        /// <param name="identifiers"></param>
        /// <param name="loadSpan">
        /// An object that controls which properties are populated on the objects created by the method call.
        /// </param>
        /// <returns>
        /// An <see cref="ApprovalCycleCollection"/> object populated from the database.
        /// </returns>
        public static ApprovalCycleCollection GetUnreferenced(List<int> identifiers, ApprovalCycleLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ApprovalCycleCollectionProvider provider = new ApprovalCycleCollectionProvider())
            {
                // This is the same provider call as Get(List<int>, ...) but with false as the last
                // argument.
                return provider.Get(identifiers, loadSpan, false);
            }
        }

        #endregion
    }
}
