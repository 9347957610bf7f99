/*
 * Reads and writes support centers and their rep memberships in the SUPPORT_CENTERS and
 * REP_SUPPORT_CENTERS tables. List views come back as DataSets, and single centers are built row
 * by row by FillSupportCenter. SQL text goes through the two private ExecuteQuery overloads to the
 * inherited das object. Parameterized calls add parameters to das before executing and clear them
 * afterwards, because das keeps them for its next command. Save works inside a transaction: it
 * saves the center, rewrites its membership rows in one batch, commits, and then resets each
 * affected rep's cached data when running in a web request. Reps with PENDING_DELETION = 1 are
 * left out of every member list and count here.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Web;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Data access for support centers and their members.
	/// </summary>
	public class SupportCenterProxyService : DataProxyService
	{
        #region Methods...
        
        #region Get methods...

		/// <summary>
		/// Returns a dataset containing the support center list view.
		/// </summary>
        public DataSet GetConfigView()
        {
			// DEFAULT_DISPLAY is 'Default' only for the row with IS_DEFAULT = 1 and empty
			// otherwise. MEMBERS is a correlated count of the reps linked to that center whose
			// PENDING_DELETION is not 1.
			string strSql ="SELECT s.ID,\r\n\t\t\t\t\t\ts.SUPPORT_CENTER_NAME,\r\n\t\t\t\t\t\tCASE IS_DEFAULT\tWHEN 1 THEN 'Default' ELSE '' END AS 'DEFAULT_DISPLAY',\r\n\t\t\t\t\t\t((\r\n\t\t\t\t\t\t\tSELECT COUNT(r.ID)\r\n\t\t\t\t\t\t\tFROM REPS AS r\r\n\t\t\t\t\t\t\tWHERE r.ID IN (SELECT ID_REP FROM REP_SUPPORT_CENTERS WHERE ID_SUPPORT_CENTER = s.ID)\r\n\t\t\t\t\t\t\tAND r.PENDING_DELETION != 1\r\n\t\t\t\t\t\t)) AS 'MEMBERS'\r\n\t\t\t\t\t\tFROM SUPPORT_CENTERS AS s\r\n\t\t\t\t\t\tORDER BY s.SUPPORT_CENTER_NAME";

            // GET THE DATA
            DataSet views = null;
            ExecuteQuery(strSql,out views);
            
			return views;
        }

		/// <summary>
		/// Returns a dataset containing the members of the specified support center.
		/// </summary>
		public DataSet GetMembers(int identifier)
		{
			// FULL_NAME falls back to the single name when the other is blank after LTRIM. For
			// example, FNAME 'Ann' with LNAME ' ' gives 'Ann' rather than 'Ann ' with a trailing
			// space. The identifier fills the {0} placeholder through string.Format.
			string strSql =	"SELECT r.ID,\r\n\t\t\t\t\t\t\tCASE WHEN LTRIM(r.LNAME) = ''\r\n\t\t\t\t\t\t\t\tTHEN r.FNAME\r\n\t\t\t\t\t\t\t\tWHEN LTRIM(r.FNAME) = ''\r\n\t\t\t\t\t\t\t\tTHEN r.LNAME\r\n\t\t\t\t\t\t\t\tELSE r.FNAME + ' ' + r.LNAME\r\n\t\t\t\t\t\t\tEND AS 'FULL_NAME'\r\n\t\t\t\t\t\tFROM REPS as r\r\n\t\t\t\t\t\tINNER JOIN REP_SUPPORT_CENTERS as rsc\r\n\t\t\t\t\t\tON rsc.ID_REP = r.ID AND rsc.ID_SUPPORT_CENTER = {0}\r\n\t\t\t\t\t\tAND r.PENDING_DELETION != 1";
			
			// GET THE DATA
			DataSet members = null;
			ExecuteQuery(string.Format(strSql,identifier),out members);
			
			return members;
		}

		/// <summary>
		/// Returns a dataset containing the reps that are not members of the specified support center.
		/// </summary>
		public DataSet GetNonMembers(SupportCenter supportCenter)
		{
			// This returns every rep with no membership row for this center, including reps
			// already assigned to a different center.
			StringBuilder strSql = new StringBuilder("SELECT r.ID,\r\n\t\t\t\t\t\t\t\tCASE WHEN LTRIM(r.LNAME) = ''\r\n\t\t\t\t\t\t\t\t\tTHEN r.FNAME\r\n\t\t\t\t\t\t\t\t\tWHEN LTRIM(r.FNAME) = ''\r\n\t\t\t\t\t\t\t\t\tTHEN r.LNAME\r\n\t\t\t\t\t\t\t\t\tELSE r.FNAME + ' ' + r.LNAME\r\n\t\t\t\t\t\t\t\tEND AS 'FULL_NAME'\r\n\t\t\t\t\t\t\tFROM REPS as r\r\n\t\t\t\t\t\t\tWHERE r.ID NOT IN (SELECT ID_REP FROM REP_SUPPORT_CENTERS WHERE ID_SUPPORT_CENTER=@supportCenterId)\r\n\t\t\t\t\t\t\tAND r.PENDING_DELETION != 1");
			
			// ORDER BY may use the FULL_NAME alias because SQL Server resolves select-list aliases
			// in the ORDER BY clause.
			strSql.Append("\r\nORDER BY FULL_NAME");

			// GET THE DATA
			DataSet nonmembers = null;
			// The parameter must be added before ExecuteQuery because das sends its pending
			// parameters with the next command. Clearing afterwards keeps @supportCenterId out of
			// later calls.
			das.AddParameter("@supportCenterId",ParameterDirection.Input,ParameterType.Int32,4,supportCenter.Identifier);		
			ExecuteQuery(strSql.ToString(),out nonmembers);
			das.ClearParameters();

			return nonmembers;
		}

		/// <summary>
		/// Returns dataset containing members for the default support center.
		/// </summary>
		public DataSet GetDefaultMembers()
		{
			// Reps with no row at all in REP_SUPPORT_CENTERS are the ones returned as members of
			// the default center.
			string strSql =	"SELECT r.ID,\r\n\t\t\t\t\t\t\t\tCASE WHEN LTRIM(r.LNAME) = ''\r\n\t\t\t\t\t\t\t\t\tTHEN r.FNAME\r\n\t\t\t\t\t\t\t\t\tWHEN LTRIM(r.FNAME) = ''\r\n\t\t\t\t\t\t\t\t\tTHEN r.LNAME\r\n\t\t\t\t\t\t\t\t\tELSE r.FNAME + ' ' + r.LNAME\r\n\t\t\t\t\t\t\t\tEND AS 'FULL_NAME'\r\n\t\t\t\t\t\t\tFROM REPS as r\r\n\t\t\t\t\t\t\tWHERE r.ID NOT IN (SELECT ID_REP FROM REP_SUPPORT_CENTERS)\r\n\t\t\t\t\t\t\tAND r.PENDING_DELETION != 1";
			
			// GET THE DATA
			DataSet members;
			ExecuteQuery(strSql,out members);
			
			return members;
		}

        /// <summary>
        /// Returns the default support center.
        /// </summary>
        public SupportCenter GetDefault()
        {

            // Only the first row read is used. If no center has IS_DEFAULT = 1, the method returns
            // null.
            string strSql = "SELECT ID, SUPPORT_CENTER_NAME, IS_DEFAULT, TIME_ZONE_KEY  FROM SUPPORT_CENTERS WHERE IS_DEFAULT = 1";

            // GET THE DATA
            IDataReader reader = null;
            ExecuteQuery(strSql, out reader);

            // The finally block closes the reader on the early return from FillSupportCenter, on
            // the fall-through to null, and on an exception.
            try
            {
                if (reader.Read())
                {
                    return FillSupportCenter(reader);
                }
            }

            finally
            {
                // CLOSE THE READER
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an enumerated ecollection of support centers.
        /// </summary>
        public SupportCenterCollection Get()
        {

            // Rows arrive sorted by name and are added to the collection in that order.
            string strSql = "SELECT ID, SUPPORT_CENTER_NAME, IS_DEFAULT, TIME_ZONE_KEY FROM SUPPORT_CENTERS ORDER BY SUPPORT_CENTER_NAME";

            // GET THE DATA
            IDataReader reader = null;
            SupportCenter supportCenter = null;
            SupportCenterCollection supportCenterCollection = new SupportCenterCollection();
            ExecuteQuery(strSql, out reader);

            try
            {
                while (reader.Read())
                {
                    supportCenter = FillSupportCenter(reader);
                    supportCenterCollection.Add(supportCenter);
                }
            }

            finally
            {
                // CLOSE THE READER
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return supportCenterCollection;
        }

        /// <summary>
        /// Returns support center for the specified rep id parameter.
        /// </summary>
        public SupportCenter GetForSupportRepresentative(int repIdentifier)
        {
            // TOP 1 has no ORDER BY, so a rep with several membership rows gets whichever row the
            // database returns first. A rep with none yields null. Save and AddRepToSupportCenter
            // both delete a rep's other memberships before inserting, which normally leaves one
            // row per rep.
            string strSql = "SELECT ID, SUPPORT_CENTER_NAME, IS_DEFAULT, TIME_ZONE_KEY FROM SUPPORT_CENTERS WHERE ID = (SELECT TOP 1 ID_SUPPORT_CENTER FROM REP_SUPPORT_CENTERS WHERE ID_REP=@repId)";

            // GET THE DATA
            IDataReader reader = null;

            try
            {
                // Adding the parameter inside try lets the finally clear it whether the query
                // succeeds or throws.
                das.AddParameter("@repId", ParameterDirection.Input, ParameterType.Int32,4, repIdentifier);
                ExecuteQuery(strSql, out reader);
                if (reader.Read())
                {
                    return FillSupportCenter(reader);
                }
            }
            finally
            {
                // CLOSE THE READER
                if (reader != null)
                {
                    reader.Close();
                }
                if (null != das)
                {
                    das.ClearParameters();
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the support center for the specified identifier.
        /// </summary>
        public SupportCenter Get(int identifier)
        {
            // VALIDATE PARAMS
            IDataReader reader = null;
            string strSql = "";

            // An identifier of 0 means no center, so null comes back without querying.
            if (identifier == 0)
            {
                return null;
            }
            strSql = "SELECT ID, SUPPORT_CENTER_NAME, IS_DEFAULT, TIME_ZONE_KEY FROM SUPPORT_CENTERS WHERE ID=" + identifier;

            // GET THE DATA
            ExecuteQuery(strSql,out reader);

            try
            {
                if (reader.Read())
                {
                    return FillSupportCenter(reader);
                }
            }

            finally
            {
                // CLOSE THE READER
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return null;
        }
        #endregion

        #region Save methods...


		/// <summary>
		/// Saves the specified support center domain object.
		/// </summary>
		public int Save(SupportCenter supportCenter, int[] memberArray)
		{
			int identifier = 0;
			StringBuilder deleteSql = null;
			List<int> affectedRepIds = new List<int>();				

			try
			{
				TransactionManager.BeginTransaction();

				das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, 4, supportCenter.Identifier);
				das.AddParameter("@name", ParameterDirection.Input, ParameterType.String, 255, supportCenter.Name);
				das.AddParameter("@timeZone", ParameterDirection.Input, ParameterType.String, 300, supportCenter.TimeZone.KeyName);
				das.AddParameter("@isDefault", ParameterDirection.Input, ParameterType.Boolean, 1, supportCenter.IsDefault);
				// The ReturnValue parameter receives the stored procedure's return code. That code
				// is the center's id, or -10001 when the name is already taken.
				das.AddParameter("@return",ParameterDirection.ReturnValue,ParameterType.Int32, 4);

				// INSERT THE DATA
				das.Execute(CommandType.StoredProcedure,"SAVE_SUPPORT_CENTER");
				das.GetParameterValue("@return", out identifier);
				// The procedure's parameters are cleared before the text commands below run, so
				// they are not sent again with GetMembers or the delete batch.
				das.ClearParameters();
				if (identifier == -10001)
				{
					throw new DuplicateEntryException(string.Format("A support center already exists with the name \"{0}\".", supportCenter.Name));
				}
				// The id is set before deleteSql is built, because the batch reads
				// supportCenter.Identifier. For a new center, that value only exists once the
				// procedure returns it.
				supportCenter.SetIdentifier(identifier);

				
				// Current member ids are gathered only in a web request, the same condition under
				// which they are later used for cache resets. GetMembers runs inside the open
				// transaction.
				if (HttpContext.Current != null)
				{
					// GRAB THE CURRENT MEMBERS SO WE HAVE THEIR REP IDS AND CAN DELETE THEIR CURRENT REP SETTINGS
					DataSet currentMembers = GetMembers(identifier);

					if (DataSetContainsRows(currentMembers))
					{
						foreach (DataRow repRow in currentMembers.Tables[0].Rows)
						{
							int repId = int.Parse(repRow["ID"].ToString());
							affectedRepIds.Add(repId);
						}
					}
				}

				// The batch first removes all of this center's membership rows. Then, for each
				// requested rep, it deletes any membership the rep has elsewhere and inserts one
				// here. For example, memberArray {5, 9} on center 3 gives: DELETE center 3; DELETE
				// rep 5; INSERT (3,5); DELETE rep 9; INSERT (3,9). An empty array leaves the
				// center with no members.
				deleteSql = new StringBuilder("DELETE FROM REP_SUPPORT_CENTERS WHERE ID_SUPPORT_CENTER = ");
				deleteSql.Append(supportCenter.Identifier);
				deleteSql.Append("\r\n");

				// SAVE MEMBERS
				for (int n = 0; n < memberArray.GetLength(0); n++)
				{
					deleteSql.AppendFormat("DELETE FROM REP_SUPPORT_CENTERS WHERE ID_REP={0}\r\n", memberArray[n]);
					deleteSql.AppendFormat("INSERT INTO REP_SUPPORT_CENTERS(ID_SUPPORT_CENTER, ID_REP) VALUES ({0}, {1})\r\n", supportCenter.Identifier, memberArray[n]);

					// Old and new members are merged without duplicates. Reps removed from the
					// center and reps added to it both get their cache reset.
					if (!affectedRepIds.Contains(memberArray[n]))
					{
						affectedRepIds.Add(memberArray[n]);
					}
				}

				das.Execute(CommandType.Text, deleteSql.ToString());

				// Cache resets run only after the commit succeeds. A save that throws never
				// reaches them, so cached reps stay as they were.
				TransactionManager.ActiveTransaction.Commit();

				// DELETE CURRENT REP, because users cache their personalizations, we need to invalidate their cache
				// so their support center associations are updated
				if (HttpContext.Current != null)
				{
					foreach (int repId in affectedRepIds)
					{
						CurrentRepProxyService.ResetSupportRepresentative(repId);
					}
				}
				
				return identifier;
			}
			catch (DuplicateEntryException exown)
			{
				// On a duplicate name, the rollback happens only when this is the outer
				// transaction; an enclosing transaction is left to its owner. Any other exception
				// rolls back whenever a transaction is active. Both paths rethrow.
				if (TransactionManager.InTransaction && TransactionManager.ActiveTransaction.IsOuterTransaction())
				{
					TransactionManager.ActiveTransaction.Rollback(exown);
				}
				throw;
			}
			catch (Exception ex)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				throw;
			}
			finally
			{
				// This covers exceptions thrown after the parameters were added but before they
				// were cleared on the normal path.
				if (null != das)
				{
					das.ClearParameters();
				}
			}
        }

        #endregion

        #region Delete methods...

        /// <summary>
        /// Deletes support center record
        /// </summary>
        public int Delete(int identifier)
        {
            int retVal = 0;
            // The @return value decides the outcome. A value of 0 is reported as an attempt to
            // remove the default center, through ConfigConstraintException. Any other value is
            // returned to the caller.
            das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, 4, identifier);
            das.AddParameter("@return",ParameterDirection.ReturnValue,ParameterType.Int32);            
            das.Execute(CommandType.StoredProcedure, "DELETE_SUPPORT_CENTER");
            das.GetParameterValue("@return", out retVal);            
            das.ClearParameters();
            if(retVal == 0)
            {
                  throw new ConfigConstraintException("The default support center cannot be removed. \\nSelect another support center as the default and then try again.");
            }
            return retVal;
        }
        #endregion
        #endregion

        #region Private methods...

        /// <summary>
        /// This expects the reader on a row whose columns are ID, SUPPORT_CENTER_NAME, IS_DEFAULT
        /// and TIME_ZONE_KEY in that order, as each SELECT in this class lists them. A null or
        /// closed reader yields null.
        /// </summary>
        private SupportCenter FillSupportCenter(IDataReader reader)
        {
            if (reader == null || reader.IsClosed)
            {
                return null;
            }

            SupportCenter supportCenter = new SupportCenter();
            supportCenter.SetIdentifier(reader.GetInt32(0));
            supportCenter.Name = reader.GetString(1);
            supportCenter.IsDefault = reader.GetBoolean(2);

			// A NULL TIME_ZONE_KEY maps to the local time zone. A key missing from
			// SysConfig.Global.TimeZoneCollection leaves TimeZone as the SupportCenter constructor
			// set it.
			if (reader.IsDBNull(3))
			{
				supportCenter.TimeZone = Fenvolia.Globalization.WorldTimeZone.LocalTimeZone;
			}
			else
			{
				string timeZoneKey = reader.GetString(3);

				if (SysConfig.Global.TimeZoneCollection.Contains(timeZoneKey))
				{
                    supportCenter.TimeZone = SysConfig.Global.TimeZoneCollection[timeZoneKey];
				}
			}

            return supportCenter;
        }

        /// <summary>
        /// Executes queries against the database returning the associated data reader.
        /// </summary>
        private void ExecuteQuery(string strSQL,out IDataReader output)
        {
            das.Execute(CommandType.Text, strSQL, out output);
        }

        /// <summary>
        /// Executes queries against the database returning the associated dataset.
        /// </summary>
        private void ExecuteQuery(string strSQL, out DataSet dataSet)
        {
            // Every DataSet query names its table SUPPORT_CENTERS, including the member lists, so
            // callers read Tables[0] or that name.
            das.Execute(CommandType.Text, strSQL, "SUPPORT_CENTERS", out dataSet);
        }
		#endregion

		internal void AddRepToSupportCenter(Entities.SupportRepresentative supportRepresentative)
		{
			// This moves the rep rather than adding a second membership: any existing row for the
			// rep is deleted, then one row links it to SupportCenterId. Both ids are formatted
			// into the SQL text, so das parameters are neither added nor cleared here.
			string sql = @"
                        -- Remove the rep from any existing support center association
                        IF EXISTS(SELECT 1 FROM REP_SUPPORT_CENTERS WHERE ID_REP = {0})
	                        BEGIN		
		                        DELETE FROM 
			                        REP_SUPPORT_CENTERS 
		                        WHERE 
			                        ID_REP = {0}
	                        END

                        -- Associate the rep with the support center
                        INSERT INTO 
                            REP_SUPPORT_CENTERS 
                            (
                                ID_REP, 
                                ID_SUPPORT_CENTER
                            )
                        VALUES 
                            (
                                {0}, 
                                {1}
                            )
                        ";

			sql = string.Format(sql, supportRepresentative.Identifier, supportRepresentative.SupportCenterId);

			das.Execute(CommandType.Text, sql);
		}
    }
}
