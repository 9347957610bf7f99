using System;
using System.Runtime.Serialization;
using System.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// AlertBase is the base implementation of Alert.
	/// </summary>
	[DataContract]
	public abstract class AlertBase : EntityBase
	{
		/// <summary>
		/// Initialize a new instance.
		/// </summary>
		public AlertBase() : this(0) { }

		/// <summary>
		/// Initialize a new instance.
		/// </summary>
		/// <param name="identifier"></param>
		public AlertBase(int identifier) : this(identifier, null) { }

		/// <summary>
		/// Initialize a new instance.
		/// </summary>
		/// <param name="alertLoadSpan"></param>
		public AlertBase(int identifier, AlertLoadSpan alertLoadSpan) : base(identifier)
		{
			// A null span means nothing is preloaded, so every field loads lazily on first read. A
			// non-null span is not stored as is; a new AlertLoadSpan is built from it.
			if (alertLoadSpan == null) this.loadSpan = new AlertLoadSpan(false);
			else this.loadSpan = new AlertLoadSpan(alertLoadSpan);
		}

		/// <summary>
		/// This field is shared with a containing entity after SetLoadSpan, so changes to its
		/// states are visible outside this alert.
		/// </summary>
		private AlertLoadSpan loadSpan;

		/// <summary>
		/// Gets the Load Span on the properties of the class.
		/// </summary>
		public AlertLoadSpan LoadSpan
		{
			// The field can be null even though every constructor sets it, because the data
			// contract serializer builds objects without running constructors and this field is
			// not a DataMember. Recreating the span here means a deserialized alert starts with a
			// fresh span instead of throwing.
			get { if (loadSpan == null) loadSpan = new AlertLoadSpan(false); return loadSpan; }
		}

		#region Properties

		/// <summary>
		/// Strings default to empty rather than null, matching the setters, which never store null.
		/// </summary>
		protected string countColumn = String.Empty;
		protected string columnValue = String.Empty;
		protected string title = String.Empty;
		protected int threshold;
		protected bool met;
		protected bool alertViaDashboard;
		protected bool alertViaEmail;
		protected bool alertViaPager;
		protected bool alertedViaDashboard;
		protected bool alertedViaEmail;
		protected bool alertedViaPager;
		/// <summary>
		/// MinValue is the unset value for both dates. Code reading them must treat MinValue as
		/// "not set" rather than as a real date.
		/// </summary>
		protected DateTime reinstatementDate = DateTime.MinValue;
		protected DateTime dateExceeded = DateTime.MinValue;
		protected int valueWhenExceeded;
		protected bool isTotalAlert;
		protected int reinstatementInterval;
		/// <summary>
		/// Both enums start at -1 instead of the enum's zero value, so a field that was never set
		/// is distinguishable from the member whose value is 0.
		/// </summary>
		protected AlertComparison alertComparison = (AlertComparison)(-1);
		protected DatePart datePart = (DatePart)(-1);
		protected Query query;
		protected SupportRepresentative author;
		protected SupportRepresentative assignee;
		protected Alert parent;
		protected AlertCustomNotification emailCustomNotification;
		protected AlertCustomNotification pagerCustomNotification;

		/// <summary>
		/// Gets or sets the CountColumn.
		/// </summary>
		[DataMember]
		public virtual string CountColumn
		{
			// Every property getter and setter below follows this same pattern; a change to it
			// needs to be applied to each of them.
			get
			{
				// Lazy loading only happens for a persisted entity that is not being filled right
				// now. New entities have nothing to fetch, and a read during loading must not
				// start a nested Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CountColumn.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.CountColumn.Load)
					{
						this.LogLazyLoad();
						// Writing to the field directly is safe here because the LoadSpan read in
						// the condition above has already ensured the field is not null.
						this.loadSpan.CountColumn.Load = true; // mark the value as loaded so we don't log again.
					}
					// Fill is given the whole alert, not just this field. The cast requires the
					// runtime type to be Alert, so any other subclass throws InvalidCastException
					// on the first lazy read. If the state is still Unloaded afterwards, every
					// later read calls Fill again, but the lazy load is logged only once.
					AlertService.Fill((Alert)this);
				}
				return this.countColumn;
			}
			set
			{
				// The check comes before any state change, so a rejected edit on a read-only
				// instance leaves both the value and its load state as they were.
				this.VerifyIsEditable();

				// Null and whitespace-only input are both stored as the empty string, and
				// surrounding spaces are removed, so "  abc " is stored as "abc". The Dirty
				// comparison below uses the trimmed value, which means re-setting " abc" over
				// "abc" does not mark the field changed.
				string v = value==null?String.Empty:value.Trim();

				// A value written during loading counts as Loaded, not Dirty, so filling from the
				// data service never marks fields as edits. Outside loading, a field that was
				// still Unloaded becomes Dirty even if the new value matches the default, because
				// the stored value was never known.
				if (this.IsLoading) this.LoadSpan.CountColumn.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.CountColumn.State == LoadSpanState.Unloaded || this.countColumn != v) this.LoadSpan.CountColumn.SetState(LoadSpanState.Dirty);
				this.countColumn = v;
			}
		}

		/// <summary>
		/// Gets or sets the ColumnValue.
		/// </summary>
		[DataMember]
		public virtual string ColumnValue
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ColumnValue.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.ColumnValue.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ColumnValue.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.columnValue;
			}
			set
			{
				this.VerifyIsEditable();

				string v = value==null?String.Empty:value.Trim();

				if (this.IsLoading) this.LoadSpan.ColumnValue.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.ColumnValue.State == LoadSpanState.Unloaded || this.columnValue != v) this.LoadSpan.ColumnValue.SetState(LoadSpanState.Dirty);
				this.columnValue = v;
			}
		}

		/// <summary>
		/// Gets or sets the Title.
		/// </summary>
		[DataMember]
		public virtual string Title
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Title.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Title.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Title.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.title;
			}
			set
			{
				this.VerifyIsEditable();

				string v = value==null?String.Empty:value.Trim();

				if (this.IsLoading) this.LoadSpan.Title.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Title.State == LoadSpanState.Unloaded || this.title != v) this.LoadSpan.Title.SetState(LoadSpanState.Dirty);
				this.title = v;
			}
		}

		/// <summary>
		/// Gets or sets the Threshold.
		/// </summary>
		[DataMember]
		public virtual int Threshold
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Threshold.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Threshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Threshold.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.threshold;
			}
			set
			{
				this.VerifyIsEditable();

				int v = value;

				// Value types are stored without normalisation, so 0 and negative numbers pass
				// through unchanged. Writing the same number to a Loaded field keeps it Loaded.
				if (this.IsLoading) this.LoadSpan.Threshold.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Threshold.State == LoadSpanState.Unloaded || this.threshold != v) this.LoadSpan.Threshold.SetState(LoadSpanState.Dirty);
				this.threshold = v;
			}
		}

		/// <summary>
		/// Gets or sets the Met.
		/// </summary>
		[DataMember]
		public virtual bool Met
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Met.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Met.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Met.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.met;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.Met.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Met.State == LoadSpanState.Unloaded || this.met != v) this.LoadSpan.Met.SetState(LoadSpanState.Dirty);
				this.met = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertViaDashboard.
		/// </summary>
		[DataMember]
		public virtual bool AlertViaDashboard
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertViaDashboard.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertViaDashboard.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertViaDashboard.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertViaDashboard;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.AlertViaDashboard.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertViaDashboard.State == LoadSpanState.Unloaded || this.alertViaDashboard != v) this.LoadSpan.AlertViaDashboard.SetState(LoadSpanState.Dirty);
				this.alertViaDashboard = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertViaEmail.
		/// </summary>
		[DataMember]
		public virtual bool AlertViaEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertViaEmail.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertViaEmail.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertViaEmail.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertViaEmail;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.AlertViaEmail.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertViaEmail.State == LoadSpanState.Unloaded || this.alertViaEmail != v) this.LoadSpan.AlertViaEmail.SetState(LoadSpanState.Dirty);
				this.alertViaEmail = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertViaPager.
		/// </summary>
		[DataMember]
		public virtual bool AlertViaPager
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertViaPager.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertViaPager.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertViaPager.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertViaPager;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.AlertViaPager.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertViaPager.State == LoadSpanState.Unloaded || this.alertViaPager != v) this.LoadSpan.AlertViaPager.SetState(LoadSpanState.Dirty);
				this.alertViaPager = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertedViaDashboard.
		/// </summary>
		[DataMember]
		public virtual bool AlertedViaDashboard
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertedViaDashboard.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertedViaDashboard.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertedViaDashboard.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertedViaDashboard;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.AlertedViaDashboard.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertedViaDashboard.State == LoadSpanState.Unloaded || this.alertedViaDashboard != v) this.LoadSpan.AlertedViaDashboard.SetState(LoadSpanState.Dirty);
				this.alertedViaDashboard = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertedViaEmail.
		/// </summary>
		[DataMember]
		public virtual bool AlertedViaEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertedViaEmail.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertedViaEmail.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertedViaEmail.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertedViaEmail;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.AlertedViaEmail.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertedViaEmail.State == LoadSpanState.Unloaded || this.alertedViaEmail != v) this.LoadSpan.AlertedViaEmail.SetState(LoadSpanState.Dirty);
				this.alertedViaEmail = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertedViaPager.
		/// </summary>
		[DataMember]
		public virtual bool AlertedViaPager
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertedViaPager.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertedViaPager.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertedViaPager.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertedViaPager;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.AlertedViaPager.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertedViaPager.State == LoadSpanState.Unloaded || this.alertedViaPager != v) this.LoadSpan.AlertedViaPager.SetState(LoadSpanState.Dirty);
				this.alertedViaPager = v;
			}
		}

		/// <summary>
		/// Gets or sets the ReinstatementDate.
		/// </summary>
		[DataMember]
		public virtual DateTime ReinstatementDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ReinstatementDate.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.ReinstatementDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReinstatementDate.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.reinstatementDate;
			}
			set
			{
				this.VerifyIsEditable();

				DateTime v = value;

				// DateTime inequality compares ticks only, so changing just the Kind of an
				// otherwise equal date does not mark the field Dirty.
				if (this.IsLoading) this.LoadSpan.ReinstatementDate.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.ReinstatementDate.State == LoadSpanState.Unloaded || this.reinstatementDate != v) this.LoadSpan.ReinstatementDate.SetState(LoadSpanState.Dirty);
				this.reinstatementDate = v;
			}
		}

		/// <summary>
		/// Gets or sets the DateExceeded.
		/// </summary>
		[DataMember]
		public virtual DateTime DateExceeded
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DateExceeded.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.DateExceeded.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DateExceeded.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.dateExceeded;
			}
			set
			{
				this.VerifyIsEditable();

				DateTime v = value;

				if (this.IsLoading) this.LoadSpan.DateExceeded.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.DateExceeded.State == LoadSpanState.Unloaded || this.dateExceeded != v) this.LoadSpan.DateExceeded.SetState(LoadSpanState.Dirty);
				this.dateExceeded = v;
			}
		}

		/// <summary>
		/// Gets or sets the ValueWhenExceeded.
		/// </summary>
		[DataMember]
		public virtual int ValueWhenExceeded
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ValueWhenExceeded.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.ValueWhenExceeded.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ValueWhenExceeded.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.valueWhenExceeded;
			}
			set
			{
				this.VerifyIsEditable();

				int v = value;

				if (this.IsLoading) this.LoadSpan.ValueWhenExceeded.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.ValueWhenExceeded.State == LoadSpanState.Unloaded || this.valueWhenExceeded != v) this.LoadSpan.ValueWhenExceeded.SetState(LoadSpanState.Dirty);
				this.valueWhenExceeded = v;
			}
		}

		/// <summary>
		/// Gets or sets the IsTotalAlert.
		/// </summary>
		[DataMember]
		public virtual bool IsTotalAlert
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IsTotalAlert.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.IsTotalAlert.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsTotalAlert.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.isTotalAlert;
			}
			set
			{
				this.VerifyIsEditable();

				bool v = value;

				if (this.IsLoading) this.LoadSpan.IsTotalAlert.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.IsTotalAlert.State == LoadSpanState.Unloaded || this.isTotalAlert != v) this.LoadSpan.IsTotalAlert.SetState(LoadSpanState.Dirty);
				this.isTotalAlert = v;
			}
		}

		/// <summary>
		/// Gets or sets the ReinstatementInterval.
		/// </summary>
		[DataMember]
		public virtual int ReinstatementInterval
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ReinstatementInterval.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.ReinstatementInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReinstatementInterval.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.reinstatementInterval;
			}
			set
			{
				this.VerifyIsEditable();

				int v = value;

				if (this.IsLoading) this.LoadSpan.ReinstatementInterval.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.ReinstatementInterval.State == LoadSpanState.Unloaded || this.reinstatementInterval != v) this.LoadSpan.ReinstatementInterval.SetState(LoadSpanState.Dirty);
				this.reinstatementInterval = v;
			}
		}

		/// <summary>
		/// Gets or sets the AlertComparison.
		/// </summary>
		[DataMember]
		public virtual AlertComparison AlertComparison
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AlertComparison.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.AlertComparison.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AlertComparison.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.alertComparison;
			}
			set
			{
				this.VerifyIsEditable();

				AlertComparison v = value;

				if (this.IsLoading) this.LoadSpan.AlertComparison.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.AlertComparison.State == LoadSpanState.Unloaded || this.alertComparison != v) this.LoadSpan.AlertComparison.SetState(LoadSpanState.Dirty);
				this.alertComparison = v;
			}
		}

		/// <summary>
		/// Gets or sets the DatePart.
		/// </summary>
		[DataMember]
		public virtual DatePart DatePart
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DatePart.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.DatePart.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DatePart.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				return this.datePart;
			}
			set
			{
				this.VerifyIsEditable();

				DatePart v = value;

				if (this.IsLoading) this.LoadSpan.DatePart.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.DatePart.State == LoadSpanState.Unloaded || this.datePart != v) this.LoadSpan.DatePart.SetState(LoadSpanState.Dirty);
				this.datePart = v;
			}
		}

		/// <summary>
		/// Gets or sets the Query.
		/// </summary>
		[DataMember]
		public virtual Query Query
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Query.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Query.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Query.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				// These getters never return null. When no object is set, a blank read-only
				// placeholder is created and kept, so callers cannot use null to check whether a
				// reference exists.
				if ((object)this.query == null)
				{
					this.query = new Query();
					// Merge runs before SetLoadSpan so that whatever the placeholder's own span
					// holds is folded into this alert's sub-span before that sub-span replaces it.
					// After this, the child and this alert track the same span instance.
					this.LoadSpan.Query.Merge(this.query.LoadSpan);
					this.query.SetLoadSpan(this.LoadSpan.Query);
					// The placeholder is read-only, so code cannot fill in a reference by editing
					// the object returned here; assign a new object through the setter instead.
					this.query.SetReadOnly();
				}
				return this.query;
			}
			set
			{
				this.VerifyIsEditable();

				Query v = value;

				// The cast to object forces reference comparison, so an overloaded == on the
				// entity type cannot change the result. Assigning a different instance with equal
				// contents still marks the field Dirty.
				if (this.IsLoading) this.LoadSpan.Query.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Query.State == LoadSpanState.Unloaded || (object)this.query != (object)v) this.LoadSpan.Query.SetState(LoadSpanState.Dirty);
				this.query = v;

				// Null is stored as given. The getter later replaces it with a placeholder, so a
				// null set here reads back as a blank object, not null.
				if ((object)this.query != null)
				{
					// When the same instance is assigned again, its span is already this alert's
					// sub-span, so the reference check skips merging a span into itself.
					if (!object.ReferenceEquals(this.query.LoadSpan, this.LoadSpan.Query))
					{
						this.LoadSpan.Query.Merge(this.query.LoadSpan);
						this.query.SetLoadSpan(this.LoadSpan.Query);
					}
					// The assigned object itself is marked read-only, so the caller's instance can
					// no longer be edited after this assignment, whether or not it was shared
					// elsewhere.
					this.query.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Author.
		/// </summary>
		[DataMember]
		public virtual SupportRepresentative Author
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Author.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				if ((object)this.author == null)
				{
					this.author = new SupportRepresentative();
					this.LoadSpan.Author.Merge(this.author.LoadSpan);
					this.author.SetLoadSpan(this.LoadSpan.Author);
					this.author.SetReadOnly();
				}
				return this.author;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative v = value;

				if (this.IsLoading) this.LoadSpan.Author.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Author.State == LoadSpanState.Unloaded || (object)this.author != (object)v) this.LoadSpan.Author.SetState(LoadSpanState.Dirty);
				this.author = v;

				if ((object)this.author != null)
				{
					if (!object.ReferenceEquals(this.author.LoadSpan, this.LoadSpan.Author))
					{
						this.LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(this.LoadSpan.Author);
					}
					this.author.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Assignee.
		/// </summary>
		[DataMember]
		public virtual SupportRepresentative Assignee
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Assignee.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Assignee.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Assignee.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				if ((object)this.assignee == null)
				{
					this.assignee = new SupportRepresentative();
					this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
					this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					this.assignee.SetReadOnly();
				}
				return this.assignee;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative v = value;

				if (this.IsLoading) this.LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Assignee.State == LoadSpanState.Unloaded || (object)this.assignee != (object)v) this.LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
				this.assignee = v;

				if ((object)this.assignee != null)
				{
					if (!object.ReferenceEquals(this.assignee.LoadSpan, this.LoadSpan.Assignee))
					{
						this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
						this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					}
					this.assignee.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Parent.
		/// </summary>
		[DataMember]
		public virtual Alert Parent
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Parent.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.Parent.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Parent.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				if ((object)this.parent == null)
				{
					// A new Alert placeholder runs the full constructor chain, so it gets its own
					// span, and the lines below then replace that span with this alert's Parent
					// sub-span.
					this.parent = new Alert();
					this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
					this.parent.SetLoadSpan(this.LoadSpan.Parent);
					this.parent.SetReadOnly();
				}
				return this.parent;
			}
			set
			{
				this.VerifyIsEditable();

				Alert v = value;

				if (this.IsLoading) this.LoadSpan.Parent.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.Parent.State == LoadSpanState.Unloaded || (object)this.parent != (object)v) this.LoadSpan.Parent.SetState(LoadSpanState.Dirty);
				this.parent = v;

				if ((object)this.parent != null)
				{
					if (!object.ReferenceEquals(this.parent.LoadSpan, this.LoadSpan.Parent))
					{
						this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
						this.parent.SetLoadSpan(this.LoadSpan.Parent);
					}
					this.parent.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the EmailCustomNotification.
		/// </summary>
		[DataMember]
		public virtual AlertCustomNotification EmailCustomNotification
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.EmailCustomNotification.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.EmailCustomNotification.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.EmailCustomNotification.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				if ((object)this.emailCustomNotification == null)
				{
					this.emailCustomNotification = new AlertCustomNotification();
					this.LoadSpan.EmailCustomNotification.Merge(this.emailCustomNotification.LoadSpan);
					this.emailCustomNotification.SetLoadSpan(this.LoadSpan.EmailCustomNotification);
					this.emailCustomNotification.SetReadOnly();
				}
				return this.emailCustomNotification;
			}
			set
			{
				this.VerifyIsEditable();

				AlertCustomNotification v = value;

				if (this.IsLoading) this.LoadSpan.EmailCustomNotification.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.EmailCustomNotification.State == LoadSpanState.Unloaded || (object)this.emailCustomNotification != (object)v) this.LoadSpan.EmailCustomNotification.SetState(LoadSpanState.Dirty);
				this.emailCustomNotification = v;

				if ((object)this.emailCustomNotification != null)
				{
					if (!object.ReferenceEquals(this.emailCustomNotification.LoadSpan, this.LoadSpan.EmailCustomNotification))
					{
						this.LoadSpan.EmailCustomNotification.Merge(this.emailCustomNotification.LoadSpan);
						this.emailCustomNotification.SetLoadSpan(this.LoadSpan.EmailCustomNotification);
					}
					this.emailCustomNotification.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the PagerCustomNotification.
		/// </summary>
		[DataMember]
		public virtual AlertCustomNotification PagerCustomNotification
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PagerCustomNotification.State == LoadSpanState.Unloaded)
				{
					// if the value is not marked as loaded, log the lazy load so we can minimize the lazy loads.
					if (!this.LoadSpan.PagerCustomNotification.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.PagerCustomNotification.Load = true; // mark the value as loaded so we don't log again.
					}
					AlertService.Fill((Alert)this);
				}
				if ((object)this.pagerCustomNotification == null)
				{
					this.pagerCustomNotification = new AlertCustomNotification();
					this.LoadSpan.PagerCustomNotification.Merge(this.pagerCustomNotification.LoadSpan);
					this.pagerCustomNotification.SetLoadSpan(this.LoadSpan.PagerCustomNotification);
					this.pagerCustomNotification.SetReadOnly();
				}
				return this.pagerCustomNotification;
			}
			set
			{
				this.VerifyIsEditable();

				AlertCustomNotification v = value;

				if (this.IsLoading) this.LoadSpan.PagerCustomNotification.SetState(LoadSpanState.Loaded);
				else if(this.LoadSpan.PagerCustomNotification.State == LoadSpanState.Unloaded || (object)this.pagerCustomNotification != (object)v) this.LoadSpan.PagerCustomNotification.SetState(LoadSpanState.Dirty);
				this.pagerCustomNotification = v;

				if ((object)this.pagerCustomNotification != null)
				{
					if (!object.ReferenceEquals(this.pagerCustomNotification.LoadSpan, this.LoadSpan.PagerCustomNotification))
					{
						this.LoadSpan.PagerCustomNotification.Merge(this.pagerCustomNotification.LoadSpan);
						this.pagerCustomNotification.SetLoadSpan(this.LoadSpan.PagerCustomNotification);
					}
					this.pagerCustomNotification.SetReadOnly();
				}
			}
		}

		#endregion

		#region SetReadOnly / SetLoadSpan

		/// <summary>
		/// When called it marks the instance as IsReadOnly = true;
		/// </summary>
		/// <remarks>
		/// Recursive to any instances contained in any properties.
		/// </remarks>
		internal override void SetReadOnly()
		{
			// The base call marks this alert itself. The contained objects are marked after it, so
			// a read-only alert never holds an editable reference it already had.
			base.SetReadOnly();

			// Only the backing fields are visited, not the properties, so marking read-only never
			// starts a lazy load and never creates placeholders for references that were never
			// set.
			if ((object)this.query != null) this.query.SetReadOnly();
			if ((object)this.author != null) this.author.SetReadOnly();
			if ((object)this.assignee != null) this.assignee.SetReadOnly();
			if ((object)this.parent != null) this.parent.SetReadOnly();
			if ((object)this.emailCustomNotification != null) this.emailCustomNotification.SetReadOnly();
			if ((object)this.pagerCustomNotification != null) this.pagerCustomNotification.SetReadOnly();
		}

		/// <summary>
		/// Set the load span on the item.
		/// </summary>
		/// <param name="loadSpan"></param>
		internal void SetLoadSpan(AlertLoadSpan loadSpan)
		{
			// Null is rejected so that a shared sub-span is never silently swapped for the fresh,
			// unshared span the LoadSpan getter would create.
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			// This replaces the span wholesale. A containing entity uses it to make this alert
			// share one of its sub-spans, so load state set through either one is seen by both.
			this.loadSpan = loadSpan;
		}

		#endregion

	}
}
