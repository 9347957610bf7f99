namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// The base class for the <see cref="Fenvolia.cSupport.Entities.RepGoal"/> entity.
    /// </summary>
    public abstract class RepGoalBase : EntityBase
    {
        #region Constructors
        
        /// <summary>
        /// Constructs an empty instance of <see cref="Fenvolia.cSupport.Entities.RepGoalBase"/> 
        /// </summary>
        public RepGoalBase() : this( 0 ) {}

        /// <summary>
        /// Constructs an instance of <see cref="Fenvolia.cSupport.Entities.RepGoalBase"/> whose value 
        /// identifier is initialized to the passed in value.
        /// </summary>
        public RepGoalBase( int identifier ) : this( identifier, null ) {}
        
        #endregion

        #region Load Spans
        
        /// <summary>
        /// Constructs an instance of <see cref="Fenvolia.cSupport.Entities.RepGoalBase"/> whose value
        /// identifier and load span are initialized to the passed in values.
        /// </summary>
        public RepGoalBase( int identifier, Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan repGoalLoadSpan ) : base( identifier )
        {
            // As for the chart, a passed span is used to build a new RepGoalLoadSpan and is not
            // itself kept. SetLoadSpan keeps the object it is given.
            if ( repGoalLoadSpan == null )
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan( false );
            }
            else
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan( repGoalLoadSpan );
            }
        }
		
		/// <summary>
		/// Gets the load span for the <see cref="Fenvolia.cSupport.Entities.RepGoal"/> entity.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan LoadSpan
		{
			get
			{
				if ( this.loadSpan == null )
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan( false );
				}
				
				return this.loadSpan;
			}
		}
		
		private Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan loadSpan = null;

        #endregion

#region Values
protected string goal = string.Empty;
/// <summary>
/// The dates start at DateTime.MinValue. DateTime equality compares ticks and ignores Kind, so
/// writing the same instant marked Local instead of Utc does not mark the field Dirty.
/// </summary>
protected System.DateTime createdDate = System.DateTime.MinValue;
protected System.DateTime deadlineDate = System.DateTime.MinValue;
protected System.DateTime actualFinishDate = System.DateTime.MinValue;
protected SupportRepresentative supportRepresentative = null;
#endregion

		#region Goal Property
		
		/// <summary>
        /// Gets or sets the value of the 'goal' field.
        /// </summary>
		public virtual string Goal
		{
			get
			{
				// Lazy loading happens only for a goal that is not new and not loading. Fill is
				// given the whole goal through a cast that throws if the runtime type is not
				// RepGoal.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Goal.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					// LogLazyLoad runs only on the first on-demand pull. Later reads that still
					// find the state Unloaded call Fill without logging.
					if ( !this.LoadSpan.Goal.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.Goal.Load = true;
					}
					
					Fenvolia.cSupport.Services.RepGoalService.Fill( ( RepGoal ) this );
				}
				
				return this.goal;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Null becomes empty and whitespace is trimmed. For example, writing "  Close 50
				// tickets " over "Close 50 tickets" counts as equal, and a read goal does not turn
				// Dirty.
				string value_trimmed = value == null ? string.Empty : value.Trim();
				// Writes during loading mark the field Loaded. Otherwise, any write while Unloaded
				// marks it Dirty, as does a trimmed value that differs.
				if ( this.IsLoading )
				{
					this.LoadSpan.Goal.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.Goal.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.goal != value_trimmed )
					{
						this.LoadSpan.Goal.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.goal = value_trimmed;
			}
		}
		
		#endregion	
		#region CreatedDate Property
		
		/// <summary>
        /// Gets or sets the value of the 'created_date' field.
        /// </summary>
		public virtual System.DateTime CreatedDate
		{
			get
			{
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.CreatedDate.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.RepGoalService.Fill( ( RepGoal ) this );
				}
				
				return this.createdDate;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Dates are stored as given. No order between the created, deadline and finish
				// dates is enforced here, and MinValue is accepted.
				System.DateTime value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.CreatedDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.createdDate != value_trimmed )
					{
						this.LoadSpan.CreatedDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.createdDate = value_trimmed;
			}
		}
		
		#endregion	
		#region DeadlineDate Property
		
		/// <summary>
        /// Gets or sets the value of the 'deadline_date' field.
        /// </summary>
		public virtual System.DateTime DeadlineDate
		{
			get
			{
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.DeadlineDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.DeadlineDate.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.DeadlineDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.RepGoalService.Fill( ( RepGoal ) this );
				}
				
				return this.deadlineDate;
			}
			set
			{
				this.VerifyIsEditable();
                
				System.DateTime value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.DeadlineDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.DeadlineDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.deadlineDate != value_trimmed )
					{
						this.LoadSpan.DeadlineDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.deadlineDate = value_trimmed;
			}
		}
		
		#endregion	
		#region ActualFinishDate Property
		
		/// <summary>
        /// Gets or sets the value of the 'actual_finish_date' field.
        /// </summary>
		public virtual System.DateTime ActualFinishDate
		{
			get
			{
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.ActualFinishDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.ActualFinishDate.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.ActualFinishDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.RepGoalService.Fill( ( RepGoal ) this );
				}
				
				return this.actualFinishDate;
			}
			set
			{
				this.VerifyIsEditable();
                
				System.DateTime value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.ActualFinishDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.ActualFinishDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.actualFinishDate != value_trimmed )
					{
						this.LoadSpan.ActualFinishDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.actualFinishDate = value_trimmed;
			}
		}
		
		#endregion	
		#region SupportRepresentative Property

		/// <summary>
		/// Gets or sets the value of the <see cref="Fenvolia.cSupport.Entities.RepGoal.SupportRepresentative"/> property.
		/// </summary>
		/// <remarks>
		/// Represents the many-to-one relationship between <see cref="Fenvolia.cSupport.Entities.RepGoal"/> and <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/>.
		/// </remarks>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative SupportRepresentative
		{
			get
			{
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.SupportRepresentative.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.SupportRepresentative.Load )
					{
						this.LogLazyLoad();
						this.LoadSpan.SupportRepresentative.Load = true;
					}
					
					Fenvolia.cSupport.Services.RepGoalService.Fill( ( RepGoal ) this );
				}
                
				// This never returns null. An empty read-only SupportRepresentative is created and
				// kept, so later reads get the same instance.
				if ( this.supportRepresentative == null )
				{
					this.supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative();
					// Merge runs before SetLoadSpan so the placeholder's own span is read before
					// it is switched to this goal's part.
					this.LoadSpan.SupportRepresentative.Merge( this.supportRepresentative.LoadSpan );
					this.supportRepresentative.SetLoadSpan( this.LoadSpan.SupportRepresentative );
					this.supportRepresentative.SetReadOnly();
				}
                
				return this.supportRepresentative;
			}
			set
			{
				this.VerifyIsEditable();
                
				Fenvolia.cSupport.Entities.SupportRepresentative value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.SupportRepresentative.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.SupportRepresentative.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.supportRepresentative != value_trimmed )
					{
						this.LoadSpan.SupportRepresentative.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				// A null write clears the field, but the next get substitutes a placeholder.
				this.supportRepresentative = value_trimmed;
				
				// The object casts force a reference check, so an entity already sharing this span
				// is not merged again. SetReadOnly still runs every time.
				if ( this.supportRepresentative != null )
				{
					// Load spans must match if an collection/value already exists.
					if ( (( object ) this.supportRepresentative.LoadSpan) != ( ( object ) this.LoadSpan.SupportRepresentative ) )
					{
						// If different, make a subset of this load span part of the related 
						// value. This will load anything of this load span into the value
						// that is not already loaded and set the value's load span to this
						// load span
						this.LoadSpan.SupportRepresentative.Merge( this.supportRepresentative.LoadSpan );
						this.supportRepresentative.SetLoadSpan( this.LoadSpan.SupportRepresentative );
					}
					this.supportRepresentative.SetReadOnly();
				}
			}
		}
		
		#endregion

        /// <summary>
        /// Sets the underlying load span for the type. This is used primarily
        /// internally to merge different load spans.
        /// </summary>
        /// <param name="loadSpan">The load span to use.</param>
        internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.RepGoalLoadSpan loadSpan )
        {
            if ( loadSpan == null )
            {
                throw new System.ArgumentNullException( "loadSpan" );
            }
            
            // The object is kept as given, which lets a parent share its span with this goal. Null
            // was rejected above.
            this.loadSpan = loadSpan;
        }


		#region SetReadOnly
		/// <summary>
		/// Sets the instance to read only mode.
		/// </summary>
		/// <remarks>
		/// If the instance is not in read only mode, it will gain graph 
		/// (referenced values) and load span comparison abilies. This may 
		/// cause the instance to unload any fields and values that are not 
		/// referenced by or have the same load span as the argument.
		/// <para>
		/// In read only mode, changes INSIDE values are not impeded.
		/// </para>
		/// </remarks>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			
            // This uses the field, not the property, so no Fill runs and no placeholder is
            // created.
            if ( this.supportRepresentative != null ) this.supportRepresentative.SetReadOnly();
		}
		#endregion
	}
}
