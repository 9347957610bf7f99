/*
 * Runs hand-written SQL for a single ServiceContractTemplate: deleting its row, deleting all of
 * its blocked dates, inserting one blocked date, and reading the blocked dates back. Each method
 * uses the same DataAccessService pattern. It adds parameters, executes the command, and clears
 * the parameters in a finally block, so every command starts with an empty parameter list. The
 * nested DataDefinitions supplies the blocked-dates table and column names used to build the SQL,
 * and the ColumnInfo values that type the parameters. Nothing here ties deleting a template to
 * deleting its blocked dates, so callers choose that order.
 */
namespace Fenvolia.cSupport.Providers
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Text;

	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	
	internal class ServiceContractTemplateProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractTemplateProviderBase
	{
		#region DataDefinitions
		/// <summary>
		/// Keeping the names in constants means the built SQL and the parameter bindings use the
		/// same spelling.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ServiceContractTemplateProviderBase.DataDefinitionsBase
		{
			public const string ServiceContractTemplateBlockedDatesTable = "SERVICE_CONTRACT_TEMPLATE_BLOCK_DATES";
			public const string ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifier = "ID_SERVICE_CONTRACT_TEMPLATE";
			public const string ServiceContractTemplateBlockedDatesDate = "DATE";

			public static readonly ColumnInfo ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifierColumnInfo = new ColumnInfo(ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo ServiceContractTemplateBlockedDatesDateColumnInfo = new ColumnInfo(ServiceContractTemplateBlockedDatesDate, ParameterType.DateTime, 4);

			public DataDefinitions() : base()
			{

			}
		}
		#endregion

		internal void Delete(ServiceContractTemplate serviceContractTemplate)
		{
			ValidateEntity( serviceContractTemplate, "serviceContractTemplate" );

			// The templates table is named literally here, while the blocked-dates commands build
			// their names from DataDefinitions.
			string commandText = "DELETE FROM SERVICE_CONTRACT_TEMPLATES WHERE ID = @identifier";
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractTemplate.Identifier);
					
				DataAccessService.Execute( CommandType.Text, commandText.ToString() );
			}
			finally
			{
				// Clearing in finally means a throw from Execute does not leave @identifier bound
				// for the next command.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Removes every blocked-date row for the template in one statement; a template with no
		/// blocked dates simply deletes zero rows.
		/// </summary>
		internal void DeleteBlockedDates(ServiceContractTemplate serviceContractTemplate)
		{
			string commandText = "DELETE FROM SERVICE_CONTRACT_TEMPLATE_BLOCK_DATES WHERE ID_SERVICE_CONTRACT_TEMPLATE = @serviceContractTemplateIdentifier";
			
			try
			{
				DataAccessService.AddParameter("@serviceContractTemplateIdentifier", DataDefinitions.ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifierColumnInfo, serviceContractTemplate.Identifier);
					
				DataAccessService.Execute( CommandType.Text, commandText.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Issues one INSERT per call, so passing the same date twice sends two inserts and leaves
		/// the outcome to the database.
		/// </summary>
		internal void AddBlockedDate(ServiceContractTemplate serviceContractTemplate, DateTime date)
		{
			// This formats to INSERT INTO
			// SERVICE_CONTRACT_TEMPLATE_BLOCK_DATES(ID_SERVICE_CONTRACT_TEMPLATE, DATE)
			// VALUES(@serviceContractTemplateIdentifier, @newDate).
			string commandText = String.Format("INSERT INTO {0}({1}, {2}) VALUES(@serviceContractTemplateIdentifier, @newDate)", DataDefinitions.ServiceContractTemplateBlockedDatesTable, DataDefinitions.ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifier, DataDefinitions.ServiceContractTemplateBlockedDatesDate);
			
			try
			{
				DataAccessService.AddParameter("@serviceContractTemplateIdentifier", DataDefinitions.ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifierColumnInfo, serviceContractTemplate.Identifier);
				DataAccessService.AddParameter("@newDate", DataDefinitions.ServiceContractTemplateBlockedDatesDateColumnInfo, date);
					
				DataAccessService.Execute( CommandType.Text, commandText.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal ArrayList GetBlockedDates(ServiceContractTemplate serviceContractTemplate)
		{
			ValidateEntity( serviceContractTemplate, "serviceContractTemplate" );

			// This builds SELECT DATE FROM SERVICE_CONTRACT_TEMPLATE_BLOCK_DATES WHERE
			// ID_SERVICE_CONTRACT_TEMPLATE = @serviceContractTemplateIdentifier, with no ORDER BY,
			// so the row order is not defined.
			StringBuilder commandText = new StringBuilder("SELECT ");
			commandText.Append(DataDefinitions.ServiceContractTemplateBlockedDatesDate);
			commandText.Append(" FROM ");
			commandText.Append(DataDefinitions.ServiceContractTemplateBlockedDatesTable);
			commandText.Append(" WHERE ");
			commandText.Append(DataDefinitions.ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifier);
			commandText.Append(" = @serviceContractTemplateIdentifier");
			
			ArrayList blockedDates = new ArrayList();
			// The reader is declared outside the try so the finally block can close it.
			IDataReader reader = null;
			
			try
			{
				DataAccessService.AddParameter("@serviceContractTemplateIdentifier", DataDefinitions.ServiceContractTemplateBlockedDatesServiceContractTemplateIdentifierColumnInfo, serviceContractTemplate.Identifier);
				
				DataAccessService.Execute( CommandType.Text, commandText.ToString(), out reader );

				// When Execute yields no reader, the method returns the empty list.
				if (reader != null)
				{
					while (reader.Read())
					{
						// Each row adds one element to the list, with DateTime.MinValue given to
						// the helper as its default value.
						blockedDates.Add(DataAccessHelper.GetValueFromReader(reader, DataDefinitions.ServiceContractTemplateBlockedDatesDate, DateTime.MinValue));
					}
				}
			}
			finally
			{
				// The reader is closed before the parameters are cleared, and both steps run even
				// if reading throws.
				if (reader != null)
				{
					reader.Close();
				}

				DataAccessService.ClearParameters();
			}
			
			return blockedDates;
		}
	}
}
