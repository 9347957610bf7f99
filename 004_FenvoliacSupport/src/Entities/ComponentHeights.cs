namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Heights of a desktop portal component, as stored in <see cref="PortalComponent.Height"/>.
	/// </summary>
	public enum ComponentHeights
	{
		SingleHeight = 1,
		DoubleHeight = 2
	}
}
