using System.Linq;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// A LoadSpan is a way to specify which properties on an Entity that will
    /// be retreived from the database.  An alternative to loading all properties
    /// for an entity, LoadSpans allow for a subset of properties to be retrieved
    /// on a per-entity basis.
    /// </summary>
    public class IncidentAuditHistoryLoadSpan : Generated.IncidentAuditHistoryLoadSpanBase
    {

        /// <summary>
        /// This constructor instantiates the LoadSpan with all properties not selected.
        /// </summary>
        public IncidentAuditHistoryLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Pass in true to load all available properties - false to load none
        /// </summary>
        public IncidentAuditHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        // An object must be instantiated using one of the LoadSpans on the Entity (via Entity.LoadSpan.<LoadSpan>).
        // The constructor is internal on the assumption that it will never be necessary to replace one provided by
        // the Framework.
        internal IncidentAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor. This span has no properties of its own, so the base copies everything.
        /// </summary>
        internal IncidentAuditHistoryLoadSpan(IncidentAuditHistoryLoadSpan loadSpan)
            : base(loadSpan)
        {
        }

        /// <summary>
        /// There are no child spans here, so only the base selections decide whether properties
        /// load.
        /// </summary>
        internal override bool LoadProperties { get { return base.LoadProperties; } }

        /// <summary>
        /// Dirtiness comes only from the base's IsBaseDirty, because there is no child state to
        /// check.
        /// </summary>
        public bool IsDirty { get { return base.IsBaseDirty; } }

        private bool IsBaseDirty { get { return true; } }

        //This will copy,clone and merge all the passed in LoadSpan properties that are not Dirty into this instance.
        internal override void Merge(IncidentAuditHistoryLoadSpan loadSpan)
        {
            // Merging is done entirely by the base. There are no child spans here to combine.
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Loads all properties for the entity
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only base properties exist, so selecting everything is the base's job.
            base.LoadAllProperties();
        }
    }
}
