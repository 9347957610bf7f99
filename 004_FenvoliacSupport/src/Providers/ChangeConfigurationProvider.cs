using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// Data Retrieval/Modification class for the ChangeConfigurationProvider Class
  /// </summary>
  internal class ChangeConfigurationProvider : ChangeConfigurationProviderBase
  {
    #region Deletes

    /// <summary>
    /// Delete provided <see cref="ChangeConfiguration"/> from the database.
    /// </summary>
    /// <param name="changeConfiguration">The Change Configuration to be deleted.</param>
    internal void Delete(ChangeConfiguration changeConfiguration)
    {
      // Validation happens before the try, which is safe because no parameter has been added yet.
      ValidateEntity(changeConfiguration, "changeConfiguration");

      string sql = "DELETE FROM CONFIG_CHANGE WHERE ID = @identifier";

      try
      {
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeConfiguration.Identifier);

        DataAccessService.Execute(CommandType.Text, sql);
      }
      finally
      {
        // Runs even if Execute throws, so @identifier never stays on DataAccessService for a later
        // command.
        DataAccessService.ClearParameters();
      }
    }
    #endregion

    #region DataDefinitions

    internal class DataDefinitions : DataDefinitionsBase
    {
    }
    #endregion
  }
}
