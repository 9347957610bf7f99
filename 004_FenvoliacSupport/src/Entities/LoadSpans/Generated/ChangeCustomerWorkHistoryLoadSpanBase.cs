using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomerWorkHistory table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public abstract class ChangeCustomerWorkHistoryLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Each field stays null until its getter first runs. The copy constructor, LoadProperties,
		/// IsBaseDirty, Merge and LoadAllProperties each list all five, so a new column must be
		/// added to every one of them.
		/// </summary>
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty changeNumber;
		private LoadSpanProperty isSystemCreated;
		private SupportRepresentativeLoadSpan owner;

		/// <summary>
		/// Chains to this(false, null), so the copy starts with nothing selected and no
		/// instantiating span, then takes only the source's Load flags; property states are not
		/// copied.
		/// </summary>
		protected ChangeCustomerWorkHistoryLoadSpanBase(ChangeCustomerWorkHistoryLoadSpanBase loadSpan) :
			this(false, null)
		{
			Load = loadSpan.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Entry.Load = loadSpan.Entry.Load;
			ChangeNumber.Load = loadSpan.ChangeNumber.Load;
			IsSystemCreated.Load = loadSpan.IsSystemCreated.Load;
			// The owner is rebuilt from the source only when it is loaded. Otherwise it stays null
			// and a fresh unloaded span is made on first access, so the copy never holds the
			// source's owner instance.
			if(loadSpan.Owner.Load)
				owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
		}

		protected ChangeCustomerWorkHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
			// nothing to do here
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the CreatedDate property.
		/// </summary>
		public LoadSpanProperty CreatedDate
		{
			get
			{
				// The getter allocates on first use and ties the property to this span, so callers
				// never see null.
				if(createdDate == null)
					createdDate = new LoadSpanProperty(this);

				return createdDate;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Entry property.
		/// </summary>
		public LoadSpanProperty Entry
		{
			get
			{
				if(entry == null)
					entry = new LoadSpanProperty(this);

				return entry;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the ChangeNumber property.
		/// </summary>
		public LoadSpanProperty ChangeNumber
		{
			get
			{
				if(changeNumber == null)
					changeNumber = new LoadSpanProperty(this);

				return changeNumber;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the IsSystemCreated property.
		/// </summary>
		public LoadSpanProperty IsSystemCreated
		{
			get
			{
				if(isSystemCreated == null)
					isSystemCreated = new LoadSpanProperty(this);

				return isSystemCreated;
			}
		}

		/// <summary>
		/// Represents the LoadSpan for the Owner property.
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				// A nested owner starts with loadAllProperties false and records this span as the
				// one that instantiated it.
				if(owner == null)
					owner = new SupportRepresentativeLoadSpan(false, this);

				return owner;
			}
		}

		/// <summary>
		/// Returns true if any property of the LoadSpan is to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True as soon as any one field is selected; this span's own Load flag is not
				// consulted. Reading every property here builds any not yet created, and the
				// trailing false is a no-op.
				return 
					CreatedDate.Load || 
					Entry.Load || 
					ChangeNumber.Load || 
					IsSystemCreated.Load || 
					Owner.Load ||
					false;
			}
		}

		/// <summary>
		/// Returns true if the LoadSpan has any dirty properties that need to be saved.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return 
					CreatedDate.State.Equals(LoadSpanState.Dirty) || 
					Entry.State.Equals(LoadSpanState.Dirty) || 
					ChangeNumber.State.Equals(LoadSpanState.Dirty) || 
					IsSystemCreated.State.Equals(LoadSpanState.Dirty) || 
					Owner.State.Equals(LoadSpanState.Dirty) || 
					false;
			}
		}

		/// <summary>
		/// Merges the LoadSPan properties with another load span.  This will only evaluate the load span properties
		/// that are available on both types of LoadSpans.
		/// </summary>
		internal virtual void Merge(ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			// Flags are ORed, so a merge only widens a selection: {CreatedDate} merged with
			// {Entry} loads both, and nothing is ever cleared. A null loadSpan throws a
			// NullReferenceException.
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			ChangeNumber.Load = ChangeNumber.Load || loadSpan.ChangeNumber.Load;
			IsSystemCreated.Load = IsSystemCreated.Load || loadSpan.IsSystemCreated.Load;
			// The owner selection is merged only when the other span loads an owner; its state is
			// still passed on below either way.
			if(loadSpan.Owner.Load)
				Owner.Merge(loadSpan.Owner);

			CreatedDate.SetState(loadSpan.CreatedDate.State);
			Entry.SetState(loadSpan.Entry.State);			
			ChangeNumber.SetState(loadSpan.ChangeNumber.State);			
			IsSystemCreated.SetState(loadSpan.IsSystemCreated.State);			
			Owner.SetState(loadSpan.Owner.State);
		}

		/// <summary>
		/// Causes all LoadSpan properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Sets only the owner's own Load flag without calling the owner's LoadAllProperties;
			// this span's own Load flag is left unchanged.
			CreatedDate.Load = true;
			Entry.Load = true;
			ChangeNumber.Load = true;
			IsSystemCreated.Load = true;
			Owner.Load = true;
		}
	}
}
