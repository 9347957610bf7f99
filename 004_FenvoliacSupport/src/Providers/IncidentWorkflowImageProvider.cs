using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Database access for <see cref="Fenvolia.cSupport.Entities.IncidentWorkflowImage"/> objects.
	/// </summary>
	internal class IncidentWorkflowImageProvider : Fenvolia.cSupport.Providers.Generated.IncidentWorkflowImageProviderBase
	{
		/// <summary>
		/// Deletes the given <see cref="Fenvolia.cSupport.Entities.IncidentWorkflowImage"/> from the database.
		/// </summary>
		/// <param name="incidentWorkflowImage">The <see cref="Fenvolia.cSupport.Entities.IncidentWorkflowImage"/> that is to be deleted.</param>
		internal void Delete(Fenvolia.cSupport.Entities.IncidentWorkflowImage incidentWorkflowImage)
		{
			// Validation sits outside the try, so a rejected entity adds no parameter and needs no
			// cleanup.
			ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");

			string sql = "DELETE FROM INCIDENT_WORKFLOW_IMAGES WHERE ID = @identifier";

			try
			{
				// The identifier is bound as a parameter rather than spliced into the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentWorkflowImage.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so @identifier never carries over into the next
				// command on DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		#region DataDefinitions
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.IncidentWorkflowImageProviderBase.DataDefinitionsBase
		{
			#region Constructors
			public DataDefinitions() { }
			#endregion
		}
		#endregion
	}
}
