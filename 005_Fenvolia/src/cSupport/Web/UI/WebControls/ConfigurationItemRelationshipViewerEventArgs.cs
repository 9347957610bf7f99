using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
	/// <summary>
	/// Holds event arguments for a SelectedConfigurationItemChanged event
	/// </summary>
	public class ConfigurationItemRelationshipViewerEventArgs : EventArgs
	{
		/// <summary>
		/// The identifier is parsed from the postback or callback argument; the event args carry no
		/// ConfigurationItem.
		/// </summary>
		public Int32 SelectedConfigurationItemIdentifier;
		/// <summary>
		/// Will instantiate a new instance of the ConfigurationItemRelationshipViewerEventArgs class
		/// </summary>
		/// <param name="selectedConfigurationItemIdentifier">The identifier of the newly selcted CI</param>
		public ConfigurationItemRelationshipViewerEventArgs(Int32 selectedConfigurationItemIdentifier)
			: base()
		{
			this.SelectedConfigurationItemIdentifier = selectedConfigurationItemIdentifier;
		}
	}
}
