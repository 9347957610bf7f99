/*
 * Deletes one category timeline event by its identifier, validating the entity and then running a
 * parameterized DELETE through the shared data access service.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class CategoryTimelineEventProvider : CategoryTimelineEventProviderBase
	{
		internal void Delete(CategoryTimelineEvent categoryTimelineEvent)
		{
			ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");

			String sql = "DELETE FROM " +
						 "CATEGORY_TIMELINE_EVENTS " +
						 "WHERE " +
						 "ID = @identifier";

			// Parameters are held on the shared service, so the finally block clears them even
			// when Execute throws, keeping them out of the next command.
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, categoryTimelineEvent.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#region DataDefinitions Class
		internal class DataDefinitions : DataDefinitionsBase { }
		#endregion
	}
}
