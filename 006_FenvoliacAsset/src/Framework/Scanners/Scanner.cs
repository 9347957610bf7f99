using System;
using System.Web;
using System.Net;
using System.Collections; 
using Fenvolia.cAsset.Framework.Threading;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cAsset.Facade.Schema;
using static Fenvolia.cAsset.Utilities.IpUtilities;
using Fenvolia.Exceptions;

namespace Fenvolia.cAsset.Framework.Scanners  
{
	/// <summary>
	/// Pings the hosts of an inventory scan definition and queues a scan for each host that responds.
	/// </summary>
	public class Scanner 
	{
		//multi-threading .

		private const int DEFAULT_MAX_SCAN_THREAD_COUNT = 25;
		private const int DEFAULT_MAX_DB_THREAD_COUNT = 3;

		//events
		public event ScannerEventHandler ScannerBegin;
		public event ScannerEventHandler ScannerEnd;

		//variables
		private ArrayList queuedHosts = new ArrayList();
		private InventoryScanDef inventoryScanDef;
		private bool abortScanner = false;
		private DynamicThreadPool scanThreadPool;
		private DynamicThreadPool dbThreadPool;

		private int maxScanThreadCount;
		private int maxDbThreadCount;

		private DateTime scanTimeout;

		/// <summary>
		/// The pool sizes start at 25 scan threads and 3 database threads. The timeout passed here
		/// is not checked against the current time, unlike the ScanTimeout setter.
		/// </summary>
		public Scanner(InventoryScanDef scanDef, DateTime scanTimeout)
		{
			inventoryScanDef = scanDef;
			maxScanThreadCount = DEFAULT_MAX_SCAN_THREAD_COUNT;
			maxDbThreadCount = DEFAULT_MAX_DB_THREAD_COUNT;
			this.scanTimeout = scanTimeout;
		}

		/// <summary>
		/// This is the maximum number of threads allocated to scan hosts.
		/// </summary>
		public int MaxScanThreadCount
		{
			get
			{
				return maxScanThreadCount;
			}

			set
			{
				// The range is 1 to 100 inclusive. The value is read only when Scan builds the
				// pool, so a change after Scan has started does not resize a running pool.
				if(value < 1 || value > 100)
				{
					throw new ArgumentException("MaxScanThreadCount must be between 1 and 100.");
				}
				maxScanThreadCount = value;
			}
		}

		/// <summary>
		/// This is the maximum number of threads allocated to write database results.
		/// </summary>
		public int MaxDatabaseThreadCount
		{
			get
			{
				return maxDbThreadCount;
			}
			set
			{
				// The same 1 to 100 rule applies. It is read only when Scan creates the database
				// pool.
				if(value < 1 || value > 100)
				{
					throw new ArgumentException("MaxDatabaseThreadCount must be between 1 and 100.");
				}
				maxDbThreadCount = value;
			}
		}

		/// <summary>
		/// Specifies a time at which any running task should automatically abort / time out.
		/// </summary>
		public DateTime ScanTimeout
		{
			get
			{
				return scanTimeout;
			}
			set
			{
				// The check uses local time. A value equal to the current instant passes, and so
				// does any later one.
				if(DateTime.Now > value)
				{
					throw new ArgumentException("Timeout must specify a time in the future.");
				}
				scanTimeout = value;
			}
		}

		/// <summary>
		/// This upper portion of this method handles validation of the data, and ensures all exceptions
		/// are handled appropriately.  It then queues one scan per responding host on the scan thread pool,
		/// which performs the actual SNMP/WMI scanning.  The result of each successful scan is queued
		/// to be written to the database.
		/// </summary>
		public void Scan()
		{
			// A null definition returns without logging and without raising ScannerBegin or
			// ScannerEnd.
			if(inventoryScanDef == null)
			{
				return;
			}

			try
			{
				//Fire Scanner Begin event.
				OnScannerBegin(new ScannerEventArgs(this, inventoryScanDef, "Scanner started."));

				//******************************
				// Initialize Scanner properties
				//******************************

				//Initialize Ping
				Ping pinger = new Ping();
				// Each host gets a single small echo. A host that misses it is logged as offline
				// and is never queued.
				pinger.Count = 1;
				pinger.PacketSize = 8;
				pinger.SendTimeout = 5000;
				pinger.ReceiveTimeout = 1000;

				//Initialize threadpool
				dbThreadPool = new DynamicThreadPool(maxDbThreadCount, "Database Writer Pool", inventoryScanDef.Name, System.Threading.ThreadPriority.Normal, DateTime.MaxValue);
				// The database pool is created first because scan success handlers post into it.
				// It never times out, and AutoStop stays off until the scan pool has drained.
				dbThreadPool.AutoStart = true;
				dbThreadPool.AutoStop = false;
				dbThreadPool.OnStart += new ThreadPoolDelegate(DbThreadPool_OnStart);
				dbThreadPool.OnStop += new ThreadPoolDelegate(DbThreadPool_OnStop);

				// Only the scan pool gets scanTimeout. After that time its workers stop taking
				// queued scans.
				scanThreadPool = new DynamicThreadPool(maxScanThreadCount, "Asset Scan Pool", inventoryScanDef.Name, System.Threading.ThreadPriority.AboveNormal, scanTimeout);
				scanThreadPool.AutoStart = true;
				// AutoStop stays off while hosts are still being queued. This keeps the workers
				// alive between items, and the finally block turns it on.
				scanThreadPool.AutoStop = false;
				scanThreadPool.OnStart += new ThreadPoolDelegate(ScanThreadPool_OnStart);
				scanThreadPool.OnStop += new ThreadPoolDelegate(ScanThreadPool_OnStop);

				//Scan hosts
				foreach(string currentHost in inventoryScanDef.Hosts)
				{
					// The abort check runs once per host. It stops further queuing, but scans
					// already queued still run.
					if(abortScanner)
					{
						SaveLogEntry(DateTime.Now, inventoryScanDef.Name, "", "Abort initiated.");
						break;
					}

					try
					{
						//skip to next loop. This happens sometime with the blank line in the .txt files.
						if(currentHost.Trim().Length == 0){ continue; }

						//********************************
						// PING
						//********************************
						//Ping the host
						try
						{
							if(!pinger.Execute(currentHost))
							{
								//if the host is not online we will log the event to the database
								SaveLogEntry(DateTime.Now, inventoryScanDef.Name, currentHost, "Host did not respond in a reasonable amount of time.");
								continue;
							}
						}
						catch(Exception pingException)
						{
							//publish the xception.
							OnScanException(new ScanExceptionEventArgs(this, currentHost, inventoryScanDef.Name, pingException));
							//go to next host.
							continue;
						}

						//else the host is online and we can sweep.

						//get host entry for the ping that worked
						IPHostEntry hostEntry = pinger.IPHostEntry;

						//if the host has already been queued we don't want to queue it up multiple times
						if(IsHostQueued(hostEntry)){ continue; }

						// Duplicates are found by the DNS host name resolved during the ping. A
						// machine listed by both name and address is therefore scanned once.
						Scan scan = new Scan(inventoryScanDef.Username, inventoryScanDef.Password, inventoryScanDef.SnmpCommunityString, currentHost, inventoryScanDef.Name, inventoryScanDef.Guid, inventoryScanDef.AssetTypes);
						// Each scan is given a 10 second timeout, separate from the pool's
						// scanTimeout.
						scan.Timeout = new TimeSpan(0, 0, 10);

						//wire scan events so we can log them and watch progress.
						//NOTE: Scan must be able to scan for multiple types of assets, and not just one.
						scan.ScanBegin += new ScanEventHandler(this.OnScanBegin);
						scan.ScanStatusChange += new ScanEventHandler(this.OnScanStatusChange);
						scan.ScanException += new ScanExceptionEventHandler(this.OnScanException);
						scan.ScanSuccess += new ScanCompleteEventHandler(this.OnScanSuccess);

						// The host is recorded as queued only after the work item is accepted. If
						// queuing throws, a later entry for the same machine can still be queued.
						scanThreadPool.QueueUserWorkItem(new WorkRequestDelegate(scan.Execute));
						
						//queue the host so we don't have multiple entries
						QueueHost(hostEntry);
					}
					catch(Exception currentHostException)
					{
						//publish the exception
						OnScanException(new ScanExceptionEventArgs(this, currentHost, inventoryScanDef.Name, currentHostException));
					}
				}//foreach
			}
			catch(System.Threading.ThreadAbortException taEx)
			{
				// The runtime re-raises ThreadAbortException at the end of this catch block, so
				// the finally block still runs.
				abortScanner = true;
				OnScanException(new ScanExceptionEventArgs(this, string.Empty, inventoryScanDef.Name, taEx));
			}
			catch(Exception generalEx)
			{
				OnScanException(new ScanExceptionEventArgs(this, string.Empty, inventoryScanDef.Name, generalEx));
			}
			finally
			{
				//****************
				// Fire ScanEnd
				//****************
				//Fire Scanner End event.
				if(!scanThreadPool.IsStarted && !dbThreadPool.IsStarted)
				{
					// A pool starts only on its first work item. If neither pool started, no pool
					// OnStop will follow, so ScannerEnd is raised here.
					OnScannerEnd(new ScannerEventArgs(this, inventoryScanDef, string.Empty));
				}
				else if(scanThreadPool.IsStarted)
				{
					// Once AutoStop is on, the scan workers exit after the queue empties. The last
					// one calls ScanThreadPool_OnStop, which finishes the shutdown chain.
					scanThreadPool.AutoStop = true;
				}
			}
		}

		#region Private Methods
		
		/// <summary>
		/// A null entry counts as already queued, so that host is skipped. An empty host name
		/// counts as not queued and QueueHost does not record it, so such hosts are never
		/// de-duplicated.
		/// </summary>
		private bool IsHostQueued(IPHostEntry hostEntry)
		{
			//if the hostentry is null there was a problem and we really dont know... we must say it was already queued.
			if(hostEntry == null) return true;

			//If the DNS host name is queued we return true that the host is already queued.
			if(hostEntry.HostName != null
				&& hostEntry.HostName.Length > 0
				&& queuedHosts.Contains(hostEntry.HostName))
			{
				return true;
			}

			//the host is not already queued
			return false;
		}

		private void QueueHost(IPHostEntry hostEntry)
		{
			if(hostEntry == null)return;

			//we will store the dns host name because it will allow us to identify dup host names.
			if(hostEntry.HostName != null && hostEntry.HostName.Length > 0)
			{
				queuedHosts.Add(hostEntry.HostName);
			}
		}


		/// <summary>
		/// A failure to save status is published and never rethrown, so logging cannot stop a scan.
		/// This method is also called from pool worker threads.
		/// </summary>
		public void SaveLogEntry(DateTime timestamp, string scanSetName, string host, string message)
		{
			try
			{
				using(ScanStatusProxyService proxy = new ScanStatusProxyService())
				{
					proxy.SaveScanStatus(timestamp, scanSetName, host, message);
				}
			}
			catch(Exception ex)
			{
				System.Collections.Specialized.NameValueCollection nvc = new System.Collections.Specialized.NameValueCollection();
				nvc.Add("TimeStamp", timestamp.ToString());
				nvc.Add("ScanSetName", scanSetName);
				nvc.Add("Host", host);
				nvc.Add("Message", message);

				ExceptionManager.Publish(ex, nvc);
			}
		}

		#endregion

		#region Event methods

		/// <summary>
		/// The stored message is always "Scanner stopped.", whatever e.Message holds.
		/// </summary>
		protected virtual void OnScannerEnd(ScannerEventArgs e)
		{
			SaveLogEntry(e.Timestamp, e.ScanSet.Name, string.Empty, "Scanner stopped.");

			if(ScannerEnd != null)
			{
				ScannerEnd(this, e);
			}
		}

		protected virtual void OnScannerBegin(ScannerEventArgs e)
		{
			SaveLogEntry(e.Timestamp, e.ScanSet.Name, string.Empty, e.Message);

			if(ScannerBegin != null)
			{
				ScannerBegin(this, e);
			}
		}

		protected virtual void OnScanBegin(ScanEventArgs e)
		{
			SaveLogEntry(e.Timestamp, e.ScanSetName, e.Host, e.Message);
		}

		protected virtual void OnScanStatusChange(ScanEventArgs e)
		{
			SaveLogEntry(e.Timestamp, e.ScanSetName, e.Host, e.Message);
		}

		/// <summary>
		/// The insert is handed to the database pool, so the thread that raised this event is not
		/// held by the write.
		/// </summary>
		protected virtual void OnScanSuccess(ScanCompleteEventArgs e)
		{
			//log complete
			SaveLogEntry(e.Timestamp, e.ScanSetName, e.Host, e.Message);

			//**************************
			// TASK : Database Writer
			//**************************

			//database writer
			dbThreadPool.QueueUserWorkItem(new WorkRequestDelegate(ScanWriter.Write), e.ScanResults);
		}

		protected virtual void OnScanException(ScanExceptionEventArgs e)
		{
			SaveLogEntry(e.Timestamp, e.ScanSetName, e.Host, e.Message);
		}

		private void ScanThreadPool_OnStart(DynamicThreadPool threadPool)
		{
			SaveLogEntry(DateTime.Now, threadPool.OwnerName, string.Empty, "Scanning started.");
		}

		/// <summary>
		/// This runs on the last exiting scan worker while it holds the scan pool lock. If no
		/// result was ever queued, the database pool never started and ScannerEnd is raised here.
		/// Otherwise ScannerEnd comes from DbThreadPool_OnStop.
		/// </summary>
		private void ScanThreadPool_OnStop(DynamicThreadPool threadPool)
		{
			SaveLogEntry(DateTime.Now, threadPool.OwnerName, string.Empty, "Scanning  stopped.");

			if(dbThreadPool.IsStarted)
			{
				dbThreadPool.AutoStop = true;
			}
			else
			{
				OnScannerEnd(new ScannerEventArgs(this, inventoryScanDef, string.Empty));
			}
		}

		private void DbThreadPool_OnStart(DynamicThreadPool threadPool)
		{
			SaveLogEntry(DateTime.Now, threadPool.OwnerName, string.Empty, "Database Writer started.");
		}

		/// <summary>
		/// This is the ScannerEnd path whenever at least one result reached the database pool.
		/// </summary>
		private void DbThreadPool_OnStop(DynamicThreadPool threadPool)
		{
			SaveLogEntry(DateTime.Now, threadPool.OwnerName, string.Empty, "Database Writer stopped.");

			//Fire Scanner End event.  (with empty host name)
			OnScannerEnd(new ScannerEventArgs(this, inventoryScanDef, string.Empty));
		}


		#endregion

	}
}
