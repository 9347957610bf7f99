namespace Fenvolia.cSupport.Providers
{
    partial class UrgencyProvider
    {
        /// <summary>
        /// Subclass to hold static data definitions.
        /// </summary>
        internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.UrgencyProviderBase.DataDefinitionsBase
        {

        }
    }
}
