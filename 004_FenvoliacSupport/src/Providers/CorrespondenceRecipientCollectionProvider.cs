/*
 * Loads collections of correspondence recipients: all rows, rows matching a caller's query, or the
 * rows linked to one correspondence. Each overload validates the load span and passes it, with an
 * optional query, to the inherited LoadCollection.
 */
using System;

using Fenvolia.cSupport.Entities; 
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;


namespace Fenvolia.cSupport.Providers
{
	internal class CorrespondenceRecipientCollectionProvider : CorrespondenceRecipientProviderBase
	{
		/// <summary>
		///		Get a collection of ALL CorrespondenceRecipient entries. BE CAREFUL, THIS COULD RETURN A LOT OF DATA.
		/// </summary>
		/// <returns>
		///		A CorrespondenceRecipientCollection object.
		/// </returns>
		internal CorrespondenceRecipientCollection Get(CorrespondenceRecipientLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query adds no joins, filter or sort, so every row is read with the default
			// 30-second command timeout.
			return LoadCollection(loadSpan, null);
		}

		internal CorrespondenceRecipientCollection Get(EntityQuery query, CorrespondenceRecipientLoadSpan loadSpan)
		{
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		internal CorrespondenceRecipientCollection Get(Correspondence correspondence,	CorrespondenceRecipientLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			EntityQuery query = new EntityQuery();
			// The filter names @id_correspondence, so that parameter must be registered on the
			// shared DataAccessService before LoadCollection builds and runs the select. The
			// finally block then clears it so it cannot reach the next statement.
			query.CustomWhereCondition = string.Format("{0} = @id_correspondence", "ID_EMAIL_MESSAGE");
			try
			{
				DataAccessService.AddParameter("@id_correspondence", CorrespondenceRecipientProviderBase.DataDefinitionsBase.CorrespondenceIdentifierColumn, correspondence.Identifier);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		private class DataDefinitions : CorrespondenceRecipientProvider.DataDefinitions
		{
		}
	}
}
