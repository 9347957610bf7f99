/*
 * Entity for an incident workflow image that only adds constructors and a SetReadOnly override to
 * its generated base. It uses a span built with false unless the caller supplies one, and
 * identifier 0 when no identifier is given.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class IncidentWorkflowImage : Generated.IncidentWorkflowImageBase
    {
        #region Contructors

        public IncidentWorkflowImage() : base(default(int))
        {
        }

        public IncidentWorkflowImage(int identifier)
            : base(identifier, new LoadSpans.IncidentWorkflowImageLoadSpan(false))
        {
        }

        public IncidentWorkflowImage(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan incidentWorkflowImageLoadSpan)
            : base(identifier, incidentWorkflowImageLoadSpan)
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
