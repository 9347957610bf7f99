/*
 * Data access for workflow (incident) templates, which are stored in INCIDENT_TEMPLATES and
 * arranged in hierarchies. WorkflowTemplateData is a plain bag of fields that SaveWorkflowTemplate
 * maps onto stored procedure parameters. WorkflowTemplateProxyService works through the das object
 * inherited from DataProxyService. Methods that add parameters to das run a stored procedure or
 * SQL text, read any return value and then clear the parameters, so the next command starts with
 * an empty list. Reads return DataSets filled into a table named INCIDENT_TEMPLATES, or
 * IDataReaders that the caller reads and disposes. Writes report their outcome through the
 * procedure return value, and -10001 is turned into a DuplicateEntryException about the name.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;
using System.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Data.Proxy
{
	#region WorkflowTemplate Class

	/// <summary>
	/// For saving, zero in CategoryID, SLAID, DependencyID, AssigneeID or AssigneeGroupID, and a
	/// non-positive LoadBalancedRouteGroupID, mean the matching parameter is left out.
	/// </summary>
	public class WorkflowTemplateData
	{
		public int ID;
		public int CategoryID;
		public int AssigneeID;
		public int AssigneeGroupID;
		public int SLAID;
		public int DependencyID;
		public string Name;
		public string IssueDescription;
		public string IssueResolution;
		/// <summary>
		/// Must be non-null when saved, because SaveWorkflowTemplate reads Status.Identifier.
		/// </summary>
		public IncidentStatus Status;
		public int Priority;
		public int DaysToFollowup;
		public bool AppendText;
		public bool AvailableToCustomers;
		public bool AvailableToReps;
		public int TimeWorkedHours;
		public int TimeWorkdMinutes;
		public bool DisplayCallScript;
		public IncidentRouteMethod LoadBalancedRouteMethod;
		public int LoadBalancedRouteGroupID;
		public int LoadBalancedRouteLocationID;
		/// <summary>
		/// Must be non-null when saved, because SaveWorkflowTemplate reads
		/// DefaultMapping.Identifier.
		/// </summary>
		public UrgencyImpactMapping DefaultMapping;
		public string ShortDescription;
		public System.Guid Guid;
        public string Header;
        public string Footer;
    }
	#endregion

	#region WorkflowTemplateProxyService Class

	public class WorkflowTemplateProxyService : DataProxyService
	{
		/// <summary>
		/// Runs with no parameters and hands back the reader as the procedure left it, for the
		/// caller to read.
		/// </summary>
		public IDataReader GetAllTemplatesAndHierarchies()
		{
			IDataReader idr;
			das.Execute(CommandType.StoredProcedure,
						"WORKFLOW_TEMPLATES_GET_ALL_HIERARCHICALLY", out idr);
			return idr;
		}

		public DataSet GetAllTemplatesForSupportReps()
		{
			DataSet dsResults = null;
			// Results land in a table named INCIDENT_TEMPLATES inside the returned DataSet.
			das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_GET_DISPLAY_VALS_FOR_REP", "INCIDENT_TEMPLATES", out dsResults);
			return dsResults;
		}

        public DataSet GetAllTemplatesForEndUsers()
        {
            DataSet dsResults = null;
            das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_GET_DISPLAY_VALS_FOR_EUD", "INCIDENT_TEMPLATES", out dsResults);
            return dsResults;
        }
        /// <summary>
        /// A null strID throws at Equals, a blank one throws ArgumentException, and a non-numeric
        /// one throws FormatException from int.Parse. The text is parsed to an integer before it
        /// goes into the SQL, so "42" runs WHERE "ID" = 42.
        /// </summary>
        public DataSet GetTemplatebyID(string strID)
		{
			if(strID.Equals(""))
			{
				throw new System.ArgumentException("ID may not be blank", "strID");
			}

			DataSet ds = null;
			string strSQL = "SELECT * FROM INCIDENT_TEMPLATES WHERE \"ID\" = " + int.Parse(strID);
			das.Execute(System.Data.CommandType.Text, strSQL, "INCIDENT_TEMPLATES", out ds);
			return ds;
		}
        
		///<summary>
		/// GetTemplateByID gets all fields for the requested template as a 
		/// DataSet
		///</summary>
		///<param name="id">integer containing the ID of the template requested</param>
		public DataSet GetTemplateByID(int id)
		{
			// Unlike the string overload, a zero or negative id returns null without any query.
			if (id <= 0) return null;

			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 
				4, id);
			DataSet ds;
			das.Execute(CommandType.StoredProcedure, 
				"WORKFLOW_TEMPLATE_GET_BY_ID", "INCIDENT_TEMPLATES", out ds);
			// Clears the shared parameter list so the next command on das starts empty.
			das.ClearParameters();

			return ds;
		}


		public int SaveWorkflowTemplate(WorkflowTemplateData templateData)
		{
			// Saves with no hierarchy relationship and related template 0.
			return SaveWorkflowTemplate(templateData, TemplateCreationMethod.None, 0);
		}

		public int SaveWorkflowTemplate(WorkflowTemplateData templateData, TemplateCreationMethod createMethod, int relatedTemplateID)
		{
			// ID is always sent, even when it is 0.
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, templateData.ID);

			//Add the parameters for creating the hierarchies
			if (templateData.CategoryID != 0) das.AddParameter("@categoryID", ParameterDirection.Input, ParameterType.Int, 4, templateData.CategoryID);
			if (templateData.SLAID != 0) das.AddParameter("@slaID", ParameterDirection.Input, ParameterType.Int, 4, templateData.SLAID);
			if (templateData.DependencyID != 0) das.AddParameter("@dependencyID", ParameterDirection.Input, ParameterType.Int, 4, templateData.DependencyID);
			if (templateData.AssigneeID != 0) das.AddParameter("@assigneeID", ParameterDirection.Input, ParameterType.Int, 4, templateData.AssigneeID);
			if (templateData.AssigneeGroupID != 0) das.AddParameter("@assigneeGroupID", ParameterDirection.Input, ParameterType.Int, 4, templateData.AssigneeGroupID);

			// Name and short description are sent as NVarChar with lengths 50 and 100; the two
			// long texts use Memo with size 0.
			das.AddParameter("@templateName", ParameterDirection.Input, ParameterType.NVarChar, 50, templateData.Name);
			das.AddParameter("@issueDescription", ParameterDirection.Input, ParameterType.Memo, 0, templateData.IssueDescription);
			das.AddParameter("@issueResolution", ParameterDirection.Input, ParameterType.Memo, 0, templateData.IssueResolution);
			das.AddParameter("@shortDescription", ParameterDirection.Input, ParameterType.NVarChar, 100, templateData.ShortDescription);
            das.AddParameter("@guid", ParameterDirection.Input, ParameterType.Guid, 16, templateData.Guid);
            das.AddParameter("@header", ParameterDirection.Input, ParameterType.NVarChar, 0, templateData.Header);
            das.AddParameter("@footer", ParameterDirection.Input, ParameterType.NVarChar, 0, templateData.Footer);
			
            // A null Status or DefaultMapping throws NullReferenceException here, before the
            // procedure is executed.
            das.AddParameter("@statusID", ParameterDirection.Input, ParameterType.Int, 4, templateData.Status.Identifier);
			das.AddParameter("@priority", ParameterDirection.Input, ParameterType.Int, 4, templateData.Priority);
			das.AddParameter("@daysToFollowup", ParameterDirection.Input, ParameterType.Int, 4, templateData.DaysToFollowup);
			das.AddParameter("@appendText", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AppendText);
			das.AddParameter("@availableToCustomers", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AvailableToCustomers);
			das.AddParameter("@availableToReps", ParameterDirection.Input, ParameterType.Bit, 1, templateData.AvailableToReps);
			das.AddParameter("@displayCallScript", ParameterDirection.Input, ParameterType.Bit, 1, templateData.DisplayCallScript);
			das.AddParameter("@defaultMappingID", ParameterDirection.Input, ParameterType.Int, 4, templateData.DefaultMapping.Identifier);
			// The creation method's integer value travels as a one-byte parameter; the
			// single-argument overload sends None with related template 0.
			das.AddParameter("@hierarchyCreationRelationship", ParameterDirection.Input, ParameterType.Byte, 1, (int)createMethod);
			das.AddParameter("@relatedTemplateID", ParameterDirection.Input, ParameterType.Int, 4, relatedTemplateID);
			das.AddParameter("@loadBalancedRouteMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)templateData.LoadBalancedRouteMethod);

			// The group ID is sent only when positive, while the location ID below is always sent,
			// even when 0.
			if (templateData.LoadBalancedRouteGroupID > 0) das.AddParameter("@loadBalancedRouteGroupID", ParameterDirection.Input, ParameterType.Int, 4, templateData.LoadBalancedRouteGroupID);
			das.AddParameter("@loadBalancedRouteLocationID", ParameterDirection.Input, ParameterType.Int, 4, templateData.LoadBalancedRouteLocationID);

			// The procedure's return value is read back through this parameter after execution.
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int);
			das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_SAVE");

			int id;
			das.GetParameterValue("@return", out id);
			das.ClearParameters();
			// -10001 marks a name clash; any other value is passed back unchanged.
			if (id == -10001)
			{
				var msg = String.Format("A hierarchy template with the name \"{0}\" already exists.", templateData.Name);
				throw new DuplicateEntryException(msg);
			}
			return id;
		}

		/// <summary>
		/// Copies an existing template into the tree next to relatedTemplateID, which is sent as
		/// the target; it returns true only when the procedure returns 1.
		/// </summary>
		public bool CopyWorkflowTemplateIntoTree(int sourceTemplateID, TemplateCreationMethod createMethod, int relatedTemplateID)
		{
			das.AddParameter("@sourceTemplateID", ParameterDirection.Input, ParameterType.Int, 4, sourceTemplateID);
			das.AddParameter("@targetTemplateID", ParameterDirection.Input, ParameterType.Int, 4, relatedTemplateID);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int);

			// Only AddChild and Insert are mapped to a stored procedure.
			switch (createMethod)
			{
				case TemplateCreationMethod.AddChild:
					das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_ADD_EXISTING_CHILD");
					break;
				case TemplateCreationMethod.Insert:
					das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_INSERT_EXISTING_ENTRY");
					break;
			}

			int value;
			das.GetParameterValue("@return", out value);
			das.ClearParameters();

			// On a name clash, the source template's name is looked up for the message;
			// sourceTemplateID is an int, so only a number is formatted into the SQL.
			if (value == -10001)
			{
				string msg = string.Empty;
				try
				{
					string strSQL = string.Format("SELECT [NAME] FROM [dbo].INCIDENT_TEMPLATES WHERE [ID] = {0}", sourceTemplateID);
					DataSet dsGetNameOfExistingTemplate;
					das.Execute(CommandType.Text, strSQL, "INCIDENT_TEMPLATES", out dsGetNameOfExistingTemplate);
					das.ClearParameters();

					msg = string.Format("An incident template with the name \"{0}\" already exists .", dsGetNameOfExistingTemplate.Tables[0].Rows[0][0].ToString());
				}
				catch
				{
					// If the lookup fails or finds no row, a generic message without the name is
					// used.
					msg = string.Format("An incident template already exists with this name.");
				}
				throw new DuplicateEntryException(msg);
			}

			return value == 1;
		}

		public int DeleteWorkflowTemplate(int id)
		{
			// Deletes without removing children.
			return DeleteWorkflowTemplate(id, false);
		}

		///<summary>
		/// DeleteWorkflowTemplate deletes the specified tree.
		///</summary>
		///<param name="id">integer containing the ID of the tree to delete</param>
		public int DeleteWorkflowTemplate(int id, bool removeChildren)
		{
			int intRows;
			// The finally block clears the parameters even when Execute throws, so a failed delete
			// does not leave stale parameters on das.
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
				das.AddParameter("@removeChildren", ParameterDirection.Input, ParameterType.Bit, 1, removeChildren);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
				das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_DELETE");

				das.GetParameterValue("@return", out intRows);
			}
			finally
			{
				das.ClearParameters();
			}

			// The procedure's return value is returned as is.
			return intRows;
		}

		public bool DoesTemplateHaveChildren(int id)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int);
			das.Execute(CommandType.StoredProcedure, "WORKFLOW_TEMPLATE_HAS_CHILDREN");

			int hasChildren;
			das.GetParameterValue("@return", out hasChildren);
			das.ClearParameters();

			// Only a return value of 1 counts as having children.
			return hasChildren == 1;
		}

		public IDataReader GetTreeForTemplate(int id)
		{
			// A zero or negative id returns null without running the procedure.
			if (id <= 0) return null;

			das.AddParameter("@templateID", ParameterDirection.Input, ParameterType.Int,
				4, id);


			IDataReader idr = null;
			das.Execute(CommandType.StoredProcedure,
				"WORKFLOW_TEMPLATE_GET_TREE", out idr);

			// The parameters are cleared once the reader has been obtained; the reader itself is
			// handed back to the caller.
			das.ClearParameters();
			return idr;
		}
        /// <summary>
        /// Runs with no parameters and fills a table named INCIDENT_TEMPLATES.
        /// </summary>
        public DataSet GetEndUserTemplateNames()
        {
            DataSet dsResults = null;
            das.Execute(CommandType.StoredProcedure, "GET_END_USER_TEMPLATE_NAMES", "INCIDENT_TEMPLATES", out dsResults);
            return dsResults;
        }

	}

	#endregion
}
