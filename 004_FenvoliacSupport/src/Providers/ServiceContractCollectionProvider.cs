/*
 * Loads collections of service contracts by building an EntityQuery of join and WHERE text and
 * passing it to the inherited LoadCollection, or, for the count, turning the same filters into a
 * SELECT COUNT run as a scalar. For a customer, company or asset,
 * ResolveServiceContractContainerInfo picks the link table, its columns and a parameter name, and
 * GetForContainer joins through that table and binds the container's identifier. The EUD methods
 * keep the statuses configured for one end-user desktop and can narrow the result to a comma list
 * of customer ids. Parameters live on the shared DataAccessService, so the methods that query
 * through it clear them in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
// The SQL text below names tables and columns unqualified (ServiceContracts.Table, ID_STATUS);
// they are declared in ServiceContractProvider.DataDefinitions.
using static Fenvolia.cSupport.Providers.ServiceContractProvider.DataDefinitions;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functions to load collections of <see cref="ServiceContract"/> entities
	/// from a data repository. 
	/// </summary>
	internal class ServiceContractCollectionProvider : ServiceContractProviderBase
	{
		/// <summary>
		/// Hides the inherited DataDefinitions with an empty subclass of
		/// ServiceContractProvider.DataDefinitions, so DataDefinitions.X in this class reaches the
		/// link-table ColumnInfo fields declared there.
		/// </summary>
		private new class DataDefinitions : ServiceContractProvider.DataDefinitions
		{
		}

		/// <summary>
		/// Return the container and service contract table column names
		/// used to associate a service contract to an asset, customer, or company.
		/// </summary>
		public static ServiceContractContainerInfo ResolveServiceContractContainerInfo(IServiceContractContainer container)
		{

			// A container that is not a Customer, Company or Asset, or a null one, gets this
			// struct back with every field null.
			ServiceContractContainerInfo containerInfo = new ServiceContractContainerInfo();

			if (container is Customer)
			{
				containerInfo.ContainerColumn = ID_CUSTOMER;
				containerInfo.ContainerColumnInfo = DataDefinitions.ServiceContractCustomersCustomerIdentifierColumn;
				containerInfo.ServiceContractColumn = ID_SERVICE_CONTRACT;
				containerInfo.Parameter = "@customerId";
				containerInfo.Table = SERVICE_CONTRACT_CUSTOMERS;
			}
			else if (container is Company)
			{
				containerInfo.ContainerColumn = ID_COMPANY;
				containerInfo.ContainerColumnInfo = DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn;
				containerInfo.ServiceContractColumn = ID_SERVICE_CONTRACT;
				containerInfo.Parameter = "@companyId";
				containerInfo.Table = SERVICE_CONTRACT_COMPANIES;
			}
			else if (container is Asset)
			{
				containerInfo.ContainerColumn = ID_ASSET;
				containerInfo.ContainerColumnInfo = DataDefinitions.ServiceContractAssetsAssetIdentifierColumn;
				containerInfo.ServiceContractColumn = ID_SERVICE_CONTRACT;
				containerInfo.Parameter = "@assetId";
				containerInfo.Table = SERVICE_CONTRACT_ASSETS;
			}

			return containerInfo;
		}

		/// <summary>
		/// Describes one link table: Table joins to the contracts through ServiceContractColumn,
		/// and ContainerColumn is compared with the named Parameter, whose type comes from
		/// ContainerColumnInfo.
		/// </summary>
		internal struct ServiceContractContainerInfo
		{
			public string ContainerColumn;
			public ColumnInfo ContainerColumnInfo;
			public string ServiceContractColumn;
			public string Parameter;
			public string Table;
		}

		#region Public Functions

		internal ServiceContractCollection Get(
			ServiceContractLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Load and return the collection.
			return this.LoadCollection(loadSpan, null);
		}

		internal ServiceContractCollection Get(EntityQuery query, ServiceContractLoadSpan loadSpan)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			// Load and return the collection.
			return this.LoadCollection(loadSpan, query);
		}

		internal ServiceContractCollection Get(EntityQuery query, ServiceContractLoadSpan loadSpan, Int32 commandTimeout)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			// Load and return the collection.
			return this.LoadCollection(loadSpan, query, commandTimeout);
		}
		
		/// <summary>
		/// The caller's query is changed in place: the status condition replaces any
		/// CustomWhereCondition it already had, and the customer join is added to its Joins. Only
		/// an eudIdentifier of 0 is rejected here, and its value is written into the SQL text as an
		/// integer.
		/// </summary>
		internal ServiceContractCollection GetServiceContractsForEud(Int32 eudIdentifier, EntityQuery query, ServiceContractLoadSpan loadSpan, String customerIds)
		{
			if (eudIdentifier == 0)
				throw new ArgumentException("eudIdentifier must be greater than zero.");

			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			//Add the where clause for the service contract status to display
			query.CustomWhereCondition = String.Format("{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
				ServiceContracts.Table, ID_STATUS,
				ID_STATUS, EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY, ID_CONFIG_EUD, eudIdentifier);

			//Join to filter out all the service contracts that don't belong to the customers
			if (!String.IsNullOrEmpty(customerIds))
			{
				query.Joins.Add(String.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3} ",
					ServiceContractCustomers.Table, ID_SERVICE_CONTRACT,
					ServiceContracts.Table, ID));

				// Example: customerIds "12, x,7" becomes "12,7", so the condition ends with "AND
				// SERVICE_CONTRACT_CUSTOMERS.ID_CUSTOMER IN (12,7)".
				query.CustomWhereCondition = String.Format("{0} AND {1}.{2} IN ({3})",
					query.CustomWhereCondition, ServiceContractCustomers.Table, ID_CUSTOMER, ToIdentifierList(customerIds));
			}

			// Load and return the collection.
			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Applies the same EUD status and customer filters as GetServiceContractsForEud, but
		/// counts the rows and needs no load span.
		/// </summary>
		internal Int32 GetServiceContractsForEudCount(Int32 eudIdentifier, EntityQuery query, String customerIds)
		{
			if (eudIdentifier == 0)
				throw new ArgumentException("eudIdentifier must be greater than zero.");

			if (query == null)
				throw new ArgumentNullException("query");

			//Add the where clause for the service contract status to display
			query.CustomWhereCondition = String.Format("{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
				ServiceContracts.Table, ID_STATUS,
				ID_STATUS, EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY, ID_CONFIG_EUD, eudIdentifier);

			//Join to filter out all the service contracts that don't belong to the customers
			if (!String.IsNullOrEmpty(customerIds))
			{
				query.Joins.Add(String.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3} ",
					ServiceContractCustomers.Table, ID_SERVICE_CONTRACT,
					ServiceContracts.Table, ID));

				query.CustomWhereCondition = String.Format("{0} AND {1}.{2} IN ({3})",
					query.CustomWhereCondition, ServiceContractCustomers.Table, ID_CUSTOMER, ToIdentifierList(customerIds));
			}

			StringBuilder selectStatement = new StringBuilder();
			// Produces "SELECT COUNT(table.ID) FROM table" followed by the query's joins and WHERE
			// clause, which use the DataDefinitionsBase callbacks to turn property names into
			// columns.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ServiceContracts.Table, ID);
			selectStatement.Append(query.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
			selectStatement.Append(query.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));

			try
			{
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString());
			}
			finally
			{
				// Clears the shared parameter list whether or not ExecuteScalar throws.
				DataAccessService.ClearParameters();
			}
		}

		internal ServiceContractCollection GetForContainer(IServiceContractContainer container, ServiceContractLoadSpan loadSpan)
		{
			ServiceContractContainerInfo containerInfo = ResolveServiceContractContainerInfo(container);

			EntityQuery query = new EntityQuery();
			// For a Customer this gives "INNER JOIN SERVICE_CONTRACT_CUSTOMERS ON
			// SERVICE_CONTRACT_CUSTOMERS.ID_SERVICE_CONTRACT = contracts.ID" and the condition
			// "SERVICE_CONTRACT_CUSTOMERS.ID_CUSTOMER = @customerId".
			query.Joins.Add(String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
				  containerInfo.Table, containerInfo.ServiceContractColumn, ServiceContracts.Table, ID));
			query.CustomWhereCondition = String.Format("{0}.{1} = {2}",
				containerInfo.Table, containerInfo.ContainerColumn, containerInfo.Parameter);

			try
			{
				// The WHERE text refers to the parameter by name, so it must be bound before
				// LoadCollection runs, and it is cleared afterwards so it does not carry over to
				// the next command.
				DataAccessService.AddParameter(containerInfo.Parameter, containerInfo.ContainerColumnInfo, container.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal ServiceContractCollection Get(ServiceContractLoadSpan loadSpan, ServiceContractStatusTypes types)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			StringBuilder whereClause = new StringBuilder();

			try
			{
				// Format item {2} appears twice, which yields " INNER JOIN statuses ON
				// contracts.ID_STATUS = statuses.ID".
				query.Joins.Add(String.Format(" INNER JOIN {2} ON {0}.{1} = {2}.{3}",
					ServiceContracts.Table, ID_STATUS, ServiceContractStatuses.Table, ID));

				// Build the dynamic where clause which utilizes the joined ServiceContractStatuses table.
				AppendTypeWhereClause(whereClause, types, ServiceContractStatusTypes.Closed,
					AppendTypeWhereClause(whereClause, types, ServiceContractStatusTypes.Completed,
						AppendTypeWhereClause(whereClause, types, ServiceContractStatusTypes.PendingClose,
							AppendTypeWhereClause(whereClause, types, ServiceContractStatusTypes.Open, false))));

				// The nested calls run innermost first: Open, then PendingClose, Completed and
				// Closed. For example, Open | Closed gives "statuses.TYPE = n OR statuses.TYPE =
				// m" with the enum's integer values. If none of the four flags is set, the
				// condition is an empty string.
				query.CustomWhereCondition = whereClause.ToString();

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns whether anything has been written so far. The next call uses that result to
		/// decide whether to put " OR " before its own term, so only the first term written has no
		/// OR.
		/// </summary>
		private Boolean AppendTypeWhereClause(StringBuilder whereClause, ServiceContractStatusTypes types, ServiceContractStatusTypes type, Boolean appendOrStatement)
		{
			// This is a bit test, so it picks out type only when types includes that flag.
			if ((types & type) > 0)
			{
				if (appendOrStatement)
					whereClause.Append(" OR ");

				whereClause.AppendFormat("{0}.{1} = {2}", ServiceContractStatuses.Table, TYPE, (Int32)type);
				
				return true;
			}

			return appendOrStatement;
		}

		/// <summary>
		/// Splits on commas, trims each part and keeps only the parts that parse as Int32, rejoined
		/// with commas. Parts that do not parse, such as "x" or empty ones, are dropped.
		/// </summary>
		private static String ToIdentifierList(String identifiers)
		{
			StringBuilder list = new StringBuilder();

			foreach (String part in identifiers.Split(','))
			{
				Int32 value;
				if (Int32.TryParse(part.Trim(), out value))
				{
					if (list.Length > 0)
						list.Append(",");

					list.Append(value);
				}
			}

			// When nothing parses, "NULL" is returned, so the filter becomes IN (NULL), which
			// matches no row instead of producing the invalid SQL "IN ()".
			return list.Length > 0 ? list.ToString() : "NULL";
		}
		#endregion
	}
}
