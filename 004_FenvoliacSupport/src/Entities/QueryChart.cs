using System;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// A query chart entity associated with the <see cref="QueryChartLoadSpan"/>.
	/// </summary>
	public class QueryChart : QueryChartBase, IGroupWithAccessMember, ISupportRepresentativeWithAccessMember
	{
		/// <summary>
		/// <see cref="GroupCollection"/> for the GroupsWithAccess lazy load
		/// </summary>
		protected GroupCollection groupsWithAccess;
		/// <summary>
		/// <see cref="SupportRepresentativeCollection"/> for the SupportRepresentativesWithAccess lazy load
		/// </summary>
		protected SupportRepresentativeCollection supportRepresentativesWithAccess;

		/// <summary>
		/// Lazy <see cref="GroupCollection"/> Getter
		/// </summary>
		public GroupCollection GroupsWithAccess
		{
			get
			{
				// This follows the same lazy-load rules as Query's collections, filled through
				// QueryChartService. Access is skipped while loading or for a new chart.
				if (!IsLoading && !IsNew && LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.GroupsWithAccess.Load)
					{
						LogLazyLoad();
						LoadSpan.GroupsWithAccess.Load = true;
					}

					QueryChartService.Fill(this);
				}

				// An empty collection is created when none was assigned, sharing the chart's span
				// so edits mark it.
				if (this.groupsWithAccess == null)
				{
					this.groupsWithAccess = new GroupCollection();
					LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
					this.groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					this.groupsWithAccess.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.groupsWithAccess.IsReadOnly = true;
					}
				}

				return this.groupsWithAccess;
			}
			set
			{
				VerifyIsEditable();

				// This captures the incoming value, compared below against the field before it is
				// replaced.
				GroupCollection old = value;

				// Assignments during a load mark the span Loaded; otherwise a new instance, or a
				// span never loaded, marks it Dirty.
				if (IsLoading)
				{
					LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded || this.groupsWithAccess != old)
				{
					LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
				}

				this.groupsWithAccess = value;

				if (this.groupsWithAccess != null)
				{
					// The collection adopts the chart's span after merging its own into it, unless
					// the two are already the same.
					if (this.groupsWithAccess.LoadSpan != LoadSpan.GroupsWithAccess)
					{
						LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
						this.groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					}

					this.groupsWithAccess.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.groupsWithAccess.IsReadOnly = true;
					}
				}
			}
		}
		/// <summary>
		/// Lazy <see cref="SupportRepresentativeCollection"/> Getter
		/// </summary>
		public SupportRepresentativeCollection SupportRepresentativesWithAccess
		{
			get
			{
				// This follows the same lazy-load rules as GroupsWithAccess above.
				if (!IsLoading && !IsNew && LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.SupportRepresentativesWithAccess.Load)
					{
						LogLazyLoad();
						LoadSpan.SupportRepresentativesWithAccess.Load = true;
					}

					QueryChartService.Fill(this);
				}

				if (this.supportRepresentativesWithAccess == null)
				{
					this.supportRepresentativesWithAccess = new SupportRepresentativeCollection();
					LoadSpan.SupportRepresentativesWithAccess.Merge(this.supportRepresentativesWithAccess.LoadSpan);
					this.supportRepresentativesWithAccess.LoadSpan = LoadSpan.SupportRepresentativesWithAccess;
					this.supportRepresentativesWithAccess.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.supportRepresentativesWithAccess.IsReadOnly = true;
					}
				}

				return this.supportRepresentativesWithAccess;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentativeCollection old = value;

				if (IsLoading)
				{
					LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.NotLoaded || this.supportRepresentativesWithAccess != old)
				{
					LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);
				}

				this.supportRepresentativesWithAccess = value;

				if (this.supportRepresentativesWithAccess != null)
				{
					if (this.supportRepresentativesWithAccess.LoadSpan != LoadSpan.SupportRepresentativesWithAccess)
					{
						LoadSpan.SupportRepresentativesWithAccess.Merge(this.supportRepresentativesWithAccess.LoadSpan);
						this.supportRepresentativesWithAccess.LoadSpan = LoadSpan.SupportRepresentativesWithAccess;
					}

					this.supportRepresentativesWithAccess.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.supportRepresentativesWithAccess.IsReadOnly = true;
					}
				}
			}
		}
		/// <summary>
		/// Instantly computed property that says whether or not this chart is shared. 
		/// </summary>
		/// <value>
		/// <c>true</c> if the chart is a team chart or is shared with any support representative or group; otherwise, <c>false</c>.
		/// </value>
		public Boolean IsShared
		{
			get
			{
				// A team chart short-circuits. Otherwise both access collections are read, which
				// may trigger fills for a saved chart.
				return TeamChart || (SupportRepresentativesWithAccess.Count > 0) || (GroupsWithAccess.Count > 0);
			}
		}

		public Boolean ColumnExists
		{
			get
			{
				// This checks CountColumn against the owning query's column aliases, which parses
				// that query's definition on first use.
				return Query.ColumnExists(CountColumn);
			}
		}

		#region Constructors

		/// <summary>
		/// Initialize your entity here.
		/// </summary>
		public QueryChart()
			: base(0)
		{
		}

		/// <summary>
		/// Intialize an instance of this class using an identifier and a <see cref="QueryChartLoadSpan"/>. 
		/// </summary>
		public QueryChart(int identifier)
			: base(identifier, new QueryChartLoadSpan(false))
		{
		}

		/// <summary>
		/// Initialize your entity here.
		/// </summary>
		public QueryChart(int identifier, QueryChartLoadSpan queryChartLoadSpan)
			: base(identifier, queryChartLoadSpan)
		{
		}
		#endregion

		/// <summary>
		/// Only collections already created are locked here. Later ones read IsReadOnly in their
		/// getters.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.groupsWithAccess != null)
			{
				this.groupsWithAccess.IsReadOnly = true;
			}
			if (this.supportRepresentativesWithAccess != null)
			{
				this.supportRepresentativesWithAccess.IsReadOnly = true;
			}
		}

		public override string ToString()
		{
			// Shows the title followed by the chart type or the gauge type in parentheses,
			// depending on IsChart.
			return string.Format("{0} ({1})",
				Title,
				IsChart ? string.Format("{0} Chart", ((ChartType) ChartType).ToString()) : string.Format("{0} Gauge", GaugeType)
				);
		}

		/// <summary>
		/// Backing property to use when data binding a string to this property
		/// </summary>
		public string DisplayName { get { return Title; } }
	}
}
