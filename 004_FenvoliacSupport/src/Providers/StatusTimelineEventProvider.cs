using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers {
  /// <summary>
  /// Data provider class for StatusTimelineEvents.
  /// </summary>
  internal class StatusTimelineEventProvider : StatusTimelineEventProviderBase {
    /// <summary>
    /// Delete the given status timeline event from the database.
    /// </summary>
    /// <param name="statusTimelineEvent">The status timeline event to delete.</param>
    internal void Delete(StatusTimelineEvent statusTimelineEvent) {
      // Validation runs before the try, so a rejected entity never adds a parameter to the shared
      // data access service.
      ValidateEntity(statusTimelineEvent, "statusTimelineEvent");

      const string query = "DELETE FROM STATUS_TIMELINE_EVENTS WHERE ID = @identifier";

      try {
        DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, statusTimelineEvent.Identifier);

        // Execute the query, no return value necessary.
        DataAccessService.Execute(CommandType.Text, query);
      } finally {
        // Cleared in finally so a failed Execute cannot leave @identifier bound for the next
        // command on the same service.
        DataAccessService.ClearParameters();
      }
    }

    /// <inheritdoc />
    internal class DataDefinitions : DataDefinitionsBase {}
  }
}
