/*
 * Extends the generated DynamicScan data access with three optional parts: an Asset stored in
 * serialized form in the SCAN column of the scan's own row, and an incident number and an asset
 * GUID read from the DYNAMIC_ASSET_SCAN_RELATIONS table. Get and Fill use the entity's load span
 * to decide which parts to read. Insert and Update write back only the asset, and only when its
 * span state is Dirty. Every query binds the scan's Identifier as @identifier on the shared
 * DataAccessService and clears the parameters in a finally block, so no parameter is left over for
 * the next command.
 */
using System;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides functionality for performing all data access tasks for <see cref="DynamicScan"/>.
    /// Deriving from the generated class for the DynamicScan, the usual Save, Delete and Get methods are provided. Those methods can
    /// be overrider to provide more functionality.
    /// </summary>
    internal class DynamicScanProvider : DynamicScanProviderBase
	{
        /// <summary>
        /// Runs the generated Get first, then loads each optional part whose span has Load set.
        /// Unlike Fill, this method does not check the span's State.
        /// </summary>
        internal override DynamicScan Get(int identifier, DynamicScanLoadSpan loadSpan)
        {
            DynamicScan dynamicScan = base.Get(identifier, loadSpan);


            if (loadSpan.AssetData.Load)
            {
                // Each optional load wraps its assignment in SetLoadingStatus(true) and
                // SetLoadingStatus(false).
                dynamicScan.SetLoadingStatus(true);
                
                dynamicScan.AssetData = GetAsset(dynamicScan);

                dynamicScan.SetLoadingStatus(false);
            }

            if (loadSpan.AttachedIncidentNumber.Load)
            {
                dynamicScan.SetLoadingStatus(true);
                LoadIncidentNumber(dynamicScan);
                dynamicScan.SetLoadingStatus(false);
            }

            if (loadSpan.AttachedAssetGuid.Load)
            {
                dynamicScan.SetLoadingStatus(true);
                LoadAssetGuid(dynamicScan);
                dynamicScan.SetLoadingStatus(false);
            }

            return dynamicScan;
        }

        /// <summary>
        /// Runs the generated Fill. Then, only for a DynamicScan instance, it loads each optional
        /// part whose span has Load set and whose State is not Dirty, so a value marked Dirty on
        /// the entity is kept rather than replaced. A plain DynamicScanBase gets only the generated
        /// fill.
        /// </summary>
        internal override void Fill(DynamicScanBase dynamicScan)
        {
            base.Fill(dynamicScan);

            if (dynamicScan is DynamicScan)
            {
                DynamicScan d = dynamicScan as DynamicScan;

                if (d.LoadSpan.AssetData.Load && d.LoadSpan.AssetData.State != LoadSpanState.Dirty)
                {
                    d.SetLoadingStatus(true);
                    d.AssetData = GetAsset(d);
                    d.SetLoadingStatus(false);
                }

                if (d.LoadSpan.AttachedIncidentNumber.Load && d.LoadSpan.AttachedIncidentNumber.State != LoadSpanState.Dirty)
                {
                    d.SetLoadingStatus(true);
                    LoadIncidentNumber(d);
                    d.SetLoadingStatus(false);
                }

                if (d.LoadSpan.AttachedAssetGuid.Load && d.LoadSpan.AttachedAssetGuid.State != LoadSpanState.Dirty)
                {
                    d.SetLoadingStatus(true);
                    LoadAssetGuid(d);
                    d.SetLoadingStatus(false);
                }
            }

        }

        /// <summary>
        /// The base insert runs first so the row exists when SaveAsset issues its UPDATE by
        /// identifier, since an UPDATE on a missing row changes nothing. The asset is written only
        /// when its span state is Dirty.
        /// </summary>
        internal override void Insert(DynamicScan dynamicScan)
        {
            base.Insert(dynamicScan);
            if (dynamicScan.LoadSpan.AssetData.State.Equals(LoadSpanState.Dirty))
            {
                SaveAsset(dynamicScan);
            }
        }

        /// <summary>
        /// Uses the same order as Insert: the row first, then the serialized asset only if
        /// AssetData is Dirty. AttachedIncidentNumber and AttachedAssetGuid are not written here.
        /// </summary>
        internal override void Update(DynamicScan dynamicScan)
        {
            base.Update(dynamicScan);
            if (dynamicScan.LoadSpan.AssetData.State.Equals(LoadSpanState.Dirty))
            {
                SaveAsset(dynamicScan);
            }
        }

        /// <summary>
        /// Removes only the scan's own row by identifier; this statement does not touch rows in
        /// DYNAMIC_ASSET_SCAN_RELATIONS.
        /// </summary>
        internal void Delete(DynamicScan dynamicScan)
        {
            ValidateEntity(dynamicScan, "dynamicScan");
            string sql = "DELETE FROM " + DataDefinitions.Table + " WHERE " + DataDefinitions.Identifier + " = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, dynamicScan.Identifier);
                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        private void LoadIncidentNumber(DynamicScan dynamicScan)
        {
            // The IS NOT NULL filter skips relation rows that have no incident number, so such
            // rows do not yield a value.
            string sql = string.Format(@"
SELECT {0}
FROM {1}
WHERE {2} = @identifier
AND {0} IS NOT NULL",
                                                        DataDefinitions.ScanRelationIncidentNumber,
                                                        DataDefinitions.ScanRelationTable,
                                                        DataDefinitions.ScanRelationScanIdentifier);
            try
            {
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, dynamicScan.Identifier);
                object incidentNumber = DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql);
                // An empty result is stored as string.Empty rather than null.
                if (incidentNumber == null)
                {
                    dynamicScan.AttachedIncidentNumber = string.Empty;
                }
                else
                {
                    dynamicScan.AttachedIncidentNumber = (string)incidentNumber;
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        private void LoadAssetGuid(DynamicScan dynamicScan)
        {
            string sql = string.Format(@"
SELECT {0}
FROM {1}
WHERE {2} = @identifier
AND {0} IS NOT NULL",
                                                        DataDefinitions.ScanRelationAssetGuid,
                                                        DataDefinitions.ScanRelationTable,
                                                        DataDefinitions.ScanRelationScanIdentifier);
            try
            {
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, dynamicScan.Identifier);
                object assetGuid = DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql);
                // An empty result becomes Guid.Empty. Otherwise the scalar is unboxed directly as
                // a Guid, so the column's values must arrive as a Guid.
                if (assetGuid == null)
                {
                    dynamicScan.AttachedAssetGuid = Guid.Empty;
                }
                else
                {
                    dynamicScan.AttachedAssetGuid = (Guid)assetGuid;
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Reads the SCAN column of the scan's row as a byte array and rebuilds the Asset with
        /// Asset.Deserialize, the reverse of the Serialize call in SaveAsset.
        /// </summary>
        private Fenvolia.cAsset.Facade.Schema.Asset GetAsset(DynamicScan dynamicScan)
        {
            string sqlStatement = string.Format("SELECT {0} from {1} where {2} = @identifier",
                                                DataDefinitions.Scan, DataDefinitions.Table, DataDefinitions.Identifier);

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, dynamicScan.Identifier);

                var data = (byte[])DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sqlStatement);
                return Fenvolia.cAsset.Facade.Schema.Asset.Deserialize(data);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal void SaveAsset(DynamicScan dynamicScan)
        {

            ValidateEntity(dynamicScan, "dynamicScan");

            string sql = string.Format("UPDATE {0} SET {1} = @asset WHERE {2} = @identifier", DataDefinitions.Table, DataDefinitions.Scan, DataDefinitions.Identifier);


            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, dynamicScan.Identifier);
                // The asset is serialized at save time and bound as a Blob with a size argument of
                // 0, unlike the 4 used for Int32 parameters.
                DataAccessService.AddParameter("@asset", System.Data.ParameterDirection.Input, ParameterType.Blob, 0, dynamicScan.AssetData.Serialize());

                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }



        /// <summary>
        /// Adds names to the generated definitions. Scan is the column that holds the serialized
        /// Asset, and the ScanRelation constants name the relation table and the columns read by
        /// LoadIncidentNumber and LoadAssetGuid.
        /// </summary>
        internal class DataDefinitions : DynamicScanProviderBase.DataDefinitionsBase
        {
            public const string Scan = "SCAN";

            public const string ScanRelationTable = "DYNAMIC_ASSET_SCAN_RELATIONS";

            public const string ScanRelationScanIdentifier = "ID_SCAN";

            public const string ScanRelationIncidentNumber = "INCIDENT_NUMBER";

            public const string ScanRelationAssetGuid = "ASSET_GUID";
        }
    }
}
