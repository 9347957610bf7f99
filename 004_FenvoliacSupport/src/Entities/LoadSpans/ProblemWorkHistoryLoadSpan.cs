namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for problem work history rows; it extends the generated base without adding
    /// child spans.
    /// </summary>
    public class ProblemWorkHistoryLoadSpan
        : Generated.ProblemWorkHistoryLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemWorkHistoryLoadSpan"/> class.
        /// </summary>
        public ProblemWorkHistoryLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemWorkHistoryLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all ProblemWorkHistory properties will be loaded.</param>
        public ProblemWorkHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        internal ProblemWorkHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor used when a parent span is copied; the base decides what is carried
        /// over.
        /// </summary>
        internal ProblemWorkHistoryLoadSpan(ProblemWorkHistoryLoadSpan loadSpan)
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

        /// <summary>
        /// Merging is left entirely to the base because there are no extra members to combine.
        /// </summary>
        internal override void Merge(ProblemWorkHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
