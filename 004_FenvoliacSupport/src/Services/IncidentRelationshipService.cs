using System;
using System.Text;
using System.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Class to describe the service behavior for an incident relationship.
	/// </summary>
	public class IncidentRelationshipService
	{
        //history descriptions
        private const string ADD_INCIDENT_RELATIONSHIP = "- Added Relationship <b>To:</b> {0}.";
        /// <summary>
        /// Both formats take the linked incident's HTML title as {0}, and the result is stored as
        /// HTML history text.
        /// </summary>
        private const string REMOVE_INCIDENT_RELATIONSHIP = "- Removed Relationship <b>From:</b> {0}.";
                
        #region Constructor
        /// <summary>
		/// Default constructor.
		/// </summary>
		private IncidentRelationshipService()
		{
		}
		#endregion // Constructor


        /// <summary>
        /// This method will save an incident relationship.
        /// </summary>
        /// <param name="incident">the incident</param>
        public static void Save(Incident incident)
        {
            if (incident == null)
            {
                throw new ArgumentNullException("incident");
            }
            if (incident.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("The incident identifier cannot be less than or equal to zero.", "incident.Identifier");
            }

            // An incident without a parent has nothing to save and writes no history.
            if (incident.Parent.IsNew)
            {
                return;
            }

            using (IncidentRelationshipProvider relationProvider = new IncidentRelationshipProvider())
            {
                relationProvider.Save(incident);
            }

            // Each incident gets one audit entry linking to the other. History is written only
            // after the provider save returns.
            AddHistory(ADD_INCIDENT_RELATIONSHIP, incident.Parent, incident, incident.ModifiedBy);
            AddHistory(ADD_INCIDENT_RELATIONSHIP, incident, incident.Parent, incident.ModifiedBy);
        }

        /// <summary>
        /// This method will save an incident relationship.
        /// </summary>
        /// <param name="incident">the incident</param>
        /// <param name="related">the related incident</param>
        public static void Save(Incident incident, Incident related)
        {
            if (incident == null)
            {
                throw new ArgumentNullException("incident");
            }
            if (related == null)
            {
                throw new ArgumentNullException("related");
            }
            if (incident.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("The incident identifier cannot be less than or equal to zero.", "incident.Identifier");
            }
            if (related.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("The incident identifier cannot be less than or equal to zero.", "related.Identifier");
            }

            // New incidents are skipped without a save and without history.
            if (incident.IsNew)
            {
                return;
            }
            if (related.IsNew)
            {
                return;
            }

            using (IncidentRelationshipProvider relationProvider = new IncidentRelationshipProvider())
            {
                relationProvider.Save(incident, related);
            }
            AddHistory(ADD_INCIDENT_RELATIONSHIP, incident, related, incident.ModifiedBy);
            AddHistory(ADD_INCIDENT_RELATIONSHIP, related, incident, incident.ModifiedBy);
        }

        
        /// <summary>
        /// This method will remove an incidents relationship.
        /// </summary>
        /// <param name="incident">the incident from which to remove the relationship.</param>
        /// <param name="action">1: Remove Parent Relationship, 2:Remove Child Relationship, 3:Remove All Relationships</param>
        public static void Delete(Incident incident, int action)
        {
            if (incident == null)
            {
                throw new ArgumentNullException("incident");
            }
            if (incident.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("The incident identifier cannot be less than or equal to zero.", "incident.Identifier");
            }
            // Only actions 1, 2 and 3 write history. Any other positive action writes none but is
            // still passed to the provider.
            if (action <= 0)
            {
                throw new ArgumentOutOfRangeException("The action identifier cannot be less than or equal to zero.", "action");
            }

            if (incident.IsNew) return;

            // History is written before the provider delete, from Parent and ImmediateChildren as
            // they stand before that call.
            if (action == 1)
            {
                AddHistory(REMOVE_INCIDENT_RELATIONSHIP, incident, incident.Parent, incident.ModifiedBy);
                AddHistory(REMOVE_INCIDENT_RELATIONSHIP, incident.Parent, incident, incident.ModifiedBy);
            }
            else if (action == 2)
            {
                foreach(Incident child in incident.ImmediateChildren)
                {
                    AddHistory(REMOVE_INCIDENT_RELATIONSHIP, incident, child, incident.ModifiedBy);
                    AddHistory(REMOVE_INCIDENT_RELATIONSHIP, child, incident, incident.ModifiedBy);
                }
            }
            else if (action == 3)
            {
                if (incident.Parent != null && !incident.Parent.IsNew)
                {
                    AddHistory(REMOVE_INCIDENT_RELATIONSHIP, incident, incident.Parent, incident.ModifiedBy);
                    AddHistory(REMOVE_INCIDENT_RELATIONSHIP, incident.Parent, incident, incident.ModifiedBy);
                }
                if (incident.ImmediateChildren.Count > 0)
                {
                    foreach (Incident child in incident.ImmediateChildren)
                    {
                        AddHistory(REMOVE_INCIDENT_RELATIONSHIP, incident, child, incident.ModifiedBy);
                        AddHistory(REMOVE_INCIDENT_RELATIONSHIP, child, incident, incident.ModifiedBy);
                    }
                }

            }

            using (IncidentRelationshipProvider relationProvider = new IncidentRelationshipProvider())
            {
                relationProvider.Delete(incident, action);
            }
        }


        /// <summary>
        /// This method determines whether or not this incident is
        /// a workflow child (if it has a parent that uses work
        /// flow that is).
        /// </summary>
        /// <param name="incident">the incident to check.</param>
        /// <returns>true if this incident has a parent with workflow.</returns>
        public static bool IsWorkflowChild(Incident incident)
        {
            if (incident == null)
            {
                throw new ArgumentNullException("incident");
            }

            // A new incident returns false before the identifier check, so its identifier is never
            // validated.
            if (incident.IsNew)
            {
                return false;
            }

            if (incident.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("The incident identifier cannot be less than or equal to zero.", "incident.Identifier");
            }

            using (IncidentRelationshipProvider relationProvider = new IncidentRelationshipProvider())
            {
                return relationProvider.IsWorkflowChild(incident);
            }
        }

        /// <summary>
        /// This method determines whether or not this incident is
        /// a workflow parent 
        /// </summary>
        /// <param name="incident">the incident to check.</param>
        /// <returns>true if this incident is a workflow parent.</returns>
        public static bool IsWorkflowParent(Incident incident)
        {
            if (incident == null)
            {
                throw new ArgumentNullException("incident");
            }

            if (incident.IsNew)
            {
                return false;
            }

            if (incident.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("The incident identifier cannot be less than or equal to zero.", "incident.Identifier");
            }

            using (IncidentRelationshipProvider relationProvider = new IncidentRelationshipProvider())
            {
                return relationProvider.IsWorkflowParent(incident);
            }
        }

        /// <summary>
        /// Adds the audit history to a relationship.
        /// </summary>
        /// <param name="Description">description of the operation</param>
        /// <param name="originator">the incident that is linked to in the history entry.</param>
        /// <param name="incident">the incident that the history is being added to.</param>
        /// <param name="rep">the support rep making the change.</param>
        private static void AddHistory(string Description, Incident originator, Incident incident, SupportRepresentative rep)
        {
            // Relationship entries are audit records, so no time worked is logged.
            int intTimeWorked = 0;
            int intDescSize = 50;
            HistoryEntryData histItem = new HistoryEntryData();

            histItem.DateCreated = DateTime.Now;

            histItem.IncidentNumber = incident.Number;
            histItem.RepID = rep.Identifier;

            RepProxyService repProxy = new RepProxyService();
            

            try
            {
                // The entry is filed under the acting rep's default group.
                histItem.RepGroupID = repProxy.GetDefaultGroupForRep(histItem.RepID);
            }
            finally
            {
                repProxy.Dispose();
            }

            HistoryTypes histType = HistoryTypes.IncidentAudit;
            histItem.TimeWorked = intTimeWorked;

            StringBuilder sbTitle = new StringBuilder();

            //construct a url and display part with the title of the record
            string appPath = HttpContext.Current.Request.ApplicationPath.TrimEnd('/');
            // HttpContext.Current must be set, so this works only inside a web request. The link
            // opens originator, while the entry is saved against incident.
            string strLink = string.Format("{0}/Incident/default.aspx?ID={1}&Number={2}", appPath, originator.Identifier.ToString(), originator.Number);

            sbTitle.AppendFormat("<a onclick=\"javascript:window.open('{0}'); return false;\" href=\"{0}\">", strLink);
            sbTitle.Append(originator.Number);
            sbTitle.Append("</a>");

            // The description is cut to its first 50 characters and HTML-encoded, and "..." is
            // appended even when nothing was cut. For example, 80 characters give 50 plus "...",
            // and 12 give 12 plus "...".
            if (originator.IssueDescription != null && originator.IssueDescription != String.Empty)
            {
                sbTitle.Append(" - ");
                sbTitle.Append(HttpUtility.HtmlEncode(originator.IssueDescription.Substring(0, ((originator.IssueDescription.Length >= intDescSize) ? intDescSize : originator.IssueDescription.Length))));
                sbTitle.Append("...");
            }            

            // replace our missing data
            sbTitle.Replace(sbTitle.ToString(), String.Format(Description, sbTitle.ToString()));
            // The Replace swaps the whole buffer for Description with the title inserted at {0}.
            histItem.Entry = sbTitle.ToString();


            HistoryProxyService histProxy = new HistoryProxyService();
            try
            {
                histProxy.SaveEntryToHistory(histType, histItem);
            }
            finally
            {
                histProxy.Dispose();
            }
        }
	}
}
