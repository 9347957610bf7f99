/*
 * Deletes one SOFTWARE_LICENSE_AUDIT_HISTORY row by its identifier through the shared
 * DataAccessService, binding the identifier as a command parameter and clearing the parameters
 * afterwards.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for the SoftwareLicenseAuditHistory entity.
	/// </summary>
	internal class SoftwareLicenseAuditHistoryProvider : Fenvolia.cSupport.Providers.Generated.SoftwareLicenseAuditHistoryProviderBase
	{

		/// <summary>
		/// Deletes a row from the SOFTWARE_LICENSE_AUDIT_HISTORY table.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">Entity that is to be deleted.</param>
		internal void Delete(SoftwareLicenseAuditHistory softwareLicenseAuditHistory)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");

			String deleteString = String.Concat("DELETE FROM SOFTWARE_LICENSE_AUDIT_HISTORY WHERE ID = @identifier");
			try
			{
				// The name "@identifier" must match the placeholder in deleteString.
				DataAccessService.AddParameter("@identifier",SoftwareLicenseAuditHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, softwareLicenseAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteString.ToString());
			}
			finally
			{
				// Parameters live on the shared DataAccessService, so clearing them in finally
				// stops this one from carrying into the next command, even when Execute throws.
				DataAccessService.ClearParameters();
			}
		}

		#region Data Definitions class

		/// <summary>
		/// The collection provider's DataDefinitions derives from this class.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.SoftwareLicenseAuditHistoryProviderBase.DataDefinitionsBase
		{
		}

		#endregion

	}
}
