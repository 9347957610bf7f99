/*
 * Concrete load span for change statuses that adds nothing of its own and passes everything to the
 * generated base. Schedule spans create it lazily through the internal two-argument constructor,
 * passing themselves as the instantiating span, and clone it through the copy constructor when
 * copying a schedule span.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ChangeStatusLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeStatusLoadSpanBase
    {
        public ChangeStatusLoadSpan() :
                     		base(false, null)
        {
        }
        public ChangeStatusLoadSpan(bool loadAllProperties) :
            this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Passes the creating span on to the base. The schedule base uses this form, with
        /// loadAllProperties false, for its start and close status spans.
        /// </summary>
        internal ChangeStatusLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        internal ChangeStatusLoadSpan(ChangeStatusLoadSpan loadSpan) : base(loadSpan)
        {
        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }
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

        internal override void Merge(ChangeStatusLoadSpan loadSpan)
        {
            base.Merge(loadSpan); 
        }
       
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
