using System;
using System.Text;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Builds SQL conditions on the CHANGE_TYPES table for collection loads. Rows whose
    /// PENDING_DELETION equals 1 are left out unless the caller asks for them.
    /// </summary>
    internal class CustomChangeTypeCollectionProvider : CustomChangeTypeProviderBase
    {
        #region Private class DataDefinitions

        private class DataDefinitions : CustomChangeTypeProvider.DataDefinitions
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads all the entities and a collection that matched the specified
        /// query.
        /// </summary>
        /// <param name="loadSpan">
        /// LoadSpan that will be used to load the entity's collections.
        /// </param>
        /// <param name="includePendingDeletion">
        /// Indicates wheter the change types that are pending 
        /// deletion should be returned or not.
        /// </param>
        internal CustomChangeTypeCollection Get(
            CustomChangeTypeLoadSpan loadSpan,
            bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Stays null when pending deletion rows are wanted, so LoadCollection gets no query at
            // all.
            EntityQuery query = null;

            // Set the predicte expression fo the query to returned the types
            // that are not pending deletion.
            if (!includePendingDeletion)
            {
                query = new EntityQuery();
                query.CustomWhereCondition = string.Format(
                    " {0}.{1} != 1 ",
                    "CHANGE_TYPES",
                    "PENDING_DELETION");
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads all the entities and a collection that matched the specified
        /// query.
        /// </summary>
        /// <param name="query">
        /// Query expression that will be used to load the entities.
        /// </param>
        /// <param name="loadSpan">
        /// LoadSpan that will be used to load the entity's collections.
        /// </param>
        /// <param name="includePendingDeletion">
        /// Indicates wheter the change types that are pending 
        /// deletion should be returned or not.
        /// </param>
        internal CustomChangeTypeCollection Get(
            EntityQuery query,
            CustomChangeTypeLoadSpan loadSpan,
            bool includePendingDeletion)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            // Get a predicate expression to indicate that the change types
            // that are pending deletion should be returned
            if (!includePendingDeletion)
            {
                string statement = string.Format(
                    " {0}.{1} != 1 ",
                    "CHANGE_TYPES",
                    "PENDING_DELETION");

                // If the passed proedicate expression is specified, 
                // we must combine it with the pending deletion predicate
                // expression, otherwise just use the pending deletion predicate
                // expression
                if (query.CustomWhereCondition.Length > 0)
                {
                    // The caller's query object is changed in place. Passing the same query to a
                    // second call appends the pending deletion condition again.
                    query.CustomWhereCondition = string.Format(
                        "({0}) AND {1}",
                        query.CustomWhereCondition,
                        statement);
                }
                else
                {
                    query.CustomWhereCondition = statement;
                }
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads all the entities and a collection that matched the specified
        /// change types.
        /// </summary>
        /// <param name="types">
        /// Types of change type that will be returned.
        /// </param>
        /// <param name="loadSpan">
        /// LoadSpan that will be used to load the entity's collections.
        /// </param>
        /// <param name="includePendingDeletion">
        /// Indicates wheter the change types that are pending 
        /// deletion should be returned or not.
        /// </param>
        /// <param name="orderByPosition">
        /// Indicates wheter the change types should be returned 
        /// ordered by position or not.
        /// </param>
        internal CustomChangeTypeCollection Get(
            CustomChangeTypeLoadSpan loadSpan,
            ChangeType types,
            bool includePendingDeletion,
            bool orderByPosition)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Build the predicate expression required to return the required
            // change types.
            StringBuilder whereClause = new StringBuilder("(");
            // The calls run innermost first, so terms are appended in the order VendorItems,
            // Product, Supplier. Each call's return value tells the next one whether an OR is
            // needed. Asking for Product and Supplier gives "(TYPE = n OR TYPE = m)", where n and
            // m are the two enum values.
            this.AppendTypeWhereClause(
                whereClause,
                types,
                ChangeType.Supplier,
                this.AppendTypeWhereClause(
                    whereClause,
                    types,
                    ChangeType.Product,
                    this.AppendTypeWhereClause(
                        whereClause,
                        types,
                        ChangeType.VendorItems,
                        false)));
            // The closing parenthesis keeps the OR group together, so the AND added below applies
            // to every type term.
            whereClause.Append(")");

            // Build the predicate expression required to return the types
            // that are not pending deletion.
            if (!includePendingDeletion)
            {
                whereClause.AppendFormat(
                    " AND {0}.{1} != 1 ",
                    "CHANGE_TYPES",
                    "PENDING_DELETION");
            }

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            // Enable the sorting of the change types by poistion
            if (orderByPosition)
            {
                query.SortExpression = "Position ASC";
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Indicates wheter a change type should be included or not in
        /// a predicate expression.  If the type should be included, 
        /// the predicate expresion is appended to the provided StringBuilder 
        /// </summary>
        /// <param name="whereClause">
        /// StringBuilder that will hold the predicate expression.
        /// </param>
        /// <param name="types">
        /// ChangeType identifying the types to include in the predicate 
        /// expression.
        /// </param>
        /// <param name="type">
        /// Type to check for.
        /// </param>
        /// <param name="appendOrStatement">
        /// Indicates wheter to append the OR operator to the predicate
        /// expression.
        /// </param>
        private bool AppendTypeWhereClause(
            StringBuilder whereClause,
            ChangeType types,
            ChangeType type,
            bool appendOrStatement)
        {
            // This is a flag test: only types set in the combined ChangeType value are written.
            // The enum's integer value goes into the SQL as a literal, not as a parameter.
            if ((types & type) > 0)
            {
                if (appendOrStatement)
                {
                    whereClause.Append(" OR ");
                }

                whereClause.Append("TYPE = ");

                whereClause.Append((Int32)type);

                return true;
            }
            // Passing the incoming flag through means a term appended by an earlier call still
            // forces an OR before the next term.
            return appendOrStatement;
        }

        #endregion
    }
}
