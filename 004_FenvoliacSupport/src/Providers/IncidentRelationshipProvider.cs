/*
 * Records and queries relationships between incidents through stored procedures. The two Save
 * overloads and Delete each begin a transaction, bind their parameters, execute one procedure and
 * commit. On any exception they roll back if a transaction is still active, then rethrow the
 * original exception. IsWorkflowChild and IsWorkflowParent call the same GET_WORKFLOW_POSITION
 * procedure, which differ only in the position argument, and turn its COUNT column into a bool.
 * Every method clears the DataAccessService parameters in finally, so none carry over to the next
 * call.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
    internal class IncidentRelationshipProvider : ProviderBase
    {
        /// <summary>
        /// Save the specified <see cref="Incident"/>.
        /// </summary>
        /// <param name="incident">The <see cref="Incident"/> to save.</param>
        internal void Save(Incident incident)
        {
            try
            {
                TransactionManager.BeginTransaction();

                // incident.Parent must be set. Its Identifier is bound as the parent, and the
                // incident's own Identifier is bound as the child for
                // INCIDENT_WORKFLOW_INSERT_CHILD.
                DataAccessService.AddParameter("@parentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, incident.Parent.Identifier);
                DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, incident.Identifier);
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.AddToWorkflowStoredProceadure);

                TransactionManager.ActiveTransaction.Commit();

            }
            catch (Exception ex)
            {
                // Rollback is attempted only while a transaction is active and receives the
                // exception. The bare throw then rethrows that exception with its original stack
                // trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Save the specified incidents.
        /// </summary>
        /// <param name="incident">The incident to save.</param>
        /// <param name="related">The related to save.</param>
        internal void Save(Incident incident, Incident related)
        {
            try
            {
                TransactionManager.BeginTransaction();

                // The first argument becomes @parentIdentifier and related becomes
                // @incidentIdentifier. These are the same parameter names as in the
                // single-incident Save, but they go to INCIDENT_ADD_RELATIONSHIP, so swapping the
                // arguments swaps the roles.
                DataAccessService.AddParameter("@parentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, incident.Identifier);
                DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, related.Identifier);
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.AddIncidentRelationshipProcedure);

                TransactionManager.ActiveTransaction.Commit();

            }
            catch (Exception ex)
            {
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }


        /// <summary>
        /// Deletes the specified <see cref="Incident"/> from the workflow.
        /// </summary>
        /// <param name="incident">The <see cref="Incident"/> to delete.</param>
        internal void Delete(Incident incident, int action)
        {
            try
            {
                TransactionManager.BeginTransaction();

                // action is passed through unchanged as an Int32; this method puts no limit on its
                // value.
                DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, incident.Identifier);
                DataAccessService.AddParameter("@action", ParameterDirection.Input, ParameterType.Int32, 4, action);
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.RemoveIncidentRelationshipProcedure);

                TransactionManager.ActiveTransaction.Commit();

            }
            catch (Exception ex)
            {
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns true only when the procedure returns a row whose COUNT is above 0. With no
        /// reader, no row, or a COUNT of 0 the result is false; for example, COUNT 3 gives true and
        /// COUNT 0 gives false.
        /// </summary>
        internal bool IsWorkflowChild(Incident incident)
        {
            IDataReader reader = null;
            bool isChild = false;
            
            try
            {
                DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, incident.Identifier);
                DataAccessService.AddParameter("@position", ParameterDirection.Input, ParameterType.NVarChar, 50, "child");
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.GetWorkflowPosition, out reader);

                if (reader != null && reader.Read())
                {
                    // 0 is the fallback value passed to GetValueFromReader for the COUNT column.
                    int count = DataAccessHelper.GetValueFromReader(reader, "COUNT", 0);
                    if (count > 0)
                    {
                        isChild = true;
                    }
                    else
                    {
                        isChild = false;
                    }
                }
                else
                {
                    isChild = false;
                }
            }
            finally
            {
                // The reader stays null if Execute threw, so it is closed only when set, and
                // always before the parameters are cleared.
                if (reader != null)
                {
                    reader.Close();
                }
                DataAccessService.ClearParameters();
            }

            return isChild;
        }

        /// <summary>
        /// Works like IsWorkflowChild but sends the position "parent": the result is true when the
        /// COUNT column is above 0.
        /// </summary>
        internal bool IsWorkflowParent(Incident incident)
        {
            IDataReader reader = null;
            bool isParent = false;

            try
            {
                DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, incident.Identifier);
                DataAccessService.AddParameter("@position", ParameterDirection.Input, ParameterType.NVarChar, 50, "parent");
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.GetWorkflowPosition, out reader);

                if (reader != null && reader.Read())
                {
                    int count = DataAccessHelper.GetValueFromReader(reader, "COUNT", 0);
                    if (count > 0)
                    {
                        isParent = true;
                    }
                    else
                    {
                        isParent = false;
                    }
                }
                else
                {
                    isParent = false;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                DataAccessService.ClearParameters();
            }

            return isParent;
        }

        /// <summary>
        /// Holds the names of the stored procedures called above, plus the INCIDENT_WORKFLOWS table
        /// and its column names.
        /// </summary>
        internal class DataDefinitions
        {
            public const string AddToWorkflowStoredProceadure = "INCIDENT_WORKFLOW_INSERT_CHILD";

            public const string AddIncidentRelationshipProcedure = "INCIDENT_ADD_RELATIONSHIP";

            public const string RemoveIncidentRelationshipProcedure = "INCIDENT_REMOVE_RELATIONSHIP";

            public const string GetWorkflowPosition = "GET_WORKFLOW_POSITION";

            public const string Table = "INCIDENT_WORKFLOWS";

            public const string Identifier = "ID";

            public const string IncidentIdentifier = "ID_INCIDENT";

            public const string TreeRoot = "ID_TREE_ROOT";

            public const string TreeLeft = "TREE_LEFT";

            public const string TreeRight = "TREE_RIGHT";

            public const string Template = "ID_TEMPLATE";
        }
    }
}
