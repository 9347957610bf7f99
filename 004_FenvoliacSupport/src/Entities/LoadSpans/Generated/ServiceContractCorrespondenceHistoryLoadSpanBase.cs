/*
 * Describes which parts of a correspondence history entry a load should fetch: scalar flags for
 * CreatedDate and Entry, plus nested spans for Owner and ServiceContract. Every property is
 * created on first read with this span as owner. LoadProperties and IsBaseDirty report whether any
 * of the four is flagged or Dirty. Merge ORs another span's requests into this one, and
 * LoadAllProperties sets all four Load flags.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ServiceContractCorrespondenceHistoryLoadSpanBase : LoadSpanBase
	{
		#region Fields

		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private SupportRepresentativeLoadSpan owner;
		private ServiceContractLoadSpan serviceContract;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Copies the span's own Load and both scalar flags; each nested span is copied through its
		/// own copy constructor only when its Load is true in the source, and otherwise stays null
		/// until read.
		/// </summary>
		protected ServiceContractCorrespondenceHistoryLoadSpanBase(ServiceContractCorrespondenceHistoryLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;

			if (loadSpan.Owner.Load)
			{
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
			if (loadSpan.ServiceContract.Load)
			{
				this.serviceContract = new ServiceContractLoadSpan(loadSpan.ServiceContract);
			}
		}

		protected ServiceContractCorrespondenceHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors

		#region Properties

		// Primitive Properties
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

		// Primitive Properties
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

		// Navigation Properties
		public SupportRepresentativeLoadSpan Owner
		{
			// Owner and ServiceContract are built lazily with loadAllProperties false and this
			// span as instantiating span.
			get
			{
				if (this.owner == null)
				{
					this.owner = new SupportRepresentativeLoadSpan(false, this);
				}
				return this.owner;
			}
		}
		public ServiceContractLoadSpan ServiceContract
		{
			get
			{
				if (this.serviceContract == null)
				{
					this.serviceContract = new ServiceContractLoadSpan(false, this);
				}
				return this.serviceContract;
			}
		}

		#endregion Properties

		#region Methods

		internal virtual bool LoadProperties
		{
			get
			{
				return
					this.CreatedDate.Load ||
					this.Entry.Load ||
					this.Owner.Load ||
					this.ServiceContract.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return
					this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||
					this.Entry.State.Equals(LoadSpanState.Dirty) ||
					this.Owner.State.Equals(LoadSpanState.Dirty) ||
					this.ServiceContract.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Flags are ORed, so a true flag is never cleared. Owner and ServiceContract merge
		/// recursively only when the argument requests them, yet SetState runs for all four items
		/// in every case.
		/// </summary>
		internal virtual void Merge(ServiceContractCorrespondenceHistoryLoadSpan loadSpan) 
		{
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;

			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}
			if (loadSpan.ServiceContract.Load)
			{
				this.ServiceContract.Merge(loadSpan.ServiceContract);
			}

			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.Owner.SetState(loadSpan.Owner.State);
			this.ServiceContract.SetState(loadSpan.ServiceContract.State);
		}

		/// <summary>
		/// Sets the Load flag of the two nested spans themselves, not of anything inside them.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.CreatedDate.Load = true;
			this.Entry.Load = true;
			this.Owner.Load = true;
			this.ServiceContract.Load = true;
		}

		#endregion Methods
	}
}
