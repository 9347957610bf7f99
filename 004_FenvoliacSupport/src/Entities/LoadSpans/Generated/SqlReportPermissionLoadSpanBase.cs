/*
 * Load plan for a SQL report permission: one field flag for the report guid and a nested
 * GroupLoadSpan for RepGroup, both created on first read. Copying, merging and loading handle the
 * group only through its own copy constructor, Merge, SetState and Load.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class SqlReportPermissionLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty sqlReportGuid;

        /// <summary>
        /// Stays null until RepGroup is read, unless the copy constructor cloned a flagged source
        /// group.
        /// </summary>
        private GroupLoadSpan repGroup;

        protected SqlReportPermissionLoadSpanBase(SqlReportPermissionLoadSpanBase loadSpan)
            : this(false,
                   null)
        {

            this.Load = loadSpan.Load;

            this.SqlReportGuid.Load = loadSpan.SqlReportGuid.Load;

            // The group is cloned only when flagged; otherwise the copy builds its own empty one
            // later.
            if (loadSpan.RepGroup.Load) {
                repGroup = new GroupLoadSpan(loadSpan.RepGroup);
            }
        }

        protected SqlReportPermissionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        public LoadSpanProperty SqlReportGuid
        {
            get
            {
                if (sqlReportGuid == null) {
                    sqlReportGuid = new LoadSpanProperty(this);
                }
                return sqlReportGuid;
            }
        }

        public GroupLoadSpan RepGroup {
            get {
                if (repGroup == null) {
                    repGroup = new GroupLoadSpan(false, this);
                }
                return repGroup;
            }
        }

        #region LoadSpanBase

        internal virtual bool LoadProperties
        {
            get
            {
                return (SqlReportGuid.Load || RepGroup.Load);
            }
        }

        #endregion

        internal bool IsBaseDirty
        {
            get
            {
                return (SqlReportGuid.State.Equals(LoadSpanState.Dirty) || RepGroup.State.Equals(LoadSpanState.Dirty));
            }
        }


        /// <summary>
        /// The guid flag becomes the OR of both sides. The group merges recursively only if the
        /// other side flags it, but its state is copied either way.
        /// </summary>
        internal virtual void Merge(SqlReportPermissionLoadSpan loadSpan)
        {
            this.SqlReportGuid.Load = this.SqlReportGuid.Load || loadSpan.SqlReportGuid.Load;

            if (loadSpan.RepGroup.Load) {
                RepGroup.Merge(loadSpan.RepGroup);
            }


            this.SqlReportGuid.SetState(loadSpan.SqlReportGuid.State);

            RepGroup.SetState(loadSpan.RepGroup.State);
        }


        public override void LoadAllProperties()
        {
            this.SqlReportGuid.Load = true;

            // Sets the group's span-level flag alone, not the flags inside it.
            RepGroup.Load = true;
        }

    }
}
