/*
 * Writes a flags enum value to the database as one stored-procedure call per set flag. Each call
 * carries the containing row's identifier, the flag's integer value and its name.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cAsset.Data.Proxy {
    public class EnumProxyServiceBase : DataProxyService {
        /// <summary>
        /// Inserts one record in the database for each flag set in the enum value.
        /// </summary>
        /// <param name="containingTypeIdentifier">The identifier of the containing type, could also be the identifier of the asset
        /// when inserting in the main query.</param>
        /// <param name="enumValue">The enum value whose flags are inserted.</param>
        /// <param name="enumType">The enum type used to convert each flag name to its integer value.</param>
        /// <param name="containingTableName">The container table name in which the enum will be inserted.</param>
        /// <param name="insertProcedureName">The stored procedure name.</param>
        /// <param name="assetIdentifier">The identifier of the asset, only used when the containing table is not ASSET.</param>
        public void Insert(int containingTypeIdentifier, Enum enumValue, Type enumType, string containingTableName, string insertProcedureName, int assetIdentifier) {
            // For a flags enum, ToString joins the set names with ', ', so splitting on commas
            // yields one name per flag. A value with no matching names comes back as its number
            // and becomes a single row.
            string flags = enumValue.ToString();
            string[] enums = flags.Split(new char[] { ',' });
            int value;
            try {
                foreach (string item in enums) {
                    // The cast requires the enum's underlying type to be int.
                    value = (int)Enum.Parse(enumType, item);
                    das.AddParameter("@ID_" + containingTableName, ParameterDirection.Input, ParameterType.Int, 4, containingTypeIdentifier);
                    // For the ASSET table the first parameter is already named @ID_ASSET, so
                    // adding it again would give a duplicate name.
                    if (containingTableName != "ASSET") {
                        das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int, 4, assetIdentifier);
                    }
                    das.AddParameter("@VALUE", ParameterDirection.Input, ParameterType.Int, 4, value);
                    das.AddParameter("@VALUE_STRING", ParameterDirection.Input, ParameterType.VarChar, 4000, item);
                    das.Execute(CommandType.StoredProcedure, insertProcedureName);
                    das.ClearParameters();
                }
            } finally {
                // This also runs when a call throws, so no partly built parameter set is left on
                // the shared service for the next caller.
                das.ClearParameters();
            }
        }
    }
}
