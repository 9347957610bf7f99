using System;
using System.IO;
using Fenvolia.Globalization;
using Microsoft.Win32;
using Xunit;

namespace Fenvolia.Tests
{
	public class WorldTimeZoneTests
	{
		private const string ZonesPath = @"Software\Microsoft\Windows NT\CurrentVersion\Time Zones\";

		/// <summary>
		/// Writes a zone as Windows keeps it: a "TZI" value of biases and transition rules (month,
		/// day of week, week of month, hour).
		/// </summary>
		private static void RegisterZone(string key, string display, int bias, int daylightBias, short[] standardRule, short[] daylightRule)
		{
			MemoryStream tzi = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(tzi);
			writer.Write(bias);
			writer.Write(0);
			writer.Write(daylightBias);
			foreach (short[] rule in new[] { standardRule, daylightRule })
			{
				// wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds
				foreach (short part in new short[] { 0, rule[0], rule[1], rule[2], rule[3], 0, 0, 0 })
				{
					writer.Write(part);
				}
			}
			using (RegistryKey zone = Registry.LocalMachine.CreateSubKey(ZonesPath + key))
			{
				zone.SetValue("Display", display);
				zone.SetValue("Std", key);
				zone.SetValue("Dlt", key.Replace("Standard", "Daylight"));
				zone.SetValue("tzi", tzi.ToArray(), RegistryValueKind.Binary);
			}
		}

		[Fact]
		public void TimesConvertBetweenRegisteredZonesFollowingDaylightRules()
		{
			// Eastern: UTC-5, daylight from the 2nd Sunday of March to the 1st Sunday of November.
			RegisterZone("Test Eastern Standard Time", "(GMT-05:00) Test Eastern", 300, -60, new short[] { 11, 0, 1, 2 }, new short[] { 3, 0, 2, 2 });
			// London: UTC, daylight from the last Sunday of March to the last Sunday of October.
			RegisterZone("Test GMT Standard Time", "(GMT) Test London", 0, -60, new short[] { 10, 0, 5, 2 }, new short[] { 3, 0, 5, 1 });

			WorldTimeZoneCollection zones = WorldTimeZone.TimeZonesCollection;
			WorldTimeZoneInfo eastern = zones["Test Eastern Standard Time"];
			WorldTimeZoneInfo london = zones["Test GMT Standard Time"];

			Assert.Equal("(GMT-05:00)", eastern.TimeZoneOffset);
			Assert.Equal(new DateTime(2026, 1, 15, 17, 0, 0), WorldTimeZone.Convert(eastern, london, new DateTime(2026, 1, 15, 12, 0, 0)));
			Assert.Equal(new DateTime(2026, 7, 1, 17, 0, 0), WorldTimeZone.Convert(eastern, london, new DateTime(2026, 7, 1, 12, 0, 0)));
			// In the weeks when only Eastern has moved its clocks, the difference is four hours.
			Assert.Equal(new DateTime(2026, 3, 20, 16, 0, 0), WorldTimeZone.Convert(eastern, london, new DateTime(2026, 3, 20, 12, 0, 0)));
			Assert.Equal(new DateTime(2026, 3, 20, 8, 0, 0), WorldTimeZone.Convert(london, eastern, new DateTime(2026, 3, 20, 12, 0, 0)));
		}
	}
}
