/*
 * Exercises DynamicThreadPool through its public switches. AutoStart and AutoStop decide when
 * workers begin and end, OnStart and OnStop count those moments, WaitOne waits until the pool has
 * stopped, and Pause stops a running pool. Work items only bump counters or set an event, so each
 * test waits with a timeout instead of sleeping for a fixed time. The last test checks the order
 * of InventoryScanStubCollection's events.
 */
using System;
using System.Threading;
using Xunit;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cAsset.Framework.Threading;

namespace Fenvolia.cAsset.Tests
{
	public class ThreadPoolTests
	{
		[Fact]
		public void QueuedScansAllRunAndThePoolStopsOnceDrained()
		{
			// The scanner's pattern: start on the first item, keep workers while queuing, then let
			// the pool stop itself when the queue is empty.
			DynamicThreadPool pool = new DynamicThreadPool(3, "Asset Scan Pool", "Nightly", ThreadPriority.Normal, DateTime.MaxValue);
			pool.AutoStart = true;
			pool.AutoStop = false;
			int started = 0, stopped = 0, done = 0;
			// The counters are bumped with Interlocked because the events and the work items may
			// run on worker threads.
			pool.OnStart += delegate(DynamicThreadPool p) { Interlocked.Increment(ref started); };
			pool.OnStop += delegate(DynamicThreadPool p) { Interlocked.Increment(ref stopped); };

			for (int i = 0; i < 20; i++)
				Assert.True(pool.QueueUserWorkItem(delegate(object host) { Thread.Sleep(5); Interlocked.Increment(ref done); }, "host" + i));
			pool.AutoStop = true;

			Assert.True(pool.WaitOne(TimeSpan.FromSeconds(30)));
			Assert.Equal(20, done);
			// One start and one stop over twenty items show that the pool did not stop and restart
			// between them while AutoStop was off.
			Assert.Equal(1, started);
			Assert.Equal(1, stopped);
		}

		[Fact]
		public void APausedPoolStopsAndRunsWorkQueuedAfterwards()
		{
			DynamicThreadPool pool = new DynamicThreadPool(2, "Database Writer Pool");
			pool.AutoStop = false;
			ManualResetEvent ran = new ManualResetEvent(false);
			pool.QueueUserWorkItem(delegate(object state) { ran.Set(); });
			Assert.True(ran.WaitOne(TimeSpan.FromSeconds(10)));

			// Pause runs on its own thread and is joined with a timeout, so a Pause that never
			// returns fails the test instead of hanging it.
			Thread pause = new Thread(pool.Pause);
			pause.IsBackground = true;
			pause.Start();
			Assert.True(pause.Join(TimeSpan.FromSeconds(10)));
			Assert.False(pool.IsStarted);

			ran.Reset();
			pool.QueueUserWorkItem(delegate(object state) { ran.Set(); });
			Assert.True(ran.WaitOne(TimeSpan.FromSeconds(10)));
		}

		[Fact]
		public void IdleWorkersStopOnceAutoStopIsTurnedOn()
		{
			DynamicThreadPool pool = new DynamicThreadPool(2, "Asset Scan Pool");
			pool.AutoStop = false;
			ManualResetEvent ran = new ManualResetEvent(false);
			pool.QueueUserWorkItem(delegate(object state) { ran.Set(); });
			Assert.True(ran.WaitOne(TimeSpan.FromSeconds(10)));
			// Gives the worker time to finish and go idle, so that the test sees idle workers stop
			// rather than a busy one.
			Thread.Sleep(100);

			pool.AutoStop = true;
			Assert.True(pool.WaitOne(TimeSpan.FromSeconds(10)));
		}

		[Fact]
		public void WorkQueuedAfterThePoolStoppedItselfRuns()
		{
			DynamicThreadPool pool = new DynamicThreadPool(2, "Asset Scan Pool");
			int done = 0;
			pool.QueueUserWorkItem(delegate(object state) { Interlocked.Increment(ref done); });
			// Left as constructed, the pool stops on its own once its single item is done; the
			// second item must start it again.
			Assert.True(pool.WaitOne(TimeSpan.FromSeconds(10)));

			pool.QueueUserWorkItem(delegate(object state) { Interlocked.Increment(ref done); });
			Assert.True(pool.WaitOne(TimeSpan.FromSeconds(10)));
			Assert.Equal(2, done);
		}

		[Fact]
		public void APoolNeedsAName()
		{
			Assert.Throws<ArgumentNullException>(() => new DynamicThreadPool(2, ""));
		}

		[Fact]
		public void ScanStubListsReportInsertsAndRemovals()
		{
			InventoryScanStubCollection stubs = new InventoryScanStubCollection();
			string log = "";
			stubs.Inserted += delegate(int index, object value) { log += "+" + index; };
			stubs.Removed += delegate(int index, object value) { log += "-" + index; };
			stubs.Cleared += delegate() { log += "0"; };

			InventoryScanStub first = new InventoryScanStub();
			InventoryScanStub second = new InventoryScanStub();
			stubs.Add(first);
			stubs.Insert(0, second);
			stubs.Remove(first);
			stubs.Clear();

			// Trace: Add puts first at 0 (+0), and Insert puts second at 0 (+0). When first is
			// removed it has moved to 1 (-1), and Clear logs 0.
			Assert.Equal("+0+0-10", log);
		}
	}
}
