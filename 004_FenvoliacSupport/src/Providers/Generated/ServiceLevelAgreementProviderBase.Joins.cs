/*
 * Turns a dotted property path on a service level agreement into SQL join clauses against the
 * APPROVAL_CYCLES table. Each of six foreign-key properties has its own prefix, join alias and ON
 * condition, and the shared joins list gathers the clauses without duplicates. After a prefix is
 * handled, the rest of the path and the new alias go to the approval cycle definitions, so joins
 * can chain through related tables.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
	{
        internal partial class DataDefinitionsBase
        {
            /// <summary>
            /// Appends join clauses to joins and returns nothing. A path that starts with none of
            /// the six prefixes leaves the list unchanged. A null path throws at the first
            /// StartsWith call. The innerJoin flag is passed down on each recursive call, so every
            /// nested join uses the same join type.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                // Set inside whichever prefix block matches and used as the parent alias for the
                // recursive call.
                string joinTableAlias = null;

                // With no alias, the joins hang off the base Table, so a top-level caller can pass
                // null or an empty string.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                // The six checks are separate ifs, not else-ifs, and each one tests the path as
                // earlier blocks have already shortened it.
                if (valueContainingPropertyName.StartsWith("ApprovalCycleToRunFirst."))
                {
                    // The alias is APPROVAL_CYCLES__ followed by the foreign-key column
                    // identifier. This lets the same table be joined once per relationship without
                    // alias clashes.
                    joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleToRunFirstIdentifier);
                    // The clause is added only if no existing entry contains the alias text.
                    // Asking for several fields under the same relationship therefore produces one
                    // join.
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        // Builds a clause such as " LEFT OUTER JOIN APPROVAL_CYCLES AS
                        // APPROVAL_CYCLES__<fk> ON <tableAlias>.<fk> =
                        // APPROVAL_CYCLES__<fk>.<Identifier>", with INNER replacing LEFT OUTER
                        // when innerJoin is true.
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ApprovalCycleToRunFirstIdentifier, Identifier));
                    }
                    // Replace removes every occurrence of the segment, not only the leading one.
                    // For example, "ApprovalCycleToRunFirst.Name" becomes "Name".
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycleToRunFirst.", String.Empty);
                    // The remaining path is resolved relative to the joined alias, so deeper
                    // segments join onto APPROVAL_CYCLES__<fk> rather than onto this table.
                    ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("ApprovalCycleEntityCheckDefault."))
                {
                    joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleEntityCheckDefaultIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ApprovalCycleEntityCheckDefaultIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycleEntityCheckDefault.", String.Empty);
                    ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("ApprovalCycleToRunLast."))
                {
                    joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleToRunLastIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ApprovalCycleToRunLastIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycleToRunLast.", String.Empty);
                    ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                // Because StartsWith matches from the first character, the Change-prefixed
                // properties do not match the earlier blocks, and each gets its own alias.
                if (valueContainingPropertyName.StartsWith("ChangeApprovalCycleToRunFirst."))
                {
                    joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ChangeApprovalCycleToRunFirstIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ChangeApprovalCycleToRunFirstIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalCycleToRunFirst.", String.Empty);
                    ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("ChangeApprovalCycleEntityCheckDefault."))
                {
                    joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ChangeApprovalCycleEntityCheckDefaultIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ChangeApprovalCycleEntityCheckDefaultIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalCycleEntityCheckDefault.", String.Empty);
                    ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("ChangeApprovalCycleToRunLast."))
                {
                    joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ChangeApprovalCycleToRunLastIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ChangeApprovalCycleToRunLastIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalCycleToRunLast.", String.Empty);
                    // This is the last prefix check. A path that does not match here adds no
                    // further joins.
                    ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }
	}
}
