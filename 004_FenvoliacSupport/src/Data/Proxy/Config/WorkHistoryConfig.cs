/*
 * Holds five work-history flags in internal boolean fields and exposes each through a getter-only
 * public property.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
    public class WorkHistoryConfig
    {
        /// <summary>
        /// These have no initializers, so each flag is false until code in the same assembly
        /// assigns it; this class never sets them.
        /// </summary>
        internal bool postFromCallScripts;
        internal bool workHistoryTimeRequired;
        internal bool repHistoryDialogEnabled;
        internal bool saveRouteCommentsToWorkHistory;
        internal bool allowAddWorkHistoryOnClosedIncidents;

        /// <summary>
        /// Each getter returns its field directly, so a later assignment shows on the next read.
        /// </summary>
        public bool PostFromCallScripts
        {
            get
            {
                return this.postFromCallScripts;
            }
        }

        public bool WorkHistoryTimeRequired
        {
            get
            {
                return this.workHistoryTimeRequired;
            }
        }

        public bool RepHistoryDialogEnabled
        {
            get
            {
                return this.repHistoryDialogEnabled;
            }
        }

        public bool SaveRouteCommentsToWorkHistory
        {
            get
            {
                return this.saveRouteCommentsToWorkHistory;
            }
        }

        public bool AllowAddWorkHistoryOnClosedIncidents
        {
            get
            {
                return this.allowAddWorkHistoryOnClosedIncidents;
            }
        }
    }
}
