/*
 * Holds a saved query record and exposes four related collections (groups and support
 * representatives with access, charts and alerts) that load on first read through
 * QueryService.Fill. Each relation is tracked by its own span on the entity's LoadSpan. Each
 * getter fills a persisted entity once, then makes sure a collection exists, sharing the entity's
 * span object with it so the two stay in step. Setters mark the span Loaded while the entity is
 * loading and Dirty otherwise when the value changes. The Query text is parsed on demand into a
 * cached QueryDefinition, which the column helpers search by alias.
 */
using System;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// A saved query entity associated with the <see cref="QueryLoadSpan"/>.
	/// </summary>
	public class Query : Generated.QueryBase, IGroupWithAccessMember, ISupportRepresentativeWithAccessMember
	{
		/// <summary>
		/// <see cref="GroupCollection"/> for the GroupsWithAccess lazy load
		/// </summary>
		protected GroupCollection groupsWithAccess;
		/// <summary>
		/// <see cref="SupportRepresentativeCollection"/> for the SupportRepresentativesWithAccess lazy load
		/// </summary>
		protected SupportRepresentativeCollection supportRepresentativsWithAccess;
		/// <summary>
		/// <see cref="QueryChartCollection"/> for the AssociatedCharts lazy load
		/// </summary>
		protected QueryChartCollection associatedCharts;
		/// <summary>
		/// <see cref="AlertCollection"/> for the AssociatedAlerts lazy load
		/// </summary>
		protected AlertCollection associatedAlerts;

		/// <summary>
		/// Lazy <see cref="GroupCollection"/> Getter
		/// </summary>
		public GroupCollection GroupsWithAccess
		{
			get
			{
				// Loading runs only for an entity that is neither new nor mid-load and whose span
				// is still NotLoaded, since a new entity has nothing stored to fetch.
				if (!IsLoading && !IsNew && LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded)
				{
					// If the relation was not requested up front, the access is logged as a lazy
					// load and the Load flag is set before QueryService.Fill runs, so the span
					// shows this relation as wanted.
					if (!LoadSpan.GroupsWithAccess.Load)
					{
						LogLazyLoad();
						LoadSpan.GroupsWithAccess.Load = true;
					}

					QueryService.Fill(this);
				}

				// Reached when Fill was skipped or assigned nothing: an empty collection is built
				// so callers never get null back.
				if (this.groupsWithAccess == null)
				{
					this.groupsWithAccess = new GroupCollection();
					// The new collection's own span is merged into the entity's span and then
					// replaced by it, so afterwards both objects hold the same span instance.
					LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
					this.groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					// Items of the list are always read-only here; the collection itself becomes
					// read-only only when the entity is, and SetReadOnly covers collections
					// created before that.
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
				// Editability is checked before any span state or field is changed.
				VerifyIsEditable();

				// Holds the incoming value; the test below compares it to the current field, so
				// reassigning the same instance after loading leaves the state as it is.
				GroupCollection old = value;

				// Example: the filler assigning during a load gives Loaded; a caller assigning a
				// different collection later, or assigning anything while the span is still
				// NotLoaded, gives Dirty.
				if (IsLoading)
				{
					LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded || this.groupsWithAccess != old)
				{
					LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
				}

				// Null is accepted, and because the span is no longer NotLoaded, the next read
				// skips Fill and builds an empty collection.
				this.groupsWithAccess = value;

				if (this.groupsWithAccess != null)
				{
					// A collection that arrives with its own span has that span merged in and
					// swapped for the entity's, as in the getter.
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
				// Same load-on-first-read steps as GroupsWithAccess, against the support
				// representatives span.
				if (!IsLoading && !IsNew && LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.SupportRepresentativesWithAccess.Load)
					{
						LogLazyLoad();
						LoadSpan.SupportRepresentativesWithAccess.Load = true;
					}

					QueryService.Fill(this);
				}

				if (this.supportRepresentativsWithAccess == null)
				{
					this.supportRepresentativsWithAccess = new SupportRepresentativeCollection();
					LoadSpan.SupportRepresentativesWithAccess.Merge(this.supportRepresentativsWithAccess.LoadSpan);
					this.supportRepresentativsWithAccess.LoadSpan = LoadSpan.SupportRepresentativesWithAccess;
					this.supportRepresentativsWithAccess.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.supportRepresentativsWithAccess.IsReadOnly = true;
					}
				}

				return this.supportRepresentativsWithAccess;
			}
			set
			{
				// Same state and span rules as the GroupsWithAccess setter.
				VerifyIsEditable();

				SupportRepresentativeCollection old = value;

				if (IsLoading)
				{
					LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.NotLoaded || this.supportRepresentativsWithAccess != old)
				{
					LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);
				}

				this.supportRepresentativsWithAccess = value;

				if (this.supportRepresentativsWithAccess != null)
				{
					if (this.supportRepresentativsWithAccess.LoadSpan != LoadSpan.SupportRepresentativesWithAccess)
					{
						LoadSpan.SupportRepresentativesWithAccess.Merge(this.supportRepresentativsWithAccess.LoadSpan);
						this.supportRepresentativsWithAccess.LoadSpan = LoadSpan.SupportRepresentativesWithAccess;
					}

					this.supportRepresentativsWithAccess.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.supportRepresentativsWithAccess.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Lazy <see cref="Fenvolia.cSupport.Entities.Collections.QueryChartCollection"/> Getter
		/// </summary>
		public QueryChartCollection AssociatedCharts
		{
			get
			{
				// Charts follow the same lazy-load pattern, tied to the AssociatedCharts span.
				if (!IsLoading && !IsNew && LoadSpan.AssociatedCharts.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AssociatedCharts.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedCharts.Load = true;
					}

					QueryService.Fill(this);
				}

				if (this.associatedCharts == null)
				{
					this.associatedCharts = new QueryChartCollection();
					LoadSpan.AssociatedCharts.Merge(this.associatedCharts.LoadSpan);
					this.associatedCharts.LoadSpan = LoadSpan.AssociatedCharts;
					this.associatedCharts.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.associatedCharts.IsReadOnly = true;
					}
				}

				return this.associatedCharts;
			}
			set
			{
				VerifyIsEditable();

				QueryChartCollection old = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedCharts.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedCharts.State == LoadSpanState.NotLoaded || this.associatedCharts != old)
				{
					LoadSpan.AssociatedCharts.SetState(LoadSpanState.Dirty);
				}

				this.associatedCharts = value;

				if (this.associatedCharts != null)
				{
					if (this.associatedCharts.LoadSpan != LoadSpan.AssociatedCharts)
					{
						LoadSpan.AssociatedCharts.Merge(this.associatedCharts.LoadSpan);
						this.associatedCharts.LoadSpan = LoadSpan.AssociatedCharts;
					}

					this.associatedCharts.IsListItemsReadOnly = true;
				if (IsReadOnly)
					{
						this.associatedCharts.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Lazy <see cref="AlertCollection"/> Getter
		/// </summary>
		public AlertCollection AssociatedAlerts
		{
			get
			{
				// Alerts follow the same lazy-load pattern, tied to the AssociatedAlerts span.
				if (!IsLoading && !IsNew && LoadSpan.AssociatedAlerts.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.AssociatedAlerts.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedAlerts.Load = true;
					}

					QueryService.Fill(this);
				}

				if (this.associatedAlerts == null)
				{
					this.associatedAlerts = new AlertCollection();
					LoadSpan.AssociatedAlerts.Merge(this.associatedAlerts.LoadSpan);
					this.associatedAlerts.LoadSpan = LoadSpan.AssociatedAlerts;
					this.associatedAlerts.IsListItemsReadOnly = true;
					
					if (IsReadOnly)
					{
						this.associatedAlerts.IsReadOnly = true;
					}
				}

				return this.associatedAlerts;
			}
			set
			{
				VerifyIsEditable();

				AlertCollection old = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedAlerts.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedAlerts.State == LoadSpanState.NotLoaded || this.associatedAlerts != old)
				{
					LoadSpan.AssociatedAlerts.SetState(LoadSpanState.Dirty);
				}

				this.associatedAlerts = value;

				if (this.associatedAlerts != null)
				{
					if (this.associatedAlerts.LoadSpan != LoadSpan.AssociatedAlerts)
					{
						LoadSpan.AssociatedAlerts.Merge(this.associatedAlerts.LoadSpan);
						this.associatedAlerts.LoadSpan = LoadSpan.AssociatedAlerts;
					}

					this.associatedAlerts.IsListItemsReadOnly = true;
					
					if (IsReadOnly)
					{
						this.associatedAlerts.IsReadOnly = true;
					}
				}
			}
		}

		public Boolean IsShared
		{
			get
			{
				// Short-circuits: a team query returns true without touching the collections;
				// otherwise reading the counts can trigger QueryService.Fill for each unloaded
				// relation, representatives first.
				return TeamQuery || (SupportRepresentativesWithAccess.Count > 0) || (GroupsWithAccess.Count > 0);
			}
		}

		public String CacheKey
		{
			get
			{
				// Example: an Identifier of 42 gives the key Query:42.
				return "Query:" + Identifier.ToString();
			}
		}
		#region Constructors

		/// <summary>
		/// Initialize your entity here.
		/// </summary>
		public Query()
			: base(0)
		{
		}

		/// <summary>
		/// Intialize an instance of this class using an identifier and a <see cref="QueryLoadSpan"/>. 
		/// </summary>
		public Query(int identifier)
			: base(identifier, new QueryLoadSpan(false))
		{
		}

		/// <summary>
		/// Initialize your entity here.
		/// </summary>
		public Query(int identifier, QueryLoadSpan queryLoadSpan)
			: base(identifier, queryLoadSpan)
		{
		}
		#endregion

		#region QueryDefinition POCO
		private QueryDefinition _queryDefinition = null;
		public QueryDefinition QueryDefinition
		{
			get
			{
				// Parses the stored Query text once and caches the result; null or empty text
				// yields a blank definition. Once cached, the object is returned without rereading
				// the Query text.
				if (_queryDefinition == null)
					_queryDefinition = QueryDefinition.Deserialize(Query);

				return _queryDefinition;
			}
			set
			{
				// Only replaces the cached object; the Query text is not updated here.
				_queryDefinition = value;
			}
		}
		#endregion QueryDefinition POCO

		public string GetColumnNullText(string columnName)
		{
			var nullText = string.Empty;

			// An empty name, or one that matches no column alias, returns string.Empty without
			// reading NullText.
			if (!string.IsNullOrEmpty(columnName) && ColumnExists(columnName))
			{
				// Matches on ColumnAlias with exact, case-sensitive string equality and takes the
				// first hit; the ColumnExists check above guarantees a match.
				var result = QueryDefinition.Columns.Find(column => column.ColumnAlias == columnName);

				nullText = result.NullText;
			}

			return nullText;
		}

		public bool ColumnExists(string columnName)
		{
			// Columns is never null, so an empty definition simply reports false.
			var found = QueryDefinition.Columns.Find(column => column.ColumnAlias == columnName);
			return found != null;
		}

        private string _previewSqlStatement;

        /// <summary>
        /// Plain field-backed text with no loading or span tracking.
        /// </summary>
        public string PreviewSqlStatement
        {
            get { return _previewSqlStatement; }
            set { _previewSqlStatement = value; }
        }

		/// <summary>
		/// Only collections already created are marked here; ones built later pick up IsReadOnly in
		/// their getters.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.groupsWithAccess != null)
			{
				this.groupsWithAccess.IsReadOnly = true;
			}
			if (this.supportRepresentativsWithAccess != null)
			{
				this.supportRepresentativsWithAccess.IsReadOnly = true;
			}
			if (this.associatedCharts != null)
			{
				this.associatedCharts.IsReadOnly = true;
			}
			if (this.associatedAlerts != null)
			{
				this.associatedAlerts.IsReadOnly = true;
			}
		}

		public override string ToString()
		{
			// Returns ViewName, so lists bound to the entity display that text.
			return this.ViewName;
		}
	}
}
