/*
 * Carries one incident template's settings into IncidentTemplateProxyService.SaveIncidentTemplate,
 * which copies each field into a stored-procedure parameter. A zero in CategoryID, SLAID,
 * DependencyID, AssigneeID or AssigneeGroupID leaves that parameter out of the save. The same
 * happens when LoadBalancedRouteGroupID is not above zero.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class IncidentTemplateData
	{
		public int					ID = 0;
		public int					CategoryID = 0;
		public int					AssigneeID = 0;
		public int					AssigneeGroupID = 0;
        public int					SLAID = 0;
		public int					DependencyID = 0;
		public string				Name = "";
		public string				IssueDescription = "";
		public string				IssueResolution = "";
		public IncidentStatus		OpenStatus = new IncidentStatus(0);
		public IncidentStatus		ClosedStatus = new IncidentStatus(0);
		public int					Priority = 0;
		public int					DaysToFollowup = 0;
        public bool                 AvailableToCustomers = true;
        public bool                 AvailableToReps = true;
		public bool					AutoClose = false;
		public bool					AutoRecordTimeWorked = false;
		public int					TimeWorkedHours = 0;
		public int					TimeWorkdMinutes = 0;
		public bool					DisplayCallScript = false;
		/// <summary>
		/// It has no initializer, so it holds the enum's zero value until set. The save sends it
		/// cast to int.
		/// </summary>
		public IncidentRouteMethod	LoadBalancedRouteMethod;
		public int					LoadBalancedRouteGroupID = 0;
		public int					LoadBalancedRouteLocationID = 0;
		public UrgencyImpactMapping DefaultMapping = new UrgencyImpactMapping();
		public string				ShortDescription = "";
	}
}
