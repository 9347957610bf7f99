/*
 * Load span base for acknowledgments. It holds one load flag and state per field (RouteDate,
 * AcknowledgmentDate, LastWarningSentDate) and one nested span per relationship
 * (AcknowledgmentRep, AcknowledgmentIncident). Each property creates its object on first access,
 * so callers can set flags without null checks. Merge combines the requests of another span,
 * LoadProperties tells whether anything is requested, and IsBaseDirty tells whether anything has
 * changed.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class AcknowledgmentLoadSpanBase : LoadSpanBase
	{
		#region Construction
		/// <summary>
		/// Copies Load flags but not states. A relationship span is deep-copied only when
		/// requested; otherwise its field stays null, and the getter creates a fresh span on first
		/// use.
		/// </summary>
		protected AcknowledgmentLoadSpanBase(AcknowledgmentLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;

			RouteDate.Load = loadSpan.RouteDate.Load;
			AcknowledgmentDate.Load = loadSpan.AcknowledgmentDate.Load;
			LastWarningSentDate.Load = loadSpan.LastWarningSentDate.Load;
			if (loadSpan.AcknowledgmentRep.Load)
			{
				acknowledgmentRep = new SupportRepresentativeLoadSpan(loadSpan.AcknowledgmentRep);
			}
			if (loadSpan.AcknowledgmentIncident.Load)
			{
				acknowledgmentIncident = new IncidentLoadSpan(loadSpan.AcknowledgmentIncident);
			}
		}

		/// <summary>
		/// Passes loadAllProperties and the parent span to LoadSpanBase; the property objects are
		/// created lazily, not here.
		/// </summary>
		protected AcknowledgmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Each field property is created on first access, with this span as its owner.
		/// </summary>
		private LoadSpanProperty routeDate;
		public LoadSpanProperty RouteDate
		{
			get
			{
				if (routeDate == null)
				{
					routeDate = new LoadSpanProperty(this);
				}
				return routeDate;
			}
		}

		private LoadSpanProperty acknowledgmentDate;
		public LoadSpanProperty AcknowledgmentDate
		{
			get
			{
				if (acknowledgmentDate == null)
				{
					acknowledgmentDate = new LoadSpanProperty(this);
				}
				return acknowledgmentDate;
			}
		}

		private LoadSpanProperty lastWarningSentDate;
		public LoadSpanProperty LastWarningSentDate
		{
			get
			{
				if (lastWarningSentDate == null)
				{
					lastWarningSentDate = new LoadSpanProperty(this);
				}
				return lastWarningSentDate;
			}
		}
		#endregion

		#region Relationship Accessor Methods
		/// <summary>
		/// Nested spans created here receive this span as their instantiating span and start with
		/// loadAllProperties false.
		/// </summary>
		private SupportRepresentativeLoadSpan acknowledgmentRep;
		public SupportRepresentativeLoadSpan AcknowledgmentRep
		{
			get
			{
				if (acknowledgmentRep == null)
				{
					acknowledgmentRep = new SupportRepresentativeLoadSpan(false, this);
				}
				return acknowledgmentRep;
			}
		}

		private IncidentLoadSpan acknowledgmentIncident;
		public IncidentLoadSpan AcknowledgmentIncident
		{
			get
			{
				if (acknowledgmentIncident == null)
				{
					acknowledgmentIncident = new IncidentLoadSpan(false, this);
				}
				return acknowledgmentIncident;
			}
		}
		#endregion

		/// <summary>
		/// True when at least one field or relationship is requested. Reading it creates any
		/// property object not created yet.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return RouteDate.Load
					|| AcknowledgmentDate.Load
					|| LastWarningSentDate.Load
					|| AcknowledgmentRep.Load
					|| AcknowledgmentIncident.Load;
			}
		}

		/// <summary>
		/// True when any of the five members is in the Dirty state; no other state counts.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return RouteDate.State.Equals(LoadSpanState.Dirty)
					|| AcknowledgmentDate.State.Equals(LoadSpanState.Dirty)
					|| LastWarningSentDate.State.Equals(LoadSpanState.Dirty)
					|| AcknowledgmentRep.State.Equals(LoadSpanState.Dirty)
					|| AcknowledgmentIncident.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Load flags are OR-ed: for example, RouteDate false here and true in the argument ends
		/// true, and a true flag is never cleared. Nested spans merge only when the argument
		/// requests them. After the flags, the state of all five members is set from the argument.
		/// </summary>
		internal virtual void Merge(AcknowledgmentLoadSpan loadSpan)
		{
			RouteDate.Load = RouteDate.Load || loadSpan.RouteDate.Load;
			AcknowledgmentDate.Load = AcknowledgmentDate.Load || loadSpan.AcknowledgmentDate.Load;
			LastWarningSentDate.Load = LastWarningSentDate.Load || loadSpan.LastWarningSentDate.Load;
			if (loadSpan.AcknowledgmentRep.Load)
			{
				AcknowledgmentRep.Merge(loadSpan.AcknowledgmentRep);
			}
			if (loadSpan.AcknowledgmentIncident.Load)
			{
				AcknowledgmentIncident.Merge(loadSpan.AcknowledgmentIncident);
			}

			RouteDate.SetState(loadSpan.RouteDate.State);
			AcknowledgmentDate.SetState(loadSpan.AcknowledgmentDate.State);
			LastWarningSentDate.SetState(loadSpan.LastWarningSentDate.State);
			AcknowledgmentRep.SetState(loadSpan.AcknowledgmentRep.State);
			AcknowledgmentIncident.SetState(loadSpan.AcknowledgmentIncident.State);
		}

		/// <summary>
		/// Sets the flags on the three fields and on the two relationship spans themselves; the
		/// fields inside those nested spans are not touched here.
		/// </summary>
		public override void LoadAllProperties()
		{
			RouteDate.Load = true;
			AcknowledgmentDate.Load = true;
			LastWarningSentDate.Load = true;
			AcknowledgmentRep.Load = true;
			AcknowledgmentIncident.Load = true;
		}
	}
}
