#region

using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Adds delete and XML-based lookups to the generated definition provider.
	/// </summary>
	internal class ChangeWorkflowDefinitionProvider : ChangeWorkflowDefinitionProviderBase
  {
    #region Data Definitions

    internal class DataDefinitions : DataDefinitionsBase
    {
    }

    #endregion

    #region Generated

    #region Delete

    /// <summary>
    ///   Deletes the specified ChangeWorkflowDefinition
    /// </summary>
    /// <param name="changeWorkflowDefinition">Item object to act as a reference.</param>
    internal void Delete(ChangeWorkflowDefinition changeWorkflowDefinition)
    {
      this.ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");

      string sql = string.Format("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitions.Table, DataDefinitions.Identifier);

      try
      {
        // The parameter is cleared in finally so the shared DataAccessService is empty for the
        // next command.
        this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeWorkflowDefinition.Identifier);

        this.DataAccessService.Execute(CommandType.Text, sql.ToString());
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
    internal virtual ChangeWorkflowDefinition GetByGuid(Guid guid, ChangeWorkflowDefinitionLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery entityQuery = new EntityQuery();
      // Matches any element anywhere in the WORKFLOW XML whose Guid attribute equals the value.
      // When several rows match, the first row in the collection wins.
      entityQuery.CustomWhereCondition = string.Format("{0}.exist('//*[@Guid=\"{1}\"]') = 1", DataDefinitions.Workflow, guid.ToString());

      Entities.Collections.ChangeWorkflowDefinitionCollection collection = this.LoadCollection(loadSpan, entityQuery);
      // No match gives a new entity with identifier 0, not null.
      return (collection.Count > 0 ? collection[0] : new ChangeWorkflowDefinition(0, loadSpan));
    }

    /// <summary>
    /// Gets a workflow definition from a template id in the XML filter.
    /// </summary>
    /// <param name="templateId">The identifier of the template.</param>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    internal virtual ChangeWorkflowDefinition GetByTemplateId(int templateId, ChangeWorkflowDefinitionLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery entityQuery = new EntityQuery();
      // Only WorkflowItem elements directly under a WorkflowItems element count; templateId 7
      // matches @TemplateId="7".
      entityQuery.CustomWhereCondition = string.Format("{0}.exist('//WorkflowItems/WorkflowItem[@TemplateId=\"{1}\"]') = 1", DataDefinitions.Workflow, templateId.ToString());

      Entities.Collections.ChangeWorkflowDefinitionCollection collection = this.LoadCollection(loadSpan, entityQuery);
      // As with GetByGuid, no match returns identifier 0, and the first of several matches wins.
      return (collection.Count > 0 ? collection[0] : new ChangeWorkflowDefinition(0, loadSpan));
    }

    #endregion

		#endregion
	}
}
