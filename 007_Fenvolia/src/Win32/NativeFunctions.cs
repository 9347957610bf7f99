using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Fenvolia.Win32
{
	/// <summary>
	/// A date and time as Windows keeps it. In a time zone's transition rules wYear is 0, wDay is
	/// the week of the month (5 meaning the last) and wDayOfWeek the day of that week.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;

		public SYSTEMTIME(DateTime dateTime)
		{
			wYear = (ushort)dateTime.Year;
			wMonth = (ushort)dateTime.Month;
			wDayOfWeek = (ushort)dateTime.DayOfWeek;
			wDay = (ushort)dateTime.Day;
			wHour = (ushort)dateTime.Hour;
			wMinute = (ushort)dateTime.Minute;
			wSecond = (ushort)dateTime.Second;
			wMilliseconds = (ushort)dateTime.Millisecond;
		}

		/// <summary>
		/// A transition rule has no year or no month; those parts become 1, so a rule turns into a
		/// date of year 1 that keeps its month, week and time.
		/// </summary>
		public DateTime ToDateTime()
		{
			return new DateTime(Math.Max((int)wYear, 1), Math.Max((int)wMonth, 1), Math.Max((int)wDay, 1),
				wHour, wMinute, wSecond, wMilliseconds);
		}
	}

	/// <summary>
	/// The binary "TZI" value of a time zone's registry key.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TZI
	{
		public int Bias;
		public int StandardBias;
		public int DaylightBias;
		public SYSTEMTIME StandardDate;
		public SYSTEMTIME DaylightDate;
	}

	/// <summary>
	/// A time zone with its rules. Biases are minutes, with UTC = local time + bias.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct TIME_ZONE_INFORMATION
	{
		public int Bias;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string StandardName;
		public SYSTEMTIME StandardDate;
		public int StandardBias;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string DaylightName;
		public SYSTEMTIME DaylightDate;
		public int DaylightBias;
	}

	/// <summary>
	/// The time zone functions of the Windows kernel, computed in managed code so that they give
	/// the same answers on every platform.
	/// </summary>
	public sealed class NativeFunctions
	{
		private NativeFunctions() { }

		/// <summary>
		/// Fills the structure with the bias and names of the system's time zone.
		/// </summary>
		public static int GetTimeZoneInformation(ref TIME_ZONE_INFORMATION timeZoneInformation)
		{
			TimeZoneInfo local = TimeZoneInfo.Local;
			timeZoneInformation.Bias = -(int)local.BaseUtcOffset.TotalMinutes;
			timeZoneInformation.StandardName = local.StandardName;
			timeZoneInformation.DaylightName = local.DaylightName;
			return 0;
		}

		/// <summary>
		/// Converts a local time of the zone to UTC.
		/// </summary>
		public static bool TzSpecificLocalTimeToSystemTime(ref TIME_ZONE_INFORMATION timeZoneInformation, ref SYSTEMTIME localTime, out SYSTEMTIME universalTime)
		{
			DateTime local = localTime.ToDateTime();
			int bias = timeZoneInformation.Bias + (IsDaylightTime(timeZoneInformation, local) ? timeZoneInformation.DaylightBias : timeZoneInformation.StandardBias);
			universalTime = new SYSTEMTIME(local.AddMinutes(bias));
			return true;
		}

		/// <summary>
		/// Converts a UTC time to the local time of the zone.
		/// </summary>
		public static bool SystemTimeToTzSpecificLocalTime(ref TIME_ZONE_INFORMATION timeZoneInformation, ref SYSTEMTIME universalTime, out SYSTEMTIME localTime)
		{
			DateTime utc = universalTime.ToDateTime();
			DateTime local = utc.AddMinutes(-(timeZoneInformation.Bias + timeZoneInformation.StandardBias));
			if (IsDaylightTime(timeZoneInformation, local))
			{
				local = utc.AddMinutes(-(timeZoneInformation.Bias + timeZoneInformation.DaylightBias));
			}
			localTime = new SYSTEMTIME(local);
			return true;
		}

		/// <summary>
		/// The system's text for a Win32 error code.
		/// </summary>
		public static string GetWin32Message(int errorCode, bool includeCode)
		{
			string message = new Win32Exception(errorCode).Message;
			return includeCode ? string.Format("{0} (error {1})", message, errorCode) : message;
		}

		/// <summary>
		/// Whether daylight time is in effect at the given local time. A zone whose daylight rule
		/// has no month keeps standard time all year.
		/// </summary>
		private static bool IsDaylightTime(TIME_ZONE_INFORMATION tzi, DateTime local)
		{
			if (tzi.DaylightDate.wMonth == 0 || tzi.StandardDate.wMonth == 0)
			{
				return false;
			}
			DateTime daylightStart = TransitionDate(tzi.DaylightDate, local.Year);
			DateTime standardStart = TransitionDate(tzi.StandardDate, local.Year);
			if (daylightStart < standardStart)
			{
				return local >= daylightStart && local < standardStart;
			}
			// Southern hemisphere: daylight time spans the turn of the year.
			return local >= daylightStart || local < standardStart;
		}

		/// <summary>
		/// The moment of a transition in the given year: a fixed date when the rule has a year,
		/// else the wDay'th wDayOfWeek of the month, 5 meaning the last.
		/// </summary>
		private static DateTime TransitionDate(SYSTEMTIME rule, int year)
		{
			TimeSpan time = new TimeSpan(0, rule.wHour, rule.wMinute, rule.wSecond, rule.wMilliseconds);
			if (rule.wYear != 0)
			{
				return new DateTime(year, rule.wMonth, rule.wDay).Add(time);
			}
			DateTime first = new DateTime(year, rule.wMonth, 1);
			int offset = (rule.wDayOfWeek - (int)first.DayOfWeek + 7) % 7;
			DateTime day = first.AddDays(offset + (rule.wDay - 1) * 7);
			while (day.Month != rule.wMonth)
			{
				day = day.AddDays(-7);
			}
			return day.Add(time);
		}
	}
}
