namespace Fenvolia.cSupport.Entities.LoadSpans
{
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;

	/// <summary>
	/// LoadSpan class used by the CustomFieldValue class.
	/// </summary>
	public class CustomFieldValueLoadSpan : CustomFieldValueLoadSpanBase
	{
		/// <summary>
		/// Initializes a new instance of the CustomFieldValueLoadSpan class.
		/// </summary>
		public CustomFieldValueLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CustomFieldValueLoadSpan class.
		/// </summary>
		/// <param name="loadAllProperties">A value indicating whether to load all
		/// properties of the CustomFieldValueLoadSpan.</param>
		public CustomFieldValueLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CustomFieldValueLoadSpan class.
		/// </summary>
		internal CustomFieldValueLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// No members are added, so the base constructor copies the Value flag and, when selected,
		/// the definition span.
		/// </summary>
		internal CustomFieldValueLoadSpan(CustomFieldValueLoadSpan loadSpan) : base((CustomFieldValueLoadSpanBase)loadSpan)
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
		/// Merging is entirely the base's, including the definition span.
		/// </summary>
		internal override void Merge(CustomFieldValueLoadSpan loadSpan)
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
