/*
 * Deletes one incident template attachment row by its identifier. The identifier is bound as a
 * parameter on the shared DataAccessService, and the finally block clears it so none is left
 * behind, even when the delete fails.
 */
#pragma warning disable 1591
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class IncidentTemplateAttachmentProvider : IncidentTemplateAttachmentProviderBase
	{
		internal void Delete(IncidentTemplateAttachment incidentTemplateAttachment)
		{
			ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");

			string deleteSql = "DELETE FROM INCIDENT_TEMPLATES_ATTACHMENTS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentTemplateAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteSql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// The collection provider's private DataDefinitions derives from this nested class.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			public DataDefinitions()
			{
			}
		}
	}
}
#pragma warning restore 1591
