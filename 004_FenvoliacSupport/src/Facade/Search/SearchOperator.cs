namespace Fenvolia.cSupport.Facade.Search
{
	/// <summary>
	/// How a SearchCondition compares its column with its values. The search dialog lists them
	/// by integer value, and SQLSearchBuilder turns each into its SQL.
	/// </summary>
	public enum SearchOperator
	{
		EqualTo = 0,
		NotEqualTo = 1,
		Contains = 2,
		NotContained = 3,
		StartsWith = 4,
		EndsWith = 5,
		LessThan = 6,
		GreaterThan = 7,
		Before = 8,
		After = 9,
		Between = 10,
		NotBetween = 11,

		/// <summary>The search dialog's names for the same operators.</summary>
		Equals = EqualTo,
		NotEquals = NotEqualTo,
		NotContains = NotContained
	}
}
