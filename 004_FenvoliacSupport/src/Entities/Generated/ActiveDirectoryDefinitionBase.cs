/*
 * Generated base for an Active Directory definition that keeps each persisted value in a field and
 * tracks it through a matching element of an ActiveDirectoryDefinitionLoadSpan. Getters call
 * EnsureLoaded, which for a saved entity asks ActiveDirectoryDefinitionService to fill the object
 * when that value is not loaded yet. Setters log if the entity is read-only, normalise strings,
 * then call TrackAssignment before storing. The old value is therefore still available for the
 * change test, and the element ends up Loaded or Dirty.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base class holding the persisted, lazily loaded values of an Active Directory Definition.
	/// </summary>
	public abstract class ActiveDirectoryDefinitionBase : EntityBase
	{
		#region Member Variables

		protected string label = string.Empty;
		protected string searchRoot = string.Empty;
		protected string searchFilter = string.Empty;
		protected string user = string.Empty;
		protected string password = string.Empty;
		protected bool eudEnabled;
		protected bool active;
		protected int agentThreshold;
		protected DateTime dateTimeLastSync = DateTime.MinValue;
		protected bool overrideSchedule;
		protected bool pendingDeletion;
		protected bool synchronizeGroups;

		private ActiveDirectoryDefinitionLoadSpan loadSpan;

		#endregion

		#region Constructors and Destructors

		public ActiveDirectoryDefinitionBase() : this(0) { }

		public ActiveDirectoryDefinitionBase(int identifier) : this(identifier, null) { }

		public ActiveDirectoryDefinitionBase(int identifier, ActiveDirectoryDefinitionLoadSpan activeDirectoryDefinitionLoadSpan)
			: base(identifier)
		{
			// A null span is replaced by a new one built with false. A supplied span is passed to
			// a constructor rather than stored, so this object does not hold the caller's
			// instance.
			if (activeDirectoryDefinitionLoadSpan == null)
				loadSpan = new ActiveDirectoryDefinitionLoadSpan(false);
			else
				loadSpan = new ActiveDirectoryDefinitionLoadSpan(activeDirectoryDefinitionLoadSpan);
		}

		#endregion

		#region Public Properties

		public ActiveDirectoryDefinitionLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
					loadSpan = new ActiveDirectoryDefinitionLoadSpan(false);
				return loadSpan;
			}
		}

		public virtual string Label
		{
			get
			{
				EnsureLoaded(LoadSpan.Label);
				return label;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes an empty string and surrounding whitespace is trimmed, so " Sales "
				// is stored as "Sales". Assigning " Sales " when the label is already "Sales"
				// counts as unchanged.
				string newValue = value == null ? string.Empty : value.Trim();
				// The change test must run before the field is overwritten. Setters do not call
				// EnsureLoaded, so on an element that is not yet loaded the comparison is against
				// the field's default value; TrackAssignment therefore marks a NotLoaded element
				// Dirty regardless.
				TrackAssignment(LoadSpan.Label, label != newValue);
				label = newValue;
			}
		}

		public virtual string SearchRoot
		{
			get
			{
				EnsureLoaded(LoadSpan.SearchRoot);
				return searchRoot;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				TrackAssignment(LoadSpan.SearchRoot, searchRoot != newValue);
				searchRoot = newValue;
			}
		}

		public virtual string SearchFilter
		{
			get
			{
				EnsureLoaded(LoadSpan.SearchFilter);
				return searchFilter;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				TrackAssignment(LoadSpan.SearchFilter, searchFilter != newValue);
				searchFilter = newValue;
			}
		}

		public virtual string User
		{
			get
			{
				EnsureLoaded(LoadSpan.User);
				return user;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				TrackAssignment(LoadSpan.User, user != newValue);
				user = newValue;
			}
		}

		public virtual string Password
		{
			get
			{
				EnsureLoaded(LoadSpan.Password);
				return password;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				TrackAssignment(LoadSpan.Password, password != newValue);
				password = newValue;
			}
		}

		public virtual bool EudEnabled
		{
			get
			{
				EnsureLoaded(LoadSpan.EudEnabled);
				return eudEnabled;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.EudEnabled, eudEnabled != value);
				eudEnabled = value;
			}
		}

		public virtual bool Active
		{
			get
			{
				EnsureLoaded(LoadSpan.Active);
				return active;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.Active, active != value);
				active = value;
			}
		}

		public virtual int AgentThreshold
		{
			get
			{
				EnsureLoaded(LoadSpan.AgentThreshold);
				return agentThreshold;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.AgentThreshold, agentThreshold != value);
				agentThreshold = value;
			}
		}

		public virtual DateTime DateTimeLastSync
		{
			get
			{
				EnsureLoaded(LoadSpan.DateTimeLastSync);
				return dateTimeLastSync;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.DateTimeLastSync, dateTimeLastSync != value);
				dateTimeLastSync = value;
			}
		}

		public virtual bool OverrideSchedule
		{
			get
			{
				EnsureLoaded(LoadSpan.OverrideSchedule);
				return overrideSchedule;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.OverrideSchedule, overrideSchedule != value);
				overrideSchedule = value;
			}
		}

		public virtual bool PendingDeletion
		{
			get
			{
				EnsureLoaded(LoadSpan.PendingDeletion);
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.PendingDeletion, pendingDeletion != value);
				pendingDeletion = value;
			}
		}

		public virtual bool SynchronizeGroups
		{
			get
			{
				EnsureLoaded(LoadSpan.SynchronizeGroups);
				return synchronizeGroups;
			}
			set
			{
				VerifyIsEditable();
				TrackAssignment(LoadSpan.SynchronizeGroups, synchronizeGroups != value);
				synchronizeGroups = value;
			}
		}

		#endregion

		#region Internal Methods

		internal void SetLoadSpan(ActiveDirectoryDefinitionLoadSpan loadSpan)
		{
			if (loadSpan == null)
				throw new ArgumentNullException("loadSpan");

			// Unlike the constructor, this stores the given instance itself, so later changes to
			// that span object are seen by this entity.
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Loads the entity from the store when the given value has not been loaded yet.
		/// </summary>
		private void EnsureLoaded(LoadSpanElement element)
		{
			// Nothing is fetched while loading, for an entity whose identifier is 0, or when the
			// element's state is anything other than NotLoaded.
			if (!IsLoading && !IsNew && element.State == LoadSpanState.NotLoaded)
			{
				// An element whose Load flag is off was not requested up front. The access is
				// logged as an unexpected lazy load and the flag is turned on before filling.
				if (!element.Load)
				{
					LogLazyLoad();
					element.Load = true;
				}
				// The cast throws InvalidCastException for any subclass other than
				// ActiveDirectoryDefinition.
				ActiveDirectoryDefinitionService.Fill((ActiveDirectoryDefinition)this);
			}
		}

		/// <summary>
		/// Updates the state of the given value after it has been assigned.
		/// </summary>
		private void TrackAssignment(LoadSpanElement element, bool changed)
		{
			// During a load, every assignment marks its element Loaded. Otherwise an element
			// becomes Dirty when it was never loaded or the value differs. A loaded element
			// assigned an unchanged value keeps its state, so re-assigning the same value does not
			// make IsAuditableDirty report true.
			if (IsLoading)
				element.SetState(LoadSpanState.Loaded);
			else if (element.State == LoadSpanState.NotLoaded || changed)
				element.SetState(LoadSpanState.Dirty);
		}

		#endregion
	}
}
