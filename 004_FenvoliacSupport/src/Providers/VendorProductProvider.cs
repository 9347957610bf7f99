/*
 * Deletes one vendor product by identifier and finds the cheapest end-user-available vendor
 * product for a product. GetLowestBid builds the normal select statement for the load span, forces
 * it to return a single row, and reads that row itself.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provider that operates on a single vendor product.
    /// </summary>
    internal class VendorProductProvider : Generated.VendorProductProviderBase
    {
        internal class DataDefinitions : Generated.VendorProductProviderBase.DataDefinitionsBase
        {
            /// <summary>
            /// The VENDOR_PRODUCTS table under the spelling of the customer collection provider's
            /// vendor queries.
            /// </summary>
            public const string VENDOR_PRODUCTS_TABLE = Table;
        }

        /// <summary>
        /// Removes a single row by ID; the parameter is cleared even if the delete throws.
        /// </summary>
        internal void Delete(VendorProduct vendorProduct)
        {
            ValidateEntity(vendorProduct, "vendorProduct");

            string commandText = "DELETE FROM VENDOR_PRODUCTS WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, vendorProduct.Identifier);
                DataAccessService.Execute(CommandType.Text, commandText.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns the lowest-priced offer, or an empty VendorProduct when there are no available
        /// rows.
        /// </summary>
        internal VendorProduct GetLowestBid(Product product, VendorProductLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();

            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", "PRODUCTS", "VENDOR_PRODUCTS", "ID_PRODUCT", "ID"));

            // ORDER BY is appended inside the custom WHERE text, so it must stay the last clause
            // of the generated statement.
            query.CustomWhereCondition = string.Format(" {0}.{1} = 1 AND {2}.{3} = @productId ORDER BY {2}.{4}", "PRODUCTS", "AVAILABLE_TO_EUD", "VENDOR_PRODUCTS", "ID_PRODUCT", "PRICE");

            VendorProductCollection results = new VendorProductCollection();

            try
            {

                DataAccessService.AddParameter("@productId", DataDefinitions.ProductIdentifierColumn, product.Identifier);
                string query2 = GetSelectStatement(loadSpan, query);
                // Inserts after the first "SELECT" (6 characters): "SELECT x" becomes "SELECT
                // TOP(1)  x", so only the cheapest row comes back.
                query2 = query2.Insert(query2.IndexOf("SELECT", 0) + 6, " TOP(1) ");

                IDataReader reader = null;

                DataAccessService.Execute(CommandType.Text, query2, out reader);

                using (reader)
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                        {
                            // IsLoading is held true while rows are added and then reset.
                            results.IsLoading = true;
                            VendorProduct entity = null;

                            do
                            {
                                entity = new VendorProduct(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

                                results.Add(LoadFromReader(entity, reader));
                            } while (reader.Read());

                            results.IsLoading = false;
                        }
                    }
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            if (results.Count > 0)
            {
                return results[0];
            }
            else
            {
                return new VendorProduct();
            }
        }
        
    }
}
