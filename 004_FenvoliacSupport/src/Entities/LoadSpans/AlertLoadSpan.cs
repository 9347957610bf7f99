/*
 * Describes which alert columns and related data a load should fetch, as LoadSpanProperty flags
 * layered on the members inherited from AlertLoadSpanBase. Each alert-specific property is created
 * on first access and subscribes a handler to its LoadSetTrue event. The handler switches on the
 * inherited or nested Query flags that the property depends on, so asking for one derived value
 * also asks for its inputs. Children is a nested AlertLoadSpan of the same shape, built on demand
 * with this span as its instantiating span. Copying, merging and LoadAllProperties delegate to the
 * base class first and then walk the alert-specific properties, while LoadProperties and IsDirty
 * OR the base result with every property's Load flag or Dirty state.
 */
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class AlertLoadSpan : AlertLoadSpanBase
	{
		/// <summary>
		/// Each LoadSpanProperty field stays null until its getter first runs, and the getter is
		/// the only place its dependency handler is subscribed, so code in this class goes through
		/// the properties rather than the fields.
		/// </summary>
		private LoadSpanProperty countColumnCaption;
		private LoadSpanProperty sortExpression;
		private LoadSpanProperty awaitingDashboardAcknowledgment;
		private LoadSpanProperty dashboardAcknowledged;
		private LoadSpanProperty associatedQueryDisplayName;
		private LoadSpanProperty currentValue;
		private LoadSpanProperty suspended;
		private LoadSpanProperty isAuthor;
		/// <summary>
		/// Nested span for child alerts; it stays null until Children is read, or until the copy
		/// constructor fills it when the source's Children is marked for loading.
		/// </summary>
		private AlertLoadSpan children;
		private LoadSpanProperty isShared;
		private LoadSpanProperty queryModule;
		private LoadSpanProperty authorIdentifier;

		public AlertLoadSpan() : this(false, null) { }
		public AlertLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
		
		/// <summary>
		/// The instantiating span is handed to the base; Children uses this overload with itself as
		/// the parent, while both public constructors pass null.
		/// </summary>
		internal AlertLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		
		/// <summary>
		/// After the base copy, only the Load flags of the alert-specific properties are copied,
		/// not their states. Each assignment goes through the getter, so the property and its
		/// subscribed handler exist in the copy before the flag is written.
		/// </summary>
		internal AlertLoadSpan(AlertLoadSpan loadSpan) : base(loadSpan)
		{
			this.CountColumnCaption.Load = loadSpan.CountColumnCaption.Load;
			this.SortExpression.Load = loadSpan.SortExpression.Load;
			this.AwaitingDashboardAcknowledgment.Load = loadSpan.AwaitingDashboardAcknowledgment.Load;
			this.DashboardAcknowledged.Load = loadSpan.DashboardAcknowledged.Load;
			this.AssociatedQueryDisplayName.Load = loadSpan.AssociatedQueryDisplayName.Load;
			this.CurrentValue.Load = loadSpan.CurrentValue.Load;
			this.Suspended.Load = loadSpan.Suspended.Load;
			this.IsAuthor.Load = loadSpan.IsAuthor.Load;
			this.IsShared.Load = loadSpan.IsShared.Load;
			this.QueryModule.Load = loadSpan.QueryModule.Load;
			this.AuthorIdentifier.Load = loadSpan.AuthorIdentifier.Load;
			// The child tree is copied recursively only when the source asks for children;
			// otherwise children stays null and Children builds a fresh span with Load false on
			// its first read.
			if (loadSpan.Children.Load)
			{
				this.children = new AlertLoadSpan(loadSpan.Children);
			}
		}

		/// <summary>
		/// Created on first read with this span as owner; its handler, shared with SortExpression,
		/// turns on Query.Query and IsTotalAlert.
		/// </summary>
		public LoadSpanProperty CountColumnCaption
		{
			get
			{
				if (this.countColumnCaption == null)
				{
					this.countColumnCaption = new LoadSpanProperty(this);
					this.countColumnCaption.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Query_LoadSetTrue);
				}
				return this.countColumnCaption;
			}
		}

		public LoadSpanProperty SortExpression
		{
			get
			{
				if (this.sortExpression == null)
				{
					this.sortExpression = new LoadSpanProperty(this);
					this.sortExpression.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Query_LoadSetTrue);
				}
				return this.sortExpression;
			}
		}

		/// <summary>
		/// AwaitingDashboardAcknowledgment and DashboardAcknowledged share
		/// Acknowledgment_LoadSetTrue, which turns on Met, AlertViaDashboard and
		/// AlertedViaDashboard.
		/// </summary>
		public LoadSpanProperty AwaitingDashboardAcknowledgment
		{
			get
			{
				if (this.awaitingDashboardAcknowledgment == null)
				{
					this.awaitingDashboardAcknowledgment = new LoadSpanProperty(this);
					this.awaitingDashboardAcknowledgment.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Acknowledgment_LoadSetTrue);
				}
				return this.awaitingDashboardAcknowledgment;
			}
		}

		public LoadSpanProperty DashboardAcknowledged
		{
			get
			{
				if (this.dashboardAcknowledged == null)
				{
					this.dashboardAcknowledged = new LoadSpanProperty(this);
					this.dashboardAcknowledged.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Acknowledgment_LoadSetTrue);
				}
				return this.dashboardAcknowledged;
			}
		}

		public LoadSpanProperty AssociatedQueryDisplayName
		{
			get
			{
				if (this.associatedQueryDisplayName == null)
				{
					this.associatedQueryDisplayName = new LoadSpanProperty(this);
					this.associatedQueryDisplayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.AssociatedQueryDisplayName_LoadSetTrue);
				}
				return this.associatedQueryDisplayName;
			}
		}

		public LoadSpanProperty CurrentValue
		{
			get
			{
				if (this.currentValue == null)
				{
					this.currentValue = new LoadSpanProperty(this);
					this.currentValue.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.CurrentValue_LoadSetTrue);
				}
				return this.currentValue;
			}
		}

		public LoadSpanProperty Suspended
		{
			get
			{
				if (this.suspended == null)
				{
					this.suspended = new LoadSpanProperty(this);
					this.suspended.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Suspended_LoadSetTrue);
				}
				return this.suspended;
			}
		}

		public LoadSpanProperty IsAuthor
		{
			get
			{
				if (this.isAuthor == null)
				{
					this.isAuthor = new LoadSpanProperty(this);
					this.isAuthor.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.IsAuthor_LoadSetTrue);
				}
				return this.isAuthor;
			}
		}

		public LoadSpanProperty IsShared
		{
			get
			{
				if (this.isShared == null)
				{
					this.isShared = new LoadSpanProperty(this);
					this.isShared.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.IsShared_LoadSetTrue);
				}
				return this.isShared;
			}
		}

		public LoadSpanProperty QueryModule
		{
			get
			{
				if (this.queryModule == null)
				{
					this.queryModule = new LoadSpanProperty(this);
					this.queryModule.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.QueryModule_LoadSetTrue);
				}
				return this.queryModule;
			}
		}

		public LoadSpanProperty AuthorIdentifier
		{
			get
			{
				if (this.authorIdentifier == null)
				{
					this.authorIdentifier = new LoadSpanProperty(this);
					this.authorIdentifier.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.AuthorIdentifier_LoadSetTrue);
				}
				return this.authorIdentifier;
			}
		}

		/// <summary>
		/// The getter always returns a span, so LoadProperties, IsDirty, Merge and
		/// LoadAllProperties can create the child span as a side effect even when nothing has asked
		/// for children.
		/// </summary>
		public AlertLoadSpan Children
		{
			get
			{
				if (this.children == null)
				{
					this.children = new AlertLoadSpan(false, this);
				}
				return this.children;
			}
		}

		/// <summary>
		/// True when the base, any alert-specific property or the child span itself is marked for
		/// loading; the || chain stops at the first true flag, so properties after it are not
		/// created by this read.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties || this.CountColumnCaption.Load || this.SortExpression.Load || this.AwaitingDashboardAcknowledgment.Load || this.DashboardAcknowledged.Load || this.AssociatedQueryDisplayName.Load || this.CurrentValue.Load || this.Suspended.Load || this.IsAuthor.Load || this.Children.Load || this.IsShared.Load || this.QueryModule.Load || this.AuthorIdentifier.Load;
			}
		}

		/// <summary>
		/// Combines the base class's IsBaseDirty with a Dirty test on each alert-specific property
		/// and on the child span's own state; any single Dirty state makes the whole span dirty.
		/// </summary>
		public bool IsDirty
		{
			get { return base.IsBaseDirty || this.CountColumnCaption.State.Equals(LoadSpanState.Dirty) || this.SortExpression.State.Equals(LoadSpanState.Dirty) || this.AwaitingDashboardAcknowledgment.State.Equals(LoadSpanState.Dirty) || this.DashboardAcknowledged.State.Equals(LoadSpanState.Dirty) || this.AssociatedQueryDisplayName.State.Equals(LoadSpanState.Dirty) || this.CurrentValue.State.Equals(LoadSpanState.Dirty) || this.Suspended.State.Equals(LoadSpanState.Dirty) || this.IsAuthor.State.Equals(LoadSpanState.Dirty) || this.Children.State.Equals(LoadSpanState.Dirty) || this.IsShared.State.Equals(LoadSpanState.Dirty) || this.QueryModule.State.Equals(LoadSpanState.Dirty) || this.AuthorIdentifier.State.Equals(LoadSpanState.Dirty); }
		}

		private bool IsBaseDirty
		{
			get { return true; }
		}

		/// <summary>
		/// The base merge runs first. The child tree is merged recursively only when the other span
		/// requests children. Each Load flag then becomes the OR of both sides, and finally each
		/// state, including the child span's, is passed from the other span to SetState. For
		/// example, Suspended false here and true there ends true, while true here and false there
		/// stays true, so a merge never clears a request.
		/// </summary>
		internal override void Merge(AlertLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			if (loadSpan.Children.Load)
			{
				this.Children.Merge(loadSpan.Children);
			}
			this.IsShared.Load = this.IsShared.Load || loadSpan.IsShared.Load;
			this.CountColumnCaption.Load = this.CountColumnCaption.Load || loadSpan.CountColumnCaption.Load;
			this.SortExpression.Load = this.SortExpression.Load || loadSpan.SortExpression.Load;
			this.AwaitingDashboardAcknowledgment.Load = this.AwaitingDashboardAcknowledgment.Load || loadSpan.AwaitingDashboardAcknowledgment.Load;
			this.DashboardAcknowledged.Load = this.DashboardAcknowledged.Load || loadSpan.DashboardAcknowledged.Load;
			this.AssociatedQueryDisplayName.Load = this.AssociatedQueryDisplayName.Load || loadSpan.AssociatedQueryDisplayName.Load;
			this.CurrentValue.Load = this.CurrentValue.Load || loadSpan.CurrentValue.Load;
			this.Suspended.Load = this.Suspended.Load || loadSpan.Suspended.Load;
			this.IsAuthor.Load = this.IsAuthor.Load || loadSpan.IsAuthor.Load;
			this.QueryModule.Load = this.QueryModule.Load || loadSpan.QueryModule.Load;
			this.AuthorIdentifier.Load = this.AuthorIdentifier.Load || loadSpan.AuthorIdentifier.Load;
			this.CountColumnCaption.SetState(loadSpan.CountColumnCaption.State);
			this.SortExpression.SetState(loadSpan.SortExpression.State);
			this.AwaitingDashboardAcknowledgment.SetState(loadSpan.AwaitingDashboardAcknowledgment.State);
			this.DashboardAcknowledged.SetState(loadSpan.DashboardAcknowledged.State);
			this.AssociatedQueryDisplayName.SetState(loadSpan.AssociatedQueryDisplayName.State);
			this.CurrentValue.SetState(loadSpan.CurrentValue.State);
			this.Suspended.SetState(loadSpan.Suspended.State);
			this.IsAuthor.SetState(loadSpan.IsAuthor.State);
			this.Children.SetState(loadSpan.Children.State);
			this.IsShared.SetState(loadSpan.IsShared.State);
			this.QueryModule.SetState(loadSpan.QueryModule.State);
			this.AuthorIdentifier.SetState(loadSpan.AuthorIdentifier.State);
		}

		/// <summary>
		/// Sets every alert-specific flag after the base call; for Children it sets only the child
		/// span's own Load flag and does not call the child's LoadAllProperties.
		/// </summary>
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			this.CountColumnCaption.Load = true;
			this.SortExpression.Load = true;
			this.AwaitingDashboardAcknowledgment.Load = true;
			this.DashboardAcknowledged.Load = true;
			this.AssociatedQueryDisplayName.Load = true;
			this.CurrentValue.Load = true;
			this.Suspended.Load = true;
			this.IsAuthor.Load = true;
			this.Children.Load = true;
			this.IsShared.Load = true;
			this.QueryModule.Load = true;
			this.AuthorIdentifier.Load = true;
		}

		/// <summary>
		/// Dependency handlers follow: each runs on its property's LoadSetTrue event and sets the
		/// Load flags of the inherited or Query members that the property needs.
		/// </summary>
		void Query_LoadSetTrue()
		{
			this.Query.Query.Load = true;
			this.IsTotalAlert.Load = true;
		}

		void Acknowledgment_LoadSetTrue()
		{
			this.Met.Load = true;
			this.AlertViaDashboard.Load = true;
			this.AlertedViaDashboard.Load = true;
		}

		void AssociatedQueryDisplayName_LoadSetTrue()
		{
			this.Query.DisplayName.Load = true;
		}

		void Suspended_LoadSetTrue()
		{
			this.ReinstatementDate.Load = true;
		}

		/// <summary>
		/// CurrentValue needs the query's view name plus DatePart, CountColumn, ColumnValue and
		/// Author.
		/// </summary>
		void CurrentValue_LoadSetTrue()
		{
			this.Query.ViewName.Load = true;
			this.DatePart.Load = true;
			this.CountColumn.Load = true;
			this.ColumnValue.Load = true;
			this.Author.Load = true;
		}

		void IsAuthor_LoadSetTrue()
		{
			this.Author.Load = true;
			this.Assignee.Load = true;
		}

		/// <summary>
		/// IsShared pulls in the child span as well as Author and Assignee; it is the only handler
		/// that touches Children.
		/// </summary>
		void IsShared_LoadSetTrue()
		{
			this.Children.Load = true;
			this.Author.Load = true;
			this.Assignee.Load = true;
		}

		void QueryModule_LoadSetTrue()
		{
			this.Query.Module.Load = true;
		}

		void AuthorIdentifier_LoadSetTrue()
		{
			this.Author.Load = true;
		}
	}
}
