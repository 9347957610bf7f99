using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// <para>The EventLogEntryProvider type. This type supports the cSupport Entity infrastructure and is
  /// not intended to be used directly from your code. This type is registered with the cSupport.EventLogEntryProvider entity.</para>
  /// </summary>
  internal class EventLogEntryProvider : EventLogEntryProviderBase
  {
    #region Delete Methods

    internal void Delete(EventLogEntry eventLogEntry)
    {
      ValidateEntity(eventLogEntry, "eventLogEntry");

      string sqlText = "DELETE FROM EVENT_LOG_ENTRY WHERE ID = @identifier";
      try
      {
        DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, eventLogEntry.Identifier);
        DataAccessService.Execute(CommandType.Text, sqlText.ToString());
      }
      finally
      {
        // This is cleared even on failure, so @identifier does not carry into the next command.
        DataAccessService.ClearParameters();
      }
    }

    #endregion

    #region Purge

    /// <summary>
    /// Purge the event log entries for a date range
    /// </summary>
    /// <param name="purgeDate">Oldest event log entry date to keep </param>
    internal void AutoPurge(DateTime purgeDate)
    {
      // The comparison is strict less-than, so entries dated exactly purgeDate are kept.
      string sqlText = "DELETE FROM EVENT_LOG_ENTRY WHERE " + DataDefinitions.DateColumn + " < @purgeDate";
      try
      {
        DataAccessService.AddParameter("@purgeDate", DataDefinitions.DateColumn, purgeDate);
        DataAccessService.Execute(CommandType.Text, sqlText.ToString());
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Purge all of the event log entries
    /// </summary>
    internal void Purge()
    {
      // This removes every row in one statement rather than row by row, and resets any identity
      // seed on the table. No parameters are added, so none are cleared.
      string sqlText = "TRUNCATE TABLE EVENT_LOG_ENTRY";
      DataAccessService.Execute(CommandType.Text, sqlText.ToString());
    }

    #endregion

    #region Internal Types

    /// <summary>
    /// This hides the base DataDefinitions; EventLogEntryCollectionProvider derives its own from
    /// this one.
    /// </summary>
    new internal class DataDefinitions : EventLogEntryProviderBase.DataDefinitionsBase
		{
      #region Constructors

      public DataDefinitions() { }

			#endregion
		}
    #endregion
  }
}
