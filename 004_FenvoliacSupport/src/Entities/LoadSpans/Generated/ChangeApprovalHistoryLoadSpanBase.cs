/*
 * Records which fields of a ChangeApprovalHistory should be fetched: three simple fields and the
 * Owner, a nested SupportRepresentativeLoadSpan. Members are created on first access. Copying,
 * merging, the dirty check and LoadAllProperties all go through the same four getters. The derived
 * ChangeApprovalHistoryLoadSpan forwards to these without adding members.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    using System;
    using System.Security;

    /// <summary>
    /// The auto-generated LoadSpan base class for the ChangeApprovalHistory entity.
    /// </summary>
	public abstract class ChangeApprovalHistoryLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty changeNumber;
		private SupportRepresentativeLoadSpan owner;

		/// <summary>
		/// Copy constructor. Chaining to this(false, null) gives the copy no instantiating span,
		/// then the source's flags are applied.
		/// </summary>
		protected ChangeApprovalHistoryLoadSpanBase(ChangeApprovalHistoryLoadSpanBase loadSpan)
			:
				this(false, null)
		{
			this.Load = loadSpan.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.ChangeNumber.Load = loadSpan.ChangeNumber.Load;
			// Owner is deep-copied only when requested. Otherwise it stays null and is recreated
			// unrequested on access. Reading loadSpan.Owner creates it on the source if it was
			// absent.
			if (loadSpan.Owner.Load)
			{
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
		}

		protected ChangeApprovalHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// A LoadSpanProperty representing the CreatedDate property 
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
		/// A LoadSpanProperty representing the Entry property 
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
		/// A LoadSpanProperty representing the ChangeNumber property 
		/// </summary>
		public LoadSpanProperty ChangeNumber
		{
			get
			{
				if (this.changeNumber == null) 
				{
					this.changeNumber = new LoadSpanProperty(this);
				}

				return this.changeNumber; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Owner property 
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (this.owner == null)
				{
					// Starts unrequested, with this span as its instantiating span.
					this.owner = new SupportRepresentativeLoadSpan(false, this);
				}

				return this.owner;
			}
		}

		internal virtual bool LoadProperties
		{
			get
			{
				// True if any of the four members requests loading. It stops at the first true,
				// and each getter reached creates its member.
				return this.CreatedDate.Load || this.Entry.Load || this.ChangeNumber.Load || this.Owner.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Dirty when any member's State equals LoadSpanState.Dirty.
				return this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||       
                       this.Entry.State.Equals(LoadSpanState.Dirty) ||       
                       this.ChangeNumber.State.Equals(LoadSpanState.Dirty) ||       
                       this.Owner.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Union of requests. For example, Entry false here and true in loadSpan becomes true, and
		/// a true flag is never cleared. Owner is merged only when the incoming side requested it.
		/// </summary>
		internal virtual void Merge(ChangeApprovalHistoryLoadSpan loadSpan)
		{
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.ChangeNumber.Load = this.ChangeNumber.Load || loadSpan.ChangeNumber.Load;
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}
			// States are copied after the flags, for all four members.
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.ChangeNumber.SetState(loadSpan.ChangeNumber.State);
			this.Owner.SetState(loadSpan.Owner.State);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="ChangeApprovalHistoryLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        { 
			// Owner only gets its own flag set; its inner fields are not walked here.
			this.CreatedDate.Load = true;
			this.Entry.Load = true;
			this.ChangeNumber.Load = true;
			this.Owner.Load = true;
        }
	}
}
