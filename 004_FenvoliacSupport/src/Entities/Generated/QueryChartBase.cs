/*
 * Abstract base for a query chart entity: it holds text columns, a title, numeric limits, flags,
 * enum settings and two related entities, and each field loads lazily under a load span. Each
 * getter checks whether the entity is neither loading nor new and its field's sub-span is still
 * Unloaded. If so, it sets that sub-span's Load flag once, logs the lazy load, calls
 * QueryChartService.Fill on the instance, and then returns the backing field. Each setter calls
 * VerifyIsEditable, normalizes strings, and marks the sub-span Loaded during loading, or Dirty
 * when the value changes or was never loaded. The Query and Author properties also give their
 * sub-span to the related entity and switch that entity to read-only, and SetReadOnly passes
 * read-only mode on to them.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// The base class for the <see cref="Fenvolia.cSupport.Entities.QueryChart"/> entity.
    /// </summary>
    public abstract class QueryChartBase : EntityBase
    {
        #region Constructors
        
        /// <summary>
        /// Constructs an empty instance of <see cref="Fenvolia.cSupport.Entities.QueryChartBase"/> 
        /// </summary>
        public QueryChartBase() : this( 0 ) {}

        /// <summary>
        /// Constructs an instance of <see cref="Fenvolia.cSupport.Entities.QueryChartBase"/> whose value 
        /// identifier is initialized to the passed in value.
        /// </summary>
        public QueryChartBase( int identifier ) : this( identifier, null ) {}
        
        #endregion

        #region Load Spans
        
        /// <summary>
        /// Constructs an instance of <see cref="Fenvolia.cSupport.Entities.QueryChartBase"/> whose value
        /// identifier and load span are initialized to the passed in values.
        /// </summary>
        public QueryChartBase( int identifier, Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan queryChartLoadSpan ) : base( identifier )
        {
            // The caller's span goes to the QueryChartLoadSpan constructor instead of being
            // stored, so this.loadSpan is always a new object and not the argument itself;
            // SetLoadSpan is the path that stores a span as given.
            if ( queryChartLoadSpan == null )
            {
                // With no span supplied, the instance starts from a span built with false, the
                // same construction the LoadSpan getter uses when the field is null.
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan( false );
            }
            else
            {
                // The null check above decides which QueryChartLoadSpan constructor runs; passing
                // null straight into the copying constructor is never attempted.
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan( queryChartLoadSpan );
            }
        }
		
		/// <summary>
		/// Gets the load span for the <see cref="Fenvolia.cSupport.Entities.QueryChart"/> entity.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan LoadSpan
		{
			// Every property below reads its sub-span through this getter, so the null check here
			// means those reads never see a null span.
			get
			{
				// The constructor always assigns the field and SetLoadSpan rejects null, so this
				// fallback matters only if the span is read before the constructor body has run.
				if ( this.loadSpan == null )
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan( false );
				}
				
				return this.loadSpan;
			}
		}
		
		/// <summary>
		/// Starts null and is assigned by the constructor. SetLoadSpan can later replace it with a
		/// span object that other code also holds.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan loadSpan = null;

        #endregion

#region Values
/// <summary>
/// String fields start as empty strings, and the setters store null as an empty string, so these
/// fields are not null.
/// </summary>
protected string countColumn = string.Empty;
protected string gaugeColumn = string.Empty;
protected string meFilterColumn = string.Empty;
protected string orderByColumn = string.Empty;
protected string title = string.Empty;
/// <summary>
/// Numeric fields start at zero. A getter on a new entity returns these defaults because IsNew
/// blocks the lazy fill.
/// </summary>
protected int top = 0;
protected int take = 0;
protected int maxGaugeValue = 0;
protected int chartType = 0;
/// <summary>
/// Boolean fields start false, and the setters store values without any conversion.
/// </summary>
protected bool isChart = false;
protected bool teamChart = false;
protected string gaugeColor = string.Empty;
protected bool isTotalGauge = false;
/// <summary>
/// Enum fields start as -1 cast to their enum type instead of the zero default; a fresh instance
/// reports this value until a setter or a fill assigns one.
/// </summary>
protected QueryEngineModule module = ( QueryEngineModule ) (-1);
protected DatePart datePart = ( DatePart ) (-1);
protected GaugeType gaugeType = ( GaugeType ) (-1);
protected ChartSortDirection sortDirection = ( ChartSortDirection ) (-1);
/// <summary>
/// Related entities start null. The Query and Author getters replace a null with a read-only
/// placeholder, so those getters do not return null.
/// </summary>
protected Query query = null;
protected SupportRepresentative author = null;
#endregion

		#region CountColumn Property
		
		/// <summary>
        /// Gets or sets the value of the 'count_column' field.
        /// </summary>
		public virtual string CountColumn
		{
			get
			{
				// All three conditions must hold before storage is touched. During loading the
				// fill is already in progress, a new entity has nothing stored, and a Loaded or
				// Dirty sub-span already holds its value.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.CountColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					// The Load flag is set and logged only the first time. If the state is still
					// Unloaded after Fill, later reads call Fill again but do not log again.
					if ( !this.LoadSpan.CountColumn.Load )
					{
						this.LogLazyLoad();
						// This writes through the field instead of the LoadSpan property; the
						// field is not null here because the condition above already went through
						// the LoadSpan getter.
						this.loadSpan.CountColumn.Load = true;
					}
					
					// The instance is cast to QueryChart, so the runtime type must be QueryChart
					// or derive from it. If Fill assigns CountColumn through the setter while
					// IsLoading is true, the sub-span becomes Loaded and later reads skip this
					// call.
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				// Returns the backing field whether or not a fill ran, so a new entity gets its
				// default or its last assigned value.
				return this.countColumn;
			}
			set
			{
				// Runs before any value or state change, so if it throws, both the field and its
				// sub-span state are left untouched.
				this.VerifyIsEditable();
                
				// Null becomes an empty string and other values are trimmed; for example, "  Total
				// " is stored as "Total", and the change check below compares the trimmed form.
				string value_trimmed = value == null ? string.Empty : value.Trim();
				if ( this.IsLoading )
				{
					// Values written by the loader mark the sub-span Loaded whatever the old value
					// was, so they are not recorded as edits.
					this.LoadSpan.CountColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Marks Dirty when the stored value was never loaded, even if the new value
					// happens to match, or when the trimmed value differs. With a Loaded "Total",
					// setting " Total " changes nothing, while "Count" makes it Dirty. Setting the
					// original value back does not clear Dirty, because this setter never lowers
					// the state.
					if ( this.LoadSpan.CountColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.countColumn != value_trimmed )
					{
						this.LoadSpan.CountColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				// The value is stored after the state update in every branch, including the
				// loading branch.
				this.countColumn = value_trimmed;
			}
		}
		
		#endregion	
		#region GaugeColumn Property
		
		/// <summary>
        /// Gets or sets the value of the 'gauge_column' field.
        /// </summary>
		public virtual string GaugeColumn
		{
			get
			{
				// The same lazy fill as CountColumn; it checks only the GaugeColumn sub-span, so
				// another field's Loaded state does not prevent this call.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.GaugeColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.GaugeColumn.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.GaugeColumn.Load = true;
					}
					
					// One Fill call for the whole entity serves this property; the getter reads
					// the field afterwards and does not check whether the fill set it.
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.gaugeColumn;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Trimmed like the other string columns, so a null or all-space gauge column is
				// stored as an empty string.
				string value_trimmed = value == null ? string.Empty : value.Trim();
				if ( this.IsLoading )
				{
					this.LoadSpan.GaugeColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// An Unloaded sub-span always becomes Dirty on assignment, so setting a column
					// on an existing chart before reading it still marks that column changed.
					if ( this.LoadSpan.GaugeColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.gaugeColumn != value_trimmed )
					{
						this.LoadSpan.GaugeColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.gaugeColumn = value_trimmed;
			}
		}
		
		#endregion	
		#region MeFilterColumn Property
		
		/// <summary>
        /// Gets or sets the value of the 'me_filter_column' field.
        /// </summary>
		public virtual string MeFilterColumn
		{
			get
			{
				// Lazy fill for MeFilterColumn follows the same three-condition check, with this
				// field's own sub-span state.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.MeFilterColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.MeFilterColumn.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.MeFilterColumn.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.meFilterColumn;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Null becomes an empty string and the value is trimmed before the comparison and
				// the store.
				string value_trimmed = value == null ? string.Empty : value.Trim();
				if ( this.IsLoading )
				{
					this.LoadSpan.MeFilterColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.MeFilterColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.meFilterColumn != value_trimmed )
					{
						this.LoadSpan.MeFilterColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.meFilterColumn = value_trimmed;
			}
		}
		
		#endregion	
		#region OrderByColumn Property
		
		/// <summary>
        /// Gets or sets the value of the 'order_by_column' field.
        /// </summary>
		public virtual string OrderByColumn
		{
			get
			{
				// Same lazy fill pattern, keyed on the OrderByColumn sub-span.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.OrderByColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.OrderByColumn.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.OrderByColumn.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.orderByColumn;
			}
			set
			{
				this.VerifyIsEditable();
                
				// The order-by column is trimmed like the other text columns; no other
				// normalization or validation is done here.
				string value_trimmed = value == null ? string.Empty : value.Trim();
				if ( this.IsLoading )
				{
					this.LoadSpan.OrderByColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.OrderByColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.orderByColumn != value_trimmed )
					{
						this.LoadSpan.OrderByColumn.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.orderByColumn = value_trimmed;
			}
		}
		
		#endregion	
		#region Title Property
		
		/// <summary>
        /// Gets or sets the value of the 'title' field.
        /// </summary>
		public virtual string Title
		{
			get
			{
				// Title follows the same lazy fill; a new entity returns the empty-string default
				// without calling the service.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Title.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.Title.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.title;
			}
			set
			{
				this.VerifyIsEditable();
                
				// A title of "  Weekly  " is stored and compared as "Weekly".
				string value_trimmed = value == null ? string.Empty : value.Trim();
				if ( this.IsLoading )
				{
					this.LoadSpan.Title.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.title != value_trimmed )
					{
						this.LoadSpan.Title.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.title = value_trimmed;
			}
		}
		
		#endregion	
		#region Top Property
		
		/// <summary>
        /// Gets or sets the value of the 'top' field.
        /// </summary>
		public virtual int Top
		{
			get
			{
				// Same lazy fill for Top; until a fill or setter assigns it, an existing entity
				// can still hold the zero default in its field.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Top.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Top.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.Top.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.top;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Integers are not normalized; the variable keeps the shared setter layout and
				// simply copies the value.
				int value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.Top.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// With Top Loaded at 10, setting 10 leaves the state as it is, while setting 0
					// marks it Dirty; no range check is made, so negative values are stored too.
					if ( this.LoadSpan.Top.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.top != value_trimmed )
					{
						this.LoadSpan.Top.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.top = value_trimmed;
			}
		}
		
		#endregion	
		#region Take Property
		
		/// <summary>
        /// Gets or sets the value of the 'take' field.
        /// </summary>
		public virtual int Take
		{
			get
			{
				// Same lazy fill, keyed on the Take sub-span.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Take.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Take.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.Take.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.take;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Take is stored without a range check or any link to Top; each has its own
				// sub-span and change check.
				int value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.Take.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.Take.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.take != value_trimmed )
					{
						this.LoadSpan.Take.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.take = value_trimmed;
			}
		}
		
		#endregion	
		#region MaxGaugeValue Property
		
		/// <summary>
        /// Gets or sets the value of the 'max_gauge_value' field.
        /// </summary>
		public virtual int MaxGaugeValue
		{
			get
			{
				// Same lazy fill pattern for MaxGaugeValue.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.MaxGaugeValue.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.MaxGaugeValue.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.MaxGaugeValue.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.maxGaugeValue;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Copied unchanged; no bounds are enforced against any other gauge setting.
				int value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.MaxGaugeValue.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.MaxGaugeValue.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.maxGaugeValue != value_trimmed )
					{
						this.LoadSpan.MaxGaugeValue.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.maxGaugeValue = value_trimmed;
			}
		}
		
		#endregion	
		#region ChartType Property
		
		/// <summary>
        /// Gets or sets the value of the 'chart_type' field.
        /// </summary>
		public virtual int ChartType
		{
			get
			{
				// Same lazy fill for ChartType, which is held as a plain int, not an enum.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.ChartType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.ChartType.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.ChartType.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.chartType;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Any int is accepted and compared as given.
				int value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.ChartType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.ChartType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.chartType != value_trimmed )
					{
						this.LoadSpan.ChartType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.chartType = value_trimmed;
			}
		}
		
		#endregion	
		#region IsChart Property
		
		/// <summary>
        /// Gets or sets the value of the 'is_chart' field.
        /// </summary>
		public virtual bool IsChart
		{
			get
			{
				// Same lazy fill for IsChart.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.IsChart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.IsChart.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.IsChart.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.isChart;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Booleans are compared with != to decide Dirty; for example, setting true on a
				// Loaded false marks Dirty.
				bool value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.IsChart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.IsChart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.isChart != value_trimmed )
					{
						this.LoadSpan.IsChart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.isChart = value_trimmed;
			}
		}
		
		#endregion	
		#region TeamChart Property
		
		/// <summary>
        /// Gets or sets the value of the 'team_chart' field.
        /// </summary>
		public virtual bool TeamChart
		{
			get
			{
				// Same lazy fill for TeamChart, keyed on its own sub-span.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.TeamChart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.TeamChart.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.TeamChart.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.teamChart;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Stored unchanged; the change check follows the same rules as the other fields.
				bool value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.TeamChart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.TeamChart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.teamChart != value_trimmed )
					{
						this.LoadSpan.TeamChart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.teamChart = value_trimmed;
			}
		}
		
		#endregion	
		#region GaugeColor Property
		
		/// <summary>
        /// Gets or sets the value of the 'gauge_color' field.
        /// </summary>
		public virtual string GaugeColor
		{
			get
			{
				// Same lazy fill for GaugeColor.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.GaugeColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.GaugeColor.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.GaugeColor.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.gaugeColor;
			}
			set
			{
				this.VerifyIsEditable();
                
				// The colour text is only trimmed; its format is not checked here.
				string value_trimmed = value == null ? string.Empty : value.Trim();
				if ( this.IsLoading )
				{
					this.LoadSpan.GaugeColor.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.GaugeColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.gaugeColor != value_trimmed )
					{
						this.LoadSpan.GaugeColor.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.gaugeColor = value_trimmed;
			}
		}
		
		#endregion	
		#region IsTotalGauge Property
		
		/// <summary>
        /// Gets or sets the value of the 'is_total_gauge' field.
        /// </summary>
		public virtual bool IsTotalGauge
		{
			get
			{
				// Same lazy fill for IsTotalGauge.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.IsTotalGauge.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.IsTotalGauge.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.IsTotalGauge.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.isTotalGauge;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Stored unchanged; on an Unloaded sub-span, assigning false still marks Dirty.
				bool value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.IsTotalGauge.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.IsTotalGauge.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.isTotalGauge != value_trimmed )
					{
						this.LoadSpan.IsTotalGauge.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.isTotalGauge = value_trimmed;
			}
		}
		
		#endregion	
		#region Module Property
		
		/// <summary>
        /// Gets or sets the value of the 'module' field.
        /// </summary>
		public virtual QueryEngineModule Module
		{
			get
			{
				// Same lazy fill for Module; a new entity returns the -1 cast default.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Module.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Module.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.Module.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.module;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Enum values are not validated, so any cast integer, including -1, is stored and
				// compared.
				QueryEngineModule value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.Module.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.Module.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.module != value_trimmed )
					{
						this.LoadSpan.Module.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.module = value_trimmed;
			}
		}
		
		#endregion	
		#region DatePart Property
		
		/// <summary>
        /// Gets or sets the value of the 'date_part' field.
        /// </summary>
		public virtual DatePart DatePart
		{
			get
			{
				// Same lazy fill for DatePart.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.DatePart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.DatePart.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.DatePart.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.datePart;
			}
			set
			{
				this.VerifyIsEditable();
                
				// As with Module, no check that the value is a defined member of the enum.
				DatePart value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.DatePart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.DatePart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.datePart != value_trimmed )
					{
						this.LoadSpan.DatePart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.datePart = value_trimmed;
			}
		}
		
		#endregion	
		#region GaugeType Property
		
		/// <summary>
        /// Gets or sets the value of the 'gauge_type' field.
        /// </summary>
		public virtual GaugeType GaugeType
		{
			get
			{
				// Same lazy fill for GaugeType.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.GaugeType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.GaugeType.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.GaugeType.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.gaugeType;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Stored as given; an undefined enum value is not rejected.
				GaugeType value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.GaugeType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.GaugeType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.gaugeType != value_trimmed )
					{
						this.LoadSpan.GaugeType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.gaugeType = value_trimmed;
			}
		}
		
		#endregion	
		#region SortDirection Property
		
		/// <summary>
        /// Gets or sets the value of the 'sort_direction' field.
        /// </summary>
		public virtual ChartSortDirection SortDirection
		{
			get
			{
				// Same lazy fill for SortDirection.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.SortDirection.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.SortDirection.Load )
					{
						this.LogLazyLoad();
						this.loadSpan.SortDirection.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
				
				return this.sortDirection;
			}
			set
			{
				this.VerifyIsEditable();
                
				// Compared and stored as given, with no validation.
				ChartSortDirection value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.SortDirection.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if ( this.LoadSpan.SortDirection.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.sortDirection != value_trimmed )
					{
						this.LoadSpan.SortDirection.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				this.sortDirection = value_trimmed;
			}
		}
		
		#endregion	
		#region Query Property

		/// <summary>
		/// Gets or sets the value of the <see cref="Fenvolia.cSupport.Entities.QueryChart.Query"/> property.
		/// </summary>
		/// <remarks>
		/// Represents the many-to-one relationship between <see cref="Fenvolia.cSupport.Entities.QueryChart"/> and <see cref="Fenvolia.cSupport.Entities.Query"/>.
		/// </remarks>
		public virtual Fenvolia.cSupport.Entities.Query Query
		{
			get
			{
				// The lazy fill for the related Query uses the Query sub-span of this chart's
				// span.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Query.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Query.Load )
					{
						this.LogLazyLoad();
						// This goes through the LoadSpan property, not the field as the scalar
						// getters do; the result is the same because the span already exists here.
						this.LoadSpan.Query.Load = true;
					}
					
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
                
				// If the fill left no Query, for a new entity or one with no related value, a
				// blank Query is created so callers do not receive null.
				if ( this.query == null )
				{
					// The placeholder's own span is merged into the chart's Query sub-span before
					// being replaced. After SetLoadSpan both would be the same object, so merging
					// afterwards would merge the sub-span with itself.
					this.query = new Fenvolia.cSupport.Entities.Query();
					this.LoadSpan.Query.Merge( this.query.LoadSpan );
					// From here the placeholder and the chart share one sub-span object, so the
					// placeholder's load state changes are seen through this chart's span.
					this.query.SetLoadSpan( this.LoadSpan.Query );
					// The placeholder is put in read-only mode like any assigned Query.
					this.query.SetReadOnly();
				}
                
				// Returns either the filled value, an earlier assigned value, or the placeholder
				// created above.
				return this.query;
			}
			set
			{
				// Checked before the Query is stored or changed, so a rejected edit leaves the
				// current related entity in place.
				this.VerifyIsEditable();
                
				// No conversion is made; the variable keeps the shared setter layout.
				Fenvolia.cSupport.Entities.Query value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.Query.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// The != compares Query references unless the Query type overloads the
					// operator, so assigning a different object with the same data still marks
					// Dirty.
					if ( this.LoadSpan.Query.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.query != value_trimmed )
					{
						this.LoadSpan.Query.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				// Null can be stored, but the next get replaces it with a read-only placeholder.
				this.query = value_trimmed;
				
				// Assigning a Query changes that object itself: it gets this chart's sub-span and
				// read-only mode, so the caller's object is no longer independent.
				if ( this.query != null )
				{
					// Load spans must match if an collection/value already exists.
					if ( (( object ) this.query.LoadSpan) != ( ( object ) this.LoadSpan.Query ) )
					{
						// If different, make a subset of this load span part of the related 
						// value. This will load anything of this load span into the value
						// that is not already loaded and set the value's load span to this
						// load span
						this.LoadSpan.Query.Merge( this.query.LoadSpan );
						// After this the reference check above is false for the same object, so
						// assigning it again skips the merge.
						this.query.SetLoadSpan( this.LoadSpan.Query );
					}
					// Read-only mode is set even when the spans already matched.
					this.query.SetReadOnly();
				}
			}
		}
		
		#endregion
		#region Author Property

		/// <summary>
		/// Gets or sets the value of the <see cref="Fenvolia.cSupport.Entities.QueryChart.Author"/> property.
		/// </summary>
		/// <remarks>
		/// Represents the many-to-one relationship between <see cref="Fenvolia.cSupport.Entities.QueryChart"/> and <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/>.
		/// </remarks>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative Author
		{
			get
			{
				// The lazy fill for Author uses the Author sub-span, the same way as Query.
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Author.Load )
					{
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}
					
					// Fill is called for the whole chart; the Author field is read after it and
					// replaced with a placeholder if it is still null.
					Fenvolia.cSupport.Services.QueryChartService.Fill( ( QueryChart ) this );
				}
                
				// If there is no Author after the fill, a blank SupportRepresentative is created,
				// merged, given the Author sub-span and made read-only, in the same order as for
				// Query.
				if ( this.author == null )
				{
					this.author = new Fenvolia.cSupport.Entities.SupportRepresentative();
					// The merge must come before SetLoadSpan, because afterwards the placeholder's
					// span is the chart's Author sub-span itself.
					this.LoadSpan.Author.Merge( this.author.LoadSpan );
					this.author.SetLoadSpan( this.LoadSpan.Author );
					// The placeholder is read-only, matching the mode that the setter gives any
					// assigned author.
					this.author.SetReadOnly();
				}
                
				// Returns the filled, assigned or placeholder author; this getter does not return
				// null.
				return this.author;
			}
			set
			{
				// Runs before the stored author or its state is touched.
				this.VerifyIsEditable();
                
				// The value is not converted; only the change check and the span handling below
				// apply.
				Fenvolia.cSupport.Entities.SupportRepresentative value_trimmed = value;
				if ( this.IsLoading )
				{
					this.LoadSpan.Author.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Reference comparison unless the type overloads !=, so an equal-valued but
					// different author object marks Dirty.
					if ( this.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||
						this.author != value_trimmed )
					{
						this.LoadSpan.Author.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				
				// Null can be stored here; the getter later replaces it with a placeholder.
				this.author = value_trimmed;
				
				// A non-null author gets its span set to this chart's Author sub-span and is put
				// in read-only mode, which changes the caller's object.
				if ( this.author != null )
				{
					// Load spans must match if an collection/value already exists.
					if ( (( object ) this.author.LoadSpan) != ( ( object ) this.LoadSpan.Author ) )
					{
						// If different, make a subset of this load span part of the related 
						// value. This will load anything of this load span into the value
						// that is not already loaded and set the value's load span to this
						// load span
						this.LoadSpan.Author.Merge( this.author.LoadSpan );
						// After this call, the author and the chart share one sub-span object, so
						// the merge is skipped if the same author is assigned again.
						this.author.SetLoadSpan( this.LoadSpan.Author );
					}
					// Applied whether or not the spans differed, so an assigned author always ends
					// in read-only mode.
					this.author.SetReadOnly();
				}
			}
		}
		
		#endregion

        /// <summary>
        /// Sets the underlying load span for the type. This is used primarily
        /// internally to merge different load spans.
        /// </summary>
        /// <param name="loadSpan">The load span to use.</param>
        internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.QueryChartLoadSpan loadSpan )
        {
            // Null is rejected with ArgumentNullException, so the field stays usable without the
            // LoadSpan getter's fallback.
            if ( loadSpan == null )
            {
                // The exception names the parameter so callers can tell which argument was null.
                throw new System.ArgumentNullException( "loadSpan" );
            }
            
            // The span is stored as given, not rebuilt as in the constructor, so any state change
            // through this entity is visible to every other holder of the same span.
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
			// The base class switches this entity first, and then read-only mode passes to the
			// related values.
			base.SetReadOnly();
			
            // Uses the backing fields, not the properties, so this triggers no lazy fill and
            // creates no placeholder; related values that are still null are skipped.
            if ( this.query != null ) this.query.SetReadOnly();
            // The author is handled like the query: only an author that is already present becomes
            // read-only.
            if ( this.author != null ) this.author.SetReadOnly();
		}
		#endregion
	}
}
