/*
 * Deletes one AssigneeTimelineEvent row from ASSIGNEE_TIMELINE_EVENTS by its identifier, using the
 * shared DataAccessService in three steps: add the parameter, execute, then clear parameters.
 */
using System.Data;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers {
	/// <summary>
	/// Entity provider class for <see cref="AssigneeTimelineEvent">AssigneeTimelineEvents</see>.
	/// </summary>
	internal class AssigneeTimelineEventProvider : AssigneeTimelineEventProviderBase {
		/// <summary>
		/// Delete an <see cref="AssigneeTimelineEvent">AssigneeTimelineEvent</see>.
		/// </summary>
		/// <param name="assigneeTimelineEvent">
		/// The <see cref="AssigneeTimelineEvent">AssigneeTimelineEvent</see> to delete.
		/// </param>
		internal void Delete(AssigneeTimelineEvent assigneeTimelineEvent) {
			ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");
			string sql = @"DELETE FROM ASSIGNEE_TIMELINE_EVENTS WHERE ID = @identifier";
			try {
				// The identifier is bound as a parameter, typed by the identifier column
				// definition, rather than written into the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, assigneeTimelineEvent.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			} finally {
				// Because this runs in finally, a failed Execute still leaves no parameter behind
				// for the service's next command.
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : DataDefinitionsBase {
		}
	}
}
