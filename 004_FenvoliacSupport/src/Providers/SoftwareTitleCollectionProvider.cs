using System;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection access to software titles; deleting a title is done through SoftwareTitleProvider
	/// instead.
	/// </summary>
	internal class SoftwareTitleCollectionProvider : SoftwareTitleProviderBase
	{
	    #region Public Methods

		/// <summary>
		/// Gets a collection of <see cref="SoftwareTitle"/> entities.
		/// </summary>
		internal SoftwareTitleCollection Get(SoftwareTitleLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query means no filter, so every software title is loaded.
            return LoadCollection(loadSpan, null);
		}

        /// <summary>
        /// Gets a collection of <see cref="SoftwareTitle"/> entities given an <see cref="EntityQuery"/> and a <see cref="LoadSpan"/>.
        /// </summary>
        /// <param name="query">An <see cref="EntityQuery"/> instance.</param>
        /// <param name="loadSpan">A <see cref="SoftwareTitleLoadSpan"/> instance.</param>
        /// <returns>A <see cref="SoftwareTitleCollection"/> instance.</returns>
        internal SoftwareTitleCollection Get(EntityQuery query, SoftwareTitleLoadSpan loadSpan)
        {
            // Unlike the load-span-only overload, a missing query is rejected here rather than
            // treated as "load everything".
            if (query == null) { throw new ArgumentNullException("query"); }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

		/// <summary>
		/// Gets a collection of <see cref="SoftwareTitle"/> entities given a <see cref="SoftwareLicense"/> instance..
		/// </summary>
		/// <param name="softwareLicense">The <see cref="SoftwareLicense"/> value used to load the collection.</param>
		/// <param name="loadSpan">A <see cref="SoftwareTitleLoadSpan"/> instance.</param>
		/// <returns>A <see cref="SoftwareTitleCollection"/> instance that matches the criteria.</returns>
		internal SoftwareTitleCollection Get(SoftwareLicense softwareLicense, SoftwareTitleLoadSpan loadSpan)
		{
			ValidateEntity(softwareLicense, "softwareLicense");
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery entityQuery = new EntityQuery();

			// Create the where condition.
			entityQuery.CustomWhereCondition = string.Format(
				"{0}.{1} = @softwareLicense",
				"SOFTWARE_TITLES",
				"ID_SOFTWARE_LICENSE");

			try
			{
				// The where condition above refers to @softwareLicense, so the parameter must be
				// on the shared data access service before LoadCollection builds and runs the
				// command.
				DataAccessService.AddParameter("@softwareLicense",
					SoftwareTitleProvider.DataDefinitions.LicenseIdentifierColumn, softwareLicense.Identifier);

				return LoadCollection(loadSpan, entityQuery);
			}
			finally
			{
				if (DataAccessService != null)
				{
					// Clearing in finally runs on failure too, so @softwareLicense is not left for
					// the next command issued through the same service.
					DataAccessService.ClearParameters();
				}
			}
		}

        #endregion Public Methods

        #region Nested Types
        /// <summary>
        /// Contains information about the <see cref="SoftwareTitle"/> entity's data layer.
        /// </summary>
        private class DataDefinitions : SoftwareTitleProvider.DataDefinitions
        {

        }
        #endregion Nested Types
	}
}
