/*
 * Deletes single UrgencyImpactMapping rows and searches for a different row that repeats a
 * mapping's urgency and impact pair. Both methods add their parameters to DataAccessService and
 * clear them in finally. The duplicate search also closes the reader it opened through the base
 * GetReader.
 */
using System.Data;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
  internal class UrgencyImpactMappingProvider : UrgencyImpactMappingProviderBase
  {
    internal void Delete(UrgencyImpactMapping urgencyImpactMapping)
    {
      this.ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping");

      // Removes the row whose ID matches the entity's Identifier, bound below.
      string sql = "DELETE FROM URGENCY_IMPACT_MAPPING WHERE ID = @identifier";

      try
      {
        this.DataAccessService.AddParameter("@identifier", UrgencyImpactMappingProviderBase.DataDefinitionsBase.IdentifierColumn, urgencyImpactMapping.Identifier);

        this.DataAccessService.Execute(CommandType.Text, sql.ToString());
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    internal override UrgencyImpactMapping GetDuplicateEntity(UrgencyImpactMapping urgencyImpactMapping, UrgencyImpactMappingLoadSpan loadSpan)
    {
      this.ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping", false);
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      StringBuilder whereClause = new StringBuilder();

      whereClause.Append("ID");
      whereClause.Append(" != @identifier ");

      try
      {
        this.DataAccessService.AddParameter("@identifier", UrgencyImpactMappingProviderBase.DataDefinitionsBase.IdentifierColumn, urgencyImpactMapping.Identifier);

        this.DataAccessService.AddParameter("@impactIdentifier", UrgencyImpactMappingProviderBase.DataDefinitionsBase.ImpactIdentifierColumn, urgencyImpactMapping.Impact.Identifier);

        whereClause.Append(" AND ");
        whereClause.Append("ID_IMPACT");
        whereClause.Append(" = @impactIdentifier");

        this.DataAccessService.AddParameter("@urgencyIdentifier", UrgencyImpactMappingProviderBase.DataDefinitionsBase.UrgencyIdentifierColumn, urgencyImpactMapping.Urgency.Identifier);

        whereClause.Append(" AND ");
        whereClause.Append("ID_URGENCY");
        whereClause.Append(" = @urgencyIdentifier");

        EntityQuery query = new EntityQuery();
        query.CustomWhereCondition = whereClause.ToString();

        reader = this.GetReader(loadSpan, query);

        // Only the first match is loaded, with no ordering applied, and the entity is built from
        // that row's ID column.
        if (reader != null && reader.Read())
        {
          UrgencyImpactMapping loadedUrgencyImpactMapping = new UrgencyImpactMapping(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

          return this.LoadFromReader(loadedUrgencyImpactMapping, reader);
        }

        return null;
      }
      finally
      {
        // Parameters are cleared and the reader closed whether a row was found, none was found, or
        // the query failed; no deadlock retry is made here.
        this.DataAccessService.ClearParameters();

        if (reader != null)
        {
          reader.Close();
        }
      }
    }

    internal class DataDefinitions : UrgencyImpactMappingProviderBase.DataDefinitionsBase
    {
    }
  }
}
