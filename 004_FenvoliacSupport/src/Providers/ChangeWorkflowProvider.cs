#region

using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Data access for ChangeWorkflow rows. Lookups by guid or change id search the WORKFLOW XML
	/// column, not a key column.
	/// </summary>
	internal class ChangeWorkflowProvider : ChangeWorkflowProviderBase
  {
    #region Data Definitions

    internal class DataDefinitions : DataDefinitionsBase
    {
    }

    #endregion

    #region Generated

    #region Delete

    /// <summary>
    ///   Deletes the specified ChangeWorkflow
    /// </summary>
    /// <param name="changeWorkflow">Item object to act as a reference.</param>
    internal void Delete(ChangeWorkflow changeWorkflow)
    {
      this.ValidateEntity(changeWorkflow, "changeWorkflow");

      string sql = "DELETE FROM CHANGE_WORKFLOWS WHERE ID = @identifier";

      try
      {
        // The parameter is added just before Execute, and the finally block clears it so the
        // shared DataAccessService starts empty for the next command.
        this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeWorkflow.Identifier);

        this.DataAccessService.Execute(CommandType.Text, sql);
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    #endregion

    #region GetBy Business Rules

    /// <summary>
    /// Gets an entity, based on the guid
    /// </summary>
    /// <param name="guid">The unique guid for the entity.</param>
    /// <param name="loadSpan">Load Span for the entity.</param>
    internal virtual ChangeWorkflow GetByGuid(Guid guid, ChangeWorkflowLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery entityQuery = new EntityQuery();
      // Matches any element in the XML whose Guid attribute equals the value. When several rows
      // match, the first row in the collection is returned.
      entityQuery.CustomWhereCondition = string.Format("{0}.exist('//*[@Guid=\"{1}\"]') = 1", "WORKFLOW", guid.ToString());

      Entities.Collections.ChangeWorkflowCollection collection = this.LoadCollection(loadSpan, entityQuery);
      // No match gives a new entity with identifier 0 rather than null, so callers check the
      // identifier.
      return (collection.Count > 0 ? collection[0] : new ChangeWorkflow(0, loadSpan));
    }

    /// <summary>
    /// Gets an entity, based on the change id
    /// </summary>
    /// <param name="identifier">The unique id for the entity.</param>
    /// <param name="loadSpan">Load Span for the entity.</param>
    internal ChangeWorkflow GetByChangeId(int identifier, ChangeWorkflowLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery entityQuery = new EntityQuery();
      // Same XPath pattern on the ChangeId attribute, using the id's decimal text; 42 gives
      // @ChangeId="42".
      entityQuery.CustomWhereCondition = string.Format("{0}.exist('//*[@ChangeId=\"{1}\"]') = 1", "WORKFLOW", identifier.ToString());

      Entities.Collections.ChangeWorkflowCollection collection = this.LoadCollection(loadSpan, entityQuery);
      return (collection.Count > 0 ? collection[0] : new ChangeWorkflow(0, loadSpan));
    }

    #endregion

		#endregion

	}
}
