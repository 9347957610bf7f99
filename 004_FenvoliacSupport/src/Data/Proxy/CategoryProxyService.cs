using System;
using System.Text;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy.Config;


namespace Fenvolia.cSupport.Data.Proxy
{
    public class CategoryProxyService : DataProxyService
    {
        #region Internal Methods

		internal void Save(Category category)
		{
			category.LoadSpan.HasChildren.Load	= true;
			category.LoadSpan.Entry.Load			= true;
			category.LoadSpan.CallScript.Load		= true;
            category.LoadSpan.AvailableToCustomers.Load = true;
			category.LoadSpan.Level.Load			= true;
            category.LoadSpan.ApprovalCycle.Load = true;

			int duplicateReturn			= 0;

			try
			{		
				// Parameters required regardless of whether a new
				// Category is being inserted or an existing one is being updated
				das.AddParameter("@entry",					ParameterDirection.Input,	ParameterType.String,	50,		category.Entry);
				das.AddParameter("@script",					ParameterDirection.Input,	ParameterType.String,	2000,		category.CallScript);
				das.AddParameter("@availableToEUD",	ParameterDirection.Input,	ParameterType.Boolean,	1,		category.AvailableToCustomers);
				// The SLA is sent only when it is loaded and positive; otherwise @id_sla is left
				// out.
				if(category.LoadSpan.SlaID.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded && category.SlaID > 0)
					das.AddParameter("@id_sla",				ParameterDirection.Input,	ParameterType.Int,		4,		category.SlaID);
				if(SysConfig.Incident.Approvals.enabled)
				{
					// An unsaved approval cycle has no identifier yet, so DBNull is sent. The
					// parameter is added only while approvals are enabled.
					if(category.ApprovalCycle.IsNew)
						das.AddParameter("@id_approvalCycle", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
                    else
                        das.AddParameter("@id_approvalCycle", ParameterDirection.Input, ParameterType.Int, 4, category.ApprovalCycle.Identifier);
				}
				if(category.LoadSpan.CustomFieldCollectionIdentifier.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded && category.CustomFieldCollectionIdentifier > 0)
					das.AddParameter("@id_CustomFieldCollection",	ParameterDirection.Input,	ParameterType.Int,		4,		category.CustomFieldCollectionIdentifier);
				das.AddParameter("@return",					ParameterDirection.ReturnValue,	ParameterType.Int,	4);

				// Determine whether we are inserting or updating
				if(category.IsNew)
				{
					das.AddParameter("@guid", ParameterDirection.Input, ParameterType.Guid, 16, category.Guid);

					// An unsaved parent has no identifier, so @id_parent is left out.
					if(!category.Parent.IsNew)
						das.AddParameter("@id_parent",				ParameterDirection.Input,	ParameterType.Int,		4,		category.Parent.Identifier);
					das.Execute(CommandType.StoredProcedure, "INSERT_CATEGORY");
				}
				else
				{
                    category.LoadSpan.Parent.Load = true;
					das.AddParameter("@id",							ParameterDirection.Input,	ParameterType.Int,		4,		category.Identifier);
					if(!category.Parent.IsNew)
						das.AddParameter("@id_parent",				ParameterDirection.Input,	ParameterType.Int,		4,		category.Parent.Identifier);
					das.AddParameter("@cat_level",			ParameterDirection.Input,	ParameterType.Int,		4,		category.Level);
					das.AddParameter("@children",			ParameterDirection.Input,	ParameterType.Boolean,	1,		category.HasChildren);
					if(category.LoadSpan.PendingDeletion.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
						das.AddParameter("@pendingDeletion",	ParameterDirection.Input,	ParameterType.Boolean,	1,		category.PendingDeletion);

					das.Execute(CommandType.StoredProcedure, "UPDATE_CATEGORY");
				}

				// Get the return value on the call
				das.GetParameterValue("@return", out duplicateReturn);
				// The return value doubles as a status: -10001 becomes a DuplicateEntryException
				// and -100018 a CategoryConstraintException. Any other value is stored as the
				// category's identifier, after an update as well as an insert.
				if(duplicateReturn == -10001)
				{
					string message = string.Format("A category entry already exists at this level with the name \"{0}\".", category.Entry);
					throw new DuplicateEntryException(message);
				}
				else if(duplicateReturn == -100018)
				{
					string message = string.Format("The maximum number of configured category levels has been exceeded.");
					throw new CategoryConstraintException(message);
				}
				else
					category.SetIdentifier(duplicateReturn);
			}
			finally
			{
				// Parameters are cleared even when Execute or a status check throws, so the next
				// call on the shared das starts with no leftover parameters.
				if(das != null)
					das.ClearParameters();
			}
		}

		internal void Delete(Category category)
		{
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, category.Identifier);
				das.Execute(CommandType.StoredProcedure, "DELETE_CATEGORY");
			}
			finally
			{
				if(das != null)
					das.ClearParameters();
			}
		}
        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieves an array of strings that are the ancestory of the category with the
        /// specified identifier
        /// </summary>
        /// <param name="id">The category identifier</param>
        public string[] GetCategoryNames(int id)
        {
            string sqlSelect = "SELECT * FROM fn_GetCategories() where id = " + id.ToString();
            DataSet dsTemp;

            this.das.Execute(CommandType.Text, sqlSelect, "CATEGORIES", out dsTemp);
            
            // With no matching row the result is null, not an empty array.
            if(!DataSetContainsRows(dsTemp))
                return null;

            // Set up an array list to handle getting the values
            System.Collections.ArrayList alNames = new System.Collections.ArrayList();
            // Columns 0 and 1 are skipped and only the first row is read. A row with 5 columns
            // yields 3 names.
            for(int i = 2; i < dsTemp.Tables[0].Columns.Count; i++)
            {
                alNames.Add(dsTemp.Tables[0].Rows[0][i].ToString());
            }

            return (string[])alNames.ToArray(typeof(string));
        }

        /// <summary>
        /// Retrieves a DataSet that represents the heirarcy (ancsetory) 
        /// of the category with the specified identifier.
        /// </summary>
        /// <param name="id">The category identifier</param>
		public DataSet GetCategoryAncestory(int id)
		{
            DataSet dsCategories = null;
            this.das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
            this.das.Execute(CommandType.StoredProcedure, "GET_CATEGORY_ANCESTRY", "CATEGORIES", out dsCategories);
            this.das.ClearParameters();
			return dsCategories;
		}
        
        /// <summary>
        /// Walks the parents in memory instead of querying per level. Each row is inserted at
        /// position 0, so the result runs root first: 7 with parent 3 with parent 1 gives rows 1,
        /// 3, 7. If pdsSource has no rows or pintID is 0 or less, an empty DataSet with no tables
        /// is returned.
        /// </summary>
        public DataSet GetCategoryAncestory(DataSet pdsSource, int pintID)
        {
            // Create a dataset for the heirarchy
            DataSet dsHeirarchy = new DataSet();

            // Build an array to store the parent heirarcy
            DataRow[] drParent = null;
            int intParentID = -1;

            // Make sure the data set contains rows and id is greater than 0
            if(DataSetContainsRows(pdsSource) && pintID > 0)
            {
                // Create clone as we need the same schema
                dsHeirarchy = pdsSource.Clone();

                // Start the DataRow chain
                drParent = pdsSource.Tables[0].Select("ID = " + pintID.ToString());
                // Loop through the current category checking for parent
                while((drParent != null) && (drParent.Length > 0))
                {
                    // Add the current category as a new row at position 0 in the return DataSet
                    dsHeirarchy.Tables[0].Rows.InsertAt(dsHeirarchy.Tables[0].NewRow(), 0);
                    // A DataRow belongs to one table, so the values are copied into a new row of
                    // the cloned schema.
                    dsHeirarchy.Tables[0].Rows[0].ItemArray = drParent[0].ItemArray;
                
                    // Get the parent identifier
                    try { intParentID = Convert.ToInt32(drParent[0]["ID_PARENT"]); }
                    catch{ intParentID = -1; }
                    // A null, non-numeric, zero or negative ID_PARENT ends the walk. So does a
                    // parent ID with no matching row in pdsSource, which empties drParent.
                    if(intParentID <= 0)
                        break;
                    // have parent...get it and loop again
                    drParent = pdsSource.Tables[0].Select("ID = " + intParentID.ToString());
                }
            }
            return dsHeirarchy;
        }
        
        /// <summary>
        /// Retrieves all ancestor Category Call Scripts from the specified Category and combines them into one string.
        /// </summary>
        /// <param name="categoryIdentifier">Category to get the call script for.</param>
        public string GetCategoryCallScript(int categoryIdentifier)
        {
            // Get the category ancestory
            DataSet dsGetParents = GetCategoryAncestory(categoryIdentifier);

            // With no ancestry rows the script is an empty string.
            if(!DataSetContainsRows(dsGetParents))
                return "";

            // Create the string builder required
            StringBuilder sb = new StringBuilder();
            string callScript = "";

            // Loop through and add to string build if there is a script
            foreach(DataRow dr in dsGetParents.Tables[0].Rows)
            {
                // Null and whitespace-only scripts are skipped. The rest are kept in row order,
                // each followed by a blank line.
                if(!dr.IsNull("SCRIPT"))
                {
                    // Get the call script
                    callScript = dr["SCRIPT"].ToString();
                    // If not empty, denote new script found on next line
                    if(callScript.Trim().Length > 0)
                    {
                        sb.Append(callScript);
                        sb.Append(Environment.NewLine + Environment.NewLine);
                    }
                }
            }
            // Remove last two new line characters and return
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Retrieves a DataSet that contains partial or full category structure information
        /// </summary>
        /// <param name="pbInDetail">Indicates whether all or partial information should be retrieved</param>
        public DataSet GetCategoriesHierarchy(bool pbInDetail)
        {
            DataSet dsCategories;
            string sqlSelect = "SELECT ";
            // With pbInDetail false only ID and ID_PARENT come back. The in-memory ancestry walk
            // reads only these two columns.
            if(pbInDetail)
                sqlSelect += "* ";
            else
                sqlSelect += "ID, ID_PARENT ";
            sqlSelect += "FROM CATEGORIES";
            this.das.Execute(CommandType.Text, sqlSelect, "CATEGORIES", out dsCategories);

            return dsCategories;
        }
        #endregion
    }
}
