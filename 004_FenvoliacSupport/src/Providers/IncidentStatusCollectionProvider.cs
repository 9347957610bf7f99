/*
 * Loads collections of incident statuses by building SQL filter text that LoadCollection receives
 * through an EntityQuery's CustomWhereCondition. Each Get overload can leave out rows whose
 * PENDING_DELETION column equals 1. One overload narrows a query supplied by the caller. Another
 * selects by a set of type flags, which AppendTypeWhereClause turns into OR-joined TYPE
 * comparisons, optionally followed by ordering on POSITION.
 */
using System;
using System.Text;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class can be used to perform operations
	/// on the <see cref="IncidentStatusCollection"/> class.
	/// </summary>
	internal class IncidentStatusCollectionProvider : IncidentStatusProviderBase
	{
		internal IncidentStatusCollection Get( IncidentStatusLoadSpan loadSpan,
			bool includePendingDeletion )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// Stays null when pending-deletion rows are wanted, so LoadCollection is given no
			// filter at all.
			EntityQuery query = null;

			if ( !includePendingDeletion )
			{
				query = new EntityQuery();
				query.CustomWhereCondition = string.Format( " {0}.{1} != 1 ",
					"INCIDENT_STATUSES",
					"PENDING_DELETION" );
			}

			return LoadCollection( loadSpan, query );
		}

		internal IncidentStatusCollection Get( EntityQuery query,
			IncidentStatusLoadSpan loadSpan,
			bool includePendingDeletion )
		{
			if ( query == null )
			{
				throw new ArgumentNullException( "query" );
			}
			ValidateLoadSpan( loadSpan, "loadSpan" );

			if ( !includePendingDeletion )
			{
				string whereClause = string.Format( " {0}.{1} != 1 ",
					"INCIDENT_STATUSES",
					"PENDING_DELETION" );

				// The caller's condition is wrapped in parentheses so that an OR inside it cannot
				// bind across the added AND; the caller's query object itself is changed in place.
				if ( query.CustomWhereCondition.Length > 0 )
				{
					query.CustomWhereCondition = string.Format( "({0}) AND {1}",
						query.CustomWhereCondition,
						whereClause );
				}
				else
				{
					query.CustomWhereCondition = whereClause;
				}
			}

			return LoadCollection( loadSpan, query );
		}

        public IncidentStatusCollection Get(IncidentStatusLoadSpan loadSpan, IncidentStatusTypes types, bool includePendingDeletion, bool orderByPosition)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The opening parenthesis groups the OR-joined type tests, so the pending-deletion AND
            // added later applies to all of them.
            StringBuilder whereClause = new StringBuilder("(");

            bool hasAddedType = false;
            // Each call writes one flag's test only if that flag is set in types. The returned
            // value carries forward whether anything has been written yet, so only the second and
            // later tests get an OR prefix.
            hasAddedType = AppendTypeWhereClause(whereClause, types, IncidentStatusTypes.Removed, hasAddedType);
            hasAddedType = AppendTypeWhereClause(whereClause, types, IncidentStatusTypes.Closed, hasAddedType);
            hasAddedType = AppendTypeWhereClause(whereClause, types, IncidentStatusTypes.Resolved, hasAddedType);
            hasAddedType = AppendTypeWhereClause(whereClause, types, IncidentStatusTypes.Pending, hasAddedType);
            hasAddedType = AppendTypeWhereClause(whereClause, types, IncidentStatusTypes.Open, hasAddedType);

            whereClause.Append(")");
            if (includePendingDeletion == false)
            {
                whereClause.Append(" AND ");
                whereClause.Append("PENDING_DELETION");
                whereClause.Append(" != 1");
            }

            if (orderByPosition == true)
            {
                // The ORDER BY goes inside the where-condition text after every filter, so it must
                // stay the last thing appended.
                whereClause.AppendFormat(" ORDER BY {0} ASC", "POSITION");
            }

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            return LoadCollection( loadSpan, query );
        }

        /// <summary>
        /// Tests one flag with a bitwise AND. When the flag is set, it writes TYPE = the flag's
        /// integer value and returns true; otherwise it returns the incoming value unchanged. For
        /// types = Closed | Open: Removed returns false, Closed writes without OR and returns true,
        /// and Open then writes " OR TYPE = ...".
        /// </summary>
        private bool AppendTypeWhereClause(StringBuilder whereClause, IncidentStatusTypes types, IncidentStatusTypes type, bool appendOrStatement) 
        {
            if ((types & type) > 0) 
            {
                if (appendOrStatement) 
                {
                    whereClause.Append(" OR "); 
                }

                whereClause.Append("TYPE = "); 
                whereClause.Append((int)type);
                return true;
            }

            return appendOrStatement;
        }

		#region Data Definitions

		/// <summary>
		/// Adds nothing to the inherited definitions.
		/// </summary>
		private class DataDefinitions : IncidentStatusProvider.DataDefinitions
		{
		}

		#endregion
	}
}
