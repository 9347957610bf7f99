using System;
using System.Data;

using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Data.Proxy
{
    /// <summary>
    /// This is the base class for all data proxy services, ie services that
    /// perform database access. It provides common validation and other
    /// helper methods for the derived classes; and it wraps the actual
    /// data access service component DataAccessService that performs
    /// the actual database access.
    /// </summary>
    public class DataProxyService : IDisposable
    {
        public DataAccessService das;

        static DataProxyService()
        {
        }
        public DataProxyService() : this(WebConfigProxyService.ConnectionString)
        {
        }
        public DataProxyService(string conString)
        {
            das = new DataAccessService(conString);
        }

        /// <summary>
        /// The null check is needed because das is a public field and may have been set to null
        /// after construction.
        /// </summary>
        public virtual void Dispose()
        {
            if (das != null)
                das.Dispose();
        }

        /// <summary>
        /// Determines whether the DataSet contains a valid DataTable and at least one row.
        /// </summary>
        /// <param name="ds"></param>
        public static bool DataSetContainsRows(DataSet ds)
        {
            return DataProxyService.DataSetContainsRows(ds, false);
        }

        /// <summary>
        /// Determines whether the DataSet contains a valid DataTable and at least one row.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="checkAllTables">
        /// If there are multiple tables returned together in the dataset, any table with rows counts.
        /// </param>
        public static bool DataSetContainsRows(DataSet ds, bool checkAllTables)
        {
            // checkAllTables only takes effect with more than one table. A single-table set falls
            // through to the first-table check below.
            if (checkAllTables == true && ds.Tables.Count > 1)
            {
                foreach (DataTable table in ds.Tables)
                {
                    if (table.Rows != null && table.Rows.Count > 0)
                        return true;
                }
            }
            else
            {
                // DataSetContainsTables runs first so that a null or table-less DataSet returns
                // false before Tables[0] is indexed.
                if (DataSetContainsTables(ds) && (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0))
                    return true; 
            }

            return false;
        }

        /// <summary>
        /// Determines whether the DataSet contains at least one DataTable.
        /// </summary>
        /// <param name="ds"></param>
        public static bool DataSetContainsTables(DataSet ds)
        {
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return false;
            else
                return true;
        }

        protected void ValidateIdentifier(int identifier)
        {
            // Zero is rejected as well as negative values.
            if (identifier <= 0)
                throw new ArgumentOutOfRangeException("An identifier cannot be less than or equal to zero.", "identifier");
        }

        /// <summary>
        /// Any failure returns def, including a missing table, column or row, or a NULL value. The
        /// unbox needs an exact Int32, so a bigint column also yields def.
        /// </summary>
        protected int GetIntValue(DataSet ds, int table, int row, string col, int def)
        {
            int value = def;
            try
            {
                if (ds.Tables[table].Rows.Count > 0)
                    value = (int)ds.Tables[table].Rows[row][col];
            }
            catch
            {
                value = def;
            }

            return value;
        }

        /// <summary>
        /// A NULL column does not fall back to def, because DBNull converts to text without
        /// throwing.
        /// </summary>
        protected string GetStringValue(DataSet ds, int table, int row, string col, string def)
        {
            string value = def;
            try
            {
                if (ds.Tables[table].Rows.Count > 0)
                    value = ds.Tables[table].Rows[row][col].ToString();
            }
            catch
            {
                value = def;
            }

            return value;
        }

        protected bool GetBoolValue(DataSet ds, int table, int row, string col, bool def)
        {
            bool value = def;
            try
            {
                if (ds.Tables[table].Rows.Count > 0)
                    value = (bool)ds.Tables[table].Rows[row][col];
            }
            catch
            {
                value = def;
            }

            return value;
        }

        /// <summary>
        /// There is no caller default here, so every failure returns Guid.Empty.
        /// </summary>
        protected Guid GetGuidValue(DataSet ds, int table, int row, string col)
        {
            Guid value = Guid.Empty;
            try
            {
                if (ds.Tables[table].Rows.Count > 0)
                    value = (Guid)ds.Tables[table].Rows[row][col];
            }
            catch
            {
            }

            return value;
        }

        /// <summary>
        /// Null means either no row, a failed cast, or a missing column.
        /// </summary>
        protected byte[] GetByteArray(DataSet ds, int table, int row, string col)
        {
            byte[] value = null ;

            try
            {
                if (ds.Tables[table].Rows.Count > 0)
                    value = (byte[])ds.Tables[table].Rows[row][col];
            }
            catch
            {
                value = null;
            }

            return value;
        }

        // Gets an entire table from the DataSet
        protected DataTable GetDataTable(DataSet ds, int table)
        {
            // An out-of-range index returns an empty table instead of null, so callers can read
            // Rows without a null check.
            try
            {
                return ds.Tables[table];
            }
            catch
            {
                return new DataTable();
            }
        }
    }
}
