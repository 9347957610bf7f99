namespace Fenvolia.cAsset.Framework.Threading {
	/// <summary>
	/// Summary description for WorkRequestDelegate.
	/// </summary>
	public delegate void WorkRequestDelegate(object state);
}
