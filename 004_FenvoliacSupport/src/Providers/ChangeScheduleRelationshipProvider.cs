namespace Fenvolia.cSupport.Providers
{
  using System.Data;
  using Fenvolia.Data.Access;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Providers.Generated;
  
  /// <summary>
  /// Manages Retrieval and Persistence of <see cref="ChangeScheduleRelationship"/> to and from the DataBase.
  /// </summary>
  internal class ChangeScheduleRelationshipProvider : ChangeScheduleRelationshipProviderBase
  {
    /// <summary>
    /// Removes an existing <see cref="ChangeScheduleRelationship"/> from the data source.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be removed.</param>
    internal void Delete(ChangeScheduleRelationship changeScheduleRelationship)
    {
      // Unlike Insert, Update and the loads, Delete has no deadlock retry, so any SqlException
      // reaches the caller. No affected-row count is checked here.
      ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");
      string deleteCommandFormattedString = "DELETE FROM {0} WHERE {1} = @identifier";
      string deleteCommand = string.Format(deleteCommandFormattedString, DataDefinitions.Table, DataDefinitions.Identifier);

      try
      {
        DataAccessService.AddParameter("@identifier", Providers.Generated.ChangeScheduleRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn, changeScheduleRelationship.Identifier);
        DataAccessService.Execute(CommandType.Text, deleteCommand.ToString());
      }
      finally
      {
        // Cleared even on failure so the next statement run through DataAccessService does not
        // carry this @identifier.
        DataAccessService.ClearParameters();
      }
    }

    #region Inner Classes

    /// <summary>
		/// Exposes properties and methods relating to data definitions for the <see cref="ChangeScheduleRelationship"/> class.
		/// </summary>
		internal class DataDefinitions : Providers.Generated.ChangeScheduleRelationshipProviderBase.DataDefinitionsBase
		{
		}
		#endregion
  }
}
