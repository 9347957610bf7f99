namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// LoadSpan class for the <see cref="PriorityTimelineEvent" /> entity.
	/// </summary>
	public class PriorityTimelineEventLoadSpan : Generated.PriorityTimelineEventLoadSpanBase
	{
		#region Instance class constructors

		/// <summary>
		/// Intializes a new instance of the <see cref="PriorityTimelineEventLoadSpan" /> class.
		/// </summary>
		public PriorityTimelineEventLoadSpan()
			: this(false, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PriorityTimelineEventLoadSpan" /> class.
		/// </summary>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		public PriorityTimelineEventLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PriorityTimelineEventLoadSpan" /> class.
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
		internal PriorityTimelineEventLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Make a deep copy of the load span.
		/// </summary>
		internal PriorityTimelineEventLoadSpan(PriorityTimelineEventLoadSpan loadSpan)
			: base(loadSpan)
		{ }
		#endregion

		#region Public/protected properties

		#endregion

		#region Internal/private properties

		/// <summary>
		/// No members are declared for timeline events here, so the answer is whatever the
		/// generated base class reports.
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
				// base.IsBaseDirty refers to the inherited member, not to the private property of
				// the same name below, so only the base decides dirtiness.
				return base.IsBaseDirty;
			}
		}
		private bool IsBaseDirty { get { return true; } }

		/// <summary>
		/// Nothing beyond the base is tracked here, so merging two spans is exactly the base merge.
		/// </summary>
		internal override void Merge(PriorityTimelineEventLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Sets the <see cref="LoadSpan"/> to load the main set of properties of the <see cref="PriorityTimelineEvent" /> business entity,
		/// including all properties not considered PrimaryLoad. To Load a <see cref="PriorityTimelineEvent" /> without sub-collections, entities or PrimaryLoad properties, you should set <see cref="Load" /> to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// No extra members are declared, so this requests exactly what the base class requests
			// and nothing more.
			base.LoadAllProperties();
		}

		#endregion

	}
}
