namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// LoadSpan class for the <see cref="ProblemCorrespondenceHistory" /> entity.
	/// </summary>
	public class ProblemCorrespondenceHistoryLoadSpan : Generated.ProblemCorrespondenceHistoryLoadSpanBase
	{
		#region Instance class constructors

		/// <summary>
		/// Intializes a new instance of the <see cref="ProblemCorrespondenceHistoryLoadSpan" /> class.
		/// </summary>
		public ProblemCorrespondenceHistoryLoadSpan()
			: this(false, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemCorrespondenceHistoryLoadSpan" /> class.
		/// </summary>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		public ProblemCorrespondenceHistoryLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemCorrespondenceHistoryLoadSpan" /> class.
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
		internal ProblemCorrespondenceHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Make a deep copy of the load span.
		/// </summary>
		internal ProblemCorrespondenceHistoryLoadSpan(ProblemCorrespondenceHistoryLoadSpan loadSpan)
			: base(loadSpan)
		{ }
		#endregion

		#region Public/protected properties

		#endregion

		#region Internal/private properties

		/// <summary>
		/// Correspondence history declares no properties or child spans here, so the generated base
		/// class alone decides whether any properties load.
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
				// declared below, so dirtiness comes only from the base class.
				return base.IsBaseDirty;
			}
		}
		private bool IsBaseDirty { get { return true; } }

		/// <summary>
		/// With no flags or child spans of its own to union, merging is exactly the base merge.
		/// </summary>
		internal override void Merge(ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Sets the <see cref="LoadSpan"/> to load the main set of properties of the <see cref="ProblemCorrespondenceHistory" /> business entity,
		/// including all properties not considered PrimaryLoad. To Load a <see cref="ProblemCorrespondenceHistory" /> without sub-collections, entities or PrimaryLoad properties, you should set <see cref="Load" /> to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// No members are declared in this class, so loading all properties requests only what
			// the base class requests.
			base.LoadAllProperties();
		}

		#endregion

	}
}
