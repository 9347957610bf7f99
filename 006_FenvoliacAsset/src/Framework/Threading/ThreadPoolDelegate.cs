namespace Fenvolia.cAsset.Framework.Threading {
	/// <summary>
	/// Summary description for ThreadPoolDelegate.
	/// </summary>
	public delegate void ThreadPoolDelegate(DynamicThreadPool threadPool);
}
