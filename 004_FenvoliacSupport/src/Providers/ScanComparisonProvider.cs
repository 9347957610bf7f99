using System;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    /// Data Access Layer Provider for the ScanComparison class.
    /// </summary>
    internal class ScanComparisonProvider : ScanComparisonProviderBase {

        #region Create Methods...

        /// <summary>
        /// Requests an entity identified by the specified identifier
        /// </summary>
        /// <param name="identifier">An internal identifier used by the data store; not intended to be used by any client code.</param>
        /// <param name="loadSpan">A load span that defines which portions of an entity are populated.</param>
        /// <returns>A fully or partially populated entity.</returns>
        internal override ScanComparison Get(int identifier, ScanComparisonLoadSpan loadSpan) {
            ScanComparison instance = base.Get(identifier, loadSpan);
            if (loadSpan.Data.Load) {
                instance.SetLoadingStatus(true);
                // The data column is fetched by a second query after the base load, and only when
                // the load span requests Data; otherwise the entity's data stays unpopulated.
                instance.DeserializeScanComparisonData(GetAssetData(instance));
                // Loading status is true only while the stored bytes are deserialized and is set
                // back to false afterwards.
                instance.SetLoadingStatus(false);
            }
            return instance;
        }

        /// <summary>
        /// Fills an ScanComparison entity with its data.
        /// </summary>
        /// <param name="scanComparison"></param>
        internal override void Fill(ScanComparisonBase scanComparison) {
            base.Fill(scanComparison);
            // Only ScanComparison instances receive data here; other ScanComparisonBase types are
            // filled by the base alone even when Data is requested.
            if (scanComparison.LoadSpan.Data.Load && scanComparison is ScanComparison) {
                scanComparison.SetLoadingStatus(true);
                (scanComparison as ScanComparison).DeserializeScanComparisonData(GetAssetData(scanComparison));
                scanComparison.SetLoadingStatus(false);
            }
        }

        #endregion

        #region Delete Methods...

        /// <summary>
        /// Deletes the specified ScanComparison from the data store.
        /// </summary>
        /// <param name="scanComparison">An entity which gets deleted.</param>
        internal void Delete(ScanComparison scanComparison) {
            // Validate pre API call contracts.
            ValidateEntity(scanComparison, "scanComparison");

            // Execute command.
            string sql = "DELETE FROM SCAN_COMPARISON WHERE ID = @identifier";
            try {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, scanComparison.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            } finally {
                // Parameters live on the shared DataAccessService, so they are cleared in finally
                // even when Execute throws; a leftover @identifier would otherwise reach the next
                // command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Save Methods...

        /// <summary>
        /// Inserts the specified ScanComparison into the data store.
        /// </summary>
        /// <param name="scanComparison">An entity which gets inserted.</param>
        internal override void Insert(ScanComparison scanComparison) {
            // The base insert runs first so the row exists before SaveAssetData updates it by
            // identifier.
            base.Insert(scanComparison);

            // Update the asset.
            if (scanComparison.LoadSpan.Data.State.Equals(LoadSpanState.Dirty)) {
                // The column is written only when Data is Dirty; clean or unloaded data leaves the
                // stored bytes untouched.
                SaveAssetData(scanComparison);
            }
        }

        /// <summary>
        /// Updates the specified ScanComparison in the data store.
        /// </summary>
        /// <param name="scanComparison">An entity which gets updated.</param>
        internal override void Update(ScanComparison scanComparison) {
            // As with Insert, the row is saved before its data column is updated.
            base.Update(scanComparison);

            // Update the asset.
            if (scanComparison.LoadSpan.Data.State.Equals(LoadSpanState.Dirty)) {
                SaveAssetData(scanComparison);
            }
        }

        #endregion

        #region Helper Methods...

        /// <summary>
        /// Requests the asset's data.
        /// </summary>
        /// <param name="scanComparison"></param>
        private byte[] GetAssetData(ScanComparisonBase scanComparison) {
            StringBuilder sql = new StringBuilder();
            // Table and key names are literals and the column name comes from
            // DataDefinitions.Data; only the identifier value travels as a parameter.
            sql.AppendFormat("SELECT {0} from {1} where {2} = @identifier", DataDefinitions.Data, "SCAN_COMPARISON", "ID");

            try {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, scanComparison.Identifier);
                // ExecuteScalar yields the first column of the first row, cast here to a byte
                // array.
                return (byte[])DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString());
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Saves the asset's data.
        /// </summary>
        /// <param name="scanComparison"></param>
        private void SaveAssetData(ScanComparison scanComparison) {
            // Validate pre API call contracts.
            ValidateEntity(scanComparison, "scanComparison");

            // Prepare command.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("UPDATE {0} SET {1} = @data WHERE {2} = @identifier", "SCAN_COMPARISON", DataDefinitions.Data, "ID");

            // Execute command.
            try {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, scanComparison.Identifier);
                // The entity is serialized at save time, so the bytes reflect its current state.
                DataAccessService.AddParameter("@data", ParameterDirection.Input, ParameterType.Binary, 0, scanComparison.SerializeScanComparisonData());
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Inner Classes...

        /// <summary>
        /// Defines extra data contracts for the ScanComparison class.
        /// </summary>
        internal new class DataDefinitions : ScanComparisonProviderBase.DataDefinitionsBase {
            #region Constants...

            /// <summary>
            /// Shared by the read and the write of the binary column; changing it changes both
            /// statements.
            /// </summary>
            public const string Data = "DATA";

            #endregion
        }

        #endregion
    }
}
