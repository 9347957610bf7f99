/*
 * Groups the routing settings: one flag for comments when the assignee stays the same, one object
 * per routing type, and the load balance weights. The child objects are created with the instance
 * and exposed as public fields, so callers can read or replace them directly.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class RoutingConfig
	{
		#region Private Members
		internal bool commentsForSameAssigneeEnabled;
		#endregion

		#region Public Accessors
		public bool CommentsForSameAssigneeEnabled
		{
			get
			{
				return commentsForSameAssigneeEnabled;
			}
		}
		#endregion

		#region Child Routing Types
		public LocationBasedRoutingConfig LocationBased = new LocationBasedRoutingConfig();
		public GroupBasedRoutingConfig GroupBased = new GroupBasedRoutingConfig();
		public NameBasedRoutingConfig NameBased = new NameBasedRoutingConfig();
		public LocationBySkillBasedRoutingConfig LocationBySkillBased = new LocationBySkillBasedRoutingConfig();
		public SkillsBasedRoutingConfig SkillsBased = new SkillsBasedRoutingConfig();
		#endregion

		#region Load Balance Weights
		public LoadBalanceWeightConfig LBWeight = new LoadBalanceWeightConfig();
		#endregion
	}
}
