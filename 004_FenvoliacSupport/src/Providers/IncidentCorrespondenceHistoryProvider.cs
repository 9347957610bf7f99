using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class provides save, delete and similar method for the IncidentCorrespondenceHistory class.
	/// </summary>
	internal class IncidentCorrespondenceHistoryProvider : Fenvolia.cSupport.Providers.Generated.IncidentCorrespondenceHistoryProviderBase
	{
		#region Delete methods

		/// <summary>
		/// This method is used to delete an IncidentCorrespondenceHistory object from the database.
		/// </summary>
		/// <param name="incidentCorrespondenceHistory">An entity object.</param>
		internal void Delete(Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory)
		{
			// The entity is checked before its Identifier is read for the parameter.
			ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");

			// Removes every row whose ID matches the bound identifier.
			string commandText = "DELETE FROM INCIDENT_CORRESPONDENCE_HISTORY WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentCorrespondenceHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				// Cleared even when the delete fails, so the identifier does not carry over to the
				// next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Helper entities

		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.IncidentCorrespondenceHistoryProviderBase.DataDefinitionsBase
		{
			public DataDefinitions()
			{ }
		}

		#endregion
	}
}
