/*
 * Deletes work history rows and fetches the newest history entry for a change. Both operations
 * bind their SQL parameters on the shared DataAccessService and clear them in a finally block, so
 * parameters never carry over to the next command, even when execution throws.
 */
using System;
using Fenvolia;
using System.Data;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeCustomerWorkHistoryProvider : ChangeCustomerWorkHistoryProviderBase
	{
		#region Internal Class DataDefinitions

		/// <summary>
		/// Summary description for DataDefinitions.
		/// </summary>
		internal class DataDefinitions : ChangeCustomerWorkHistoryProviderBase.DataDefinitionsBase
		{
			public DataDefinitions()
			{
			}
		}

		#endregion

		/// <summary>
		/// Deletes the specified ChangeCustomerWorkHistory from the DataSource.
		/// </summary>
		/// <param name="changeCustomerWorkHistory">The entity to delete from the DataSource</param>
		internal void Delete(ChangeCustomerWorkHistory changeCustomerWorkHistory)
		{
			ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");

			// The row is matched only by its ID column, bound to the entity's Identifier below.
			string deleteStr = "DELETE FROM CHANGE_CUSTOMER_WORK_HISTORY WHERE ID = @identifier";

			try
			{

				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeCustomerWorkHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteStr.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the latest Entry
		/// </summary>
		/// <param name="loadSpan">Defines which members of ChangeCustomerWorkHistory to eagerload</param>
		/// <param name="change">The change.</param>
		/// <returns>A single entity. If none exist an empty one is returned</returns>
		internal ChangeCustomerWorkHistory GetLatestEntry(ChangeCustomerWorkHistoryLoadSpan loadSpan,
			Change change)
		{
			// Every row the reader returns is collected here. Only the first is used later.
			ChangeCustomerWorkHistoryCollection entities = new ChangeCustomerWorkHistoryCollection();

			try
			{
				EntityQuery q = new EntityQuery();
				// Sorting by DT_CREATED descending puts the most recently created entry first.
				q.CustomWhereCondition = String.Format(" {0} = @number ORDER BY {1} DESC",
					"CHANGE_NUMBER", "DT_CREATED");
				// change must not be null, since its Number is read here.
				DataAccessService.AddParameter("@number", DataDefinitions.ChangeNumberColumn, change.Number);

				string query = this.GetSelectStatement(loadSpan, q);
				query.Insert(6, " TOP(1) ");

				IDataReader reader = null;
				DataAccessService.Execute(CommandType.Text, query, out reader);

				try
				{
					// An empty result skips loading entirely, leaving the collection empty.
					if ((reader != null) && (reader.Read()))
					{
						entities.IsLoading = true;

						ChangeCustomerWorkHistory entity = null;
						do
						{
							// The ID column is read with 0 as its default value.
							entity = new ChangeCustomerWorkHistory(DataAccessHelper.GetValueFromReader<int>(reader, "ID", 0), loadSpan);
							entities.Add(this.LoadFromReader(entity, reader));
						}
						while (reader.Read());

						entities.IsLoading = false;
					}
				}
				finally
				{
					if (null != reader)
					{
						reader.Close();
					}
				}

				// Because of the descending sort, index 0 is the newest entry.
				if (entities.Count > 0) { return entities[0]; }
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// When there are no rows, a new empty entity is returned instead of null.
			return new ChangeCustomerWorkHistory();
		}
	}
}
