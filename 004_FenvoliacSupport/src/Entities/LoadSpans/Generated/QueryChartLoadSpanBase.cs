using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /// <summary>
    /// Base class for <see cref="QueryChartLoadSpan"/>
    /// </summary>
    public abstract class QueryChartLoadSpanBase
        : LoadSpanBase
    {

        /// <summary>
        /// Each field stays null until its getter first runs. The members of this class reach the
        /// fields only through the getters, which never return null.
        /// </summary>
        private LoadSpanProperty countColumn;
        private LoadSpanProperty gaugeColumn;
        private LoadSpanProperty meFilterColumn;
        private LoadSpanProperty orderByColumn;
        private LoadSpanProperty title;
        private LoadSpanProperty top;
        private LoadSpanProperty take;
        private LoadSpanProperty maxGaugeValue;
        private LoadSpanProperty chartType;
        private LoadSpanProperty isChart;
        private LoadSpanProperty teamChart;
        private LoadSpanProperty gaugeColor;
        private LoadSpanProperty isTotalGauge;
        private LoadSpanProperty module;
        private LoadSpanProperty datePart;
        private LoadSpanProperty gaugeType;
        private LoadSpanProperty sortDirection;

        /// <summary>
        /// The query and author spans follow the same lazy rule and start with Load false when
        /// created by their getters.
        /// </summary>
        private QueryLoadSpan query;
        private SupportRepresentativeLoadSpan author;


        /// <summary>
        /// Constructs the load span with the same load properties as the specified load span
        /// </summary>
        /// <param name="loadSpan">The load span to duplicate</param>
        protected QueryChartLoadSpanBase(QueryChartLoadSpanBase loadSpan)
            : this(false, null)
        {

            // Chaining to this(false, null) gives the copy no containing span, and its own Load
            // flag is taken from the source first. A null loadSpan throws a NullReferenceException
            // here.
            base.Load = loadSpan.Load;
            // Copies Load flags only; States are not copied. Reading each source property creates
            // it on the source if it did not exist.
            CountColumn.Load = loadSpan.CountColumn.Load;
            GaugeColumn.Load = loadSpan.GaugeColumn.Load;
            MeFilterColumn.Load = loadSpan.MeFilterColumn.Load;
            OrderByColumn.Load = loadSpan.OrderByColumn.Load;
            Title.Load = loadSpan.Title.Load;
            Top.Load = loadSpan.Top.Load;
            Take.Load = loadSpan.Take.Load;
            MaxGaugeValue.Load = loadSpan.MaxGaugeValue.Load;
            this.ChartType.Load = loadSpan.ChartType.Load;
            IsChart.Load = loadSpan.IsChart.Load;
            TeamChart.Load = loadSpan.TeamChart.Load;
            GaugeColor.Load = loadSpan.GaugeColor.Load;
            IsTotalGauge.Load = loadSpan.IsTotalGauge.Load;
            Module.Load = loadSpan.Module.Load;
            this.DatePart.Load = loadSpan.DatePart.Load;
            this.GaugeType.Load = loadSpan.GaugeType.Load;
            SortDirection.Load = loadSpan.SortDirection.Load;

            // Query and Author are duplicated only when the source loads them; otherwise their
            // getters create them later with Load false. Either way the copy never holds the
            // source's child object, and checking the flag creates the source's child if it was
            // missing.
            if (loadSpan.Query.Load)
            {
                this.query = new QueryLoadSpan(loadSpan.Query);
            }
            if (loadSpan.Author.Load)
            {
                this.author = new SupportRepresentativeLoadSpan(loadSpan.Author);
            }

        }


        /// <summary>
        /// Constructs the load span
        /// </summary>
        /// <param name="loadAllProperties">Specifies if all properties should be initially loaded</param>
        /// <param name="instantiatingLoadSpan">The load span that will contain this instance, or a null reference (Nothing in Visual Basic) if this instance will not be contained in a load span</param>
        protected QueryChartLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
            /* No default values */
        }


        /// <summary>
        /// The load span property for the <see cref="QueryChart.CountColumn"/> property
        /// </summary>
        public LoadSpanProperty CountColumn
        {
            // Created on first access with this span as owner; later calls return the same object.
            // The remaining property getters repeat this pattern.
            get
            {
                if (this.countColumn == null)
                {
                    this.countColumn = new LoadSpanProperty(this);
                }

                return this.countColumn;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.GaugeColumn"/> property
        /// </summary>
        public LoadSpanProperty GaugeColumn
        {
            get
            {
                if (this.gaugeColumn == null)
                {
                    this.gaugeColumn = new LoadSpanProperty(this);
                }

                return this.gaugeColumn;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.MeFilterColumn"/> property
        /// </summary>
        public LoadSpanProperty MeFilterColumn
        {
            get
            {
                if (this.meFilterColumn == null)
                {
                    this.meFilterColumn = new LoadSpanProperty(this);
                }

                return this.meFilterColumn;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.OrderByColumn"/> property
        /// </summary>
        public LoadSpanProperty OrderByColumn
        {
            get
            {
                if (this.orderByColumn == null)
                {
                    this.orderByColumn = new LoadSpanProperty(this);
                }

                return this.orderByColumn;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.Title"/> property
        /// </summary>
        public LoadSpanProperty Title
        {
            get
            {
                if (this.title == null)
                {
                    this.title = new LoadSpanProperty(this);
                }

                return this.title;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.Top"/> property
        /// </summary>
        public LoadSpanProperty Top
        {
            get
            {
                if (this.top == null)
                {
                    this.top = new LoadSpanProperty(this);
                }

                return this.top;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.Take"/> property
        /// </summary>
        public LoadSpanProperty Take
        {
            get
            {
                if (this.take == null)
                {
                    this.take = new LoadSpanProperty(this);
                }

                return this.take;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.MaxGaugeValue"/> property
        /// </summary>
        public LoadSpanProperty MaxGaugeValue
        {
            get
            {
                if (this.maxGaugeValue == null)
                {
                    this.maxGaugeValue = new LoadSpanProperty(this);
                }

                return this.maxGaugeValue;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.ChartType"/> property
        /// </summary>
        public LoadSpanProperty ChartType
        {
            get
            {
                if (this.chartType == null)
                {
                    this.chartType = new LoadSpanProperty(this);
                }

                return this.chartType;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.IsChart"/> property
        /// </summary>
        public LoadSpanProperty IsChart
        {
            get
            {
                if (this.isChart == null)
                {
                    this.isChart = new LoadSpanProperty(this);
                }

                return this.isChart;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.TeamChart"/> property
        /// </summary>
        public LoadSpanProperty TeamChart
        {
            get
            {
                if (this.teamChart == null)
                {
                    this.teamChart = new LoadSpanProperty(this);
                }

                return this.teamChart;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.GaugeColor"/> property
        /// </summary>
        public LoadSpanProperty GaugeColor
        {
            get
            {
                if (this.gaugeColor == null)
                {
                    this.gaugeColor = new LoadSpanProperty(this);
                }

                return this.gaugeColor;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.IsTotalGauge"/> property
        /// </summary>
        public LoadSpanProperty IsTotalGauge
        {
            get
            {
                if (this.isTotalGauge == null)
                {
                    this.isTotalGauge = new LoadSpanProperty(this);
                }

                return this.isTotalGauge;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.Module"/> property
        /// </summary>
        public LoadSpanProperty Module
        {
            get
            {
                if (this.module == null)
                {
                    this.module = new LoadSpanProperty(this);
                }

                return this.module;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.DatePart"/> property
        /// </summary>
        public LoadSpanProperty DatePart
        {
            get
            {
                if (this.datePart == null)
                {
                    this.datePart = new LoadSpanProperty(this);
                }

                return this.datePart;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.GaugeType"/> property
        /// </summary>
        public LoadSpanProperty GaugeType
        {
            get
            {
                if (this.gaugeType == null)
                {
                    this.gaugeType = new LoadSpanProperty(this);
                }

                return this.gaugeType;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="QueryChart.SortDirection"/> property
        /// </summary>
        public LoadSpanProperty SortDirection
        {
            get
            {
                if (this.sortDirection == null)
                {
                    this.sortDirection = new LoadSpanProperty(this);
                }

                return this.sortDirection;
            }
        }


        /// <summary>
        /// The <see cref="Query"/> <see cref="LoadSpanBase"/> associated with <see cref="QueryChart.Query"/>
        /// </summary>
        public QueryLoadSpan Query
        {
            // A child span made here has loadAllProperties false and this span as container, as
            // does the Author span below.
            get
            {
                if (this.query == null)
                {
                    this.query = new QueryLoadSpan(false, this);
                }

                return this.query;
            }
        }

        /// <summary>
        /// The <see cref="SupportRepresentative"/> <see cref="LoadSpanBase"/> associated with <see cref="QueryChart.Author"/>
        /// </summary>
        public SupportRepresentativeLoadSpan Author
        {
            get
            {
                if (this.author == null)
                {
                    this.author = new SupportRepresentativeLoadSpan(false, this);
                }

                return this.author;
            }
        }


        /// <summary>
        /// Determines if any of the <see cref="LoadSpanProperty"/> properties should be loaded
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                // Stops at the first true flag, so properties after it are not created by this
                // call. Query and Author count only through their own Load flag.
                return this.CountColumn.Load || this.GaugeColumn.Load || this.MeFilterColumn.Load || this.OrderByColumn.Load || this.Title.Load || this.Top.Load || this.Take.Load || this.MaxGaugeValue.Load || this.ChartType.Load || this.IsChart.Load || this.TeamChart.Load || this.GaugeColor.Load || this.IsTotalGauge.Load || this.Module.Load || this.DatePart.Load || this.GaugeType.Load || this.SortDirection.Load || this.Query.Load || this.Author.Load;
            }
        }

        /// <summary>
        /// Determines if any of the <see cref="LoadSpanProperty"/> properties are dirty
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                // Uses the same order and short-circuit as LoadProperties, testing each State
                // against LoadSpanState.Dirty.
                return this.CountColumn.State.Equals(LoadSpanState.Dirty) || this.GaugeColumn.State.Equals(LoadSpanState.Dirty) || this.MeFilterColumn.State.Equals(LoadSpanState.Dirty) || this.OrderByColumn.State.Equals(LoadSpanState.Dirty) || this.Title.State.Equals(LoadSpanState.Dirty) || this.Top.State.Equals(LoadSpanState.Dirty) || this.Take.State.Equals(LoadSpanState.Dirty) || this.MaxGaugeValue.State.Equals(LoadSpanState.Dirty) || this.ChartType.State.Equals(LoadSpanState.Dirty) || this.IsChart.State.Equals(LoadSpanState.Dirty) || this.TeamChart.State.Equals(LoadSpanState.Dirty) || this.GaugeColor.State.Equals(LoadSpanState.Dirty) || this.IsTotalGauge.State.Equals(LoadSpanState.Dirty) || this.Module.State.Equals(LoadSpanState.Dirty) || this.DatePart.State.Equals(LoadSpanState.Dirty) || this.GaugeType.State.Equals(LoadSpanState.Dirty) || this.SortDirection.State.Equals(LoadSpanState.Dirty) || this.Query.State.Equals(LoadSpanState.Dirty) || this.Author.State.Equals(LoadSpanState.Dirty);
            }
        }


        /// <summary>
        /// Overwrites the current load properties and settings to match those in the specified load span
        /// </summary>
        /// <param name="loadSpan">The load span to copy</param>
        internal virtual void Merge(QueryChartLoadSpan loadSpan)
        {
            // Flags are combined with OR: a field loaded on either side stays loaded, and no flag
            // is ever cleared. For example, this Top false and source Top true gives true. A null
            // loadSpan throws a NullReferenceException here.
            this.CountColumn.Load = this.CountColumn.Load || loadSpan.CountColumn.Load;
            this.GaugeColumn.Load = this.GaugeColumn.Load || loadSpan.GaugeColumn.Load;
            this.MeFilterColumn.Load = this.MeFilterColumn.Load || loadSpan.MeFilterColumn.Load;
            this.OrderByColumn.Load = this.OrderByColumn.Load || loadSpan.OrderByColumn.Load;
            this.Title.Load = this.Title.Load || loadSpan.Title.Load;
            this.Top.Load = this.Top.Load || loadSpan.Top.Load;
            this.Take.Load = this.Take.Load || loadSpan.Take.Load;
            this.MaxGaugeValue.Load = this.MaxGaugeValue.Load || loadSpan.MaxGaugeValue.Load;
            this.ChartType.Load = this.ChartType.Load || loadSpan.ChartType.Load;
            this.IsChart.Load = this.IsChart.Load || loadSpan.IsChart.Load;
            this.TeamChart.Load = this.TeamChart.Load || loadSpan.TeamChart.Load;
            this.GaugeColor.Load = this.GaugeColor.Load || loadSpan.GaugeColor.Load;
            this.IsTotalGauge.Load = this.IsTotalGauge.Load || loadSpan.IsTotalGauge.Load;
            this.Module.Load = this.Module.Load || loadSpan.Module.Load;
            this.DatePart.Load = this.DatePart.Load || loadSpan.DatePart.Load;
            this.GaugeType.Load = this.GaugeType.Load || loadSpan.GaugeType.Load;
            this.SortDirection.Load = this.SortDirection.Load || loadSpan.SortDirection.Load;
            // The source's Query or Author is merged in only when its Load flag is true. Otherwise
            // this side's child keeps its own flags.
            if (loadSpan.Query.Load)
            {
                this.Query.Merge(loadSpan.Query);
            }
            if (loadSpan.Author.Load)
            {
                this.Author.Merge(loadSpan.Author);
            }

            // Runs after every flag assignment and child merge. Each State, including those of
            // Query and Author whether they were merged or not, is then set from the source.
            this.CountColumn.SetState(loadSpan.CountColumn.State);
            this.GaugeColumn.SetState(loadSpan.GaugeColumn.State);
            this.MeFilterColumn.SetState(loadSpan.MeFilterColumn.State);
            this.OrderByColumn.SetState(loadSpan.OrderByColumn.State);
            this.Title.SetState(loadSpan.Title.State);
            this.Top.SetState(loadSpan.Top.State);
            this.Take.SetState(loadSpan.Take.State);
            this.MaxGaugeValue.SetState(loadSpan.MaxGaugeValue.State);
            this.ChartType.SetState(loadSpan.ChartType.State);
            this.IsChart.SetState(loadSpan.IsChart.State);
            this.TeamChart.SetState(loadSpan.TeamChart.State);
            this.GaugeColor.SetState(loadSpan.GaugeColor.State);
            this.IsTotalGauge.SetState(loadSpan.IsTotalGauge.State);
            this.Module.SetState(loadSpan.Module.State);
            this.DatePart.SetState(loadSpan.DatePart.State);
            this.GaugeType.SetState(loadSpan.GaugeType.State);
            this.SortDirection.SetState(loadSpan.SortDirection.State);
            this.Query.SetState(loadSpan.Query.State);
            this.Author.SetState(loadSpan.Author.State);
        }

        /// <summary>
        /// Sets all loading properties to load
        /// </summary>
        public override void LoadAllProperties()
        {
            // Creates every property object as a side effect. For Query and Author only their own
            // Load flag is set here, not the flags of their fields, and States are left alone.
            this.CountColumn.Load = true;
            this.GaugeColumn.Load = true;
            this.MeFilterColumn.Load = true;
            this.OrderByColumn.Load = true;
            this.Title.Load = true;
            this.Top.Load = true;
            this.Take.Load = true;
            this.MaxGaugeValue.Load = true;
            this.ChartType.Load = true;
            this.IsChart.Load = true;
            this.TeamChart.Load = true;
            this.GaugeColor.Load = true;
            this.IsTotalGauge.Load = true;
            this.Module.Load = true;
            this.DatePart.Load = true;
            this.GaugeType.Load = true;
            this.SortDirection.Load = true;
            this.Query.Load = true;
            this.Author.Load = true;
        }

    }

}
