using System;
using System.Threading;
using System.Collections;

namespace Fenvolia.cAsset.Framework.Threading
{
	/// <summary>
	///		The ThreadPool class provides a simple-to-use, concurrently executed work queue.
	///	
	///		The pool is itself a WaitHandle exposing thread pool
	///		state.  WaitOne() will block until all worker threads have been stopped.
	///		The calling thread can then dispose of this pool and create a new one
	///		parameterized for a new task.
	///
	///		
	///		NOTE:
	///
	///			Thread manipulation (start, stop) and thread pool work request adjustment
	///			is expected to be from a single controling thread (normally this would
	///			be the calling thread).
	///
	///			Member functions are not synchronized against this assumption.
	///
	///
	///		User work items are police by the thread pool using delegates which
	///		dictate the method declaration.  The scope of a work request
	///		is the scope of the allocated thread.  Synchronization of data
	///		must be explicit.
	///
	///		No work item exceptions are expected to leak out to the thread
	///		pool's internal processing loop.
	///		
	///		NOTE: Exceptions should be explicitly handled within the body of
	///		a user work request as an indicator of control, if desired.  A work
	///		request is inaccessible as to whether it excited normal completion
	///		or if it was block/timed out.
	/// </summary>

	public delegate void WorkRequestDelegate(object argument);

	/// <summary>
	///		Allows management code to check on work request status.
	///	
	///		Note: Any derived class cannot depend on delegate having any specific
	///		type (pool expects public base type).
	/// </summary>

	public interface IWorkRequest
	{
		/// <summary>
		///		Attempts to cancel this request.
		///	
		///		Success only occurs if the request has not been selected for
		///		processing yet.
		/// </summary>

		bool Cancel();
	}

	/// <summary>
	///		Thread pool execution context passing.
	/// </summary>

	public delegate void ThreadPoolDelegate(DynamicThreadPool threadPool);

	/// <summary>
	///		The ThreadPool class provides a simple, self-monitored,
	///		dynamically scalable thread pool.
	///	
	///		The pool is also monitored for abort via a wait handle.
	///	
	///		Features can be enabled so the pool will automatically stop or restart
	///		if the manipulations of certain properties, or the needs of the pool
	///		indicate.
	/// </summary>

	public sealed class DynamicThreadPool : WaitHandle
	{
		public event ThreadPoolDelegate OnStart;
		public event ThreadPoolDelegate OnStop;

		#region Constructors

		/// <summary>
		///		Create pool with defaults.
		/// </summary>

		public DynamicThreadPool(int maxThreadCount, string name) : this(maxThreadCount, name, ThreadPriority.Normal, DateTime.MaxValue)
		{
		}

		/// <summary>
		///		Create pool with priority specified.
		/// </summary>

		public DynamicThreadPool(int maxThreadCount, string name, ThreadPriority threadPriority, DateTime timeout) : this(maxThreadCount, name, string.Empty, threadPriority, timeout)
		{
		}

		/// <summary>
		///		Create pool with owner name, priority and timeout specified.
		/// </summary>

		public DynamicThreadPool(int maxThreadCount, string name, string ownerName, ThreadPriority threadPriority, DateTime timeout)
		{
			// A null or empty name is rejected, while ownerName may be empty.
			if (name == null || name == string.Empty)
				throw new ArgumentNullException("name", "Thread pool name cannot be null");

			// The field initializer has already created stopCompleteEvent. Sharing its handle
			// makes WaitOne on the pool block until the last worker exits.
			this.SafeWaitHandle = stopCompleteEvent.SafeWaitHandle;
			this.name = name;
			this.ownerName = ownerName;
			this.maxThreadCount = maxThreadCount;
			this.threadPriority = threadPriority;
			this.timeout = timeout;
			this.threadQueue = new Queue();
		}
		#endregion

		#region Properties

		/// <summary>
		///		Gets or sets priority.
		/// </summary>

		public ThreadPriority Priority
		{
			get {return threadPriority;}

			set
			{
				if (started)
					throw new InvalidOperationException("Priority cannot be modified after pool has been started.");

				threadPriority = value;
			}
		}

		/// <summary>
		///		Gets number of threads available (not doing work).
		/// </summary>

		public int AvailableThreads
		{
			// This can be negative after MaxThreads is lowered below the live worker count.
			get {return maxThreadCount-currentThreadCount;}
		}

		/// <summary>
		///		Gets or sets max thread count.
		/// </summary>
		/// 
		/// <remarks>
		///		NOTE: If lowering max thread count below currently active thread count, pool
		///		will shape down the thread count to match as threads return to event loop.  It
		///		will not abruptly terminate working threads to change the thread count.
		/// </remarks>

		public int MaxThreads
		{
			get {return maxThreadCount;}
			// There is no validation here. Start always creates one worker even when this is 0 or
			// less; the value only limits the extra workers added later.
			set { maxThreadCount = value; }
		}

		/// <summary>
		///		Check if the pool has been started.
		///	
		///		This is useful for lazy starting the pool, usually invoked
		///		via enabling autostart.
		/// </summary>

		public bool IsStarted
		{
			get {return started;}
		}

		/// <summary>
		///		Get the pool name.
		/// </summary>

		public string Name
		{
			get {return name;}
		}

		public string OwnerName
		{
			get {return ownerName;}
		}
		#endregion

		#region Configuration

		/// <summary>
		///		Gets or sets if threads in the pool will use background
		///		or foreground settings.
		///	
		///		NOTE: If a pool is using blocking mode and foreground processing, it
		///		is easy to behavior in a deadlocked state for the application.
		/// </summary>

		public bool IsBackground
		{
			get {return this.useBackgroundThreads;}

			set
			{
				if (started)
					throw new InvalidOperationException("Cannot adjust background status after pool has been started.");

				this.useBackgroundThreads = value;
			}
		}

		/// <summary>
		///		Gets or sets whether the thread pool will automatically
		///		stop when there is no activity.
		///	
		///		This is useful for scheduled thread pool processing.
		/// </summary>

		public bool AutoStop
		{
			get
			{
				bool result;

				lock (this)
				{result = this.autoStop;}

				return result;
			}

			set
			{
				lock (this)
				{
					this.autoStop = value;
					// Idle workers wait on the pool, so they are woken to see the new value.
					Monitor.PulseAll(this);
				}
			}
		}

		/// <summary>
		///		Gets or sets whether the thread pool will automatically
		///		start processing any work request it receives.
		/// </summary>

		public bool AutoStart
		{
			get
			{
				bool returnValue;
 
				lock (this)
				{returnValue = autoStart;}

				return returnValue;
			}

			set
			{
				lock (this)
				{
					// Changes made after the pool has started are silently ignored.
					if (started)
						return;

					this.autoStart = value;
				}
			}
		}
		#endregion

		#region Operations

		/// <summary>
		///		Start the thread pool.
		/// </summary>

		public void Start()
		{
			ThreadWrapper wrapper;

			// Start creates just one worker. More are added one at a time as requests are
			// dequeued, up to maxThreadCount. When InternalPostRequest calls Start, it already
			// holds the lock, so OnStart handlers then run under the pool lock.
			lock (this)
			{
				if (this.started)
					return;

				started = true;
				stopCompleteEvent.Reset();
				wrapper = new ThreadWrapper(this, this.threadPriority, name + " Thread");
				wrapper.Start();
			}
			if (this.OnStart != null)
			{
				this.OnStart(this);
			}
		}

		/// <summary>
		///		Stop the thread pool.
		///	
		///		This method does not wait; callers should employ WaitOne to determine when the
		///		pool has completed closing.
		/// </summary>

		public void Stop()
		{
			InternalStop(false);
		}

		/// <summary>
		///		Indicate stop and wait for the pool to stop.
		/// </summary>

		public void Pause()
		{
			InternalStop(true);
		}

		private bool InternalStop(bool wait)
		{
			bool success;

			if (!this.started)
				throw new InvalidOperationException("Cannot stop a thread pool that has not been started yet.");

			lock (this)
			{
				// While stopping is set, no request is dequeued and every worker exits.
				stopping = true;
				Monitor.PulseAll(this);
			}

			if (wait)
			{
				// WaitOne returns once the last worker sets stopCompleteEvent. The flags and the
				// event are then reset, so the pool can be started again and the next WaitOne
				// blocks.
				success = WaitOne(Timeout.Infinite, true);

				if (success)
				{
					started = false;
					stopping = false;
					stopCompleteEvent.Reset();
				}

				return true;
			}

			return true;
		}
		#endregion

		#region Request Posting

		/// <summary>
		///		Queue work item request to the thread pools thread queue.
		///	
		///		If below ThreadPool.MaxThreadCount, a new thread will be fired
		///		to service the request.
		/// </summary>

		public bool QueueUserWorkItem(WorkRequestDelegate callbackMethod)
		{
			return QueueUserWorkItem(callbackMethod, null);
		}

		/// <summary>
		///		Queue work item request to the thread pools thread queue.
		///	
		///		If below ThreadPool.MaxThreadCount, a new thread will be fired
		///		to service the request.
		/// </summary>

		public bool QueueUserWorkItem(WorkRequestDelegate callbackMethod, object state)
		{
			IWorkRequest dummy;
			return QueueUserWorkItem(callbackMethod, state, out dummy);
		}

		/// <summary>
		///		Queue work item request to the thread pools thread queue, returning
		///		object allowing control of the work request (cancel, etc.).
		///	
		///		If below ThreadPool.MaxThreadCount, a new thread will be fired
		///		to service the request.
		/// </summary>

		public bool QueueUserWorkItem(WorkRequestDelegate callbackMethod, object state, out IWorkRequest reqStatus)
		{
			DynamicThreadPool.WorkRequest req;

			req = new DynamicThreadPool.WorkRequest(callbackMethod, state);
			reqStatus = req;

			return this.InternalPostRequest(req);
		}
		#endregion

		#region Internal

		//Manages invoking work items, triggering new threads and handling
		//timeout/stop of threads

		private class WorkRequest : IWorkRequest
		{
			internal const int PENDING = 0;
			internal const int PROCESSED = 1;
			internal const int CANCELLED = 2;

			internal Delegate callbackMethod;
			internal int state;
			internal object argument;

			public WorkRequest(WorkRequestDelegate callbackMethod, object argument)
			{
				this.callbackMethod = callbackMethod;
				this.argument = argument;
			}

			public bool Cancel()
			{
				// The worker claims a request with the same compare-exchange from PENDING. Exactly
				// one of Cancel or execution wins.
				return Interlocked.CompareExchange(ref this.state, CANCELLED, PENDING) == PENDING;
			}
		}


		private class ThreadWrapper
		{
			private DynamicThreadPool pool;
			private ThreadPriority priority;
			private string name;

			public ThreadWrapper(DynamicThreadPool pool, ThreadPriority priority, string name)
			{
				this.pool = pool;
				this.priority = priority;
				this.name = name;

				// The count rises under the lock before the thread exists. In ThreadProc the max
				// check and this increment happen in one locked section, so the pool cannot
				// overshoot maxThreadCount.
				lock (pool)
					pool.currentThreadCount++;
			}

			public void Start()
			{
				Thread thread;
 
				thread = new Thread(new ThreadStart(this.ThreadProc));
				// Workers run in the multithreaded apartment.
				thread.SetApartmentState(ApartmentState.MTA);
				thread.Name = this.name;
				thread.Priority = this.priority;
				thread.IsBackground = pool.useBackgroundThreads;
				thread.Start();
			}

			private void ThreadProc()
			{
				bool terminate = false;

				while (!terminate)
				{
					DynamicThreadPool.WorkRequest request = null;
					DynamicThreadPool.ThreadWrapper nextWrapper = null;
					bool timeout;
					WorkRequestDelegate workRequest;

					lock (pool)
					{
						// The timeout is checked against local time on every pass. Once it has
						// passed, nothing more is dequeued, and requests still in the queue never
						// run.
						timeout = (pool.timeout <= DateTime.Now);

						while (!pool.stopping && !pool.autoStop && (timeout == false && pool.threadQueue.Count == 0))
							if (!Monitor.Wait(pool, Timeout.Infinite))
								timeout = true;

						if (!pool.stopping && !timeout && pool.threadQueue.Count > 0)
						{
							request = (DynamicThreadPool.WorkRequest)pool.threadQueue.Dequeue();

							//fire off new thread if below max count (scaling regression)
							if (pool.currentThreadCount < pool.maxThreadCount)
								nextWrapper = new DynamicThreadPool.ThreadWrapper(pool, this.priority, string.Format("{0}", pool.name));
						}
						else
						{
							// The pulse passes the wake-up on to another waiting worker before
							// this one loops or leaves.
							Monitor.Pulse(pool);

							//terminate thread if configured for auto stop or stopping
							if (!pool.autoStop && !pool.stopping)
								continue;

							pool.currentThreadCount--;

							// The last worker raises OnStop while holding the pool lock and only
							// then sets the event. OnStop handlers have therefore finished before
							// WaitOne returns.
							if (pool.currentThreadCount == 0)
							{
								if (pool.OnStop != null)
								{
									pool.OnStop(pool);
								}
								pool.started = false;
								pool.stopCompleteEvent.Set();
							}
							terminate = true;
						}
					}

					//check to see if wake up was cancel, busy then do work

					if (!terminate && request != null)
						if (Interlocked.CompareExchange(ref request.state,
							DynamicThreadPool.WorkRequest.PROCESSED,
							DynamicThreadPool.WorkRequest.PENDING) == DynamicThreadPool.WorkRequest.PENDING)
						{
							//fire new thread to pick up next request
							if (nextWrapper != null)
								nextWrapper.Start();

							// Work item exceptions are swallowed here. A work item cannot report
							// failure to the pool.
							try
							{
								workRequest = request.callbackMethod as WorkRequestDelegate;

								if (workRequest != null)
									workRequest(request.argument);
							}
							catch (Exception ex)
							{	//eat exception, cannot leak to pool
								ex = null;
							}

						}
						else if (nextWrapper != null)
							nextWrapper.Start();
				}
			}
		}

		//core pool
		private Queue threadQueue;
		private ThreadPriority threadPriority;
		private readonly string name;
		private readonly string ownerName;
		private bool started;
		private bool stopping;

		//management
		private bool useBackgroundThreads = true;
		/// <summary>
		/// By default the pool starts on the first request, stops when idle, and uses background
		/// threads.
		/// </summary>
		private bool autoStop = true;
		private bool autoStart = true;

		private int maxThreadCount = 0;
		private int currentThreadCount = 0;
		private DateTime timeout;

		//handle for exposing abort state (thread count == 0)
		private ManualResetEvent stopCompleteEvent = new ManualResetEvent(false);

		/// <summary>
		///		Queues the next work request and starts the pool if configured
		///		for auto start.
		/// </summary>

		private bool InternalPostRequest(WorkRequest workRequest)
		{
			// The enqueue and the automatic start share one lock. The new worker blocks on the
			// lock until the request is in the queue.
			lock (this)
			{
				try
				{
					// Enqueue the work request
					threadQueue.Enqueue(workRequest);

					// If autostart and the pool has stopped, restart it
					if (autoStart && !started)
						Start();

					// This wakes one worker waiting on the pool.
					Monitor.Pulse(this);
					return true;
				}
					//catch empty during shutdown
				catch {}
			}

			// False is returned only when the enqueue or the start threw.
			return false;
		}
		#endregion
	}
}
