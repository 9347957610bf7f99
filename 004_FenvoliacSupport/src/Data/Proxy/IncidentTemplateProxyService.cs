/*
 * Reads and writes incident templates through the das member of DataProxyService. Parameterized
 * methods add parameters to das, execute, then call ClearParameters so none are left for the next
 * command. GetCollection and Get run inline SQL and turn each row into an IncidentTemplate through
 * LoadFromReader. The remaining reads return DataSets from stored procedures. SaveIncidentTemplate
 * maps an IncidentTemplateData onto the INCIDENT_TEMPLATE_SAVE parameters. It returns the
 * procedure's return value, except that -10001 becomes a DuplicateEntryException.
 */
using System;
using System.Data;
using System.Text;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.DomainObjects.Collections;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class IncidentTemplateProxyService : DataProxyService
	{
		#region Public Methods

		#region Load Methods

        /// <summary>
        /// Returns templates of one kind, sorted by NAME, using a left join from INCIDENT_TEMPLATES
        /// to INCIDENT_TEMPLATE_TREES.
        /// </summary>
        public IncidentTemplateCollection GetCollection(TemplateTypes templateType)
        {
            IDataReader reader = null;
            IncidentTemplateCollection templateCollection = new IncidentTemplateCollection();

            // Build Query
            StringBuilder query = new StringBuilder("SELECT template.ID, NAME FROM " +
                                                    "INCIDENT_TEMPLATES AS template LEFT OUTER JOIN " +
                                                    "INCIDENT_TEMPLATE_TREES AS tree " +
                                                    "  ON tree.ID_TEMPLATE = template.ID");

            // Workflow selects templates that have a tree row whose ID_TREE_ROOT is null. Every
            // other type selects templates that have no tree row at all.
            if (templateType == TemplateTypes.Workflow)
                query.Append(" WHERE tree.ID IS NOT NULL AND tree.ID_TREE_ROOT IS NULL");
            else
                query.Append(" WHERE tree.ID IS NULL");

            query.Append(" ORDER BY NAME");


            // Retrieve templates
            try
            {
                das.Execute(CommandType.Text, query.ToString(), out reader);
                // Reading once before the loop makes an empty result return an empty collection.
                // The do-while then loads the current row before advancing.
                if (reader.Read())
                {
                    do
                    {
                        templateCollection.Add(LoadFromReader(reader));
                    }
                    while (reader.Read());
                }
            }
            finally
            {
                // reader stays null if Execute throws before assigning it, so it is only closed
                // when set.
                if (reader != null)
                    reader.Close();
            }

            return templateCollection;
        }


		public IncidentTemplate Get(int identifier)
		{
            // Define the query
			string query = "SELECT template.ID, NAME FROM " +
						   "INCIDENT_TEMPLATES AS template " +
                           // Starting from a specific template ID
						   "WHERE " +
						   "template.ID = @identifier";

			IDataReader reader = null;

			try
			{
                // Execute the statement
				das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, 4, identifier);
				das.Execute(CommandType.Text, query, out reader);

                // If there was a match, load it...
                if (reader.Read())
                {
                    return LoadFromReader(reader);
                }
                // No match... BAIL!
                else
                {
                    // An unknown ID is an error here rather than a null result, unlike
                    // LocationProxyService.Get.
                    throw new EntryNotFoundException("No entry was found for the supplied Identifier.", identifier);
                }
            }
			finally
			{
                // Manage Resources
				das.ClearParameters();
				if (reader != null)
					reader.Close();
			}
		}


        /// <summary>
        /// Both queries select ID then NAME, so column 0 is read as the identifier and column 1 as
        /// the name. No other template fields are loaded.
        /// </summary>
        private IncidentTemplate LoadFromReader(IDataReader reader)
        {
            // Create a new instance
            IncidentTemplate template = new IncidentTemplate();

            // Set the identifier
            template.SetIdentifier(reader.GetInt32(0));

            // Load other aspects
            template.Name = reader.GetString(1);

            // Return it
            return template;
        }

        /// <summary>
        /// Stored-procedure read with no parameters, so nothing needs clearing.
        /// </summary>
        public DataSet GetAllTemplates()
		{
			DataSet	results = null;
			das.Execute(CommandType.StoredProcedure, "GET_ALL_INCIDENT_TEMPLATES", "INCIDENT_TEMPLATES", out results);
			return results;
		}
        

        public DataSet GetAllTemplatesForSupportReps()
		{
            DataSet results = null;
            das.Execute(CommandType.StoredProcedure, "INCIDENT_TEMPLATE_GET_DISPLAY_VALS_FOR_REP", "INCIDENT_TEMPLATES", out results);
            return results;
		}


		/// <summary>
		/// Defaults includeAutoClose to true.
		/// </summary>
		public DataSet GetAllTemplatesForEndUsers()
        {
            return this.GetAllTemplatesForEndUsers(true);
        }

        /// <summary>
        /// includeAutoClose is sent as a one-bit parameter to
        /// INCIDENT_TEMPLATE_GET_DISPLAY_VALS_FOR_EUD.
        /// </summary>
        public DataSet GetAllTemplatesForEndUsers(bool includeAutoClose)
		{
			DataSet	results = null;
			das.AddParameter("@includeAutoClose", ParameterDirection.Input, ParameterType.Bit, 1, includeAutoClose);
			
			das.Execute(CommandType.StoredProcedure, "INCIDENT_TEMPLATE_GET_DISPLAY_VALS_FOR_EUD", "INCIDENT_TEMPLATES", out results);
			das.ClearParameters();
			return results;
		}


		/// <summary>
		/// Returns null without touching the database when id is zero or below. Callers must handle
		/// null as well as a DataSet.
		/// </summary>
		public DataSet GetTemplateByID(int id)
		{
			if (id <= 0)
				return null;

			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, id);
			DataSet results;
			das.Execute(CommandType.StoredProcedure, "INCIDENT_TEMPLATE_GET_BY_ID", "INCIDENT_TEMPLATES", out results);
			das.ClearParameters();
			return results;
		}
		#endregion

		#region Save Methods
		public int SaveIncidentTemplate(IncidentTemplateData templateData)
		{
			// Saves with TemplateCreationMethod.None and a related template ID of 0.
			return SaveIncidentTemplate(templateData, TemplateCreationMethod.None, 0);
		}
		public int SaveIncidentTemplate(IncidentTemplateData templateData, TemplateCreationMethod createMethod, int relatedTemplateID)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, templateData.ID);

			if (templateData.CategoryID != 0)
				das.AddParameter("@categoryID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.CategoryID);

			if (templateData.SLAID != 0)
				das.AddParameter("@slaID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.SLAID);

			if (templateData.DependencyID != 0)
				das.AddParameter("@dependencyID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.DependencyID);

			if (templateData.AssigneeID != 0)
				das.AddParameter("@assigneeID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.AssigneeID);

			if (templateData.AssigneeGroupID != 0)
				das.AddParameter("@assigneeGroupID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.AssigneeGroupID);

			// Name is sized as VarChar 50 and ShortDescription as VarChar 100. The Text parameters
			// use size 0.
			das.AddParameter("@templateName", ParameterDirection.Input, ParameterType.VarChar, 50, templateData.Name);
			das.AddParameter("@issueDescription", ParameterDirection.Input, ParameterType.Text, 0, templateData.IssueDescription);
			das.AddParameter("@issueResolution", ParameterDirection.Input, ParameterType.Text, 0, templateData.IssueResolution);
			das.AddParameter("@shortDescription", ParameterDirection.Input, ParameterType.VarChar, 100, templateData.ShortDescription);
			// OpenStatus and ClosedStatus must be non-null, since their Identifier is read
			// directly.
			das.AddParameter("@openStatusID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.OpenStatus.Identifier);
			das.AddParameter("@closedStatusID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.ClosedStatus.Identifier);
			das.AddParameter("@priority", ParameterDirection.Input, ParameterType.Int32, 4, templateData.Priority);
			das.AddParameter("@daysToFollowup", ParameterDirection.Input, ParameterType.Int32, 4, templateData.DaysToFollowup);
			das.AddParameter("@availableToCustomers", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AvailableToCustomers);
			das.AddParameter("@availableToReps", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AvailableToReps);
			das.AddParameter("@autoClose", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AutoClose);
			das.AddParameter("@autoRecordTime", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AutoRecordTimeWorked);
			das.AddParameter("@timeWorkedHrs", ParameterDirection.Input, ParameterType.Int32, 4, templateData.TimeWorkedHours);
			das.AddParameter("@timeWorkedMinutes", ParameterDirection.Input, ParameterType.Int32, 4, templateData.TimeWorkdMinutes);
			das.AddParameter("@displayCallScript", ParameterDirection.Input, ParameterType.Bit, 1, templateData.DisplayCallScript);
			// The enum goes as its integer value in a one-character Char parameter.
			das.AddParameter("@hierarchyCreationRelationship", ParameterDirection.Input, ParameterType.Char, 1, (int)createMethod);
			das.AddParameter("@relatedTemplateID", ParameterDirection.Input, ParameterType.Int32, 4, relatedTemplateID);

			// Load Balancing
			das.AddParameter("@loadBalancedRouteMethod", ParameterDirection.Input, ParameterType.Char, 4, (int) templateData.LoadBalancedRouteMethod);
			// The group ID is sent only when positive, while the location ID on the next line is
			// always sent, even as 0.
			if (templateData.LoadBalancedRouteGroupID > 0)
				das.AddParameter("@loadBalancedRouteGroupID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.LoadBalancedRouteGroupID);
			das.AddParameter("@loadBalancedRouteLocationID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.LoadBalancedRouteLocationID);

			// Only a mapping whose IsNew is false contributes its Identifier as @defaultMappingID.
			if (!templateData.DefaultMapping.IsNew)
				das.AddParameter("@defaultMappingID", ParameterDirection.Input, ParameterType.Int32, 4, templateData.DefaultMapping.Identifier);

			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32);

			das.Execute(CommandType.StoredProcedure, "INCIDENT_TEMPLATE_SAVE");
			int retVal;
			das.GetParameterValue("@return", out retVal);
			// Parameters are cleared before the duplicate check, so the throw below leaves none
			// behind on das.
			das.ClearParameters();
			// For example, saving a second template named Printer returns -10001 and throws with
			// the message that "Printer" already exists.
			if (retVal == -10001)
			{
				string		strMessage = string.Format("An incident template with the name \"{0}\" already exists.", templateData.Name);
				throw new DuplicateEntryException(strMessage);
			}

			return retVal;

		}
		#endregion

		/// <summary>
		/// Runs INCIDENT_TEMPLATE_DELETE and returns its return value. The finally clears
		/// parameters even when Execute throws.
		/// </summary>
		public int DeleteIncidentTemplate(int id)
		{
			int retVal = 0;

			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, id);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(CommandType.StoredProcedure, "INCIDENT_TEMPLATE_DELETE");
				das.GetParameterValue("@return", out retVal);
			}
			finally
			{
				das.ClearParameters();
			}

			return retVal;
		}

        /// <summary>
        /// Parameterless stored-procedure read returning a DataSet.
        /// </summary>
        public DataSet GetEndUserTemplateNames()
		{
			DataSet	results = null;
			das.Execute(CommandType.StoredProcedure, "GET_END_USER_TEMPLATE_NAMES", "INCIDENT_TEMPLATES", out results);
			return results;
		}
		#endregion
	}
}
