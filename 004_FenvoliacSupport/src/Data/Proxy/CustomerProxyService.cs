using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.Security;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class CustomerProxyService : DataProxyService
	{
		/// <summary>
		/// Names of the tables in the DataSets this service fills: the CRM read names its table
		/// CUSTOMERS; the RDB read gives its one table this name, and its readers take Tables[0].
		/// </summary>
		private struct TableNames
		{
			public const string Customers = CustomerDataDefinitions.TABLE;
			public const string RdbTable = "RDBTABLE";
		}

		/// <summary>
		/// The event identifier each customer synchronization publishes its errors under, so that
		/// the product's event log tells the sources apart. LDAP keeps 20, the identifier
		/// ForeignDirectory's LDAP synchronization logs under.
		/// </summary>
		private enum LogProcessId
		{
			CustomerSyncLDAP = 20,
			CustomerSyncActiveDirectory = 21,
			CustomerSyncNotesWebServices = 22,
			CustomerSyncCRM = 23,
			CustomerSyncRdb = 24
		}

		/// <summary>
		/// Error message returned when the application tries to add a customer that 
		/// already exists based on a duplicate email address.
		/// </summary>
        private const string DUPLICATE_EMAIL_MSG = "A customer already exists with the email address \"{0}\".";

		/// <summary>
		/// Error message returned when the application tries to add a customer that 
		/// already exists based on a duplicate end user registration user name.
		/// </summary>
        private const string DUPLICATE_LOGIN_MSG = "A customer already exists with the EUD user name \"{0}\".";

        /// <summary>
        /// The message given to the user when there is an error retrieving data from the    
        /// specified RDB.
        /// </summary>
        private const string DATA_RETREIVE_ERROR_MSG =
              "Unable to retrieve data from the specified RDB.";
        
		/// <summary>
		/// Get a list of all customers in the database for display purposes.
		/// </summary>
		/// <returns>The list of customers.</returns>
		public DataSet GetAllCustomersForDisplay()
		{
			DataSet dsCustomers = null;
			
			das.Execute(CommandType.StoredProcedure, "GET_ALL_CUSTOMERS_FOR_DISPLAY", "CUSTOMERS", out dsCustomers);

			return dsCustomers;
		}

		/// <summary>
		/// Get a list of all customers in the database that have an email address entered for them.
		/// </summary>
		/// <returns>The list of customers.</returns>
		public DataSet GetAllCustomersWithEmail()
		{
			DataSet dsCustomers = null;
			das.Execute(CommandType.StoredProcedure, "GET_ALL_CUSTOMERS_WITH_EMAIL", "CUSTOMERS", out dsCustomers);
			return dsCustomers;
		}

		public DataSet GetCustomersForCompany(int companyIdentifier)
		{
			return GetCustomersForCompany(companyIdentifier, false);
		}

		public DataSet GetCustomersForCompany(int companyIdentifier, bool includePendingDeletion)
		{
			try
			{
				das.AddParameter("@companyIdentifier", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, companyIdentifier);
				return GetAllCustomersWhere(" cust.ID_COMPANY = @companyIdentifier", includePendingDeletion);
			}
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Get a list of all customers in the database that have met the pass
		/// where clause.
		/// </summary>
		/// <param name="whereClause">The where clause used to limit the results.</param>
		/// <returns>The list of customers.</returns>
		public DataSet GetAllCustomersWhere(string whereClause)
		{
			return GetAllCustomersWhere(whereClause,false);
		}

		/// <summary>
		/// Get a list of all customers in the database that have met the pass
		/// where clause.
		/// </summary>
		/// <param name="whereClause">The where clause used to limit the results.</param>
		/// <param name="includePendingDeletion">Include result that are pending deletion</param>
		/// <returns>The list of customers.</returns>
		public DataSet GetAllCustomersWhere(string whereClause, bool includePendingDeletion)
		{
			DataSet dsCustomers = null;
			StringBuilder sbSql = new StringBuilder("SELECT ");
			sbSql.Append("cust.ID,cust.FNAME,cust.LNAME,cust.PHONE,cust.LOCATION,company.COMPANY_NAME,cust.DEPT,cust.EMAIL,cust.COMMENTS,cust.ID_SLA,cust.CUSTOMER_NUMBER,cust.SOURCE,cust.SYNC_KEY,cust.ID_COMPANY,cust.CELLULAR,cust.ADDRESS1,cust.ADDRESS2,cust.ADDRESS3,cust.CITY,cust.STATE,cust.ZIP,cust.COUNTRY,cust.FAX,cust.LOCATION,cust.GUID,cust.IS_APPROVED,cust.LOGIN,cust.MANAGER,cust.PASSWORD,cust.SECONDARY_LOGIN,cust.TITLE,cust.CAN_VIEW_COMPANY_INCIDENTS,cust.CAN_VIEW_LOC_INCIDENTS,cust.CAN_VIEW_DEPT_INCIDENTS,cust.CAN_VIEW_GROUP_INCIDENTS,");
			sbSql.Append("(SELECT SLA_NAME FROM SLA AS sla WHERE sla.ID = cust.ID_SLA) AS 'SLA_NAME'");
			sbSql.Append("FROM CUSTOMERS as cust LEFT OUTER JOIN COMPANIES AS company ON cust.ID_COMPANY = company.ID WHERE ");
			// Don't show the customers who are in the process of being deleted
			if (!includePendingDeletion)
			{
				sbSql.Append("cust.PENDING_DELETION != 1 AND ");
			}
			sbSql.Append("cust.LNAME is not null AND cust.LNAME != '' AND (");
			sbSql.Append(whereClause);
			sbSql.Append(") ORDER BY cust.LNAME, cust.FNAME");
			das.Execute(CommandType.Text, sbSql.ToString(), "CUSTOMERS", out dsCustomers);

			return dsCustomers;
		}

		/// <summary>
		/// Get a customer for the strID passed in.
		/// </summary>
		/// <param name="strID">The ID of the customer to get.</param>
		/// <returns>The customer.</returns>
		public DataSet GetCustomerByID(string strID)
		{
			if (strID.Equals(""))
				return null;

			DataSet dsCustomer;
			string strSql = "SELECT * FROM CUSTOMERS WHERE \"ID\" = @id";
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strID);

			try
			{
				das.Execute(CommandType.Text, strSql, "CUSTOMERS", out dsCustomer);
			}
			finally
			{
				das.ClearParameters();
			}

			return(dsCustomer);
		}

		/// <summary>
		/// Get a customer for the email address passed in.
		/// </summary>
		/// <param name="email">The email address of the customer to get.</param>
		/// <returns>The customer.</returns>
		public DataSet GetCustomersByEmail(string email)
		{
			DataSet dsCustomer;

            string strSql = "SELECT * FROM CUSTOMERS WHERE \"EMAIL\" = @email AND PENDING_DELETION != 1";
			das.AddParameter("@email", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, email);

			das.Execute(CommandType.Text, strSql, "CUSTOMERS", out dsCustomer);
			das.ClearParameters();
			return(dsCustomer);
		}

        /// <summary>
		/// Get a customer for when the email address and first and last name match,
        /// passed in.
		/// </summary>
		/// <param name="email">The email address of the customer to get.</param>
        /// <param name="fName">The first name of the customer to get.</param>
        /// <param name="lName">The last name of the customer to get.</param>
		/// <returns>The customer.</returns>
		public DataSet GetCustomerByEmailAndName(string email, string fName, string lName)
		{
			DataSet dsCustomer;
			das.AddParameter("@email", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, email);
            das.AddParameter("@firstName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, fName);
            das.AddParameter("@lastName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, lName);

            das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_BY_EMAIL_AND_NAME", "CUSTOMERS", out dsCustomer);
			das.ClearParameters();
			return(dsCustomer);
		}


		/// <summary>
		/// Get a customer for the guid passed in.
		/// </summary>
		/// <param name="guid">The guid of the customer to get.</param>
		/// <returns>The customer, or null if a match does not exist</returns>
		public DataSet GetCustomerByGuid(Guid guid)
		{
			DataSet dsCustomer;
            string strSql = "SELECT * FROM CUSTOMERS WHERE \"GUID\" = '" + guid.ToString() + "' AND PENDING_DELETION != 1";
			das.Execute(CommandType.Text, strSql, "CUSTOMERS", out dsCustomer);
			return dsCustomer;
		}

		public int GetCustomerIdByGuid(Guid guid)
		{
			int customerId = 0;
			DataSet dsCustomer = GetCustomerByGuid(guid);
			if(DataProxyService.DataSetContainsRows(dsCustomer))
			{
				customerId = (int)dsCustomer.Tables[0].Rows[0]["ID"];
			}
			return customerId;
		}

		/// <summary>
		/// Get the list of customers for the specified incident that have
		/// access to the portal and are not disabled.
		/// </summary>
		/// <param name="strIncidentNumber">The incident number we are trying to find customers for.</param>
		/// <param name="intCustomerIDToExclude">The customer ID to exclude.</param>
		/// <returns>The list of customers.</returns>
		public DataSet GetEligibleCustomersForIncident(string strIncidentNumber, int intCustomerIDToExclude)
		{
			if (strIncidentNumber.Equals(""))
				return null;

			das.AddParameter("@strIncidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, strIncidentNumber);
			das.AddParameter("@intCustIDToExclude", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, intCustomerIDToExclude);

			DataSet dsCustomers;
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOMERS_FOR_INCIDENT", "CUSTOMERS", out dsCustomers);
			das.ClearParameters();

			return dsCustomers;
		}

		/// <summary>
		/// Get the list of additional customers for the specified incident.
		/// </summary>
		///<param name="strIncidentNumber">The incident number, we are trying to find additional customers for.</param> 
		///<returns>The list of customers.</returns>
		public DataSet GetAdditionalIncidentCustomers(string strIncidentNumber)
		{
			if (strIncidentNumber.Equals(""))
				return null;

			das.AddParameter("@strIncidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, strIncidentNumber);
			
			DataSet dsCustomers;
			das.Execute(CommandType.StoredProcedure, "GET_ADDITIONAL_INCIDENT_CUSTOMERS", "CUSTOMERS", out dsCustomers);
			das.ClearParameters();

			return dsCustomers;
		}

		/// <summary>
		/// Get a count of incidents per status for the customer passed in.
		/// </summary>
		/// <param name="customerID">The customer ID to get the count for.</param>
		/// <param name="openCount">The opened count.</param>
		/// <param name="closedCount">The closed count.</param>
		/// <param name="reopenedCount">The reopened count.</param>
		/// <param name="suspendedCount">The suspeded count.</param>
		public void GetCustomerTicketCount(int customerID, out int openCount, out int closedCount, out int reopenedCount, out int suspendedCount)
		{
			DataSet dsCount = null;
			das.AddParameter("@customerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, customerID);
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_TICKET_COUNT", "CUSTOMERS", out dsCount);
			das.ClearParameters();

			//just in case
			if (dsCount.Tables[0].Rows.Count > 0)
			{
				DataRow drow = dsCount.Tables[0].Rows[0];
				openCount = (int)drow["Open"];
				closedCount = (int)drow["Closed"];
				reopenedCount = (int)drow["Reopened"];
				suspendedCount = (int)drow["Suspended"];
			}
			else
			{
				openCount = 0;
				closedCount = 0;
				reopenedCount = 0;
				suspendedCount = 0;
			}

			dsCount.Dispose();
		}

		/// <summary>
		/// Method used to authenticate users synchronized from Active Directory.
		/// </summary>
		/// <param name="login">The login name of the end user.</param>
		/// <param name="password">The password of the end user.</param>
		/// <param name="searchRoot">The LDAP URI</param>
		/// <returns>If the login and password matched, returns true. Otherwise returns false.</returns>
		private bool AuthenticateADUser(string login, string password, string searchRoot) 
		{
			bool success = false;
			DirectoryEntry dirEntry = null;
			try 
			{
				dirEntry = new DirectoryEntry(searchRoot, login, password);
				Object objNative = dirEntry.NativeObject;
				success = (objNative != null);
			} 
			catch 
			{
				success = false;
			}		
			finally
			{
				if(dirEntry != null)
					dirEntry.Dispose();
			}

			return success;
		}

		// Method used to authenticate users synchronized from an external LDAP source.
		private bool AuthenticateLdapUser(string login, string password, int ldapIdentifier)
		{
			// With an empty password the user's bind below would be an unauthenticated bind,
			// which LDAP servers let succeed without checking any password.
			if (string.IsNullOrEmpty(password))
				return false;

			bool success = false;
			LdapDefinitionLoadSpan span = new LdapDefinitionLoadSpan(false);
			span.DecryptedPassword.Load = true;
			span.User.Load = true;
			span.UseSsl.Load = true;
			span.SearchRoot.Load = true;
			span.SearchFilter.Load = true;
			span.MappedColumns.Load = true;
			span.Server.Load = true;
			LdapDefinition objLdapDefinition = new LdapDefinition();
			try
			{
				objLdapDefinition = LdapDefinitionService.Get(ldapIdentifier, span);
			}
			catch
			{
				return false;
			}
			if (objLdapDefinition.IsNew)
			{
				return false;
			}

			string strLoginId = "uid";
			foreach (string strColumnMap in objLdapDefinition.MappedColumns.Split(';'))
			{
				string[] arrLocalLdap = strColumnMap.Split(',');
				if (arrLocalLdap[1] == "LOGIN")
				{
					strLoginId = arrLocalLdap[0];
					break;
				}
			}

			LdapConnection ldapConnection = new LdapConnection(new LdapDirectoryIdentifier(objLdapDefinition.Server));
			ldapConnection.AuthType = AuthType.Basic;
			ldapConnection.SessionOptions.ProtocolVersion = 3;
			
			if (objLdapDefinition.UseSsl)
			{
				ldapConnection.SessionOptions.SecureSocketLayer = true;
				ldapConnection.SessionOptions.VerifyServerCertificate = new VerifyServerCertificateCallback(ServerCallback);
			}

			if (!string.IsNullOrEmpty(objLdapDefinition.User) && !string.IsNullOrEmpty(objLdapDefinition.DecryptedPassword))
				ldapConnection.Credential = new System.Net.NetworkCredential(objLdapDefinition.User, objLdapDefinition.DecryptedPassword);

			try
			{
				ldapConnection.Bind();
				SearchRequest ldapSearchRequest = new SearchRequest(objLdapDefinition.SearchRoot,
					"(&" + objLdapDefinition.SearchFilter + "(" + strLoginId + "=" + EscapeLdapFilterValue(login) + "))",
					System.DirectoryServices.Protocols.SearchScope.Subtree, new string[] {});
				
				SearchResponse ldapSearchResponse = (SearchResponse)ldapConnection.SendRequest(ldapSearchRequest);
				SearchResultEntry ldapResultEntry = ldapSearchResponse.Entries[0];

				string dn = ldapResultEntry.DistinguishedName;
				ldapConnection.Credential = new System.Net.NetworkCredential(dn, password);
				ldapConnection.Bind();
				success = true;
			}
			catch
			{
				success = false;
			}
			finally
			{
				if (ldapConnection != null)
					ldapConnection.Dispose();
			}

			return success;
		}

		// Escapes the characters that have a special meaning in an LDAP search filter.
		private static string EscapeLdapFilterValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;

			return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}

		public static bool ServerCallback(LdapConnection conn, X509Certificate cert) 
		{
			if (cert == null)
				return false;

			X509Chain chain = new X509Chain();
			return chain.Build(new X509Certificate2(cert));
		}

		/// <summary>
		/// Method used to authenticate a customer with the provided CSSqlDatabase credentials
		/// </summary>
		/// <param name="login">The login name of the end user.</param>
		/// <param name="password">The password of the end user.</param>
		/// <returns>Returns true if the end user exists in the database - and false otherwise</returns>
		private bool AuthenticateCSUser(string login, string password)
		{
			int intEudRetVal = 0;
			password = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5");
			das.AddParameter("@login", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String	, 125, login);
			das.AddParameter("@password", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, password);
			das.AddParameter("@customerid", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int32, 4);
			das.Execute(CommandType.StoredProcedure, "AUTHENTICATE_CUSTOMER");
			das.GetParameterValue("@customerid", out intEudRetVal);
			das.ClearParameters();
			//The intEudRetVal contains the customer ID.

			if (intEudRetVal <= 0) // invalid login and/or password given
				return false;

			return true;
		}

		/// <summary>
		/// Authenticates a customer based on their login and password
		/// </summary>
		/// <param name="login">The login of the customer</param>
		/// <param name="password">The password of the customer</param>
		/// <returns></returns>
		public bool AuthenticateCustomer(string login, string password)
		{
			//First we need to see if this customer is using CS SQL or AD for authentication
			//Because of the possibility of a secondary login we need to go here first.
			//If the login does not match the CUSTOMER LOGIN then it is in the secondary login somewhere.
			das.AddParameter("@login", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String	, 125, login);
			DataSet ds;
			string strSql = @"SELECT TOP 1 SOURCE, ISNULL(addef.ACTIVE, 0), ISNULL(addef.SEARCH_ROOT, ''), ISNULL(ldapdef.ACTIVE, 0) AS 'LDAP_ACTIVE', ISNULL(ldapdef.ID, 0) AS 'LDAP_IDENTIFIER' FROM CUSTOMERS LEFT OUTER JOIN CONFIG_AD_DEFINITIONS addef ON addef.ID = CUSTOMERS.ID_AD_DEFINITION LEFT OUTER JOIN CONFIG_LDAP_DEFINITIONS ldapdef ON ldapdef.ID = CUSTOMERS.ID_LDAP_DEFINITION WHERE LOGIN=@login OR SECONDARY_LOGIN=@login";
			das.Execute(CommandType.Text, strSql, "RESULT", out ds);
			das.ClearParameters();

			//If a customer can't be found return false
			int userType;
			bool bAdDefActive;
			string strSearchRoot = string.Empty;
			bool bLdapDefActive;
			int ldapDefIdentifier = 0;
			if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				userType = (int)ds.Tables[0].Rows[0][0];
				bAdDefActive = (bool)ds.Tables[0].Rows[0][1];
				strSearchRoot = (string)ds.Tables[0].Rows[0][2];
				bLdapDefActive = (bool)ds.Tables[0].Rows[0][3];
				ldapDefIdentifier = (int)ds.Tables[0].Rows[0][4];
			}
			else
			{
				return false;
			}

			if (userType == CustomerSource.ActiveDirectory)
			{
				if (bAdDefActive)
				{
					// Use the login and password given to authenticate against Active Directory
					return AuthenticateADUser(login, password, strSearchRoot);
				}
			}

			if (userType == CustomerSource.LDAP)
			{
				if (bLdapDefActive && ldapDefIdentifier > 0)
				{
					return AuthenticateLdapUser(login, password, ldapDefIdentifier);
				}
			}

			//Otherwise use CSSQL and return results
			return AuthenticateCSUser(login, password);
		}

		/// <summary>
		/// Gets the customer ID for the login string given.
		/// </summary>
		/// <param name="login">The login string</param>
		/// <returns>The customer ID that was retrieved. or 0 if not found</returns>
		public int GetCustomerID(string login)
		{
			int intEudRetVal = 0;
			das.AddParameter("@login", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String	, 125, login);
			das.AddParameter("@customrid", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int32, 4);
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_ID");
			das.GetParameterValue("@customrid", out intEudRetVal);
			das.ClearParameters();

			// Return the value of the parameter.
			return intEudRetVal;
		}

		public string GetCustomerEmailByID(int identifier)
		{
			string cmdText = @"Select EMAIL From CUSTOMERS Where ID = @identifier";
			das.AddParameter("@identifier", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, identifier);
			object email;
			das.Execute(CommandType.Text, cmdText, out email);
			das.ClearParameters();

			if (email == null)
			{
				throw new EntryNotFoundException("An Email address was not found for the specified customer", identifier);
			}

			return email.ToString();
		}

        /// <summary>
        /// Updates the customers password. Since source is not controlled by cSupport, it is the responsibility 
        /// of the calling method to confirm the customer can hae a password without issue before it is called.
        /// </summary>
        /// <param name="id">The ID of the customer to update.</param>
        /// <param name="password">The new password to set for the customer.</param>
		public bool UpdatePassword(string id, string password)
		{
			if(id.Equals(""))
				throw new ArgumentException("ID may not be blank", "id");

			DataSet dsTemp;

			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, id);
			try
			{
				das.Execute(CommandType.Text, @"SELECT TOP 1 SOURCE, ISNULL(addef.ACTIVE, 0), ISNULL(ldapdef.ACTIVE, 0) as 'LDAP_ACTIVE' 
                                                FROM CUSTOMERS 
                                                LEFT OUTER JOIN CONFIG_AD_DEFINITIONS addef ON addef.ID = CUSTOMERS.ID_AD_DEFINITION 
                                                LEFT OUTER JOIN CONFIG_LDAP_DEFINITIONS ldapdef on ldapdef.ID = CUSTOMERS.ID_LDAP_DEFINITION 
                                            WHERE CUSTOMERS.ID=@id", "RESULT", out dsTemp);
			}
			finally
			{
				das.ClearParameters();
			}

            int customerSource;
            bool isActive, isLdapActive;
            // Check if the customer is a member of AD.
            if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
            {
                customerSource = (int)dsTemp.Tables[0].Rows[0][0];
                isActive = (bool)dsTemp.Tables[0].Rows[0][1];
                isLdapActive = (bool)dsTemp.Tables[0].Rows[0][2];
            }
            else
            {
                return false;
            }

            //If the user is a member of AD then the password cannot be updated.
            if (customerSource == (int)CustomerDataSource.AD)
            {
                if (isActive)
                {
                    return false;
                }
            }
            if (customerSource == (int)CustomerDataSource.LDAP)
            {
                if (isLdapActive)
                {
                    return false;
                }
            }

			//Member of SQL so they are eligible to have a password.
			das.AddParameter("@password", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, password);
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, id);
			try
			{
				das.Execute(CommandType.Text, @"UPDATE CUSTOMERS SET PASSWORD = @password WHERE ID = @id");
			}
			finally
			{
				das.ClearParameters();
			}

			CustomerAuditHistory auditHist = new CustomerAuditHistory(0, new CustomerAuditHistoryLoadSpan(true));
			auditHist.CreatedDate = DateTime.Now;

			CustomerLoadSpan customerSpan = new CustomerLoadSpan(false);
			customerSpan.DisplayName.Load = true;
			customerSpan.EmailAddress.Load = true;
			auditHist.Customer = CustomerService.Get(int.Parse(id), customerSpan);
			try
			{
				SupportRepresentativeLoadSpan sourceSpan = new SupportRepresentativeLoadSpan(false);
				sourceSpan.DisplayName.Load = true;
				auditHist.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, sourceSpan);
				auditHist.Entry = "\r\n- Password changed.";
			}
			catch (Exception)
			{
				auditHist.Owner = new SupportRepresentative();
				auditHist.Entry = "Password changed by " 
					+ auditHist.Customer.DisplayName
					+ ", " 
					+ auditHist.Customer.EmailAddress
					+ " via " 
					+ "End User Registration"
					+ "."; 
			}

            CustomerAuditHistoryService.Save(auditHist);

			return true;
        }

        /// <summary>
        /// Sends an email with a link to reset the password for specified customer.
        /// </summary>
        /// <param name="identifier">The identifier of the customer to send email to.</param>
        /// <param name="endUserDesktop">The endUserDesktop configuration object.</param>
        public void SendForgottenPasswordForCustomerID(int identifier, EndUserDesktop endUserDesktop)
        {
            DataSet dsCustomers = GetCustomerByID(identifier.ToString());
            if (DataSetContainsRows(dsCustomers) && dsCustomers.Tables[0].Rows.Count == 1)
            {
                SendForgottenPasswordEmail(dsCustomers.Tables[0].Rows[0]["EMAIL"].ToString(), GetForgottenPasswordEmailBody(dsCustomers.Tables[0].Rows[0], endUserDesktop.Features.ForgotPasswordEmailExpiration), (Guid)dsCustomers.Tables[0].Rows[0]["GUID"], endUserDesktop.Features.ForgotPasswordEmailExpiration, "Login information for " + endUserDesktop.Features.URL);
            }
            else
            {
                throw new FenvoliaException("An Error occured sending forgotten password email.\n\nNo Customer was found for the specified identifier.");
            }
        }

        /// <summary>
        /// Sends a link to email, to reset the password for specified customer.
        /// </summary>
        /// <param name="email">The email address of the customer to send link to.</param>
        /// <param name="endUserDesktop">The endUserDesktop configuration object.</param>
        public void SendForgottenPasswordForEmail(string email, EndUserDesktop endUserDesktop)
        {
            DataSet dsCustomers = GetCustomersByEmail(email);
            if (DataSetContainsRows(dsCustomers) && dsCustomers.Tables[0].Rows.Count == 1)
            {
                SendForgottenPasswordEmail(email, GetForgottenPasswordEmailBody(dsCustomers.Tables[0].Rows[0], endUserDesktop.Features.ForgotPasswordEmailExpiration), (Guid)dsCustomers.Tables[0].Rows[0]["GUID"], endUserDesktop.Features.ForgotPasswordEmailExpiration, "Login information for " + endUserDesktop.Features.URL);
            }
            else
            {
                throw new FenvoliaException("An Error occured sending forgotten password email.\n\nNo Customer was found for the specified email.");
            }
        }

        /// <summary>
        /// Generates the body of forgotten password email.
        /// </summary>
        /// <param name="dr">The DataRow object that holds the customer with the matching email.</param>
        /// <param name="expiresAfter">The hours that this reset password link will expire.</param>
        private string GetForgottenPasswordEmailBody(DataRow dr, int expiresAfter)
        {
            string login = string.Empty;
            StringBuilder sbEmailBody = new StringBuilder("<p>Click the following link to set a new password");
            if (!(dr["LOGIN"] is DBNull) && dr["LOGIN"].ToString() != string.Empty)
            {
                sbEmailBody.Append(" for the login name: ");
                login = dr["LOGIN"].ToString();
                sbEmailBody.Append(login);
            }
            else if (!(dr["SECONDARY_LOGIN"] is DBNull) && dr["SECONDARY_LOGIN"].ToString() != string.Empty)
            {
                sbEmailBody.Append(" for the login name: ");
                login = dr["SECONDARY_LOGIN"].ToString();
                sbEmailBody.Append(login);
            }
            sbEmailBody.Append(".</P><P>The link will expire on ");
            sbEmailBody.Append(DateTime.Now.AddHours(expiresAfter).ToString());
            sbEmailBody.Append(" ");
            if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now))
            {
                sbEmailBody.Append(TimeZone.CurrentTimeZone.DaylightName);
            }
            else
            {
                sbEmailBody.Append(TimeZone.CurrentTimeZone.StandardName);
            }
            sbEmailBody.Append(".</P>");
            sbEmailBody.Append("<a href=\"");
            sbEmailBody.Append(SysConfig.Global.UserClientURL);
            sbEmailBody.Append("ContentPages/SetForgottenPassword.aspx?");
            if (login != string.Empty)
            {
                sbEmailBody.Append("login=");
                sbEmailBody.Append(System.Web.HttpUtility.UrlEncode(login));
                sbEmailBody.Append("&");
            }
            sbEmailBody.Append("guid=");
            sbEmailBody.Append(System.Web.HttpUtility.UrlEncode(((Guid)dr["GUID"]).ToString()));
            sbEmailBody.Append("\">");
            sbEmailBody.Append(SysConfig.Global.UserClientURL);
            sbEmailBody.Append("ContentPages/SetForgottenPassword.aspx?");
            if (login != string.Empty)
            {
                sbEmailBody.Append("login=");
                sbEmailBody.Append(System.Web.HttpUtility.UrlEncode(login));
                sbEmailBody.Append("&");
            }
            sbEmailBody.Append("guid=");
            sbEmailBody.Append(System.Web.HttpUtility.UrlEncode(((Guid)dr["GUID"]).ToString()));
            sbEmailBody.Append("</a>");

            return sbEmailBody.ToString();
        }

        /// <summary>
        /// Create the email with the link to reset password email and send it.
        /// </summary>
        /// <param name="email">the email address to send the reset password link</param>
        /// <param name="body">the body of email</param>
        /// <param name="guid">the guid of the customer</param>
        /// <param name="expiresAfter">the hours that this reset password link will expire</param>
        /// <param name="subjectLine">the subject line of this email</param>
        private void SendForgottenPasswordEmail(string email, string body, Guid guid, int expiresAfter, string subjectLine)
        {
            MailMessage mailMessage = new MailMessage();
            mailMessage.From = new MailAddress(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
            foreach (string to in email.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                mailMessage.To.Add(new MailAddress(to));
            }
            mailMessage.Subject = subjectLine;
            mailMessage.IsBodyHtml = false;
            mailMessage.Body = Fenvolia.cSupport.Services.EmailService.StripHTML(body);

            //create html version of body
            AlternateView htmlBody = AlternateView.CreateAlternateViewFromString(body, System.Text.Encoding.UTF8, "text/html");
            mailMessage.AlternateViews.Add(htmlBody);

            //create html version for blackberry email server
            AlternateView bb_htmlBody = AlternateView.CreateAlternateViewFromString(body, System.Text.Encoding.Default, "text/html");
            mailMessage.AlternateViews.Add(bb_htmlBody);

            //get expiration date
            DateTime expirationDate = DateTime.Now.AddHours(expiresAfter);

            das.AddParameter("@customerGuid", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Guid, 16, guid);
            das.AddParameter("@expirationDate", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, expirationDate);
            das.Execute(CommandType.StoredProcedure, "ADD_CUSTOMER_FORGOTTEN_PASSWORD_LINK");
            das.ClearParameters();

            try
            {
                Fenvolia.cSupport.Services.EmailService.SendEmail(mailMessage);
            }
            catch (Exception exc)
            {
                throw new FenvoliaException("An Error occured sending forgotten password email.\n\n", exc);
            }
        }

        /// <summary>
        /// Check to see if the link to reset the forgotten password is valid.
        /// </summary>
        /// <param name="guid">the customer guid</param>
        /// <returns>return true if the guid passed in is in the database, and the link that this guid represent is not expired. false otherwise</returns>
        public bool IsForgottenPasswordLinkValid(Guid guid)
        {
            das.AddParameter("@customerGuid", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Guid, 16, guid);
            DataSet ds;
            das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_FORGOTTEN_PASSWORD_LINK", "CUSTOMER_FORGOTTEN_PASSWORD_LINKS", out ds);
            das.ClearParameters();

            if (DataSetContainsRows(ds))
            {
                DateTime expDate = (DateTime)ds.Tables[0].Rows[0]["EXPIRATION_DATE"];
                if (expDate > DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Delete the forgotten password link based on the guid passed in
        /// </summary>
        /// <param name="guid">the guid that is associated with a customer.</param>
        public void DeleteForgottenPasswordLink(Guid guid)
        {
            StringBuilder sql = new StringBuilder("DELETE FROM ");
            sql.Append(CustomerForgottenPasswordLinksDataDefinitions.TABLE);
            sql.Append(" WHERE ");
            sql.Append(CustomerForgottenPasswordLinksDataDefinitions.FIELD_CUSTOMER_GUID);
            sql.Append(" = '");
            sql.Append(guid.ToString());
            sql.Append("'");

            das.Execute(CommandType.Text, sql.ToString());
        }


		/// <summary>
		/// Determines if a customer is approved to use the end user desktop.  Method is also used to prevent access.
		/// Returns false if for any reason the customer's id does not match the cEUD id
		/// </summary>
		/// <param name="intCustomerID">The customer instance to check veracity on</param>
		/// <param name="intEudID">The eud instance to check veracity on</param>
		/// <returns>returns true if this customer matches this eud as an approved user</returns>
		public bool IsApproved(int intCustomerID, int intEudID)
		{
			DataSet dsTemp;
			das.Execute(CommandType.Text, "SELECT IS_APPROVED FROM CUSTOMERS Where ID=" + intCustomerID,"CUSTOMERS", out dsTemp);
			try
			{
				if (dsTemp.Tables.Count < 0 || dsTemp.Tables[0].Rows.Count < 0)
                {
                    //There is no match found, deny the customer access.
                    return false;
                }
                else
                {
                    DataRow dsIntegrity = dsTemp.Tables[0].Rows[0];
                    if (bool.Parse(dsIntegrity[0].ToString()))
                    {
                        //This is true just continue as normal
                        //This eud uses group permissions - continue
                        CustomerLoadSpan span = new CustomerLoadSpan(true);
                        span.Company.Groups.Load = true;
                        Customer customerObj = CustomerService.Get(intCustomerID, span);

                        //Declare this EUD
                        EndUserDesktop theEUD = EndUserDesktopService.Get(intEudID);

                 
                        if (theEUD.Features.EnableGroupPermissions && theEUD.Features.GroupsWithAccessToEUD.Count > 0)
                        {
                            //Check for your access
                            foreach (Group grp in theEUD.Features.GroupsWithAccessToEUD)
                            {
                                if (customerObj.Groups.Contains(grp))
                                {
                                    return true;
                                }
                            }

                            //User was not a match for any groups -deny access
                            return false;
                        }
                        else
                        {
                            //No group based permissions, return true.
                            return true;
                        }

                    }
                    else
                    {
                        return false;
                    }

                }
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Get the datasource name for the source passed in.
		/// </summary>
		/// <param name="dataSource">The data source enum value.</param>
		/// <returns>The string representation of the data source enum for display purposes.</returns>
		public static string GetDataSourceLabel(CustomerDataSource dataSource)
		{
			string sourceName = "";
			switch (dataSource)
			{
				case CustomerDataSource.DirectEntry:
					sourceName = "Direct Entry";
					break;
				case CustomerDataSource.EmailIncident:
					sourceName = "Email Submitted Incident";
					break;
				case CustomerDataSource.EUD:
					sourceName = "End User Registration";
					break;
				case CustomerDataSource.AD:
					sourceName = "Active Directory";
					break;
				case CustomerDataSource.CRM:
					sourceName = "Microsoft CRM";
					break;
				case CustomerDataSource.NAB:
					sourceName = "Domino Directory";
					break;
				case CustomerDataSource.RDB:
					sourceName = "RDB";
					break;
			}

			return sourceName;
		}

		/// <summary>
		/// This function retrieves the db Syn Attribute Table so that 
		/// this information is available to all attribute sync functions
		/// </summary>
		/// <returns></returns>
		public DataSet GetSyncOrder()
		{
			DataSet dsSyncOrder;
			das.Execute(CommandType.StoredProcedure, "GET_DIR_SYNC_ORDER", "GET_DIR_SYNC_ORDER", out dsSyncOrder);
			das.ClearParameters();

			return dsSyncOrder;
		}

		/// <summary>
		/// This function will save the changes to the sync order passed in.
		/// </summary>
		/// <param name="syncSource">The sync source to save.</param>
		public void UpdateSyncOrder(CustomerSyncSource syncSource)
		{
			das.AddParameter("@identifier", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, syncSource.Identifier);
			das.AddParameter("@position", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, syncSource.Position);
			das.Execute(CommandType.StoredProcedure, "UPDATE_CUSTOMER_SYNC_ORDER");
			das.ClearParameters();
		}

		/// <summary>
		/// This procedure waill get the details of the attribute sync source specified.
		/// This will provide more details about the source such as the source type.
		/// </summary>
		/// <param name="identifier">The extended attribute identifier.</param>
		/// <returns>The sync source.</returns>
		public CustomerSyncSource GetSyncSourceByID(int identifier)
		{
			StringBuilder sqlStatement = new StringBuilder("SELECT SOURCE, POS FROM CUSTOMER_SYNC_ORDER WHERE ID = ");
			sqlStatement.Append(identifier.ToString());
			DataSet ds;
			
			das.Execute(CommandType.Text, sqlStatement.ToString(), "CUSTOMERS", out ds);

			CustomerSyncSource syncSource = null;
			if (DataSetContainsRows(ds))
			{
				syncSource = new CustomerSyncSource();
				syncSource.Identifier = identifier;
				syncSource.Souce = (int)ds.Tables[0].Rows[0]["SOURCE"];
				syncSource.Position = (int)ds.Tables[0].Rows[0]["POS"];
			}
			return syncSource;
		}

		/// <summary>
		/// This method will take the collection of foreign customers retrieved from the source
		/// passed in, and sync them into the database.
		/// </summary>
		/// <param name="customers">The customers to sync</param>
		/// <param name="sourceType">the type of data source the customers are coming from.</param>
		public void SynchronizeCustomerCollection(ForeignCustomerCollection customers, CustomerDataSource sourceType)
		{
			this.SynchronizeCustomerCollection(customers, sourceType, 0, false);
		}

		/// <summary>
		/// This method will take the collection of foreign customers retrieved from the source
		/// passed in, and sync them into the database.
		/// </summary>
		/// <param name="customers">The customers to sync</param>
		/// <param name="sourceType">the type of data source the customers are coming from.</param>
		/// <param name="activeDirectoryDefinitionId">The Active Directory configuration identifier synchronizing against.</param>
		public void SynchronizeCustomerCollection(ForeignCustomerCollection customers, CustomerDataSource sourceType, int activeDirectoryDefinitionId, bool syncGroups)
		{
			DateTime syncTime = DateTime.Now.ToUniversalTime();
			int i = 0;
			bool successfulLoop = true;

			// Iterate through the customers to be synchronized
			foreach (ForeignCustomerData objCustomer in customers)
			{
				try
				{
					i++;
					das.AddParameter("@firstName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.FirstName);
					das.AddParameter("@lastName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.LastName);
					das.AddParameter("@email", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, objCustomer.Email);
					das.AddParameter("@login", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, objCustomer.Login);
					das.AddParameter("@secondaryLogin", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.SecondaryLogin);
					das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)sourceType);
					das.AddParameter("@phone", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Phone);
					das.AddParameter("@fax", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Fax);
					das.AddParameter("@cellular", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Cellular);
					das.AddParameter("@location", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Location);
					das.AddParameter("@dept", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Department);
					das.AddParameter("@address1", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Address1);
					das.AddParameter("@address2", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Address2);
					das.AddParameter("@address3", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Address3);
					das.AddParameter("@city", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.City);
					das.AddParameter("@state", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.State);
					das.AddParameter("@zip", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.ZIP);
					das.AddParameter("@country", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Country);
					das.AddParameter("@title", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Title);
					das.AddParameter("@manager", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Manager);
					das.AddParameter("@company", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 200, objCustomer.CompanyName);
					das.AddParameter("@SyncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime);
					das.AddParameter("@adDefId", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, activeDirectoryDefinitionId);
					das.AddParameter("@customerID", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
					if (sourceType != CustomerDataSource.NAB)
					{
						das.AddParameter("@SyncKey", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 100, objCustomer.SyncKey);
					}
					if (sourceType == CustomerDataSource.LDAP)
					{
						das.AddParameter("@customerNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.CustomerNumber);
					}
					
					
					das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMER");

					int customerID;
					try
					{
						das.GetParameterValue("@customerID", out customerID);
					}
					catch
					{
						customerID = 0;
					}

					// Update the customer custom fields
					if (sourceType == CustomerDataSource.LDAP && customerID > 0 && DataAccessHelper.DataSetContainsRows(objCustomer.CustomFields))
					{
						using (CustomFieldProxyService cfService = new CustomFieldProxyService())
						{
							cfService.UpdateCustomFieldValues(customerID.ToString(), CustomCollectionType.CUSTOMERS, objCustomer.CustomFields);
						}
					}

					if (syncGroups && customerID > 0 && !string.IsNullOrEmpty(objCustomer.GroupName))
					{
						CustomerLoadSpan span = new CustomerLoadSpan(false);
						span.Groups.Load = true;
						span.Groups.Source.Load = true;
						GroupCollection customerSyncGroups = GroupCollectionService.AddCustomerGroups(objCustomer.GroupName.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries));
						Customer customerOb = CustomerService.Get(customerID, span);
						// Grab the list of customer synchronized groups that are not in the sync response and delete them.
						List<Group> syncCustomerGroups = new List<Group>(customerOb.Groups);
						foreach (Group syncCustomerGroup in syncCustomerGroups)
						{
							if (syncCustomerGroup.Source == GroupSource.DirectoryIntegration)
							{
								customerOb.Groups.Remove(syncCustomerGroup);
							}
						}

						foreach (Group customerSyncGroup in customerSyncGroups)
						{
							if (!customerOb.Groups.Contains(customerSyncGroup))
							{
								customerOb.Groups.Add(customerSyncGroup);
							}
						}

						CustomerService.Save(customerOb);
					}
				}
				catch (SqlException exc)
				{
					if (exc.Number == 1205)
					{
						// The transaction was selected as a deadlock victim error. Rollback the transaction and resubmit the call.
						try
						{
							string syncName;
							switch (sourceType)
							{
								case CustomerDataSource.NAB:
									syncName = "Domino Directory";
									break;
								case CustomerDataSource.AD:
									syncName = "Active Directory";
									break;
								default:
									syncName = "LDAP";
									break;
							}

							string errorText = String.Format("A SQL deadlock error occurred synchronizing a {1} customer. The transaction will be rerun.{0}If the rerun fails, the original error will be logged.", Environment.NewLine, syncName);
							LogEntryLevel level = LogEntryLevel.Warning;
							int procId;
							switch (sourceType)
							{
								case CustomerDataSource.NAB:
									procId = (int)LogProcessId.CustomerSyncNotesWebServices;
									break;
								case CustomerDataSource.AD:
									procId = (int)LogProcessId.CustomerSyncActiveDirectory;
									break;
								default:
									procId = (int)LogProcessId.CustomerSyncLDAP;
									break;
							}
							LoggingManager.Publish(errorText, level, procId);
							das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMER");
							int customerID;
							das.GetParameterValue("@customerID", out customerID);

							// Update the customer custom fields
							if (sourceType == CustomerDataSource.LDAP && customerID > 0 && DataAccessHelper.DataSetContainsRows(objCustomer.CustomFields))
							{
								using (CustomFieldProxyService cfService = new CustomFieldProxyService())
								{
									cfService.UpdateCustomFieldValues(customerID.ToString(), CustomCollectionType.CUSTOMERS, objCustomer.CustomFields);
								}
							}

							if (syncGroups && customerID > 0 && !string.IsNullOrEmpty(objCustomer.GroupName))
							{
								CustomerLoadSpan span = new CustomerLoadSpan(false);
								span.Groups.Load = true;
								span.Groups.Source.Load = true;
								GroupCollection customerSyncGroups = GroupCollectionService.AddCustomerGroups(objCustomer.GroupName.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries));
								Customer customerOb = CustomerService.Get(customerID, span);
								// Grab the list of customer synchronized groups that are not in the sync response and delete them.
								List<Group> syncCustomerGroups = new List<Group>(customerOb.Groups);
								foreach (Group syncCustomerGroup in syncCustomerGroups)
								{
									if (syncCustomerGroup.Source == GroupSource.DirectoryIntegration)
									{
										customerOb.Groups.Remove(syncCustomerGroup);
									}
								}

								foreach (Group customerSyncGroup in customerSyncGroups)
								{
									if (!customerOb.Groups.Contains(customerSyncGroup))
									{
										customerOb.Groups.Add(customerSyncGroup);
									}
								}

								CustomerService.Save(customerOb);
							}

							continue;
						}
						catch
						{
							successfulLoop = false;
						}

						// its an error if we are here
						string cachedErrorText = String.Format("A SQL deadlock error occurred synchronizing a {0} customer.", sourceType == CustomerDataSource.NAB ? "Domino Directory" : sourceType == CustomerDataSource.AD ? "Active Directory" : "LDAP");
						FenvoliaException sqlException = new FenvoliaException(cachedErrorText, exc);

						sqlException.AdditionalInformation.Add("Current Count", i.ToString());
						sqlException.AdditionalInformation.Add("Total Count", customers.Count.ToString());
						sqlException.AdditionalInformation.Add("@firstName", objCustomer.FirstName);
						sqlException.AdditionalInformation.Add("@lastName", objCustomer.LastName);
						sqlException.AdditionalInformation.Add("@email", objCustomer.Email);
						sqlException.AdditionalInformation.Add("@login", objCustomer.Login);
						sqlException.AdditionalInformation.Add("@secondaryLogin", objCustomer.SecondaryLogin);
						sqlException.AdditionalInformation.Add("@source", ((int)sourceType).ToString());
						sqlException.AdditionalInformation.Add("@phone", objCustomer.Phone);
						sqlException.AdditionalInformation.Add("@fax", objCustomer.Fax);
						sqlException.AdditionalInformation.Add("@cellular", objCustomer.Cellular);
						sqlException.AdditionalInformation.Add("@location", objCustomer.Location);
						sqlException.AdditionalInformation.Add("@dept", objCustomer.Department);
						sqlException.AdditionalInformation.Add("@address1", objCustomer.Address1);
						sqlException.AdditionalInformation.Add("@address2", objCustomer.Address2);
						sqlException.AdditionalInformation.Add("@address3", objCustomer.Address3);
						sqlException.AdditionalInformation.Add("@city", objCustomer.City);
						sqlException.AdditionalInformation.Add("@state", objCustomer.State);
						sqlException.AdditionalInformation.Add("@zip", objCustomer.ZIP);
						sqlException.AdditionalInformation.Add("@country", objCustomer.Country);
						sqlException.AdditionalInformation.Add("@title", objCustomer.Title);
						sqlException.AdditionalInformation.Add("@manager", objCustomer.Manager);
						sqlException.AdditionalInformation.Add("@company", objCustomer.CompanyName);
						sqlException.AdditionalInformation.Add("@SyncTime", syncTime.ToString());
						if (sourceType != CustomerDataSource.NAB)
						{
							sqlException.AdditionalInformation.Add("@SyncKey", objCustomer.SyncKey);
						}
						if (sourceType == CustomerDataSource.AD || sourceType == CustomerDataSource.LDAP)
						{
							sqlException.AdditionalInformation.Add("@adDefId", activeDirectoryDefinitionId.ToString());
						}

						LoggingManager.Publish(ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Error, sourceType == CustomerDataSource.AD ? (int)LogProcessId.CustomerSyncActiveDirectory : (int)LogProcessId.CustomerSyncNotesWebServices);
					}
					else
					{
						throw;
					}
				}
				finally
				{
					das.ClearParameters();
				}
			}

			if (successfulLoop) // if false, do not remove customers
			{
				// Remove any users in this data source that have not been sync'd within the timeframe
				// provided above
				DataSet dsForeignCustomers = null;
				string strTableName = "ForeignCustomers";
				try
				{
					StringBuilder sbDrProc = new StringBuilder("SELECT ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_ID);
					sbDrProc.Append(" FROM ");
					sbDrProc.Append(CustomerDataDefinitions.TABLE);
					sbDrProc.Append(" WHERE ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SOURCE);
					sbDrProc.Append(" = @source");
					if (sourceType == CustomerDataSource.AD)
					{
						sbDrProc.Append(" AND ");
						sbDrProc.Append(CustomerDataDefinitions.FIELD_AD_SYNC_ID);
						sbDrProc.Append(" = @sourceAd");
						das.AddParameter("@sourceAd", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, activeDirectoryDefinitionId);
					}
					else if (sourceType == CustomerDataSource.LDAP)
					{
						sbDrProc.Append(" AND ");
						sbDrProc.Append(CustomerDataDefinitions.FIELD_LDAP_SYNC_ID);
						sbDrProc.Append(" = @sourceLdap");
						das.AddParameter("@sourceLdap", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, activeDirectoryDefinitionId);
					}
					sbDrProc.Append(" AND (");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
					sbDrProc.Append(" IS NULL OR ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
					sbDrProc.Append(" != @syncTime)");
					sbDrProc.Append(" AND ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_PENDING_DELETION);
					sbDrProc.Append(" != 1");
					das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)sourceType);
					das.AddParameter("@syncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime);
					das.Execute(CommandType.Text, sbDrProc.ToString(), strTableName, out dsForeignCustomers);
				}
				finally
				{
					if (das != null)
					{
						das.ClearParameters();
					}
				}

				if (DataSetContainsRows(dsForeignCustomers))
				{
					foreach (DataRow drCustomer in dsForeignCustomers.Tables[strTableName].Rows)
					{
						try
						{
							CustomerService.Delete(new Customer(Convert.ToInt32(drCustomer[CustomerDataDefinitions.FIELD_ID])));
						}
						catch
						{
							// Just disregard the exception and go on to the next one.
							// This way partially concurrent transactions don't kill the entire process flow.
						};
					}
				}
			}
		}

        /// <summary>
		/// This method will take the ldap customer retrieved from the source
		/// passed in, and sync them into the database.
		/// </summary>
		/// <param name="objCustomer">The ForeignCustomerData object of a customer to sync</param>
		/// <param name="sourceType">the type of data source the customers are coming from.</param>
		/// <param name="activeDirectoryDefinitionId">The Active Directory configuration identifier synchronizing against.</param>
        /// <param name="syncTime">The date/time that this customer was synced.</param>
        public bool SynchronizeLDAPCustomer(ForeignCustomerData objCustomer, CustomerDataSource sourceType, int activeDirectoryDefinitionId, DateTime syncTime)
		{
			DateTime tempSyncTime = syncTime.ToUniversalTime();
			bool deadlockError = false;

			try
			{
				int customerID;
				
				try
				{
					das.AddParameter("@firstName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.FirstName);
					das.AddParameter("@lastName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.LastName);
					das.AddParameter("@email", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, objCustomer.Email);
					das.AddParameter("@login", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, objCustomer.Login);
					das.AddParameter("@secondaryLogin", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.SecondaryLogin);
					das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)sourceType);
					das.AddParameter("@phone", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Phone);
					das.AddParameter("@fax", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Fax);
					das.AddParameter("@cellular", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Cellular);
					das.AddParameter("@location", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Location);
					das.AddParameter("@dept", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Department);
					das.AddParameter("@address1", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Address1);
					das.AddParameter("@address2", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Address2);
					das.AddParameter("@address3", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Address3);
					das.AddParameter("@city", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.City);
					das.AddParameter("@state", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.State);
					das.AddParameter("@zip", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.ZIP);
					das.AddParameter("@country", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Country);
					das.AddParameter("@title", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Title);
					das.AddParameter("@manager", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.Manager);
					das.AddParameter("@company", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 200, objCustomer.CompanyName);
					das.AddParameter("@SyncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, tempSyncTime);
					das.AddParameter("@adDefId", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, activeDirectoryDefinitionId);
					das.AddParameter("@customerID", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
					das.AddParameter("@SyncKey", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 100, objCustomer.SyncKey);
                    das.AddParameter("@customerNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, objCustomer.CustomerNumber);


					das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMER");

					try
					{
						das.GetParameterValue("@customerID", out customerID);
					}
					catch
					{
						customerID = 0;
					}

					// Update the customer custom fields
					if (sourceType == CustomerDataSource.LDAP && customerID > 0 && DataAccessHelper.DataSetContainsRows(objCustomer.CustomFields))
					{
						using (CustomFieldProxyService cfService = new CustomFieldProxyService())
						{
							cfService.UpdateCustomFieldValues(customerID.ToString(), CustomCollectionType.CUSTOMERS, objCustomer.CustomFields);
						}
					}

					if (customerID > 0 && !string.IsNullOrEmpty(objCustomer.GroupName))
					{
						CustomerLoadSpan span = new CustomerLoadSpan(false);
						span.Groups.Load = true;
						span.Groups.Source.Load = true;
						GroupCollection customerSyncGroups = GroupCollectionService.AddCustomerGroups(objCustomer.GroupName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
						Customer customerOb = CustomerService.Get(customerID, span);
						// Grab the list of customer synchronized groups that are not in the sync response and delete them.
						List<Group> syncCustomerGroups = new List<Group>(customerOb.Groups);
						foreach (Group syncCustomerGroup in syncCustomerGroups)
						{
							if (syncCustomerGroup.Source == GroupSource.DirectoryIntegration)
							{
								customerOb.Groups.Remove(syncCustomerGroup);
							}
						}

						foreach (Group customerSyncGroup in customerSyncGroups)
						{
							if (!customerOb.Groups.Contains(customerSyncGroup))
							{
								customerOb.Groups.Add(customerSyncGroup);
							}
						}

						CustomerService.Save(customerOb);
					}
				}
				catch (SqlException exc)
				{
					if (exc.Number == 1205)
					{
						// The transaction was selected as a deadlock victim error. Rollback the transaction and resubmit the call.
						try
						{
                            string errorText = String.Format("A SQL deadlock error occurred synchronizing an LDAP customer. The transaction will be rerun.{0}If the rerun fails, the original error will be logged.", Environment.NewLine);
                            LogEntryLevel level = LogEntryLevel.Warning;
							int procId = (int)LogProcessId.CustomerSyncLDAP;
							LoggingManager.Publish(errorText, level, procId);
							das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMER");
							das.GetParameterValue("@customerID", out customerID);

							// Update the customer custom fields
							if (sourceType == CustomerDataSource.LDAP && customerID > 0 && DataAccessHelper.DataSetContainsRows(objCustomer.CustomFields))
							{
								using (CustomFieldProxyService cfService = new CustomFieldProxyService())
								{
									cfService.UpdateCustomFieldValues(customerID.ToString(), CustomCollectionType.CUSTOMERS, objCustomer.CustomFields);
								}
							}

							if (customerID > 0 && !string.IsNullOrEmpty(objCustomer.GroupName))
							{
								CustomerLoadSpan span = new CustomerLoadSpan(false);
								span.Groups.Load = true;
								span.Groups.Source.Load = true;
								GroupCollection customerSyncGroups = GroupCollectionService.AddCustomerGroups(objCustomer.GroupName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
								Customer customerOb = CustomerService.Get(customerID, span);
								// Grab the list of customer synchronized groups that are not in the sync response and delete them.
								List<Group> syncCustomerGroups = new List<Group>(customerOb.Groups);
								foreach (Group syncCustomerGroup in syncCustomerGroups)
								{
									if (syncCustomerGroup.Source == GroupSource.DirectoryIntegration)
									{
										customerOb.Groups.Remove(syncCustomerGroup);
									}
								}

								foreach (Group customerSyncGroup in customerSyncGroups)
								{
									if (!customerOb.Groups.Contains(customerSyncGroup))
									{
										customerOb.Groups.Add(customerSyncGroup);
									}
								}

								CustomerService.Save(customerOb);
							}
						}
						catch
						{
							deadlockError = true;
						}

						// its an error if we are here
                        string cachedErrorText = String.Format("A SQL deadlock error occurred synchronizing an LDAP customer.");
						FenvoliaException sqlException = new FenvoliaException(cachedErrorText, exc);

						sqlException.AdditionalInformation.Add("@firstName", objCustomer.FirstName);
						sqlException.AdditionalInformation.Add("@lastName", objCustomer.LastName);
						sqlException.AdditionalInformation.Add("@email", objCustomer.Email);
						sqlException.AdditionalInformation.Add("@login", objCustomer.Login);
						sqlException.AdditionalInformation.Add("@secondaryLogin", objCustomer.SecondaryLogin);
						sqlException.AdditionalInformation.Add("@source", ((int)sourceType).ToString());
						sqlException.AdditionalInformation.Add("@phone", objCustomer.Phone);
						sqlException.AdditionalInformation.Add("@fax", objCustomer.Fax);
						sqlException.AdditionalInformation.Add("@cellular", objCustomer.Cellular);
						sqlException.AdditionalInformation.Add("@location", objCustomer.Location);
						sqlException.AdditionalInformation.Add("@dept", objCustomer.Department);
						sqlException.AdditionalInformation.Add("@address1", objCustomer.Address1);
						sqlException.AdditionalInformation.Add("@address2", objCustomer.Address2);
						sqlException.AdditionalInformation.Add("@address3", objCustomer.Address3);
						sqlException.AdditionalInformation.Add("@city", objCustomer.City);
						sqlException.AdditionalInformation.Add("@state", objCustomer.State);
						sqlException.AdditionalInformation.Add("@zip", objCustomer.ZIP);
						sqlException.AdditionalInformation.Add("@country", objCustomer.Country);
						sqlException.AdditionalInformation.Add("@title", objCustomer.Title);
						sqlException.AdditionalInformation.Add("@manager", objCustomer.Manager);
						sqlException.AdditionalInformation.Add("@company", objCustomer.CompanyName);
						sqlException.AdditionalInformation.Add("@SyncTime", tempSyncTime.ToString());
						sqlException.AdditionalInformation.Add("@SyncKey", objCustomer.SyncKey);
                        sqlException.AdditionalInformation.Add("@adDefId", activeDirectoryDefinitionId.ToString());

						LoggingManager.Publish(ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Error, (int)LogProcessId.CustomerSyncLDAP);
					}
					else
					{
						throw;
					}
				}
			}
			finally
			{
				das.ClearParameters();
			}
			return deadlockError;
		}

        /// <summary>
        /// Remove any LDAP users of the given definition that have not been sync'd within the timeframe
        /// </summary>
        /// <param name="ldapDefinitionIdentifier">the identifier to the LDAP definition that we are using.</param>
        /// <param name="syncTime">The time we used to sync.</param>
        public void CleanupLDAPCustomers(int ldapDefinitionIdentifier, DateTime syncTime)
        {
            DataSet dsForeignCustomers = null;
            string strTableName = "ForeignCustomers";
            try
            {
                StringBuilder sbDrProc = new StringBuilder("SELECT ");
                sbDrProc.Append(CustomerDataDefinitions.FIELD_ID);
                sbDrProc.Append(" FROM ");
                sbDrProc.Append(CustomerDataDefinitions.TABLE);
                sbDrProc.Append(" WHERE ");
                sbDrProc.Append(CustomerDataDefinitions.FIELD_SOURCE);
                sbDrProc.Append(" = @source");
                sbDrProc.Append(" AND ");
                sbDrProc.Append(CustomerDataDefinitions.FIELD_LDAP_SYNC_ID);
                sbDrProc.Append(" = @sourceLdap");
                sbDrProc.Append(" AND (");
                sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
                sbDrProc.Append(" IS NULL OR ");
                sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
                sbDrProc.Append(" != @syncTime)");
                sbDrProc.Append(" AND ");
                sbDrProc.Append(CustomerDataDefinitions.FIELD_PENDING_DELETION);
                sbDrProc.Append(" != 1");
                das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)CustomerDataSource.LDAP);
                das.AddParameter("@syncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime.ToUniversalTime());
                das.AddParameter("@sourceLdap", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, ldapDefinitionIdentifier);
                das.Execute(CommandType.Text, sbDrProc.ToString(), strTableName, out dsForeignCustomers);
            }
            finally
            {
                if (das != null)
                {
                    das.ClearParameters();
                }
            }

            if (DataSetContainsRows(dsForeignCustomers))
            {
                foreach (DataRow drCustomer in dsForeignCustomers.Tables[strTableName].Rows)
                {
                    try
                    {
                        CustomerService.Delete(new Customer(Convert.ToInt32(drCustomer[CustomerDataDefinitions.FIELD_ID])));
                    }
                    catch
                    {
                        // Just disregard the exception and go on to the next one.
                        // This way partially concurrent transactions don't kill the entire process flow.
                    };
                }
            }
        }

		/// <summary>
		/// This method will take the collection of foreign customers retrieved from CRM, and sync them into the database.
		/// </summary>
		/// <param name="dscustomers">The customers to sync</param>
		public void SynchronizeCRMCustomers(DataSet dscustomers)
		{
			DateTime syncTime = DateTime.Now.ToUniversalTime();
			int i = 0;
			bool successfulLoop = true;
			// Iterate through the customers to be synchronized
			foreach (DataRow dr in dscustomers.Tables[TableNames.Customers].Rows)
			{
				try
				{
					i++;

					das.AddParameter("@firstName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["FNAME"].ToString());
					das.AddParameter("@lastName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["LNAME"].ToString());
					das.AddParameter("@email", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, dr["EMAIL"].ToString());
					das.AddParameter("@phone", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["PHONE"].ToString());
					das.AddParameter("@fax", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["FAX"].ToString());
					das.AddParameter("@cellular", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["CELLULAR"].ToString());
					das.AddParameter("@location", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["LOCATION"].ToString());
					das.AddParameter("@dept", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["DEPT"].ToString());
					das.AddParameter("@address1", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["ADDRESS1"].ToString());
					das.AddParameter("@address2", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["ADDRESS2"].ToString());
					das.AddParameter("@address3", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["ADDRESS3"].ToString());
					das.AddParameter("@city", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["CITY"].ToString());
					das.AddParameter("@state", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["STATE"].ToString());
					das.AddParameter("@zip", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["ZIP"].ToString());
					das.AddParameter("@country", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["COUNTRY"].ToString());
					das.AddParameter("@title", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["TITLE"].ToString());
					das.AddParameter("@manager", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, dr["MANAGER"].ToString());
					das.AddParameter("@company", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 200, dr["COMPANY"].ToString());
					das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)CustomerDataSource.CRM);
					das.AddParameter("@SyncKey", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 100, dr["SYNC_KEY"].ToString());
					das.AddParameter("@SyncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime);
					das.AddParameter("@adDefId", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, 0);
					das.AddParameter("@customerID", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);

					das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMER");
				}
				catch (SqlException exc)
				{
					if (exc.Number == 1205)
					{
						// The transaction was selected as a deadlock victim error. Rollback the transaction and resubmit the call.
						//Try Catch incase the same deadlock error occurs, we need to catch that. 
						try
						{
							string errorText = String.Format("A SQL deadlock error occurred synchronizing a Microsoft CRM customer. The transaction will be rerun.{0}If the rerun fails, the original error will be logged.", Environment.NewLine);
							LogEntryLevel level = LogEntryLevel.Warning;
							int procId = (int)LogProcessId.CustomerSyncCRM;
							LoggingManager.Publish(errorText, level, procId);
							das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMER");
							continue;
						}
						catch
						{
							successfulLoop = false;
						}

						// its an error if we are here
						string cachedErrorText = "A SQL deadlock error occurred synchronizing a Microsoft CRM customer.";
						FenvoliaException sqlException = new FenvoliaException(cachedErrorText, exc);
						sqlException.AdditionalInformation.Add("Current Count", i.ToString());
						sqlException.AdditionalInformation.Add("Total Count", dscustomers.Tables[TableNames.Customers].Rows.Count.ToString());
						sqlException.AdditionalInformation.Add("@firstName", dr["FNAME"].ToString());
						sqlException.AdditionalInformation.Add("@lastName", dr["LNAME"].ToString());
						sqlException.AdditionalInformation.Add("@email", dr["EMAIL"].ToString());
						sqlException.AdditionalInformation.Add("@phone", dr["PHONE"].ToString());
						sqlException.AdditionalInformation.Add("@fax", dr["FAX"].ToString());
						sqlException.AdditionalInformation.Add("@cellular", dr["CELLULAR"].ToString());
						sqlException.AdditionalInformation.Add("@location", dr["LOCATION"].ToString());
						sqlException.AdditionalInformation.Add("@dept", dr["DEPT"].ToString());
						sqlException.AdditionalInformation.Add("@address1", dr["ADDRESS1"].ToString());
						sqlException.AdditionalInformation.Add("@address2", dr["ADDRESS2"].ToString());
						sqlException.AdditionalInformation.Add("@address3", dr["ADDRESS3"].ToString());
						sqlException.AdditionalInformation.Add("@city", dr["CITY"].ToString());
						sqlException.AdditionalInformation.Add("@state", dr["STATE"].ToString());
						sqlException.AdditionalInformation.Add("@zip", dr["ZIP"].ToString());
						sqlException.AdditionalInformation.Add("@country", dr["COUNTRY"].ToString());
						sqlException.AdditionalInformation.Add("@title", dr["TITLE"].ToString());
						sqlException.AdditionalInformation.Add("@manager", dr["MANAGER"].ToString());
						sqlException.AdditionalInformation.Add("@company", dr["COMPANY"].ToString());
						sqlException.AdditionalInformation.Add("@source", ((int)CustomerDataSource.CRM).ToString());
						sqlException.AdditionalInformation.Add("@SyncKey", dr["SYNC_KEY"].ToString());
						sqlException.AdditionalInformation.Add("@SyncTime", syncTime.ToString());

						LoggingManager.Publish(ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Error, (int)LogProcessId.CustomerSyncCRM);
					}
					else
					{
						throw;
					}
				}
				finally
				{
					if (das != null)
					{
						das.ClearParameters();
					}
				}
			}
			if (successfulLoop)
			{
				// Remove any CRM users in this data source that have not been sync'd within the timeframe
				// provided above.
				DataSet dsForeignCustomers = null;
				string strTableName = "ForeignCustomers";
				try
				{
					StringBuilder sbDrProc = new StringBuilder("SELECT ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_ID);
					sbDrProc.Append(" FROM ");
					sbDrProc.Append(CustomerDataDefinitions.TABLE);
					sbDrProc.Append(" WHERE ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SOURCE);
					sbDrProc.Append(" = @source");
					sbDrProc.Append(" AND (");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
					sbDrProc.Append(" IS NULL OR ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
					sbDrProc.Append(" != @syncTime)");
					sbDrProc.Append(" AND ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_PENDING_DELETION);
					sbDrProc.Append(" != 1");

					das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)CustomerDataSource.CRM);
					das.AddParameter("@syncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime);
					das.Execute(CommandType.Text, sbDrProc.ToString(), strTableName, out dsForeignCustomers);
				}
				finally
				{
					if (das != null)
					{
						das.ClearParameters();
					}
				}

				if (DataSetContainsRows(dsForeignCustomers))
				{
					foreach (DataRow drCustomer in dsForeignCustomers.Tables[strTableName].Rows)
					{
						try
						{
							CustomerService.Delete(new Customer(Convert.ToInt32(drCustomer[CustomerDataDefinitions.FIELD_ID])));
						}
						catch
						{
							// Just disregard the exception and go on to the next one.
							// This way partially concurrent transactions don't kill the entire process flow.
						};
					}
				}
			}
		}

		/// <summary>
		/// This method will take search the CRM server and pull down the customers down and return
		/// them as a dataset.
		/// </summary>
		/// <param name="server">The crm server</param>
		/// <param name="database">The database name on the crm server</param>
		/// <param name="username">The database username.</param>
		/// <param name="password">The database password.</param>
		/// <returns>The list of customers.</returns>
		public DataSet GetCRMCustomers(string server, string database, string username, string password)
		{
			DataSet dsCustomers = null;
          
			StringBuilder strCon = new StringBuilder("server = ");
			strCon.Append(server);
			strCon.Append(";uid = ");
			strCon.Append(username);
			strCon.Append(";pwd = ");
			strCon.Append(password);
			strCon.Append(";database = ");
			strCon.Append(database);
			strCon.Append(";");

			DataProxyService proxyService = new DataProxyService(strCon.ToString());
            strCon.Length = 0;
            strCon.Append("SELECT" +
                "\tcontact.LastName AS LNAME," +
                "contact.FirstName AS FNAME," +
			    "contact.Telephone1 AS PHONE," +
			    "contact.Fax AS FAX," +
			    "contact.MobilePhone\tAS CELLULAR," +
			    "address.Name AS LOCATION," +
			    "contact.EmailAddress1 AS EMAIL,");
			strCon.Append("contact.Department AS DEPT," +
			    "address.Line1 AS ADDRESS1," +
			    "address.Line2 AS ADDRESS2," +
			    "address.Line3 AS ADDRESS3," +
			    "address.City AS CITY," +
			    "address.StateOrProvince AS STATE," +
			    "address.PostalCode AS ZIP," +
			    "address.Country AS COUNTRY,");
			strCon.Append("contact.JobTitle AS TITLE," +
			    "contact.ManagerName AS MANAGER," +
			    "(SELECT AccountBase.Name FROM ACCOUNTBASE WHERE AccountBase.AccountId = contact.AccountId) AS COMPANY, contact.ContactId AS SYNC_KEY ");
            strCon.Append("FROM ContactBase AS contact LEFT OUTER JOIN CustomerAddressBase AS address ON contact.ContactId = address.ParentId AND address.AddressNumber = 1");

			try
			{
				proxyService.das.Execute(CommandType.Text, strCon.ToString(), "CUSTOMERS", out dsCustomers);
			}
			finally
			{
				proxyService.Dispose();
			}

			return dsCustomers;
		}

        /// <summary>
        /// Get RDB customers based on sqlQuery passed in
        /// error handling in as follows
        /// 1)  If  there is a database related error - an exception is thrown by the proxyservice catch 
        /// block and then caught in this methodand then a RDBException will be thrown 
        /// with an appropriate message.  
        /// 
        /// 2) If there are db fetchong or missing columns - the EXCEPTION code that is thrown further will be
        /// handled in the calling custome collection service which catches a genral and rdb specific exception.
        /// </summary>
        /// <param name="connectionString">= connectionstring</param>
        /// <param name="sqlQuery">= sqlquery</param>
        /// <returns>The datasetobj from RDB</returns>
		public DataSet GetRdbColumns(string connectionString, string sqlQuery)
		{
			DataSet dsRdbTable = null;
			DataProxyService proxyService = new DataProxyService(connectionString);
            
			try
			{
			    proxyService.das.Execute(CommandType.Text, sqlQuery, TableNames.RdbTable, out dsRdbTable);
			} 
            catch (Exception excp)
            {
                throw new RdbException(DATA_RETREIVE_ERROR_MSG, excp);
            }
			finally
			{
				proxyService.Dispose();
			}

			return dsRdbTable;
		}

		/// <summary>
		/// This method will take the collection of foreign customers retrieved from RDB, and sync them into the database.
		/// </summary>
		/// <param name="dsRdbCustomers">The customers to sync</param>
        /// <param name="mappedColumns">The customersync Mapped columns</param>
        /// <param name="enableEudAccess">The customersync enable eud Access</param>
		public void SynchronizeRdbCustomers(DataSet dsRdbCustomers, RdbMappedColumns mappedColumns, bool enableEudAccess)
		{
			string strEmail = "";
			string strLName = "";
			string strFName = "";
			string strPhone = "";
            bool bIsPhoneMapped = false;
			string strFax = "";
			bool bIsFaxMapped = false;
			string strLocation = "";
			bool bIsLocationMapped = false;
			string strCellular = "";
			bool bIsCellularMapped = false;
			string strDept = "";
			bool bIsDeptMapped = false;
			string strAddress1 = "";
			bool bIsAddress1Mapped = false;
			string strAddress2 = "";
			bool bIsAddress2Mapped = false;
			string strAddress3 = "";
			bool bIsAddress3Mapped = false;
			string strCity = "";
			bool bIsCityMapped = false;
			string strState = "";
			bool bIsStateMapped = false;
			string strZip = "";
			bool bIsZipMapped = false;
			string strCountry = "";
			bool bIsCountryMapped = false;
			string strTitle = "";
			bool bIsTitleMapped = false;
			string strManager = "";
			bool bIsManagerMapped = false;
			string strCompany = "";
			bool bIsCompanyMapped = false;
			string strGroup = "";
			bool bIsGroupMapped = false;
			string strCustomerNumber = "";
            bool bIsCustomerNumberMapped = false;
			string strLogin = "";
            bool bIsLoginMapped = false;
			string strPassword = "";
            bool bIsPasswordMapped = false;
			string strSyncKey = null;
            DataSet dsMappedCustomFields = new DataSet();
            bool bIsMappedSyncValMapped = false;
            dsMappedCustomFields.Tables.Add(new DataTable());
            dsMappedCustomFields.Tables[0].Columns.Add("ID_FIELD");
            dsMappedCustomFields.Tables[0].Columns.Add("DATA");


			DateTime syncTime = DateTime.Now.ToUniversalTime();
			int intRowCount = 0;
			bool bSuccessfulLoop = true;
			// Iterate through the customers found at the other RDB


			foreach (DataRow drRdbCustomer in dsRdbCustomers.Tables["RDBTABLE"].Rows)
			{
				try
				{
				intRowCount = intRowCount + 1;
                bIsPhoneMapped = false;
                bIsFaxMapped = false;
				bIsLocationMapped = false;
				bIsCellularMapped = false;
				bIsDeptMapped = false;
				bIsAddress1Mapped = false;
				bIsAddress2Mapped = false;
				bIsAddress3Mapped = false;
				bIsCityMapped = false;
				bIsStateMapped = false;
				bIsZipMapped = false;
				bIsCountryMapped = false;
				bIsTitleMapped = false;
				bIsManagerMapped = false;
				bIsCompanyMapped = false;
				bIsGroupMapped = false;
                bIsCustomerNumberMapped = false;
                bIsLoginMapped = false;
                bIsPasswordMapped = false;
                bIsMappedSyncValMapped = false;
                dsMappedCustomFields.Tables[0].Rows.Clear();
			    
			    // Loop through mappedColumns & assign val to corresponding variables.
			    for (int i = 0;  i < mappedColumns.MappedCols.Count; i++)
			    {
			        //get the column from the mapped cols.
                    RdbMappedColumn destSrcPair = (RdbMappedColumn)mappedColumns.MappedCols[i];
			        switch (destSrcPair.DestinationColumn)
			        {
                        case "LNAME":
			                strLName = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "FNAME":
			                strFName = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "PHONE":
			                bIsPhoneMapped = true;
			                strPhone = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "FAX":
			                bIsFaxMapped = true;
			                strFax = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "CELLULAR":
			                bIsCellularMapped = true;
			                strCellular = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "LOCATION":
			                bIsLocationMapped = true;
			                strLocation = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "EMAIL":
			                strEmail = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "DEPT":
			                bIsDeptMapped = true;
			                strDept = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "ADDRESS1":
			                bIsAddress1Mapped = true;
			                strAddress1 = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "ADDRESS2":
			                bIsAddress2Mapped = true;
			                strAddress2 = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "ADDRESS3":
			                bIsAddress3Mapped = true;
			                strAddress3 = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "CITY":
			                bIsCityMapped = true;
			                strCity = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "STATE":
			                bIsStateMapped = true;
			                strState = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "ZIP":
			                bIsZipMapped = true;
			                strZip = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "COUNTRY":
			                bIsCountryMapped = true;
			                strCountry = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "TITLE":
			                bIsTitleMapped = true;
			                strTitle = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "MANAGER":
			                bIsManagerMapped = true;
			                strManager = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "COMPANY":
			                bIsCompanyMapped = true;
			                strCompany = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "GROUP":
			                bIsGroupMapped = true;
			                strGroup = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "CUSTOMER_NUMBER":
                            bIsCustomerNumberMapped = true;
                            strCustomerNumber = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "LOGIN":
                            bIsLoginMapped = true;
                            strLogin = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
                        case "PASSWORD":
                            bIsPasswordMapped = true;
                            strPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(drRdbCustomer[destSrcPair.SourceColumn].ToString(),"md5");
			                break;
                        case "SYNC_KEY":
                            bIsMappedSyncValMapped = true;
                            strSyncKey = drRdbCustomer[destSrcPair.SourceColumn].ToString();
			                break;
			            default:
			                try
			                {
                                int iMaybeCustField = 0;
			                    if (!string.IsNullOrEmpty(destSrcPair.DestinationColumn) 
                                    && int.TryParse(destSrcPair.DestinationColumn, out iMaybeCustField)
                                    && iMaybeCustField > 0)
			                    {
                                    // add custom field to the corresponding the dataset
                                    System.Data.DataRow dr = dsMappedCustomFields.Tables[0].NewRow();
                                    dr["ID_FIELD"] = destSrcPair.DestinationColumn;
                                    dr["DATA"] = drRdbCustomer[destSrcPair.SourceColumn].ToString();
                                    dsMappedCustomFields.Tables[0].Rows.Add(dr);
			                    }
			                } 
                            catch
                            {
                            }
			                break;
			        }
			    
			    }
				
				das.AddParameter("@EMail", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, strEmail);
				das.AddParameter("@LName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strLName);
				das.AddParameter("@FName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strFName);
				das.AddParameter("@Phone", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strPhone);
                das.AddParameter("@fPhone", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsPhoneMapped);
                das.AddParameter("@Fax", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strFax);
				das.AddParameter("@fFax", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsFaxMapped);
				das.AddParameter("@Cellular", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strCellular);
				das.AddParameter("@fCellular", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsCellularMapped);
				das.AddParameter("@Location", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strLocation);
				das.AddParameter("@fLocation", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsLocationMapped);
				das.AddParameter("@Dept", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strDept);
				das.AddParameter("@fDept", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsDeptMapped);
				das.AddParameter("@Address1", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strAddress1);
				das.AddParameter("@fAddress1", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsAddress1Mapped);
				das.AddParameter("@Address2", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strAddress2);
				das.AddParameter("@fAddress2", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsAddress2Mapped);
				das.AddParameter("@Address3", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strAddress3);
				das.AddParameter("@fAddress3", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsAddress3Mapped);
				das.AddParameter("@City", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strCity);
				das.AddParameter("@fCity", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsCityMapped);
				das.AddParameter("@State", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strState);
				das.AddParameter("@fState", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsStateMapped);
				das.AddParameter("@Zip", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strZip);
				das.AddParameter("@fZip", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsZipMapped);
				das.AddParameter("@Country", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strCountry);
				das.AddParameter("@fCountry", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsCountryMapped);
				das.AddParameter("@Title", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strTitle);
				das.AddParameter("@fTitle", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsTitleMapped);
				das.AddParameter("@Manager", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strManager);
				das.AddParameter("@fManager", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsManagerMapped);
				das.AddParameter("@Company", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 200, strCompany);
				das.AddParameter("@fCompany", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsCompanyMapped);
				das.AddParameter("@Group", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strGroup);
				das.AddParameter("@fGroup", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsGroupMapped);
                das.AddParameter("@CustomerNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strCustomerNumber);
                das.AddParameter("@fCustomerNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsCustomerNumberMapped);
                das.AddParameter("@Login", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 125, strLogin);
                das.AddParameter("@fLogin", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsLoginMapped);
				das.AddParameter("@Password", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 50, strPassword);
				das.AddParameter("@fPassword", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, bIsPasswordMapped);

				if (bIsMappedSyncValMapped) // only add available parameters
				{
					das.AddParameter("@syncKey", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 100, strSyncKey);
				}
				das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)(CustomerDataSource.RDB));
				das.AddParameter("@SyncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime);
				das.AddParameter("@enableEudAccess", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Boolean, 50, enableEudAccess);
				das.AddParameter("@customerID", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);

				das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMERS_FROM_RDB");
				int iCustomerId;
				try
				{
					das.GetParameterValue("@customerID", out iCustomerId);
				}
				catch
				{
					iCustomerId = 0;
				}

                if (iCustomerId > 0 && DataAccessHelper.DataSetContainsRows(dsMappedCustomFields))
                {    
                    //update the custom field values
                    using (CustomFieldProxyService cfService = new CustomFieldProxyService())
                    {
                        cfService.UpdateCustomFieldValues(iCustomerId.ToString(), 
                            CustomCollectionType.CUSTOMERS, dsMappedCustomFields);
                    } 
                }
				}
				catch (SqlException exc)
				{
					
					if (exc.Number == 1205) 
					{
						// The transaction was selected as a deadlock victim error. Rollback the transaction and resubmit the call.
						try
						{
							string errorText = String.Format("A SQL deadlock error occurred synchronizing a Remote Database customer. The transaction will be rerun.{0}If the rerun fails, the original error will be logged.", Environment.NewLine);
							LogEntryLevel level = LogEntryLevel.Warning;
							int procId = (int)LogProcessId.CustomerSyncRdb;
							LoggingManager.Publish(errorText, level, procId);
							das.Execute(CommandType.StoredProcedure, "SYNCHRONIZE_CUSTOMERS_FROM_RDB");
							continue;
						}
						catch
						{
							bSuccessfulLoop = false;
						}

						// its an error if we are here
						string cachedErrorText = "A SQL deadlock error occurred synchronizing a Remote Database customer.";
						FenvoliaException sqlException = new FenvoliaException(cachedErrorText, exc);

						sqlException.AdditionalInformation.Add("Current Count", intRowCount.ToString());
						sqlException.AdditionalInformation.Add("Total Count", dsRdbCustomers.Tables["RDBTABLE"].Rows.Count.ToString());
						sqlException.AdditionalInformation.Add("@firstName", strFName);
						sqlException.AdditionalInformation.Add("@lastName", strLName);
						sqlException.AdditionalInformation.Add("@email", strEmail);
						if (bIsPhoneMapped)
						{
							sqlException.AdditionalInformation.Add("@phone", strPhone);
						}
						if (bIsFaxMapped)
						{
							sqlException.AdditionalInformation.Add("@fax", strFax);
						}
						if (bIsCellularMapped)
						{
							sqlException.AdditionalInformation.Add("@cellular", strCellular);
						}
						if (bIsLocationMapped)
						{
							sqlException.AdditionalInformation.Add("@location", strLocation);
						}
						if (bIsDeptMapped)
						{
							sqlException.AdditionalInformation.Add("@dept", strDept);
						}
						if (bIsAddress1Mapped)
						{
							sqlException.AdditionalInformation.Add("@address1", strAddress1);
						}
						if (bIsAddress2Mapped)
						{
							sqlException.AdditionalInformation.Add("@address2", strAddress2);
						}
						if (bIsAddress3Mapped)
						{
							sqlException.AdditionalInformation.Add("@address3", strAddress3);
						}
						if (bIsCityMapped)
						{
							sqlException.AdditionalInformation.Add("@city", strCity);
						}
						if (bIsStateMapped)
						{
							sqlException.AdditionalInformation.Add("@state", strState);
						}
						if (bIsZipMapped)
						{
							sqlException.AdditionalInformation.Add("@zip", strZip);
						}
						if (bIsCountryMapped)
						{
							sqlException.AdditionalInformation.Add("@country", strCountry);
						}
						if (bIsTitleMapped)
						{
							sqlException.AdditionalInformation.Add("@title", strTitle);
						}
						if (bIsManagerMapped)
						{
							sqlException.AdditionalInformation.Add("@manager", strManager);
						}
						if (bIsCompanyMapped)
						{
							sqlException.AdditionalInformation.Add("@company", strCompany);
						}
						if (bIsGroupMapped)
						{
							sqlException.AdditionalInformation.Add("@group", strGroup);
						}
						if (bIsCustomerNumberMapped)
						{
							sqlException.AdditionalInformation.Add("@CustomerNumber", strCustomerNumber);
						}
						if (bIsLoginMapped)
						{
							sqlException.AdditionalInformation.Add("@login", strLogin);
						}
						if (bIsPasswordMapped)
						{
							sqlException.AdditionalInformation.Add("@password", "********");
						}
						if (bIsMappedSyncValMapped)
						{
							sqlException.AdditionalInformation.Add("@SyncKey", strSyncKey);
						}

						sqlException.AdditionalInformation.Add("@source", ((int)(CustomerDataSource.RDB)).ToString());
						sqlException.AdditionalInformation.Add("@SyncTime", syncTime.ToString());

						LoggingManager.Publish(ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Error, (int)LogProcessId.CustomerSyncRdb);
					}
					else
					{
						throw;
					}
				}
				finally
				{
					if (das != null)
					{
						das.ClearParameters();
					}
				}
			}
			if (bSuccessfulLoop)
			{
				string strTableName = "ForeignCustomers";
				// Remove any RDB users in this data source that have not been sync'd within the timeframe
				// provided above.
				DataSet dsForeignCustomers = null;
				try
				{
					StringBuilder sbDrProc = new StringBuilder("SELECT ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_ID);
					sbDrProc.Append(" FROM ");
					sbDrProc.Append(CustomerDataDefinitions.TABLE);
					sbDrProc.Append(" WHERE ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SOURCE);
					sbDrProc.Append(" = @source");
					sbDrProc.Append(" AND (");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
					sbDrProc.Append(" IS NULL OR ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_SYNC_TIME);
					sbDrProc.Append(" != @syncTime)");
					sbDrProc.Append(" AND ");
					sbDrProc.Append(CustomerDataDefinitions.FIELD_PENDING_DELETION);
					sbDrProc.Append(" != 1");

					das.AddParameter("@source", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, (int)(CustomerDataSource.RDB));
					das.AddParameter("@syncTime", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, syncTime);
					das.Execute(CommandType.Text, sbDrProc.ToString(), strTableName, out dsForeignCustomers);
				}
				finally
				{
					if (das != null)
					{
						das.ClearParameters();
					}
				}

				if (DataSetContainsRows(dsForeignCustomers))
				{
					foreach (DataRow drCustomer in dsForeignCustomers.Tables[strTableName].Rows)
					{
						try
						{
							CustomerService.Delete(new Customer(Convert.ToInt32(drCustomer[CustomerDataDefinitions.FIELD_ID])));
						}
						catch
						{
							// Just disregard the exception and go on to the next one.
							// This way partially concurrent transactions don't kill the entire process flow.
						};
					}
				}
			}
		}

        /// <summary>
        /// create the custom field dataset with value for each custom field mapped to a customer for a given customer.
        /// </summary>
        /// <param name="customerID">the customer identifier.</param>
        /// <returns>returns the dataset that has field names and their values mapped to specified customer.</returns>
        public DataSet GetCustomFieldsForCustomer(int customerID)
        {
            // When called with customerID = 0 nothing will be returned.
            if (customerID == 0)
                return null;

            das.AddParameter("@customerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, customerID);
            
            DataSet dsCustomers;

            das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_CUSTOM_FIELDS", "CUSTOMER_CUSTOM_FIELDS", out dsCustomers);
            das.ClearParameters();

            return dsCustomers;
        }

        /// <summary>
		/// Get the list of attachments for the specified customer.
		/// </summary>
		/// <param name="customerGUID">The customer identifier, we are trying to find attachments for.</param>
		/// <returns>The list of attachments for the customer.</returns>
		public DataSet GetAttachmentsForCustomer(Guid customerGUID)
		{
			das.AddParameter("@customerGUID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Guid, 16, customerGUID);
			DataSet dsCustomers;

			das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_ATTACHMENT_DETAILS", "CUSTOMER_ATTACHMENTS", out dsCustomers);
			das.ClearParameters();

			return dsCustomers;
		}

		/// <summary>
		/// Get the file data for the specified attachment to customer.
		/// </summary>
		/// <param name="attachmentID">The customer attachment to retrieve data for.</param>
		/// <returns>The file data correpsonding to the specified attachment.</returns>
		public DataSet GetAttachmentFromCustomerForDownload(int attachmentID)
		{
			das.AddParameter("@attachmentID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, attachmentID);
			DataSet dsTemp;
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOMER_ATTACHMENT_FOR_DOWNLOAD", "CUSTOMER_ATTACHMENTS", out dsTemp);
			das.ClearParameters();

			return(dsTemp);
		}

		/// <summary>
		/// An attachment manually transfered from email to customer and saved.
		/// </summary>
		/// <param name="customerGUID">The customer identifier where the attachment will be attached.</param>
		/// <param name="attachment">The attachment with its file data, name, size and type.</param>
		/// <returns>The attachment identifier.</returns>
		public int SaveAttachmentForCustomer(Guid customerGUID, CustomerAttachmentData attachment)
		{ 
			das.AddParameter("@customerGUID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Guid, 16, customerGUID);
			das.AddParameter("@fileData", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Image, int.MaxValue, attachment.FileData);
			das.AddParameter("@fileName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 255, attachment.FileName);
			das.AddParameter("@fileSize", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, attachment.FileSize);
			das.AddParameter("@fileType", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.String, 255, attachment.FileType);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "SAVE_CUSTOMER_ATTACHMENT");
			int returnValue;
			das.GetParameterValue("@return", out returnValue);
			das.ClearParameters();

			return returnValue;
		}

		/// <summary>
		/// An attachment delete from the customer .
		/// </summary>
		/// <param name="intID">Identifier of the attachment.</param>
		/// <returns>Returns the value from the stored procedure.</returns>
		public int DeleteAttachmentFromCustomer(int intID)
		{
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, intID);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "DELETE_CUSTOMER_ATTACHMENT");
			int returnValue;
			das.GetParameterValue("@return", out returnValue);
			das.ClearParameters();
			
			return returnValue;
		}

        /// <summary>
        /// Convert data row to customer.
        /// </summary>
        /// <param name="customerRow">The DataRow containing customer data.</param>
        /// <returns>CustomerData object.</returns>
        public static CustomerData ConvertDataRowToCustomer(DataRow customerRow)
        {
            CustomerData customerData = new CustomerData();
            customerData.ID = (int)customerRow[CustomerDataDefinitions.FIELD_ID];
            customerData.FirstName = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_FIRST_NAME, "");
            customerData.LastName = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_LAST_NAME, "");
            customerData.Cellular = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CELLULAR, "");
            customerData.Address1 = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_ADDRESS1, "");
            customerData.Address2 = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_ADDRESS2, "");
            customerData.Address3 = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_ADDRESS3, "");
            customerData.City = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CITY, "");
            customerData.State = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_STATE, "");
            customerData.ZIP = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_ZIP, "");
            customerData.CompanyIdentifier = (int)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_ID_COMPANY, 0);
            customerData.Country = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_COUNTRY, "");
            customerData.CustomerNumber = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CUSTOMER_NUMBER, "");
            customerData.Department = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_DEPT, "");
            customerData.Email = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_EMAIL, "");
            customerData.Fax = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_FAX, "");
            customerData.GUID = (Guid)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_GUID, Guid.Empty);
            customerData.IsApproved = (bool)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_IS_APPROVED, false);
            customerData.Location = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_LOCATION, "");
            customerData.Login = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_LOGIN, "");
            customerData.Manager = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_MANAGER, "");
            customerData.Password = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_PASSWORD, "");
            customerData.Phone = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_PHONE, "");
            customerData.SecondaryLogin = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_SECONDARY_LOGIN, "");
            customerData.SLAID = (int)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_ID_SLA, 0);
            customerData.Source = (int)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_SOURCE, 0);
            customerData.Title = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_TITLE, "");
            customerData.Comments = (string)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_COMMENTS, "");
            customerData.CanViewCompanyIncidents = (bool)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CAN_VIEW_COMPANY_INCIDENTS, false);
            customerData.CanViewDeptIncidents = (bool)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CAN_VIEW_DEPT_INCIDENTS, false);
            customerData.CanViewLocIncidents = (bool)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CAN_VIEW_LOC_INCIDENTS, false);
            customerData.CanViewGroupIncidents = (bool)DataAccessHelper.GetValueFromDataRow(customerRow, CustomerDataDefinitions.FIELD_CAN_VIEW_GROUP_INCIDENTS, false);
            return customerData;
        }

        /// <summary>
        /// This method remaps a Customer from one company to other company
        /// </summary>
        /// <param name="customerIdentifier">The customer identifier</param>
        /// <param name="companyIdentifier">The new company the customer should be under</param>
        public void SetCompanyForCustomer(int customerIdentifier, int companyIdentifier)
        {
            das.AddParameter("@customerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, customerIdentifier);
            das.AddParameter("@companyID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int32, 4, companyIdentifier);
            try
            {
                das.Execute(CommandType.Text, "UPDATE CUSTOMERS SET ID_COMPANY = @companyID WHERE ID = @customerID");
            }
            finally
            {
                das.ClearParameters();
            }
        }
	}
}
