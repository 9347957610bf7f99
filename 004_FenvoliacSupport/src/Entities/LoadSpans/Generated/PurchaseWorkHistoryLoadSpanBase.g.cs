#pragma warning disable 1591
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class PurchaseWorkHistoryLoadSpanBase : LoadSpanBase
	{
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty createdDate;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty entry;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty purchaseNumber;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty timeWorked;
		
		private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan owner;
		

		protected PurchaseWorkHistoryLoadSpanBase(PurchaseWorkHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.PurchaseNumber.Load = loadSpan.PurchaseNumber.Load;
			this.TimeWorked.Load = loadSpan.TimeWorked.Load;
			
			if (loadSpan.Owner.Load)
			{
				owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}			
		}
		protected PurchaseWorkHistoryLoadSpanBase(bool loadAllProperties, Fenvolia.cSupport.Entities.LoadSpans.LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
				{
					createdDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return createdDate;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Entry
		{
			get
			{
				if (entry == null)
				{
					entry = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return entry;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty PurchaseNumber
		{
			get
			{
				if (purchaseNumber == null)
				{
					purchaseNumber = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return purchaseNumber;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty TimeWorked
		{
			get
			{
				if (timeWorked == null)
				{
					timeWorked = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return timeWorked;
			}
		}
		
		public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (owner == null)
				{
					owner = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this);
				}

				return owner;
			}
		}
		

		internal virtual bool LoadProperties
		{
			get
			{
				return this.CreatedDate.Load || this.Entry.Load || this.PurchaseNumber.Load || this.TimeWorked.Load || this.Owner.Load;
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return this.CreatedDate.State.Equals(LoadSpanState.Dirty) || this.Entry.State.Equals(LoadSpanState.Dirty) || this.PurchaseNumber.State.Equals(LoadSpanState.Dirty) || this.TimeWorked.State.Equals(LoadSpanState.Dirty) || this.Owner.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(PurchaseWorkHistoryLoadSpan loadSpan)
		{
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.PurchaseNumber.Load = this.PurchaseNumber.Load || loadSpan.PurchaseNumber.Load;
			this.TimeWorked.Load = this.TimeWorked.Load || loadSpan.TimeWorked.Load;
			
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}
			

			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.PurchaseNumber.SetState(loadSpan.PurchaseNumber.State);
			this.TimeWorked.SetState(loadSpan.TimeWorked.State);

			this.Owner.SetState(loadSpan.Owner.State);			
		}
		
		public override void LoadAllProperties()
		{
			this.CreatedDate.Load = true;
			this.Entry.Load = true;
			this.PurchaseNumber.Load = true;
			this.TimeWorked.Load = true;
			
			this.Owner.Load = true;			
		}
	}
}
#pragma warning restore 1591
