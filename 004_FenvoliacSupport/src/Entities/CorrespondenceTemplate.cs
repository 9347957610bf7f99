/*
 * Extends the generated correspondence template entity with two lazily loaded child collections,
 * attachments and associated categories, and a Yes/No text form of TemplateActive. For a saved
 * entity that is not mid-load, each collection getter calls CorrespondenceTemplateService.Fill
 * while that collection's load-span entry is Unloaded, then returns an empty collection if none
 * has been set. The collection's own load span is merged into the entity's entry, and the
 * collection is then given that entry. Setters record load state and apply the entity's read-only
 * rules, which SetReadOnly also applies.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// Object representation of the 'CorrespondenceTemplate' table. <br />
	/// <br />
	/// Add custom display/ui related fields in this class. <br />
	/// <br />
	/// Layer Supertype
	/// </summary>
	public class CorrespondenceTemplate : Fenvolia.cSupport.Entities.Generated.CorrespondenceTemplateBase
	{
		/// <summary>
		/// Collection of <see cref="Attachments"></see>.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Collections.CorrespondenceTemplateAttachmentCollection attachments;

		/// <summary>
		/// Gets the attachments.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.CorrespondenceTemplateAttachmentCollection Attachments
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Attachments.State == LoadSpanState.Unloaded)
				{
					// The Load flag is set before Fill so the fill includes this member;
					// LogLazyLoad runs only while the flag is still false, so a repeat load is not
					// logged again.
					if (!this.LoadSpan.Attachments.Load)
					{					
						LogLazyLoad();
						this.LoadSpan.Attachments.Load = true;
					}
			
					// If Fill leaves the entry Unloaded, every later get calls Fill again.
					CorrespondenceTemplateService.Fill(this);
				}
				
				// The field stays null for new entities, during loading, or when the fill set
				// nothing; callers get an empty collection rather than null.
				if (this.attachments == null)
				{
					this.attachments = new Fenvolia.cSupport.Entities.Collections.CorrespondenceTemplateAttachmentCollection();
					// Merging comes before the LoadSpan assignment, so anything held by the new
					// collection's span is folded into the entity's entry before that span is
					// replaced.
					this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
					this.attachments.LoadSpan = this.LoadSpan.Attachments;
					
					// Items are always read-only through this property; the collection itself
					// becomes read-only only when the entity is.
					this.attachments.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.attachments.IsReadOnly = true;
					}
				}
				
				return this.attachments;
			}
			set
			{
				this.VerifyIsEditable();
				
				Fenvolia.cSupport.Entities.Collections.CorrespondenceTemplateAttachmentCollection newValue = value;
					
				// While loading, the assignment is the fill itself, so the entry becomes Loaded
				// and not Dirty.
				if (IsLoading)
				{
					this.LoadSpan.Attachments.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Attachments.State == LoadSpanState.Unloaded || this.attachments != newValue)
				{
					// References are compared, not contents: assigning the same instance again
					// after a load leaves the state alone, while a different instance, or any set
					// while Unloaded, marks it Dirty.
					this.LoadSpan.Attachments.SetState(LoadSpanState.Dirty);
				}
				
				this.attachments = newValue;
				
				// Null may be assigned; the next get then creates a fresh empty collection.
				if (this.attachments != null)
				{
					// Skips the merge when the collection already holds this entry, such as when
					// the same instance is set again.
					if (this.attachments.LoadSpan != this.LoadSpan.Attachments)
					{
						this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
						this.attachments.LoadSpan = this.LoadSpan.Attachments;
					}
					
					this.attachments.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.attachments.IsReadOnly = true;
					}
				}
			}
		}
		
		/// <summary>
		/// For UI
		/// </summary>
		public string Active
		{
			get
			{	
				// Reads TemplateActive through its property, so a saved entity can trigger a lazy
				// fill here.
				if (!this.TemplateActive)
				{
					return "No";
				}
				else
					return "Yes";
				
			}
		}protected Fenvolia.cSupport.Entities.Collections.CategoryCollection associatedCategories;
		/// <summary>
		/// Follows the same load, create and read-only steps as Attachments, using its own
		/// AssociatedCategories load-span entry.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.CategoryCollection AssociatedCategories
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedCategories.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AssociatedCategories.Load)
					{					
						LogLazyLoad();
						this.LoadSpan.AssociatedCategories.Load = true;
					}
			
					CorrespondenceTemplateService.Fill(this);
				}
				
				if (this.associatedCategories == null)
				{
					this.associatedCategories = new Fenvolia.cSupport.Entities.Collections.CategoryCollection();
					this.LoadSpan.AssociatedCategories.Merge(this.associatedCategories.LoadSpan);
					this.associatedCategories.LoadSpan = this.LoadSpan.AssociatedCategories;
					
					this.associatedCategories.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedCategories.IsReadOnly = true;
					}
				}
				
				return this.associatedCategories;
			}
			set
			{
				this.VerifyIsEditable();
				
				Fenvolia.cSupport.Entities.Collections.CategoryCollection newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.AssociatedCategories.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedCategories.State == LoadSpanState.Unloaded || this.associatedCategories != newValue)
				{
					this.LoadSpan.AssociatedCategories.SetState(LoadSpanState.Dirty);
				}
				
				this.associatedCategories = newValue;
				
				if (this.associatedCategories != null)
				{
					if (this.associatedCategories.LoadSpan != this.LoadSpan.AssociatedCategories)
					{
						this.LoadSpan.AssociatedCategories.Merge(this.associatedCategories.LoadSpan);
						this.associatedCategories.LoadSpan = this.LoadSpan.AssociatedCategories;
					}
					
					this.associatedCategories.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedCategories.IsReadOnly = true;
					}
				}
			}
		}

		#region Public Constructors

		/// <summary>
		/// Constructor
		/// </summary>	
		public CorrespondenceTemplate() : base(0)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>	
		public CorrespondenceTemplate(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan(false))
		{
		}
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplate"/> class.
		/// </summary>
		/// <param name="identifier">The unique identifier for this <see cref="CorrespondenceTemplate"/>.</param>
		/// <param name="correspondenceTemplateLoadSpan"></param>
		public CorrespondenceTemplate(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan correspondenceTemplateLoadSpan) : base(identifier, correspondenceTemplateLoadSpan)
		{
		}
		
		#endregion Public Constructors

		#region Public Instance Methods
							
		#endregion Public Instance Methods


		#region Static Methods
		#endregion Static Methods
		#region Overrides - CorrespondenceTemplateBase

		
		/// <summary>
		/// Sets the object to readonly.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base call also marks ModifiedByRep read-only when it has been created.
			base.SetReadOnly();
						
			// Only collections already created are marked here. One created later
			// takes IsReadOnly from the getter.
			if (this.attachments != null)
			{
				this.attachments.IsReadOnly = true;
			}
			
			if (this.associatedCategories != null)
			{
				this.associatedCategories.IsReadOnly = true;
			}

		}
		
		#endregion
	}
}
