/*
 * Records which parts of a Skill to load: a flag for Level and nested spans for
 * SupportRepresentative and Category. Each part starts null and is built by its getter on first
 * read, with this span passed as parent. The copy constructor, Merge and LoadAllProperties set the
 * Load flags, while LoadProperties and IsBaseDirty report whether any part is loaded or dirty.
 * Reading any of them builds the parts it reaches.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /// <summary>
    /// LoadSpan for the Skill object.
    /// NOTE : This is generated. Any changes you make to this file will be overwritten when code is generated.
    /// </summary>
    public abstract class SkillLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty level;
        private SupportRepresentativeLoadSpan supportRepresentative;
        private CategoryLoadSpan category;

        /// <summary>
        /// Starts from this(false, null), copies every flag, and clones a nested span only where
        /// the source marks it loaded. The rest stay null and are built fresh if read later.
        /// Reading loadSpan's getters also builds any parts it lacked.
        /// </summary>
        protected SkillLoadSpanBase(SkillLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;
            Level.Load = loadSpan.Level.Load;
            if (loadSpan.SupportRepresentative.Load)
                this.supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
            if (loadSpan.Category.Load)
                this.category = new CategoryLoadSpan(loadSpan.Category);
        }

        protected SkillLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        public LoadSpanProperty Level
        {
            get
            {
                if (level == null)
                    level = new LoadSpanProperty(this);
                return level;
            }
        }

        public SupportRepresentativeLoadSpan SupportRepresentative
        {
            get
            {
                if (supportRepresentative == null)
                    supportRepresentative = new SupportRepresentativeLoadSpan(false, this);
                return supportRepresentative;
            }
        }

        public CategoryLoadSpan Category
        {
            get
            {
                if (category == null)
                    category = new CategoryLoadSpan(false, this);
                return category;
            }
        }

        internal virtual bool LoadProperties
        {
            get
            {
                return this.Level.Load ||
                       this.SupportRepresentative.Load ||
                       this.Category.Load;
            }
        }

        internal bool IsBaseDirty
        {
            get
            {
                return this.Level.State.Equals(LoadSpanState.Dirty) ||
                       this.SupportRepresentative.State.Equals(LoadSpanState.Dirty) ||
                       this.Category.State.Equals(LoadSpanState.Dirty);
            }
        }

        internal virtual void Merge(SkillLoadSpan loadSpan)
        {
            // OR-ing means a merge never clears a flag: false with true gives true, and true with
            // false stays true. Nested spans are merged only where loadSpan marks them loaded.
            this.Level.Load = this.Level.Load || loadSpan.Level.Load;
            if (loadSpan.SupportRepresentative.Load)
                this.SupportRepresentative.Merge(loadSpan.SupportRepresentative);
            if (loadSpan.Category.Load)
                this.Category.Merge(loadSpan.Category);

            // States are handed over after all flags and nested merges, and to every part,
            // including nested spans that were skipped above.
            this.Level.SetState(loadSpan.Level.State);
            this.SupportRepresentative.SetState(loadSpan.SupportRepresentative.State);
            this.Category.SetState(loadSpan.Category.State);
        }


        public override void LoadAllProperties()
        {
            this.Level.Load = true;
            this.SupportRepresentative.Load = true;
            this.Category.Load = true;

        }
    }
}
