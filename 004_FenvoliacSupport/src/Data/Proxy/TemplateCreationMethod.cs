/*
 * Creation methods None, Insert and AddChild, with fixed values 0 to 2.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public enum TemplateCreationMethod
	{
		None = 0,
		Insert = 1,
		AddChild = 2,
	}
}
