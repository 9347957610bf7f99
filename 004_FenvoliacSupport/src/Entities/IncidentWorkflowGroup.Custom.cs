/*
 * Entity for an incident workflow group that adds constructors and a SetReadOnly override to its
 * generated base. The identifier constructor creates a load span built with false, and the
 * two-argument constructor accepts a span from the caller.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class IncidentWorkflowGroup : Generated.IncidentWorkflowGroupBase
    {
        #region Contructors

        public IncidentWorkflowGroup() : base(default(int))
        {
        }

        public IncidentWorkflowGroup(int identifier)
            : base(identifier, new LoadSpans.IncidentWorkflowGroupLoadSpan(false))
        {
        }

        public IncidentWorkflowGroup(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowGroupLoadSpan incidentWorkflowGroupLoadSpan)
            : base(identifier, incidentWorkflowGroupLoadSpan)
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
