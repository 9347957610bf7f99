/*
 * Abstract base entity for a level plus references to a SupportRepresentative and a Category, with
 * lazy loading through SkillService.Fill and per-member dirty tracking. Each reference shares a
 * load span with the parent: the referenced entity's own span is merged into this skill's member
 * for it, and the entity is then made to use that member and set read-only. Reading a missing
 * reference returns a new blank read-only placeholder instead of null. SetReadOnly cascades to
 * whichever references are present.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	
	public abstract class SkillBase : EntityBase
	{
		protected int level;
		protected SupportRepresentative supportRepresentative;
		protected Category category;
		
		private SkillLoadSpan loadSpan;
		
		public SkillBase() : this(0)
		{}
		
		public SkillBase(int identifier) : this(identifier, null)
		{}

			public SkillBase(int identifier, SkillLoadSpan skillLoadSpan) : base(identifier)
		{
			if (skillLoadSpan == null)
				loadSpan = new SkillLoadSpan(false);
			else
				loadSpan = new SkillLoadSpan(skillLoadSpan);
		}
		
		public SkillLoadSpan LoadSpan
		{
			get
			{ 
				if (loadSpan == null)
					loadSpan = new SkillLoadSpan(false);
				return loadSpan;
			}
		}

		/// <summary>
		/// When a persisted skill that is not loading reads this NotLoaded member, the getter fills
		/// it through SkillService. The setter marks Loaded while loading, and otherwise Dirty when
		/// the member is not loaded or the value changes.
		/// </summary>
		public virtual int Level
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.Level.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.Level.Load)
					{
						LogLazyLoad();
						loadSpan.Level.Load = true;
					}
					SkillService.Fill((Skill)this);
				}
				return level;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
					LoadSpan.Level.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.Level.State == LoadSpanState.NotLoaded) || (level != newValue))
					LoadSpan.Level.SetState(LoadSpanState.Dirty);
				level = newValue;
			}
		}
		public virtual SupportRepresentative SupportRepresentative
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.SupportRepresentative.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.SupportRepresentative.Load)
					{
						LogLazyLoad();
						LoadSpan.SupportRepresentative.Load = true;
					}
					SkillService.Fill((Skill)this);
				}
				// After any fill, a null reference becomes a blank SupportRepresentative, so
				// callers never get null. Its span is merged into the skill's member and then
				// adopted, so both point at one object, and it is made read-only.
				if ((object)supportRepresentative == null)
				{
					supportRepresentative = new SupportRepresentative();
					LoadSpan.SupportRepresentative.Merge(supportRepresentative.LoadSpan);
					supportRepresentative.SetLoadSpan(LoadSpan.SupportRepresentative);
					supportRepresentative.SetReadOnly();
				}
				return supportRepresentative;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				// The object casts compare references, so assigning a different instance with
				// equal content still marks the member Dirty.
				if (IsLoading)
					LoadSpan.SupportRepresentative.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.SupportRepresentative.State == LoadSpanState.NotLoaded) || ((object)supportRepresentative != (object)newValue))
					LoadSpan.SupportRepresentative.SetState(LoadSpanState.Dirty);
				supportRepresentative = newValue;
				if ((object)supportRepresentative != null)
				{
					// Merging and re-pointing happen only when the entity does not already use the
					// skill's span object, so reassigning the same instance skips them.
					if ((object)supportRepresentative.LoadSpan != (object)LoadSpan.SupportRepresentative)
					{
						LoadSpan.SupportRepresentative.Merge(supportRepresentative.LoadSpan);
						supportRepresentative.SetLoadSpan(LoadSpan.SupportRepresentative);
					}
					// Any non-null entity assigned here is made read-only, whether or not its span
					// was replaced.
					supportRepresentative.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Mirrors SupportRepresentative: lazy fill, a blank read-only placeholder for null, a
		/// merged shared span, and a reference-identity dirty check.
		/// </summary>
		public virtual Category Category
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.Category.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.Category.Load)
					{
						LogLazyLoad();
						LoadSpan.Category.Load = true;
					}
					SkillService.Fill((Skill)this);
				}
				if ((object)category == null)
				{
					category = new Category();
					LoadSpan.Category.Merge(category.LoadSpan);
					category.SetLoadSpan(LoadSpan.Category);
					category.SetReadOnly();
				}
				return category;
			}
			set
			{
				VerifyIsEditable();
				Category newValue = value;
				if (IsLoading)
					LoadSpan.Category.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.Category.State == LoadSpanState.NotLoaded) || ((object)category != (object)newValue))
					LoadSpan.Category.SetState(LoadSpanState.Dirty);
				category = newValue;
				if ((object)category != null)
				{
					if ((object)category.LoadSpan != (object)LoadSpan.Category)
					{
						LoadSpan.Category.Merge(category.LoadSpan);
						category.SetLoadSpan(LoadSpan.Category);
					}
					category.SetReadOnly();
				}
			}
		}
		
		/// <summary>
		/// Stores the given instance itself instead of building a new span from it; null throws.
		/// </summary>
		internal void SetLoadSpan(SkillLoadSpan loadSpan)
		{
			if (loadSpan == null)
				throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}
		
		/// <summary>
		/// Cascades to the references currently held; null references are skipped, and a
		/// placeholder created later by a getter is made read-only there.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if ((object)supportRepresentative != null)
				supportRepresentative.SetReadOnly();
			if ((object)category != null)
				category.SetReadOnly();
		}
	}
}
