using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
  /// <summary>
  /// Provides instance level ConfigurationItemCorrespondenceHistory retrieval.
  /// </summary>
  internal class ConfigurationItemCorrespondenceHistoryProvider : ConfigurationItemCorrespondenceHistoryProviderBase {

    #region Fetch methods

    #endregion

    #region Insert, Update, Delete

    /// <summary>
    /// Deletes the object from the database, if this object has not
    /// been persisted a Exception will be thrown.
    /// </summary>
    /// <param name="configurationItemCorrespondenceHistory">ConfigurationItemCorrespondenceHistory to process.</param>
    internal void Delete(ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory) {
      // This check runs before any parameter is added.
      ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");

      string sql = @"DELETE FROM CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY " +
                   @"WHERE ID = @identifier";

      try {
        // The identifier is bound as a typed parameter, not concatenated into the SQL text.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCorrespondenceHistory.Identifier);
        DataAccessService.Execute(CommandType.Text, sql.ToString());
      } finally {
        // Parameters accumulate on the shared data access service. Clearing them in finally, even
        // when Execute throws, keeps @identifier out of the next command.
        DataAccessService.ClearParameters();
      }
    }

    #endregion

    #region Define internal DataDefinitions class

    internal class DataDefinitions : DataDefinitionsBase {
    }

    #endregion
  }
}
