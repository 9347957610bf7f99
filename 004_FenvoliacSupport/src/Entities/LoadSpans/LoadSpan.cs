/*
 * Public load span types for attachments and custom notifications. Each adds public constructors
 * over its base class and forwards LoadProperties, Merge and LoadAllProperties to the base
 * unchanged; IsDirty reports the base's dirty check.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans {
    public class AlertCustomNotificationAttachmentLoadSpan : Generated.AlertCustomNotificationAttachmentLoadSpanBase {
        /// <summary>
        /// A span created with no arguments requests nothing and has no instantiating span.
        /// </summary>
        public AlertCustomNotificationAttachmentLoadSpan() : this(false) { }
        public AlertCustomNotificationAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal AlertCustomNotificationAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        internal AlertCustomNotificationAttachmentLoadSpan(AlertCustomNotificationAttachmentLoadSpan loadSpan) : base(loadSpan) { }
        
        internal override bool LoadProperties {
            get {
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// Reads the base class's IsBaseDirty explicitly, so the result is true only when a field's
        /// State is Dirty.
        /// </summary>
        public bool IsDirty {
			get {
				return base.IsBaseDirty;
			}
		}

        private bool IsBaseDirty {
			get {
				return true;
			}
		}        

        /// <summary>
        /// Only forwards to the base merge, which ORs flags and takes the argument's states.
        /// </summary>
        internal override void Merge(AlertCustomNotificationAttachmentLoadSpan loadSpan) {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties() {
            base.LoadAllProperties();
        }
    }

    /// <summary>
    /// Same shape as the attachment span, built on the custom notification base.
    /// </summary>
    public class AlertCustomNotificationLoadSpan : Generated.AlertCustomNotificationLoadSpanBase {
        public AlertCustomNotificationLoadSpan() : this(false) { }
        public AlertCustomNotificationLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal AlertCustomNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        internal AlertCustomNotificationLoadSpan(AlertCustomNotificationLoadSpan loadSpan) : base(loadSpan) { }
        
        internal override bool LoadProperties {
            get {
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// Uses the base field check, true only when one of the four fields is Dirty.
        /// </summary>
        public bool IsDirty {
			get {
				return base.IsBaseDirty;
			}
		}

        private bool IsBaseDirty {
			get {
				return true;
			}
		}        

        internal override void Merge(AlertCustomNotificationLoadSpan loadSpan) {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties() {
            base.LoadAllProperties();
        }
    }
}
