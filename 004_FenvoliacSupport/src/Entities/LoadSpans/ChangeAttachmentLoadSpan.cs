namespace Fenvolia.cSupport.Entities.LoadSpans
{
    using System.Security;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;

    /// <summary>
    /// Defines the data fields that should be retrieved for a ChangeAttachment.
    /// </summary>
	public class ChangeAttachmentLoadSpan : ChangeAttachmentLoadSpanBase
	{
        /// <summary>
        /// Default ChangeAttachmentLoadSpan constructor.
        /// Does not set any LoadSpan properties to true.
        /// </summary>
        public ChangeAttachmentLoadSpan()
            : this(false, null)
        {
        }
		
        /// <summary>
        /// ChangeAttachmentLoadSpan constructor with parameters to determine if any of the simple properties should be set to true.
        /// </summary>
        /// <param name="loadAllProperties">Property that determines if all simple properties should be loaded or not</param>
        public ChangeAttachmentLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }
		
		/// <summary>
		/// Used with an owning span passed as instantiatingLoadSpan, or null for a top-level span.
		/// </summary>
		internal ChangeAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: 
				base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// No fields are declared here, so the base constructor does all the copying.
		/// </summary>
		internal ChangeAttachmentLoadSpan(ChangeAttachmentLoadSpan loadSpan)
			:
				base(loadSpan)
		{
		}

		/// <summary>
		/// With no extra fields, this is exactly the inherited check.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

        /// <summary>
        /// Determines if the <see cref="ChangeAttachmentLoadSpan"/> or any of its properties are dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // Dirty only when one of the six base-class fields is dirty.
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

		internal override void Merge(ChangeAttachmentLoadSpan loadSpan)
		{
			// Nothing is added here. The base merge handles every flag and state.
			base.Merge(loadSpan);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="ChangeAttachmentLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        {
			// No extra fields exist, so this is the same as the base method.
			base.LoadAllProperties();
		}
	}
}
