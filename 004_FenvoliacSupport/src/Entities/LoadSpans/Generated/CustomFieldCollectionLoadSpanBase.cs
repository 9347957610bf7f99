namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	using System;
	using System.Data.SqlClient;
	
	/// <summary>
	/// Base LoadSpan class that specifies which data should be loaded for CustomFieldCollection.
	/// </summary>
	public abstract class CustomFieldCollectionLoadSpanBase : LoadSpanBase
	{
		#region LoadSpanProperty

		/// <summary>
		/// Created on first read with this span as owner, so a null field means the property has
		/// never been touched.
		/// </summary>
		private LoadSpanProperty type;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Type field.
		/// </summary>
		public LoadSpanProperty Type
		{
			get
			{
				if (this.type == null)
				{
					this.type = new LoadSpanProperty(this);
				}

				return this.type;
			}
		}
		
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

		#endregion
		
		/// <summary>
		/// Initializes a new instance of the CustomFieldCollectionLoadSpanBase class.
		/// </summary>
		protected CustomFieldCollectionLoadSpanBase(CustomFieldCollectionLoadSpanBase loadSpan) : this(false, null)
		{
			// Only Load flags are copied. States stay as new property objects start, and the copy
			// has no instantiating span.
			this.Load = loadSpan.Load;
			this.Type.Load = loadSpan.Type.Load;			
			this.Name.Load = loadSpan.Name.Load;			
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;			
		}
		
		/// <summary>
		/// Initializes a new instance of the CustomFieldCollectionLoadSpanBase class.
		/// </summary>
		protected CustomFieldCollectionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// True when any of the three fields is selected. Reading it instantiates all three
		/// property objects.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get 
			{
				return 
					this.Type.Load
					 || this.Name.Load
					 || this.PendingDeletion.Load
					;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return
					this.Type.State.Equals(LoadSpanState.Dirty)
				 || this.Name.State.Equals(LoadSpanState.Dirty)
				 || this.PendingDeletion.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		/// <summary>
		/// Flags are ORed, so merging never clears a field selected on either side. States are
		/// overwritten from the incoming span afterwards.
		/// </summary>
		internal virtual void Merge(CustomFieldCollectionLoadSpan loadSpan)
		{
			this.Type.Load = this.Type.Load || loadSpan.Type.Load;			
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;			
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;			
			
			this.Type.SetState(loadSpan.Type.State);
			this.Name.SetState(loadSpan.Name.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			this.Type.Load = true;
			this.Name.Load = true;
			this.PendingDeletion.Load = true;
		}

	}
}
