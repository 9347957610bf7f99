/*
 * Loads correspondence attachment collections through the base LoadCollection: unfiltered,
 * filtered by a caller's query, or limited to one correspondence's attachments. The correspondence
 * overload binds that correspondence's Guid as a named parameter on the shared DataAccessService
 * before loading, then clears the parameter in a finally block.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class CorrespondenceAttachmentCollectionProvider : CorrespondenceAttachmentProviderBase
	{
		internal CorrespondenceAttachmentCollection Get(CorrespondenceAttachmentLoadSpan loadSpan)
		{
			
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Passes a null query, unlike the overload below, which rejects null.
			return this.LoadCollection(loadSpan, null);
		}
		
		internal CorrespondenceAttachmentCollection Get(EntityQuery query, CorrespondenceAttachmentLoadSpan loadSpan)
		{
			
			if (null == query)
			{
				throw new System.ArgumentNullException("query");
			}
			
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			return this.LoadCollection(loadSpan, query);
		}
		
		internal CorrespondenceAttachmentCollection Get(Correspondence correspondence, CorrespondenceAttachmentLoadSpan loadSpan)
		{			
			
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// The placeholder here must match the name bound in AddParameter below.
			query.CustomWhereCondition = string.Format("{0} = @templateGuid", "EMAIL_MESSAGE_GUID");
			
			try
			{
				DataAccessService.AddParameter("@templateGuid", DataDefinitionsBase.CorrespondenceGuidColumn, correspondence.Guid);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even when loading throws, so the Guid parameter is not left on the shared
				// service for the next command.
				DataAccessService.ClearParameters();
			}
		}
		

		#region Entity Reader

		private class DataDefinitions : CorrespondenceAttachmentProvider.DataDefinitions
		{
		}

		#endregion
	}
}
