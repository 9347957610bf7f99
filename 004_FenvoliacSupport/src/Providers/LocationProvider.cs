/*
 * Declares the Location provider, which adds nothing to LocationProviderBase except a nested
 * DataDefinitions type that other providers use for location table and column names.
 */
using System.Data.SqlClient;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides data access services for Location entity.
    /// </summary>
    internal class LocationProvider : LocationProviderBase
    {
        #region DataDefinitions

        /// <summary>
        /// Hides the inherited DataDefinitions; being empty, its members such as Table come only
        /// from DataDefinitionsBase.
        /// </summary>
        new internal class DataDefinitions : DataDefinitionsBase
        {

        }

        #endregion
    }
}
