using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// ArchivedIncident class
    /// </summary>
    public class ArchivedIncident : ArchivedIncidentBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ArchivedIncident class.
        /// </summary>
        public ArchivedIncident() : base(0) {}

        /// <summary>
        /// Initializes a new instance of the ArchivedIncident class.
        /// </summary>
        /// <param name="identifier">The item's internal identifier</param>
        public ArchivedIncident(int identifier) : base(identifier, new ArchivedIncidentLoadSpan(false)) {}

        /// <summary>
        /// Initializes a new instance of the ArchivedIncident class.
        /// </summary>
        /// <param name="identifier">The items internal identifier</param>
        /// <param name="loadSpan">A ArchivedIncidentLoadSpan object</param>
        /// <remarks>Pass in a null loadSpan to indicate that all values are loaded, and do not try to load any unloaded values.</remarks>
        public ArchivedIncident(int identifier, ArchivedIncidentLoadSpan archivedIncidentLoadSpan) : base(identifier, archivedIncidentLoadSpan) {}
        #endregion

        #region Protected Methods

        /// <summary>
        /// Adds no behaviour of its own. It only passes the call on through ArchivedIncidentBase to
        /// EntityBase.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        #endregion
    } // End of class
} // End of namespace
