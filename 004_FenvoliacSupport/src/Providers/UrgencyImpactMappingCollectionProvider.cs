/*
 * Loads collections of UrgencyImpactMapping entities through the base LoadCollection, with each
 * Get building an EntityQuery whose custom where condition names the columns directly. The Impact
 * and Urgency filters bind their identifiers as DataAccessService parameters before loading and
 * clear them in a finally block. The placeholders in the where text must therefore match the
 * parameter names that are added.
 */
using System;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
  internal class UrgencyImpactMappingCollectionProvider : UrgencyImpactMappingProviderBase
  {
    internal UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      StringBuilder whereClause = new StringBuilder();
      // Returns only rows whose PENDING_DELETION is not 1. Rows where it is NULL also drop out,
      // because a comparison with NULL is not true. The filtered overloads below do not add this
      // condition.
      whereClause.Append("PENDING_DELETION");
      whereClause.Append(" != 1");

      EntityQuery query = new EntityQuery();
      query.CustomWhereCondition = whereClause.ToString();

      return base.LoadCollection(loadSpan, query);
    }

    /// <summary>
    /// A null query throws ArgumentNullException; otherwise the query is passed on unchanged.
    /// </summary>
    internal UrgencyImpactMappingCollection Get(EntityQuery query, UrgencyImpactMappingLoadSpan loadSpan)
    {
      if (query == null)
      {
        throw new ArgumentNullException("query");
      }

      this.ValidateLoadSpan(loadSpan, "loadSpan");

      return base.LoadCollection(loadSpan, query);
    }

    public UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan, Impact impact)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery query = new EntityQuery();
      query.CustomWhereCondition = string.Format("{0} = @id_impact", "ID_IMPACT");

      try
      {
        this.DataAccessService.AddParameter("@id_impact", UrgencyImpactMappingProviderBase.DataDefinitionsBase.ImpactIdentifierColumn, impact.Identifier);

        return base.LoadCollection(loadSpan, query);
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    public UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan, Urgency urgency)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery query = new EntityQuery();
      query.CustomWhereCondition = string.Format("{0} = @id_urgency", "ID_URGENCY");

      try
      {
        this.DataAccessService.AddParameter("@id_urgency", UrgencyImpactMappingProviderBase.DataDefinitionsBase.UrgencyIdentifierColumn, urgency.Identifier);

        return base.LoadCollection(loadSpan, query);
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Both conditions must hold: urgency 2 and impact 3 give only rows where ID_URGENCY = 2 AND
    /// ID_IMPACT = 3.
    /// </summary>
    public UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan, Urgency urgency, Impact impact)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery query = new EntityQuery();
      query.CustomWhereCondition = string.Format("{0} = @id_urgency AND {1} = @id_impact", "ID_URGENCY", "ID_IMPACT");

      try
      {
        this.DataAccessService.AddParameter("@id_urgency", UrgencyImpactMappingProviderBase.DataDefinitionsBase.UrgencyIdentifierColumn, urgency.Identifier);
        this.DataAccessService.AddParameter("@id_impact", UrgencyImpactMappingProviderBase.DataDefinitionsBase.ImpactIdentifierColumn, impact.Identifier);

        return base.LoadCollection(loadSpan, query);
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Adds no members and only inherits the column definitions.
    /// </summary>
    private class DataDefinitions : UrgencyImpactMappingProvider.DataDefinitions
    {
    }
  }
}
