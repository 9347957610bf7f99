using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods to load, and save <see cref="ServiceContractAuditHistory"/> entities from and to the
	/// database.
	/// </summary>
	internal class ServiceContractAuditHistoryProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractAuditHistoryProviderBase
	{
		#region Methods

		/// <summary>
		/// Deletes a <see cref="ServiceContractAuditHistory" /> instance from the data source.
		/// </summary>
		/// <param name="serviceContractAuditHistory">The <see cref="ServiceContractAuditHistory" /> 
		/// instance to delete (required).</param>
		/// <exception cref="cSupport.Entities.EntityNotFoundException"><para><paramref 
		/// name="serviceContractAuditHistory" /> has a <see cref="EntityBase.Identifier">Identifier</see> 
		/// value less than or equal to zero.</para>
		/// <para>-or-</para>
		/// <para>The row identified by <paramref name="serviceContractAuditHistory" /> could not be 
		/// located in the data source. Either the row was deleted by another process or a database 
		/// related exception was encountered.</para></exception>
		/// <exception cref="FaultException">The web service was unable to process the 
		/// request.</exception>
		internal void Delete(ServiceContractAuditHistory serviceContractAuditHistory)
		{
			// The entity is checked before any parameter is added. Per the contract above, an
			// identifier of zero or less raises EntityNotFoundException.
			this.ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");

			// The identifier is bound as a parameter and never concatenated into the statement.
			string deleteStatement = "DELETE FROM SERVICE_CONTRACT_AUDIT_HISTORY WHERE ID = @identifier";
			try
			{
				// This name must match @identifier in the statement.
				this.DataAccessService.AddParameter("@identifier", 
					DataDefinitions.IdentifierColumn, 
					serviceContractAuditHistory.Identifier);
				
				// Calling ToString on a string returns the same text.
				this.DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());
			}
			finally
			{
				// Parameters are cleared even if the delete fails, so @identifier does not carry
				// over to the next command.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Nested Types
		/// <summary>
		/// Provides metadata associated with the SERVICE_CONTRACT_AUDIT_HISTORY
		/// database table.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ServiceContractAuditHistoryProviderBase.DataDefinitionsBase
		{
		}
		#endregion 
	}
}
