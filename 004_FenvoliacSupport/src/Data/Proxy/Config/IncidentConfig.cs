/*
 * Bundles the incident-related configuration objects as public fields. Each is created when an
 * IncidentConfig is built, so none is null unless a caller assigns null.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class IncidentConfig
	{
		public AssignmentConfig Assignment = new AssignmentConfig();
		public CategoryConfig Categories = new CategoryConfig();
		public CustomFieldsConfig CustomFields = new CustomFieldsConfig();
		public FeaturesConfig Features = new FeaturesConfig();
		public FollowupConfig Followup = new FollowupConfig();
		public RoutingConfig Routing = new RoutingConfig();
		public CustWorkHistoryConfig CustWorkHistory = new CustWorkHistoryConfig();
		public WorkHistoryConfig WorkHistory = new WorkHistoryConfig();
		public ApprovalConfig Approvals = new ApprovalConfig();
	}
}
