/*
 * Describes which InventoryScanDefinition columns a query should fetch: thirty scalar columns,
 * each behind its own LoadSpanProperty flag, plus whether to follow the related Asset through a
 * nested AssetLoadSpan. Every holder is created lazily by its getter, so reading a flag anywhere,
 * including inside the aggregate checks, may allocate it. The copy constructor clones flags,
 * LoadProperties and IsBaseDirty summarise them, Merge ORs in another span's flags before adopting
 * its states, and LoadAllProperties turns everything on.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Contains information about what data to load when retrieving a <see cref="InventoryScanDefinition"/> instance from
	/// the database.
	/// </summary>
	public abstract class InventoryScanDefinitionLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// One holder per column, thirty in all, each null until its getter first runs. A new
		/// column has to be added by hand to the copy constructor, LoadProperties, IsBaseDirty,
		/// both passes of Merge and LoadAllProperties, since each of them lists every member
		/// explicitly.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty isEnabled;
		private LoadSpanProperty scheduledStartTime;
		private LoadSpanProperty scheduledDuration;
		private LoadSpanProperty scheduleOnWeekends;
		private LoadSpanProperty emailAddressesToNotify;
		private LoadSpanProperty wMIImpersonate;
		private LoadSpanProperty wMIUserName;
		private LoadSpanProperty wMIPassword;
		private LoadSpanProperty snmpCommunityString;
		private LoadSpanProperty lastRun;
		private LoadSpanProperty enableAutoAssetCreate;
		private LoadSpanProperty populateAssetSerialNumber;
		private LoadSpanProperty guid;
		private LoadSpanProperty iPAdressesIncluded;
		private LoadSpanProperty iPAdressesExcluded;
		private LoadSpanProperty iPHosts;
		private LoadSpanProperty aDPath;
		private LoadSpanProperty aDScanUsingQuery;
		private LoadSpanProperty aDQuery;
		private LoadSpanProperty aDImpersonate;
		private LoadSpanProperty aDUserName;
		private LoadSpanProperty aDPassword;
		private LoadSpanProperty dNSHosts;
		private LoadSpanProperty overrideSchedule;
		private LoadSpanProperty assetTypes;
		private LoadSpanProperty scheduledDaysOfWeekToScan;
		private LoadSpanProperty scheduledDaysOfMonthToScan;
		private LoadSpanProperty scheduledFrequency;
		private LoadSpanProperty scanType;
		/// <summary>
		/// Nested span for the related Asset. Only the copy constructor assigns it directly;
		/// everywhere else it is created through the Asset getter.
		/// </summary>
		private AssetLoadSpan asset;

		/// <summary>
		/// Chains with loadAllProperties false and no instantiating span, then copies the
		/// span-level Load flag and every column's Load flag. State values are not copied.
		/// </summary>
		protected InventoryScanDefinitionLoadSpanBase(InventoryScanDefinitionLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			// Each of these reads creates the matching holder on the source, and on this copy, if
			// it did not exist yet.
			Name.Load = loadSpan.Name.Load;
			IsEnabled.Load = loadSpan.IsEnabled.Load;
			ScheduledStartTime.Load = loadSpan.ScheduledStartTime.Load;
			ScheduledDuration.Load = loadSpan.ScheduledDuration.Load;
			ScheduleOnWeekends.Load = loadSpan.ScheduleOnWeekends.Load;
			EmailAddressesToNotify.Load = loadSpan.EmailAddressesToNotify.Load;
			WMIImpersonate.Load = loadSpan.WMIImpersonate.Load;
			WMIUserName.Load = loadSpan.WMIUserName.Load;
			WMIPassword.Load = loadSpan.WMIPassword.Load;
			SnmpCommunityString.Load = loadSpan.SnmpCommunityString.Load;
			LastRun.Load = loadSpan.LastRun.Load;
			EnableAutoAssetCreate.Load = loadSpan.EnableAutoAssetCreate.Load;
			PopulateAssetSerialNumber.Load = loadSpan.PopulateAssetSerialNumber.Load;
			Guid.Load = loadSpan.Guid.Load;
			IPAdressesIncluded.Load = loadSpan.IPAdressesIncluded.Load;
			IPAdressesExcluded.Load = loadSpan.IPAdressesExcluded.Load;
			IPHosts.Load = loadSpan.IPHosts.Load;
			ADPath.Load = loadSpan.ADPath.Load;
			ADScanUsingQuery.Load = loadSpan.ADScanUsingQuery.Load;
			ADQuery.Load = loadSpan.ADQuery.Load;
			ADImpersonate.Load = loadSpan.ADImpersonate.Load;
			ADUserName.Load = loadSpan.ADUserName.Load;
			ADPassword.Load = loadSpan.ADPassword.Load;
			DNSHosts.Load = loadSpan.DNSHosts.Load;
			OverrideSchedule.Load = loadSpan.OverrideSchedule.Load;
			AssetTypes.Load = loadSpan.AssetTypes.Load;
			ScheduledDaysOfWeekToScan.Load = loadSpan.ScheduledDaysOfWeekToScan.Load;
			ScheduledDaysOfMonthToScan.Load = loadSpan.ScheduledDaysOfMonthToScan.Load;
			ScheduledFrequency.Load = loadSpan.ScheduledFrequency.Load;
			ScanType.Load = loadSpan.ScanType.Load;
			// Asset is cloned only when the source enables it. A disabled Asset is not copied, so
			// a later read here builds an empty one owned by this instance. The check itself
			// creates an AssetLoadSpan on the source if it had none.
			if (loadSpan.Asset.Load)
				asset = new AssetLoadSpan(loadSpan.Asset);
		}

		/// <summary>
		/// Passes both arguments straight to LoadSpanBase and does no work of its own.
		/// </summary>
		protected InventoryScanDefinitionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Same lazy pattern as every property here: the first read allocates a LoadSpanProperty
		/// owned by this span, and later reads return that same object.
		/// </summary>
		public LoadSpanProperty Name
		{
			get
			{
				if (name == null)
					name = new LoadSpanProperty(this);
				return name;
			}
		}

		public LoadSpanProperty IsEnabled
		{
			get
			{
				if (isEnabled == null)
					isEnabled = new LoadSpanProperty(this);
				return isEnabled;
			}
		}

		public LoadSpanProperty ScheduledStartTime
		{
			get
			{
				if (scheduledStartTime == null)
					scheduledStartTime = new LoadSpanProperty(this);
				return scheduledStartTime;
			}
		}

		public LoadSpanProperty ScheduledDuration
		{
			get
			{
				if (scheduledDuration == null)
					scheduledDuration = new LoadSpanProperty(this);
				return scheduledDuration;
			}
		}

		public LoadSpanProperty ScheduleOnWeekends
		{
			get
			{
				if (scheduleOnWeekends == null)
					scheduleOnWeekends = new LoadSpanProperty(this);
				return scheduleOnWeekends;
			}
		}

		public LoadSpanProperty EmailAddressesToNotify
		{
			get
			{
				if (emailAddressesToNotify == null)
					emailAddressesToNotify = new LoadSpanProperty(this);
				return emailAddressesToNotify;
			}
		}

		/// <summary>
		/// The three WMI-prefixed columns are separate flags, so enabling one does not enable the
		/// others.
		/// </summary>
		public LoadSpanProperty WMIImpersonate
		{
			get
			{
				if (wMIImpersonate == null)
					wMIImpersonate = new LoadSpanProperty(this);
				return wMIImpersonate;
			}
		}

		public LoadSpanProperty WMIUserName
		{
			get
			{
				if (wMIUserName == null)
					wMIUserName = new LoadSpanProperty(this);
				return wMIUserName;
			}
		}

		public LoadSpanProperty WMIPassword
		{
			get
			{
				if (wMIPassword == null)
					wMIPassword = new LoadSpanProperty(this);
				return wMIPassword;
			}
		}

		public LoadSpanProperty SnmpCommunityString
		{
			get
			{
				if (snmpCommunityString == null)
					snmpCommunityString = new LoadSpanProperty(this);
				return snmpCommunityString;
			}
		}

		public LoadSpanProperty LastRun
		{
			get
			{
				if (lastRun == null)
					lastRun = new LoadSpanProperty(this);
				return lastRun;
			}
		}

		public LoadSpanProperty EnableAutoAssetCreate
		{
			get
			{
				if (enableAutoAssetCreate == null)
					enableAutoAssetCreate = new LoadSpanProperty(this);
				return enableAutoAssetCreate;
			}
		}

		public LoadSpanProperty PopulateAssetSerialNumber
		{
			get
			{
				if (populateAssetSerialNumber == null)
					populateAssetSerialNumber = new LoadSpanProperty(this);
				return populateAssetSerialNumber;
			}
		}

		/// <summary>
		/// Inside this class the simple name Guid binds to this property rather than to
		/// System.Guid, so code here that needs the type must write System.Guid.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if (guid == null)
					guid = new LoadSpanProperty(this);
				return guid;
			}
		}

		/// <summary>
		/// IPAdressesIncluded, IPAdressesExcluded and IPHosts are independent flags, and each can
		/// be requested alone.
		/// </summary>
		public LoadSpanProperty IPAdressesIncluded
		{
			get
			{
				if (iPAdressesIncluded == null)
					iPAdressesIncluded = new LoadSpanProperty(this);
				return iPAdressesIncluded;
			}
		}

		public LoadSpanProperty IPAdressesExcluded
		{
			get
			{
				if (iPAdressesExcluded == null)
					iPAdressesExcluded = new LoadSpanProperty(this);
				return iPAdressesExcluded;
			}
		}

		public LoadSpanProperty IPHosts
		{
			get
			{
				if (iPHosts == null)
					iPHosts = new LoadSpanProperty(this);
				return iPHosts;
			}
		}

		/// <summary>
		/// The six AD-prefixed columns each have their own flag, so a query can request ADPath
		/// without ADUserName or ADPassword.
		/// </summary>
		public LoadSpanProperty ADPath
		{
			get
			{
				if (aDPath == null)
					aDPath = new LoadSpanProperty(this);
				return aDPath;
			}
		}

		public LoadSpanProperty ADScanUsingQuery
		{
			get
			{
				if (aDScanUsingQuery == null)
					aDScanUsingQuery = new LoadSpanProperty(this);
				return aDScanUsingQuery;
			}
		}

		public LoadSpanProperty ADQuery
		{
			get
			{
				if (aDQuery == null)
					aDQuery = new LoadSpanProperty(this);
				return aDQuery;
			}
		}

		public LoadSpanProperty ADImpersonate
		{
			get
			{
				if (aDImpersonate == null)
					aDImpersonate = new LoadSpanProperty(this);
				return aDImpersonate;
			}
		}

		public LoadSpanProperty ADUserName
		{
			get
			{
				if (aDUserName == null)
					aDUserName = new LoadSpanProperty(this);
				return aDUserName;
			}
		}

		public LoadSpanProperty ADPassword
		{
			get
			{
				if (aDPassword == null)
					aDPassword = new LoadSpanProperty(this);
				return aDPassword;
			}
		}

		public LoadSpanProperty DNSHosts
		{
			get
			{
				if (dNSHosts == null)
					dNSHosts = new LoadSpanProperty(this);
				return dNSHosts;
			}
		}

		public LoadSpanProperty OverrideSchedule
		{
			get
			{
				if (overrideSchedule == null)
					overrideSchedule = new LoadSpanProperty(this);
				return overrideSchedule;
			}
		}

		public LoadSpanProperty AssetTypes
		{
			get
			{
				if (assetTypes == null)
					assetTypes = new LoadSpanProperty(this);
				return assetTypes;
			}
		}

		public LoadSpanProperty ScheduledDaysOfWeekToScan
		{
			get
			{
				if (scheduledDaysOfWeekToScan == null)
					scheduledDaysOfWeekToScan = new LoadSpanProperty(this);
				return scheduledDaysOfWeekToScan;
			}
		}

		public LoadSpanProperty ScheduledDaysOfMonthToScan
		{
			get
			{
				if (scheduledDaysOfMonthToScan == null)
					scheduledDaysOfMonthToScan = new LoadSpanProperty(this);
				return scheduledDaysOfMonthToScan;
			}
		}

		public LoadSpanProperty ScheduledFrequency
		{
			get
			{
				if (scheduledFrequency == null)
					scheduledFrequency = new LoadSpanProperty(this);
				return scheduledFrequency;
			}
		}

		public LoadSpanProperty ScanType
		{
			get
			{
				if (scanType == null)
					scanType = new LoadSpanProperty(this);
				return scanType;
			}
		}

		/// <summary>
		/// Built with loadAllProperties false and with this instance passed as the instantiating
		/// span, like every child span in these classes.
		/// </summary>
		public AssetLoadSpan Asset
		{
			get 
			{
				if (asset == null)
					asset = new AssetLoadSpan(false, this);
				return asset;
			}
		}

		/// <summary>
		/// Short-circuit OR across all thirty-one members: it returns at the first enabled flag, so
		/// only the getters up to that flag run. Example: if only LastRun is on, the eleven getters
		/// from Name through LastRun run and the rest are skipped. The result is false only when
		/// every flag, including Asset's span-level Load, is off; Asset's own column flags are not
		/// consulted.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return
					Name.Load
					|| IsEnabled.Load
					|| ScheduledStartTime.Load
					|| ScheduledDuration.Load
					|| ScheduleOnWeekends.Load
					|| EmailAddressesToNotify.Load
					|| WMIImpersonate.Load
					|| WMIUserName.Load
					|| WMIPassword.Load
					|| SnmpCommunityString.Load
					|| LastRun.Load
					|| EnableAutoAssetCreate.Load
					|| PopulateAssetSerialNumber.Load
					|| Guid.Load
					|| IPAdressesIncluded.Load
					|| IPAdressesExcluded.Load
					|| IPHosts.Load
					|| ADPath.Load
					|| ADScanUsingQuery.Load
					|| ADQuery.Load
					|| ADImpersonate.Load
					|| ADUserName.Load
					|| ADPassword.Load
					|| DNSHosts.Load
					|| OverrideSchedule.Load
					|| AssetTypes.Load
					|| ScheduledDaysOfWeekToScan.Load
					|| ScheduledDaysOfMonthToScan.Load
					|| ScheduledFrequency.Load
					|| ScanType.Load
					|| Asset.Load
				;
			}
		}

		/// <summary>
		/// True when any member's State equals LoadSpanState.Dirty. For the child it reads
		/// Asset.State, not Asset.IsBaseDirty. Like LoadProperties, it stops at the first match and
		/// may allocate the holders it reads.
		/// </summary>
		internal bool IsBaseDirty
		{
			get 
			{
				return
					Name.State.Equals(LoadSpanState.Dirty)
					|| IsEnabled.State.Equals(LoadSpanState.Dirty)
					|| ScheduledStartTime.State.Equals(LoadSpanState.Dirty)
					|| ScheduledDuration.State.Equals(LoadSpanState.Dirty)
					|| ScheduleOnWeekends.State.Equals(LoadSpanState.Dirty)
					|| EmailAddressesToNotify.State.Equals(LoadSpanState.Dirty)
					|| WMIImpersonate.State.Equals(LoadSpanState.Dirty)
					|| WMIUserName.State.Equals(LoadSpanState.Dirty)
					|| WMIPassword.State.Equals(LoadSpanState.Dirty)
					|| SnmpCommunityString.State.Equals(LoadSpanState.Dirty)
					|| LastRun.State.Equals(LoadSpanState.Dirty)
					|| EnableAutoAssetCreate.State.Equals(LoadSpanState.Dirty)
					|| PopulateAssetSerialNumber.State.Equals(LoadSpanState.Dirty)
					|| Guid.State.Equals(LoadSpanState.Dirty)
					|| IPAdressesIncluded.State.Equals(LoadSpanState.Dirty)
					|| IPAdressesExcluded.State.Equals(LoadSpanState.Dirty)
					|| IPHosts.State.Equals(LoadSpanState.Dirty)
					|| ADPath.State.Equals(LoadSpanState.Dirty)
					|| ADScanUsingQuery.State.Equals(LoadSpanState.Dirty)
					|| ADQuery.State.Equals(LoadSpanState.Dirty)
					|| ADImpersonate.State.Equals(LoadSpanState.Dirty)
					|| ADUserName.State.Equals(LoadSpanState.Dirty)
					|| ADPassword.State.Equals(LoadSpanState.Dirty)
					|| DNSHosts.State.Equals(LoadSpanState.Dirty)
					|| OverrideSchedule.State.Equals(LoadSpanState.Dirty)
					|| AssetTypes.State.Equals(LoadSpanState.Dirty)
					|| ScheduledDaysOfWeekToScan.State.Equals(LoadSpanState.Dirty)
					|| ScheduledDaysOfMonthToScan.State.Equals(LoadSpanState.Dirty)
					|| ScheduledFrequency.State.Equals(LoadSpanState.Dirty)
					|| ScanType.State.Equals(LoadSpanState.Dirty)
					|| Asset.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		/// <summary>
		/// Runs in two passes. First every Load flag becomes the OR of both spans, so a requested
		/// column is never dropped; then every State is taken from the argument. Example: Name off
		/// here and on in the argument ends on; IsEnabled on here and off there stays on.
		/// </summary>
		internal virtual void Merge(InventoryScanDefinitionLoadSpan loadSpan)
		{
			Name.Load = Name.Load || loadSpan.Name.Load;
			IsEnabled.Load = IsEnabled.Load || loadSpan.IsEnabled.Load;
			ScheduledStartTime.Load = ScheduledStartTime.Load || loadSpan.ScheduledStartTime.Load;
			ScheduledDuration.Load = ScheduledDuration.Load || loadSpan.ScheduledDuration.Load;
			ScheduleOnWeekends.Load = ScheduleOnWeekends.Load || loadSpan.ScheduleOnWeekends.Load;
			EmailAddressesToNotify.Load = EmailAddressesToNotify.Load || loadSpan.EmailAddressesToNotify.Load;
			WMIImpersonate.Load = WMIImpersonate.Load || loadSpan.WMIImpersonate.Load;
			WMIUserName.Load = WMIUserName.Load || loadSpan.WMIUserName.Load;
			WMIPassword.Load = WMIPassword.Load || loadSpan.WMIPassword.Load;
			SnmpCommunityString.Load = SnmpCommunityString.Load || loadSpan.SnmpCommunityString.Load;
			LastRun.Load = LastRun.Load || loadSpan.LastRun.Load;
			EnableAutoAssetCreate.Load = EnableAutoAssetCreate.Load || loadSpan.EnableAutoAssetCreate.Load;
			PopulateAssetSerialNumber.Load = PopulateAssetSerialNumber.Load || loadSpan.PopulateAssetSerialNumber.Load;
			Guid.Load = Guid.Load || loadSpan.Guid.Load;
			IPAdressesIncluded.Load = IPAdressesIncluded.Load || loadSpan.IPAdressesIncluded.Load;
			IPAdressesExcluded.Load = IPAdressesExcluded.Load || loadSpan.IPAdressesExcluded.Load;
			IPHosts.Load = IPHosts.Load || loadSpan.IPHosts.Load;
			ADPath.Load = ADPath.Load || loadSpan.ADPath.Load;
			ADScanUsingQuery.Load = ADScanUsingQuery.Load || loadSpan.ADScanUsingQuery.Load;
			ADQuery.Load = ADQuery.Load || loadSpan.ADQuery.Load;
			ADImpersonate.Load = ADImpersonate.Load || loadSpan.ADImpersonate.Load;
			ADUserName.Load = ADUserName.Load || loadSpan.ADUserName.Load;
			ADPassword.Load = ADPassword.Load || loadSpan.ADPassword.Load;
			DNSHosts.Load = DNSHosts.Load || loadSpan.DNSHosts.Load;
			OverrideSchedule.Load = OverrideSchedule.Load || loadSpan.OverrideSchedule.Load;
			AssetTypes.Load = AssetTypes.Load || loadSpan.AssetTypes.Load;
			ScheduledDaysOfWeekToScan.Load = ScheduledDaysOfWeekToScan.Load || loadSpan.ScheduledDaysOfWeekToScan.Load;
			ScheduledDaysOfMonthToScan.Load = ScheduledDaysOfMonthToScan.Load || loadSpan.ScheduledDaysOfMonthToScan.Load;
			ScheduledFrequency.Load = ScheduledFrequency.Load || loadSpan.ScheduledFrequency.Load;
			ScanType.Load = ScanType.Load || loadSpan.ScanType.Load;
			// Asset is merged recursively only when the argument enables it. If the argument
			// leaves Asset off, this span's Asset flags stay as they are, although its State is
			// still overwritten below.
			if (loadSpan.Asset.Load)
				Asset.Merge(loadSpan.Asset);

			// The state pass covers all thirty-one members, whatever their Load flags are.
			Name.SetState(loadSpan.Name.State);
			IsEnabled.SetState(loadSpan.IsEnabled.State);
			ScheduledStartTime.SetState(loadSpan.ScheduledStartTime.State);
			ScheduledDuration.SetState(loadSpan.ScheduledDuration.State);
			ScheduleOnWeekends.SetState(loadSpan.ScheduleOnWeekends.State);
			EmailAddressesToNotify.SetState(loadSpan.EmailAddressesToNotify.State);
			WMIImpersonate.SetState(loadSpan.WMIImpersonate.State);
			WMIUserName.SetState(loadSpan.WMIUserName.State);
			WMIPassword.SetState(loadSpan.WMIPassword.State);
			SnmpCommunityString.SetState(loadSpan.SnmpCommunityString.State);
			LastRun.SetState(loadSpan.LastRun.State);
			EnableAutoAssetCreate.SetState(loadSpan.EnableAutoAssetCreate.State);
			PopulateAssetSerialNumber.SetState(loadSpan.PopulateAssetSerialNumber.State);
			Guid.SetState(loadSpan.Guid.State);
			IPAdressesIncluded.SetState(loadSpan.IPAdressesIncluded.State);
			IPAdressesExcluded.SetState(loadSpan.IPAdressesExcluded.State);
			IPHosts.SetState(loadSpan.IPHosts.State);
			ADPath.SetState(loadSpan.ADPath.State);
			ADScanUsingQuery.SetState(loadSpan.ADScanUsingQuery.State);
			ADQuery.SetState(loadSpan.ADQuery.State);
			ADImpersonate.SetState(loadSpan.ADImpersonate.State);
			ADUserName.SetState(loadSpan.ADUserName.State);
			ADPassword.SetState(loadSpan.ADPassword.State);
			DNSHosts.SetState(loadSpan.DNSHosts.State);
			OverrideSchedule.SetState(loadSpan.OverrideSchedule.State);
			AssetTypes.SetState(loadSpan.AssetTypes.State);
			ScheduledDaysOfWeekToScan.SetState(loadSpan.ScheduledDaysOfWeekToScan.State);
			ScheduledDaysOfMonthToScan.SetState(loadSpan.ScheduledDaysOfMonthToScan.State);
			ScheduledFrequency.SetState(loadSpan.ScheduledFrequency.State);
			ScanType.SetState(loadSpan.ScanType.State);
			Asset.SetState(loadSpan.Asset.State);
		}

		/// <summary>
		/// Turns on every column flag and the Asset span's Load, and each getter call creates its
		/// holder if needed. This method does not switch on the Asset span's own columns.
		/// </summary>
		public override void LoadAllProperties()
		{
			Name.Load = true;
			IsEnabled.Load = true;
			ScheduledStartTime.Load = true;
			ScheduledDuration.Load = true;
			ScheduleOnWeekends.Load = true;
			EmailAddressesToNotify.Load = true;
			WMIImpersonate.Load = true;
			WMIUserName.Load = true;
			WMIPassword.Load = true;
			SnmpCommunityString.Load = true;
			LastRun.Load = true;
			EnableAutoAssetCreate.Load = true;
			PopulateAssetSerialNumber.Load = true;
			Guid.Load = true;
			IPAdressesIncluded.Load = true;
			IPAdressesExcluded.Load = true;
			IPHosts.Load = true;
			ADPath.Load = true;
			ADScanUsingQuery.Load = true;
			ADQuery.Load = true;
			ADImpersonate.Load = true;
			ADUserName.Load = true;
			ADPassword.Load = true;
			DNSHosts.Load = true;
			OverrideSchedule.Load = true;
			AssetTypes.Load = true;
			ScheduledDaysOfWeekToScan.Load = true;
			ScheduledDaysOfMonthToScan.Load = true;
			ScheduledFrequency.Load = true;
			ScanType.Load = true;
			Asset.Load = true;
		}
	}
}
