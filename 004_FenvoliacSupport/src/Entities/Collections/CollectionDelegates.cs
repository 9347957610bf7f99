namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// Handler of EntityList.Cleared: the list was emptied at once.
	/// </summary>
	public delegate void CollectionClearedDelegate();

	/// <summary>
	/// Handler of EntityList.Inserted and EntityList.Removed: the item at the index was added or taken out.
	/// </summary>
	/// <param name="index">The position of the item in the list.</param>
	/// <param name="value">The item.</param>
	public delegate void CollectionChangedDelegate(int index, object value);
}
