namespace Fenvolia.cSupport.Entities.LoadSpans
{
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;

	/// <summary>
	/// LoadSpan class used by the CustomFieldCollection class.
	/// </summary>
	public class CustomFieldCollectionLoadSpan : CustomFieldCollectionLoadSpanBase
	{
		/// <summary>
		/// Initializes a new instance of the CustomFieldCollectionLoadSpan class.
		/// </summary>
		public CustomFieldCollectionLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CustomFieldCollectionLoadSpan class.
		/// </summary>
		/// <param name="loadAllProperties">A value indicating whether to load all
		/// properties of the CustomFieldCollectionLoadSpan.</param>
		public CustomFieldCollectionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CustomFieldCollectionLoadSpan class.
		/// </summary>
		internal CustomFieldCollectionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// No members are added, so the base copy constructor copies everything this span selects.
		/// </summary>
		internal CustomFieldCollectionLoadSpan(CustomFieldCollectionLoadSpan loadSpan) : base((CustomFieldCollectionLoadSpanBase)loadSpan)
		{
		}

		internal override bool LoadProperties
		{
			get 
			{
				return 
					base.LoadProperties
					;
			}
		}

		/// <summary>
		/// Gets a value indicating whether an update through the generated Save method will actually
		/// affect the database.
		/// </summary>
		public bool IsDirty
		{
			// The base qualifier is required; unqualified, the name would bind to the private
			// property below.
			get { return base.IsBaseDirty; }
		}

		private bool IsBaseDirty
		{
			get { return true; }
		}

		/// <summary>
		/// Merging is entirely the base's: Load flags are ORed and states come from the incoming
		/// span.
		/// </summary>
		internal override void Merge(CustomFieldCollectionLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			base.LoadAllProperties();
		}

	}
}
