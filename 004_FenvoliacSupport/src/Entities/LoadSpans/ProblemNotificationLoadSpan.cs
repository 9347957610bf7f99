namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for problem notifications. It adds no fields or linked spans to the
    /// generated base, so every member defers to it.
    /// </summary>
    public class ProblemNotificationLoadSpan
        : Generated.ProblemNotificationLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemNotificationLoadSpan"/> class.
        /// </summary>
        public ProblemNotificationLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemNotificationLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all ProblemNotification properties will be loaded.</param>
        public ProblemNotificationLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Used when another span creates this one as a child; the public constructors pass null
        /// for a top-level span.
        /// </summary>
        internal ProblemNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal ProblemNotificationLoadSpan(ProblemNotificationLoadSpan loadSpan)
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
        /// Reports only the base class's dirty flag, since this class tracks no state of its own.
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

        internal override void Merge(ProblemNotificationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
