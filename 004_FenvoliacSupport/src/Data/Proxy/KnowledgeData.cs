/*
 * Builds a KnowledgeData from the first row of the first table of a query result. Each constructor
 * narrows its input one level and hands it to the next, down to the DataRow constructor. That
 * constructor reads each column in its own try block and swallows any exception. A missing column
 * or unparsable text therefore leaves that field at its initializer value. An empty table still
 * throws at rows[0], outside any try. Categories and KeywordId are never read from the row.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Data.Proxy
{
    /// <summary>
    /// Provides a container for passing Knowledgebase data between layers.
    /// </summary>
    [Serializable]
    public class KnowledgeData
    {
        /// <summary>
        /// Constructs an instance of the object.
        /// </summary>
        public KnowledgeData()
        {

        }

        /// <summary>
        /// Constructs an instance of the object.
        /// </summary>
        public KnowledgeData(DataSet dataSet)
            : this(dataSet.Tables)
        {

        }

        /// <summary>
        /// Constructs an instance of the object.
        /// </summary>
        public KnowledgeData(DataTableCollection tables)
            : this(tables[0])
        {

        }

        /// <summary>
        /// Constructs an instance of the object.
        /// </summary>
        public KnowledgeData(DataTable table)
            : this(table.Rows)
        {

        }

        /// <summary>
        /// Constructs an instance of the object.
        /// </summary>
        public KnowledgeData(DataRowCollection rows)
            : this(rows[0])
        {

        }

        /// <summary>
        /// Constructs an instance of the object.
        /// </summary>
        public KnowledgeData(DataRow row)
        {
            // Each column has its own try, so one bad column does not stop the rest from loading.
            try
            {
                // A DBNull ID gives an empty string, Int32.Parse throws, and Id stays 0.
                this.Id = Int32.Parse(row["ID"].ToString());
            }
            catch { }

            try
            {
                // DateTime.Parse uses the current culture. On failure, Created keeps the
                // DateTime.Now taken when this object was constructed.
                this.Created = DateTime.Parse(row["DT_CREATED"].ToString());
            }
            catch { }

            try
            {
                // For string columns, DBNull.ToString gives an empty string, so a null PROBLEM
                // replaces the default with "" instead of being skipped.
                this.Problem = row["PROBLEM"].ToString();
            }
            catch { }

            try
            {
                this.Resolution = row["RESOLUTION"].ToString();
            }
            catch { }

            try
            {
                this.CategoryId = Int32.Parse(row["ID_CATEGORY"].ToString());
            }
            catch { }

            try
            {
                this.Number = row["NUMBER"].ToString();
            }
            catch { }

            try
            {
                // Any parsed integer passes the cast, including one with no named enum member.
                this.ApprovalStatus = (KnowledgeApprovalStatusTypes)Int32.Parse(row["APPROVAL_STATUS"].ToString());
            }
            catch { }

            try
            {
                this.Source = row["SOURCE"].ToString();
            }
            catch { }

            try
            {
                this.AuthorId = Int32.Parse(row["ID_AUTHOR"].ToString());
            }
            catch { }

            try
            {
                this.DeclineComment = row["DECLINE_COMMENT"].ToString();
            }
            catch { }

            try
            {
                this.ErrorMessage = row["ERROR_MESSAGE"].ToString();
            }
            catch { }

            try
            {
                this.SolutionSteps = row["SOLUTION_STEPS"].ToString();
            }
            catch { }

            try
            {
                this.Cause = row["CAUSE"].ToString();
            }
            catch { }

            try
            {
                this.WebLink = row["WEBLINK"].ToString();
            }
            catch { }
        }
        public int Id = 0;
        public int CategoryId = 0;
        /// <summary>
        /// Left null by every constructor. KnowledgeProxyService.GetEntry fills it from the
        /// category ID.
        /// </summary>
        public string[] Categories;
        public string Problem = "";
        public string Resolution = "";
        public DateTime Created = DateTime.Now;
        public System.String Number = "";

        /// <summary>
        /// Used when APPROVAL_STATUS is missing or not an integer.
        /// </summary>
        public KnowledgeApprovalStatusTypes ApprovalStatus = KnowledgeApprovalStatusTypes.PendingApproval;
        public System.String Source = "n/a:n/a";
        public int AuthorId = 0;
        /// <summary>
        /// Starts at -1 and is not set from the row.
        /// </summary>
        public int KeywordId = -1;
        public string DeclineComment = string.Empty;

        public string ErrorMessage = string.Empty;
        public string SolutionSteps = string.Empty;
        public string Cause = string.Empty;
        public string WebLink = string.Empty;
    }
}
