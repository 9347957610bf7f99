#region Using Directives

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	#region ServiceLevelAgreementProvider
	/// <summary>
	/// Provides data access methods for persisting <see cref="ServiceLevelAgreement"/>  entities.
	/// </summary>
	internal class ServiceLevelAgreementProvider : ServiceLevelAgreementProviderBase
	{
		#region Delete
		/// <summary>
		/// Deletes the <see cref="ServiceLevelAgreement"/> from the database.
		/// </summary>
		/// <param name="serviceLevelAgreement">The entity to be deleted.</param>
		/// <exception cref="ArgumentNullException"><c>serviceLevelAgreement</c> is <b>null</b>.</exception>
		internal void Delete(ServiceLevelAgreement serviceLevelAgreement)
		{
			ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

			string sql = "DELETE FROM SLA WHERE ID = @identifier";
			
			try
			{
				// The parameter lives on the shared DataAccessService, so it is cleared in finally
				// even if Execute throws.
				DataAccessService.AddParameter("@identifier", ServiceLevelAgreementProvider.DataDefinitions.IdentifierColumn, serviceLevelAgreement.Identifier);
				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion Delete

		#region Get Methods

		#region Get Blocked Dates for SLA
		/// <summary>
		/// Gets all blocked dates associated with <see cref="ServiceLevelAgreement"/> from the database.
		/// </summary>
		/// <param name="serviceLevelAgreement">The <see cref="ServiceLevelAgreement"/> for which to return associated blocked dates.</param>
		/// <returns>An <see cref="ArrayList"/> of date/times.</returns>
		/// <exception cref="ArgumentNullException">
		///		<B>serviceLevelAgreement</B> is <B>null</B>.
		/// </exception>
		internal ArrayList GetBlockedDates(ServiceLevelAgreement serviceLevelAgreement)
		{
			ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

			// Builds "SELECT DATE FROM SLA_BLOCK_DATES WHERE ID_SLA = @slaIdentifier". There is no
			// ORDER BY, so the dates come in whatever order the database returns them.
			StringBuilder sql = new StringBuilder("SELECT ");
			sql.Append(ServiceLevelAgreementProvider.DataDefinitions.SlaBlockedDatesDate);
			sql.Append(" FROM ");
			sql.Append(ServiceLevelAgreementProvider.DataDefinitions.SlaBlockedDatesTable);
			sql.Append(" WHERE ");
			sql.Append(ServiceLevelAgreementProvider.DataDefinitions.SlaBlockedDatesSlaIdentifier);
			sql.Append(" = @slaIdentifier");
			
			// Created before the query, so an agreement with no blocked dates, or a null reader,
			// gives an empty list rather than null.
			ArrayList dates = new ArrayList();

			IDataReader reader = null;
			try
			{
                DataAccessService.AddParameter("@slaIdentifier", ServiceLevelAgreementProvider.DataDefinitions.SlaBlockedDatesSlaIdentifierColumnInfo, serviceLevelAgreement.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString(), out reader);

				if (reader != null)
				{
					while (reader.Read() == true)
					{
						// DateTime.MinValue is the fallback handed to GetValueFromReader. The cast
						// needs the returned value to be a DateTime.
						dates.Add(DataAccessHelper.GetValueFromReader(reader, ServiceLevelAgreementProvider.DataDefinitions.SlaBlockedDatesDate, DateTime.MinValue));
					}
				}
			}
			finally
			{
				// The reader is closed before the parameters are cleared, even when reading
				// throws.
				if (reader != null)
				{
					reader.Close();
				}

				DataAccessService.ClearParameters();
			}

			return dates;
		}
		#endregion Get Blocked Dates for SLA
		#endregion Get Methods

		#region ServiceLevelAgreementProvider.DataDefinitions
		/// <summary>
		/// Contains definitions which are specific to the <see cref="ServiceLevelAgreementProvider"/> class.
		/// </summary>
		internal class DataDefinitions : Generated.ServiceLevelAgreementProviderBase.DataDefinitionsBase
		{
			public const string SlaBlockedDatesTable = "SLA_BLOCK_DATES";
			public const string SlaBlockedDatesSlaIdentifier = "ID_SLA";
			public const string SlaBlockedDatesDate = "DATE";
			
			public static readonly ColumnInfo SlaBlockedDatesSlaIdentifierColumnInfo = new ColumnInfo(ServiceLevelAgreementProvider.DataDefinitions.SlaBlockedDatesSlaIdentifier, ParameterType.Int);
		}
		#endregion
	}
	#endregion
}
