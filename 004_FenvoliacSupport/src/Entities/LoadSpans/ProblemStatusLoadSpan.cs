namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for problem statuses. Nothing is added to the generated base, so loading,
    /// merging and dirty checks all come from it.
    /// </summary>
    public class ProblemStatusLoadSpan
        : Generated.ProblemStatusLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemStatusLoadSpan"/> class.
        /// </summary>
        public ProblemStatusLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemStatusLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all ProblemStatus properties will be loaded.</param>
        public ProblemStatusLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// The instantiating span is the parent that created this one; null marks a top-level span.
        /// </summary>
        internal ProblemStatusLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal ProblemStatusLoadSpan(ProblemStatusLoadSpan loadSpan)
            : base(loadSpan)
        {

        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// True only when the base reports a change.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty;
            }
        }

        bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(ProblemStatusLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
