namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The ASP.NET authentication mode of a web.config (system.web/authentication mode).
	/// </summary>
	public enum AuthenticationMethod
	{
		None = 0,
		Windows,
		Forms
	}
}
