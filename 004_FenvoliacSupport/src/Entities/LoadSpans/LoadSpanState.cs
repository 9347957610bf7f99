namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// The state of one property or link of a load span. A property starts in NotLoaded; a
	/// fill sets it Loaded; a setter that changes the value sets it Dirty, and only Dirty
	/// members are written by an insert or update.
	/// </summary>
	/// <remarks>
	/// The entities name the starting state under several names (Unloaded, Unknown, None,
	/// Default, Clean, NotDirty, NeedsFill, Exclude, ...); each is the same value as NotLoaded,
	/// since each is tested where the getter decides to fill and the setter decides to mark dirty.
	/// </remarks>
	public enum LoadSpanState
	{
		/// <summary>Not read from the store yet, and not changed.</summary>
		NotLoaded = 0,
		/// <summary>Read from the store and not changed since.</summary>
		Loaded = 1,
		/// <summary>Changed in memory; to be written.</summary>
		Dirty = 2,

		Unloaded = NotLoaded,
		UnLoaded = NotLoaded,
		Unknown = NotLoaded,
		None = NotLoaded,
		Default = NotLoaded,
		Empty = NotLoaded,
		Blank = NotLoaded,
		Initial = NotLoaded,
		Uninitialized = NotLoaded,
		New = NotLoaded,
		NoLoad = NotLoaded,
		NeedsFill = NotLoaded,
		Exclude = NotLoaded,
		Clean = NotLoaded,
		NotDirty = NotLoaded
	}
}
