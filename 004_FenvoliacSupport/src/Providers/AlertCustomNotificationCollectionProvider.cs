using System;

using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider Component class for the Generated AlertCustomNotificationCollection class.
	/// </summary>
	internal class AlertCustomNotificationCollectionProvider : AlertCustomNotificationProviderBase
	{
		#region Constructors
		/// <summary>
		/// The Constructor.
		/// </summary>
		public AlertCustomNotificationCollectionProvider() : base()
		{
		}
		#endregion

		#region Get Methods
        /// <summary>
        /// Gets a collection of objects from the AlertCustomNotifications table based
        /// </summary>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <returns>An AlertCustomNotificationCollection with the loaded AlertCustomNotifications.</returns>
        internal AlertCustomNotificationCollection Get(AlertCustomNotificationLoadSpan loadSpan)
        {
            // A null query adds no join, WHERE or ORDER BY, so every row of the table is returned,
            // using the 30-second default command timeout.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, null);
        }

		/// <summary>
        /// Gets a collection of objects from the AlertCustomNotifications table based
        /// </summary>
		/// <param name="query">An EntityQuery that defines the query to perform.</param>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
		/// <returns>An AlertCustomNotificationCollection with the loaded AlertCustomNotifications.</returns>
        internal AlertCustomNotificationCollection Get(EntityQuery query, AlertCustomNotificationLoadSpan loadSpan)
        {
			// Null is rejected so that this overload always applies the query's criteria and its
			// SqlTimeout. Use the single-argument overload to load all rows.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}
		#endregion

        #region DataDefinitions
        /// <summary>
        /// Summary description for DataDefinitions.
        /// </summary>
        private class DataDefinitions : AlertCustomNotificationProvider.DataDefinitions
        {
            /// <summary>
            /// The Constructor.
            /// </summary>
            public DataDefinitions() : base()
            {
            }
        }
        #endregion
    }
}
