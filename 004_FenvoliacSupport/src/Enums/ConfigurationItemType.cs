using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// Kinds of item that a selection dialog returns to a configuration item's associated items,
	/// as the type code that handleAssociatedItemReturn receives. The values are those of
	/// ConfigurationItemAssociatedItemTypes.
	/// </summary>
	public enum ConfigurationItemType
	{
		/// <summary>A customer group.</summary>
		Group = ConfigurationItemAssociatedItemTypes.CustomerGroup,
		/// <summary>A support representative group.</summary>
		RepGroup = ConfigurationItemAssociatedItemTypes.SupportRepresentativeGroup
	}
}
