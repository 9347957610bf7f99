/*
 * Reads and updates VENDOR_PRODUCTS rows, which link a product to a vendor that is a customer, a
 * company or a support representative. ResolveVendorInfo maps the vendor type to its column,
 * column definition and parameter name, and the vendor queries use the result. Each query method
 * writes a WHERE fragment into an EntityQuery or a raw SQL string, and registers its parameters on
 * the shared DataAccessService. A finally block calls ClearParameters on every exit path. Rows
 * created before their product or vendor was saved are found by their own IDs (the pre-insert
 * lists), and the UpdatePreInsert methods later point them at the saved parent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provider that operates on generic collections of vendor products
    /// </summary>
    internal class VendorProductCollectionProvider : Generated.VendorProductProviderBase
    {
        /// <summary>
        /// Empty subclass, so that the column definitions of VendorProductProvider can be reached
        /// here by the short name DataDefinitions.
        /// </summary>
        private class DataDefinitions : VendorProductProvider.DataDefinitions
        {
        }

        /// <summary>
        /// Holds the column, the column definition and the SQL parameter name for one vendor type,
        /// all resolved together so that the WHERE text and the registered parameter always agree.
        /// </summary>
        internal struct VendorInfo
        {
            public string Column;
            public Fenvolia.Data.Access.ColumnInfo ColumnInfo;
            public string VendorParameter;
        }

        public static VendorInfo ResolveVendorInfo(EntityTypes vendorType)
        {
            VendorInfo info = new VendorInfo();

            // A vendor type outside the three cases leaves every field null, which
            // GetForAssetTypeAndVendor checks before building any SQL.
            switch ((int)vendorType)
            {
                case EntityTypes.Customer:
                    info.Column = "ID_CUSTOMER";
                    info.ColumnInfo = DataDefinitions.CustomerIdentifierColumn;
                    info.VendorParameter = "@customerId";
                    break;
                case EntityTypes.Company:
                    info.Column = "ID_COMPANY";
                    info.ColumnInfo = DataDefinitions.CompanyIdentifierColumn;
                    info.VendorParameter = "@companyId";
                    break;
                case EntityTypes.SupportRepresentative:
                    info.Column = "ID_REP";
                    info.ColumnInfo = DataDefinitions.SupportRepresentativeIdentifierColumn;
                    info.VendorParameter = "@repId";
                    break;
            }

            return info;
        }

        /// <summary>
        /// Loads with no query, so LoadCollection receives null and no extra filter.
        /// </summary>
        internal VendorProductCollection Get(VendorProductLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// The query is checked here because LoadCollection is handed it directly.
        /// </summary>
        internal VendorProductCollection Get(EntityQuery query, VendorProductLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Replaces the caller's query filter with one that selects the vendor products of a
        /// product; a new product is matched through preInsertIds instead.
        /// </summary>
        internal VendorProductCollection GetForProduct(VendorProductLoadSpan loadSpan, EntityQuery query, Product product, List<int> preInsertIds)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            try
            {
                StringBuilder customWhereCondition = new StringBuilder();
                
                // An unsaved product has no identifier to match ID_PRODUCT, so its rows are picked
                // by their own IDs.
                if (product.IsNew)
                {
                    // With nothing created yet the result is empty and no query runs; finally
                    // still clears parameters.
                    if (preInsertIds.Count == 0)
                    {
                        return new VendorProductCollection();
                    }
                    else
                    {
                        customWhereCondition.AppendFormat(" {0}.{1} IN (", "VENDOR_PRODUCTS", "ID");

                        foreach (int identifier in preInsertIds)
                        {
                            customWhereCondition.AppendFormat("{0}, ", identifier);
                        }
                        customWhereCondition.Append(")");
                        // Removes the trailing separator: ids [5, 8] build " VENDOR_PRODUCTS.ID IN
                        // (5, 8, )", and removing the last ", " gives " VENDOR_PRODUCTS.ID IN (5,
                        // 8)".
                        customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
                    }
                }
                else
                {
                    customWhereCondition.AppendFormat(" {0}.{1} = @productId", "VENDOR_PRODUCTS", "ID_PRODUCT");
                    DataAccessService.AddParameter("@productId", DataDefinitions.ProductIdentifierColumn, product.Identifier);
                }

                // Overwrites any CustomWhereCondition the caller already set on the query.
                query.CustomWhereCondition = customWhereCondition.ToString();

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Runs on normal return, early return and exceptions alike, so @productId is
                // removed in every case.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Counts the same rows that GetForProduct would load, using the same filter rules, but
        /// runs a scalar COUNT and skips any load span.
        /// </summary>
        internal int GetForProductCount(Product product, List<int> preInsertIds)
        {
            try
            {
                StringBuilder customWhereCondition = new StringBuilder();

                if (product.IsNew)
                {
                    if (preInsertIds.Count == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        customWhereCondition.AppendFormat(" {0}.{1} IN (", "VENDOR_PRODUCTS", "ID");

                        foreach (int identifier in preInsertIds)
                        {
                            customWhereCondition.AppendFormat("{0}, ", identifier);
                        }
                        customWhereCondition.Append(")");
                        customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
                    }
                }
                else
                {
                    customWhereCondition.AppendFormat(" {0}.{1} = @productId", "VENDOR_PRODUCTS", "ID_PRODUCT");
                    DataAccessService.AddParameter("@productId", DataDefinitions.ProductIdentifierColumn, product.Identifier);
                }

                // For a saved product this gives "SELECT COUNT(VENDOR_PRODUCTS.ID) FROM
                // VENDOR_PRODUCTS WHERE  VENDOR_PRODUCTS.ID_PRODUCT = @productId".
                string commandText = string.Format("SELECT COUNT({0}.{1}) FROM {0} WHERE {2}", "VENDOR_PRODUCTS", "ID", customWhereCondition.ToString());

                object count = DataAccessService.ExecuteScalar(CommandType.Text, commandText);

                // The scalar is unboxed straight to int, so the value the provider returns must be
                // a boxed int.
                return (int)count;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the vendor products of one vendor; vendorType selects which vendor column is
        /// matched through ResolveVendorInfo.
        /// </summary>
        internal VendorProductCollection GetForVendor(VendorProductLoadSpan loadSpan, EntityQuery query, int vendorId, EntityTypes vendorType, List<int> preInsertIds)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            try
            {
                VendorInfo vendorInfo = ResolveVendorInfo(vendorType);
                StringBuilder customWhereCondition = new StringBuilder();

                // A vendorId of 0 is treated as an unsaved vendor, whose rows can only be found
                // through preInsertIds.
                if (vendorId != 0)
                {
                    // For a customer this yields " VENDOR_PRODUCTS.ID_CUSTOMER = @customerId", and
                    // the matching parameter is added on the next line.
                    customWhereCondition.AppendFormat(" {0}.{1} = {2}", "VENDOR_PRODUCTS", vendorInfo.Column, vendorInfo.VendorParameter);
                    DataAccessService.AddParameter(vendorInfo.VendorParameter, vendorInfo.ColumnInfo, vendorId);
                }
                else
                {
                    if (preInsertIds.Count == 0)
                    {
                        return new VendorProductCollection();
                    }
                    else
                    {
                        customWhereCondition.AppendFormat(" {0}.{1} IN (", "VENDOR_PRODUCTS", "ID");

                        foreach (int identifier in preInsertIds)
                        {
                            customWhereCondition.AppendFormat("{0}, ", identifier);
                        }
                        customWhereCondition.Append(")");
                        customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
                    }
                }

                query.CustomWhereCondition = customWhereCondition.ToString();

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Count counterpart of GetForVendor, with the same zero-id and empty-list rules; an empty
        /// pre-insert list returns 0 without querying.
        /// </summary>
        internal int GetForVendorCount(int vendorId, EntityTypes vendorType, List<int> preInsertIds)
        {
            VendorInfo vendorInfo = ResolveVendorInfo(vendorType);

            try
            {
                StringBuilder customWhereCondition = new StringBuilder();

                if (vendorId != 0)
                {
                    customWhereCondition.AppendFormat(" {0}.{1} = {2}", "VENDOR_PRODUCTS", vendorInfo.Column, vendorInfo.VendorParameter);
                    DataAccessService.AddParameter(vendorInfo.VendorParameter, vendorInfo.ColumnInfo, vendorId);
                }
                else
                {
                    if (preInsertIds.Count == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        customWhereCondition.AppendFormat(" {0}.{1} IN (", "VENDOR_PRODUCTS", "ID");

                        foreach (int identifier in preInsertIds)
                        {
                            customWhereCondition.AppendFormat("{0}, ", identifier);
                        }
                        customWhereCondition.Append(")");
                        customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
                    }
                }

                string commandText = string.Format("SELECT COUNT({0}.{1}) FROM {0} WHERE {2}", "VENDOR_PRODUCTS", "ID", customWhereCondition.ToString());

                object count = DataAccessService.ExecuteScalar(CommandType.Text, commandText);

                return (int)count;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Once a product has been saved, points every pre-insert vendor product row at it by
        /// setting ID_PRODUCT.
        /// </summary>
        internal void UpdatePreInsertForProduct(Product product, List<int> preInsertIds)
        {
            try
            {
                StringBuilder preInsertIdList = new StringBuilder();

                foreach (int identifier in preInsertIds)
                {
                    preInsertIdList.AppendFormat("{0}, ", identifier);
                }
                // An empty list returns before any SQL runs, since "IN ()" would not be valid.
                if (preInsertIds.Count > 0)
                {
                    preInsertIdList = preInsertIdList.Remove(preInsertIdList.ToString().LastIndexOf(", "), 2);
                }
                else
                {
                    return;
                }

                StringBuilder query = new StringBuilder();

                // With ids [3, 4] this produces "UPDATE VENDOR_PRODUCTS SET ID_PRODUCT =
                // @productId WHERE ID IN (3, 4)".
                query.AppendFormat("UPDATE {0} SET {1} = @productId WHERE {2} IN ({3})", "VENDOR_PRODUCTS", "ID_PRODUCT", "ID", preInsertIdList.ToString());

                DataAccessService.AddParameter("@productId", DataDefinitions.ProductIdentifierColumn, product.Identifier);

                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal void UpdatePreInsertForVendor(int vendorId, EntityTypes vendorType, List<int> preInsertIds)
        {
            VendorInfo vendorInfo = ResolveVendorInfo(vendorType);

            try
            {
                StringBuilder preInsertIdList = new StringBuilder();

                foreach (int identifier in preInsertIds)
                {
                    preInsertIdList.AppendFormat("{0}, ", identifier);
                }
                if (preInsertIds.Count > 0)
                {
                    preInsertIdList = preInsertIdList.Remove(preInsertIdList.ToString().LastIndexOf(", "), 2);
                }
                else
                {
                    return;
                }

                StringBuilder query = new StringBuilder();

                query.AppendFormat("UPDATE {0} SET {1} = {2} WHERE {3} IN ({4})", "VENDOR_PRODUCTS", vendorInfo.Column, vendorInfo.VendorParameter, "ID"
                    , preInsertIdList.ToString());

                DataAccessService.AddParameter(vendorInfo.VendorParameter, vendorInfo.ColumnInfo, vendorId);

                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads one vendor's products joined to PRODUCTS, optionally narrowed by asset type and by
        /// end-user availability, sorted by product name.
        /// </summary>
        internal VendorProductCollection GetForAssetTypeAndVendor(VendorProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, Purchase purchase, bool getAvailableToEud)
        {
            EntityQuery query = new EntityQuery();

            VendorInfo vendorInfo = ResolveVendorInfo(vendorType);

            // An unrecognised vendor type has no column to filter on, so it returns an empty
            // collection instead of building SQL.
            if (vendorInfo.Column == null)
            {
                return new VendorProductCollection();
            }

            try
            {
                // Gives "INNER JOIN PRODUCTS ON PRODUCTS.ID = VENDOR_PRODUCTS.ID_PRODUCT", which
                // makes the PRODUCTS columns used below available.
                query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}", "PRODUCTS", "ID", "VENDOR_PRODUCTS", "ID_PRODUCT"));
                query.CustomWhereCondition = string.Format(" {0}.{1} = {2}", "VENDOR_PRODUCTS", vendorInfo.Column, vendorInfo.VendorParameter);
                DataAccessService.AddParameter(vendorInfo.VendorParameter, vendorInfo.ColumnInfo, vendorId);

                // The asset type filter applies only to a saved asset type; a new one leaves the
                // filter on the vendor alone.
                if (!assetType.IsNew)
                {
                    query.CustomWhereCondition = string.Format(" {0} AND {1}.{2} = @assetTypeId", query.CustomWhereCondition, "PRODUCTS"
                        , "ID_ASSET_TYPE");
                    DataAccessService.AddParameter("@assetTypeId", Generated.ProductProviderBase.DataDefinitionsBase.AssetTypeIdentifierColumn, assetType.Identifier);
                }

                // Compared against the literal 1, so this adds no parameter.
                if (getAvailableToEud)
                {
                    query.CustomWhereCondition = string.Format(" {0} AND {1}.{2} = 1", query.CustomWhereCondition, "PRODUCTS"
                        , "AVAILABLE_TO_EUD");
                }

                query.SortExpression = "Product.Name";

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gathers customer, company and representative vendors tied to the asset type into one
        /// list; a new asset type returns an empty list.
        /// </summary>
        internal List<IVendor> GetVendorsForAssetType(AssetType assetType, bool getAvailableToEud)
        {
            List<IVendor> responseList = new List<IVendor>();

            if (assetType.IsNew)
            {
                return responseList;
            }

            CustomerCollection customerVendors = CustomerCollectionService.GetCustomerVendorsForAssetType(assetType, getAvailableToEud);

            foreach (Customer vendor in customerVendors)
            {
                responseList.Add(vendor);
            }

            CompanyCollection companyVendors = CompanyCollectionService.GetCompanyVendorsForAssetType(assetType, getAvailableToEud);

            foreach (Company vendor in companyVendors)
            {
                responseList.Add(vendor);
            }

            SupportRepresentativeCollection repVendors = SupportRepresentativeCollectionService.GetRepVendorsForAssetType(assetType, getAvailableToEud);

            foreach (SupportRepresentative vendor in repVendors)
            {
                responseList.Add(vendor);
            }

            // Sorts the combined list by DisplayName in descending order, so the three vendor
            // kinds end up interleaved.
            Fenvolia.Collections.GenericComparer<IVendor>.SortDirection tmp = Fenvolia.Collections.GenericComparer<IVendor>.SortDirection.Descending;
            responseList.Sort(new Fenvolia.Collections.GenericComparer<IVendor>(tmp, "DisplayName"));


            return responseList;        
        }

        /// <summary>
        /// Gets the vendors of one type for a product, passing along that type's pre-insert ids; a
        /// type other than the three leaves the list empty.
        /// </summary>
        internal List<IVendor> GetVendorsForVendorType(EntityTypes vendorType, Product product, List<int> preInsertCustomerIds, List<int> preInsertCompanyIds, List<int> preInsertRepIds)
        {
            List<IVendor> responseList = new List<IVendor>();

            if (vendorType == EntityTypes.Customer)
            {
                CustomerCollection customerVendors = CustomerCollectionService.GetCustomerVendors(product, preInsertCustomerIds);
                
                foreach (Customer vendor in customerVendors)
                {
                    responseList.Add(vendor);
                }
            }
            else if (vendorType == EntityTypes.Company)
            {
                CompanyCollection companyVendors = CompanyCollectionService.GetCompanyVendors(product, preInsertCompanyIds);
                
                foreach (Company vendor in companyVendors)
                {
                    responseList.Add(vendor);
                }
            }
            else if (vendorType == EntityTypes.SupportRepresentative)
            {
                SupportRepresentativeCollection repVendors = SupportRepresentativeCollectionService.GetRepVendors(product, preInsertRepIds);

                foreach (SupportRepresentative vendor in repVendors)
                {
                    responseList.Add(vendor);
                }
            }

            Fenvolia.Collections.GenericComparer<IVendor>.SortDirection tmp = Fenvolia.Collections.GenericComparer<IVendor>.SortDirection.Descending;
            responseList.Sort(new Fenvolia.Collections.GenericComparer<IVendor>(tmp, "DisplayName"));

            return responseList;
        }

        /// <summary>
        /// Builds one vendor product per product that allows partial quantities, preferring the
        /// given representative's own entry over another representative's.
        /// </summary>
        internal VendorProductCollection GetAllRepVendorProducts(VendorProductLoadSpan loadSpan, SupportRepresentative rep)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            VendorProductCollection responseList = new VendorProductCollection();

            ProductCollection productResults = new ProductCollection();

            try
            {
                EntityQuery query = new EntityQuery();

                query.SortExpression = "Product.Name";
                // Selects every row assigned to any representative, sorted by product name.
                query.CustomWhereCondition = string.Format(" {0} IS NOT NULL", "ID_REP");

                VendorProductCollection repVendorProductsToRep = LoadCollection(loadSpan, query);

                // Fetches this representative's rows through the collection service, with a fresh
                // query and no pre-insert ids.
                VendorProductCollection repProducts = VendorProductCollectionService.GetForVendor(loadSpan, new EntityQuery(), rep.Identifier, EntityTypes.SupportRepresentative, new List<int>());


                // Keeps only the first row seen per product; productResults and responseList grow
                // together, so the same index refers to the same product in both.
                foreach (VendorProduct vp in repVendorProductsToRep)
                {
                    if (!productResults.Contains(vp.Product) && vp.Product.AllowPartialQuantities)
                    {
                        productResults.Add(vp.Product);
                        responseList.Add(vp);
                    }
                }

                // Replaces another representative's entry with this representative's entry for the
                // same product.
                for (int i = 0; i < repProducts.Count; i++)
                {
                    if (!responseList.Contains(repProducts[i]) && repProducts[i].Product.AllowPartialQuantities)
                    {
                        int index = productResults.IndexOf(repProducts[i].Product);
                        // The slot is found through productResults because of the shared indexing;
                        // it is not found by searching responseList.
                        responseList[index] = repProducts[i];
                    }
                }
            }
            finally
            {
                // Clears any parameters left on the shared service by the nested loads.
                DataAccessService.ClearParameters();
            }

            return responseList;

        }
    }
}
