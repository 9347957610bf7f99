/*
 * Adds no members of its own to the generated change-notification span: LoadProperties, IsDirty,
 * Merge and LoadAllProperties each forward to the base, and the constructors mirror the base's to
 * give public roots, parented children and deep copies.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ChangeNotificationLoadSpan : ChangeNotificationLoadSpanBase
    {
        public ChangeNotificationLoadSpan() : this(false, null) { }
        public ChangeNotificationLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal ChangeNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        internal ChangeNotificationLoadSpan(ChangeNotificationLoadSpan loadSpan) : base(loadSpan) { }

        internal override bool LoadProperties {
	        get
	        {
		        return base.LoadProperties;
	        }
        }

        public bool IsDirty {
	        get
	        {
                // Reads the base's internal IsBaseDirty, not the private property below, because
                // base. binds to the base class member.
                return base.IsBaseDirty;
	        }
        }

        private bool IsBaseDirty {
	        get { return true; }
        }

        internal override void Merge(ChangeNotificationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
