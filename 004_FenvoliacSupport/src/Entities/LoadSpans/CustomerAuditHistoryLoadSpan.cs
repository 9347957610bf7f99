using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// A CustomerAuditHistoryLoadSpan is a partial represenation of a <see cref="CustomerAuditHistory"/> objects and it's data in the database.
	/// CustomerAuditHistoryLoadSpans denote the loading times that should be done when
	/// retrieving the details of the given object. In this way, a programmer can
	/// specify which details should be loaded since the CustomerAuditHistoryLoadSpan
	/// denotes if a property has been loaded when retrieving a <see cref="CustomerAuditHistory"/>.
	/// </summary>
	public class CustomerAuditHistoryLoadSpan : LoadSpans.Generated.CustomerAuditHistoryLoadSpanBase
	{
		/// <summary>
		/// Starts with nothing selected and no instantiating span.
		/// </summary>
		public CustomerAuditHistoryLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Represents a <see cref="CustomerAuditHistory"/> and it's entire range of contents.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to load all properties immediately.</param>
		public CustomerAuditHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// This constructor allows the constructor to know that an Instantiating LoadSpan exists.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to load all properties immediately.</param>
		/// <param name="instantiatingLoadSpan">The span instantiating this LoadSpan.</param>
		internal CustomerAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		/// <summary>
		/// Copy the given load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy.</param>
		internal CustomerAuditHistoryLoadSpan(CustomerAuditHistoryLoadSpan loadSpan) : base(loadSpan)
		{
		}
		
		/// <summary>
		/// If any of the properties of this LoadSpan have Load set to true, this
		/// will return true.
		/// </summary>
        internal override bool LoadProperties
        {
            get
            {
                // This class adds no properties, so the base check is the whole answer.
                return base.LoadProperties ;
            }
        }
		
		/// <summary>
		/// If this span has been changed in any way, its IsDirty property will be
		/// set to true.
		/// </summary>
		public bool IsDirty
		{
            get
            {
				// base. reaches the inherited four-property check. The private IsBaseDirty below
				// always returns true and is not the one read here.
				return base.IsBaseDirty;
            }
		}
		
		/// <summary>
		/// Always reports this span as dirty.
		/// </summary>
		private bool IsBaseDirty
		{
		 	get
		 	{
				return true;
		 	}
		}
		
		/// <summary>
		/// <param name="loadSpan">The LoadSpan to apply.</param>
		/// </summary>
		internal override void Merge(CustomerAuditHistoryLoadSpan loadSpan)
		{
			// This class has no fields of its own, so the base merge covers everything.
			base.Merge(loadSpan);
		}
		
		/// <summary>
		/// Sets the load state of all properties of this class to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// There is nothing beyond the base properties to select.
			base.LoadAllProperties();
			
		}
		
	}
}
