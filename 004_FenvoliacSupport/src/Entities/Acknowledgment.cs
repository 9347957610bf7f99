using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// An acknowledgement generated on incidents
    /// </summary>
    public class Acknowledgment : Generated.AcknowledgmentBase
    {
        #region Constructors
        /// <summary>
        /// Constructs the entity
        /// </summary>
        public Acknowledgment() : base( 0 )
        {
        }

        /// <summary>
        /// Constructor to set the identifier and use the default load span.
        /// </summary>
        /// <param name="identifier">The entity identifier</param>
        public Acknowledgment( int identifier ) : base( identifier, new AcknowledgmentLoadSpan( false ) )
        {
        }

        /// <summary>
        /// Constructs the entity
        /// </summary>
        /// <param name="identifier">The new entity identifier</param>
        /// <param name="acknowledgmentLoadSpan">the load span to use for the entity</param>
        public Acknowledgment( int identifier, AcknowledgmentLoadSpan acknowledgmentLoadSpan )
            : base( identifier, acknowledgmentLoadSpan )
        {
        }
        #endregion

        /// <summary>
        /// Copies only the identifier, AcknowledgmentDate and the rep's identifier. RouteDate,
        /// LastWarningSentDate and the incident keep their defaults. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static explicit operator Acknowledgment( Api.Entities.Acknowledgment apiAcknowledgment )
        {
            Acknowledgment desktopAcknowledgment = new Acknowledgment(apiAcknowledgment.Identifier);
            desktopAcknowledgment.AcknowledgmentDate = apiAcknowledgment.AcknowledgmentDate;
            // A rep whose identifier is 0 or less counts as none; reading AcknowledgmentRep
            // afterwards returns an empty read-only placeholder.
            if( apiAcknowledgment.AcknowledgmentRep != null && apiAcknowledgment.AcknowledgmentRep.Identifier > 0 )
            {
                desktopAcknowledgment.AcknowledgmentRep = new SupportRepresentative(apiAcknowledgment.AcknowledgmentRep.Identifier);
            }
            else
            {
                desktopAcknowledgment.AcknowledgmentRep = null;
            }
            return desktopAcknowledgment;
        }

        /// <summary>
        /// Only delegates; the cascade to the rep and incident happens in the base class.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
    }
}
