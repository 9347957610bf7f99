using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the SqlReportPermission object.
	/// </summary>
	public class SqlReportPermissionCollection : EntityList<SqlReportPermission, SqlReportPermissionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public SqlReportPermissionCollection()
        {
        }
	}
}
