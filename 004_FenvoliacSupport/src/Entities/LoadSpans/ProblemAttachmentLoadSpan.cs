namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// LoadSpan class for the <see cref="ProblemAttachment" /> entity.
	/// </summary>
	public class ProblemAttachmentLoadSpan : Generated.ProblemAttachmentLoadSpanBase
	{
		#region Instance class constructors

		/// <summary>
		/// Intializes a new instance of the <see cref="ProblemAttachmentLoadSpan" /> class.
		/// </summary>
		public ProblemAttachmentLoadSpan()
			: this(false, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemAttachmentLoadSpan" /> class.
		/// </summary>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		public ProblemAttachmentLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemAttachmentLoadSpan" /> class.
		/// </summary>
		/// <param name="instantiatingLoadSpan">
		/// <para>
		/// The <see cref="LoadSpanBase" /> with which this <see cref="LoadSpan" /> is being instantiated.
		/// If this <see cref="LoadSpan" /> is not instantiated from another <see cref="LoadSpan" /> its value is null.
		/// </para>
		/// <para>
		/// Should be exposed as ParentLoadSpan if instantiatingLoadSpan is exposed as a public property in a subclass.
		/// </para>
		/// </param>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		internal ProblemAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Make a deep copy of the load span.
		/// </summary>
		internal ProblemAttachmentLoadSpan(ProblemAttachmentLoadSpan loadSpan)
			: base(loadSpan)
		{ }
		#endregion

		#region Public/protected properties

		#endregion

		#region Internal/private properties

		/// <summary>
		/// Attachments add no properties or child spans in this class, so the generated base alone
		/// decides whether any properties load.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		#endregion

		#region Internal/private methods

		/// <summary>
		/// Reports whether this <see cref="LoadSpan" /> has dirty properties, collections, or components.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				// base.IsBaseDirty binds to the inherited member, not to the private IsBaseDirty
				// declared below, so dirtiness comes only from the base.
				return base.IsBaseDirty;
			}
		}
		private bool IsBaseDirty { get { return true; } }

		/// <summary>
		/// With nothing declared here, merging another attachment span is exactly the base merge.
		/// </summary>
		internal override void Merge(ProblemAttachmentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Sets the <see cref="LoadSpan"/> to load the main set of properties of the <see cref="ProblemAttachment" /> business entity,
		/// including all properties not considered PrimaryLoad. To Load a <see cref="ProblemAttachment" /> without sub-collections, entities or PrimaryLoad properties, you should set <see cref="Load" /> to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// No members of its own are declared, so loading all properties means only what the
			// base class loads.
			base.LoadAllProperties();
		}

		#endregion

	}
}
