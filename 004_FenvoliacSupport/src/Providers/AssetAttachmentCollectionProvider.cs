namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// AssetAttachmentCollectionProvider class.
	/// </summary>
	internal class AssetAttachmentCollectionProvider : Generated.AssetAttachmentProviderBase
	{

		#region DataDefinitions

		private class DataDefinitions
			: AssetAttachmentProvider.DataDefinitions
		{

		}

		#endregion

		#region Data Retrieval

		/// <summary>
		/// Retrieves a collection of AssetAttachment instances based on the indicated
		///		load span argument.
		/// </summary>
		internal Entities.Collections.AssetAttachmentCollection Get(
			Entities.LoadSpans.AssetAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query loads every attachment. The query overload rejects null, so unfiltered
			// loads go through this method.
			return(LoadCollection(loadSpan, (EntityQuery)null));
		}

		/// <summary>
		/// Retrieves a collection of AssetAttachment instances based on the indicated
		///		query and load span arguments.
		/// </summary>
		internal Entities.Collections.AssetAttachmentCollection Get(
			EntityQuery query,
			Entities.LoadSpans.AssetAttachmentLoadSpan loadSpan)
		{
			// A null query would load every attachment, so a real query is required here.
			if (query == null)
			{
				throw new System.ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");
			return(LoadCollection(loadSpan, query));
		}

		#endregion

	}
}
