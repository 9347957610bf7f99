using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Provides access to the database for Knowledgebase-related functions.
	/// </summary>
	public class KnowledgeProxyService : DataProxyService
	{
		/// <summary>
		/// Retrieves Knowledgebase entry from the database.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public KnowledgeData GetEntry(int id)
		{
			// Ids of zero or below are rejected before any query runs.
			if(id <= 0) {
				throw new ArgumentException("Invalid Knowledge Id.", id.ToString());
			}

			string query = "SELECT * FROM KBASE WHERE \"ID\" = " + id.ToString();

			DataSet resultsDS;
			das.Execute(CommandType.Text, query, "KBASE", out resultsDS);
			// Reads only the first row of the first table. No matching row throws from rows[0]
			// instead of returning null.
			KnowledgeData entry = new KnowledgeData(resultsDS);

			// The category proxy is disposed as soon as the names are read.
			using(CategoryProxyService catProxy = new CategoryProxyService())
			{
				entry.Categories = catProxy.GetCategoryNames(entry.CategoryId);
			}

			return entry;
		}
		
		/// <summary>
		/// Gets a collection of KnowledgeData instances matching the provided search parameters.
		/// </summary>
		public KnowledgeDataCollection GetCollection(KnowledgeApprovalStatusTypes approvalStatusType, KnowledgeSearchTargetTypes searchTargetType, int[] categoryId, string searchString)
		{
			return new KnowledgeDataCollection(GetDataSet(approvalStatusType, searchTargetType, categoryId, searchString));
		}

		/// <summary>
		/// Gets the knowledgebase DataSet for the specified statusType and categoryId
		/// </summary>
		public DataSet GetDataSet(KnowledgeApprovalStatusTypes statusType, KnowledgeSearchTargetTypes targetType, int[] categoryId, string searchString)
		{
			// Clauses are added in the order search, status, category. Each starts with WHERE if
			// strWhere is still empty, otherwise with AND.
			string strSelect  = "SELECT * ";
			string strFrom    = "FROM KBASE ";
			string strWhere   = "";
			string strClause;
			
			// check for any search string entry
			if(searchString != null)
			{
				// determine whether or not we're adding to an existing where clause.
				strClause = (strWhere.Length > 0) ? "AND " : "WHERE ";

				// append qualifying sub-clause.
				switch(targetType) {
					// Any target other than these two searches both PROBLEM and RESOLUTION.
					case KnowledgeSearchTargetTypes.ProblemDescription:	
						strWhere += strClause + "\"PROBLEM\" LIKE @searchString ";
						break;
					case KnowledgeSearchTargetTypes.ProblemResolution:
						strWhere += strClause + "\"RESOLUTION\" LIKE @searchString ";
						break;
					default:
						strWhere += strClause + "(\"PROBLEM\" LIKE @searchString ";
						strWhere += "OR \"RESOLUTION\" LIKE @searchString) ";
						break;
				}
			}

			// determine whether or not we're adding to an existing where clause.
			strClause = (strWhere.Length > 0) ? "AND " : "WHERE ";

			// append qualifying sub-clause.
			if(statusType != KnowledgeApprovalStatusTypes.AnyStatus) {
				// AnyStatus adds no status filter. Otherwise the enum's integer is compared.
				strWhere += strClause + "APPROVAL_STATUS = " + ((int)statusType).ToString() + " ";
			}
            
			// Null, empty, or a single 0 adds no category filter. A 0 inside a longer array still
			// becomes ID_CATEGORY = 0. Example: {3,7} gives "( ID_CATEGORY = 3 OR ID_CATEGORY = 7
			// ) ".
			if(categoryId != null)
			{
				// determine whether or not we're adding to an existing where clause.
				strClause = (strWhere.Length > 0) ? "AND " : "WHERE ";

				// append qualifying sub-clause.
				if(categoryId.Length > 1)
				{
					strWhere += strClause + "( ";
					for(int i = 0;i < categoryId.Length;i++){
						strWhere += ((i > 0) ? "OR " : "") + "ID_CATEGORY = " + categoryId[i].ToString() + " ";
					}
					strWhere += ") ";
				}
				else if(categoryId.Length == 1 && categoryId[0] != 0)
				{
					strWhere += strClause + "ID_CATEGORY = " + categoryId[0].ToString() + " ";
				}
			}

			DataSet	resultsDS;
			string	strSQL		= strSelect+strFrom+strWhere;

			try
			{
				if(searchString != null)
					das.AddParameter("@searchString", ParameterDirection.Input, ParameterType.VarChar, searchString.Length + 2, "%" + searchString + "%");

				// Trim drops the trailing space left by the last clause.
				das.Execute(CommandType.Text, strSQL.Trim(), "KBASE", out resultsDS);
			}
			finally
			{
				das.ClearParameters();
			}

			return resultsDS;
		}	
	}
}
