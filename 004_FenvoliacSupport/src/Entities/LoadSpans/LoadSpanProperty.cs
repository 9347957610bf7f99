using GizmoxWebServer;
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Workflow;
using Fenvolia.Data;
using Fenvolia.Security;
using Gizmox.WebGUI.Common;
using System.Workflow.Activities ;
using Fenvolia.EventArguments;
using Fenvolia.Workflow.WebActivation;
using System.Resources;
using Fenvolia.Design;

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
