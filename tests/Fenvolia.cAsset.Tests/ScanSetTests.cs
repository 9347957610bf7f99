/*
 * Checks the scan-set configuration types in memory, with no network or database. One group of
 * tests expands an address scan set's included ranges, minus its excluded ones, into the host list
 * it exposes through IScanSet. Another group round-trips scan sets and their query definitions
 * through Serialize and Deserialize and checks that each set's concrete type, schedule and
 * definitions return. The rest ask IsTimeToScanSave about chosen moments, to pin down how
 * weekdays, weekends, month ends, midnight-crossing windows and the last run decide whether a set
 * is due.
 */
using System;
using Xunit;
using Fenvolia.cAsset.Facade.Config;
using Fenvolia.cAsset.Utilities;
using Fenvolia.Exceptions;

namespace Fenvolia.cAsset.Tests
{
	public class ScanSetTests
	{
		/// <summary>
		/// Start and end are set separately, and an empty end is kept as given, which the
		/// missing-end test relies on.
		/// </summary>
		private static IpAddressRange Range(string start, string end)
		{
			IpAddressRange range = new IpAddressRange();
			range.StartAddress = start;
			range.EndAddress = end;
			return range;
		}

		[Fact]
		public void IpScanSetExpandsItsRangesIntoTheHostsToScan()
		{
			IpScanSet set = new IpScanSet("Office");
			// The first range crosses into the next third octet and the second overlaps it on two
			// addresses, so the expected list shows both the carry and the de-duplication.
			set.IpAddressesIncluded = new IpAddressRange[] { Range("10.0.0.254", "10.0.1.2"), Range("10.0.1.1", "10.0.1.3") };
			// The single-address exclusion sits on the first address after the octet carry, so
			// that address is missing from the expected list.
			set.IpAddressesExcluded = new IpAddressRange[] { Range("10.0.1.0", "10.0.1.0") };

			string[] hosts = ((IScanSet)set).Hosts;

			// Ranges run across the octet boundary, overlaps are listed once, exclusions are dropped.
			Assert.Equal(new string[] { "10.0.0.254", "10.0.0.255", "10.0.1.1", "10.0.1.2", "10.0.1.3" }, hosts);
		}

		[Fact]
		public void IpScanSetSkipsRangesWithAMissingEnd()
		{
			IpScanSet set = new IpScanSet("Half");
			// The first range has an empty end and adds nothing; only the single-address second
			// range is expanded.
			set.IpAddressesIncluded = new IpAddressRange[] { Range("192.168.1.1", ""), Range("192.168.1.9", "192.168.1.9") };

			Assert.Equal(new string[] { "192.168.1.9" }, ((IScanSet)set).Hosts);
		}

		[Fact]
		public void AReversedAddressRangeIsRefused()
		{
			// A start above the end raises the library's own exception rather than giving an empty
			// list.
			Assert.Throws<FenvoliaException>(() => IpUtilities.GetIpAddressRange("10.0.0.9", "10.0.0.1"));
		}

		[Fact]
		public void ScanSetsAndTheirDefinitionsAreReadBackFromTheirStoredBytes()
		{
			IpScanSet ipSet = new IpScanSet("Servers");
			ipSet.IpAddressesIncluded = new IpAddressRange[] { Range("172.16.0.1", "172.16.0.3") };
			ipSet.ScheduledFrequency = ScanFrequency.Weekly;
			ipSet.AddDayToScan(DayOfWeek.Tuesday);
			// The collection starts with one definition and a second is added, so the round trip
			// checks order as well as count.
			ipSet.ScanDefinitions = new ScanDefCollection("Hardware", new ScanDef("BIOS", "SELECT * FROM Win32_BIOS"));
			ipSet.ScanDefinitions.Add(new ScanDef("Disks", "SELECT * FROM Win32_DiskDrive"));

			DnsScanSet dnsSet = new DnsScanSet("Desktops");
			dnsSet.Hosts = new string[] { "pc-01", "pc-02" };

			// One collection mixes an address set and a name-list set, so deserialization has to
			// restore each set's concrete type, or the cast on read-back fails.
			ScanSetCollection stored = new ScanSetCollection(ipSet);
			stored.Add(dnsSet);
			byte[] bytes = stored.Serialize();

			// Deserialize fills this empty collection in place rather than returning a new one.
			ScanSetCollection loaded = new ScanSetCollection();
			loaded.Deserialize(bytes);

			Assert.Equal(2, loaded.Count);
			Assert.True(loaded.ContainsScanSetName("Desktops"));
			// Sets are found by the identifier the original got when it was built, so identifiers
			// must survive the round trip.
			IpScanSet back = (IpScanSet)loaded.GetScanSet(ipSet.Identifier);
			Assert.Equal("Servers", back.Name);
			// The stored range expands again to three hosts, with the end address included.
			Assert.Equal(new string[] { "172.16.0.1", "172.16.0.2", "172.16.0.3" }, ((IScanSet)back).Hosts);
			Assert.Equal(ScanFrequency.Weekly, back.ScheduledFrequency);
			Assert.Contains(DayOfWeek.Tuesday, back.ScheduledDaysToScan.ToArray());
			Assert.Equal(2, back.ScanDefinitions.Count);
			Assert.Equal("SELECT * FROM Win32_DiskDrive", back.ScanDefinitions[1].Query);
			Assert.Equal(new string[] { "pc-01", "pc-02" }, ((IScanSet)loaded.GetScanSet(dnsSet.Identifier)).Hosts);
		}

		[Fact]
		public void AScanSetCollectionListsTheHostsOfEachOfItsSets()
		{
			IpScanSet ipSet = new IpScanSet("Servers");
			ipSet.IpAddressesIncluded = new IpAddressRange[] { Range("172.16.0.1", "172.16.0.2") };
			DnsScanSet dnsSet = new DnsScanSet("Desktops");
			dnsSet.Hosts = new string[] { "pc-01" };
			ScanSetCollection sets = new ScanSetCollection(ipSet);
			sets.Add(dnsSet);

			// The collection's host list joins its sets' lists in the order the sets were added.
			Assert.Equal(new string[] { "172.16.0.1", "172.16.0.2", "pc-01" }, sets.Hosts);
		}

		[Fact]
		public void ScanDefinitionsAreReadBackFromTheirStoredBytes()
		{
			ScanDefCollection stored = new ScanDefCollection("Software", new ScanDef("Services", "SELECT * FROM Win32_BaseService"));
			// The loaded collection gets the same name before it is filled; only the definitions
			// are compared afterwards.
			ScanDefCollection loaded = new ScanDefCollection("Software");

			loaded.Deserialize(stored.Serialize());

			Assert.Single(loaded);
			Assert.Equal("Services", loaded[0].Name);
			Assert.Equal("SELECT * FROM Win32_BaseService", loaded[0].Query);
		}

		[Fact]
		public void AWeeklyScanSetRunsOnlyOnItsDaysAndWithinItsWindow()
		{
			IpScanSet set = new IpScanSet("Weekly");
			set.ScheduledFrequency = ScanFrequency.Weekly;
			// The date part differs from every checked day, so only the time of day of the start
			// counts.
			set.ScheduledStartTime = new DateTime(2000, 1, 1, 22, 0, 0);
			// The duration is in minutes: a 60-minute window that opens at 22:00 closes at 23:00.
			set.ScheduledDuration = 60;
			set.AddDayToScan(DayOfWeek.Wednesday);

			// 2024-05-15 is a Wednesday, 2024-05-16 a Thursday.
			Assert.True(set.IsTimeToScanSave(new DateTime(2024, 5, 15, 22, 30, 0)));
			// One minute before the window opens is outside it.
			Assert.False(set.IsTimeToScanSave(new DateTime(2024, 5, 15, 21, 59, 0)));
			// The hour is inside the window, but the day was not added, so the scan is refused.
			Assert.False(set.IsTimeToScanSave(new DateTime(2024, 5, 16, 22, 30, 0)));

			// Having run in tonight's window, it does not run again in it.
			set.LastRun = new DateTime(2024, 5, 15, 22, 5, 0);
			// A LastRun inside the current window stops a second run in that same window.
			Assert.False(set.IsTimeToScanSave(new DateTime(2024, 5, 15, 22, 30, 0)));
		}

		[Fact]
		public void AWindowCrossingMidnightRunsBeforeAndAfterMidnight()
		{
			IpScanSet set = new IpScanSet("Nightly");
			set.ScheduledFrequency = ScanFrequency.Daily;
			set.ScheduledStartTime = new DateTime(2000, 1, 1, 23, 0, 0);
			set.ScheduledDuration = 120;

			// 2024-05-15 is a Wednesday: the window runs from 23:00 to 01:00 on Thursday.
			Assert.True(set.IsTimeToScanSave(new DateTime(2024, 5, 15, 23, 30, 0)));
			Assert.True(set.IsTimeToScanSave(new DateTime(2024, 5, 16, 0, 30, 0)));
			// This is half an hour after the 120-minute window closes, so the scan is refused.
			Assert.False(set.IsTimeToScanSave(new DateTime(2024, 5, 16, 1, 30, 0)));
		}

		[Fact]
		public void ADailyScanSetSkipsWeekendsUnlessAllowed()
		{
			IpScanSet set = new IpScanSet("Daily");
			set.ScheduledFrequency = ScanFrequency.Daily;
			set.ScheduledStartTime = new DateTime(2000, 1, 1, 1, 0, 0);
			set.ScheduledDuration = 120;

			// 2024-05-18 is a Saturday.
			DateTime saturday = new DateTime(2024, 5, 18, 2, 0, 0);
			// A daily set skips weekend days by default, even inside its window.
			Assert.False(set.IsTimeToScanSave(saturday));
			set.ScheduleOnWeekends = true;
			Assert.True(set.IsTimeToScanSave(saturday));
		}

		[Fact]
		public void AMonthlyScanSetForTheLastDayRunsOnlyOnTheLastDay()
		{
			IpScanSet set = new IpScanSet("Month end");
			set.ScheduledFrequency = ScanFrequency.Monthly;
			set.ScheduledStartTime = new DateTime(2000, 1, 1, 22, 0, 0);
			set.ScheduledDuration = 60;
			// Weekends are allowed so that the result turns only on the day of the month, not on
			// the weekday it falls on.
			set.ScheduleOnWeekends = true;
			set.AddDayToScan(DayOfMonth.Last_Day_of_Month);

			// May 2024 has 31 days.
			Assert.False(set.IsTimeToScanSave(new DateTime(2024, 5, 29, 22, 30, 0)));
			Assert.True(set.IsTimeToScanSave(new DateTime(2024, 5, 31, 22, 30, 0)));
		}
	}
}
