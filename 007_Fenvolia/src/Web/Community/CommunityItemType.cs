using System;

namespace Fenvolia.Web.Community
{
	/// <summary>
	/// The kind of community feed an item links to.
	/// </summary>
	public enum CommunityItemType
	{
		Forum,
		Blog
	}
}
