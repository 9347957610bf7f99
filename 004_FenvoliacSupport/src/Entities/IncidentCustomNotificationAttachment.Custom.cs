/*
 * Entity for an incident's custom notification attachment that adds only constructors and a
 * SetReadOnly override to its generated base. The identifier constructor supplies a new load span
 * built with false. The two-argument form lets a caller pass in a span it has already configured.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class IncidentCustomNotificationAttachment : Generated.IncidentCustomNotificationAttachmentBase
    {
        #region Contructors

        /// <summary>
        /// The parameterless form passes identifier 0, the default for int, to the base
        /// constructor.
        /// </summary>
        public IncidentCustomNotificationAttachment() : base(default(int))
        {
        }

        public IncidentCustomNotificationAttachment(int identifier)
            : base(identifier, new LoadSpans.IncidentCustomNotificationAttachmentLoadSpan(false))
        {
        }

        public IncidentCustomNotificationAttachment(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentCustomNotificationAttachmentLoadSpan incidentCustomNotificationAttachmentLoadSpan)
            : base(identifier, incidentCustomNotificationAttachmentLoadSpan)
        {
        }

        #endregion

        #region Overrides / Overloads

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
