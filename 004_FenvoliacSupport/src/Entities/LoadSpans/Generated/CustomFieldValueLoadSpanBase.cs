namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	using System;
	using System.Data.SqlClient;
	
	/// <summary>
	/// Base LoadSpan class that specifies which data should be loaded for CustomFieldValue.
	/// </summary>
	public abstract class CustomFieldValueLoadSpanBase : LoadSpanBase
	{
		#region LoadSpanProperty

		private LoadSpanProperty value;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Value field.
		/// </summary>
		public LoadSpanProperty Value
		{
			get
			{
				if (this.value == null)
				{
					this.value = new LoadSpanProperty(this);
				}

				return this.value;
			}
		}

		/// <summary>
		/// Created on first access with false and this span as owner, so none of the definition's
		/// fields start selected.
		/// </summary>
		private CustomFieldDefinitionLoadSpan definition;
		
		/// <summary>
		/// Gets the LoadSpan for Definition.
		/// </summary>
		public CustomFieldDefinitionLoadSpan Definition
		{
			get
			{
				if (this.definition == null)
				{
					this.definition = new CustomFieldDefinitionLoadSpan(false, this);
				}
				
				return this.definition;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Initializes a new instance of the CustomFieldValueLoadSpanBase class.
		/// </summary>
		protected CustomFieldValueLoadSpanBase(CustomFieldValueLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Value.Load = loadSpan.Value.Load;			

			// The definition span is copied only when the source selects it. Reading
			// loadSpan.Definition creates it on the source if it was null.
			if(loadSpan.Definition.Load)
			{
				this.definition = new CustomFieldDefinitionLoadSpan(loadSpan.Definition);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the CustomFieldValueLoadSpanBase class.
		/// </summary>
		protected CustomFieldValueLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal virtual bool LoadProperties
		{
			get 
			{
				return 
					this.Value.Load
					 || this.Definition.Load
					;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return
					this.Value.State.Equals(LoadSpanState.Dirty)
				 || this.Definition.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		internal virtual void Merge(CustomFieldValueLoadSpan loadSpan)
		{
			this.Value.Load = this.Value.Load || loadSpan.Value.Load;			

			// Merged only when the incoming span selects the definition; its state is taken from
			// the incoming span either way.
			if(loadSpan.Definition.Load)
			{
				this.Definition.Merge(loadSpan.Definition);
			}
			
			this.Value.SetState(loadSpan.Value.State);
			this.Definition.SetState(loadSpan.Definition.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			// The definition gets only its own Load flag. Its fields keep their current flags
			// because its LoadAllProperties is not called.
			this.Value.Load = true;
			this.Definition.Load = true;
		}

	}
}
