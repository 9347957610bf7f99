namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// Which work item a custom number configuration numbers. The CustomNumberConfig control keeps
	/// it in its view state, and the custom number providers pass it as @intSourceType to
	/// GET_NEXT_CUSTOM_NUMBER, which reads the matching CONFIG_..._CUSTOM_NUMBER table.
	/// </summary>
	public enum CustomNumberConfigSourceType
	{
		Incident = 0,
		ServiceContract = 1,
		Problem = 2,
		Change = 3,
		Purchase = 4,

		/// <summary>The name the change provider uses for Change.</summary>
		ChangeRequest = Change,
		/// <summary>The name the purchasing configuration page uses for Purchase.</summary>
		Purchasing = Purchase,
		/// <summary>The name the problem management configuration page uses for Problem.</summary>
		ProblemManagement = Problem
	}
}
