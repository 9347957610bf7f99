/*
 * Two routing kinds numbered from 1, so the default value 0 matches no member.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public enum SLAAutoReassignRoutingType
	{
		SkillsBased = 1,
		GroupBased = 2
	}
}
