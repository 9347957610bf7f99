/*
 * Loads collections of configuration-item custom notification attachment entities through the
 * inherited LoadCollection method. Both Get overloads check the load span with ValidateLoadSpan
 * before loading. Only the second overload takes a query, and it rejects a null query before any
 * other check.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Providers
{
	#region ConfigurationItemCustomNotificationAttachmentCollectionProvider
	
	/// <summary>
	/// This class is the 'CollectionProvider' class that is used 
	/// to retrieve entities of type 'ConfigurationItemCustomNotificationAttachment'. 
	/// Encapsulates access to the underlying datasource. 
	/// </summary>
	internal class ConfigurationItemCustomNotificationAttachmentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemCustomNotificationAttachmentProviderBase
	{
		#region Get methods
	
		#region GetAsCollection by ATT_ConfigurationItemCustomNotificationAttachment 
		
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Passes null in place of a query, so this overload differs from the query overload
			// only in that argument.
			return LoadCollection(loadSpan, null);
		}

		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// A null query is rejected here, before the load span is validated, so when both
			// arguments are invalid the exception names query.
			if(query == null)
			{
				throw new System.ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		#endregion

		#endregion

	    #region DataDefinitions class

        /// <summary>
        /// Adds no members to ConfigurationItemCustomNotificationAttachmentProvider.DataDefinitions
        /// and only inherits them.
        /// </summary>
        private class DataDefinitions : ConfigurationItemCustomNotificationAttachmentProvider.DataDefinitions
        {
        }
		#endregion
	}
	#endregion
}

#pragma warning restore 1591
