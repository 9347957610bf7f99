/*
 * Builds SQL filter text and joins on EntityQuery objects to load collections of Company entities.
 * Each lookup writes a CustomWhereCondition, sometimes with a join, then registers any named
 * parameter on the shared DataAccessService. It hands the query to the inherited LoadCollection
 * and clears the parameters in a finally block. Because parameters sit on the service rather than
 * on the query, AddParameter has to come before the load and ClearParameters after it. Companies
 * flagged for pending deletion are dropped by a flag condition unless the caller asks for them.
 * One vendor lookup instead wraps the inherited select statement in its own SELECT DISTINCT and
 * reads the rows itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection-returning company lookups on the same generated base as CompanyProvider; the SQL
	/// names come from the private nested DataDefinitions, which inherits
	/// CompanyProvider.DataDefinitions and adds the group membership names.
	/// </summary>
	internal class CompanyCollectionProvider
		: Generated.CompanyProviderBase
	{
		#region Get Methods

		/// <summary>
		/// With includePendingDeletion true the query stays null, so this method adds no condition
		/// at all. With false, a new query is created whose only condition is the pending-deletion
		/// flag test.
		/// </summary>
		internal Entities.Collections.CompanyCollection Get(Entities.LoadSpans.CompanyLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = null;

			if (!includePendingDeletion)
			{
				query = new EntityQuery();

				// In SQL a NULL flag makes '!= 1' unknown, so only rows whose flag holds a
				// non-null value other than 1 pass, for example 0.
				query.CustomWhereCondition =
						String.Format(
							" {0}.{1} != 1 ",
							DataDefinitions.Table,
							DataDefinitions.PendingDeletionColumn);
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Applies the same pending-deletion filter, merged into a caller-supplied query. The
		/// caller's query object itself is changed. A null query throws ArgumentNullException
		/// before the load span is checked.
		/// </summary>
		internal Entities.Collections.CompanyCollection Get(EntityQuery query, Entities.LoadSpans.CompanyLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			if (!includePendingDeletion)
			{
				string customWhereConditionPending =
						String.Format(
							" {0}.{1} != 1 ",
							DataDefinitions.Table,
							DataDefinitions.PendingDeletionColumn);

				// A caller condition X becomes '(X) AND  table.flag != 1 '. The parentheses stop
				// an OR inside X from grouping with the added AND: 'A OR B AND flag' would let
				// every A row through regardless of the flag.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition =
							String.Format(
								"({0}) AND {1}",
								query.CustomWhereCondition,
								customWhereConditionPending);
				}
				else
				{
					query.CustomWhereCondition = customWhereConditionPending;
				}
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Identical to the previous overload except that commandTimeout is forwarded to
		/// LoadCollection together with the query.
		/// </summary>
		internal Entities.Collections.CompanyCollection Get(EntityQuery query, Entities.LoadSpans.CompanyLoadSpan loadSpan, bool includePendingDeletion, int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			if (!includePendingDeletion)
			{
				string customWhereConditionPending =
						String.Format(
							" {0}.{1} != 1 ",
							DataDefinitions.Table,
							DataDefinitions.PendingDeletionColumn);

				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition =
							String.Format(
								"({0}) AND {1}",
								query.CustomWhereCondition,
								customWhereConditionPending);
				}
				else
				{
					query.CustomWhereCondition = customWhereConditionPending;
				}
			}

			return LoadCollection(loadSpan, query, commandTimeout);
		}

		/// <summary>
		/// Builds an inline IN list from the identifiers. The values are ints written with
		/// ToString, so no parameters are registered here.
		/// </summary>
		internal Entities.Collections.CompanyCollection Get(int[] identifiers, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// An empty array returns an empty collection without running a query; otherwise the
			// Remove below would strip the '(' instead of a trailing comma and produce 'IN )'.
			if (identifiers.Length == 0)
			{
				return new Entities.Collections.CompanyCollection();
			}

			StringBuilder builder = new StringBuilder();

			builder.Append(DataDefinitions.IdentifierColumn);
			builder.Append(" IN (");

			foreach (int identifier in identifiers)
			{
				builder.Append(identifier.ToString());
				builder.Append(",");
			}

			// Each identifier is followed by a comma, so the last character is dropped: {3, 7}
			// gives 'IN (3,7,' and then 'IN (3,7)'. Duplicate identifiers simply stay in the list.
			builder.Remove(builder.Length - 1, 1);
			builder.Append(")");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = builder.ToString();

			return LoadCollection(loadSpan, query);
		}

		internal Entities.Collections.CompanyCollection Get(Entities.ApprovalCycle approvalCycle, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition =
					String.Format(
						"{0}.{1} = @approvalCycleIdentifier",
						DataDefinitions.Table,
						DataDefinitions.ApprovalCycleIdentifierColumn);

			// The parameter is added inside try so that the finally removes it even if the load
			// throws.
			try
			{
				DataAccessService.AddParameter(
						"@approvalCycleIdentifier",
						DataDefinitions.ApprovalCycleIdentifierColumn,
						approvalCycle.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion Get Methods

		/// <summary>
		/// Returns the members of a customer group. Membership is tested with an IN subquery over
		/// the membership table rather than a join, so a company listed twice for the group is not
		/// returned twice by this condition.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetGroupMembers(Entities.Group group, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			ValidateEntity(group, "group");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Any other group type throws ArgumentException naming both types. The group and load
			// span are validated before this check.
			if (group.GroupType != Entities.GroupTypes.Customer)
			{
				throw
						new ArgumentException(
							String.Format("The Specified Group is not a {0} Group it's a {1} Group.", Entities.GroupTypes.Customer, group.GroupType),
							"group");
			}

			// The membership constants already carry the 'COMPANY_GROUPS.' prefix, so only the
			// outer company column is qualified here. The result reads 'table.id IN ( SELECT
			// COMPANY_GROUPS.ID_MEMBER FROM COMPANY_GROUPS WHERE COMPANY_GROUPS.ID_GROUP =
			// @groupIdentifier)'.
			StringBuilder builder = new StringBuilder();
			builder.Append(DataDefinitions.Table);
			builder.Append(".");
			builder.Append(DataDefinitions.IdentifierColumn);
			builder.Append(" IN (");
			builder.Append(" SELECT ");
			builder.Append(DataDefinitions.GroupMembersMemberIdentifier);
			builder.Append(" FROM ");
			builder.Append(DataDefinitions.GroupMembersTable);
			builder.Append(" WHERE ");
			builder.Append(DataDefinitions.GroupMembersGroupIdentifier);
			builder.Append(" = @groupIdentifier)");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = builder.ToString();

			try
			{
				// Registered with the nested Int32 GroupIdentifierColumn, which names the same
				// COMPANY_GROUPS.ID_GROUP column the subquery compares.
				DataAccessService.AddParameter("@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns vendor companies that can still be attached to product. The load span starts
		/// from CompanyLoadSpan(false), with only DisplayName switched on here. Companies already
		/// linked are excluded, through a table lookup for a saved product or through preInsertIds
		/// for an unsaved one.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetCompanyVendors(Entities.Product product, List<int> preInsertIds)
		{
			try
			{
				Entities.LoadSpans.CompanyLoadSpan loadSpan = new Entities.LoadSpans.CompanyLoadSpan(false);

				loadSpan.DisplayName.Load = true;

				EntityQuery query = new EntityQuery();

				// Unlike the Get overloads, the flag test here is '= 0', so only rows whose
				// pending-deletion flag is exactly 0 pass. These column names are not
				// table-qualified.
				query.CustomWhereCondition = String.Format("{0} = 1 AND {1} = 0", DataDefinitions.IsVendorColumn, DataDefinitions.PendingDeletionColumn);

				#region Filter out companies who have already been added to a vendor product

				// For a saved product the exclusion reads the vendor-product table through
				// @productId; preInsertIds is not consulted in this branch.
				if (!product.IsNew)
				{
					// The subquery keeps 'IS NOT NULL' because in SQL 'x NOT IN (...)' is never
					// true when the list holds a NULL, which would return no vendors at all.
					query.CustomWhereCondition =
					   String.Format("{0} AND {1} NOT IN (SELECT {2} FROM {3} WHERE {4} = @productId AND {2} IS NOT NULL)",
					               query.CustomWhereCondition,
					               DataDefinitions.IdentifierColumn,
					               VendorProductProvider.DataDefinitions.CompanyIdentifierColumn,
					               VendorProductProvider.DataDefinitions.Table,
					               VendorProductProvider.DataDefinitions.ProductIdentifierColumn);

					DataAccessService.AddParameter("@productId", VendorProductProvider.DataDefinitions.ProductIdentifierColumn, product.Identifier);
				}
				else if (preInsertIds.Count > 0)
				{
					// For an unsaved product the ids are joined with ', ', so [4, 9] gives 'NOT IN
					// (4, 9)', and no parameter is added. An unsaved product with an empty list
					// gets no exclusion.
					StringBuilder builder = new StringBuilder(string.Empty);

					for (int index = 0; index < preInsertIds.Count; index++)
					{
						builder.Append(preInsertIds[index].ToString());

						if (index != preInsertIds.Count - 1)
						{
							builder.Append(", ");
						}
					}

					query.CustomWhereCondition =
						String.Format("{0} AND {1} NOT IN ({2})",
										  query.CustomWhereCondition,
										  DataDefinitions.IdentifierColumn,
										  builder);
				}

				#endregion Filter out companies who have already been added to a vendor product

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns vendor companies offering a product of assetType, optionally limited to products
		/// available to EUD. It builds a query but runs its own SQL and fills the collection from
		/// the reader instead of calling LoadCollection.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetCompanyVendorsForAssetType(Entities.AssetType assetType, bool getAvailableToEud)
		{
			Entities.Collections.CompanyCollection vendors = new Entities.Collections.CompanyCollection();

			try
			{
				EntityQuery query = new EntityQuery();

				// These inner joins go from the vendor-product row to its product, then from the
				// product to its asset type. They are appended after the left outer join below as
				// one join string.
				string joins = string.Format(@" INNER JOIN {0} ON {0}.{1} = {2}.{3}
                                                INNER JOIN {4} ON {4}.{5} = {0}.{6}",
								   ProductProvider.DataDefinitions.Table,
								   ProductProvider.DataDefinitions.IdentifierColumn,
								   VendorProductProvider.DataDefinitions.Table,
								   VendorProductProvider.DataDefinitions.ProductIdentifierColumn,
								   AssetTypeProvider.DataDefinitions.Table,
								   AssetTypeProvider.DataDefinitions.IdentifierColumn,
								   ProductProvider.DataDefinitions.AssetTypeIdentifierColumn);

				// Each company row is joined to every vendor-product row for that company, so one
				// vendor can appear once per product at this stage.
				query.Joins.Add(string.Format(@" LEFT OUTER JOIN {2} ON {0}.{1} = {2}.{3} {4}",
								   DataDefinitions.Table,
								   DataDefinitions.IdentifierColumn,
								   VendorProductProvider.DataDefinitions.Table,
								   VendorProductProvider.DataDefinitions.CompanyIdentifierColumn,
								   joins));

				// Keeps rows for the requested asset type whose company has a non-null identifier
				// and the vendor flag set to 1.
				query.CustomWhereCondition =
					String.Format(
						" {0}.{1} = @assetTypeId AND ({2}.{3} IS NOT NULL AND {2}.{4} = 1)",
						AssetTypeProvider.DataDefinitions.Table,
						AssetTypeProvider.DataDefinitions.IdentifierColumn,
						DataDefinitions.Table,
						DataDefinitions.IdentifierColumn,
						DataDefinitions.IsVendorColumn);

				DataAccessService.AddParameter("@assetTypeId", AssetTypeProvider.DataDefinitions.IdentifierColumn, assetType.Identifier);

				// When requested, the product must also have its available-to-EUD flag set to 1.
				// The test is appended with AND after the parameterized part.
				if (getAvailableToEud)
				{
					query.CustomWhereCondition = string.Format(" {0} AND {1}.{2} = 1",
					   query.CustomWhereCondition,
					   ProductProvider.DataDefinitions.Table,
					   ProductProvider.DataDefinitions.AvailableToEUDColumn);
				}

				Entities.LoadSpans.CompanyLoadSpan loadSpan = new Entities.LoadSpans.CompanyLoadSpan(false);

				loadSpan.DisplayName.Load = true;

				// The inherited select becomes a derived table, and only its identifier and name
				// columns are selected DISTINCT. A vendor with three matching products yields
				// three inner rows but one outer row, and the reader carries just these two
				// columns.
				string sql =
					String.Format(@"SELECT DISTINCT vendorTable.{0}, vendorTable.{1} FROM ({2}) AS vendorTable",
								  DataDefinitions.IdentifierColumn,
								  DataDefinitions.NameColumn,
								  this.GetSelectStatement(loadSpan, query));

				IDataReader reader = null;

				DataAccessService.Execute(CommandType.Text, sql, out reader);

				try
				{
					// With no rows, or a null reader, the collection stays empty and IsLoading is
					// left untouched.
					if (reader != null && reader.Read())
					{
						// IsLoading is set for the duration of the adds and cleared after the last
						// row.
						vendors.IsLoading = true;

						Entities.Company vendor = null;

						do
						{
							// Each company is created from the identifier column, with 0 passed to
							// GetValueFromReader, then filled from the same reader row by
							// LoadFromReader.
							vendor = new Entities.Company(DataAccessHelper.GetValueFromReader(reader, DataDefinitions.Identifier, 0), loadSpan);

							vendors.Add(this.LoadFromReader(vendor, reader));
						}
						while (reader.Read());

						vendors.IsLoading = false;
					}
				}
				finally
				{
					// The reader is closed inside the outer try, so it is closed before the
					// parameters are cleared.
					if (reader != null)
					{
						reader.Close();
					}
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			return vendors;
		}

		internal Entities.Collections.CompanyCollection GetCompanyForAsset(Entities.Asset asset, Entities.LoadSpans.CompanyLoadSpan companyLoadSpan)
		{
			ValidateLoadSpan(companyLoadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			query.Joins.Add(
					String.Format(
						" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
						AssetProvider.DataDefinitions.CompanyAssetRelationshipTable,
						DataDefinitions.Table,
						DataDefinitions.IdentifierColumn,
						AssetProvider.DataDefinitions.CompanyAssetRelationshipCompanyIdentifierColumn));

			query.CustomWhereCondition =
					String.Format(
						"{0}.{1} = @id_asset",
						AssetProvider.DataDefinitions.CompanyAssetRelationshipTable,
						AssetProvider.DataDefinitions.CompanyAssetRelationshipAssetIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@id_asset", AssetProvider.DataDefinitions.CompanyAssetRelationshipAssetIdentifierColumn, asset.Identifier);

				return LoadCollection(companyLoadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal Entities.Collections.CompanyCollection GetServiceContractCompanies(Entities.ServiceContract serviceContract, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			EntityQuery query = new EntityQuery();
			query.Joins.Add(
					String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesTable,
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn,
						DataDefinitions.Table,
						DataDefinitions.IdentifierColumn));

			query.CustomWhereCondition =
				String.Format("{0}.{1} = @serviceContractIdentifier",
				ServiceContractProvider.DataDefinitions.ServiceContractCompaniesTable,
				ServiceContractProvider.DataDefinitions.ServiceContractCompaniesServiceContractIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@serviceContractIdentifier",
					ServiceContractProvider.DataDefinitions.ServiceContractCompaniesServiceContractIdentifierColumn,
					serviceContract.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Works like the method above but over the company contacts table. It also matches the
		/// contact type, passed as the enum's int value.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetServiceContractCompanyContacts(Entities.ServiceContract serviceContract, Entities.LoadSpans.CompanyLoadSpan loadSpan, Entities.ServiceContractContactType serviceContractContactType)
		{
			EntityQuery query = new EntityQuery();
			query.Joins.Add(
					String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
						ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsTable,
						ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsCompanyIdentifierColumn,
						DataDefinitions.Table,
						DataDefinitions.IdentifierColumn));

			query.CustomWhereCondition =
				String.Format("{0}.{1} = @serviceContractIdentifier AND {0}.{2} = @serviceContractContactType",
				ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsTable,
				ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
				ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn);

			try
			{
				DataAccessService.AddParameter("@serviceContractIdentifier",
					ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
					serviceContract.Identifier);

				DataAccessService.AddParameter("@serviceContractContactType",
					ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn,
					(int)serviceContractContactType);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Template counterpart of the contact lookup. The template contacts table is named by the
		/// literal string in both the join and the condition, while the contact type column comes
		/// from the service contract contacts definitions.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetServiceContractTemplateCompanyContacts(Entities.ServiceContractTemplate serviceContractTemplate, Entities.LoadSpans.CompanyLoadSpan loadSpan, Entities.ServiceContractContactType serviceContractContactType)
		{
			EntityQuery query = new EntityQuery();
			query.Joins.Add(
					String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
						"SERVICE_CONTRACT_TEMPLATE_COMPANY_CONTACTS",
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateCompanyContactsCompanyIdentifierColumn,
						DataDefinitions.Table,
						DataDefinitions.IdentifierColumn));

			query.CustomWhereCondition =
				String.Format("{0}.{1} = @serviceContractTemplateIdentifier AND {0}.{2} = @serviceContractContactType",
				"SERVICE_CONTRACT_TEMPLATE_COMPANY_CONTACTS",
				ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
				ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn);

			try
			{
				DataAccessService.AddParameter("@serviceContractTemplateIdentifier",
					ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
					serviceContractTemplate.Identifier);

				DataAccessService.AddParameter("@serviceContractContactType",
					ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn,
					(int)serviceContractContactType);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns companies associated with customer through the customer-company association
		/// table, joined on the ID_COMPANY column defined in CompanyProvider.DataDefinitions.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetCustomersCompanies(Entities.Customer customer, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			EntityQuery query = new EntityQuery();

			query.Joins.Add(
					String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
						CustomerProvider.DataDefinitions.CustomerCompanyAssociationsTable,
						CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn,
						DataDefinitions.Table,
						DataDefinitions.IdentifierColumn));

			query.CustomWhereCondition =
				String.Format("{0}.{1} = @customerIdentifier",
				CustomerProvider.DataDefinitions.CustomerCompanyAssociationsTable,
				CustomerProvider.DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@customerIdentifier",
					CustomerProvider.DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn,
					customer.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Filters directly on the company table's relationship label column, so no join is needed.
		/// </summary>
		internal Entities.Collections.CompanyCollection GetCompaniesWithRelationshipLabel(Entities.CompanyRelationshipLabel relationshipLabel, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			EntityQuery query = new EntityQuery();

			query.CustomWhereCondition =
					String.Format("{0}.{1} = @relationshipLabelIdentifier",
									  DataDefinitions.Table,
									  DataDefinitions.CompanyRelationshipLabelIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@relationshipLabelIdentifier",
					DataDefinitions.CompanyRelationshipLabelIdentifierColumn,
					relationshipLabel.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#region DataDefinitions

		/// <summary>
		/// Private definitions for this provider. Inheriting CompanyProvider.DataDefinitions makes
		/// Table, the identifier and flag columns, and the association names reachable under the
		/// single name DataDefinitions.
		/// </summary>
		private class DataDefinitions
			: CompanyProvider.DataDefinitions
		{
			#region Group Members PropertyMappings

			public const string GroupMembersTable = "COMPANY_GROUPS";

			/// <summary>
			/// These two hold table-qualified column names, so the subquery can use them without a
			/// separate table prefix.
			/// </summary>
			public const string GroupMembersMemberIdentifier = "COMPANY_GROUPS.ID_MEMBER";

			public const string GroupMembersGroupIdentifier = "COMPANY_GROUPS.ID_GROUP";

			/// <summary>
			/// Typed as Int32 for the group identifier parameter; its name is the qualified
			/// ID_GROUP column.
			/// </summary>
			public static readonly ColumnInfo GroupIdentifierColumn =
				new ColumnInfo(GroupMembersGroupIdentifier, ParameterType.Int32);

			#endregion Group Members PropertyMappings
		}

		#endregion DataDefinitions
	}
}
