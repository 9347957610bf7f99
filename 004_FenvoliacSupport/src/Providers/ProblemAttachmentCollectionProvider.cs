#region Using directives

using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Represents the data source provider for ProblemAttachment entities.
	/// </summary>
	internal class ProblemAttachmentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ProblemAttachmentProviderBase
	{
		private class DataDefinitions : ProblemAttachmentProvider.DataDefinitions { }
		#region Methods


		// Explicit method provided by the concrete provider class that serves as an entry point for querying
		// the data source.
		internal ProblemAttachmentCollection Get(ProblemAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		// Explicit method provided by the concrete provider class that serves as an entry point for querying
		// the data source.
		internal ProblemAttachmentCollection Get(EntityQuery query, ProblemAttachmentLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}	

			ValidateLoadSpan(loadSpan, "loadSpan");							
			return LoadCollection(loadSpan, query);
		}
		
		
		// Explicit method provided by the concrete provider class that serves as an entry point for querying
		// the data source.
		internal ProblemAttachmentCollection Get(string problemNumber, ProblemAttachmentLoadSpan loadSpan)
		{
			// Validation runs before any parameter is added, so an invalid load span leaves the
			// service's parameters untouched.
			ValidateLoadSpan(loadSpan, "loadSpan");						

			EntityQuery query = new EntityQuery();

			// Set the custom where condition on the query.
			query.CustomWhereCondition = String.Format(
				"{0}.{1} = @number",	
				"PROBLEM_ATTACHMENTS",
				"PROBLEM_NUMBER");
			
			try
			{
				// The name must match the @number placeholder in the where condition above; the
				// problem number is bound as a value, never concatenated into the SQL text.
				DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, problemNumber);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters live on the shared data-access service, so they are cleared even when
				// loading throws; otherwise @number would be sent with the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion	
	}
}
