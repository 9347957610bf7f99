using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvolia.Globalization
{
	/// <summary>
	/// Time zones in the order they were added, found by their key name.
	/// </summary>
	[Serializable]
	public class WorldTimeZoneCollection : IEnumerable<WorldTimeZoneInfo>
	{
		private List<WorldTimeZoneInfo> zones = new List<WorldTimeZoneInfo>();
		private Dictionary<string, WorldTimeZoneInfo> zonesByKey = new Dictionary<string, WorldTimeZoneInfo>(StringComparer.OrdinalIgnoreCase);

		public void Add( string keyName, WorldTimeZoneInfo timeZone )
		{
			zonesByKey.Add( keyName, timeZone );
			zones.Add( timeZone );
		}

		public bool Contains( string keyName )
		{
			return keyName != null && zonesByKey.ContainsKey( keyName );
		}

		/// <summary>
		/// The zone with the key name, or null when there is none.
		/// </summary>
		public WorldTimeZoneInfo this[ string keyName ]
		{
			get
			{
				WorldTimeZoneInfo zone;
				return keyName != null && zonesByKey.TryGetValue( keyName, out zone ) ? zone : null;
			}
		}

		/// <summary>
		/// The zones in the order they were added, as the settings pages bind them to a list.
		/// </summary>
		public IList<WorldTimeZoneInfo> Values
		{
			get { return zones.AsReadOnly(); }
		}

		public int Count
		{
			get { return zones.Count; }
		}

		public IEnumerator<WorldTimeZoneInfo> GetEnumerator()
		{
			return zones.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return zones.GetEnumerator();
		}
	}
}
