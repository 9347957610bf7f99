namespace Fenvolia.cSupport.Providers.Generated {
    using System;
    using System.Data.SqlClient;
    using System.Data.Common;
    using System.Text;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;

    /// <summary>
    /// This class is the base class for any <see cref="ServiceLevelAgreementProviderBase"/> implementation.
    /// </summary>
    abstract partial class ServiceLevelAgreementProviderBase : ProviderBase {
        /// <summary>
        /// Gets the SELECT clause for a SELECT SQL statement.
        /// </summary>
        /// <param name="loadSpan">
        /// The expressions of the SELECT clause.
        /// </param>
        /// <param name="entityQuery">
        /// The <see cref="EntityQuery"/> instance applies a filter to the returned entities.
        /// </param>
        /// <returns>
        /// A string that represents the SELECT clause of a SELECT SQL statement.
        /// </returns>
        protected string GetSelectStatement(ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            StringBuilder selectStatement = new StringBuilder("SELECT ");

            String columnsToSelect = GetColumnsToSelect(loadSpan);
            selectStatement.Append(columnsToSelect);

            // A null entityQuery yields an unfiltered, unsorted and unpaged SELECT.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    // ROW_NUMBER requires an ORDER BY, so SLA.ID is used when the caller gave no
                    // sort expression.
                    selectStatement.Append(String.Format("{0}.{1}", "SLA", "ID"));
                }
                else
                {
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                selectStatement.Append(") as RowNum");
            }

            selectStatement.AppendFormat(" FROM {0} ", "SLA");

            if (entityQuery != null)
            {
                // Create Join Statment from the where and sort clauses 
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                // Create Where statement
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            //user specifed sort expression but not paging
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                // When paging, the sort is applied inside ROW_NUMBER instead, so ORDER BY is added
                // only for unpaged queries.
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            //user specified paging - wrap the row_number
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // When paging, the whole statement becomes a derived table so the outer query can
                // filter on RowNum, which cannot be referenced in the inner WHERE clause.
                selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based and BETWEEN is inclusive, so StartRowIndex 20 with
                // MaximumRows 10 returns RowNum 21 through 30.
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
                    "SLA",
                    (entityQuery.StartRowIndex + 1).ToString(),
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }
    }
}
