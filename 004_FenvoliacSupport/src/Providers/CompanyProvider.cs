/*
 * Reads a single Company by exact name and writes company rows. It deletes a company row and adds
 * or removes the company's links to service contracts, to service contract templates per contact
 * type, and to customers. Each write builds one parameterized SQL statement from table and column
 * constants, registers the values on the shared DataAccessService and executes it. The parameters
 * are cleared in finally, whether the command succeeds or throws. The nested DataDefinitions
 * extends the generated definitions with the customer association table and upper-case aliases
 * that other providers reference.
 */
using System;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Single-company lookup and write operations on company rows and their link tables, on the
	/// same generated base as the collection provider.
	/// </summary>
	internal class CompanyProvider
		: Generated.CompanyProviderBase
	{
		/// <summary>
		/// Returns the company whose name column equals name exactly. If several rows match, only
		/// the first row the reader returns is loaded.
		/// </summary>
		public Entities.Company Get(string name, Entities.LoadSpans.CompanyLoadSpan loadSpan)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			// Whitespace-only names are rejected as well as empty ones, since '   ' trims to
			// empty. The untrimmed name is the value that gets matched.
			if (name.Trim() == String.Empty)
			{
				throw new ArgumentOutOfRangeException("name", name, "The name cannot be blank.");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			query.CustomWhereCondition = String.Format("{0}.{1} = @name", DataDefinitionsBase.Table, DataDefinitionsBase.NameColumn);

			// Declared outside the try so that the finally can close it whether the row is found,
			// not found, or an exception is thrown.
			IDataReader reader = null;

			try
			{
				DataAccessService.AddParameter("@name", DataDefinitionsBase.NameColumn, name);

				reader = GetReader(loadSpan, query);

				// The company is created from the identifier column before LoadFromReader fills
				// it. Returning here still runs the finally, so the reader is closed only after
				// loading finishes.
				if (reader != null && reader.Read())
				{
					Entities.Company temporary = new Entities.Company(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return LoadFromReader(temporary, reader);
				}

				// Reached when the reader is null or has no row. The searched name is attached to
				// AdditionalInformation under 'Company Name'.
				EntryNotFoundException ex =
					new EntryNotFoundException(
					   "No entry was found for the supplied company name.");

				ex.AdditionalInformation.Add("Company Name", name);

				throw ex;
			}
			finally
			{
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Removes the company row by identifier with a plain DELETE. This statement names only the
		/// company table.
		/// </summary>
		internal void Delete(Entities.Company company)
		{
			ValidateEntity(company, "company");

			StringBuilder sql = new StringBuilder();

			sql.Append(string.Format("DELETE FROM {0} WHERE {1} = @identifier",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.IdentifierColumn));

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, company.Identifier);

				DataAccessService.Execute(
					CommandType.Text,
					sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Inserts one link row between serviceContract and company. Both identifiers are passed as
		/// parameters.
		/// </summary>
		internal void AddServiceContractCompany(Entities.ServiceContract serviceContract, Entities.Company company)
		{
			string sql =
					String.Format(
						@"INSERT INTO {0} ({1}, {2}) VALUES (@id_serviceContract, @id_company)",
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesTable,
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesServiceContractIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractCompaniesServiceContractIdentifierColumn, serviceContract.Identifier);
				DataAccessService.AddParameter("@id_company", ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn, company.Identifier);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes every link row matching both identifiers, so a pair stored twice is removed in
		/// one call. If the pair is missing, the statement deletes nothing and this code raises no
		/// error.
		/// </summary>
		internal void RemoveServiceContractCompany(Entities.ServiceContract serviceContract, Entities.Company company)
		{
			string sql =
					String.Format(
						@"DELETE FROM {0} WHERE {1}=@id_serviceContract AND {2}=@id_company",
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesTable,
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesServiceContractIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractCompaniesServiceContractIdentifierColumn, serviceContract.Identifier);
				DataAccessService.AddParameter("@id_company", ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn, company.Identifier);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Contact links also key on the contact type, stored as the enum's int value, so the same
		/// contract and company can carry a row for each type.
		/// </summary>
		internal void AddServiceContractCompanyContact(Entities.ServiceContract serviceContract, Entities.Company company, Entities.ServiceContractContactType serviceContractContactType)
		{
			string sql =
					String.Format(
						@"INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_serviceContract, @id_company, @serviceContractContactType)",
						ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsTable,
						ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsCompanyIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn);

			try
			{
				DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn, serviceContract.Identifier);
				DataAccessService.AddParameter("@id_company", ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsCompanyIdentifierColumn, company.Identifier);
				DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn, (int)serviceContractContactType);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Removes only the row for the given contact type; rows of other types for the same pair
		/// stay.
		/// </summary>
		internal void RemoveServiceContractCompanyContact(Entities.ServiceContract serviceContract, Entities.Company company, Entities.ServiceContractContactType serviceContractContactType)
		{
			string sql =
					String.Format(
						@"DELETE FROM {0} WHERE {1}=@id_serviceContract AND {2}=@id_company AND {3}=@serviceContractContactType",
						ServiceContractProvider.DataDefinitions.ServiceContractCompanyContactsTable,
						ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn);

			try
			{
				DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn, serviceContract.Identifier);
				DataAccessService.AddParameter("@id_company", ServiceContractProvider.DataDefinitions.ServiceContractCompaniesCompanyIdentifierColumn, company.Identifier);
				DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn, (int)serviceContractContactType);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Template counterpart of the contact insert, writing to the template contacts table named
		/// by the literal string.
		/// </summary>
		internal void AddServiceContractTemplateCompanyContact(Entities.ServiceContractTemplate serviceContractTemplate, Entities.Company company, Entities.ServiceContractContactType serviceContractContactType)
		{
			string sql =
					String.Format(
						@"INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_serviceContractTemplate, @id_company, @serviceContractContactType)",
						"SERVICE_CONTRACT_TEMPLATE_COMPANY_CONTACTS",
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateCompanyContactsCompanyIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn);

			try
			{
				DataAccessService.AddParameter("@id_serviceContractTemplate", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn, serviceContractTemplate.Identifier);
				DataAccessService.AddParameter("@id_company", ServiceContractProvider.DataDefinitions.ServiceContractTemplateCompanyContactsCompanyIdentifierColumn, company.Identifier);
				DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn, (int)serviceContractContactType);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes the template contact rows that match template, company and contact type.
		/// </summary>
		internal void RemoveServiceContractTemplateCompanyContact(Entities.ServiceContractTemplate serviceContractTemplate, Entities.Company company, Entities.ServiceContractContactType serviceContractContactType)
		{
			string sql =
					String.Format(
						@"DELETE FROM {0} WHERE {1}=@id_serviceContractTemplate AND {2}=@id_company AND {3}=@serviceContractContactType",
						"SERVICE_CONTRACT_TEMPLATE_COMPANY_CONTACTS",
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateCompanyContactsCompanyIdentifierColumn,
						ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn);

			try
			{
				DataAccessService.AddParameter("@id_serviceContractTemplate", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn, serviceContractTemplate.Identifier);
				DataAccessService.AddParameter("@id_company", ServiceContractProvider.DataDefinitions.ServiceContractTemplateCompanyContactsCompanyIdentifierColumn, company.Identifier);
				DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn, (int)serviceContractContactType);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Links a customer to a company. The company column comes from this class's own
		/// DataDefinitions, while the table and customer column come from CustomerProvider's.
		/// </summary>
		internal void AddCustomerCompany(Entities.Customer customer, Entities.Company company)
		{
			string sql =
					String.Format(
						@"INSERT INTO {0} ({1}, {2}) VALUES (@id_customer, @id_company)",
						CustomerProvider.DataDefinitions.CustomerCompanyAssociationsTable,
						CustomerProvider.DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn,
						CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@id_customer", CustomerProvider.DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn, customer.Identifier);
				DataAccessService.AddParameter("@id_company", CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn, company.Identifier);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes the customer-company association rows for this pair.
		/// </summary>
		internal void RemoveCustomerCompany(Entities.Customer customer, Entities.Company company)
		{
			string sql =
					String.Format(
						@"DELETE FROM {0} WHERE {1}=@id_customer AND {2}=@id_company",
						CustomerProvider.DataDefinitions.CustomerCompanyAssociationsTable,
						CustomerProvider.DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn,
						CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn);

			try
			{
				DataAccessService.AddParameter("@id_customer", CustomerProvider.DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn, customer.Identifier);
				DataAccessService.AddParameter("@id_company", CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn, company.Identifier);

				DataAccessService.Execute(
						CommandType.Text,
						sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#region DataDefinitions

		/// <summary>
		/// Extends the generated definitions with the customer association names. The collection
		/// provider's private DataDefinitions inherits it, and that provider also reads its
		/// association column by this class's name.
		/// </summary>
		internal class DataDefinitions
			: Generated.CompanyProviderBase.DataDefinitionsBase
		{
			#region Customer Company Associations

			public const string CustomerCompanyAssociationsTable = "CUSTOMER_COMPANY_ASSOCIATIONS";

			/// <summary>
			/// A bare column name with no table prefix. The collection provider's join writes it
			/// after the association table name and a dot.
			/// </summary>
			public const string CustomerCompanyAssociationsCompanyIdentifier = "ID_COMPANY";

			public static readonly ColumnInfo CustomerCompanyAssociationsCompanyIdentifierColumn =
				new ColumnInfo(CustomerCompanyAssociationsCompanyIdentifier, ParameterType.Int32);

			/// <summary>
			/// The association table and the company table's own names under the upper-case
			/// spelling that the customer collection provider's joins use.
			/// </summary>
			public const string CUSTOMER_COMPANY_ASSOCIATIONS_TABLE = CustomerCompanyAssociationsTable;

			#endregion

			/// <summary>
			/// The company table and its key column under the upper-case spelling that other
			/// providers' joins use.
			/// </summary>
			public const string COMPANIES_TABLE = Table;
			public const string ID_COLUMN = Identifier;
		}

		#endregion
	}
}
