/*
 * Extends the asset type load span with a nested span for the custom-notification map and adds
 * that span to the base class's copying, loading, dirty-check, merge and load-all logic. Each
 * override runs the base step first and then applies the same step to the nested span.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class AssetTypeLoadSpan : AssetTypeLoadSpanBase
    {
        private AssetTypeCustomNotificationMapLoadSpan customNotifications;

        public AssetTypeLoadSpan() : this(false, null) { }

        public AssetTypeLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        internal AssetTypeLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        
        internal AssetTypeLoadSpan(AssetTypeLoadSpan loadSpan) : base(loadSpan)
        {
            // The nested map is copied only when the source has it loaded. Otherwise the field
            // stays null, and the getter later creates an unloaded span owned by this copy.
            if (loadSpan.CustomNotifications.Load) this.customNotifications = new AssetTypeCustomNotificationMapLoadSpan(loadSpan.CustomNotifications);
        }

        public AssetTypeCustomNotificationMapLoadSpan CustomNotifications
        {
            get
            {
                if (this.customNotifications == null) this.customNotifications = new AssetTypeCustomNotificationMapLoadSpan(false, this);
                return this.customNotifications;
            }
        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties || this.CustomNotifications.Load;
            }
        }

        public bool IsDirty
        {
            // base.IsBaseDirty reads the base class's check over its 22 fields; the nested map's
            // state is then checked as well.
            get { return base.IsBaseDirty || this.CustomNotifications.State.Equals(LoadSpanState.Dirty); }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(AssetTypeLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            // The nested map is merged only when the source loaded it, but its state is passed to
            // SetState in every case.
            if (loadSpan.CustomNotifications.Load) this.CustomNotifications.Merge(loadSpan.CustomNotifications);
            this.CustomNotifications.SetState(loadSpan.CustomNotifications.State);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.CustomNotifications.Load = true;
        }
    }
}
