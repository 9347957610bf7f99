namespace Fenvolia.cAsset.Facade.Schema {
	/// <summary>
	/// Represents the method that will handle errors and events signaled within
	/// an underlying data provider.
	/// </summary>
	public delegate void StatusEventHandler(StatusEventArgs e);
}
