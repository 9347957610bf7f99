using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using static Fenvolia.cSupport.Providers.ServiceContractProvider.DataDefinitions;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functions to load and persist <see cref="ServiceContract"/> entities
	/// from a data repository. 
	/// </summary>
	internal class ServiceContractProvider : ServiceContractProviderBase
	{
		#region Data Definitions & Parameters

		/// <summary>
		/// This class holds all the data definitions for the generated methods in the ProviderBase.
		/// It is in a nested class so it can be overridden and include new or modified
		/// column definitions.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			/// <summary>
			/// Column names of the link, contact and blocked-date tables, which the generated
			/// definitions of SERVICE_CONTRACTS do not hold. The providers of this file and of
			/// ServiceContractCollectionProvider import them with using static and write their SQL
			/// with these names unqualified, so they are internal.
			/// </summary>
			internal const String ID_CUSTOMER = "ID_CUSTOMER";
			internal const String ID_COMPANY = "ID_COMPANY";
			internal const String ID_ASSET = "ID_ASSET";
			private const String ID_REP = "ID_REP";
			internal const String ID_SERVICE_CONTRACT = "ID_SERVICE_CONTRACT";
			private const String ID_SERVICE_CONTRACT_TEMPLATE = "ID_SERVICE_CONTRACT_TEMPLATE";
			private const String CONTACT_TYPE = "CONTACT_TYPE";
			internal const String DATE = "DATE";

			/// <summary>
			/// The SERVICE_CONTRACTS table, the key of SERVICE_CONTRACTS and of SERVICE_CONTRACT_STATUSES, the status column of
			/// SERVICE_CONTRACTS and the type column of SERVICE_CONTRACT_STATUSES.
			/// </summary>
			internal const String SERVICE_CONTRACTS_TABLE = Table;
			internal const String ID = Identifier;
			internal const String ID_STATUS = StatusIdentifier;
			internal const String TYPE = ServiceContractStatusProvider.DataDefinitions.Type;

			/// <summary>
			/// The link tables under their own names, as ResolveServiceContractContainerInfo uses
			/// them.
			/// </summary>
			internal const String SERVICE_CONTRACT_CUSTOMERS = ServiceContractCustomersTable;
			internal const String SERVICE_CONTRACT_COMPANIES = ServiceContractCompaniesTable;
			internal const String SERVICE_CONTRACT_ASSETS = ServiceContractAssetsTable;

			/// <summary>
			/// The statuses an end-user desktop shows, kept per CONFIG_EUD row; the names are those
			/// of ServiceContractStatusProvider.DataDefinitions.
			/// </summary>
			internal const String EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY = ServiceContractStatusProvider.DataDefinitions.EudStatusToDisplayTable;
			internal const String ID_CONFIG_EUD = ServiceContractStatusProvider.DataDefinitions.EUDStatusToDisplayEudColumn;

			/// <summary>
			/// The stored procedure that returns a contract's custom field instances for one
			/// end-user desktop (@serviceContractID, @eudID), named as GET_CHANGE_CUSTOM_FIELDS is
			/// for changes.
			/// </summary>
			internal const String GET_SERVICE_CONTRACT_CUSTOM_FIELDS = "GET_SERVICE_CONTRACT_CUSTOM_FIELDS";

			/// <summary>
			/// Table names for the SQL text of the service contract providers, each in a class of
			/// its own as that text reads them (ServiceContracts.Table and so on).
			/// </summary>
			internal static class ServiceContracts
			{
				internal const String Table = DataDefinitionsBase.Table;
			}

			internal static class ServiceContractCustomers
			{
				internal const String Table = ServiceContractCustomersTable;
			}

			internal static class ServiceContractStatuses
			{
				internal const String Table = ServiceContractStatusProvider.DataDefinitions.Table;
			}

			internal static class ServiceContractBlockedDates
			{
				internal const String Table = ServiceContractBlockedDatesTable;

				internal static class Fields
				{
					internal const String ServiceContractIdentifier = ServiceContractBlockedDatesServiceContractIdentifier;
					internal const String Date = ServiceContractBlockedDatesDate;
				}
			}

			public const String ServiceContractCustomersTable = "SERVICE_CONTRACT_CUSTOMERS";
			/// <summary>
			/// These alias the generated column-name constants, so join and parameter code can
			/// refer to them by link-table meaning.
			/// </summary>
			public const String ServiceContractCustomersCustomerIdentifier = ID_CUSTOMER;
			public const String ServiceContractCustomersServiceContractIdentifier = ID_SERVICE_CONTRACT;		
		
			public static readonly ColumnInfo ServiceContractCustomersCustomerIdentifierColumn =
				new ColumnInfo(ID_CUSTOMER, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractCustomersServiceContractIdentifierColumn =
				new ColumnInfo(ID_SERVICE_CONTRACT, ParameterType.Int32);

			public const String ServiceContractCompaniesTable = "SERVICE_CONTRACT_COMPANIES";
			public const String ServiceContractCompaniesCompanyIdentifier = ID_COMPANY;
			public const String ServiceContractCompaniesServiceContractIdentifier = ID_SERVICE_CONTRACT;
			
			public static readonly ColumnInfo ServiceContractCompaniesCompanyIdentifierColumn =
				new ColumnInfo(ID_COMPANY, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractCompaniesServiceContractIdentifierColumn =
				new ColumnInfo(ID_SERVICE_CONTRACT, ParameterType.Int32);

			public const String ServiceContractAssetsTable = "SERVICE_CONTRACT_ASSETS";
			public const String ServiceContractAssetsAssetIdentifier = ID_ASSET;
			public const String ServiceContractAssetsServiceContractIdentifier = ID_SERVICE_CONTRACT;
			
			public static readonly ColumnInfo ServiceContractAssetsAssetIdentifierColumn =
				new ColumnInfo(ID_ASSET, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractAssetsServiceContractIdentifierColumn =
				new ColumnInfo(ID_SERVICE_CONTRACT, ParameterType.Int32);

			public const String ServiceContractContactsServiceContractIdentifier = ID_SERVICE_CONTRACT;
			public const String ServiceContractContactsContactType = CONTACT_TYPE;

			public static readonly ColumnInfo ServiceContractContactsServiceContractIdentifierColumn =
				new ColumnInfo(ID_SERVICE_CONTRACT, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractContactsContactTypeColumn =
				new ColumnInfo(CONTACT_TYPE, ParameterType.Int32);

			public const String ServiceContractTemplateContactsServiceContractIdentifier = ID_SERVICE_CONTRACT_TEMPLATE;
			public const String ServiceContractTemplateContactsContactType = CONTACT_TYPE;

			public const String ServiceContractCustomerContactsTable = "SERVICE_CONTRACT_CUSTOMER_CONTACTS";
			public const String ServiceContractCustomerContactsCustomerIdentifier = ID_CUSTOMER;
			public const String ServiceContractCompanyContactsTable = "SERVICE_CONTRACT_COMPANY_CONTACTS";
			public const String ServiceContractCompanyContactsCompanyIdentifier = ID_COMPANY;
			public const String ServiceContractRepContactsTable = "SERVICE_CONTRACT_REP_CONTACTS";
			public const String ServiceContractRepContactsRepIdentifier = ID_REP;
			public static readonly ColumnInfo ServiceContractCustomerContactsCustomerIdentifierColumn =
				new ColumnInfo(ID_CUSTOMER, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractCompanyContactsCompanyIdentifierColumn =
				new ColumnInfo(ID_COMPANY, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractRepContactsRepIdentifierColumn =
				new ColumnInfo(ID_REP, ParameterType.Int32);


			public static readonly ColumnInfo ServiceContractTemplateContactsServiceContractIdentifierColumn =
				new ColumnInfo(ID_SERVICE_CONTRACT_TEMPLATE, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractTemplateContactsContactTypeColumn =
				new ColumnInfo(CONTACT_TYPE, ParameterType.Int32);
			public const String ServiceContractTemplateCustomerContactsTable = "SERVICE_CONTRACT_TEMPLATE_CUSTOMER_CONTACTS";
			public const String ServiceContractTemplateCustomerContactsCustomerIdentifier = ID_CUSTOMER;
			public const String ServiceContractTemplateCompanyContactsTable = "SERVICE_CONTRACT_TEMPLATE_COMPANY_CONTACTS";
			public const String ServiceContractTemplateCompanyContactsCompanyIdentifier = ID_COMPANY;
			public const String ServiceContractTemplateRepContactsTable = "SERVICE_CONTRACT_TEMPLATE_REP_CONTACTS";
			public const String ServiceContractTemplateRepContactsRepIdentifier = ID_REP;
			public static readonly ColumnInfo ServiceContractTemplateCustomerContactsCustomerIdentifierColumn =
				new ColumnInfo(ID_CUSTOMER, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractTemplateCompanyContactsCompanyIdentifierColumn =
				new ColumnInfo(ID_COMPANY, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractTemplateRepContactsRepIdentifierColumn =
				new ColumnInfo(ID_REP, ParameterType.Int32);

			public const String CustomFieldsTable = "SERVICE_CONTRACT_CUSTOM_FIELDS";

			public const String ServiceContractBlockedDatesTable = "SERVICE_CONTRACT_BLOCK_DATES";
			public const String ServiceContractBlockedDatesServiceContractIdentifier = ID_SERVICE_CONTRACT;
			public const String ServiceContractBlockedDatesDate = DATE;
			public static readonly ColumnInfo ServiceContractBlockedDatesServiceContractIdentifierColumnInfo =
				new ColumnInfo(ServiceContractBlockedDatesServiceContractIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractBlockedDatesDateColumnInfo =
				new ColumnInfo(ServiceContractBlockedDatesDate, ParameterType.DateTime, 4);
		}
		#endregion

		#region Public Methods and Functions

		/// <summary>
		/// ValidateEntity runs before any parameter is added, so a rejected entity leaves no
		/// parameter behind. Only the SERVICE_CONTRACTS row is deleted here.
		/// </summary>
		internal void Delete(ServiceContract serviceContract)
		{
			ValidateEntity(serviceContract, "serviceContract");

			string sql = "DELETE FROM SERVICE_CONTRACTS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContract.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// There is no entity validation here. This removes every blocked date for the contract. To
		/// replace the whole set, call this method and then AddBlockedDate once per date.
		/// </summary>
		internal void DeleteBlockedDates(ServiceContract serviceContract)
		{
			string sql = "DELETE FROM SERVICE_CONTRACT_BLOCK_DATES WHERE ID_SERVICE_CONTRACT = @serviceContractIdentifier";

			try
			{
				DataAccessService.AddParameter("@serviceContractIdentifier", DataDefinitions.ServiceContractBlockedDatesServiceContractIdentifierColumnInfo, serviceContract.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Nothing here checks for an existing row. Adding the same date twice inserts a second row
		/// unless the database rejects it.
		/// </summary>
		internal void AddBlockedDate(ServiceContract serviceContract, DateTime date)
		{
			string sql = String.Format("INSERT INTO {0}({1}, {2}) VALUES(@serviceContractIdentifier, @newDate)", ServiceContractBlockedDates.Table, ID_SERVICE_CONTRACT, DATE);

			try
			{
				DataAccessService.AddParameter("@serviceContractIdentifier", DataDefinitions.ServiceContractBlockedDatesServiceContractIdentifierColumnInfo, serviceContract.Identifier);
				DataAccessService.AddParameter("@newDate", DataDefinitions.ServiceContractBlockedDatesDateColumnInfo, date);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal ArrayList GetBlockedDates(ServiceContract serviceContract)
		{
			// The assert only fires in debug builds. ValidateEntity runs in every build.
			Debug.Assert(!serviceContract.IsNew);
			ValidateEntity(serviceContract, "serviceContract");

			StringBuilder sql = new StringBuilder("SELECT ");

			sql.Append(ServiceContractBlockedDates.Fields.Date);
			sql.Append(" FROM ");
			sql.Append(ServiceContractBlockedDates.Table);
			sql.Append(" WHERE ");
			sql.Append(ServiceContractBlockedDates.Fields.ServiceContractIdentifier);
			sql.Append(" = @serviceContractIdentifier");

			// Entries are boxed DateTime values. The list is empty when there are no rows or no
			// reader.
			ArrayList blockedDates = new ArrayList();

			// The reader is declared outside the try so the finally block can close it. The reader
			// is closed before the parameters are cleared.
			IDataReader reader = null;
			try
			{
				DataAccessService.AddParameter("@serviceContractIdentifier", DataDefinitions.ServiceContractBlockedDatesServiceContractIdentifierColumnInfo, serviceContract.Identifier);

				//Execute the query.
				DataAccessService.Execute(CommandType.Text, sql.ToString(), out reader);

				if (reader != null)
				{
					// A NULL date is read as DateTime.MinValue instead of throwing on the cast.
					while (reader.Read())
						blockedDates.Add(DataAccessHelper.GetValueFromReader(reader, DATE, DateTime.MinValue));
				}
			}
			finally
			{
				//Close the reader if it's not null.
				if (reader != null)
					reader.Close();

				DataAccessService.ClearParameters();
			}

			return blockedDates;
		}

		/// <summary>
		/// Retrieves all the custom field intances for a specific service contract.
		/// </summary>
		/// <param name="serviceContract">The service contract to retrieve the custom fields for</param>
		/// <returns>
		/// A dataset with a table containing the custom field instances.
		/// </returns>
		internal DataSet GetCustomFieldsForServiceContract(ServiceContract serviceContract, Int32 eudId)
		{
			// An unsaved contract has no identifier to look up. Callers get null rather than an
			// empty DataSet.
			if (serviceContract.IsNew)
				return null;

			

			try
			{
				// The 4 is the byte size of the Int32 parameter.
				DataAccessService.AddParameter("@serviceContractID", ParameterDirection.Input, ParameterType.Int32, 4, serviceContract.Identifier);
				DataAccessService.AddParameter("@eudID", ParameterDirection.Input, ParameterType.Int32, 4, eudId);

				DataSet dsCustomFields;
				// The stored procedure's result is loaded into a table named
				// SERVICE_CONTRACT_CUSTOM_FIELDS inside the returned DataSet.
				DataAccessService.Execute(CommandType.StoredProcedure, GET_SERVICE_CONTRACT_CUSTOM_FIELDS, "SERVICE_CONTRACT_CUSTOM_FIELDS", out dsCustomFields);

				return dsCustomFields;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	}
}
