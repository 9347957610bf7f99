/*
 * Extends the generated urgency-impact mapping entity with an API conversion and display helpers.
 * The helpers say whether this is the configured default mapping for problems, changes or
 * incidents, give the names of its impact and urgency, and provide a text label for its priority.
 */
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class UrgencyImpactMapping : Fenvolia.cSupport.Entities.Generated.UrgencyImpactMappingBase
    {
        #region Constructors

        public UrgencyImpactMapping()
            : base(0)
        {
        }

        public UrgencyImpactMapping(int identifier)
            : base(identifier, new LoadSpans.UrgencyImpactMappingLoadSpan(false))
        {
        }

        public UrgencyImpactMapping(int identifier, LoadSpans.UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan)
            : base(identifier, urgencyImpactMappingLoadSpan)
        {
        }

        #endregion
        
        #region API
        public static explicit operator UrgencyImpactMapping(Api.Entities.UrgencyImpactMapping apiUrgencyImpactMapping)
        {
            // Priority is cast through int, so API and entity priority values must line up
            // numerically.
            var result = new UrgencyImpactMapping(apiUrgencyImpactMapping.Identifier);
            result.Priority = (IncidentPriority)(int)apiUrgencyImpactMapping.Priority;
            // Urgency and Impact become identifier-only references when the API gives a positive
            // identifier. A missing object, or an identifier of 0 or less, sets them to null.
            if (apiUrgencyImpactMapping.Urgency != null && apiUrgencyImpactMapping.Urgency.Identifier > 0)
            {
                result.Urgency = new Urgency(apiUrgencyImpactMapping.Urgency.Identifier);
            }
            else
            {
                result.Urgency = null;
            }
            if (apiUrgencyImpactMapping.Impact != null && apiUrgencyImpactMapping.Impact.Identifier > 0)
            {
                result.Impact = new Impact(apiUrgencyImpactMapping.Impact.Identifier);
            }
            else
            {
                result.Impact = null;
            }
            return result;
        }
        #endregion
        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each flag compares this mapping with the default that SysConfig holds for that area.
        /// </summary>
        public bool IsProblemDefault { get { return this == SysConfig.Problem.DefaultMapping; } }
        public bool IsChangeDefault { get { return this == SysConfig.Change.DefaultMapping; } }
        public bool IsIncidentDefault { get { return this == SysConfig.Incident.Features.DefaultMapping; } }
        /// <summary>
        /// Both display names read through Impact or Urgency, so those references must be set.
        /// </summary>
        public string ImpactDisplayName { get { return this.Impact.Name; } }
        public string UrgencyDisplayName { get { return this.Urgency.Name; } }
        public string PriorityLabel
        {
            get
            {
                // Any unmatched priority value falls back to "Low", the same text as the Low case.
                switch ((int)this.Priority)
                {
                    case IncidentPriority.Low: return "Low";
                    case IncidentPriority.Medium: return "Medium";
                    case IncidentPriority.High: return "High";
                    case IncidentPriority.Emergency: return "Emergency";
                    default: return "Low";
                }
            }
        }

        #endregion
    }
}
