namespace Fenvolia.cSupport.Entities.LoadSpans
{
	using System;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;

	/// <summary>
	/// LoadSpan class used by the CorrespondenceTemplate class.
	/// </summary>
	public class CorrespondenceTemplateLoadSpan : CorrespondenceTemplateLoadSpanBase
	{
		#region LoadSpanProperty

		/// <summary>
		/// Created on first access with false and this span as owner, so it starts with none of its
		/// fields selected.
		/// </summary>
		private CorrespondenceTemplateAttachmentLoadSpan attachments;
		
		/// <summary>
		/// Gets the LoadSpan for Attachments.
		/// </summary>
		public CorrespondenceTemplateAttachmentLoadSpan Attachments
		{
			get
			{
				if (this.attachments == null)
				{
					this.attachments = new CorrespondenceTemplateAttachmentLoadSpan(false, this);
				}
				
				return this.attachments;
			}
		}

		private CategoryLoadSpan associatedCategories;
		
		/// <summary>
		/// Gets the LoadSpan for AssociatedCategories.
		/// </summary>
		public CategoryLoadSpan AssociatedCategories
		{
			get
			{
				if (this.associatedCategories == null)
				{
					this.associatedCategories = new CategoryLoadSpan(false, this);
				}
				
				return this.associatedCategories;
			}
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the CorrespondenceTemplateLoadSpan class.
		/// </summary>
		public CorrespondenceTemplateLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CorrespondenceTemplateLoadSpan class.
		/// </summary>
		/// <param name="loadAllProperties">A value indicating whether to load all
		/// properties of the CorrespondenceTemplateLoadSpan.</param>
		public CorrespondenceTemplateLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Intitializes a new instance of the CorrespondenceTemplateLoadSpan class.
		/// </summary>
		internal CorrespondenceTemplateLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal CorrespondenceTemplateLoadSpan(CorrespondenceTemplateLoadSpan loadSpan) : base((CorrespondenceTemplateLoadSpanBase)loadSpan)
		{
			// The base constructor has already copied this span's field flags. Each collection
			// span is copied only when the source selects it.
			if(loadSpan.Attachments.Load)
			{
				this.attachments = new CorrespondenceTemplateAttachmentLoadSpan(loadSpan.Attachments);
			}
			
			if(loadSpan.AssociatedCategories.Load)
			{
				this.associatedCategories = new CategoryLoadSpan(loadSpan.AssociatedCategories);
			}
		}

		internal override bool LoadProperties
		{
			get 
			{
				// Either collection span alone is enough to make this true, even with no base
				// field selected.
				return 
					base.LoadProperties
					 || this.Attachments.Load
					 || this.AssociatedCategories.Load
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
			// bind to the private property declared in this class.
			get { return base.IsBaseDirty || this.Attachments.State.Equals(LoadSpanState.Dirty)
				 || this.AssociatedCategories.State.Equals(LoadSpanState.Dirty)
				 ; }
		}

		private bool IsBaseDirty
		{
			get { return true; }
		}

		internal override void Merge(CorrespondenceTemplateLoadSpan loadSpan)
		{
			// Base fields are merged first. Each collection span is then merged only if the
			// incoming one selects it, while its state comes from the incoming span either way.
			base.Merge(loadSpan);
			
			if(loadSpan.Attachments.Load)
			{
				this.Attachments.Merge(loadSpan.Attachments);
			}
			this.Attachments.SetState(loadSpan.Attachments.State);
			
			if(loadSpan.AssociatedCategories.Load)
			{
				this.AssociatedCategories.Merge(loadSpan.AssociatedCategories);
			}
			this.AssociatedCategories.SetState(loadSpan.AssociatedCategories.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			base.LoadAllProperties();
			this.Attachments.Load = true;
			this.AssociatedCategories.Load = true;
		}

	}
}
