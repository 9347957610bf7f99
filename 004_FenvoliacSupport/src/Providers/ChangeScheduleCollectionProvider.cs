/*
 * Loads ChangeSchedule collections through the inherited LoadCollection, either with no condition,
 * with a caller-supplied query, or filtered on schedule type and completion flag. The filtered
 * lookup puts its values into named parameters on the shared DataAccessService before loading, and
 * clears them in a finally block so they do not carry over into a later command.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeScheduleCollectionProvider : ChangeScheduleProviderBase
	{
		internal ChangeScheduleCollection Get(ChangeScheduleLoadSpan loadSpan)
		{
			base.ValidateLoadSpan(loadSpan, "loadSpan");

			// The null passes no query, so no caller condition is supplied.
			return this.LoadCollection(loadSpan, null);
		}

		internal ChangeScheduleCollection Get(EntityQuery query, ChangeScheduleLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			base.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		internal ChangeScheduleCollection GetByScheduleType(ChangeScheduleLoadSpan loadSpan, ScheduleType scheduleType, bool isCompleted)
		{
			base.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery condition = new EntityQuery();

			try
			{
                condition.CustomWhereCondition = string.Format("{0} = @scheduleType", "SCHEDULE_TYPE");
				// The enum is cast to int because that is the value bound to the parameter for the
				// type column.
				DataAccessService.AddParameter("@scheduleType", DataDefinitionsBase.ScheduleTypeColumn, (int) scheduleType);

                // The clause is appended to the one above, so both must match: for example, a
                // scheduleType of 2 with isCompleted true gives "SCHEDULE_TYPE = @scheduleType AND
                // SCHEDULE_COMPLETED = @isCompleted".
                condition.CustomWhereCondition += string.Format(" AND {0} = @isCompleted", "SCHEDULE_COMPLETED");
				DataAccessService.AddParameter("@isCompleted", DataDefinitionsBase.ScheduleCompletedColumn, isCompleted);

				return this.LoadCollection(loadSpan, condition);
			}
			finally
			{
				// This also runs when loading throws, so the parameters never remain on the shared
				// service.
				DataAccessService.ClearParameters();
			}
		}

		private class DataDefinitions : ChangeScheduleProvider.DataDefinitions
		{
		}
	}
}
