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
	/// Provider Component class for the Generated AlertCustomNotificationAttachmentCollection class.
	/// </summary>
	internal class AlertCustomNotificationAttachmentCollectionProvider : AlertCustomNotificationAttachmentProviderBase
	{
		#region Constructors
		/// <summary>
		/// The Constructor.
		/// </summary>
		public AlertCustomNotificationAttachmentCollectionProvider() : base()
		{
		}
		#endregion

		#region Get Methods
        /// <summary>
        /// Gets a collection of objects from the AlertCustomNotificationAttachments table based
        /// </summary>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <returns>An AlertCustomNotificationAttachmentCollection with the loaded AlertCustomNotificationAttachments.</returns>
        internal AlertCustomNotificationAttachmentCollection Get(AlertCustomNotificationAttachmentLoadSpan loadSpan)
        {
            // Passing null as the query asks the base class to load the collection without any
            // query criteria.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, null);
        }

		/// <summary>
        /// Gets a collection of objects from the AlertCustomNotificationAttachments table based
        /// </summary>
		/// <param name="query">An EntityQuery that defines the query to perform.</param>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
		/// <returns>An AlertCustomNotificationAttachmentCollection with the loaded AlertCustomNotificationAttachments.</returns>
        internal AlertCustomNotificationAttachmentCollection Get(EntityQuery query, AlertCustomNotificationAttachmentLoadSpan loadSpan)
        {
			// A null query is rejected here. Callers that want every row use the overload that
			// takes only a load span.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			// The query is checked first, so when both arguments are null the error names the
			// query.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The query is passed on unchanged; its join, filter and sort are applied by the base
			// class.
			return base.LoadCollection(loadSpan, query);
		}
		#endregion
        #region DataDefinitions
        /// <summary>
        /// Summary description for DataDefinitions.
        /// </summary>
        private class DataDefinitions : AlertCustomNotificationAttachmentProvider.DataDefinitions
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
