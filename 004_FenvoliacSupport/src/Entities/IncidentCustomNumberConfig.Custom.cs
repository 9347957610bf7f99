/*
 * Entity for custom number settings that can be built from an API object and that reports whether
 * its load span has pending changes. The explicit conversion copies the identifier and four flags
 * into a new instance that has a default span. Two read-only properties expose the span's dirty
 * tracking, one for the whole span and one for SequenceEnd alone.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class IncidentCustomNumberConfig : Generated.IncidentCustomNumberConfigBase, ICustomNumberConfig
    {
        #region Contructors

        public IncidentCustomNumberConfig() : base(default(int)) { }

        public IncidentCustomNumberConfig(int identifier)
            : base(identifier, new LoadSpans.IncidentCustomNumberConfigLoadSpan(false)) { }

        public IncidentCustomNumberConfig(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentCustomNumberConfigLoadSpan incidentCustomNumberConfigLoadSpan)
            : base(identifier, incidentCustomNumberConfigLoadSpan) { }

        #endregion

        #region Overrides / Overloads

        /// <summary>
        /// Only Identifier, Enable, AutoGenerate, RequireOnSave and ReadOnlyOnceSaved are copied,
        /// so every other property of the result keeps its default value.
        /// </summary>
        public static explicit operator IncidentCustomNumberConfig(Fenvolia.cSupport.Api.Entities.IncidentCustomNumberConfig apiIncidentCustomNumberConfig)
        {
            IncidentCustomNumberConfig config = new IncidentCustomNumberConfig(apiIncidentCustomNumberConfig.Identifier);
            config.Enable = apiIncidentCustomNumberConfig.Enable;
            config.AutoGenerate = apiIncidentCustomNumberConfig.AutoGenerate;
            config.RequireOnSave = apiIncidentCustomNumberConfig.RequireOnSave;
            config.ReadOnlyOnceSaved = apiIncidentCustomNumberConfig.ReadOnlyOnceSaved;
            return config;
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #region Public Custom Methods

        public bool IsLoadSpanDirty
        {
            get
            {
                // Forwards to the span's own IsDirty, so its result depends entirely on how that
                // span defines dirtiness.
                return this.LoadSpan.IsDirty;
            }
        }

        public bool IsSeqEndLoadSpanDirty
        {
            get
            {
                // True only when SequenceEnd is in the Dirty state; NotDirty and Loaded both give
                // false, and no other property of the span is checked.
                return (this.LoadSpan.SequenceEnd.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
            }
        }

        #endregion
    }
}
