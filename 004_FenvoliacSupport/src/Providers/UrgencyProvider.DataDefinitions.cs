namespace Fenvolia.cSupport.Providers
{
    partial class UrgencyProvider
    {
        /// <summary>
        /// The URGENCY table, as the urgency providers' SQL text names it.
        /// </summary>
        internal const string TABLE_NAME = DataDefinitions.Table;

        /// <summary>
        /// Subclass to hold static data definitions.
        /// </summary>
        internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.UrgencyProviderBase.DataDefinitionsBase
        {

        }
    }
}
