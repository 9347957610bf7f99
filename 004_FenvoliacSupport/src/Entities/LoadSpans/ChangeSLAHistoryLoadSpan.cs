/*
 * Concrete load span for change SLA history records. It adds no members of its own and passes
 * construction, load-flag checks, dirty checks, merging and load-all requests straight to the
 * generated base. The internal two-argument constructor passes an owning load span on to the base,
 * and the copy constructor clones an existing span's load flags.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ChangeSLAHistoryLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeSLAHistoryLoadSpanBase
    {
        public ChangeSLAHistoryLoadSpan() :
                     		base(false, null)
        {
        }
        public ChangeSLAHistoryLoadSpan(bool loadAllProperties) :
            this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Passes the creating span on to the base, so a span built here can be tied to the load
        /// span that owns it.
        /// </summary>
        internal ChangeSLAHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        internal ChangeSLAHistoryLoadSpan(ChangeSLAHistoryLoadSpan loadSpan) : base(loadSpan)
        {
        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }
        /// <summary>
        /// Reads the base class's IsBaseDirty, so it is true when any of created date, entry,
        /// change number or the owner span is in the Dirty state.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty;
            }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(ChangeSLAHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan); 
        }
       
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
