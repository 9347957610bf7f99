namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// LoadSpan class for the <see cref="PendingApprovalRequest" /> entity.
	/// </summary>
	public class PendingApprovalRequestLoadSpan : Generated.PendingApprovalRequestLoadSpanBase
	{
		#region Instance class constructors

		/// <summary>
		/// Intializes a new instance of the <see cref="PendingApprovalRequestLoadSpan" /> class.
		/// </summary>
		public PendingApprovalRequestLoadSpan()
			: this(false, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PendingApprovalRequestLoadSpan" /> class.
		/// </summary>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		public PendingApprovalRequestLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PendingApprovalRequestLoadSpan" /> class.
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
		internal PendingApprovalRequestLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Make a deep copy of the load span.
		/// </summary>
		internal PendingApprovalRequestLoadSpan(PendingApprovalRequestLoadSpan loadSpan)
			: base(loadSpan)
		{ }
		#endregion

		#region Public/protected properties

		#endregion

		#region Internal/private properties

		/// <summary>
		/// This span declares no properties or navigation spans of its own, so what loads beyond
		/// the bare entity is decided entirely by the generated base class.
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
				// base.IsBaseDirty binds to the inherited member, not to the private property
				// declared below, so the base alone decides dirtiness.
				return base.IsBaseDirty;
			}
		}
		private bool IsBaseDirty { get { return true; } }

		/// <summary>
		/// No extra flags or child spans exist here to union, so merging is exactly the base merge.
		/// </summary>
		internal override void Merge(PendingApprovalRequestLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Sets the <see cref="LoadSpan"/> to load the main set of properties of the <see cref="PendingApprovalRequest" /> business entity,
		/// including all properties not considered PrimaryLoad. To Load a <see cref="PendingApprovalRequest" /> without sub-collections, entities or PrimaryLoad properties, you should set <see cref="Load" /> to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// With no members of its own, loading all properties requests only what the base class
			// requests.
			base.LoadAllProperties();
		}

		#endregion

	}
}
