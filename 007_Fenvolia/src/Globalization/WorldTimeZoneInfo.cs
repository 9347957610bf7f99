using System;

using Fenvolia.Win32;

namespace Fenvolia.Globalization
{
	/// <summary>
	/// One time zone as the registry describes it: its names, biases and daylight rules.
	/// </summary>
	[Serializable]
	public class WorldTimeZoneInfo
	{
		internal string keyStandardName;
		internal string name;
		internal string standardName;
		internal string daylightName;
		internal string mapId;
		internal string timeZoneOffset = string.Empty;
		internal int bias;
		internal int standardBias;
		internal int daylightBias;
		internal DateTime standardDate;
		internal DateTime daylightDate;
		internal SYSTEMTIME standardSystemTime;
		internal SYSTEMTIME daylightSystemTime;

		/// <summary>
		/// The name of the zone's registry key, which identifies the zone.
		/// </summary>
		public string KeyName
		{
			get { return keyStandardName; }
		}

		/// <summary>
		/// The display name, such as "(GMT+01:00) Amsterdam, Berlin".
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		public string StandardName
		{
			get { return standardName; }
		}

		public string DaylightName
		{
			get { return daylightName; }
		}

		/// <summary>
		/// The leading "(GMT...)" part of the display name.
		/// </summary>
		public string TimeZoneOffset
		{
			get { return timeZoneOffset; }
		}

		public static explicit operator TIME_ZONE_INFORMATION( WorldTimeZoneInfo info )
		{
			TIME_ZONE_INFORMATION tzi = new TIME_ZONE_INFORMATION();
			tzi.Bias = info.bias;
			tzi.StandardName = info.standardName;
			tzi.StandardDate = info.standardSystemTime;
			tzi.StandardBias = info.standardBias;
			tzi.DaylightName = info.daylightName;
			tzi.DaylightDate = info.daylightSystemTime;
			tzi.DaylightBias = info.daylightBias;
			return tzi;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
