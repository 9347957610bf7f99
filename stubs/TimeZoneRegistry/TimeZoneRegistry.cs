// Stand-in for the Windows registry's time-zone data on this Linux machine.
// Windows keeps one key per time zone under
// HKLM\Software\Microsoft\Windows NT\CurrentVersion\Time Zones (values Display, Std, Dlt, MapId,
// Index and the 44-byte "TZI"); Mono's registry has none, so Fenvolia.Globalization.WorldTimeZone
// finds no zones. This program writes those keys through Microsoft.Win32.Registry under Mono, one
// per zone of TimeZoneInfo.GetSystemTimeZones(), named by the zone's StandardName (the name that
// GetTimeZoneInformation reports). Zones sharing a StandardName share one key: the local zone wins
// its key, otherwise the rules most of those zones follow. The TZI holds BaseUtcOffset and this
// year's daylight transitions, read from the zone itself and written as Windows rules (month, day
// of week, week 1-5 with 5 the last, hour and minute; a fixed date with wYear set when next year's
// transition is not on the same weekday rule).
// Build and run: stubs/TimeZoneRegistry/register.sh
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

static class TimeZoneRegistry
{
	const string ZonesPath = @"Software\Microsoft\Windows NT\CurrentVersion\Time Zones\";

	static int Main()
	{
		if (Environment.OSVersion.Platform == PlatformID.Win32NT)
		{
			Console.Error.WriteLine("Windows keeps its own time-zone data; nothing written.");
			return 0;
		}
		int year = DateTime.UtcNow.Year;
		TimeZoneInfo local = TimeZoneInfo.Local;
		var zones = TimeZoneInfo.GetSystemTimeZones().Where(z => z.Id != local.Id).ToList();
		zones.Insert(0, local);

		// One key per StandardName: the local zone's own, else the TZI most of the zones share.
		var chosen = zones.Where(z => !string.IsNullOrEmpty(z.StandardName))
			.Select(z => new { Zone = z, Tzi = Tzi(z, year) })
			.GroupBy(x => x.Zone.StandardName, StringComparer.OrdinalIgnoreCase)
			.Select(g => g.First().Zone == local ? g.First()
				: g.GroupBy(x => Convert.ToBase64String(x.Tzi)).OrderByDescending(t => t.Count()).First().First())
			.ToList();

		int index = 0;
		foreach (var entry in chosen)
		{
			TimeZoneInfo z = entry.Zone;
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ZonesPath + z.StandardName))
			{
				TimeSpan o = z.BaseUtcOffset;
				key.SetValue("Display", string.Format("(GMT{0}{1:hh\\:mm}) {2}", o < TimeSpan.Zero ? "-" : "+", o.Duration(), z.DisplayName));
				key.SetValue("Std", z.StandardName);
				key.SetValue("Dlt", string.IsNullOrEmpty(z.DaylightName) ? z.StandardName : z.DaylightName);
				key.SetValue("MapId", z.Id);
				key.SetValue("Index", index++, RegistryValueKind.DWord);
				key.SetValue("tzi", entry.Tzi, RegistryValueKind.Binary);
			}
		}
		Console.WriteLine("{0} time zones written to HKLM\\{1} (local: {2})", chosen.Count, ZonesPath.TrimEnd('\\'), local.StandardName);
		return 0;
	}

	/// <summary>A change of the zone's UTC offset: the wall time just before it and the new offset.</summary>
	class Change
	{
		public DateTime Wall;
		public TimeSpan After;
	}

	/// <summary>
	/// The TZI value: Bias, StandardBias, DaylightBias (minutes, UTC = local + bias), then the
	/// StandardDate and DaylightDate SYSTEMTIMEs, in local wall-clock time as Windows keeps them.
	/// </summary>
	static byte[] Tzi(TimeZoneInfo zone, int year)
	{
		int bias = -(int)zone.BaseUtcOffset.TotalMinutes;
		int daylightBias = 0;
		short[] standardDate = new short[8], daylightDate = new short[8];
		List<Change> changes = Transitions(zone, year);
		Change toStandard = changes.Find(c => c.After == zone.BaseUtcOffset);
		Change toDaylight = changes.Find(c => c.After != zone.BaseUtcOffset);
		// A zone with daylight time this year changes twice: to daylight time and back.
		if (changes.Count == 2 && toStandard != null && toDaylight != null)
		{
			daylightBias = -(int)(toDaylight.After - zone.BaseUtcOffset).TotalMinutes;
			List<Change> next = Transitions(zone, year + 1);
			daylightDate = Rule(toDaylight.Wall, next.Find(c => c.After == toDaylight.After));
			standardDate = Rule(toStandard.Wall, next.Find(c => c.After == toStandard.After));
		}
		MemoryStream tzi = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(tzi);
		writer.Write(bias);
		writer.Write(0);
		writer.Write(daylightBias);
		foreach (short part in standardDate.Concat(daylightDate))
		{
			writer.Write(part);
		}
		return tzi.ToArray();
	}

	/// <summary>
	/// A transition as a SYSTEMTIME rule: the week-of-month rule (5 = last) when next year's
	/// transition follows it too, else a fixed date with wYear set.
	/// </summary>
	static short[] Rule(DateTime wall, Change nextYear)
	{
		int week = Week(wall);
		bool floating = nextYear == null
			|| (nextYear.Wall.Month == wall.Month && nextYear.Wall.DayOfWeek == wall.DayOfWeek && Week(nextYear.Wall) == week);
		return new short[] { (short)(floating ? 0 : wall.Year), (short)wall.Month, (short)wall.DayOfWeek,
			(short)(floating ? week : wall.Day), (short)wall.Hour, (short)wall.Minute, 0, 0 };
	}

	/// <summary>The week of the month of a day, 5 when it is the last such weekday of its month.</summary>
	static int Week(DateTime day)
	{
		return day.Day + 7 > DateTime.DaysInMonth(day.Year, day.Month) ? 5 : (day.Day - 1) / 7 + 1;
	}

	/// <summary>
	/// The changes of the zone's UTC offset in the year, probed day by day, then to the minute.
	/// </summary>
	static List<Change> Transitions(TimeZoneInfo zone, int year)
	{
		var result = new List<Change>();
		DateTime day = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		TimeSpan offset = zone.GetUtcOffset(day);
		while (day.Year == year)
		{
			DateTime next = day.AddDays(1);
			TimeSpan after = zone.GetUtcOffset(next);
			if (after != offset)
			{
				// the offset at low is the old one, at high the new one
				DateTime low = day, high = next;
				while ((high - low).TotalMinutes > 1)
				{
					DateTime mid = low.AddMinutes(Math.Floor((high - low).TotalMinutes / 2));
					if (zone.GetUtcOffset(mid) == offset) low = mid; else high = mid;
				}
				result.Add(new Change { Wall = DateTime.SpecifyKind(high + offset, DateTimeKind.Unspecified), After = after });
			}
			offset = after;
			day = next;
		}
		return result;
	}
}
