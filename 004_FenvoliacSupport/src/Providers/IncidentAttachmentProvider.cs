/*
 * Deletes one incident attachment row, matched by its identifier, through a parameterized SQL text
 * command on the shared DataAccessService. The parameter is added just before execution and
 * removed afterwards.
 */
namespace Fenvolia.cSupport.Providers
{
  using System.Data;

  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Providers.Generated;


  internal class IncidentAttachmentProvider : IncidentAttachmentProviderBase
  {
    internal void Delete(IncidentAttachment incidentAttachment)
    {
      this.ValidateEntity(incidentAttachment, "incidentAttachment");

      const string declaration = @"DELETE FROM INCIDENT_ATTACHMENTS WHERE ID = @identifier";
      
      try
      {
        this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentAttachment.Identifier);
        DataAccessService.Execute(CommandType.Text, declaration.ToString());
      }
      finally
      {
        // Runs even when Execute throws, so the @identifier parameter never remains on the service
        // for its next command.
        DataAccessService.ClearParameters();
      }
    }

    internal class DataDefinitions : DataDefinitionsBase
    {
    }
  }
}
