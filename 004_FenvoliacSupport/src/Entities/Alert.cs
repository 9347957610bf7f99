/*
 * Alert entity that layers derived, read-only views over the fields of AlertBase. The caption and
 * sort expression come from the matching column in the linked query's definition and are cached in
 * private fields. CurrentValue runs a gauge count through QueryResultsService on every read. Child
 * alerts load on first access through AlertService.Fill and share this alert's child load-span
 * entry for state tracking. Once this alert is marked read-only, that flag is pushed down to the
 * child collection.
 */
using System;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class Alert : AlertBase
    {
        /// <summary>
        /// Backing list for Children. It stays null until Children is read or assigned, and it is
        /// then bound to LoadSpan.Children.
        /// </summary>
        protected AlertCollection children;
        /// <summary>
        /// Cached caption. An empty value means "not yet found", so the lookup is retried on each
        /// read until a caption is stored.
        /// </summary>
        private string countColumnCaption = string.Empty;
        /// <summary>
        /// Cached sort expression, filled on first read just as the caption is.
        /// </summary>
        private string sortExpression = string.Empty;

        /// <summary>
        /// Passes identifier 0 and leaves the choice of load span to AlertBase.
        /// </summary>
        public Alert()
            : base(0)
        { }

        /// <summary>
        /// Starts from a fresh AlertLoadSpan built with false.
        /// </summary>
        public Alert(int identifier)
            : base(identifier, new AlertLoadSpan(false)) { }

        public Alert(int identifier, AlertLoadSpan alertLoadSpan)
            : base(identifier, alertLoadSpan) { }

        #region Properties

        #region Public Properties

        public bool IsShared
        {
            // Reading Children here can trigger the lazy child load. Author and Assignee are
            // compared with != on the objects, while IsAuthor compares their Identifier values.
            get { return (Children.Count > 0 || this.Author != this.Assignee); }
        }

        public bool ColumnExists
        {
            get { return this.Query.ColumnExists(this.CountColumn); }
        }

        public string CountColumnCaption
        {
            get
            {
                // Total alerts always get "Total". Other alerts copy the caption of the query
                // column whose alias equals CountColumn. If no such column exists, the field stays
                // empty and is looked up again on the next read.
                if (String.IsNullOrEmpty(this.countColumnCaption) && !this.IsTotalAlert)
                {
                    if (this.Query.ColumnExists(this.CountColumn))
                    {
                        QueryColumn column = this.Query.QueryDefinition.Columns.Find(col => col.ColumnAlias == this.CountColumn);
                        countColumnCaption = column.Caption;
                    }
                }
                else if (this.IsTotalAlert)
                {
                    countColumnCaption = "Total";
                }

                return countColumnCaption;
            }
        }

        public string SortExpression
        {
            get
            {
                if (String.IsNullOrEmpty(this.sortExpression) && !this.IsTotalAlert)
                {
                    if (this.Query.ColumnExists(this.CountColumn))
                    {
                        QueryColumn column = this.Query.QueryDefinition.Columns.Find(col => col.ColumnAlias == this.CountColumn);
                        // Falls back to the column alias when the column has no sort expression.
                        // For example, alias "OpenCount" with an empty SortExpression yields
                        // "OpenCount".
                        sortExpression = String.IsNullOrEmpty(column.SortExpression) ? column.ColumnAlias : column.SortExpression;
                    }
                }
                else if (this.IsTotalAlert)
                {
                    // Total alerts never sort by a column, so the result is always empty for them.
                    sortExpression = string.Empty;
                }

                return sortExpression;
            }
        }

        public bool AwaitingDashboardAcknowledgment
        {
            // Met, set to alert via the dashboard, but not yet alerted there.
            get { return (this.Met && this.AlertViaDashboard && !this.AlertedViaDashboard); }
        }

        public bool DashboardAcknowledged
        {
            // Same as above, except the dashboard alert has already been shown.
            get { return (this.Met && this.AlertViaDashboard && this.AlertedViaDashboard); }
        }

        public bool Suspended
        {
            // DateTime.MinValue means no reinstatement date is set. Otherwise the alert counts as
            // suspended until local time reaches that date.
            get { return (this.ReinstatementDate != DateTime.MinValue && DateTime.Now < this.ReinstatementDate); }
        }

        public string AssociatedQueryDisplayName
        {
            get { return this.Query.DisplayName; }
        }

        /// <summary>
        /// Retrieves the current alert value
        /// </summary>
        public int CurrentValue
        {
            get
            {
                System.Data.DataSet result;
                // A DatePart of -1 selects the overload that takes no date part. Only that path
                // doubles apostrophes in ColumnValue, so "O'Brien" is passed as "O''Brien". The
                // other path passes the value unchanged.
                if (this.DatePart == -1)
                {
                    result = QueryResultsService.GetGaugeCount(this.Query, this.CountColumn, this.ColumnValue.Replace("'", "''"), new SupportRepresentative(this.Assignee.Identifier), this.IsTotalAlert);
                }
                else
                {
                    result = QueryResultsService.GetGaugeCount(this.Query, this.CountColumn, this.ColumnValue, new SupportRepresentative(this.Assignee.Identifier), this.DatePart, this.IsTotalAlert);
                }


                // -1 is the value returned when the query yields no rows, so callers can tell "no
                // data" apart from a count of 0.
                if (!DataProxyService.DataSetContainsRows(result))
                {
                    return -1;
                }

                // Reads the COUNT column of the first row of the first table. The cast unboxes, so
                // the column must hold an int.
                return (int)result.Tables[0].Rows[0]["COUNT"];
            }
        }

        /// <summary>
        /// Returns whether or or not the assignee is teh author of the alert
        /// </summary>
        public bool IsAuthor
        {
            // Compares identifiers, so two different objects for the same representative still
            // count as the author.
            get { return (this.Author.Identifier == this.Assignee.Identifier); }
        }

        /// <summary>
        /// Returns the queries attached module as an int
        /// </summary>
        public int QueryModule
        {
            get { return (int)this.Query.Module; }
        }

        public int AuthorIdentifier
        {
            get { return this.Author.Identifier; }
        }

        public AlertCollection Children
        {
            get
            {
                // Lazy load runs only for a persisted entity that is not in the middle of loading,
                // and only while the children entry is in the Default state. The log call and
                // setting the Load flag happen only the first time. Fill is called on every read
                // while the state stays Default.
                if (!IsLoading && !IsNew)
                {
                    if (LoadSpan.Children.State == LoadSpanState.Default)
                    {
                        if (!LoadSpan.Children.Load)
                        {
                            LogLazyLoad();
                            LoadSpan.Children.Load = true;
                        }
                        AlertService.Fill(this);
                    }
                }

                // If nothing was loaded or assigned, an empty collection is created. Its own span
                // is merged into this alert's child entry, and the collection then uses that entry
                // so there is one place that tracks state. Items are read-only, and the whole list
                // is read-only too if this alert already is.
                if (children == (EntityList<Alert, AlertLoadSpan>)null)
                {
                    children = new AlertCollection();
                    LoadSpan.Children.Merge(children.LoadSpan);
                    children.LoadSpan = LoadSpan.Children;
                    children.IsListItemsReadOnly = true;

                    if (this.IsReadOnly)
                    {
                        children.IsReadOnly = true;
                    }
                }
                return children;
            }
            set
            {
                VerifyIsEditable();
                var v = value;

                // Values assigned while loading mark the entry Loaded. Later assignments mark it
                // Dirty when the entry is New or a different list instance is assigned.
                if (IsLoading)
                {
                    LoadSpan.Children.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Children.State == LoadSpanState.New || children != v)
                {
                    LoadSpan.Children.SetState(LoadSpanState.Dirty);
                }

                children = v;

                if (children != (EntityList<Alert, AlertLoadSpan>)null)
                {
                    // A list that arrives with its own span has that span merged in and replaced
                    // by this alert's child entry. Assigning null skips all of this.
                    if (children.LoadSpan != LoadSpan.Children)
                    {
                        LoadSpan.Children.Merge(children.LoadSpan);
                        children.LoadSpan = LoadSpan.Children;
                    }
                    children.IsListItemsReadOnly = true;

                    if (this.IsReadOnly)
                    {
                        children.IsReadOnly = true;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Only a child list that already exists is made read-only here. A list created later picks
        /// up the flag through the checks in Children.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if (children != (EntityList<Alert, AlertLoadSpan>)null)
            {
                children.IsReadOnly = true;
            }
        }

        #endregion

        #endregion
    }
}
