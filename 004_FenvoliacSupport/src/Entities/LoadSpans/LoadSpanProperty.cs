using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Used to keep track of which properties of a particular business object to load on a read operation.
	/// </summary>
	public class LoadSpanProperty : LoadSpanElement
	{
		/// <summary>
		/// Internal, so only load spans create properties. The span passed in owns this property.
		/// </summary>
		internal LoadSpanProperty(LoadSpanBase instantiatingLoadSpan) : base(instantiatingLoadSpan)
		{
		}
	}
}
