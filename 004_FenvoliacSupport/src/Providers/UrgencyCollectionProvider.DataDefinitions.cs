namespace Fenvolia.cSupport.Providers
{
    partial class UrgencyCollectionProvider
    {
        /// <summary>
        /// Subclass to hold static data definitions.
        /// </summary>
        private new class DataDefinitions : UrgencyProvider.DataDefinitions
        {
        }
    }
}
