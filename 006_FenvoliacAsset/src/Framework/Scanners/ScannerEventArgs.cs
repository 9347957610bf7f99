/*
 * Event-argument types for scanning: a scan-set form, a per-host form, a failure form that carries
 * the exception, and a completion form that carries a results object. Each type stamps the local
 * time it was created through a private constructor that every public constructor chains to. All
 * values are read-only after construction.
 */
using System;

namespace Fenvolia.cAsset.Framework.Scanners
{
	#region ScannerEventArgs
	/// <summary>
	/// Arguments for scan-set events, holding the sender as a plain object next to the
	/// InventoryScanDef it concerns.
	/// </summary>
	public class ScannerEventArgs : EventArgs
	{
		private DateTime timestamp;
		private string message;
		private object sender;
		private InventoryScanDef scanSet;
		
		/// <summary>
		/// Private, so every instance is made through a public constructor. DateTime.Now records
		/// local time, not UTC.
		/// </summary>
		private ScannerEventArgs() : base()
		{
			this.timestamp = DateTime.Now;
		}

		public ScannerEventArgs(object sender, InventoryScanDef scanSet, string message)
			: this()
		{
			this.sender = sender;
			this.scanSet = scanSet;
			this.message = message;
		}

		public string Message
		{ get { return this.message; } }

		public InventoryScanDef ScanSet
		{ get { return this.scanSet; } }

		public DateTime Timestamp
		{ get { return this.timestamp; } }

		public object Sender
		{ get { return this.sender; } }
	}
	#endregion

	#region ScanEventArgs
	public class ScanEventArgs : EventArgs
	{
		private DateTime timestamp;
		private string message;
		private object sender;
		private string host;
		private string scanSetName;
		
		private ScanEventArgs() : base()
		{
			this.timestamp = DateTime.Now;
		}

		/// <summary>
		/// This form leaves ScanSetName null.
		/// </summary>
		public ScanEventArgs(object sender, string host, string message)
			: this()
		{
			this.host = host;
			this.message = message;
			this.sender = sender;
		}

		/// <summary>
		/// Chains to the three-argument form, which chains to the private constructor, so the
		/// timestamp is still set.
		/// </summary>
		public ScanEventArgs(object sender, string host, string scanSetName, string message)
			: this(sender, host, message)
		{
			this.scanSetName = scanSetName;
		}

		public string Message
		{ get { return this.message; } }

		public string Host
		{ get { return this.host; } }

		public DateTime Timestamp
		{ get { return this.timestamp; } }

		public object Sender
		{ get { return this.sender; } }

		public string ScanSetName
		{ get { return this.scanSetName; } }
	}
	#endregion

	#region ScanExceptionEventArgs
	public class ScanExceptionEventArgs : EventArgs
	{
		private DateTime timestamp;
		private string message;
		private object sender;
		private string host;
		private string scanSetName;
		private Exception exception;

		private ScanExceptionEventArgs() : base()
		{
			this.timestamp = DateTime.Now;
		}

		/// <summary>
		/// The message is copied from exception.Message at construction, so passing a null
		/// exception throws NullReferenceException here.
		/// </summary>
		public ScanExceptionEventArgs(object sender, string host, Exception exception)
			: this()
		{
			this.host = host;
			this.message = exception.Message;
			this.sender = sender;
			this.exception = exception;
		}

		/// <summary>
		/// Scan.Execute uses this form, passing the scan's display name as scanSetName.
		/// </summary>
		public ScanExceptionEventArgs(object sender, string host, string scanSetName, Exception exception)
			: this(sender, host, exception)
		{
			this.scanSetName = scanSetName;
		}

		public string Message
		{ get { return this.message; } }

		public string Host
		{ get { return this.host; } }

		public DateTime Timestamp
		{ get { return this.timestamp; } }

		public object Sender
		{ get { return this.sender; } }

		public Exception Exception
		{ get { return this.exception; } }

		public string ScanSetName
		{ get { return this.scanSetName; } }
	}
	#endregion

	#region ScanCompleteEventArgs
	public class ScanCompleteEventArgs : EventArgs
	{
		private DateTime timestamp;
		private string message;
		private object sender;
		private string host;
		private string scanSetName;
		/// <summary>
		/// Typed as object, so handlers must cast it. Scan.Execute passes its filled Asset here.
		/// </summary>
		private object scanResults;
	
		private ScanCompleteEventArgs() : base()
		{
			this.timestamp = DateTime.Now;
		}

		/// <summary>
		/// Built through this form alone, the arguments keep ScanSetName and ScanResults null.
		/// </summary>
		public ScanCompleteEventArgs(object sender, string host, string message)
			: this()
		{
			this.host = host;
			this.message = message;
			this.sender = sender;
		}

		public ScanCompleteEventArgs(object sender, string host, string scanSetName, string message)
			: this(sender, host, message)
		{
			this.scanSetName = scanSetName;
		}

		/// <summary>
		/// The chain runs from this results form through the scan-set form and the host form to the
		/// private timestamp constructor.
		/// </summary>
		public ScanCompleteEventArgs(object sender, string host, string scanSetName, string message, object scanResults)
			: this(sender, host, scanSetName, message)
		{
			this.scanResults = scanResults;
		}

		public string Message
		{ get { return this.message; } }

		public string Host
		{ get { return this.host; } }

		public DateTime Timestamp
		{ get { return this.timestamp; } }

		public object Sender
		{ get { return this.sender; } }

		public string ScanSetName
		{ get { return this.scanSetName; } }

		public object ScanResults
		{ get { return this.scanResults; } }
	}
	#endregion
}
