namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// Kind of the error kept in SetupData.ErrorMessage; the error screen words its description
	/// by it.
	/// </summary>
	public enum ErrorType
	{
		None = 0,
		InvalidCompatibilityLevel
	}
}
