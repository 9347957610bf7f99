namespace Fenvolia.cAsset.Framework.Scanners {
	/// <summary>
	/// Summary description for ScannerEventHandler.
	/// </summary>
	public delegate void ScannerEventHandler(object sender, ScannerEventArgs e);

	
	/// <summary>
	/// Summary description for ScanEventHandler.
	/// </summary>
	public delegate void ScanEventHandler(ScanEventArgs e);


	/// <summary>
	/// Summary description for ScanCompleteEventHandler.
	/// </summary>
	public delegate void ScanCompleteEventHandler(ScanCompleteEventArgs e);


	/// <summary>
	/// Summary description for ScanExceptionEventHandler.
	/// </summary>
	public delegate void ScanExceptionEventHandler(ScanExceptionEventArgs e);
}
