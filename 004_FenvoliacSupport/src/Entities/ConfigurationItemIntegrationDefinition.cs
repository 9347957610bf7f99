using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using System;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Custom entity
    /// </summary>
    public class ConfigurationItemIntegrationDefinition : ConfigurationItemIntegrationDefinitionBase
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemIntegrationDefinition"/> class.
        /// </summary>
        public ConfigurationItemIntegrationDefinition() : base(0) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemIntegrationDefinition"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public ConfigurationItemIntegrationDefinition(Int32 identifier) : base(identifier, new ConfigurationItemIntegrationDefinitionLoadSpan(false)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemIntegrationDefinition"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="configurationItemIntegrationDefinitionLoadSpan">The load span.</param>
        public ConfigurationItemIntegrationDefinition(Int32 identifier, ConfigurationItemIntegrationDefinitionLoadSpan configurationItemIntegrationDefinitionLoadSpan) : base(identifier, configurationItemIntegrationDefinitionLoadSpan) { }

        #endregion

        #region METHODS

        /// <summary>
        /// This operation sets the entity in a read only state.  This means that the entity's properties and properties
        /// of any entity's that it contains cannot be modified.
        /// </summary>
        internal override void SetReadOnly()
        {
            // Adds nothing beyond the base lock. The notification and relationship classes lock
            // their nested entities after calling the base, so any nested entity added to this
            // class would need the same treatment here.
            base.SetReadOnly();
        }

        /// <summary>
        /// Overrides the base ToString() method to provide a friendlier display in user interfaces.
        /// </summary>
        /// <returns>The entity's Label.</returns>
        public override string ToString()
        {
            // This is the display text, so list and combo controls bound to these entities show
            // the Label rather than the type name.
            return Label;
        }

        #endregion
    }
}
