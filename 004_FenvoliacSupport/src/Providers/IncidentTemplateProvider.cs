//C# Provider for INCIDENT_TEMPLATES

using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Text;
using Entities = Fenvolia.cSupport.Entities;
using Collections = Fenvolia.cSupport.Entities.Collections;
using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;
using Providers = Fenvolia.cSupport.Providers;
using Generated = Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	///<summary>
	///Specific Provider for IncidentTemplate (which contains 1 row of INCIDENT_TEMPLATES entries)
	///</summary>
	internal class IncidentTemplateProvider : Generated.IncidentTemplateProviderBase
    {
		#region Helper Methods

        /// <summary>
        /// Gets the id of the template associated with the supplied guid
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public int GetTemplateID(Guid guid)
        {
            // setup sql
            StringBuilder sql = new StringBuilder();
            // The guid is bound as the @guid parameter rather than written into the SQL text, so
            // the statement text stays the same for every guid.
            sql.Append("SELECT ID FROM INCIDENT_TEMPLATES WHERE GUID = @guid");
            
            // Declared before the try so that the value Execute sets inside it is still in scope
            // for the cast after the finally block.
            object templateID = null;
            try
            {
                // load parameters and execute
                DataAccessService.AddParameter("@guid", ParameterDirection.Input,
                    ParameterType.Uuid, 16, guid);
                // Execute returns the query result through its out argument, so one ID is read
                // here; the parameter list is cleared in finally whether or not this call throws.
                DataAccessService.Execute(CommandType.Text, sql.ToString(), out templateID);
            }
            finally
            {
                // clear parameters
                DataAccessService.ClearParameters();
            }

            // The unboxing cast needs an exact boxed int. If templateID is still null here, it
            // throws NullReferenceException; a boxed value of any other type throws
            // InvalidCastException.
            return (int)templateID;
        }

        /// <summary>
        /// Gets indicator stating if the supplied template is a hierarchy or not
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool IsHierarchyTemplate(Entities.IncidentTemplate template)
        {
            
            int templateCount = 0;

            // build sql
            StringBuilder sql = new StringBuilder();
            // With the arguments filled in, this builds "SELECT COUNT(INCIDENT_TEMPLATES.ID) FROM
            // INCIDENT_TEMPLATES".
            sql.AppendFormat("SELECT COUNT({1}.{0}) FROM {1}", 
                "ID", "INCIDENT_TEMPLATES");
            // This appends a join to INCIDENT_TEMPLATE_TREES on ID_TEMPLATE =
            // INCIDENT_TEMPLATES.ID, filtered by INCIDENT_TEMPLATES.ID = @templateID. The embedded
            // line break and spaces are only whitespace in the SQL.
            sql.AppendFormat(" INNER JOIN {0}\r\n                        ON {0}.{1} = {2}.{3} WHERE {2}.{3} = @templateID", 
                DataDefinitions.IncidentTemplateTreesTable, DataDefinitions.TemplateIdentifier, "INCIDENT_TEMPLATES", "ID");           
            try
            {
                // execute
                DataAccessService.AddParameter("@templateID",
                    Generated.IncidentTemplateProviderBase.DataDefinitionsBase.IdentifierColumn, template.Identifier);
                // The count equals the number of tree rows joined to this template. For example, a
                // template with two INCIDENT_TEMPLATE_TREES rows gives 2, and one with none gives
                // 0.
                templateCount = (int) DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString());
            }
            finally
            {
                // clear parameters
                DataAccessService.ClearParameters();
            }

            // test to see if it's a hierarchy template
            if (templateCount != 0)
            {
                // Any non-zero count means the template has at least one tree entry.
                return true;
            }

            return false;
        }

		#endregion
        
		#region Helper Classes
        
        /// <summary>
        /// Holds the table, column and procedure names used by the SQL in this provider, on top of
        /// the generated base definitions.
        /// </summary>
        internal class DataDefinitions : Generated.IncidentTemplateProviderBase.DataDefinitionsBase
		{
            public const string ApplyTemplateStoredProcedure = "INCIDENT_APPLY_TEMPLATE";
            /// <summary>
            /// Joined against in IsHierarchyTemplate.
            /// </summary>
            public const string IncidentTemplateTreesTable = "INCIDENT_TEMPLATE_TREES";
            /// <summary>
            /// This column holds the template id that each tree row points to.
            /// </summary>
            public const string TemplateIdentifier = "ID_TEMPLATE";
        }
		#endregion

        /// <summary>
        /// Applies the incident's template by running INCIDENT_APPLY_TEMPLATE inside a transaction.
        /// When isNew is true, the rep comes from Author and the source is the incident's Source.
        /// Otherwise the rep comes from ModifiedBy and the source is 0.
        /// </summary>
        internal void ApplyTemplate(Entities.Incident incident, bool isNew)
        {
            // Every parameter is added inside this try, so the finally block clears them even if
            // an AddParameter call fails.
            try
            {
                // begin transaction
                TransactionManager.BeginTransaction();                

                //  execute stored procedure to apply template
                DataAccessService.AddParameter("@templateIdentifier", ParameterDirection.Input,
                    ParameterType.Integer, 4, incident.Template.Identifier);
                DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input,
                    ParameterType.Integer, 4, incident.Identifier);
                
                // set rep identifier and template source depending if incident is new or not
                if (isNew)
                {
                    // identifier
                    if (incident.Author.IsNew)
                    {
                        // An Author that reports IsNew is sent as DBNull instead of its
                        // Identifier.
                        DataAccessService.AddParameter("@repIdentifier", ParameterDirection.Input,
                            ParameterType.Integer, 4, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@repIdentifier", ParameterDirection.Input,
                            ParameterType.Integer, 4, incident.Author.Identifier);
                    }

                    // source
                    DataAccessService.AddParameter("@templateSource", ParameterDirection.Input,
                        ParameterType.Integer, 4, (int)incident.Source);
                }
                else
                {
                    // identifier
                    if (incident.ModifiedBy.IsNew)
                    {
                        // The same rule as for Author applies to ModifiedBy when the incident
                        // already exists.
                        DataAccessService.AddParameter("@repIdentifier", ParameterDirection.Input,
                            ParameterType.Integer, 4, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@repIdentifier", ParameterDirection.Input,
                            ParameterType.Integer, 4, incident.ModifiedBy.Identifier);
                    }

                    // source
                    DataAccessService.AddParameter("@templateSource", ParameterDirection.Input,
                        ParameterType.Integer, 4, 0);
                }
                // The stored procedure consumes all four parameters added above: template,
                // incident, rep and source.
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.ApplyTemplateStoredProcedure);                
                 
                // commit transaction
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception e)
            {
                // Rollback is guarded because the exception may have been thrown by
                // BeginTransaction, before any transaction was active.
                if( TransactionManager.InTransaction )
                    TransactionManager.ActiveTransaction.Rollback(e);
                
                // A bare throw rethrows the same exception with its original stack trace after the
                // rollback.
                throw;
            }
            finally
            {
                // clear parameters
                DataAccessService.ClearParameters();
            }
        }
	}
}
