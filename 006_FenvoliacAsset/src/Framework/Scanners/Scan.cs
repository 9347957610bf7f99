/*
 * Runs one inventory scan of a single host and reports its progress through events. The
 * constructor stores the credentials, community string, host, display name, GUID and requested
 * asset types. Execute raises ScanBegin, builds an Asset for the host, forwards its status
 * messages through StatusChange, stamps the GUID and fills the requested types. It then raises
 * either ScanSuccess with the filled Asset or ScanException with the error. The Asset from the
 * latest run stays readable afterwards.
 */
using System;

using System.Management;
using System.DirectoryServices;

using System.Threading;
using System.Runtime.InteropServices;

using Fenvolia.cAsset.Framework;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Facade.Schema.Software;

namespace Fenvolia.cAsset.Framework.Scanners
{
	public class Scan
	{
		private string username;
		private string password;
		private string snmpCommunityString;
		private string host;
		private string name;
		private AssetType assetType;
		private Asset asset;

		private TimeSpan timeout;
		private System.Guid guid;

		/// <summary>
		/// Handlers receive only the event arguments, and this Scan travels inside them as Sender.
		/// </summary>
		public event ScanEventHandler ScanBegin;
		public event ScanEventHandler ScanStatusChange;
		public event ScanCompleteEventHandler ScanSuccess;
		public event ScanExceptionEventHandler ScanException;
		public event StatusEventHandler StatusChange;

		public Scan(string username, string password, string snmpCommunityString, string host, string name, System.Guid guid, AssetType assetTypes)
		{
			this.username = username;
			this.password = password;
			this.snmpCommunityString = snmpCommunityString;
			this.host = host;
			this.name = name;
			this.timeout = ManagementOptions.InfiniteTimeout;
			this.guid = guid;
			this.assetType = assetTypes;
		}

		public Facade.Schema.AssetType AssetType
		{
			get { return(assetType); }
			set { assetType = value; }
		}

		public Asset Asset
		{ get { return(asset); } }

		public TimeSpan Timeout
		{
			get { return(this.timeout); }
			// A negative span, such as TimeSpan.FromSeconds(-1), is replaced by the infinite
			// timeout, while zero and positive spans are kept as given.
			set { this.timeout = (value.Ticks < 0) ? ManagementOptions.InfiniteTimeout : value; }
		}

		public void Execute()
		{ this.Execute(null); }

		/// <summary>
		/// Overwrites the stored asset types before running, so later runs without an argument use
		/// these types too.
		/// </summary>
		public void Execute(AssetType assetType)
		{
			this.assetType = assetType;
			this.Execute(null);
		}

		/// <summary>
		/// Exceptions from the connect-and-fill step are reported through ScanException rather than
		/// thrown from here, and so are exceptions from ScanBegin or ScanSuccess handlers.
		/// </summary>
		public void Execute(object o)
		{
			try
			{
				string s = "Initiating Scan.";
				this.OnScanBegin(new ScanEventArgs(this, host, name, s));

				//
				// Connect to object
				//
				try
				{
					// The new Asset is stored before Fill runs, so if Fill throws, the Asset
					// property still returns this partly filled object.
					this.asset = new Asset(host, username, password, snmpCommunityString);
					// Subscribing before Fill lets any status messages the asset raises during the
					// fill reach this scan's StatusChange listeners.
					asset.StatusChange += new StatusEventHandler(OnStatusChange);
					asset.Guid = this.guid;
					asset.Fill(this.assetType);
				}
				catch(Exception e)
				{
					this.OnScanException(new ScanExceptionEventArgs(this, host, name, e));
					// Returning here keeps ScanSuccess from being raised after a failed connect or
					// fill.
					return;
				}

				//
				// Everything checked out!  Complete the scan!
				//
				OnScanSuccess(new ScanCompleteEventArgs(this, host, name, "Scan complete.", this.asset));
			}
			catch(ThreadAbortException e)
			{ OnScanException(new ScanExceptionEventArgs(this, host, name, e)); }
			catch(Exception e)
			{ OnScanException(new ScanExceptionEventArgs(this, host, name, e)); }
		}

		/// <summary>
		/// Builds a readable connect-failure message by adding a cause chosen from the exception's
		/// type, plus its Message, to a fixed prefix. COMException and SEHException both derive
		/// from ExternalException, so their checks must stay ahead of the ExternalException test,
		/// or they would get the generic external text.
		/// </summary>
		private string ParseConnectException(Exception exception)
		{
			string s = "Unable to connect to host, possible cause: ";

			//
			// Generic COM error code
			//
			if(exception is COMException)
			{
				COMException ex = (COMException)exception;
				// Only this one COM error code gets the WMI-service text, and any other COM code
				// falls to "Unknown".
				if(ex.ErrorCode == -2147023174)
				{ s += "WMI service is not supported or running on host.  Exception: " + ex.Message; }
				else
				{ s += "Unknown.  Exception: " + ex.Message; }
			}

			//
			// Structured Exception Handling
			//
			else if(exception is SEHException)
			{
				SEHException ex = (SEHException)exception;
				s += "SEH Exception resulting from query.  Exception: " + ex.Message;
			}
			//
			// External Exception
			//
			else if(exception is ExternalException)
			{
				ExternalException ex = (ExternalException)exception;
				s += "External Exception resulting from query.  Exception: " + ex.Message;
			}
			//
			// Unauthorized Access Exception
			//
			else if(exception is UnauthorizedAccessException)
			{
				UnauthorizedAccessException ex = (UnauthorizedAccessException)exception;
				s += "WMI username or password specified is incorrect for host.  Exception: " + ex.Message;
			}
			//
			// Management Exception
			//
			else if(exception is ManagementException)
			{
				ManagementException ex = (ManagementException)exception;
				// An access-denied management error shares the wrong-credentials text with
				// UnauthorizedAccessException.
				if(ex.ErrorCode == ManagementStatus.AccessDenied)
				{ s += "WMI username or password specified is incorrect for host.  Exception: " + ex.Message; }
				else
				{ s += "Unknown.  Exception: " + ex.Message; }
			}
			// Unhandled
			else
			{ s += "Unknown.  Exception: " + exception.Message; }

			return(s);
		}

		#region Event Firing Methods
		/// <summary>
		/// Each On method checks for subscribers first, because raising an event with none attached
		/// would throw a NullReferenceException. The methods are virtual, so a subclass can
		/// intercept each event.
		/// </summary>
		protected virtual void OnScanBegin(ScanEventArgs e)
		{ if(ScanBegin != null) ScanBegin(e); }
		protected virtual void OnScanStatusChange(ScanEventArgs e)
		{ if(ScanStatusChange != null) ScanStatusChange(e); }
		protected virtual void OnStatusChange(StatusEventArgs e)
		{ if(StatusChange != null) StatusChange(e); }
		protected virtual void OnScanSuccess(ScanCompleteEventArgs e)
		{ if(ScanSuccess != null) ScanSuccess(e); }
		protected virtual void OnScanException(ScanExceptionEventArgs e)
		{ if(ScanException != null) ScanException(e); }
		#endregion

	}
}
