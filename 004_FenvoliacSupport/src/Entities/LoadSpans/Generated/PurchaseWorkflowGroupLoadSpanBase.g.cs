#pragma warning disable 1591
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class PurchaseWorkflowGroupLoadSpanBase : LoadSpanBase
	{
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty workflowGroupGuid;
		
		private Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan purchase;
		

		protected PurchaseWorkflowGroupLoadSpanBase(PurchaseWorkflowGroupLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.WorkflowGroupGuid.Load = loadSpan.WorkflowGroupGuid.Load;
			
			if (loadSpan.Purchase.Load)
			{
				purchase = new PurchaseLoadSpan(loadSpan.Purchase);
			}			
		}
		protected PurchaseWorkflowGroupLoadSpanBase(bool loadAllProperties, Fenvolia.cSupport.Entities.LoadSpans.LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WorkflowGroupGuid
		{
			get
			{
				if (workflowGroupGuid == null)
				{
					workflowGroupGuid = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return workflowGroupGuid;
			}
		}
		
		public Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan Purchase
		{
			get
			{
				if (purchase == null)
				{
					purchase = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan(false, this);
				}

				return purchase;
			}
		}
		

		internal virtual bool LoadProperties
		{
			get
			{
				return this.WorkflowGroupGuid.Load || this.Purchase.Load;
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return this.WorkflowGroupGuid.State.Equals(LoadSpanState.Dirty) || this.Purchase.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(PurchaseWorkflowGroupLoadSpan loadSpan)
		{
			this.WorkflowGroupGuid.Load = this.WorkflowGroupGuid.Load || loadSpan.WorkflowGroupGuid.Load;
			
			if (loadSpan.Purchase.Load)
			{
				this.Purchase.Merge(loadSpan.Purchase);
			}
			

			this.WorkflowGroupGuid.SetState(loadSpan.WorkflowGroupGuid.State);

			this.Purchase.SetState(loadSpan.Purchase.State);			
		}
		
		public override void LoadAllProperties()
		{
			this.WorkflowGroupGuid.Load = true;
			
			this.Purchase.Load = true;			
		}
	}
}
#pragma warning restore 1591
