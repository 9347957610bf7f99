using System.Collections.Concurrent;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{

/// &lt;summary&gt;
/// Manages data persistence operations for Acknowledgment entities in the cSupport system. Provides deletion of acknowledgment records from the underlying data source
/// &lt;/summary&gt;
internal class AcknowledgmentProvider : AcknowledgmentProviderBase
{
#region Nested Types
    internal class DataDefinitions : AcknowledgmentProviderBase.DataDefinitionsBase
    {
    }
#endregion
#region Delete Methods
    internal void Delete(Acknowledgment acknowledgment)
    {
        // Validation runs before any parameter is added, so a rejected entity leaves the service's
        // parameters untouched.
        this.ValidateEntity(acknowledgment, "acknowledgment");
        string commandText = "DELETE FROM ACKNOWLEDGMENTS WHERE ID = @identifier";

        try
        {
            // The identifier is bound as a parameter typed by the identifier column, not placed in
            // the SQL text.
            this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, acknowledgment.Identifier);
            this.DataAccessService.Execute(CommandType.Text, commandText.ToString());
        }
        finally
        {
            // Runs even when Execute throws, so @identifier does not linger into the service's
            // next command.
            this.DataAccessService.ClearParameters();
        }
    }
#endregion
}
}
