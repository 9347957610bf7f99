using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.EntityTypes (the kind of an entity); the services
	/// cast it through int, so the values are those of the entity.
	/// </summary>
	public enum EntityTypes
	{
		None = 0,
		Customer = 1,
		Company = 2,
		Category = 4,
		SupportRep = 8,
		Incident = 16,
		Problem = 32,
		Change = 64,
		Purchase = 128,
		CostCenter = 256,
		JobFunction = 512,
		Asset = 1024,
		AllWorkItems = 2048,
		KnowledgeEntry = 4096,
		Product = 8192,
		ServiceContract = 2111552,
		ConfigurationItem = 4223104,
		ServiceCatalog = 8446208
	}
}
