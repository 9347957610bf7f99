/*
 * Runs the customer web service against the WebDatabase fixture, which all tests in the class
 * share, adding the customers each test needs through parameterized SQL. The tests read a customer
 * row and set a forgotten password by the customer's guid, then sign in with it. They also check
 * incident visibility under multi-level companies and the SQL error raised by a non-numeric id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using Fenvolia.cSupport.Web.WebServices;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The customer web service that the end-user desktop calls, on a customer who signs in with
	/// the product's own login and password.
	/// </summary>
	public class CustomerServiceTests : IClassFixture<WebDatabase>
	{
		private readonly WebDatabase database;

		public CustomerServiceTests(WebDatabase database)
		{
			this.database = database;
		}

		private int AddCustomer(string login, Guid guid)
		{
			// Parameters are positional: @p0 is the login, @p1 the email built from it, @p2 the
			// guid. SCOPE_IDENTITY gives the new row's ID, cast to int. PASSWORD starts as
			// 'unknown', which the password test then expects to fail.
			return Convert.ToInt32(this.database.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [LOGIN], [PASSWORD], [SOURCE], [GUID]) " +
				"VALUES ('Jane', 'Doe', @p1, @p0, 'unknown', 0, @p2); SELECT CAST(SCOPE_IDENTITY() AS int)", login, login + "@customer.example", guid));
		}

		[Fact]
		public void GetCustomerByIDReadsTheCustomersRow()
		{
			int id = this.AddCustomer("jdoe", Guid.NewGuid());

			DataSet customer = new CustomerService().GetCustomerByID(id.ToString());

			Assert.Equal(1, customer.Tables["CUSTOMERS"].Rows.Count);
			Assert.Equal("jdoe", customer.Tables["CUSTOMERS"].Rows[0]["LOGIN"]);
		}

		[Fact]
		public void ForgottenPasswordSetByTheCustomerIsTheOneHeSignsInWith()
		{
			Guid guid = Guid.NewGuid();
			this.AddCustomer("jsmith", guid);
			CustomerService service = new CustomerService();

			// The end-user desktop sends the password as the product stores it: its MD5 hash.
			Assert.True(service.SetForgottenPassword(guid, FormsAuthentication.HashPasswordForStoringInConfigFile("Sp4ce bar", "md5")));

			Assert.True(service.AuthenticateCustomer("jsmith", "Sp4ce bar"));
			Assert.False(service.AuthenticateCustomer("jsmith", "unknown"));
		}

		[Fact]
		public void UnderMultiLevelCompaniesACustomerSeesTheIncidentsOfTheCompaniesHeIsAssociatedWith()
		{
			int viewer = this.AddCustomer("branchviewer", Guid.NewGuid()), reporter = this.AddCustomer("branchreporter", Guid.NewGuid());
			int incident = Convert.ToInt32(this.database.Scalar("INSERT INTO COMPANIES (COMPANY_NAME) VALUES ('Branch'); DECLARE @company int = SCOPE_IDENTITY(); " +
				"UPDATE CUSTOMERS SET CAN_VIEW_COMPANY_INCIDENTS = 1 WHERE ID = @p0; INSERT INTO CUSTOMER_COMPANY_ASSOCIATIONS (ID_COMPANY, ID_CUSTOMER) VALUES (@company, @p0); " +
				"INSERT INTO INCIDENTS (ID_CUSTOMER, ID_COMPANY, NUMBER) VALUES (@p1, @company, 'MLC1'); SELECT CAST(SCOPE_IDENTITY() AS int)", viewer, reporter));
			// The config flag is shared database state, so the finally block clears it and
			// refreshes SysConfig even when the assertion fails.
			this.database.Scalar("UPDATE CONFIG SET USE_MULTI_LEVEL_COMPANIES = 1");
			try
			{
				// SysConfig is initialized from the test's config file so it picks up the flag
				// just set.
				Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
				Assert.True(new CustomerService().CustomerIsAuthorized(viewer, incident, Fenvolia.cSupport.WebServices.Entities.EntityTypes.Incident));
			}
			finally
			{
				this.database.Scalar("UPDATE CONFIG SET USE_MULTI_LEVEL_COMPANIES = 0");
				Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Refresh();
			}
		}

		[Fact]
		public void AnIdentifierThatIsNoNumberFailsToConvert()
		{
			// 'first' is passed as the identifier, so the service's SQL fails converting it to
			// int.
			SqlException ex = Assert.Throws<SqlException>(() => new CustomerService().UpdatePassword("first", "x"));

			// As on SQL Server: "Conversion failed when converting the nvarchar value 'first' to data type int."
			Assert.Equal(245, ex.Number);
		}
	}
}
