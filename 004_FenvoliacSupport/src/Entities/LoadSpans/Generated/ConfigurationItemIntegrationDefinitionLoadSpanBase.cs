/*
 * Records, member by member, which values should be loaded. There are twenty-seven scalar flags
 * held as LoadSpanProperty objects and four nested spans (CustomerLoadSpan,
 * SupportRepresentativeLoadSpan, ConfigurationItemTypeLoadSpan and
 * ConfigurationItemStatusLoadSpan). Every member is created lazily by its getter, and the copy
 * constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties all walk the same fixed
 * member list in the same order. Copying carries over Load flags and clones only the requested
 * nested spans. Merge unions Load flags, recurses into requested nested spans and then hands each
 * member the incoming State. A member added to the class must be added to every one of these
 * walks, or copies, merges and the load and dirty checks will skip it.
 */
using System;




namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Abstract: only the derived ConfigurationItemIntegrationDefinitionLoadSpan is instantiated,
	/// and Merge takes that derived type. Members are a backing field plus a getter with no setter,
	/// so only code inside this class can replace a member, as the copy constructor does for nested
	/// spans.
	/// </summary>
	public abstract class ConfigurationItemIntegrationDefinitionLoadSpanBase : LoadSpanBase
	{
		#region Fields and Properties
		/// <summary>
		/// Null until Label is first read; every other scalar field follows the same pattern.
		/// </summary>
		private LoadSpanProperty label;
		/// <summary>
		/// Callers change the request by setting Load on the returned object, as the copy
		/// constructor, Merge and LoadAllProperties do.
		/// </summary>
		public LoadSpanProperty Label
		{
			get
			{
				// The first read creates the LoadSpanProperty with this span as owner and caches
				// it, so later reads return the same object and flag changes persist. Because even
				// a read-only check creates the object, a full walk such as Merge or
				// LoadAllProperties leaves every member allocated.
				if (this.label == null)
					{ this.label = new LoadSpanProperty(this); }
				return this.label;
			}

		}

		private LoadSpanProperty connectionString;
		public LoadSpanProperty ConnectionString
		{
			get
			{
				if (this.connectionString == null)
					{ this.connectionString = new LoadSpanProperty(this); }
				return this.connectionString;
			}

		}

		private LoadSpanProperty windowsAuthentication;
		public LoadSpanProperty WindowsAuthentication
		{
			get
			{
				if (this.windowsAuthentication == null)
					{ this.windowsAuthentication = new LoadSpanProperty(this); }
				return this.windowsAuthentication;
			}

		}

		private LoadSpanProperty sQLQuery;
		public LoadSpanProperty SQLQuery
		{
			get
			{
				if (this.sQLQuery == null)
					{ this.sQLQuery = new LoadSpanProperty(this); }
				return this.sQLQuery;
			}

		}

		private LoadSpanProperty user;
		public LoadSpanProperty User
		{
			get
			{
				if (this.user == null)
					{ this.user = new LoadSpanProperty(this); }
				return this.user;
			}

		}

		private LoadSpanProperty password;
		public LoadSpanProperty Password
		{
			get
			{
				if (this.password == null)
					{ this.password = new LoadSpanProperty(this); }
				return this.password;
			}

		}

		private LoadSpanProperty configurationItemNameColumn;
		public LoadSpanProperty ConfigurationItemNameColumn
		{
			get
			{
				if (this.configurationItemNameColumn == null)
					{ this.configurationItemNameColumn = new LoadSpanProperty(this); }
				return this.configurationItemNameColumn;
			}

		}

		private LoadSpanProperty mapConfigurationItemType;
		public LoadSpanProperty MapConfigurationItemType
		{
			get
			{
				if (this.mapConfigurationItemType == null)
					{ this.mapConfigurationItemType = new LoadSpanProperty(this); }
				return this.mapConfigurationItemType;
			}

		}

		private LoadSpanProperty configurationItemTypeColumn;
		public LoadSpanProperty ConfigurationItemTypeColumn
		{
			get
			{
				if (this.configurationItemTypeColumn == null)
					{ this.configurationItemTypeColumn = new LoadSpanProperty(this); }
				return this.configurationItemTypeColumn;
			}

		}

		private LoadSpanProperty createType;
		public LoadSpanProperty CreateType
		{
			get
			{
				if (this.createType == null)
					{ this.createType = new LoadSpanProperty(this); }
				return this.createType;
			}

		}

		private LoadSpanProperty mapConfigurationItemStatus;
		public LoadSpanProperty MapConfigurationItemStatus
		{
			get
			{
				if (this.mapConfigurationItemStatus == null)
					{ this.mapConfigurationItemStatus = new LoadSpanProperty(this); }
				return this.mapConfigurationItemStatus;
			}

		}

		private LoadSpanProperty configurationItemStatusColumn;
		public LoadSpanProperty ConfigurationItemStatusColumn
		{
			get
			{
				if (this.configurationItemStatusColumn == null)
					{ this.configurationItemStatusColumn = new LoadSpanProperty(this); }
				return this.configurationItemStatusColumn;
			}

		}

		private LoadSpanProperty createStatus;
		public LoadSpanProperty CreateStatus
		{
			get
			{
				if (this.createStatus == null)
					{ this.createStatus = new LoadSpanProperty(this); }
				return this.createStatus;
			}

		}

		private LoadSpanProperty mapOwner;
		public LoadSpanProperty MapOwner
		{
			get
			{
				if (this.mapOwner == null)
					{ this.mapOwner = new LoadSpanProperty(this); }
				return this.mapOwner;
			}

		}

		private LoadSpanProperty ownerFirstNameColumn;
		public LoadSpanProperty OwnerFirstNameColumn
		{
			get
			{
				if (this.ownerFirstNameColumn == null)
					{ this.ownerFirstNameColumn = new LoadSpanProperty(this); }
				return this.ownerFirstNameColumn;
			}

		}

		private LoadSpanProperty ownerLastNameColumn;
		public LoadSpanProperty OwnerLastNameColumn
		{
			get
			{
				if (this.ownerLastNameColumn == null)
					{ this.ownerLastNameColumn = new LoadSpanProperty(this); }
				return this.ownerLastNameColumn;
			}

		}

		private LoadSpanProperty ownerEmailColumn;
		public LoadSpanProperty OwnerEmailColumn
		{
			get
			{
				if (this.ownerEmailColumn == null)
					{ this.ownerEmailColumn = new LoadSpanProperty(this); }
				return this.ownerEmailColumn;
			}

		}

		private LoadSpanProperty createCustomerOwner;
		public LoadSpanProperty CreateCustomerOwner
		{
			get
			{
				if (this.createCustomerOwner == null)
					{ this.createCustomerOwner = new LoadSpanProperty(this); }
				return this.createCustomerOwner;
			}

		}

		private LoadSpanProperty mappedColumns;
		public LoadSpanProperty MappedColumns
		{
			get
			{
				if (this.mappedColumns == null)
					{ this.mappedColumns = new LoadSpanProperty(this); }
				return this.mappedColumns;
			}

		}

		private LoadSpanProperty mappedCustomFieldColumns;
		public LoadSpanProperty MappedCustomFieldColumns
		{
			get
			{
				if (this.mappedCustomFieldColumns == null)
					{ this.mappedCustomFieldColumns = new LoadSpanProperty(this); }
				return this.mappedCustomFieldColumns;
			}

		}

		private LoadSpanProperty active;
		public LoadSpanProperty Active
		{
			get
			{
				if (this.active == null)
					{ this.active = new LoadSpanProperty(this); }
				return this.active;
			}

		}

		private LoadSpanProperty agentThreshold;
		public LoadSpanProperty AgentThreshold
		{
			get
			{
				if (this.agentThreshold == null)
					{ this.agentThreshold = new LoadSpanProperty(this); }
				return this.agentThreshold;
			}

		}

		private LoadSpanProperty dateTimeLastSync;
		public LoadSpanProperty DateTimeLastSync
		{
			get
			{
				if (this.dateTimeLastSync == null)
					{ this.dateTimeLastSync = new LoadSpanProperty(this); }
				return this.dateTimeLastSync;
			}

		}

		private LoadSpanProperty overrideSchedule;
		public LoadSpanProperty OverrideSchedule
		{
			get
			{
				if (this.overrideSchedule == null)
					{ this.overrideSchedule = new LoadSpanProperty(this); }
				return this.overrideSchedule;
			}

		}

		private LoadSpanProperty pendingDeletion;
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (this.pendingDeletion == null)
					{ this.pendingDeletion = new LoadSpanProperty(this); }
				return this.pendingDeletion;
			}

		}

		private LoadSpanProperty syncFields;
		public LoadSpanProperty SyncFields
		{
			get
			{
				if (this.syncFields == null)
					{ this.syncFields = new LoadSpanProperty(this); }
				return this.syncFields;
			}

		}

		private LoadSpanProperty mapOwnerType;
		public LoadSpanProperty MapOwnerType
		{
			get
			{
				if (this.mapOwnerType == null)
					{ this.mapOwnerType = new LoadSpanProperty(this); }
				return this.mapOwnerType;
			}

		}

		/// <summary>
		/// First of four nested spans; unlike the scalar flags, each is a whole load span of
		/// another type with members of its own.
		/// </summary>
		private CustomerLoadSpan defaultCustomerOwner;
		public CustomerLoadSpan DefaultCustomerOwner
		{
			get
			{
				// Created with loadAllProperties false and this span passed as its instantiating
				// span; the copy constructor may instead store a clone directly in the field.
				if (this.defaultCustomerOwner == null)
					{ this.defaultCustomerOwner = new CustomerLoadSpan(false, this); }
				return this.defaultCustomerOwner;
			}

		}

		private SupportRepresentativeLoadSpan defaultRepOwner;
		public SupportRepresentativeLoadSpan DefaultRepOwner
		{
			get
			{
				if (this.defaultRepOwner == null)
					{ this.defaultRepOwner = new SupportRepresentativeLoadSpan(false, this); }
				return this.defaultRepOwner;
			}

		}

		private ConfigurationItemTypeLoadSpan defaultConfigurationItemType;
		public ConfigurationItemTypeLoadSpan DefaultConfigurationItemType
		{
			get
			{
				if (this.defaultConfigurationItemType == null)
					{ this.defaultConfigurationItemType = new ConfigurationItemTypeLoadSpan(false, this); }
				return this.defaultConfigurationItemType;
			}

		}

		private ConfigurationItemStatusLoadSpan defaultConfigurationItemStatus;
		public ConfigurationItemStatusLoadSpan DefaultConfigurationItemStatus
		{
			get
			{
				if (this.defaultConfigurationItemStatus == null)
					{ this.defaultConfigurationItemStatus = new ConfigurationItemStatusLoadSpan(false, this); }
				return this.defaultConfigurationItemStatus;
			}

		}
		#endregion



		#region Constructors
		/// <summary>
		/// Copy constructor: starts as a fresh span with loadAllProperties false and no
		/// instantiating span, then copies from the source member by member. A null source throws
		/// on the first member access.
		/// </summary>
		protected ConfigurationItemIntegrationDefinitionLoadSpanBase(ConfigurationItemIntegrationDefinitionLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Only Load flags are copied for the span itself and its 27 scalar members; their
			// State values are not carried over.
			this.Load = loadSpan.Load;
			// Assigning through the getters creates each member on this copy before its flag is
			// set, and on the source before its flag is read.
			Label.Load = loadSpan.Label.Load;
			ConnectionString.Load = loadSpan.ConnectionString.Load;
			WindowsAuthentication.Load = loadSpan.WindowsAuthentication.Load;
			SQLQuery.Load = loadSpan.SQLQuery.Load;
			User.Load = loadSpan.User.Load;
			Password.Load = loadSpan.Password.Load;
			ConfigurationItemNameColumn.Load = loadSpan.ConfigurationItemNameColumn.Load;
			MapConfigurationItemType.Load = loadSpan.MapConfigurationItemType.Load;
			ConfigurationItemTypeColumn.Load = loadSpan.ConfigurationItemTypeColumn.Load;
			CreateType.Load = loadSpan.CreateType.Load;
			MapConfigurationItemStatus.Load = loadSpan.MapConfigurationItemStatus.Load;
			ConfigurationItemStatusColumn.Load = loadSpan.ConfigurationItemStatusColumn.Load;
			CreateStatus.Load = loadSpan.CreateStatus.Load;
			MapOwner.Load = loadSpan.MapOwner.Load;
			OwnerFirstNameColumn.Load = loadSpan.OwnerFirstNameColumn.Load;
			OwnerLastNameColumn.Load = loadSpan.OwnerLastNameColumn.Load;
			OwnerEmailColumn.Load = loadSpan.OwnerEmailColumn.Load;
			CreateCustomerOwner.Load = loadSpan.CreateCustomerOwner.Load;
			MappedColumns.Load = loadSpan.MappedColumns.Load;
			MappedCustomFieldColumns.Load = loadSpan.MappedCustomFieldColumns.Load;
			Active.Load = loadSpan.Active.Load;
			AgentThreshold.Load = loadSpan.AgentThreshold.Load;
			DateTimeLastSync.Load = loadSpan.DateTimeLastSync.Load;
			OverrideSchedule.Load = loadSpan.OverrideSchedule.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			SyncFields.Load = loadSpan.SyncFields.Load;
			MapOwnerType.Load = loadSpan.MapOwnerType.Load;
			// A nested span is cloned only when it is requested in the source; otherwise the field
			// stays null and the getter later makes a fresh one. Reading
			// loadSpan.DefaultCustomerOwner here creates that nested span on the source if it had
			// none, so copying can allocate members on the source too.
			if (loadSpan.DefaultCustomerOwner.Load)
				this.defaultCustomerOwner = new CustomerLoadSpan(loadSpan.DefaultCustomerOwner);
			if (loadSpan.DefaultRepOwner.Load)
				this.defaultRepOwner = new SupportRepresentativeLoadSpan(loadSpan.DefaultRepOwner);
			if (loadSpan.DefaultConfigurationItemType.Load)
				this.defaultConfigurationItemType = new ConfigurationItemTypeLoadSpan(loadSpan.DefaultConfigurationItemType);
			if (loadSpan.DefaultConfigurationItemStatus.Load)
				this.defaultConfigurationItemStatus = new ConfigurationItemStatusLoadSpan(loadSpan.DefaultConfigurationItemStatus);
		}

		/// <summary>
		/// Leaves every backing field null, so members appear only as they are read; this is also
		/// the first step of the copy constructor.
		/// </summary>
		protected ConfigurationItemIntegrationDefinitionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion




		/// <summary>
		/// True as soon as any of the 31 members has Load set; the derived class's override returns
		/// this unchanged.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// The || chain stops at the first set flag, and members past that point are
				// neither read nor created. Example: with only MapOwnerType set, the first 27
				// terms are evaluated and the four nested getters never run.
				return Label.Load
						|| ConnectionString.Load
						|| WindowsAuthentication.Load
						|| SQLQuery.Load
						|| User.Load
						|| Password.Load
						|| ConfigurationItemNameColumn.Load
						|| MapConfigurationItemType.Load
						|| ConfigurationItemTypeColumn.Load
						|| CreateType.Load
						|| MapConfigurationItemStatus.Load
						|| ConfigurationItemStatusColumn.Load
						|| CreateStatus.Load
						|| MapOwner.Load
						|| OwnerFirstNameColumn.Load
						|| OwnerLastNameColumn.Load
						|| OwnerEmailColumn.Load
						|| CreateCustomerOwner.Load
						|| MappedColumns.Load
						|| MappedCustomFieldColumns.Load
						|| Active.Load
						|| AgentThreshold.Load
						|| DateTimeLastSync.Load
						|| OverrideSchedule.Load
						|| PendingDeletion.Load
						|| SyncFields.Load
						|| MapOwnerType.Load
						|| DefaultCustomerOwner.Load
						|| DefaultRepOwner.Load
						|| DefaultConfigurationItemType.Load
						|| DefaultConfigurationItemStatus.Load;
			}
		}

		#region IDirtyable Members



		/// <summary>
		/// True when any member's State equals LoadSpanState.Dirty; it is internal, and the derived
		/// class exposes it publicly as IsDirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// Uses the same member order and short-circuit as LoadProperties, so with Label
				// dirty only Label is inspected, and when nothing is dirty all 31 getters run.
				return Label.State.Equals(LoadSpanState.Dirty)
						|| ConnectionString.State.Equals(LoadSpanState.Dirty)
						|| WindowsAuthentication.State.Equals(LoadSpanState.Dirty)
						|| SQLQuery.State.Equals(LoadSpanState.Dirty)
						|| User.State.Equals(LoadSpanState.Dirty)
						|| Password.State.Equals(LoadSpanState.Dirty)
						|| ConfigurationItemNameColumn.State.Equals(LoadSpanState.Dirty)
						|| MapConfigurationItemType.State.Equals(LoadSpanState.Dirty)
						|| ConfigurationItemTypeColumn.State.Equals(LoadSpanState.Dirty)
						|| CreateType.State.Equals(LoadSpanState.Dirty)
						|| MapConfigurationItemStatus.State.Equals(LoadSpanState.Dirty)
						|| ConfigurationItemStatusColumn.State.Equals(LoadSpanState.Dirty)
						|| CreateStatus.State.Equals(LoadSpanState.Dirty)
						|| MapOwner.State.Equals(LoadSpanState.Dirty)
						|| OwnerFirstNameColumn.State.Equals(LoadSpanState.Dirty)
						|| OwnerLastNameColumn.State.Equals(LoadSpanState.Dirty)
						|| OwnerEmailColumn.State.Equals(LoadSpanState.Dirty)
						|| CreateCustomerOwner.State.Equals(LoadSpanState.Dirty)
						|| MappedColumns.State.Equals(LoadSpanState.Dirty)
						|| MappedCustomFieldColumns.State.Equals(LoadSpanState.Dirty)
						|| Active.State.Equals(LoadSpanState.Dirty)
						|| AgentThreshold.State.Equals(LoadSpanState.Dirty)
						|| DateTimeLastSync.State.Equals(LoadSpanState.Dirty)
						|| OverrideSchedule.State.Equals(LoadSpanState.Dirty)
						|| PendingDeletion.State.Equals(LoadSpanState.Dirty)
						|| SyncFields.State.Equals(LoadSpanState.Dirty)
						|| MapOwnerType.State.Equals(LoadSpanState.Dirty)
						|| DefaultCustomerOwner.State.Equals(LoadSpanState.Dirty)
						|| DefaultRepOwner.State.Equals(LoadSpanState.Dirty)
						|| DefaultConfigurationItemType.State.Equals(LoadSpanState.Dirty)
						|| DefaultConfigurationItemStatus.State.Equals(LoadSpanState.Dirty);
			}
		}
		#endregion


		/// <summary>
		/// Folds another span of the derived type into this one; the derived class's override only
		/// calls back here. A null loadSpan throws on its first member access.
		/// </summary>
		internal virtual void Merge(ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// Load flags form a union: a member requested in either span stays requested, and
			// merging never clears a flag. Example: Label.Load false here and true in loadSpan
			// gives true; true here and false there stays true.
			Label.Load = Label.Load || loadSpan.Label.Load;
			ConnectionString.Load = ConnectionString.Load || loadSpan.ConnectionString.Load;
			WindowsAuthentication.Load = WindowsAuthentication.Load || loadSpan.WindowsAuthentication.Load;
			SQLQuery.Load = SQLQuery.Load || loadSpan.SQLQuery.Load;
			User.Load = User.Load || loadSpan.User.Load;
			Password.Load = Password.Load || loadSpan.Password.Load;
			ConfigurationItemNameColumn.Load = ConfigurationItemNameColumn.Load || loadSpan.ConfigurationItemNameColumn.Load;
			MapConfigurationItemType.Load = MapConfigurationItemType.Load || loadSpan.MapConfigurationItemType.Load;
			ConfigurationItemTypeColumn.Load = ConfigurationItemTypeColumn.Load || loadSpan.ConfigurationItemTypeColumn.Load;
			CreateType.Load = CreateType.Load || loadSpan.CreateType.Load;
			MapConfigurationItemStatus.Load = MapConfigurationItemStatus.Load || loadSpan.MapConfigurationItemStatus.Load;
			ConfigurationItemStatusColumn.Load = ConfigurationItemStatusColumn.Load || loadSpan.ConfigurationItemStatusColumn.Load;
			CreateStatus.Load = CreateStatus.Load || loadSpan.CreateStatus.Load;
			MapOwner.Load = MapOwner.Load || loadSpan.MapOwner.Load;
			OwnerFirstNameColumn.Load = OwnerFirstNameColumn.Load || loadSpan.OwnerFirstNameColumn.Load;
			OwnerLastNameColumn.Load = OwnerLastNameColumn.Load || loadSpan.OwnerLastNameColumn.Load;
			OwnerEmailColumn.Load = OwnerEmailColumn.Load || loadSpan.OwnerEmailColumn.Load;
			CreateCustomerOwner.Load = CreateCustomerOwner.Load || loadSpan.CreateCustomerOwner.Load;
			MappedColumns.Load = MappedColumns.Load || loadSpan.MappedColumns.Load;
			MappedCustomFieldColumns.Load = MappedCustomFieldColumns.Load || loadSpan.MappedCustomFieldColumns.Load;
			Active.Load = Active.Load || loadSpan.Active.Load;
			AgentThreshold.Load = AgentThreshold.Load || loadSpan.AgentThreshold.Load;
			DateTimeLastSync.Load = DateTimeLastSync.Load || loadSpan.DateTimeLastSync.Load;
			OverrideSchedule.Load = OverrideSchedule.Load || loadSpan.OverrideSchedule.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			SyncFields.Load = SyncFields.Load || loadSpan.SyncFields.Load;
			MapOwnerType.Load = MapOwnerType.Load || loadSpan.MapOwnerType.Load;
			// A nested span recurses only when the incoming nested span is requested; otherwise
			// this side's nested flags are left untouched. Reading these getters creates the
			// nested span on either side if it was missing.
			if (loadSpan.DefaultCustomerOwner.Load)
				DefaultCustomerOwner.Merge(loadSpan.DefaultCustomerOwner);
			if (loadSpan.DefaultRepOwner.Load)
				DefaultRepOwner.Merge(loadSpan.DefaultRepOwner);
			if (loadSpan.DefaultConfigurationItemType.Load)
				DefaultConfigurationItemType.Merge(loadSpan.DefaultConfigurationItemType);
			if (loadSpan.DefaultConfigurationItemStatus.Load)
				DefaultConfigurationItemStatus.Merge(loadSpan.DefaultConfigurationItemStatus);
			// Runs after all flags are merged. For every one of the 31 members, regardless of
			// Load, the incoming State is passed to SetState; unlike the Load union, this code
			// does not combine it with the current State.
			Label.SetState(loadSpan.Label.State);
			ConnectionString.SetState(loadSpan.ConnectionString.State);
			WindowsAuthentication.SetState(loadSpan.WindowsAuthentication.State);
			SQLQuery.SetState(loadSpan.SQLQuery.State);
			User.SetState(loadSpan.User.State);
			Password.SetState(loadSpan.Password.State);
			ConfigurationItemNameColumn.SetState(loadSpan.ConfigurationItemNameColumn.State);
			MapConfigurationItemType.SetState(loadSpan.MapConfigurationItemType.State);
			ConfigurationItemTypeColumn.SetState(loadSpan.ConfigurationItemTypeColumn.State);
			CreateType.SetState(loadSpan.CreateType.State);
			MapConfigurationItemStatus.SetState(loadSpan.MapConfigurationItemStatus.State);
			ConfigurationItemStatusColumn.SetState(loadSpan.ConfigurationItemStatusColumn.State);
			CreateStatus.SetState(loadSpan.CreateStatus.State);
			MapOwner.SetState(loadSpan.MapOwner.State);
			OwnerFirstNameColumn.SetState(loadSpan.OwnerFirstNameColumn.State);
			OwnerLastNameColumn.SetState(loadSpan.OwnerLastNameColumn.State);
			OwnerEmailColumn.SetState(loadSpan.OwnerEmailColumn.State);
			CreateCustomerOwner.SetState(loadSpan.CreateCustomerOwner.State);
			MappedColumns.SetState(loadSpan.MappedColumns.State);
			MappedCustomFieldColumns.SetState(loadSpan.MappedCustomFieldColumns.State);
			Active.SetState(loadSpan.Active.State);
			AgentThreshold.SetState(loadSpan.AgentThreshold.State);
			DateTimeLastSync.SetState(loadSpan.DateTimeLastSync.State);
			OverrideSchedule.SetState(loadSpan.OverrideSchedule.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			SyncFields.SetState(loadSpan.SyncFields.State);
			MapOwnerType.SetState(loadSpan.MapOwnerType.State);
			// Nested spans receive the incoming State here even when the recursive Merge above was
			// skipped.
			DefaultCustomerOwner.SetState(loadSpan.DefaultCustomerOwner.State);
			DefaultRepOwner.SetState(loadSpan.DefaultRepOwner.State);
			DefaultConfigurationItemType.SetState(loadSpan.DefaultConfigurationItemType.State);
			DefaultConfigurationItemStatus.SetState(loadSpan.DefaultConfigurationItemStatus.State);
		}


		/// <summary>
		/// Turns on Load for all 31 members but does not set the span's own Load. Each assignment
		/// goes through a getter, so afterwards every member is allocated and LoadProperties
		/// returns true at its first term, Label.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Label.Load = true;
			this.ConnectionString.Load = true;
			this.WindowsAuthentication.Load = true;
			this.SQLQuery.Load = true;
			this.User.Load = true;
			this.Password.Load = true;
			this.ConfigurationItemNameColumn.Load = true;
			this.MapConfigurationItemType.Load = true;
			this.ConfigurationItemTypeColumn.Load = true;
			this.CreateType.Load = true;
			this.MapConfigurationItemStatus.Load = true;
			this.ConfigurationItemStatusColumn.Load = true;
			this.CreateStatus.Load = true;
			this.MapOwner.Load = true;
			this.OwnerFirstNameColumn.Load = true;
			this.OwnerLastNameColumn.Load = true;
			this.OwnerEmailColumn.Load = true;
			this.CreateCustomerOwner.Load = true;
			this.MappedColumns.Load = true;
			this.MappedCustomFieldColumns.Load = true;
			this.Active.Load = true;
			this.AgentThreshold.Load = true;
			this.DateTimeLastSync.Load = true;
			this.OverrideSchedule.Load = true;
			this.PendingDeletion.Load = true;
			this.SyncFields.Load = true;
			this.MapOwnerType.Load = true;
			// For nested spans only their own Load flag is set; their LoadAllProperties is not
			// called, so the members inside them keep whatever flags they had.
			this.DefaultCustomerOwner.Load = true;
			this.DefaultRepOwner.Load = true;
			this.DefaultConfigurationItemType.Load = true;
			this.DefaultConfigurationItemStatus.Load = true;
		}
	}
}
