/*
 * Loads the approvers of one approval cycle into an entity list. Get asks
 * GetApproversSelectStatement for a SQL statement, binds the cycle's identifier as
 * @approvalCycleId, runs it, and turns each row into an Approver that wraps either a
 * SupportRepresentative or a Customer. The query reads two approver tables and tags each row with
 * a type number taken from ApproverType, and Get maps that number back through the same enum. The
 * reader and the bound parameter are released in a finally block whether loading succeeds or
 * throws.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
    #region ApproverCollectionProvider

    /// <summary>
    /// A data provider used to load Approver objects
    /// </summary>
    internal class ApproverCollectionProvider : ProviderBase
    {
        #region DataDefinitions

        /// <summary>
        /// Defines all of the tables and columns for the Approver.
        /// </summary>
        internal class DataDefinitions : cSupport.Providers.ApproverProvider.DataDefinitions
        {
            
        }

        #endregion		// END - DataDefinitions

        #region Approver type

        /// <summary>
        /// Defines the supported approver types.
        /// </summary>
        /// <remarks>
        /// This enum must be kept in sync with the query which loads the approvers.
        /// </remarks>
        private enum ApproverType : int
        {
            /// <summary>
            /// Defines a support representative.
            /// </summary>
            SupportRep = 1,
            /// <summary>
            /// Defines a customer.
            /// </summary>
            Customer = 2
        }

        #endregion      // END - Approver type

        /// <summary>
        /// Gets the approvers for the passed in <paramref name="approvalCycle"/>
        /// </summary>
        /// <param name="approvalCycle">The approval cycle.</param>
        /// <returns>An approver collection.</returns>
        internal EntityList<Approver, ApproverLoadSpan> Get(ApprovalCycle approvalCycle)
        {
            EntityList<Approver, ApproverLoadSpan> collection = new EntityList<Approver, ApproverLoadSpan>();
            IDataReader reader = null;

            try
            {
                string sqlQuery = this.GetApproversSelectStatement(approvalCycle);

                // The parameter stays registered on DataAccessService until ClearParameters runs
                // in the finally block, so it is added just before Execute and never outlives this
                // call.
                DataAccessService.AddParameter
                (
                    "@approvalCycleId",
                    ParameterDirection.Input,
                    ParameterType.Int32,
                    4,
                    approvalCycle.Identifier
                );

                DataAccessService.Execute(CommandType.Text, sqlQuery, out reader);

                // If the query yields no rows, the empty collection is returned untouched.
                // Otherwise this Read has already moved to the first row, which is why the loop
                // below is a do/while that processes the current row before reading the next.
                if (reader != null && reader.Read())
                {
                    collection.IsLoading = true;

                    Approver approver = null;
                    // Every approver, whether a support representative or a customer, is built
                    // with the cycle's approvers load span.
                    IApproverLoadSpan loadSpan = approvalCycle.LoadSpan.Approvers;
                    int sequenceNumber;
                    int identifier;
                    ApproverType approverType;

                    do
                    {
                        identifier = DataAccessHelper.GetValueFromReader(reader, "ID_ENTITY_APPROVER", 0);
                        // The type number was written into the SQL as a literal from ApproverType,
                        // so rows from the support representative table carry 1 and rows from the
                        // customer table carry 2.
                        approverType = (ApproverType)DataAccessHelper.GetValueFromReader(reader, "APPROVER_TYPE", 0);

                        switch (approverType)
                        {
                            case ApproverType.SupportRep:
                                approver = new Approver(new SupportRepresentative(identifier, loadSpan));
                                break;

                            case ApproverType.Customer:
                                approver = new Approver(new Customer(identifier, loadSpan));
                                break;

                            // Any other type value aborts the whole load with
                            // NotSupportedException, and the partly filled collection is not
                            // returned.
                            default:
                                throw new NotSupportedException("Suppot has not been added for the type of the Approver.");
                        }

                        // Rows arrive ordered by SEQUENCE, so the order of Add calls already
                        // follows the sequence stored on each approver.
                        sequenceNumber = DataAccessHelper.GetValueFromReader(reader, "SEQUENCE", 0);
                        approver.Sequence = sequenceNumber;

                        collection.Add(approver);
                    }
                    while (reader.Read());

                    collection.IsLoading = false;
                }

                return collection;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                DataAccessService.ClearParameters();
            }
        }
        /// <summary>
        /// Gets the SQL statement needed to get the approvers for the passed in <paramref name="approvalCycle"/>.
        /// </summary>
        private string GetApproversSelectStatement(ApprovalCycle approvalCycle)
        {
            #region SQL

            // Both inner SELECTs return SEQUENCE, the entity key renamed to ID_ENTITY_APPROVER,
            // and a constant APPROVER_TYPE, so their columns line up for UNION, which also drops
            // identical rows. Table and key names come from DataDefinitions for each entity type,
            // and only the cycle identifier is bound as a parameter. The outer ORDER BY sorts
            // across both sets, e.g. a customer with sequence 1 comes before a support
            // representative with sequence 2.
            string query = string.Format(@"
                SELECT * FROM 
                (
                    SELECT 
                        EntityApproversTable.{0},
                        EntityApproversTable.{4} AS ID_ENTITY_APPROVER,
                        {6} AS APPROVER_TYPE
                    FROM {1} AS ApprovalCycleTable

                    INNER JOIN {8} AS EntityApproversTable
                    ON ApprovalCycleTable.{2} = EntityApproversTable.{3}

                    WHERE ApprovalCycleTable.{2} = @approvalCycleId

                    UNION

                    SELECT 
                        EntityApproversTable.{0},
                        EntityApproversTable.{5} AS ID_ENTITY_APPROVER,
                        {7} AS APPROVER_TYPE
                    FROM {1} AS ApprovalCycleTable

                    INNER JOIN {9} AS EntityApproversTable
                    ON ApprovalCycleTable.{2} = EntityApproversTable.{3}

                    WHERE ApprovalCycleTable.{2} = @approvalCycleId
                ) AS APPROVERS
                ORDER BY {0}
                ",
                "SEQUENCE", // 0
                "APPROVAL_CYCLES", // 1
                "ID", // 2
                "ID_APPROVAL_CYCLE", // 3
                ApproverCollectionProvider.DataDefinitions.ResolveApproverEntityFkColumnName(typeof(SupportRepresentative)), // 4
                ApproverCollectionProvider.DataDefinitions.ResolveApproverEntityFkColumnName(typeof(Customer)), // 5
                ((int)ApproverType.SupportRep).ToString(), // 6
                ((int)ApproverType.Customer).ToString(), // 7
                ApproverCollectionProvider.DataDefinitions.ResolveApproversTableName(typeof(SupportRepresentative)), // 8
                ApproverCollectionProvider.DataDefinitions.ResolveApproversTableName(typeof(Customer))); // 9

            #endregion

            return query;
        }
    } /// End of Class

    #endregion
}
