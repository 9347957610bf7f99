/*
 * Reads and saves locations and their rep membership. Reads use inline SQL through the private
 * ExecuteQuery overloads, or parameterized stored procedures on das. Save writes the location,
 * replaces its member list and commits inside one TransactionManager transaction. When
 * HttpContext.Current exists, it then resets every rep who was or now is a member, through
 * CurrentRepProxyService. Delete resets the current members first and then deletes the location.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;

using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class LocationProxyService : DataProxyService
	{
        #region Read
        public DataSet GetAllLocations()
		{
			DataSet results = null;
			string query = "SELECT LOCATION_NAME,ID FROM LOCATIONS ORDER BY LOCATION_NAME";

			ExecuteQuery(query, out results);
			return results;
		}


		/// <summary>
		/// Passes -1 as the rep ID when none is given.
		/// </summary>
		public DataSet GetLocationsWithAvailableReps()
		{
			return GetLocationsWithAvailableReps(-1);
		}


		public DataSet GetLocationsWithAvailableReps(int repID)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, repID);
			DataSet results;
			das.Execute(CommandType.StoredProcedure, "GET_LOCATIONS_WITH_AVAILABLE_REPS", "LOCATIONS", out results);
			das.ClearParameters();
			return results;
		}


		public DataSet GetLocationConfigView()
		{
			// MEMBERS counts reps in this location whose PENDING_DELETION is not 1. For example,
			// three reps there with one pending deletion gives 2.
			string query = "SELECT " +
							"l.ID, " +
							"l.LOCATION_NAME, " +
							"(SELECT " +
									"Count(ID) " +
								"FROM " +
									"REPS AS r " +
								"WHERE " +
									"r.ID_LOCATION = l.ID " +
								"AND " +
									"r.PENDING_DELETION != 1" +
								") AS 'MEMBERS' " +
						   "FROM " +
								"LOCATIONS AS l " +
						   "ORDER BY " +
								"l.LOCATION_NAME";

			DataSet results;
			ExecuteQuery(query, out results);
			return results;
		}
 

		public DataSet GetLocationMembers(int id)
		{
			das.AddParameter("@id_location", ParameterDirection.Input, ParameterType.Int32, 4, id);
			DataSet results;
			das.Execute(CommandType.StoredProcedure, "GET_LOCATION_MEMBERS", "REPS", out results);
			das.ClearParameters();
			return results;
		}


		public DataSet GetLocationNonMembers(int id)
		{
			das.AddParameter("@id_location", ParameterDirection.Input, ParameterType.Int32, 4, id);
			DataSet results;
			das.Execute(CommandType.StoredProcedure, "GET_LOCATION_NON_MEMBERS", "REPS", out results);
			das.ClearParameters();
			return results;
		}


	    /// <summary>
	    /// Returns null for ID 0 without querying, and null when no row matches. Callers must check
	    /// for null.
	    /// </summary>
	    public Location Get( int locationID )
	    {
		    IDataReader	sqlReader	= null;
		    Location	loc			= null;
		    string		query		= "";
            
		    if( locationID == 0 )
			    return null;
		 
		    query = "SELECT ID, LOCATION_NAME, TIME_ZONE_KEY FROM LOCATIONS WHERE ID=" +locationID;
		    
		    try
		    {
			    ExecuteQuery( query, out sqlReader );
			    
			    // Only the first row is used, since ID selects a single location.
			    if( sqlReader != null && !sqlReader.IsClosed && sqlReader.Read() )
			    {
				    // Create the object.
					loc = new Location();
					loc.SetIdentifier( sqlReader.GetInt32( 0 ) );
					loc.Name = sqlReader.GetString( 1 );

					// Set the Time Zone property, if one is specified.
					if( sqlReader.IsDBNull(2) )
						loc.TimeZone = WorldTimeZone.LocalTimeZone;
					else
					{
						// A key not present in SysConfig.Global.TimeZoneCollection leaves TimeZone
						// at whatever a new Location holds.
						string timeZoneKey = sqlReader.GetString(2);
						if( SysConfig.Global.TimeZoneCollection.Contains(timeZoneKey) )
							loc.TimeZone = SysConfig.Global.TimeZoneCollection[timeZoneKey];
					}
			    }
		    }
		    finally
		    {
			    if( sqlReader != null )
				    sqlReader.Close();
		    }

		    return loc;
	    }
        #endregion

        #region Write
        /// <summary>
        /// memberArray is the complete new member list: existing assignments are deleted and each
        /// entry re-inserted. The SAVE_LOCATION return value, retVal, is used as the location ID
        /// for the member procedures and is also returned.
        /// </summary>
        public int Save(Location location, int[] memberArray)
		{
			int retVal = 0;
			List<int> reps = new List<int>();

			try
			{
				TransactionManager.BeginTransaction();

				// Save Location data
				das.AddParameter("@id_location", ParameterDirection.Input, ParameterType.Int32, 4, location.Identifier);
				// Reads SAVE_LOCATION's result; -10001 marks a duplicate name below.
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.AddParameter("@location_name", ParameterDirection.Input, ParameterType.VarChar, 255, location.Name);
                
		        // location.TimeZone must be set, since its KeyName is read directly.
		        das.AddParameter("@time_zone", ParameterDirection.Input, ParameterType.VarChar, 300, location.TimeZone.KeyName);

				das.Execute(CommandType.StoredProcedure, "SAVE_LOCATION");
				das.GetParameterValue("@return", out retVal);
				das.ClearParameters();
				// The duplicate is thrown inside the try, so the catch rolls back the open
				// transaction.
				if (retVal == -10001)
				{
					string strMessage = string.Format("A location already exists with the name \"{0}\".", location.Name);
					throw new DuplicateEntryException(strMessage);
				}

				// Save the members
				// First, get all the rep IDs of rep's previously in this location.
				if (HttpContext.Current != null)
				{
					// Previous members are read by location.Identifier before they are deleted, so
					// they can be reset too. For example, members {1,2} replaced by {2,3} resets
					// reps 1, 2 and 3.
					DataSet locationMembers = GetLocationMembers(location.Identifier);
					if (DataProxyService.DataSetContainsRows(locationMembers))
					{
						foreach (System.Data.DataRow row in locationMembers.Tables[0].Rows)
						{
							int repID = int.Parse(row["ID"].ToString());
							reps.Add(repID);
						}
					}
				}

				// Delete any previous member assignments.
				das.AddParameter("@id_location", ParameterDirection.Input, ParameterType.Int32, 4, retVal);
				// Removes every existing assignment for the location before the new list is
				// inserted.
				das.Execute(CommandType.StoredProcedure, "DELETE_LOCATION_MEMBERS");
				das.ClearParameters();
			
				// Save the new location/member assignments.
				for (int i = 0; i < memberArray.GetLength(0); i++)
				{
					das.AddParameter("@id_location", ParameterDirection.Input, ParameterType.Int32, 4, retVal);
					das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int32, 4, memberArray[i]);
					das.Execute(CommandType.StoredProcedure, "SAVE_LOCATION_MEMBER");
					das.ClearParameters();

					// The Contains check keeps each rep in the reset list only once.
					if (HttpContext.Current != null && !reps.Contains(memberArray[i]))
					{
						reps.Add(memberArray[i]);
					}
				}

				// The commit comes before the resets, so reps are reset only after their
				// membership is stored.
				TransactionManager.ActiveTransaction.Commit();

				// For any reps effected bu this operation, reset their support roster to pick up any
				// configuration changes that may have occured, such as a queue being added/removed, or
				// a different call/chat config.
				if (HttpContext.Current != null)
				{
					foreach (int repID in reps)
					{
						CurrentRepProxyService.ResetSupportRepresentative(repID);
					}
				}

				return retVal;
			}
			catch (Exception ex)
			{
				// The transaction is rolled back only if one is open. The rethrow then passes the
				// original exception to the caller.
				if (TransactionManager.InTransaction)
					TransactionManager.ActiveTransaction.Rollback(ex);
				throw;
			}
			finally
			{
				// Clears any parameters left behind when a step fails between AddParameter and
				// ClearParameters.
				if (das != null)
					das.ClearParameters();
			}
		}


		/// <summary>
		/// Members are listed and reset before DELETE_LOCATION runs, so the resets happen even if
		/// the delete then fails.
		/// </summary>
		public int Delete(int id)
		{
			// For any reps effected bu this operation, reset their support roster...
			if (HttpContext.Current != null)
			{
				DataSet locationMembers = GetLocationMembers(id);
				if (DataProxyService.DataSetContainsRows(locationMembers))
				{
					foreach (System.Data.DataRow row in locationMembers.Tables[0].Rows)
					{
						int repID = int.Parse(row["ID"].ToString());
						CurrentRepProxyService.ResetSupportRepresentative(repID);
					}
				}
			}

			// Perform the delete operation
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, id);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "DELETE_LOCATION");
			int retVal;
			das.GetParameterValue("@return", out retVal);
			das.ClearParameters();
			return retVal;
		}
        #endregion

        
		// PRIVATE METHODS ////////////////////////////////////////////////////
		private void ExecuteQuery(string strSQL, out IDataReader output)
		{
			// The caller must close the returned reader, as Get does in its finally.
			das.Execute(CommandType.Text, strSQL, out output);
		}

		
		private void ExecuteQuery(string strSQL, out DataSet dataSet)
		{
			// The DataSet overload passes LOCATIONS as the table argument.
			das.Execute(CommandType.Text, strSQL, "LOCATIONS", out dataSet);
		}
	}
}
