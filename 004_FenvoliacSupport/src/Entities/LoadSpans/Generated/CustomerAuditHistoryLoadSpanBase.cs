using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A CustomerAuditHistoryLoadSpanBase is a partial represenation of a <see cref="CustomerAuditHistory"/> objects and it's data in the database.
	/// CustomerAuditHistoryLoadSpans denote the loading times that should be done when
	/// retrieving the details of the given object. In this way, a programmer can
	/// specify which details should be loaded since the CustomerAuditHistoryLoadSpan
	/// denotes if a property has been loaded when retrieving a <see cref="CustomerAuditHistory"/>.
	/// </summary>
	public abstract class CustomerAuditHistoryLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Each child span and property is created by its getter on first read.
		/// </summary>
		LoadSpanProperty createdDate;
		
		LoadSpanProperty entry;
		
		SupportRepresentativeLoadSpan owner;
		
		CustomerLoadSpan customer;
		
		/// <summary>
		/// Copy the given load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy.</param>
		protected CustomerAuditHistoryLoadSpanBase(CustomerAuditHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			// The constructor chains to this(false, null), so the copy has no instantiating span.
			// Only this span's own Load flag is copied here.
			Load = loadSpan.Load;
			
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			
			Entry.Load = loadSpan.Entry.Load;
			
			// Child spans are deep-copied only when selected. The rest are created fresh and
			// unselected on first read.
			if (loadSpan.Owner.Load)
			{
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
			
			if (loadSpan.Customer.Load)
			{
				this.customer = new CustomerLoadSpan(loadSpan.Customer);
			}
		}

		/// <summary>
		/// Represents a <see cref="CustomerAuditHistory"/> and it's entire range of contents.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to load all properties immediately.</param>
		protected CustomerAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		/// <summary>
		/// If true, the CreatedDate will be returned when loading objects
		/// of this type.
		/// </summary>
		public LoadSpanProperty CreatedDate
		{
			get
            {
                if (this.createdDate == null)
				{
					this.createdDate = new LoadSpanProperty(this);
				}
				return this.createdDate;
            }
		}
		
		/// <summary>
		/// If true, the Entry will be returned when loading objects
		/// of this type.
		/// </summary>
		public LoadSpanProperty Entry
		{
			get
            {
                if (this.entry == null)
				{
					this.entry = new LoadSpanProperty(this);
				}
				return this.entry;
            }
		}
		
		/// <summary>
		/// Owner represents the <see cref="LoadSpans.SupportRepresentativeLoadSpan"/> for loading data
		/// from the Owner property on a <see cref="CustomerAuditHistory"/>
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
            {
                if (this.owner == null)
				{
					this.owner = new SupportRepresentativeLoadSpan(false, this);
				}
				return this.owner;
            }
		}
		
		/// <summary>
		/// Customer represents the <see cref="LoadSpans.CustomerLoadSpan"/> for loading data
		/// from the Customer property on a <see cref="CustomerAuditHistory"/>
		/// </summary>
		public CustomerLoadSpan Customer
		{
			get
            {
                if (this.customer == null)
				{
					this.customer = new CustomerLoadSpan(false, this);
				}
				return this.customer;
            }
		}
		
		/// <summary>
		/// If any of the properties of this LoadSpan have Load set to true, this
		/// will return true.
		/// </summary>
		internal virtual bool LoadProperties
		{
            get
            {
                // Checks only the properties, not this span's own Load. || stops at the first true
                // result, so later children may stay uncreated.
                return	 CreatedDate.Load || Entry.Load || Owner.Load || Customer.Load;
            }
		}
		
		/// <summary>
		/// If this span has been changed in any way, its IsDirty property will be
		/// set to true.
		/// </summary>
		internal bool IsBaseDirty
		{
            get
            {
				// This is what the derived class's IsDirty returns.
				return CreatedDate.State.Equals(LoadSpanState.Dirty) || Entry.State.Equals(LoadSpanState.Dirty) || Owner.State.Equals(LoadSpanState.Dirty) || Customer.State.Equals(LoadSpanState.Dirty);
            }
		}
		
		/// <summary>
		/// <param name="loadSpan">The LoadSpan to apply.</param>
		/// </summary>
		internal virtual void Merge(CustomerAuditHistoryLoadSpan loadSpan)
		{
			// Merge properties
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			
			// Flags are OR'ed, so merging can add a selection but never remove one.
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			
			if (loadSpan.Owner.Load)
			{
				Owner.Merge(loadSpan.Owner);
			}
			
			if (loadSpan.Customer.Load)
			{
				Customer.Merge(loadSpan.Customer);
			}
		
			// Merge LoadSpanStates.
			// These set the states of properties to what is specified on the original span.
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			
			Entry.SetState(loadSpan.Entry.State);
			
			// States are copied last and even for children that were not merged, so loadSpan's
			// states always win.
			Owner.SetState(loadSpan.Owner.State);
			
			Customer.SetState(loadSpan.Customer.State);
		}
		
		/// <summary>
		/// Sets the load state of all properties of this class to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Each getter creates its child if needed before selecting it.
			CreatedDate.Load = true;
			Entry.Load = true;
			Owner.Load = true;
			Customer.Load = true;
		}
	}
}
