/*
 * Same names and values as TemplateCreationMethod, but a separate type, so converting between them
 * needs a cast.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public enum WorkflowTemplateCreationMethod
	{
		None = 0,
		Insert = 1,
		AddChild = 2,
	}
}
