namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides a collection implementation of <see cref="ConfigurationItemAttachmentProviderBase"/>
	/// </summary>
	internal class ConfigurationItemAttachmentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemAttachmentProviderBase
	{
		/// <summary>
		/// Gets a collection of <see cref="ConfigurationItemAttachment"/> entities.
		/// </summary>
		/// <param name="loadSpan">The requested <see cref="ConfigurationItemAttachmentLoadSpan"/>.</param>
		/// <returns>A <see cref="ConfigurationItemAttachmentCollection"/>.</returns>
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemAttachmentLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query means the whole collection is loaded, with no narrowing beyond the load
			// span.
			EntityQuery noQuery = null;
			return this.LoadCollection(loadSpan, noQuery);
		}

		/// <summary>
		/// Gets a collection of <see cref="ConfigurationItemAttachment"/> entities.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> that specifies the <see cref="ConfigurationItemAttachmentLoadSpan"/> and any custom parameters.</param>
		/// <param name="loadSpan">The requested <see cref="ConfigurationItemAttachmentLoadSpan"/>.</param>
		/// <returns>A <see cref="ConfigurationItemAttachmentCollection"/>.</returns>
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemAttachmentLoadSpan loadSpan)
		{
			// This overload requires a query; callers without one use the load-span-only overload,
			// which passes null itself.
			if (query == null)
			{
				throw new System.ArgumentNullException("query");
			}

			// The query is checked before the load span, so when both are invalid the query error
			// is reported.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		private class DataDefinitions : Fenvolia.cSupport.Providers.ConfigurationItemAttachmentProvider.DataDefinitions
		{
		}
	}
}
