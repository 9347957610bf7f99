namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	using System;
	using System.Data.SqlClient;
	
	/// <summary>
	/// Base LoadSpan class that specifies which data should be loaded for CostCenter.
	/// </summary>
	public abstract class CostCenterLoadSpanBase : LoadSpanBase
	{
		#region LoadSpanProperty

		/// <summary>
		/// Created on first read with this span as owner, so reading the getter allocates.
		/// </summary>
		private LoadSpanProperty name;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Name field.
		/// </summary>
		public LoadSpanProperty Name
		{
			get
			{
				if (this.name == null)
				{
					this.name = new LoadSpanProperty(this);
				}

				return this.name;
			}
		}
		
		private LoadSpanProperty pendingDeletion;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the PendingDeletion field.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (this.pendingDeletion == null)
				{
					this.pendingDeletion = new LoadSpanProperty(this);
				}

				return this.pendingDeletion;
			}
		}
		
		private LoadSpanProperty customFieldCollectionIdentifier;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the CustomFieldCollectionIdentifier field.
		/// </summary>
		public LoadSpanProperty CustomFieldCollectionIdentifier
		{
			get
			{
				if (this.customFieldCollectionIdentifier == null)
				{
					this.customFieldCollectionIdentifier = new LoadSpanProperty(this);
				}

				return this.customFieldCollectionIdentifier;
			}
		}

		#endregion
		
		/// <summary>
		/// Initializes a new instance of the CostCenterLoadSpanBase class.
		/// </summary>
		protected CostCenterLoadSpanBase(CostCenterLoadSpanBase loadSpan) : this(false, null)
		{
			// Only the three Load flags are copied. States are not carried over, and the copy has
			// no instantiating span.
			this.Load = loadSpan.Load;
			this.Name.Load = loadSpan.Name.Load;			
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;			
			this.CustomFieldCollectionIdentifier.Load = loadSpan.CustomFieldCollectionIdentifier.Load;			
		}
		
		/// <summary>
		/// Initializes a new instance of the CostCenterLoadSpanBase class.
		/// </summary>
		protected CostCenterLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// True when any of the three fields is selected. Reading it creates all three property
		/// objects.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get 
			{
				return 
					this.Name.Load
					 || this.PendingDeletion.Load
					 || this.CustomFieldCollectionIdentifier.Load
					;
			}
		}

		/// <summary>
		/// Only State counts here; a selected field whose State is not Dirty leaves this false.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					this.Name.State.Equals(LoadSpanState.Dirty)
				 || this.PendingDeletion.State.Equals(LoadSpanState.Dirty)
				 || this.CustomFieldCollectionIdentifier.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		internal virtual void Merge(CostCenterLoadSpan loadSpan)
		{
			// Flags are ORed, so a field selected by either span stays selected. States are then
			// set from the incoming span, whatever its flags.
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;			
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;			
			this.CustomFieldCollectionIdentifier.Load = this.CustomFieldCollectionIdentifier.Load || loadSpan.CustomFieldCollectionIdentifier.Load;			
			
			this.Name.SetState(loadSpan.Name.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			this.CustomFieldCollectionIdentifier.SetState(loadSpan.CustomFieldCollectionIdentifier.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			// Only the three field flags are set, not this span's own Load flag.
			this.Name.Load = true;
			this.PendingDeletion.Load = true;
			this.CustomFieldCollectionIdentifier.Load = true;
		}

	}
}
