/*
 * Concrete load span for the link between a parent change and a child change. It adds no members
 * and routes construction, load-flag checks, dirty checks, merging and load-all requests to the
 * generated base. The internal constructors provide the owner-linked and copy forms of
 * construction.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ChangeScheduleRelationshipLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeScheduleRelationshipLoadSpanBase
    {
        public ChangeScheduleRelationshipLoadSpan() :
                     		base(false, null)
        {
        }
        public ChangeScheduleRelationshipLoadSpan(bool loadAllProperties) :
            this(loadAllProperties, null)
        {
        }

        internal ChangeScheduleRelationshipLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        internal ChangeScheduleRelationshipLoadSpan(ChangeScheduleRelationshipLoadSpan loadSpan) : base(loadSpan)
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
        /// Uses the base IsBaseDirty, so this is true when either the Parent or the Child change
        /// span reports Dirty.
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

        internal override void Merge(ChangeScheduleRelationshipLoadSpan loadSpan)
        {
            base.Merge(loadSpan); 
        }
       
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
