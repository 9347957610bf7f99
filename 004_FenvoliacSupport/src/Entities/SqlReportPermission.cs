/*
 * Adds only constructors to the generated report permission entity. The parameterless one passes
 * identifier 0 to the base, and the others pass the given identifier with either a fresh load span
 * or the caller's.
 */
namespace Fenvolia.cSupport.Entities
{
    public class SqlReportPermission : Fenvolia.cSupport.Entities.Generated.SqlReportPermissionBase
    {
        #region Constructors

        public SqlReportPermission()
            : base(0)
        {
        }

        public SqlReportPermission(int identifier)
            : base(identifier, new LoadSpans.SqlReportPermissionLoadSpan(false))
        {
        }

        public SqlReportPermission(int identifier, LoadSpans.SqlReportPermissionLoadSpan sqlReportPermissionLoadSpan)
            : base(identifier, sqlReportPermissionLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
