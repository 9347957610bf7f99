/*
 * Records which parts of a dashboard to load: six scalar values tracked by LoadSpanProperty
 * objects and a nested support-representative span for its author. A span starts empty from the
 * two-argument constructor or is copied from another span. Callers then raise flags individually
 * or all together via LoadAllProperties. LoadProperties and IsBaseDirty each reduce the flags or
 * states to one boolean. Merge ORs another span's flags into this one, merges the author span when
 * the incoming author is marked, and then passes each incoming state to SetState.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    #region namespaces


    #endregion namespaces

    ///<summary>
    /// A class representing a NewDashboard LoadSpan for populating NewDashboard properties.
    ///</summary>
	public abstract class NewDashboardLoadSpanBase : LoadSpanBase
	{

		#region Private Fields

		/// <summary>
		/// Each field stays null until its getter first runs; code in this class always reaches
		/// them through the properties.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty teamDashboard;
		private LoadSpanProperty isViewTab;
		private LoadSpanProperty isDefault;
		private LoadSpanProperty dashboardLayout;
		private LoadSpanProperty repCount;
		/// <summary>
		/// The author span is null until the Author getter builds one linked to this span, or until
		/// the copy constructor copies the source's author.
		/// </summary>
		private SupportRepresentativeLoadSpan author;

		#endregion Private Fields

		#region Constructors


		#region NewDashboardLoadSpan copy constructor
        ///<summary> Create a new NewDashboardLoadSpanBase by copying all properties of another NewDashboardLoadSpan.
        ///</summary>
		protected NewDashboardLoadSpanBase(NewDashboardLoadSpanBase loadSpan)
			: 
			this
			(
				false, 
				null
			)
		{
			// Chains to the two-argument constructor with false and no instantiating span, then
			// copies the span's own Load flag and the six scalar flags. Each getter creates its
			// object if it is absent, on the source as well as here.
			this.Load = loadSpan.Load;

			this.Name.Load = loadSpan.Name.Load;
			this.TeamDashboard.Load = loadSpan.TeamDashboard.Load;
			this.IsViewTab.Load = loadSpan.IsViewTab.Load;
			this.IsDefault.Load = loadSpan.IsDefault.Load;
			this.DashboardLayout.Load = loadSpan.DashboardLayout.Load;
			this.RepCount.Load = loadSpan.RepCount.Load;

			// The author is copied only when the source marks it for loading; otherwise the field
			// stays null, and a later read of Author yields a fresh, unmarked child.
			if (loadSpan.Author.Load)
			{
				this.author = new SupportRepresentativeLoadSpan(loadSpan.Author);
			}
		}

		#endregion NewDashboardLoadSpan copy constructor


		#region NewDashboard generated base constructor
        ///<summary> Create a new NewDashboardLoadSpanBase indicating whether or not all properties should be loaded.
        ///</summary>
		protected NewDashboardLoadSpanBase(
			bool loadAllProperties, 
			LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion NewDashboard generated base constructor

		#endregion Constructors

		#region Properties

		public LoadSpanProperty Name
		{
			get
			{
				if (this.name == null)
				{
					this.name = new LoadSpanProperty(this);
				}

				return this.name;
			}
		}

		public LoadSpanProperty TeamDashboard
		{
			get
			{
				if (this.teamDashboard == null)
				{
					this.teamDashboard = new LoadSpanProperty(this);
				}

				return this.teamDashboard;
			}
		}

		public LoadSpanProperty IsViewTab
		{
			get
			{
				if (this.isViewTab == null)
				{
					this.isViewTab = new LoadSpanProperty(this);
				}

				return this.isViewTab;
			}
		}

		public LoadSpanProperty IsDefault
		{
			get
			{
				if (this.isDefault == null)
				{
					this.isDefault = new LoadSpanProperty(this);
				}

				return this.isDefault;
			}
		}

		public LoadSpanProperty DashboardLayout
		{
			get
			{
				if (this.dashboardLayout == null)
				{
					this.dashboardLayout = new LoadSpanProperty(this);
				}

				return this.dashboardLayout;
			}
		}

		public LoadSpanProperty RepCount
		{
			get
			{
				if (this.repCount == null)
				{
					this.repCount = new LoadSpanProperty(this);
				}

				return this.repCount;
			}
		}


		/// <summary>
		/// On first access, the getter builds the author span with a false load-all flag and this
		/// span as its instantiating span.
		/// </summary>
		public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if (this.author == null)
				{
					this.author = new SupportRepresentativeLoadSpan
					(
						false, 
						this
					);
				}

				return this.author;
			}
		}

		#endregion Properties

		#region Methods

		#region LoadProperties

		internal virtual bool LoadProperties
		{
			get
			{
				// The OR stops at the first true flag. For example, with only RepCount.Load set,
				// the result is true and Author is never read. The author counts by its own Load
				// flag alone.
				return 
					this.Name.Load || 					this.TeamDashboard.Load || 					this.IsViewTab.Load || 					this.IsDefault.Load || 					this.DashboardLayout.Load || 					this.RepCount.Load || 
					this.Author.Load				;
			}
		}

		#endregion LoadProperties

		#region IsBaseDirty

		/// <summary>
		/// Returns true as soon as any scalar or the author span reports LoadSpanState.Dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{	
				return 
					this.Name.State.Equals(LoadSpanState.Dirty) || 					this.TeamDashboard.State.Equals(LoadSpanState.Dirty) || 					this.IsViewTab.State.Equals(LoadSpanState.Dirty) || 					this.IsDefault.State.Equals(LoadSpanState.Dirty) || 					this.DashboardLayout.State.Equals(LoadSpanState.Dirty) || 					this.RepCount.State.Equals(LoadSpanState.Dirty) || 
					this.Author.State.Equals(LoadSpanState.Dirty)				;
			}
		}

		#endregion IsBaseDirty

		#region Merge

		/// <summary>
		/// Each flag becomes the OR of both spans. For example, true with false gives true, and
		/// false with false stays false, so merging never removes a load.
		/// </summary>
		internal virtual void Merge(NewDashboardLoadSpan loadSpan)
		{
			this.Name.Load = this.Name.Load || loadSpan.Name.Load; 
			this.TeamDashboard.Load = this.TeamDashboard.Load || loadSpan.TeamDashboard.Load; 
			this.IsViewTab.Load = this.IsViewTab.Load || loadSpan.IsViewTab.Load; 
			this.IsDefault.Load = this.IsDefault.Load || loadSpan.IsDefault.Load; 
			this.DashboardLayout.Load = this.DashboardLayout.Load || loadSpan.DashboardLayout.Load; 
			this.RepCount.Load = this.RepCount.Load || loadSpan.RepCount.Load; 

			// The recursive merge runs only when the incoming author is marked; an unmarked
			// incoming author leaves this author as it is.
			if (loadSpan.Author.Load)
			{
				this.Author.Merge(loadSpan.Author);
			}

			// States are passed on after every flag and the author merge are settled, for all
			// seven members regardless of their flags.
			this.Name.SetState(loadSpan.Name.State); 
			this.TeamDashboard.SetState(loadSpan.TeamDashboard.State); 
			this.IsViewTab.SetState(loadSpan.IsViewTab.State); 
			this.IsDefault.SetState(loadSpan.IsDefault.State); 
			this.DashboardLayout.SetState(loadSpan.DashboardLayout.State); 
			this.RepCount.SetState(loadSpan.RepCount.State); 
			this.Author.SetState(loadSpan.Author.State); 		}

		#endregion Merge

		#region LoadAllProperties

		/// <summary>
		/// Sets the author span's own Load flag, but not the flags of the author's inner
		/// properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Name.Load = true; 
			this.TeamDashboard.Load = true; 
			this.IsViewTab.Load = true; 
			this.IsDefault.Load = true; 
			this.DashboardLayout.Load = true; 
			this.RepCount.Load = true; 
			this.Author.Load = true; 		}

		#endregion LoadAllProperties

		#endregion Methods
	}
}
