/*
 * Holds settings for importing assets as public fields: a connection string and query, the columns
 * that give name, type and owner details, default type and owner IDs, mapped column and
 * synchronization options, and an enable flag.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
    public class AssetImportConfigData
    {
        public string ImportConnectionString;
        public string ImportQuery;
        public int ImportDuplicates;
        public string ImportNameColumn;
        public bool ImportMapType;
        public string ImportTypeColumn;
        public int ImportDefaultType;
        public bool ImportMapOwner;
        public string ImportFirstNameColumn;
        public string ImportLastNameColumn;
        public string ImportEmailColumn;
        public bool ImportCreateOwner;
        public int ImportDefaultOwner;
        public string ImportMappedColumns;
        public int ImportSynchronizationFields;
        public bool ImportEnabled;
    }
}
