using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.EudPortalComponentType; EudPortalComponent converts through the entity's int value.
	/// </summary>
	[Flags]
	public enum EudPortalComponentType
	{
		None = 0,
		Headlines = 1,
		Faqs = 2,
		KnowledgeSearch = 4,
		WorkItemViewer = 8,
		URLViewer = 16,
		Spacer = 32
	}
}
