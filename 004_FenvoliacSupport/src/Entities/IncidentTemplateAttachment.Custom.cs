/*
 * Entity for an incident template attachment that wraps its generated base with three constructors
 * and a SetReadOnly override. The override only calls the base. The identifier constructor builds
 * its own load span with false, and the parameterless one passes identifier 0.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class IncidentTemplateAttachment : Generated.IncidentTemplateAttachmentBase
    {
        #region Contructors

        public IncidentTemplateAttachment() : base(default(int))
        {
        }

        public IncidentTemplateAttachment(int identifier)
            : base(identifier, new LoadSpans.IncidentTemplateAttachmentLoadSpan(false))
        {      
        }

        public IncidentTemplateAttachment(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateAttachmentLoadSpan incidentTemplateAttachmentLoadSpan)
            : base(identifier, incidentTemplateAttachmentLoadSpan)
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
