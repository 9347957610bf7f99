using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Encapsulates the data-access implementation used to access underlying PRIORITY_TIMELINE_EVENTS table records.
	/// </summary>
	internal class PriorityTimelineEventProvider : PriorityTimelineEventProviderBase
	{
		#region Constructor...

		/// <summary>
		/// Constructs a <see cref="PriorityTimelineEventProvider"/> instance.
		/// </summary>
		public PriorityTimelineEventProvider()
		{
		}

		#endregion

		#region Execution methods...

		/// <summary>
		/// Deletes the specified <paramref name="priorityTimelineEvent"/> instance from the database.
		/// </summary>
		/// <param name="priorityTimelineEvent">Contains a reference to the <see cref="PriorityTimelineEvent"/> record to be deleted.</param>
		internal void Delete(PriorityTimelineEvent priorityTimelineEvent)
		{
			//--- Confirm preconditions.
			ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");

			// Define query.
			string sqlQuery =
				"DELETE " +
					"FROM PRIORITY_TIMELINE_EVENTS " +
					"WHERE ID = @identifier";

			// Parameters go onto DataAccessService rather than onto a local command, so the
			// finally block clears them even when Execute throws. No parameter is then left behind
			// for the next command run through the service.
			try
			{
				// The name must match @identifier in the query text. The ID is bound as a value,
				// never spliced into the SQL.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, priorityTimelineEvent.Identifier);
				// If no row has this ID the DELETE affects nothing, and the affected row count is
				// not checked here.
				this.DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Embedded class...

		/// <summary>
		/// Encapsulates a model of the physical data-storage mechanism that corresponds to a <see cref="PriorityTimelineEvent"/> instance.
		/// </summary>
		internal class DataDefinitions : PriorityTimelineEventProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// Constructs a <see cref="DataDefinitions"/> instance.
			/// </summary>
			public DataDefinitions()
			{
			}
		}
		#endregion
	}
}
