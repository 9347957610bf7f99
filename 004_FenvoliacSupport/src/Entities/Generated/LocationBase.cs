/*
 * Base entity for a location with a Name and a PendingDeletion flag, each tracked in a
 * LocationLoadSpan. Reading an Unloaded member of a persisted entity outside of loading calls
 * LocationService.Fill. Setters mark members Loaded while loading and Dirty on change, and names
 * are trimmed with null stored as empty.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class LocationBase: EntityBase
	{
		public LocationBase()
			: this(0)
		{
		}
		
		public LocationBase(int identifier)
			: this(identifier, null)
		{
		}
		
		public LocationBase(int identifier, LocationLoadSpan locationLoadSpan)
			: base(identifier)
		{
			if (locationLoadSpan == null)
			{
				loadSpan = new LocationLoadSpan(false);
			}
			else
			{
				loadSpan = new LocationLoadSpan(locationLoadSpan);
			}
		}
#region LoadSpan
		private LocationLoadSpan loadSpan;
		public LocationLoadSpan LoadSpan
		{
			// Never returns null; a missing span is recreated with false.
			get { if (loadSpan == null) { loadSpan = new LocationLoadSpan(false); } return loadSpan; }
		}
		internal void SetLoadSpan(LocationLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Has no related entities, so only the base behavior applies.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
#endregion //LoadSpan

#region Properties
		#region Name
        protected string name = string.Empty;
        public virtual string Name
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Name.Load)
					{
						LogLazyLoad();
						loadSpan.Name.Load = true;
					}
					// The cast throws InvalidCastException unless the runtime type is Location.
					Services.LocationService.Fill((Fenvolia.cSupport.Entities.Location) this);
				}
				return name;
			}
			set
			{
				this.VerifyIsEditable();
				// For example, null becomes "" and " Main Office " becomes "Main Office" before
				// comparison.
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == LoadSpanState.Unloaded || this.name != value2)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				this.name = value2;
			}
		}
		#endregion

		#region PendingDeletion
        /// <summary>
        /// A new location reports false until the flag is set.
        /// </summary>
        protected bool pendingDeletion = false;
        public virtual bool PendingDeletion
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						loadSpan.PendingDeletion.Load = true;
					}
					Services.LocationService.Fill((Fenvolia.cSupport.Entities.Location) this);
				}
				return pendingDeletion;
			}
			set
			{
				this.VerifyIsEditable();
				// A bool is stored as given. Assigning false to an Unloaded flag still marks it
				// Dirty, even though false matches the default.
				bool value2 = value;
				if (this.IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded || this.pendingDeletion != value2)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				this.pendingDeletion = value2;
			}
		}
		#endregion

#endregion //Properties
	}
}
