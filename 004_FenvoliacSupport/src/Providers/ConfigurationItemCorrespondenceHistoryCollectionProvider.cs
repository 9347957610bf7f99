using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
  /// <summary>
  /// Provides collection level ConfigurationItemCorrespondenceHistory retrieval.
  /// </summary>
  internal class ConfigurationItemCorrespondenceHistoryCollectionProvider : ConfigurationItemCorrespondenceHistoryProviderBase {
  
    #region Fetch methods

    /// <summary>
    /// Gets the configuration item correspondence histories.
    /// </summary>
    /// <param name="loadSpan">Indicates what ConfigurationItemCorrespondenceHistory data is to be loaded.</param>
    /// <returns>ConfigurationItemCorrespondenceHistoryCollection containing ConfigurationItemCorrespondenceHistory(s) or empty collection if no ConfigurationItemCorrespondenceHistory(s) found.</returns>
    internal ConfigurationItemCorrespondenceHistoryCollection Get(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan) {
      // Validation runs before any database access.
      ValidateLoadSpan(loadSpan, "loadSpan");

      return LoadCollection(loadSpan, null);
    }

    /// <summary>
    /// Gets the configuration item correspondence histories.
    /// </summary>
    /// <param name="query">EntityQuery defining criteria to use to select ConfigurationItemCorrespondenceHistory records.</param>
    /// <param name="loadSpan">Indicates what ConfigurationItemCorrespondenceHistory data is to be loaded.</param>
    /// <returns>ConfigurationItemCorrespondenceHistoryCollection containing ConfigurationItemCorrespondenceHistory(s) or empty collection if no ConfigurationItemCorrespondenceHistory(s) found.</returns>
    internal ConfigurationItemCorrespondenceHistoryCollection Get(EntityQuery query, ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan) {
      // The query is checked before the load span, so when both arguments are bad the caller sees
      // the query error first.
      if (query == null) {
        throw new System.ArgumentNullException(@"query");
      }

      ValidateLoadSpan(loadSpan, "loadSpan");

      // This is the same loader as the unfiltered overload; the query limits which records are
      // read.
      return LoadCollection(loadSpan, query);
    }

    #endregion

    #region Define internal DataDefinitions class

    /// <summary>
    /// Deriving from the instance provider's definitions keeps the column definitions shared with
    /// single-record work.
    /// </summary>
    private class DataDefinitions : ConfigurationItemCorrespondenceHistoryProvider.DataDefinitions {
    }

    #endregion


  }
}
