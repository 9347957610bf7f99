/*
 * Records which of an LDAP definition's fifteen scalar values should be loaded, each through a
 * LoadSpanProperty created on first access. There are no nested spans, so every operation is a
 * flat pass over the same fifteen properties in declaration order. A span is built empty or copied
 * from another span. Flags are then raised individually or all together by LoadAllProperties.
 * LoadProperties reports whether any flag is set, and IsBaseDirty reports whether any state is
 * Dirty. Merge ORs another span's flags into this one and then hands each of that span's states to
 * SetState.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    #region namespaces


    #endregion namespaces

    ///<summary>
    /// A class representing a LdapDefinition LoadSpan for populating LdapDefinition properties.
    ///</summary>
	public abstract class LdapDefinitionLoadSpanBase : LoadSpanBase
	{

		#region Private Fields

		/// <summary>
		/// Each field stays null until its getter first runs. Any code added here should go through
		/// the properties, because a direct field read can meet null.
		/// </summary>
		private LoadSpanProperty label;
		private LoadSpanProperty searchRoot;
		private LoadSpanProperty searchFilter;
		private LoadSpanProperty server;
		private LoadSpanProperty user;
		private LoadSpanProperty password;
		private LoadSpanProperty eudEnabled;
		private LoadSpanProperty active;
		private LoadSpanProperty agentThreshold;
		private LoadSpanProperty dateTimeLastSync;
		private LoadSpanProperty overrideSchedule;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty mappedColumns;
		private LoadSpanProperty useSsl;
		private LoadSpanProperty synchronizationRunning;

		#endregion Private Fields

		#region Constructors


		#region LdapDefinitionLoadSpan copy constructor
        ///<summary> Create a new LdapDefinitionLoadSpanBase by copying all properties of another LdapDefinitionLoadSpan.
        ///</summary>
		protected LdapDefinitionLoadSpanBase(LdapDefinitionLoadSpanBase loadSpan)
			: 
			this
			(
				false, 
				null
			)
		{
			// Chains to the two-argument constructor with false and no instantiating span, then
			// copies the span's own Load flag. Only Load flags are copied; states are not.
			this.Load = loadSpan.Load;

			// Copies the fifteen scalar flags one by one. Each getter creates its LoadSpanProperty
			// if it is missing, so after the copy both this span and the source hold all fifteen
			// objects.
			this.Label.Load = loadSpan.Label.Load;
			this.SearchRoot.Load = loadSpan.SearchRoot.Load;
			this.SearchFilter.Load = loadSpan.SearchFilter.Load;
			this.Server.Load = loadSpan.Server.Load;
			this.User.Load = loadSpan.User.Load;
			this.Password.Load = loadSpan.Password.Load;
			this.EudEnabled.Load = loadSpan.EudEnabled.Load;
			this.Active.Load = loadSpan.Active.Load;
			this.AgentThreshold.Load = loadSpan.AgentThreshold.Load;
			this.DateTimeLastSync.Load = loadSpan.DateTimeLastSync.Load;
			this.OverrideSchedule.Load = loadSpan.OverrideSchedule.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			this.MappedColumns.Load = loadSpan.MappedColumns.Load;
			this.UseSsl.Load = loadSpan.UseSsl.Load;
			this.SynchronizationRunning.Load = loadSpan.SynchronizationRunning.Load;
		}

		#endregion LdapDefinitionLoadSpan copy constructor


		#region LdapDefinition generated base constructor
        ///<summary> Create a new LdapDefinitionLoadSpanBase indicating whether or not all properties should be loaded.
        ///</summary>
		protected LdapDefinitionLoadSpanBase(
			bool loadAllProperties, 
			LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion LdapDefinition generated base constructor

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Every scalar getter follows the same pattern: on the first read it builds a
		/// LoadSpanProperty that refers back to this span, and it returns that same object on every
		/// later read.
		/// </summary>
		public LoadSpanProperty Label
		{
			get
			{
				if (this.label == null)
				{
					this.label = new LoadSpanProperty(this);
				}

				return this.label;
			}
		}

		public LoadSpanProperty SearchRoot
		{
			get
			{
				if (this.searchRoot == null)
				{
					this.searchRoot = new LoadSpanProperty(this);
				}

				return this.searchRoot;
			}
		}

		public LoadSpanProperty SearchFilter
		{
			get
			{
				if (this.searchFilter == null)
				{
					this.searchFilter = new LoadSpanProperty(this);
				}

				return this.searchFilter;
			}
		}

		public LoadSpanProperty Server
		{
			get
			{
				if (this.server == null)
				{
					this.server = new LoadSpanProperty(this);
				}

				return this.server;
			}
		}

		public LoadSpanProperty User
		{
			get
			{
				if (this.user == null)
				{
					this.user = new LoadSpanProperty(this);
				}

				return this.user;
			}
		}

		public LoadSpanProperty Password
		{
			get
			{
				if (this.password == null)
				{
					this.password = new LoadSpanProperty(this);
				}

				return this.password;
			}
		}

		public LoadSpanProperty EudEnabled
		{
			get
			{
				if (this.eudEnabled == null)
				{
					this.eudEnabled = new LoadSpanProperty(this);
				}

				return this.eudEnabled;
			}
		}

		public LoadSpanProperty Active
		{
			get
			{
				if (this.active == null)
				{
					this.active = new LoadSpanProperty(this);
				}

				return this.active;
			}
		}

		public LoadSpanProperty AgentThreshold
		{
			get
			{
				if (this.agentThreshold == null)
				{
					this.agentThreshold = new LoadSpanProperty(this);
				}

				return this.agentThreshold;
			}
		}

		public LoadSpanProperty DateTimeLastSync
		{
			get
			{
				if (this.dateTimeLastSync == null)
				{
					this.dateTimeLastSync = new LoadSpanProperty(this);
				}

				return this.dateTimeLastSync;
			}
		}

		public LoadSpanProperty OverrideSchedule
		{
			get
			{
				if (this.overrideSchedule == null)
				{
					this.overrideSchedule = new LoadSpanProperty(this);
				}

				return this.overrideSchedule;
			}
		}

		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (this.pendingDeletion == null)
				{
					this.pendingDeletion = new LoadSpanProperty(this);
				}

				return this.pendingDeletion;
			}
		}

		public LoadSpanProperty MappedColumns
		{
			get
			{
				if (this.mappedColumns == null)
				{
					this.mappedColumns = new LoadSpanProperty(this);
				}

				return this.mappedColumns;
			}
		}

		public LoadSpanProperty UseSsl
		{
			get
			{
				if (this.useSsl == null)
				{
					this.useSsl = new LoadSpanProperty(this);
				}

				return this.useSsl;
			}
		}

		public LoadSpanProperty SynchronizationRunning
		{
			get
			{
				if (this.synchronizationRunning == null)
				{
					this.synchronizationRunning = new LoadSpanProperty(this);
				}

				return this.synchronizationRunning;
			}
		}

		#endregion Properties

		#region Methods

		#region LoadProperties

		/// <summary>
		/// The OR short-circuits at the first true flag. For example, when only UseSsl.Load is set,
		/// the thirteen properties before it are read as false, UseSsl returns true, and
		/// SynchronizationRunning is never touched. With no flag set, all fifteen getters run and
		/// the result is false. The span's own Load flag plays no part.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return 
					this.Label.Load || 					this.SearchRoot.Load || 					this.SearchFilter.Load || 					this.Server.Load || 					this.User.Load || 					this.Password.Load || 					this.EudEnabled.Load || 					this.Active.Load || 					this.AgentThreshold.Load || 					this.DateTimeLastSync.Load || 					this.OverrideSchedule.Load || 					this.PendingDeletion.Load || 					this.MappedColumns.Load || 					this.UseSsl.Load || 					this.SynchronizationRunning.Load				;
			}
		}

		#endregion LoadProperties

		#region IsBaseDirty

		/// <summary>
		/// Returns true as soon as any property's State equals LoadSpanState.Dirty. If none does,
		/// all fifteen getters run, which creates any property objects that were still missing.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{	
				return 
					this.Label.State.Equals(LoadSpanState.Dirty) || 					this.SearchRoot.State.Equals(LoadSpanState.Dirty) || 					this.SearchFilter.State.Equals(LoadSpanState.Dirty) || 					this.Server.State.Equals(LoadSpanState.Dirty) || 					this.User.State.Equals(LoadSpanState.Dirty) || 					this.Password.State.Equals(LoadSpanState.Dirty) || 					this.EudEnabled.State.Equals(LoadSpanState.Dirty) || 					this.Active.State.Equals(LoadSpanState.Dirty) || 					this.AgentThreshold.State.Equals(LoadSpanState.Dirty) || 					this.DateTimeLastSync.State.Equals(LoadSpanState.Dirty) || 					this.OverrideSchedule.State.Equals(LoadSpanState.Dirty) || 					this.PendingDeletion.State.Equals(LoadSpanState.Dirty) || 					this.MappedColumns.State.Equals(LoadSpanState.Dirty) || 					this.UseSsl.State.Equals(LoadSpanState.Dirty) || 					this.SynchronizationRunning.State.Equals(LoadSpanState.Dirty)				;
			}
		}

		#endregion IsBaseDirty

		#region Merge

		/// <summary>
		/// Each flag becomes the OR of both spans. For example, if this span loads Label and Server
		/// and the incoming span loads Server and UseSsl, the result loads Label, Server and
		/// UseSsl. A flag already true is never cleared. A null loadSpan throws
		/// NullReferenceException at the first read.
		/// </summary>
		internal virtual void Merge(LdapDefinitionLoadSpan loadSpan)
		{
			this.Label.Load = this.Label.Load || loadSpan.Label.Load; 
			this.SearchRoot.Load = this.SearchRoot.Load || loadSpan.SearchRoot.Load; 
			this.SearchFilter.Load = this.SearchFilter.Load || loadSpan.SearchFilter.Load; 
			this.Server.Load = this.Server.Load || loadSpan.Server.Load; 
			this.User.Load = this.User.Load || loadSpan.User.Load; 
			this.Password.Load = this.Password.Load || loadSpan.Password.Load; 
			this.EudEnabled.Load = this.EudEnabled.Load || loadSpan.EudEnabled.Load; 
			this.Active.Load = this.Active.Load || loadSpan.Active.Load; 
			this.AgentThreshold.Load = this.AgentThreshold.Load || loadSpan.AgentThreshold.Load; 
			this.DateTimeLastSync.Load = this.DateTimeLastSync.Load || loadSpan.DateTimeLastSync.Load; 
			this.OverrideSchedule.Load = this.OverrideSchedule.Load || loadSpan.OverrideSchedule.Load; 
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load; 
			this.MappedColumns.Load = this.MappedColumns.Load || loadSpan.MappedColumns.Load; 
			this.UseSsl.Load = this.UseSsl.Load || loadSpan.UseSsl.Load; 
			this.SynchronizationRunning.Load = this.SynchronizationRunning.Load || loadSpan.SynchronizationRunning.Load; 

			// States are passed to SetState only after all fifteen flags are merged. This happens
			// for every property, whether or not either span marks it for loading.
			this.Label.SetState(loadSpan.Label.State); 
			this.SearchRoot.SetState(loadSpan.SearchRoot.State); 
			this.SearchFilter.SetState(loadSpan.SearchFilter.State); 
			this.Server.SetState(loadSpan.Server.State); 
			this.User.SetState(loadSpan.User.State); 
			this.Password.SetState(loadSpan.Password.State); 
			this.EudEnabled.SetState(loadSpan.EudEnabled.State); 
			this.Active.SetState(loadSpan.Active.State); 
			this.AgentThreshold.SetState(loadSpan.AgentThreshold.State); 
			this.DateTimeLastSync.SetState(loadSpan.DateTimeLastSync.State); 
			this.OverrideSchedule.SetState(loadSpan.OverrideSchedule.State); 
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State); 
			this.MappedColumns.SetState(loadSpan.MappedColumns.State); 
			this.UseSsl.SetState(loadSpan.UseSsl.State); 
			this.SynchronizationRunning.SetState(loadSpan.SynchronizationRunning.State); 		}

		#endregion Merge

		#region LoadAllProperties

		/// <summary>
		/// Switches on all fifteen Load flags. The span's own Load flag, which the copy constructor
		/// copies separately, is not set here.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Label.Load = true; 
			this.SearchRoot.Load = true; 
			this.SearchFilter.Load = true; 
			this.Server.Load = true; 
			this.User.Load = true; 
			this.Password.Load = true; 
			this.EudEnabled.Load = true; 
			this.Active.Load = true; 
			this.AgentThreshold.Load = true; 
			this.DateTimeLastSync.Load = true; 
			this.OverrideSchedule.Load = true; 
			this.PendingDeletion.Load = true; 
			this.MappedColumns.Load = true; 
			this.UseSsl.Load = true; 
			this.SynchronizationRunning.Load = true; 		}

		#endregion LoadAllProperties

		#endregion Methods
	}
}
