namespace Fenvolia.cSupport.Entities.LoadSpans
{
	using System;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;

	/// <summary>
	/// LoadSpan class used by the CostCenter class.
	/// </summary>
	public class CostCenterLoadSpan : CostCenterLoadSpanBase
	{
		#region LoadSpanProperty

		/// <summary>
		/// Created on first access with false and this span as owner, so none of its fields start
		/// selected.
		/// </summary>
		private JobFunctionLoadSpan jobFunctions;
		
		/// <summary>
		/// Gets the LoadSpan for JobFunctions.
		/// </summary>
		public JobFunctionLoadSpan JobFunctions
		{
			get
			{
				if (this.jobFunctions == null)
				{
					this.jobFunctions = new JobFunctionLoadSpan(false, this);
				}
				
				return this.jobFunctions;
			}
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the CostCenterLoadSpan class.
		/// </summary>
		public CostCenterLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CostCenterLoadSpan class.
		/// </summary>
		/// <param name="loadAllProperties">A value indicating whether to load all
		/// properties of the CostCenterLoadSpan.</param>
		public CostCenterLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CostCenterLoadSpan class.
		/// </summary>
		internal CostCenterLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal CostCenterLoadSpan(CostCenterLoadSpan loadSpan) : base((CostCenterLoadSpanBase)loadSpan)
		{
			// Copied only when the source selects it; otherwise a fresh, empty span is created on
			// first access.
			if(loadSpan.JobFunctions.Load)
			{
				this.jobFunctions = new JobFunctionLoadSpan(loadSpan.JobFunctions);
			}
		}

		internal override bool LoadProperties
		{
			get 
			{
				return 
					base.LoadProperties
					 || this.JobFunctions.Load
					;
			}
		}

		/// <summary>
		/// Gets a value indicating whether an update through the generated Save method will actually
		/// affect the database.
		/// </summary>
		public bool IsDirty
		{
			// The base qualifier selects the field-level check. Unqualified, IsBaseDirty would
			// bind to the private property in this class.
			get { return base.IsBaseDirty || this.JobFunctions.State.Equals(LoadSpanState.Dirty)
				; }
		}

		private bool IsBaseDirty
		{
			get { return true; }
		}

		internal override void Merge(CostCenterLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			
			// Merged only when the incoming span selects it, but its state is always taken from
			// the incoming span.
			if(loadSpan.JobFunctions.Load)
			{
				this.JobFunctions.Merge(loadSpan.JobFunctions);
			}
			this.JobFunctions.SetState(loadSpan.JobFunctions.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			base.LoadAllProperties();
			this.JobFunctions.Load = true;
		}

	}
}
