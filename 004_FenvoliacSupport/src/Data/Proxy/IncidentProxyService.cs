using System;
using System.Text;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Data access for incidents.
	/// </summary>
	public class IncidentProxyService : DataProxyService
	{
        #region public methods

		/// <summary>
		/// Gets all the incidents
		/// </summary>
		/// <returns></returns>
		public DataSet GetAllIncidents()
		{
			DataSet ds;

			das.Execute(CommandType.Text, "SELECT * FROM INCIDENTS", "INCIDENTS", out ds);

			return ds;
		}

		/// <summary>
		/// Gets all the incidents for a selected incident for a correspondence template.
		/// </summary>
		/// <returns>A dataset containing all INCIDENTS</returns>
		public DataSet GetAllIncidentsForCorrespondenceTemplatePreview()
		{
			DataSet ds;

			das.Execute(CommandType.StoredProcedure, "GET_INCIDENTS_FOR_CORRESPONDENCE_TEMPLATE_PREVIEW",
				"INCIDENTS", out ds);

			das.ClearParameters();
			return ds;
		}

		/// <summary>
		/// Gets all open incidents
		/// </summary>
		/// <returns></returns>
		public DataSet GetOpenIncidents()
		{
			DataSet ds;

			// The status type is an enum cast to int, so only a number is placed in the query
			// text.
			das.Execute(CommandType.Text, "SELECT * FROM INCIDENTS WHERE ID_STATUS IN " +
				"(SELECT ID FROM INCIDENT_STATUSES WHERE TYPE = " +
				cSupport.Entities.IncidentStatusTypes.Open + ")", "INCIDENTS", out ds);

			return ds;
		}

		/// <summary>
		/// Gets an incident by their incident id
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		public DataSet GetIncidentByID(string identifier)
		{
			// An empty identifier throws. A null identifier throws NullReferenceException from the
			// Equals call.
			if (identifier.Equals(string.Empty))
			{
				throw new ArgumentException("Identifier may not be blank", "identifier" );
			}

			int id = 0;

			try
			{
				// A non-numeric identifier leaves id at 0 and is still looked up.
				id = int.Parse(identifier);
			}
			catch{}

			return GetIncidentByID(id);

		}

		/// <summary>
		/// Gets an incident by their incident id
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		public DataSet GetIncidentByID(int identifier)
		{
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, identifier);

			DataSet ds;

			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_BY_ID", "INCIDENTS", out ds);
			das.ClearParameters();
			return ds;
		}

		/// <summary>
		/// Gets an incident by their incident number
		/// </summary>
		/// <param name="strINo"></param>
		/// <returns></returns>
		public DataSet GetIncidentByNumber(string strINo)
		{
			// An empty number throws, while null fails on the Equals call itself.
			if(strINo.Equals(""))
			{
				throw new ArgumentException("Incident Number may not be blank", "strINo" );
			}

			//Build sql string
			string strSQLStatement	= "SELECT * FROM INCIDENTS WHERE NUMBER = @number";

			DataSet ds;

			das.AddParameter("@number", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 50, strINo);

			//Execute the query
			das.Execute(CommandType.Text, strSQLStatement,"INCIDENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Gets an incident id by their incident number
		/// </summary>
		/// <param name="ticketNumber"></param>
		/// <returns></returns>
		public int GetIncidentIdForNumber(string ticketNumber)
		{
			// An empty ticket number throws. The number is sent as up to 10 characters.
			if(ticketNumber.Equals(string.Empty))
			{
				throw new ArgumentException("Ticket Number may not be blank", "ticketNumber");
			}

			das.AddParameter("@ticketNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar,
				10, ticketNumber);
			das.AddParameter("@returnID", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int);

			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_ID_FOR_TICKET_NUMBER");

			int id;
			// The ID comes from the procedure's RETURN value, not from a result set.
			das.GetParameterValue("@returnID", out id);
			das.ClearParameters();

			return id;
		}

		/// <summary>
		/// Gets an incidents number and customer (for asset history)
		/// </summary>
		/// <param name="identifier">Incident ID</param>
		public DataSet GetIncidentNumberAndCustomerID(int identifier)
		{
			DataSet ds;

			string query = "Select NUMBER, ID_CUSTOMER From INCIDENTS Where ID = @identifier";

			das.AddParameter("@identifier", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, identifier);
			das.Execute(CommandType.Text, query, "INCIDENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Goes to the DB and checks to see if this customer has
		/// open incidents.
		/// </summary>
		/// <param name="intCustomerID"></param>
		/// <returns></returns>
		public bool DoOpenIncidentsExistForCustomer(int intCustomerID)
		{
			// Customer ID 0 answers false without querying.
			if (intCustomerID==0) {
				return false;
			}

			das.AddParameter("@intCustomerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int,
				4, intCustomerID);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int);

			das.Execute(CommandType.StoredProcedure, "GET_DO_OPEN_INCIDENTS_EXIST_FOR_CUSTOMER");

			int value;
			das.GetParameterValue("@return", out value);
			das.ClearParameters();

			// Only a return value of exactly 1 means open incidents exist.
			if (value == 1)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Determines if there are open incidents for the specified asset
		/// </summary>
		/// <param name="intAssetID"></param>
		/// <returns></returns>
		public bool DoOpenIncidentsExistForAsset(int intAssetID)
		{
			// Asset ID 0 answers false without querying.
			if (intAssetID==0) {
				return false;
			}

			das.AddParameter("@intAssetID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int,
				4, intAssetID);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int);

			das.Execute(CommandType.StoredProcedure, "GET_DO_OPEN_INCIDENTS_EXIST_FOR_ASSET");

			int value;
			das.GetParameterValue("@return", out value);
			das.ClearParameters();

			// Only a return value of exactly 1 means open incidents exist.
			if (value == 1)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns the number of additional customers on this incident
		/// </summary>
		/// <param name="incidentNumber"></param>
		/// <returns></returns>
		public int GetAdditionalCustomerCount(string incidentNumber)
		{
			// An empty incident number returns a count of 0 without querying.
			if (incidentNumber == "")
			{
				return 0;
			}

			das.AddParameter("@incidentNumber", ParameterDirection.Input,
				   Fenvolia.Data.Access.ParameterType.Char, 10, incidentNumber);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int);

			das.Execute(CommandType.StoredProcedure, "GET_ADDITIONAL_INC_CUST_COUNT");
			int value;
			das.GetParameterValue("@return", out value);
			das.ClearParameters();

			// A negative return value is reported as 0, so callers always get a non-negative
			// count.
			if (value>0)
			{
				return value;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns a DataSet of open incidents for the specified customer,
		/// including open incidents of that customers department/company/location
		/// </summary>
		/// <param name="intCustomerID"></param>
		/// <returns></returns>
		public DataSet GetOpenIncidentsForCustomer(int intCustomerID)
		{
			// By default, reopened and suspended incidents are included.
			return GetOpenIncidentsForCustomer(intCustomerID, true);
		}

		/// <summary>
		/// Returns a DataSet of open incidents for the specified customer,
		/// including open incidents of that customers department/company/location
		/// </summary>
		/// <param name="intCustomerID"></param>
		/// <returns>Data set of incidents.</returns>
		public DataSet GetOpenIncidentsForCustomer(int intCustomerID, bool includeReopenedAndSuspend)
		{
			// Customer ID 0 returns null rather than an empty DataSet, so callers must check for
			// null.
			if (intCustomerID == 0)
			{
				return null;
			}

			das.AddParameter("@intCustomerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, intCustomerID);
			das.AddParameter("@includeReopenedAndSuspend", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Bit, 1, includeReopenedAndSuspend);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_OPEN_INCIDENTS_FOR_CUSTOMER",
				"INCIDENTS", out ds);
			das.ClearParameters();
			return ds;
		}


		/// <summary>
		/// Overloaded method that gets incidents for a given customer based on the status of the incident.
		/// </summary>
		/// <param name="lookupKey">CustomerLookupKey. Determines if lookup is via customer id or customer number.</param>
		/// <param name="keyValue">Value of the lookup key.</param>
		/// <param name="statusType">Incident Status ID that determines what type of incident to return</param>
		/// <returns></returns>
		public DataSet GetIncidentsForCustomer(CustomerLookupKey lookupKey, object keyValue, IncidentStatusTypes statusType)
		{
			// This parameter must be added before delegating. The called overload adds its own
			// parameters, executes and then clears everything, so anything added afterwards would
			// never reach the procedure.
			das.AddParameter("@statusType", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, (int)statusType);

			return GetIncidentsForCustomer(lookupKey, keyValue);
		}

		/// <summary>
		/// Gets all incidents for a specified customer key (customerID or cNumber).
		/// Customer key and value required.
		/// </summary>
		/// <param name="lookupKey"></param>
		/// <param name="keyValue"></param>
		public DataSet GetIncidentsForCustomer(CustomerLookupKey lookupKey, object keyValue)
		{
			das.AddParameter("@lookupKey", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, (int)lookupKey);

			// Determine key name based on lookup value
			if (lookupKey == CustomerLookupKey.BY_CUSTOMER)
			{
				// For a customer ID lookup, keyValue must be a boxed int. Any other boxed type
				// fails the unboxing cast here.
				das.AddParameter("@customerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, (int)keyValue);
			}
			else
			{
				// Every other lookup key is sent as its string form, up to 50 characters.
				das.AddParameter("@keyValue", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 50, keyValue.ToString());
			}


			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENTS_FOR_CUST_BY_KEY", "INCIDENTS", out ds);
			das.ClearParameters();
			return ds;
		}

		/// <summary>
		/// Generic method to query for all customer linked to any ITWorkItem.
		/// </summary>
		/// <param name="customerIdentifier">ID of the customer used as the base record when querying for linked customer.</param>
		/// <param name="includeCompany">Determines if the customers company is included.</param>
		/// <param name="includeDepartment">Determines if the customers department is included.</param>
		/// <param name="includeLocation">Determines if the customers location is included.</param>
		/// <param name="includeGroups">Determines if any customer that belongs to the same groups is included.</param>
		/// <param name="workItem">WorkItem to limit the results by.</param>
		public DataSet GetCustomersWithWorkItemsViewableByCustomer(int customerIdentifier, bool includeCompany, bool includeDepartment, bool includeLocation, bool includeGroups, EntityBase workItem)
		{
			DataSet customerList = null;

			// Validate Customer identifier
			if (customerIdentifier <= 0)
			{
				return null;
			}

			StringBuilder queryStr = new StringBuilder();

			string tableName = string.Empty;
			string customerForeignKey = string.Empty;
			string tableAlias = string.Empty;
			string statusFilter = "{0}.{1} IN (SELECT {2} FROM {3})";

			// Setup Service Request Status Type
			if (workItem is Incident)
			{
				tableName = "INCIDENTS";
				customerForeignKey = "ID_CUSTOMER";
				tableAlias = "inc";
				// For an incident this becomes "inc.ID_STATUS IN (SELECT ID_STATUS FROM
				// EUD_INCIDENT_STATUSES_TO_DISPLAY)". Changes and purchases follow the same
				// pattern with their own alias and status table.
				statusFilter = string.Format(statusFilter, tableAlias, "ID_STATUS", "ID_STATUS", "EUD_INCIDENT_STATUSES_TO_DISPLAY");
			}
			else if (workItem is Change)
			{
				tableName = "CHANGES";
				customerForeignKey = "ID_CUSTOMER";
				tableAlias = "chg";
				statusFilter = string.Format(statusFilter, tableAlias, "ID_STATUS", "ID_STATUS", "EUD_CHANGE_STATUSES_TO_DISPLAY");
			}
			else if (workItem is Purchase)
			{
				tableName = "PURCHASES";
				customerForeignKey = "ID_CUSTOMER_RECIPIENT";
				tableAlias = "purchase";
				statusFilter = string.Format(statusFilter, tableAlias, "ID_STATUS", "ID_STATUS", "EUD_PURCHASE_STATUSES_TO_DISPLAY");
			}

			/**** BEGIN QUERY CRITERIA *****/
			queryStr.Append("	SELECT	DISTINCT cust.").Append("ID").Append(",");
			queryStr.Append("								LTRIM(RTRIM(FNAME + ' ' + LNAME)) AS 'CUSTOMER_NAME',");
			// Each flag column holds 'true' when the option is on and the row matches the base
			// customer's company. It holds NULL when the option is on but the row does not match,
			// and the literal 'false' when the option is off. Callers must treat NULL as not
			// matched.
			queryStr.Append("                               " + (includeCompany ? "(SELECT TOP(1)'true' FROM CUSTOMERS AS cust1 WHERE cust.ID = cust1.ID AND cust.ID_COMPANY IN (SELECT ID_COMPANY FROM CUSTOMERS WHERE ID=@customerIdentifier))" : "'false'") + " AS 'IN_COMPANY',");
			queryStr.Append("                               " + (includeDepartment ? "(SELECT TOP(1)'true' FROM CUSTOMERS AS cust1 WHERE cust.ID = cust1.ID AND cust.DEPT IN (SELECT DEPT FROM CUSTOMERS WHERE ID=@customerIdentifier))" : "'false'") + " AS 'IN_DEPARTMENT',");
			queryStr.Append("                               " + (includeLocation ? "(SELECT TOP(1)'true' FROM CUSTOMERS AS cust1 WHERE cust.ID = cust1.ID AND cust.LOCATION IN (SELECT LOCATION FROM CUSTOMERS WHERE ID=@customerIdentifier))" : "'false'") + " AS 'IN_LOCATION',");
			// Group membership is matched in two steps. First the groups the base customer belongs
			// to are found, then every member of those groups.
			queryStr.Append("                               " + (includeGroups ? "(SELECT TOP(1)'true' FROM CUSTOMERS AS cust1 WHERE cust.ID = cust1.ID AND cust.ID IN (SELECT ID_MEMBER FROM CUSTOMER_GROUPS WHERE ID_GROUP IN (SELECT ID_GROUP FROM CUSTOMER_GROUPS WHERE ID_MEMBER=@customerIdentifier)))" : "'false'") + " AS 'IN_GROUP'");
			queryStr.Append("							FROM CUSTOMERS AS cust");
			queryStr.Append("							INNER JOIN " + tableName + " AS " + tableAlias);
			queryStr.Append("							ON " + tableAlias + ".").Append(customerForeignKey).Append(" = cust.ID");
			queryStr.Append("							WHERE (cust.ID = @customerIdentifier");

			if (includeCompany || includeDepartment || includeLocation || includeGroups)
			{
				if (includeCompany)
				{
					queryStr.Append(" OR cust.ID_COMPANY IN (SELECT ID_COMPANY FROM CUSTOMERS WHERE ID=@customerIdentifier)");
				}
				if (includeDepartment)
				{
					queryStr.Append(" OR cust.DEPT IN (SELECT DEPT FROM CUSTOMERS WHERE ID=@customerIdentifier)");
				}
				if (includeLocation)
				{
					queryStr.Append(" OR cust.LOCATION IN (SELECT LOCATION FROM CUSTOMERS WHERE ID=@customerIdentifier)");
				}
				if (includeGroups)
				{
					queryStr.Append(" OR cust.ID IN");
					queryStr.Append(" (SELECT ID_MEMBER FROM CUSTOMER_GROUPS WHERE ID_GROUP IN");
					queryStr.Append(" (SELECT ID_GROUP FROM CUSTOMER_GROUPS WHERE ID_MEMBER=@customerIdentifier))");
				}
			}

			// The closing parenthesis ends the OR group opened with the base customer, so the
			// status filter below applies to every branch. With all four options on, the clause
			// reads "(cust.ID = @customerIdentifier OR company OR department OR location OR group)
			// AND status filter". With all options off, only the customer's own ID is matched.
			queryStr.Append(") AND ").Append(statusFilter).Append(" ORDER BY CUSTOMER_NAME ASC ");
			/**** END QUERY CRITERIA *****/

			das.AddParameter("@customerIdentifier", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, (object)customerIdentifier);
			das.Execute(CommandType.Text, queryStr.ToString(), "CUSTOMERS", out customerList);
			das.ClearParameters();

			return customerList;
		}

		/// <summary>
		/// This method returns the incidents of the specified customers that are shown on the end user desktop
		/// </summary>
		/// <param name="id">Customer identifiers</param>
		/// <param name="endUserDesktop">End user desktop configuration</param>
		/// <returns></returns>
		public DataSet GetIncidentsForCustomerForEUD(int[] id, cSupport.DomainObjects.EndUserDesktop endUserDesktop)
		{
			// Only the first identifier is checked for being positive. An empty array returns null
			// before anything is read.
			if(id.Length == 0 || id[0] <= 0)
			{
				return null;
			}

			// A missing desktop configuration also returns null, since its identifier and status
			// options are needed to build the query.
			if(endUserDesktop == null)
			{
				return null;
			}

			StringBuilder sb = new StringBuilder();
			DataSet ds = null;

			sb.Append("SELECT INCIDENTS.ID, DT_CREATED, PROBLEM, NUMBER");
			sb.AppendFormat(", LTRIM(RTRIM(cust.{0} + ' ' + cust.{1})) AS 'CUSTOMER_NAME'", "FNAME", "LNAME");
			if (endUserDesktop.Incident.DisplayStatus)
			{
				// An empty LABEL_ON_EUD falls back to the status's normal LABEL.
				sb.Append(", (SELECT CASE WHEN LABEL_ON_EUD = '' THEN LABEL ELSE LABEL_ON_EUD END AS 'STATUS' FROM INCIDENT_STATUSES WHERE INCIDENT_STATUSES.ID = INCIDENTS.ID_STATUS) AS STATUS_TEXT");
			}

			StringBuilder idList = new StringBuilder();
			foreach (int i in id)
			{
				// The identifiers are ints, so the list text holds only digits and commas. For
				// example, {3, 7} becomes "3,7," here and "3,7" after the trailing comma is
				// trimmed.
				idList.AppendFormat("{0},",i);
			}

			// Only incidents with DT_GENERATED set, and whose status is listed for this desktop
			// configuration, are returned, oldest first.
			sb.Append(" FROM INCIDENTS INNER JOIN CUSTOMERS AS cust ON cust.ID = INCIDENTS.ID_CUSTOMER WHERE ID_CUSTOMER IN (" + idList.ToString().TrimEnd(new char[] { ',' }) + ") " +
				"AND DT_GENERATED IS NOT NULL " +
				"AND ID_STATUS IN (SELECT ID_STATUS FROM EUD_INCIDENT_STATUSES_TO_DISPLAY WHERE ID_CONFIG_EUD = " +
				endUserDesktop.Identifier + ") " +
				"ORDER BY DT_CREATED ASC ");

			das.Execute(CommandType.Text, sb.ToString(), "INCIDENTS", out ds);

			return ds;
		}

		/// <summary>
		/// Returns a DataSet of open incidents for the Location
		/// </summary>
		/// <param name="location"></param>
		/// <returns></returns>
		public DataSet GetOpenIncidentsForCustomerLocation(string location)
		{
			// An empty location returns null without querying.
			if (location == "")
			{
				return null;
			}

			das.AddParameter("@location", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 50, location);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_OPEN_INCIDENTS_FOR_CUST_LOCATION", "INCIDENTS", out ds);

			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Overloaded method that gets incidents for a given asset based on the status of the incident.
		/// </summary>
		/// <param name="intAssetID">Asset ID to pull the incidents for</param>
		/// <param name="statusType">Incident Status ID that determines what type of incident to return</param>
		/// <returns></returns>
		public DataSet GetIncidentsForAsset(int intAssetID, IncidentStatusTypes statusType)
		{
			// This parameter must be added before delegating. The called overload executes and
			// clears parameters, so it has to already be present by then.
			das.AddParameter("@statusType", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, (int)statusType);

			return GetIncidentsForAsset(intAssetID);
		}

		/// <summary>
		/// Returns a DataSet of incidents for an asset
		/// </summary>
		/// <param name="intAssetID">Asset ID to pull the Incidents For</param>
		/// <returns></returns>
		public DataSet GetIncidentsForAsset(int intAssetID)
		{
			// Asset ID 0 returns null, and the status parameter an overload may have added is left
			// in place.
			if (intAssetID == 0)
			{
				return null;
			}

			das.AddParameter("@intAssetID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, intAssetID);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENTS_FOR_ASSET", "INCIDENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// This method returns the custom fields for the specified incident.
		/// </summary>
		/// <param name="incidentID">Identifier for the incident.</param>
		/// <returns></returns>
		public DataSet GetCustomFieldsForIncident(int incidentID)
		{
			// An EUD identifier of 0 is passed when no end-user desktop applies.
			return this.GetCustomFieldsForIncident(incidentID, 0);
		}

		/// <summary>
		/// This method returns the custom fields for the specified incident.
		/// </summary>
		/// <param name="incidentID">Identifier for the incident.</param>
		/// <param name="eudId">Identifier for EUD, we'll need to sort fields based on EUD.</param>
		/// <returns></returns>
		public DataSet GetCustomFieldsForIncident(int incidentID, int eudId)
		{
			// Incident ID 0 returns null without querying.
			if (incidentID == 0)
			{
				return null;
			}

			das.AddParameter("@incidentID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, incidentID);
			das.AddParameter("@eudID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, eudId);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_CUSTOM_FIELDS",
				"INCIDENT_CUSTOM_FIELDS",
				out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns all of the details for an incident
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet GetIncidentDetails(int id)
		{
			// ID 0 returns null without querying.
			if (id == 0)
			{
				return null;
			}

			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_DETAILS", "INCIDENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		public System.Data.DataSet GetIncidentSlaDetails(string incidentNumber)
		{
			// The incident number is sent as a fixed-length Char of 10.
			das.AddParameter("@incidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, incidentNumber);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_SLA_HISTORY", "INCIDENT_SLA_HISTORY", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns the details of the incident specified and all incidents
		/// that affect the incident in the workflow
		/// </summary>
		/// <param name="relationship"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet GetRelatedIncidents(string relationship, int id)
		{
			DataSet ds = null;

			// ID 0 returns null without querying. The relationship text is sent as up to 20
			// characters.
			if (id == 0)
			{
				return null;
			}

			das.AddParameter("@relationship", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.NVarChar, 20, relationship);
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);

			das.Execute(CommandType.StoredProcedure, "GET_WORKFLOW_AND_RELATED_INCIDENTS", "INCIDENTS", out ds);
			das.ClearParameters();

			return ds;
		}

        /// <summary>
        ///  This method sets the values for the incident custom fields
        /// </summary>
        /// <param name="strIncidentNumber">Incident Number custom fields correspond to</param>
        /// <param name="dsIncidentCustomFields">Dataset holding the custom field values</param>
        public void UpdateIncidentCustomFields(string strIncidentNumber, DataSet dsIncidentCustomFields)
        {
            // An empty incident number saves nothing and returns silently.
            if (strIncidentNumber.Equals("")) {
                return;
            }

            //Loop through the datatable and update the incident custom fields
            foreach (DataRow dr in dsIncidentCustomFields.Tables["INCIDENT_CUSTOM_FIELDS"].Rows) {
                //Set the input parameters
                das.AddParameter("@intFieldID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, dr["ID_FIELD"]);
                // One procedure call is made per row. Parameters are cleared after each call so
                // they do not pile up across rows. Each call stands alone, outside any transaction
                // here.
                das.AddParameter("@strIncidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, strIncidentNumber);
                // A value is sent as up to 50 characters.
                das.AddParameter("@strValue", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 50, dr["DATA"]);

                //Execute the procedure
                das.Execute(CommandType.StoredProcedure, "UPDATE_INCIDENT_CUSTOM_FIELD");
                das.ClearParameters();
            }
        }


		/// <summary>
		/// Assigns an additional customer to the incident
		/// </summary>
		/// <param name="strIncidentNumber"></param>
		/// <param name="intCustomerID"></param>
		public void AddAdditionalCustomerToIncident(string strIncidentNumber, int intCustomerID)
		{
			// An empty incident number adds nothing and returns silently.
			if (strIncidentNumber.Equals(""))
			{
				return;
			}

			das.AddParameter("@strIncidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, strIncidentNumber);
			das.AddParameter("@intCustomerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, intCustomerID);

			das.Execute(CommandType.StoredProcedure, "SAVE_INCIDENT_ADDITIONAL_CUST");
			das.ClearParameters();
		}

		/// <summary>
		/// Removes an additional customer from the incident (inactivates)
		/// </summary>
		/// <param name="strIncidentNumber"></param>
		/// <param name="intCustomerID"></param>
		public void RemoveAdditionalCustomerFromIncident(string strIncidentNumber, int intCustomerID)
		{
			// An empty incident number removes nothing and returns silently.
			if (strIncidentNumber.Equals(""))
			{
				return;
			}

			das.AddParameter("@strIncidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, strIncidentNumber);
			das.AddParameter("@intCustomerID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, intCustomerID);

			das.Execute(CommandType.StoredProcedure, "REMOVE_INCIDENT_ADDITIONAL_CUST");
			das.ClearParameters();
		}

		/// <summary>
		/// Deletes an incident
		/// </summary>
		/// <param name="id"></param>
		public int DeleteIncident(int id)
		{
			// A representative with identifier 0 is passed as the current rep when the caller
			// gives none.
			return DeleteIncident(id, false, new cSupport.Entities.SupportRepresentative(0));
		}

		/// <summary>
		/// Deletes an incident and optionally all children
		/// </summary>
		/// <param name="id"></param>
		public int DeleteIncident(int id, bool removeChildren)
		{
			return DeleteIncident(id, removeChildren, new cSupport.Entities.SupportRepresentative(0));
		}

		/// <summary>
		/// Deletes an incident
		/// </summary>
		/// <param name="id"></param>
		public int DeleteIncident(int id, cSupport.Entities.SupportRepresentative currentRep)
		{
			return DeleteIncident(id, false, currentRep);
		}

		/// <summary>
		/// Deletes an incident and optionally all children.
		/// </summary>
		/// <param name="id"></param>
		public int DeleteIncident(int id, bool removeChildren, cSupport.Entities.SupportRepresentative currentRep)
		{
			// Look up incident to check the approval state.
			if (SysConfig.Incident.Approvals.Enabled)
			{
				IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
				// Only the pending-approval flag is asked for here, since it is the one value read
				// below.
				incidentLoadSpan.IsPendingApproval.Load = true;

				Incident incident = cSupport.Services.IncidentService.Get(id, incidentLoadSpan);

				// Cancel this incidents approval if it's currently pending.
				if (incident.IsPendingApproval)
				{
					// A pending approval is cancelled first, so the incident is not left with an
					// open approval cycle once it is gone.
					Fenvolia.cSupport.Services.IncidentService.CancelApproval(incident, new SupportRepresentative(), "Approval cycle cancelled due to incident deletion.");
				}

				// Child approvals are cancelled only when children are being deleted too.
				// Otherwise the children and their approvals stay as they are.
				if (removeChildren)
				{
					// Cancel any child incidents that are currently pending approval.
					Services.IncidentService.CancelApprovalForChildIncidents(incident);
				}
			}

			int returnValue;

			try
			{
				// begin the transaction
				Fenvolia.Data.Access.TransactionManager.BeginTransaction();

				// Before deleting, clear out any related items
				Services.WorkItemService.ClearSourceIncident(new Incident(id));

				das.AddParameter("@id",ParameterDirection.Input,Fenvolia.Data.Access.ParameterType.Int,4, id);
				das.AddParameter("@removeChildren",ParameterDirection.Input,Fenvolia.Data.Access.ParameterType.Bit,1, removeChildren);
				// Service contracts are updated only when service contracts are enabled globally
				// and also enabled for incidents.
				das.AddParameter("@updateServiceContracts",ParameterDirection.Input,Fenvolia.Data.Access.ParameterType.Bit,1,(SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents));
				das.AddParameter("@currentRep",ParameterDirection.Input,Fenvolia.Data.Access.ParameterType.Int,4, currentRep.Identifier);
				das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);

				das.Execute(CommandType.StoredProcedure, "DELETE_INCIDENT");

				das.GetParameterValue("@return", out returnValue);

				// commit the transaction
				Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception eX)
			{
				// cancel the transaction
				if (Fenvolia.Data.Access.TransactionManager.InTransaction)
				{
					// Rollback runs only if a transaction is still active, and the original
					// exception is always rethrown.
					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(eX);
				}
				throw;
			}
			finally
			{
				if (das != null)
				{
					// Parameters are cleared on success and on failure alike, so a failed delete
					// leaves nothing behind for the next call on das.
					das.ClearParameters();
				}
			}

			return returnValue;
		}

        #endregion

		#region private methods
		/// <summary>
		/// Adds an Int parameter to the current statement if intIDValue is not equal
		/// to 0 (basically determines whether it's a NEW customer or not
		/// </summary>
		/// <param name="strIDName"></param>
		/// <param name="intIDValue"></param>
		private void AddIDParameterForProc(string strIDName, int intIDValue)
		{
			// A zero ID leaves the parameter off entirely, so the procedure sees no value for it.
			if (intIDValue!=0)
			{
				das.AddParameter(strIDName, ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int,
					4, intIDValue);
			}
		}

		/// <summary>
		/// Adds a DateTime parameter to the current statement
		/// </summary>
		/// <param name="strName"></param>
		/// <param name="dtValue"></param>
		private void AddDateParameterForProc(string strName, DateTime dtValue)
		{
			// DateTime.MinValue leaves the parameter off, so it stands for no date.
			if (dtValue!=DateTime.MinValue)
			{
				das.AddParameter(strName, ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime,
					8, dtValue);
			}
		}

		/// <summary>
		/// Adds an Int parameter to the current statement
		/// </summary>
		/// <param name="strName"></param>
		/// <param name="intValue"></param>
		private void AddIntParameterForProc(string strName, int intValue)
		{
			das.AddParameter(strName, ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int,
				4, intValue);
		}
		#endregion

		#region attachment methods
		public DataSet GetAttachmentsForIncident(string incidentNumber)
		{
			das.AddParameter("@incidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, incidentNumber);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_ATTACHMENT_DETAILS", "INCIDENT_ATTACHMENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Gets the specified attachment based on its id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet GetIncidentAttachment(int id)
		{
			das.AddParameter("@attachmentID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_ATTACHMENT_FOR_DOWNLOAD", "INCIDENT_ATTACHMENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Saves an incident attachment to the DB
		/// </summary>
		/// <param name="incidentNumber"></param>
		/// <param name="attachment"></param>
		/// <returns></returns>
		public int SaveAttachmentForIncident(string incidentNumber, IncidentAttachmentData attachment)
		{
			das.AddParameter("@incidentNumber", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Char, 10, incidentNumber);
			// Int32.MaxValue is given as the size so the binary parameter is not cut short by a
			// fixed length.
			das.AddParameter("@fileData", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Binary, (System.Int32.MaxValue), attachment.FileData);
			das.AddParameter("@fileName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 255, attachment.FileName);
			das.AddParameter("@fileSize", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, attachment.FileSize);
			das.AddParameter("@fileType", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 255, attachment.FileType);
			// The procedure's RETURN value is read back below as the new attachment's ID.
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);
			// The creation date is the local time of the machine running this code.
			das.AddParameter("@creationDate", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.DateTime, 8, DateTime.Now);

			das.Execute(CommandType.StoredProcedure, "SAVE_INCIDENT_ATTACHMENT");

			int idAttachment;
			das.GetParameterValue("@return", out idAttachment);
			das.ClearParameters();

			return idAttachment;
		}

		/// <summary>
		/// Gets the attachment for the specified ID
		/// </summary>
		/// <param name="attachmentID"></param>
		/// <returns></returns>
		public DataSet GetAttachmentFromIncidentForDownload(int attachmentID)
		{
			das.AddParameter("@attachmentID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, attachmentID);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_ATTACHMENT_FOR_DOWNLOAD",
				"INCIDENT_ATTACHMENTS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Deletes an incident attachment
		/// </summary>
		/// <param name="intID"></param>
		/// <returns></returns>
		public int DeleteAttachmentFromIncident(int intID)
		{
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, intID);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "DELETE_INCIDENT_ATTACHMENT");

			int id;
			das.GetParameterValue("@return", out id);
			das.ClearParameters();

			return id;
		}
		#endregion

		#region followups

		/// <summary>
		/// Gets all incidents that require followups
		/// </summary>
		/// <returns></returns>
		public DataSet GetIncidentsRequiringFollowup()
		{
			DataSet ds = null;

			das.Execute(CommandType.StoredProcedure, "GET_INCIDENTS_REQUIRING_FOLLOWUP",
				"INCIDENTS", out ds);

			return ds;
		}

		/// <summary>
		/// Sets the followup date/time for an incident
		/// </summary>
		/// <param name="ID"></param>
		/// <param name="followup"></param>
		public void UpdateFollowupForIncident(int ID, DateTime followup)
		{
			das.AddParameter("@incidentID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, ID);
			// smalldatetime keeps only whole minutes and covers only years 1900 to 2079. A
			// followup of 10:15:40 is stored as 10:16, and dates outside that range are rejected.
			das.AddParameter("@followup", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.SmallDateTime, 4, followup);
			das.Execute(CommandType.StoredProcedure, "UPDATE_INCIDENT_FOLLOWUP");
			das.ClearParameters();
		}

		#endregion

		#region related incidents

		/// <summary>
		/// Determines whether an incident has children
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool DoesIncidentHaveChildren(int id)
		{
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int);

			das.Execute(CommandType.StoredProcedure, "INCIDENT_HAS_CHILDREN");

			int value;
			das.GetParameterValue("@return", out value);
			das.ClearParameters();

			// True only when the procedure returns exactly 1.
			return (value == 1);
		}

		/// <summary>
		/// Determines whether an incident has open children
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool DoesIncidentHaveOpenChildren(int id)
		{
			int intValue = 0;

			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "GET_INCIDENT_HAS_OPEN_CHILDREN");

			das.GetParameterValue("@return", out intValue);
			das.ClearParameters();

			// True only when the procedure returns exactly 1.
			return (intValue == 1);
		}

		/// <summary>
		/// Closes all open child incidents for a given incident
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool CloseAllOpenChildIncidents(int id, int curRepID, string childIssueResolution, IncidentStatus childStatus)
		{
			// By default, notifications are sent for the closed children.
			return this.CloseAllOpenChildIncidents(id, curRepID, childIssueResolution, childStatus, true);
		}

		/// <summary>
		/// Closes all open child incidents for a given incident
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool CloseAllOpenChildIncidents(int id, int curRepID, string childIssueResolution, IncidentStatus childStatus, bool sendNotifications)
		{
			int intValue = 0;

			try
			{
				// begin the transaction
				Fenvolia.Data.Access.TransactionManager.BeginTransaction();

				das.AddParameter("@incidentID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);
				das.AddParameter("@curRepID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, curRepID);
				// The resolution text is sent as up to 500 characters and applied to every child
				// that is closed.
				das.AddParameter("@childIssueResolution", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 500, childIssueResolution);
				das.AddParameter("@childStatusID", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, childStatus.Identifier);
				das.AddParameter("@sendNotifications", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Bit, 1, sendNotifications);
				das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);

				// The closing of child incidents runs inside the transaction, which is committed
				// only after the return value has been read.
				das.Execute(CommandType.StoredProcedure, "CLOSE_ALL_OPEN_CHILD_INCIDENTS");

				das.GetParameterValue("@return", out intValue);

				// commit the transaction
				Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception eX)
			{
				// cancel the transaction
				if (Fenvolia.Data.Access.TransactionManager.InTransaction)
				{
					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(eX);
				}
				// Rollback runs only while a transaction is active, and the exception is always
				// rethrown to the caller.
				throw;
			}
			finally
			{
				if (das != null)
				{
					das.ClearParameters();
				}
			}

			// True only when the procedure returns exactly 1. Any other value, including 0, counts
			// as not closed.
			return (intValue == 1);
		}

		/// <summary>
		/// Gets the total amount of time worked for an incident
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public int GetTotalTimeWorkedForIncident(int id)
		{
			das.AddParameter("@id", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, id);
			das.AddParameter("@return", ParameterDirection.ReturnValue, Fenvolia.Data.Access.ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "GET_TOTAL_TIME_WORKED_FOR_INCIDENT");

			int totalTimeWorked;
			// The total comes from the procedure's RETURN value.
			das.GetParameterValue("@return", out totalTimeWorked);
			das.ClearParameters();

			return totalTimeWorked;
		}
		#endregion
	}
}
