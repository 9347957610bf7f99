/*
 * Exposes the size and overflow settings of one Windows event log by reading and writing its
 * values under the HKLM Eventlog service key directly. The constructor opens the key for writing
 * and caches MaxSize and Retention as kilobytes and days. ModifyOverflowPolicy and the
 * MaximumKilobytes setter write to the registry and update that cache. The getters return only the
 * cached values and never reread the registry.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;

namespace Fenvolia.cSupport.Setup
{
	internal class EventLogs : EventLog
	{
		private const string MAX_SIZE_VALUE_NAME = "MaxSize";
		private const long MAX_SIZE_DEFAULT = 512L;
		private const string RETENTION_VALUE_NAME = "Retention";
		private string _logName;
		private int _minimumRetentionDays;
		private long _maximumKilobytes;
		private OverflowActions _overflowAction;
		private RegistryKey _logKey;

		public EventLogs(string logName) : base(logName)
		{
			_logName = logName;
			RegistryKey RVKeyLocalMachine = Registry.LocalMachine;
			string subkey = @"SYSTEM\CurrentControlSet\Services\Eventlog\{0}";
			subkey = String.Format(subkey, logName);
			// The key must exist and be writable. OpenSubKey returns null for a missing key, and
			// the GetValue calls below dereference the result.
			_logKey = RVKeyLocalMachine.OpenSubKey(subkey, true);
			object oMaxSize = _logKey.GetValue(MAX_SIZE_VALUE_NAME);
			object oRetention = _logKey.GetValue(RETENTION_VALUE_NAME);

			if (oMaxSize == null)
			{
				_maximumKilobytes = MAX_SIZE_DEFAULT;
			}
			else
			{
				// MaxSize is stored in bytes, so 524288 becomes 512 kilobytes. A missing value
				// defaults to 512.
				_maximumKilobytes = Convert.ToInt64(oMaxSize) / 1024;
			}

			if (oRetention == null)
			{
				_minimumRetentionDays = 7;
				_overflowAction = OverflowActions.OverwriteOlder;
			}
			else
			{
				long retention = Convert.ToInt32(oRetention);
				// Retention is in seconds. 0 means overwrite as needed, -1 means never overwrite,
				// and any other value becomes whole days, so 604800 gives 7. A missing value is
				// treated as OverwriteOlder with 7 days.
				switch (retention)
				{
					case 0:
						_overflowAction = OverflowActions.OverwriteAsNeeded;
						_minimumRetentionDays = 0;
						break;
					case -1:
					case 4294967295:
						_overflowAction = OverflowActions.DoNotOverwrite;
						_minimumRetentionDays = -1;
						break;
					default:
						_overflowAction = OverflowActions.OverwriteOlder;
						_minimumRetentionDays = Convert.ToInt32(retention / 86400);
						break;
				}
			}
		}//eo EventLogs (constructor)


		/// <summary>
		/// The 1 to 365 day range is enforced only for OverwriteOlder, and the other actions ignore
		/// retentionDays. For example, OverwriteOlder with 30 days writes 2592000 seconds.
		/// </summary>
		public void ModifyOverflowPolicy(OverflowActions action, int retentionDays)
		{
			if (retentionDays < 1 || retentionDays > 365)
			{
				if (action == OverflowActions.OverwriteOlder)
				{
					throw new ArgumentOutOfRangeException("retentionDays",
						retentionDays,
						"Value must be between 1 and 365.");
				}
			}

			int retention;
			switch (action)
			{
				case OverflowActions.DoNotOverwrite:
					_logKey.SetValue(RETENTION_VALUE_NAME, -1);
					_overflowAction = OverflowActions.DoNotOverwrite;
					_minimumRetentionDays = -1;
					break;
				case OverflowActions.OverwriteAsNeeded:
					_logKey.SetValue(RETENTION_VALUE_NAME, 0);
					_overflowAction = OverflowActions.OverwriteAsNeeded;
					_minimumRetentionDays = 0;
					break;
				case OverflowActions.OverwriteOlder:
					retention = retentionDays * 86400;
					_logKey.SetValue(RETENTION_VALUE_NAME, retention);
					_overflowAction = OverflowActions.OverwriteOlder;
					_minimumRetentionDays = retentionDays;
					break;
				default:
					throw new InvalidEnumArgumentException("action", (int)action,
						typeof(OverflowActions));
			}
		}//eo ModifyOverflowPolicy


		public long MaximumKilobytes
		{
			get
			{
				return _maximumKilobytes;
			}
			set
			{
				// The byte count must fit in an int. Values above 2097151 kilobytes make
				// Convert.ToInt32 throw OverflowException before anything is written or cached.
				long maxbytes = value * 1024;
				_logKey.SetValue(MAX_SIZE_VALUE_NAME, Convert.ToInt32(maxbytes));
				_maximumKilobytes = value;
			}
		}//eo MaximumKilobytes


		public OverflowActions OverflowAction
		{
			get
			{
				return _overflowAction;
			}
		}


		public int MinimumRetentionDays
		{
			get
			{
				return _minimumRetentionDays;
			}
		}


	}//eo class EventLogs
}
