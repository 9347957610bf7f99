using System;

namespace Fenvolia.cAsset.Facade.Config {
	/// <summary>
	/// A IScanSet object loosely equates to a ScanSetDescriptor. A ScanSet fundamentally
	/// defines the addresses to scan; each address has the same Username and Password,
	/// and the scan definitions and also lists what scanners to use for the scan.
	/// </summary>
	public interface IScanSet {
		/// <summary>
		/// The IP addresses to scan.
		/// </summary>
		string[] Hosts {get;}


		/// <summary>
		/// The Username to use.
		/// </summary>
		string Username {get;}


		/// <summary>
		/// The Password to use.
		/// </summary>
		string Password {get;}


		/// <summary>
		/// The scan definitions to use.
		/// </summary>
		ScanDefCollection ScanDefinitions {get;}


		/// <summary>
		/// An IdentifierString can serve as a remote alias to the ScanSet if the 
		/// optional third GeNC Id Enum Generator tool is used to generate unique identification
		/// codes.
		/// </summary>
		string IdentifierString {get;}


		/// <summary>
		/// The Name is an alias to the ScanSet on the local machine, where the
		/// ScanSet was defined. This alias must be unique to the database where
		/// the MachineScanSetConfig table exists.
		/// </summary>
		string Name {get;}


		/// <summary>
		/// The users to notify when the scan completes.
		/// </summary>
		string[] WhoToNotifyOnScanCompletion {get;}
	}
}
