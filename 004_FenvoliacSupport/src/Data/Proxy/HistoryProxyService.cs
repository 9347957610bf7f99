using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Data.Access;
using System;
using System.Data;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Field holder for SaveEntryToHistory. Zero IDs and an empty IncidentNumber mean "not set".
	/// </summary>
	public class HistoryEntryData
	{
		public int ID;
		public int RepID;
		public int RepGroupID;
		public int AssetIdentifier;
		public string IncidentNumber;
		public DateTime DateCreated;
		public bool IsEditable;
		public string Entry;
		public int TimeWorked;

		public HistoryEntryData() { }

	}

	public class HistoryProxyService : DataProxyService
	{
		/// <summary>
		/// Gets history entries for an incident.
		///
		/// The typesToInclude parameter is a bitmap field that's built by combining
		/// all history records to return, using the part of HistoryEntries enum,
		/// as such:
		///
		/// typesToInclude = (HistoryEntries.Customer | HistoryEntries.Rep | HistoryEntries.SLA)
		///
		/// would return Customer, Rep and SLA history records.
		/// </summary>
		/// <param name="typesToInclude">An enum to determine which types of history entries are returned.</param>
		/// <param name="incidentNumber">The incident number to retrieve all history records from</param>
		/// <returns>A DataSet containing the requested history entries for the incident.</returns>
		public DataSet GetHistoryEntries(HistoryTypes typesToInclude, string incidentNumber)
		{
			// Incident lookups pass 0 as the asset identifier.
			return GetHistoryEntries(typesToInclude, 0, incidentNumber);
		}

		/// <summary>
		/// Gets history entries for an asset.
		///
		/// The typesToInclude parameter is a bitmap field that's built by combining
		/// all history records to return, using the part of HistoryEntries enum,
		/// as such:
		///
		/// typesToInclude = (HistoryEntries.Customer | HistoryEntries.Rep | HistoryEntries.SLA)
		///
		/// would return Customer, Rep and SLA history records.
		/// </summary>
		/// <param name="typesToInclude">An enum to determine which types of history entries are returned.</param>
		/// <param name="assetIdentifier">The asset to retrieve all history records from</param>
		/// <returns>A DataSet containing the requested history entries for the asset.</returns>
		public DataSet GetHistoryEntries(HistoryTypes typesToInclude, int assetIdentifier)
		{
			// Asset lookups pass an empty incident number.
			return GetHistoryEntries(typesToInclude, assetIdentifier, string.Empty);
		}

		private DataSet GetHistoryEntries(HistoryTypes typesToInclude, int assetIdentifier, string strIncidentNumber)
		{
			DataSet historyEntries;

			// NOTE:  Here we have a VERY IMPORTANT change.  Prior to this version of cSupport, the database would
			// allways return ALLLLLL the records, regardless of what was asked for.  This was a concern, because
			// in cases where an incident had lots of history, returning EVERYTHING would be very slow.
			// In this version, the history returned is dependent on the bitmap passed in as typesToInclude.
			int nHistoryTypesToInclude = 0;

			// Both @incidentNumber and @assetIdentifier are always sent, one of them empty or 0.
			das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.NChar, 10, strIncidentNumber);
			das.AddParameter("@assetIdentifier", ParameterDirection.Input, ParameterType.Int, 4, assetIdentifier);

			// AssetAudit takes priority. When its bit is set, only @includeAssetAuditHistory is
			// sent and the incident bits are ignored. For example, AssetAudit | IncidentRep sends
			// only the asset audit flag.
			if ((typesToInclude & HistoryTypes.AssetAudit) > 0)
			{
				das.AddParameter("@includeAssetAuditHistory", ParameterDirection.Input, ParameterType.Bit, 1, true);
			}
			else
			{
				// Each incident flag is sent only when its bit is set. Types not requested get no
				// parameter at all.
				if (nHistoryTypesToInclude > 0 || (typesToInclude & HistoryTypes.IncidentRep) > 0)
				{
					das.AddParameter("@includeRepHistory", ParameterDirection.Input, ParameterType.Bit, 1, true);
				}

				if (nHistoryTypesToInclude > 0 || (typesToInclude & HistoryTypes.IncidentCustomer) > 0)
				{
					das.AddParameter("@includeCustHistory", ParameterDirection.Input, ParameterType.Bit, 1, true);
				}

				if (nHistoryTypesToInclude > 0 || (typesToInclude & HistoryTypes.IncidentAudit) > 0)
				{
					das.AddParameter("@includeAuditHistory", ParameterDirection.Input, ParameterType.Bit, 1, true);
				}

				if (nHistoryTypesToInclude > 0 || (typesToInclude & HistoryTypes.IncidentSla) > 0)
				{
					das.AddParameter("@includeSlaHistory", ParameterDirection.Input, ParameterType.Bit, 1, true);
				}
			}

			das.Execute(CommandType.StoredProcedure, "GET_HISTORY_ENTRIES", "HISTORY_ENTRIES", out historyEntries);
			das.ClearParameters();

			return historyEntries;
		}

		/// <summary>
		/// Gets the "Entry" in the correct history table, given its ID.
		///
		/// historyType tells us which table to look in.
		/// </summary>
		/// <param name="historyType">The type of history record ("IncidentCust", "Bug", etc.)</param>
		/// <param name="strID">The ID of the history entry to return</param>
		/// <returns>A DataSet holding the history entry</returns>
		public DataSet GetHistoryEntryByID(HistoryTypes historyType, string strID)
		{
			// Only an empty string is rejected here. A null strID throws on the Equals call
			// itself.
			if (strID.Equals(""))
			{
				throw new ArgumentException("ID may not be blank", "strID");
			}

			DataSet returnVal;


			string strTableName;

			// Any type not listed falls back to REP_WORK_HISTORY.
			switch (historyType)
			{
				case HistoryTypes.IncidentAudit: strTableName = "INCIDENT_AUDIT_HISTORY"; break;
				case HistoryTypes.IncidentSla: strTableName = "INCIDENT_SLA_HISTORY"; break;
				case HistoryTypes.IncidentCustomer: strTableName = "CUSTOMER_WORK_HISTORY"; break;
				case HistoryTypes.IncidentRep: strTableName = "REP_WORK_HISTORY"; break;
				case HistoryTypes.AssetAudit: strTableName = "ASSET_AUDIT_HISTORY"; break;
				default: strTableName = "REP_WORK_HISTORY"; break;
			}

			// The table name comes only from the switch above, and the ID goes in as @historyID.
			// OWNER_NAME is 'System' when no rep matches ID_OWNER, the first name alone when LNAME
			// is NULL, and otherwise "first last".
			StringBuilder cmdText = new StringBuilder(@"SELECT *,
															CASE WHEN REPS.ID IS NULL
															THEN 'System'
															WHEN REPS.LNAME IS NULL
															THEN REPS.FNAME
															ELSE REPS.FNAME + ' ' + REPS.LNAME
															END AS 'OWNER_NAME' FROM ");
			cmdText.Append(strTableName);
			cmdText.Append(@" AS HISTORY
							LEFT OUTER JOIN REPS
							  ON REPS.ID = HISTORY.ID_OWNER WHERE HISTORY.ID = ");
			cmdText.Append("@historyID");

			das.AddParameter("@historyID", ParameterDirection.Input, ParameterType.NVarChar, 50, strID);
			// The result table is named after the history table that was queried.
			das.Execute(CommandType.Text, cmdText.ToString(), strTableName, out returnVal);
			das.ClearParameters();

			return returnVal;
		}

		/// <param name="historyType"></param>
		/// <param name="historyEntry"></param>
		public void SaveEntryToHistory(HistoryTypes historyType, HistoryEntryData historyEntry)
		{
			SaveEntryToHistory(historyType, historyEntry, false);
		}

		/// <param name="historyType"></param>
		/// <param name="historyEntry"></param>
		public void SaveEntryToHistory(HistoryTypes historyType, HistoryEntryData historyEntry, bool isSystemCreated)
		{
			// Entries that are blank after trimming are skipped without a call. A null Entry
			// throws on Trim.
			if (historyEntry.Entry.Trim().Length == 0)
			{
				return;
			}

			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, historyEntry.ID);
			das.AddParameter("@historyType", ParameterDirection.Input, ParameterType.NVarChar, 20, historyType);
			das.AddParameter("@dateCreated", ParameterDirection.Input, ParameterType.DateTime, 8, historyEntry.DateCreated);

			// Zero IDs and an empty incident number leave their parameters off.
			if (historyEntry.AssetIdentifier != 0)
			{
				das.AddParameter("@assetIdentifier", ParameterDirection.Input, ParameterType.Int, 4, historyEntry.AssetIdentifier);
			}

			if (historyEntry.IncidentNumber != string.Empty)
			{
                das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, historyEntry.IncidentNumber);
			}

			if (historyEntry.RepID != 0)
			{
				das.AddParameter("@repID", ParameterDirection.Input, ParameterType.Int, 4, historyEntry.RepID);
			}

			if (historyEntry.RepGroupID != 0)
			{
				das.AddParameter("@repGroupID", ParameterDirection.Input, ParameterType.Int, 4, historyEntry.RepGroupID);
			}

			// @isSystemCreated is sent only when true. False leaves it off.
			if (isSystemCreated)
			{
				das.AddParameter("@isSystemCreated", ParameterDirection.Input, ParameterType.Bit, 1, isSystemCreated);
			}

			// Entry, IsEditable and TimeWorked are always sent.
			das.AddParameter("@entry", ParameterDirection.Input, ParameterType.Text, 0, historyEntry.Entry);
			das.AddParameter("@isEditable", ParameterDirection.Input, ParameterType.Bit, 1, historyEntry.IsEditable);
			das.AddParameter("@timeWorked", ParameterDirection.Input, ParameterType.Int, 4, historyEntry.TimeWorked);

			das.Execute(CommandType.StoredProcedure, "SAVE_HISTORY_ENTRY");
			das.ClearParameters();
		}

		/// <summary>
		/// Deletes a history entry from the given work history table,
		/// with records that have the ID of intEntryID.
		/// </summary>
		/// <param name="intEntryID"></param>
		/// <param name="historyType"></param>
		public void DeleteWorkHistoryEntry(int intEntryID, HistoryTypes historyType)
		{
			// An ID of 0 means the entry was never saved, so there is nothing to delete.
			if (intEntryID == 0)
			{
				return;
			}

			string historyTable;
			string sql;

			// Same table mapping as GetHistoryEntryByID, including the REP_WORK_HISTORY fallback.
			switch (historyType)
			{
				case HistoryTypes.IncidentAudit: historyTable = "INCIDENT_AUDIT_HISTORY"; break;
				case HistoryTypes.IncidentSla: historyTable = "INCIDENT_SLA_HISTORY"; break;
				case HistoryTypes.IncidentCustomer: historyTable = "CUSTOMER_WORK_HISTORY"; break;
				case HistoryTypes.IncidentRep: historyTable = "REP_WORK_HISTORY"; break;
				case HistoryTypes.AssetAudit: historyTable = "ASSET_AUDIT_HISTORY"; break;
				default: historyTable = "REP_WORK_HISTORY"; break;
			}

			// The statement text is made only of the fixed table names above and an int formatted
			// by ToString. No parameters are added, so none need clearing.
			sql = "DELETE FROM " + historyTable + " WHERE \"ID\" = " + intEntryID.ToString();

			das.Execute(CommandType.Text, sql);
		}
	}
}
