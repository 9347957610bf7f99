namespace Fenvolia.cSupport.Api
{
	/// <summary>
	/// Values shared by the API's data contracts and its service contract.
	/// </summary>
	public static class Global
	{
		/// <summary>
		/// XML namespace of the web application's API: the namespace of IApiService's service
		/// contract, which the data contracts must share for their messages to match.
		/// </summary>
		public const string WebApplicationNamespace = "http://fenvolia.com/";
	}
}
