namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// The entities whose history HistoryCollectionProvider reads, each from its own tables. The
	/// timeline page receives the value as an integer in its query string.
	/// </summary>
	public enum SupportedHistoryEntities
	{
		Incident = 0,
		Customer = 1,
		Company = 2,
		KnowledgeEntry = 3,
		Asset = 4,
		SoftwareLicense = 5,
		Problem = 6,
		Change = 7,
		Purchase = 8,
		Headline = 9,
		FAQ = 10,
		ServiceContract = 11,
		ConfigurationItem = 12
	}
}
