using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface for an entity that contains one or more configuration items.
	/// </summary>
	public interface IConfigurationItemContainer
	{
		#region Properties
		/// <summary>
		/// Gets a value indicating the ID of this container.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets or sets the configuration items that are to be associated with the container.
		/// </summary>
		ConfigurationItemCollection AssociatedConfigurationItems { get; set;}
		#endregion
	}
}
