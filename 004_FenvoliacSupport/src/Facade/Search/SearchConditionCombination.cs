namespace Fenvolia.cSupport.Facade.Search
{
	/// <summary>
	/// How a SearchCondition joins the conditions before it; the first condition's value is not
	/// used.
	/// </summary>
	public enum SearchConditionCombination
	{
		And = 0,
		Or = 1
	}
}
