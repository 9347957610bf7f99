using System;


using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for the urgency-and-impact mapping entity. Each field keeps its own load state. Lazy
	/// loads pass this entity to UrgencyImpactMappingService.Fill cast to UrgencyImpactMapping, so
	/// a different subclass fails with InvalidCastException on its first lazy read.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public abstract class UrgencyImpactMappingBase : EntityBase
	{
		#region Protected members

		/// <summary>
		/// True if this Urgency Impact Mapping has been marked for deletion
		/// </summary>
		protected bool pendingDeletion;

		/// <summary>
		/// Urgency link
		/// </summary>
		protected Urgency urgency;

		/// <summary>
		/// Impact link
		/// </summary>
		protected Impact impact;

		#endregion

		#region Private members

		private Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan loadSpan;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new Urgency Impact Mapping with all default attributes
		/// </summary>
		public UrgencyImpactMappingBase()
			: this(0)
		{
		}

		/// <summary>
		/// Creates a new Urgency Impact Mapping with all default attributes
		/// </summary>
		public UrgencyImpactMappingBase(int identifier)
			: this(identifier, null)
		{
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Incident Priority link
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentPriority priority = Fenvolia.cSupport.Entities.IncidentPriority.Null;

		#endregion

		#region Internal/Protected constructors

		/// <summary>
		/// Creates a new Urgency Impact Mapping with the specified data
		/// </summary>
		/// <param name="identifier">Urgency Impact Mapping Identify</param>
		/// <param name="urgencyImpactMappingLoadSpan">The Urgency Impact Mapping Load Span</param>
		public UrgencyImpactMappingBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan)
			: base(identifier)
		{
			// With no span given, the entity starts with a fresh span built with false. With one
			// given, it stores a new span built from it, not the caller's instance.
			if (urgencyImpactMappingLoadSpan == null)
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan(false);
			}
			else
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan(urgencyImpactMappingLoadSpan);
			}
		}

		#endregion

		#region Public properties

		public Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan LoadSpan
		{
			get 
			{
				// Recreates a missing span so the property getters can always read field states.
				if (loadSpan == null)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan(false);
				}
				return loadSpan;
			}
		}
		#region PendingDeletion

		/// <summary>
		/// The PendingDeletion property is a boolean representation of the 
		/// PENDING_DELETION column in the URGENCY_IMPACT_MAP table. True indicates 
		/// the row is pending deletion. Default value: false
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public bool PendingDeletion
		{
			get
			{
				// New entities and entities in the middle of a fill never lazy load, so a new
				// mapping reports false here until a value is set.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded)
				{
					// The lazy-load log entry is written only the first time this field is flagged
					// for loading. Later reads that still find it unloaded call Fill again without
					// logging.
					if (!LoadSpan.PendingDeletion.Load)
					{
						this.LogLazyLoad();
						loadSpan.PendingDeletion.Load = true;
					}
					Fenvolia.cSupport.Services.UrgencyImpactMappingService.Fill((UrgencyImpactMapping)this);
				}
				return this.pendingDeletion;
			}
			set
			{
				// The editable check runs before any value or state changes.
				this.VerifyIsEditable();

				bool val = value;

				// Values written during a fill count as Loaded, not Dirty, so they are not
				// recorded as changes to save.
				if (this.IsLoading)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded) ||
					((this.pendingDeletion != val)))
				{
					// Dirty when the field was never read, since there is no known value to
					// compare with, or when the value differs. Writing the same value to a loaded
					// field leaves its state alone.
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}

				this.pendingDeletion = val;
			}
		}

		#endregion
		#region Priority

		/// <summary>
		/// The Priority property is a IncidentPriority enumeration representing
		/// the PRIORITY column in the URGENCY_IMPACT_MAP. Default value: IncidentPriority.Unspecified
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public Fenvolia.cSupport.Entities.IncidentPriority Priority
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Priority.Load)
					{
						this.LogLazyLoad();
						loadSpan.Priority.Load = true;
					}
					Fenvolia.cSupport.Services.UrgencyImpactMappingService.Fill((UrgencyImpactMapping)this);
				}
				return this.priority;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.IncidentPriority val = value;

				if (this.IsLoading)
				{
					LoadSpan.Priority.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Priority.State == LoadSpanState.Unloaded) ||
					((this.priority != val)))
				{
					LoadSpan.Priority.SetState(LoadSpanState.Dirty);
				}

				this.priority = val;
			}
		}

		#endregion
		#region Urgency

		/// <summary>
		/// The Urgency property is a strongly-typed Urgency assigned to this 
		/// entity by way of the URGENCY_ID column. This column is reqired.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public Fenvolia.cSupport.Entities.Urgency Urgency
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Urgency.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Urgency.Load)
					{
						this.LogLazyLoad();
						LoadSpan.Urgency.Load = true;
					}
					Fenvolia.cSupport.Services.UrgencyImpactMappingService.Fill((UrgencyImpactMapping)this);
				}

				// A missing link is replaced by an empty, read-only Urgency bound to this entity's
				// Urgency span. The getter therefore never returns null, even after null was
				// assigned.
				if (this.urgency == null)
				{
					this.urgency = new Fenvolia.cSupport.Entities.Urgency();
					// Merge runs while the placeholder still holds its own span, before
					// SetLoadSpan replaces it.
					LoadSpan.Urgency.Merge(this.urgency.LoadSpan);
					this.urgency.SetLoadSpan(LoadSpan.Urgency);
					this.urgency.SetReadOnly();
				}

				return this.urgency;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.Urgency val = value;

				if (this.IsLoading)
				{
					LoadSpan.Urgency.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Urgency.State == LoadSpanState.Unloaded) ||
					((this.urgency != val)))
				{
					LoadSpan.Urgency.SetState(LoadSpanState.Dirty);
				}

				// Null is accepted here. The next read substitutes an empty placeholder.
				this.urgency = val;
				if (this.urgency != null)
				{
					// An assigned Urgency is rebound to this entity's Urgency span unless it
					// already shares it. It is then made read-only, and that also applies to the
					// caller's reference to the same object.
					if (this.urgency.LoadSpan != LoadSpan.Urgency)
					{
						LoadSpan.Urgency.Merge(this.urgency.LoadSpan);
						this.urgency.SetLoadSpan(LoadSpan.Urgency);
					}
					this.urgency.SetReadOnly();
				}
			}
		}

		#endregion
		#region Impact

		/// <summary>
		/// The Impact property is a strongly-typed Impact assigned to this 
		/// entity by way of the IMPACT_ID column. This column is reqired.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public Fenvolia.cSupport.Entities.Impact Impact
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Impact.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Impact.Load)
					{
						this.LogLazyLoad();
						LoadSpan.Impact.Load = true;
					}
					Fenvolia.cSupport.Services.UrgencyImpactMappingService.Fill((UrgencyImpactMapping)this);
				}

				// Same placeholder rule as Urgency, using the Impact span.
				if (this.impact == null)
				{
					this.impact = new Fenvolia.cSupport.Entities.Impact();
					LoadSpan.Impact.Merge(this.impact.LoadSpan);
					this.impact.SetLoadSpan(LoadSpan.Impact);
					this.impact.SetReadOnly();
				}

				return this.impact;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.Impact val = value;

				if (this.IsLoading)
				{
					LoadSpan.Impact.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Impact.State == LoadSpanState.Unloaded) ||
					((this.impact != val)))
				{
					LoadSpan.Impact.SetState(LoadSpanState.Dirty);
				}

				this.impact = val;
				// Same rebinding and read-only rule as Urgency.
				if (this.impact != null)
				{
					if (this.impact.LoadSpan != LoadSpan.Impact)
					{
						LoadSpan.Impact.Merge(this.impact.LoadSpan);
						this.impact.SetLoadSpan(LoadSpan.Impact);
					}
					this.impact.SetReadOnly();
				}
			}
		}

		#endregion
		#endregion
		#region Internal/Protected methods
		
		/// <summary>
		/// Unlike the constructor, this keeps the given span instance itself. Null throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			else
			{
				this.loadSpan = loadSpan;
			}
		}

		/// <summary>
		/// Only links already held in fields are made read-only. Reading the fields directly avoids
		/// triggering a lazy load.
		/// </summary>
		override internal void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.urgency != null) this.urgency.SetReadOnly();
			if (this.impact != null) this.impact.SetReadOnly();
		}
		#endregion
	}
}
#pragma warning restore 1591
