/*
 * Keeps an acknowledgment's three dates, its representative and its incident, tracking a per-field
 * load state in an AcknowledgmentLoadSpan. Each getter on a saved entity that is not being loaded
 * calls AcknowledgmentService.Fill when the field is still Unloaded. Each setter marks the field
 * Loaded while loading, or Dirty when the field is Unloaded or its value changes. The two
 * reference properties share their sub-span with the child entity and make that child read-only.
 * Fill is called with this instance cast to Acknowledgment, so the runtime type must be
 * Acknowledgment or the cast throws.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// An acknowledgement generated on incidents
    /// </summary>
    public abstract class AcknowledgmentBase : EntityBase
    {
        #region Constructors

        /// <summary>
        /// Constructs the entity
        /// </summary>
        public AcknowledgmentBase() : this( 0 )
        {
        }

        /// <summary>
        /// Construtor the entity
        /// </summary>
        /// <param name="identifier">The new entity identifier</param>
        public AcknowledgmentBase( int identifier ) : this( identifier, null )
        { }

        /// <summary>
        /// Constructs the entity
        /// </summary>
        /// <param name="identifier">the new entity identifier</param>
        /// <param name="acknowledgmentLoadSpan">the load span to use for the entity</param>
        public AcknowledgmentBase( int identifier, AcknowledgmentLoadSpan acknowledgmentLoadSpan ) 
            : base( identifier )
        {
            // A null span gives a default span built with false, so the entity always starts with
            // a span of its own.
            if ( acknowledgmentLoadSpan == null )
            {
                loadSpan = new AcknowledgmentLoadSpan( false );
            }
            else
            {
                // A new span is built from the one passed, so the entity holds a different
                // instance from the caller's.
                loadSpan = new AcknowledgmentLoadSpan( acknowledgmentLoadSpan );
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// Each property below reads and updates its own sub-span in this object; SetLoadSpan can
        /// replace the whole object.
        /// </summary>
        private AcknowledgmentLoadSpan loadSpan;

        /// <summary>
        /// The date/time the incident is set to have an acknowlegment;
        /// determines if the acknowlegment comes up as late
        /// </summary>
        protected DateTime routeDate = DateTime.MinValue;

        /// <summary>
        /// The date/time the support representative acknowledged the incident
        /// </summary>
        protected DateTime acknowledgmentDate = DateTime.MinValue;

        /// <summary>
        /// The date/time the acknowledgement timed out, last used for warning resends
        /// </summary>
        protected DateTime lastWarningSentDate = DateTime.MinValue;

        /// <summary>
        /// The representative that acknowlege the incident
        /// </summary>
        protected SupportRepresentative acknowledgmentRep;

        /// <summary>
        /// The incident the acknowledgement was generated under
        /// </summary>
        protected Incident acknowledgmentIncident;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the load span for the entity
        /// </summary>
        public AcknowledgmentLoadSpan LoadSpan
        {
            get
            {
                // Falls back to a default span if the field is empty, so the property getters can
                // dereference LoadSpan without a null check.
                if ( loadSpan == null )
                {
                    loadSpan = new AcknowledgmentLoadSpan( false );
                }
                return loadSpan;
            }
        }

        /// <summary>
        /// Gets or sets the routeDate
        /// </summary>
        public virtual DateTime RouteDate
        {
            get
            {
                // Fill is skipped while loading, since Fill presumably sets these fields, and for
                // new entities, which have nothing saved to read.
                if ( !IsLoading && !IsNew && LoadSpan.RouteDate.State == LoadSpanState.Unloaded )
                {
                    // The Load flag is set only on the first lazy access, so LogLazyLoad runs once
                    // per field even if the field stays Unloaded and later reads call Fill again.
                    if ( !LoadSpan.RouteDate.Load )
                    {
                        LogLazyLoad();
                        loadSpan.RouteDate.Load = true;
                    }
                    // The value is read from the field after Fill returns, so the getter returns
                    // whatever Fill stored there.
                    AcknowledgmentService.Fill( (Acknowledgment)this );

                }
                return routeDate;
            }
            set
            {
                // Runs before any state change, so a rejected edit leaves both the value and its
                // load state unchanged.
                VerifyIsEditable();
                DateTime setValue = value;
                if ( IsLoading )
                {
                    // Values assigned during loading count as coming from the store, so they are
                    // marked Loaded, not Dirty.
                    LoadSpan.RouteDate.SetState( LoadSpanState.Loaded );
                }
                else
                {
                    // For example, with a loaded RouteDate of 9:00, setting 9:00 again leaves the
                    // state as it is and setting 10:00 marks it Dirty. A field still Unloaded is
                    // marked Dirty even when the value equals the DateTime.MinValue default.
                    if ( LoadSpan.RouteDate.State == LoadSpanState.Unloaded || routeDate != setValue )
                    {
                        LoadSpan.RouteDate.SetState( LoadSpanState.Dirty );
                    }
                }
                routeDate = setValue;
            }
        }

        /// <summary>
        /// Gets or sets the acknowledgmentDate
        /// </summary>
        public virtual DateTime AcknowledgmentDate
        {
            get
            {
                if ( !IsLoading && !IsNew && LoadSpan.AcknowledgmentDate.State == LoadSpanState.Unloaded )
                {
                    if ( !LoadSpan.AcknowledgmentDate.Load )
                    {
                        LogLazyLoad();
                        loadSpan.AcknowledgmentDate.Load = true;
                    }
                    AcknowledgmentService.Fill( (Acknowledgment)this );

                }
                return acknowledgmentDate;
            }
            set
            {
                VerifyIsEditable();
                DateTime setValue = value;
                if ( IsLoading )
                {
                    LoadSpan.AcknowledgmentDate.SetState( LoadSpanState.Loaded );
                }
                else
                {
                    // Applies the same rule as RouteDate: the field turns Dirty on any change, or
                    // on any assignment while Unloaded.
                    if ( LoadSpan.AcknowledgmentDate.State == LoadSpanState.Unloaded || acknowledgmentDate != setValue )
                    {
                        LoadSpan.AcknowledgmentDate.SetState( LoadSpanState.Dirty );
                    }
                }
                acknowledgmentDate = setValue;
            }
        }

        /// <summary>
        /// Gets or sets the lastWarningSentDate
        /// </summary>
        public virtual DateTime LastWarningSentDate
        {
            get
            {
                if ( !IsLoading && !IsNew && LoadSpan.LastWarningSentDate.State == LoadSpanState.Unloaded )
                {
                    if ( !LoadSpan.LastWarningSentDate.Load )
                    {
                        LogLazyLoad();
                        loadSpan.LastWarningSentDate.Load = true;
                    }
                    AcknowledgmentService.Fill( (Acknowledgment)this );

                }
                return lastWarningSentDate;
            }
            set
            {
                VerifyIsEditable();
                DateTime setValue = value;
                if ( IsLoading )
                {
                    LoadSpan.LastWarningSentDate.SetState( LoadSpanState.Loaded );
                }
                else
                {
                    // Applies the same Dirty rule to the warning date.
                    if ( LoadSpan.LastWarningSentDate.State == LoadSpanState.Unloaded || lastWarningSentDate != setValue )
                    {
                        LoadSpan.LastWarningSentDate.SetState( LoadSpanState.Dirty );
                    }
                }
                lastWarningSentDate = setValue;
            }
        }

        /// <summary>
        /// Gets or sets the acknowledgmentRep
        /// </summary>
        public virtual SupportRepresentative AcknowledgmentRep
        {
            get
            {
                if ( !IsLoading && !IsNew && LoadSpan.AcknowledgmentRep.State == LoadSpanState.Unloaded )
                {
                    if ( !LoadSpan.AcknowledgmentRep.Load )
                    {
                        LogLazyLoad();
                        LoadSpan.AcknowledgmentRep.Load = true;
                    }
                    AcknowledgmentService.Fill( (Acknowledgment)this );

                }
                // A null representative is replaced by an empty read-only placeholder, so this
                // getter does not return null, even after null was assigned.
                if ( acknowledgmentRep == null )
                {
                    acknowledgmentRep = new SupportRepresentative();
                    // The placeholder's span state is merged into this entity's sub-span first,
                    // and the placeholder then adopts that sub-span. The child's loading is then
                    // tracked by this entity.
                    LoadSpan.AcknowledgmentRep.Merge( acknowledgmentRep.LoadSpan );
                    acknowledgmentRep.SetLoadSpan( LoadSpan.AcknowledgmentRep );
                    // The placeholder is made read-only, so it cannot be used to edit a
                    // representative that does not exist.
                    acknowledgmentRep.SetReadOnly();
                }
                return acknowledgmentRep;
            }
            set
            {
                VerifyIsEditable();
                SupportRepresentative setValue = value;
                if ( IsLoading )
                {
                    LoadSpan.AcknowledgmentRep.SetState( LoadSpanState.Loaded );
                }
                else
                {
                    // References are compared with !=, so assigning a different instance marks the
                    // field Dirty even when it represents the same representative.
                    if ( LoadSpan.AcknowledgmentRep.State == LoadSpanState.Unloaded || acknowledgmentRep != setValue )
                    {
                        LoadSpan.AcknowledgmentRep.SetState( LoadSpanState.Dirty );
                    }
                }
                acknowledgmentRep = setValue;
                // A null value is stored as null and skipped here; the next read returns a new
                // placeholder.
                if ( acknowledgmentRep != null )
                {
                    // Merge and adoption happen only when the child does not already use this
                    // sub-span, so reassigning the same child does not merge the span into itself.
                    if ( acknowledgmentRep.LoadSpan != LoadSpan.AcknowledgmentRep )
                    {
                        LoadSpan.AcknowledgmentRep.Merge( acknowledgmentRep.LoadSpan );
                        acknowledgmentRep.SetLoadSpan( LoadSpan.AcknowledgmentRep );
                    }
                    // Any representative assigned here becomes read-only, including one the caller
                    // still holds elsewhere.
                    acknowledgmentRep.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Gets or sets the acknowledgmentIncident
        /// </summary>
        public virtual Incident AcknowledgmentIncident
        {
            get
            {
                if ( !IsLoading && !IsNew && LoadSpan.AcknowledgmentIncident.State == LoadSpanState.Unloaded )
                {
                    if ( !LoadSpan.AcknowledgmentIncident.Load )
                    {
                        LogLazyLoad();
                        LoadSpan.AcknowledgmentIncident.Load = true;
                    }
                    AcknowledgmentService.Fill( (Acknowledgment)this );

                }
                // This works like the representative getter: a missing incident becomes an empty
                // read-only Incident that shares the AcknowledgmentIncident sub-span.
                if ( acknowledgmentIncident == null )
                {
                    acknowledgmentIncident = new Incident();
                    LoadSpan.AcknowledgmentIncident.Merge( acknowledgmentIncident.LoadSpan );
                    acknowledgmentIncident.SetLoadSpan( LoadSpan.AcknowledgmentIncident );
                    acknowledgmentIncident.SetReadOnly();
                }
                return acknowledgmentIncident;
            }
            set
            {
                VerifyIsEditable();
                Incident setValue = value;
                if ( IsLoading )
                {
                    LoadSpan.AcknowledgmentIncident.SetState( LoadSpanState.Loaded );
                }
                else
                {
                    if ( LoadSpan.AcknowledgmentIncident.State == LoadSpanState.Unloaded || acknowledgmentIncident != setValue )
                    {
                        LoadSpan.AcknowledgmentIncident.SetState( LoadSpanState.Dirty );
                    }
                }
                acknowledgmentIncident = setValue;
                if ( acknowledgmentIncident != null )
                {
                    if ( acknowledgmentIncident.LoadSpan != LoadSpan.AcknowledgmentIncident )
                    {
                        LoadSpan.AcknowledgmentIncident.Merge( acknowledgmentIncident.LoadSpan );
                        acknowledgmentIncident.SetLoadSpan( LoadSpan.AcknowledgmentIncident );
                    }
                    // An incident assigned here is made read-only as well, whether or not its span
                    // was adopted.
                    acknowledgmentIncident.SetReadOnly();
                }
            }
        }
        #endregion


        /// <summary>
        /// A parent entity calls this to make this acknowledgment share the parent's sub-span, as
        /// this class does for its own children. The span passed in is stored as is, not rebuilt.
        /// </summary>
        internal void SetLoadSpan( AcknowledgmentLoadSpan loadSpan )
        {
            if ( loadSpan == null )
            {
                // Null is rejected because the getters and setters dereference the span without
                // checking for null.
                throw new ArgumentNullException( "loadSpan" );
            }
            this.loadSpan = loadSpan;
        }
        /// <summary>
        /// The base entity is locked first, then each child already held. A null child is skipped
        /// here, and the getters make later placeholders read-only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            if ( acknowledgmentRep != null )
            {
                acknowledgmentRep.SetReadOnly();
            }
            if ( acknowledgmentIncident != null )
            {
                acknowledgmentIncident.SetReadOnly();
            }
        }
    }
}
