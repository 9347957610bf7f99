using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// This is the generated base class for <see cref="IncidentTemplate"/>. 
	/// </summary>
	public abstract class IncidentTemplateBase : Fenvolia.cSupport.Entities.EntityBase
	{
		/// <summary>
		/// Identifier 0 with a default span.
		/// </summary>
		public IncidentTemplateBase()
			: this(0)
		{
		}

		public IncidentTemplateBase(int identifier)
			: this(identifier, null)
		{
		}

		/// <summary>
		/// Stores a new span built from the given one, not the given instance. SetLoadSpan is the
		/// path that keeps a span by reference. A null argument gives a span built with false.
		/// </summary>
		public IncidentTemplateBase(int identifier, IncidentTemplateLoadSpan incidentTemplateLoadSpan)
			: base(identifier)
		{
			if (incidentTemplateLoadSpan == null)
			{
				this.loadSpan = new IncidentTemplateLoadSpan(false);
			}
			else
			{
				this.loadSpan = new IncidentTemplateLoadSpan(incidentTemplateLoadSpan);
			}
		}

		#region LoadSpan
		/// <summary>
		/// Returns the <see cref="IncidentTemplateLoadSpan"/> for this instance.
		/// </summary>
		public IncidentTemplateLoadSpan LoadSpan 
		{ 
			// Never returns null. A span built with false is created if none is set.
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new IncidentTemplateLoadSpan(false);
				}

				return this.loadSpan;
			}
		}
		#endregion // LoadSpan

		#region Guid
		/// <summary>
		/// Gets/Sets Guid based on Entity.IncidentTemplate.Guid.
		/// </summary>
		public virtual System.Guid Guid
		{
			get
			{
				// Skipped while IsLoading is set, so reads made during a fill do not start another
				// Fill. Skipped for IsNew templates too, which return the field's initial value.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Guid.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Guid.Load)
					{
						// LogLazyLoad runs only while this field's Load flag is false. Setting the
						// flag right after limits the log to the first lazy read of the field.
						this.LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}

					// One Fill call serves every property. The as cast passes null when this
					// instance is not an IncidentTemplate. If Fill leaves this field Unloaded,
					// every later read calls Fill again.
					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				// Guid.Empty until a fill or a setter provides a value.
				return this.guid;
			}
			set
			{
				// This check comes first, so if it rejects the write, neither the state nor the
				// field has been touched.
				this.VerifyIsEditable();

				System.Guid newValue = value;

				// During a fill the value comes from storage, so it is only marked Loaded. Marking
				// it Dirty here would report every filled field as changed.
				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Dirty rule: an Unloaded field always becomes Dirty, even when the new value
					// equals the initial one. A loaded field becomes Dirty only on a real change,
					// and this setter never puts it back to Loaded.
					if (this.LoadSpan.Guid.State == LoadSpanState.Unloaded || this.guid != newValue)
					{
						this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
					}
				}

				this.guid = newValue;
			}
		}
		#endregion
		
		#region Name
		/// <summary>
		/// Gets/Sets Name based on Entity.IncidentTemplate.Name.
		/// </summary>
		public virtual System.String Name
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Name.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Name.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.name;
			}
			set
			{
				this.VerifyIsEditable();

				// Null becomes String.Empty and surrounding whitespace is trimmed before the
				// comparison below. So "  Printer jam " equals a loaded "Printer jam" and does not
				// mark the field Dirty. The field never holds null.
				System.String newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.Name.State == LoadSpanState.Unloaded || this.name != newValue)
					{
						this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
					}
				}

				this.name = newValue;
			}
		}
		#endregion
		
		#region IssueDescription
		/// <summary>
		/// Gets/Sets IssueDescription based on Entity.IncidentTemplate.IssueDescription.
		/// </summary>
		public virtual System.String IssueDescription
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IssueDescription.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.IssueDescription.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IssueDescription.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.issueDescription;
			}
			set
			{
				this.VerifyIsEditable();

				// Null and whitespace are handled as in Name, so a loaded text that differs only
				// in padding is not a change.
				System.String newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.IssueDescription.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.IssueDescription.State == LoadSpanState.Unloaded || this.issueDescription != newValue)
					{
						this.LoadSpan.IssueDescription.SetState(LoadSpanState.Dirty);
					}
				}

				this.issueDescription = newValue;
			}
		}
		#endregion
		
		#region IssueResolution
		/// <summary>
		/// Gets/Sets IssueResolution based on Entity.IncidentTemplate.IssueResolution.
		/// </summary>
		public virtual System.String IssueResolution
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IssueResolution.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.IssueResolution.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IssueResolution.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.issueResolution;
			}
			set
			{
				this.VerifyIsEditable();

				// Null and whitespace are handled as in Name.
				System.String newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.IssueResolution.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.IssueResolution.State == LoadSpanState.Unloaded || this.issueResolution != newValue)
					{
						this.LoadSpan.IssueResolution.SetState(LoadSpanState.Dirty);
					}
				}

				this.issueResolution = newValue;
			}
		}
		#endregion
		
		#region DaysToFollowup
		/// <summary>
		/// Gets/Sets DaysToFollowup based on Entity.IncidentTemplate.DaysToFollowup.
		/// </summary>
		public virtual System.Int32 DaysToFollowup
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DaysToFollowup.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.DaysToFollowup.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DaysToFollowup.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.daysToFollowup;
			}
			set
			{
				this.VerifyIsEditable();

				System.Int32 newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.DaysToFollowup.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Example: DaysToFollowup is loaded as 5. Setting 5 leaves it Loaded, setting
					// 7 makes it Dirty, and setting 5 again keeps it Dirty.
					if (this.LoadSpan.DaysToFollowup.State == LoadSpanState.Unloaded || this.daysToFollowup != newValue)
					{
						this.LoadSpan.DaysToFollowup.SetState(LoadSpanState.Dirty);
					}
				}

				this.daysToFollowup = newValue;
			}
		}
		#endregion
		
		#region FollowupEnabled
		/// <summary>
		/// Gets/Sets FollowupEnabled based on Entity.IncidentTemplate.FollowupEnabled.
		/// </summary>
		public virtual System.Boolean FollowupEnabled
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FollowupEnabled.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.FollowupEnabled.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FollowupEnabled.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.followupEnabled;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.FollowupEnabled.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.FollowupEnabled.State == LoadSpanState.Unloaded || this.followupEnabled != newValue)
					{
						this.LoadSpan.FollowupEnabled.SetState(LoadSpanState.Dirty);
					}
				}

				this.followupEnabled = newValue;
			}
		}
		#endregion
		
		#region AvailableToCustomers
		/// <summary>
		/// Gets/Sets AvailableToCustomers based on Entity.IncidentTemplate.AvailableToCustomers.
		/// </summary>
		public virtual System.Boolean AvailableToCustomers
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AvailableToCustomers.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.AvailableToCustomers.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AvailableToCustomers.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.availableToCustomers;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.AvailableToCustomers.State == LoadSpanState.Unloaded || this.availableToCustomers != newValue)
					{
						this.LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Dirty);
					}
				}

				this.availableToCustomers = newValue;
			}
		}
		#endregion
		
		#region AvailableToReps
		/// <summary>
		/// Gets/Sets AvailableToReps based on Entity.IncidentTemplate.AvailableToReps.
		/// </summary>
		public virtual System.Boolean AvailableToReps
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AvailableToReps.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.AvailableToReps.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AvailableToReps.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.availableToReps;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.AvailableToReps.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.AvailableToReps.State == LoadSpanState.Unloaded || this.availableToReps != newValue)
					{
						this.LoadSpan.AvailableToReps.SetState(LoadSpanState.Dirty);
					}
				}

				this.availableToReps = newValue;
			}
		}
		#endregion
		
		#region AutoClose
		/// <summary>
		/// Gets/Sets AutoClose based on Entity.IncidentTemplate.AutoClose.
		/// </summary>
		public virtual System.Boolean AutoClose
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AutoClose.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.AutoClose.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AutoClose.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.autoClose;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.AutoClose.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.AutoClose.State == LoadSpanState.Unloaded || this.autoClose != newValue)
					{
						this.LoadSpan.AutoClose.SetState(LoadSpanState.Dirty);
					}
				}

				this.autoClose = newValue;
			}
		}
		#endregion
		
		#region AutoRecordTime
		/// <summary>
		/// Gets/Sets AutoRecordTime based on Entity.IncidentTemplate.AutoRecordTime.
		/// </summary>
		public virtual System.Boolean AutoRecordTime
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AutoRecordTime.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.AutoRecordTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AutoRecordTime.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.autoRecordTime;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.AutoRecordTime.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.AutoRecordTime.State == LoadSpanState.Unloaded || this.autoRecordTime != newValue)
					{
						this.LoadSpan.AutoRecordTime.SetState(LoadSpanState.Dirty);
					}
				}

				this.autoRecordTime = newValue;
			}
		}
		#endregion
		
		#region TimeWorkedHours
		/// <summary>
		/// Gets/Sets TimeWorkedHours based on Entity.IncidentTemplate.TimeWorkedHours.
		/// </summary>
		public virtual System.Int32 TimeWorkedHours
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TimeWorkedHours.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.TimeWorkedHours.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TimeWorkedHours.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.timeWorkedHours;
			}
			set
			{
				this.VerifyIsEditable();

				// Any Int32 is stored as given; the setter applies no range.
				System.Int32 newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.TimeWorkedHours.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.TimeWorkedHours.State == LoadSpanState.Unloaded || this.timeWorkedHours != newValue)
					{
						this.LoadSpan.TimeWorkedHours.SetState(LoadSpanState.Dirty);
					}
				}

				this.timeWorkedHours = newValue;
			}
		}
		#endregion
		
		#region TimeWorkedMinutes
		/// <summary>
		/// Gets/Sets TimeWorkedMinutes based on Entity.IncidentTemplate.TimeWorkedMinutes.
		/// </summary>
		public virtual System.Int32 TimeWorkedMinutes
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TimeWorkedMinutes.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.TimeWorkedMinutes.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TimeWorkedMinutes.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.timeWorkedMinutes;
			}
			set
			{
				this.VerifyIsEditable();

				// Any Int32 is stored as given; the setter applies no range.
				System.Int32 newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.TimeWorkedMinutes.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.TimeWorkedMinutes.State == LoadSpanState.Unloaded || this.timeWorkedMinutes != newValue)
					{
						this.LoadSpan.TimeWorkedMinutes.SetState(LoadSpanState.Dirty);
					}
				}

				this.timeWorkedMinutes = newValue;
			}
		}
		#endregion
		
		#region DisplayCallScript
		/// <summary>
		/// Gets/Sets DisplayCallScript based on Entity.IncidentTemplate.DisplayCallScript.
		/// </summary>
		public virtual System.Boolean DisplayCallScript
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DisplayCallScript.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.DisplayCallScript.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DisplayCallScript.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.displayCallScript;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.DisplayCallScript.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.DisplayCallScript.State == LoadSpanState.Unloaded || this.displayCallScript != newValue)
					{
						this.LoadSpan.DisplayCallScript.SetState(LoadSpanState.Dirty);
					}
				}

				this.displayCallScript = newValue;
			}
		}
		#endregion
		
		#region ShortDescription
		/// <summary>
		/// Gets/Sets ShortDescription based on Entity.IncidentTemplate.ShortDescription.
		/// </summary>
		public virtual System.String ShortDescription
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ShortDescription.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.ShortDescription.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ShortDescription.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.shortDescription;
			}
			set
			{
				this.VerifyIsEditable();

				// Null and whitespace are handled as in Name.
				System.String newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.ShortDescription.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.ShortDescription.State == LoadSpanState.Unloaded || this.shortDescription != newValue)
					{
						this.LoadSpan.ShortDescription.SetState(LoadSpanState.Dirty);
					}
				}

				this.shortDescription = newValue;
			}
		}
		#endregion
		
		#region Header
		/// <summary>
		/// Gets/Sets Header based on Entity.IncidentTemplate.Header.
		/// </summary>
		public virtual System.String Header
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Header.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Header.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Header.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.header;
			}
			set
			{
				this.VerifyIsEditable();

				// Null and whitespace are handled as in Name.
				System.String newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Header.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.Header.State == LoadSpanState.Unloaded || this.header != newValue)
					{
						this.LoadSpan.Header.SetState(LoadSpanState.Dirty);
					}
				}

				this.header = newValue;
			}
		}
		#endregion
		
		#region Footer
		/// <summary>
		/// Gets/Sets Footer based on Entity.IncidentTemplate.Footer.
		/// </summary>
		public virtual System.String Footer
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Footer.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Footer.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Footer.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.footer;
			}
			set
			{
				this.VerifyIsEditable();

				// Null and whitespace are handled as in Name.
				System.String newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Footer.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.Footer.State == LoadSpanState.Unloaded || this.footer != newValue)
					{
						this.LoadSpan.Footer.SetState(LoadSpanState.Dirty);
					}
				}

				this.footer = newValue;
			}
		}
		#endregion
		
		#region AppendText
		/// <summary>
		/// Gets/Sets AppendText based on Entity.IncidentTemplate.AppendText.
		/// </summary>
		public virtual System.Boolean AppendText
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AppendText.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.AppendText.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AppendText.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.appendText;
			}
			set
			{
				this.VerifyIsEditable();

				System.Boolean newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.AppendText.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.AppendText.State == LoadSpanState.Unloaded || this.appendText != newValue)
					{
						this.LoadSpan.AppendText.SetState(LoadSpanState.Dirty);
					}
				}

				this.appendText = newValue;
			}
		}
		#endregion
		
		#region RouteMethod
		/// <summary>
		/// Gets/Sets RouteMethod based on Entity.IncidentTemplate.RouteMethod.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentRouteMethod RouteMethod
		{
			get
			{
				// Same lazy-load rule as Guid. A template that was never filled or set returns the
				// -1 initial value.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RouteMethod.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.RouteMethod.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RouteMethod.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.routeMethod;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.IncidentRouteMethod newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.RouteMethod.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Enum values compare by number, so assigning the current value of a loaded
					// field is not a change.
					if (this.LoadSpan.RouteMethod.State == LoadSpanState.Unloaded || this.routeMethod != newValue)
					{
						this.LoadSpan.RouteMethod.SetState(LoadSpanState.Dirty);
					}
				}

				this.routeMethod = newValue;
			}
		}
	
		#endregion
		
		#region Priority
		/// <summary>
		/// Gets/Sets Priority based on Entity.IncidentTemplate.Priority.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentPriority Priority
		{
			get
			{
				// Same lazy-load rule as Guid. A template that was never filled or set returns the
				// -1 initial value.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Priority.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Priority.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				return this.priority;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.IncidentPriority newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Priority.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.Priority.State == LoadSpanState.Unloaded || this.priority != newValue)
					{
						this.LoadSpan.Priority.SetState(LoadSpanState.Dirty);
					}
				}

				this.priority = newValue;
			}
		}
	
		#endregion
		
		#region OpenStatus

		/// <summary>
		/// Gets/Sets OpenStatus based on Entity.IncidentTemplate.OpenStatusId.
		/// </summary>
		public virtual IncidentStatus OpenStatus
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OpenStatus.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.OpenStatus.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.OpenStatus.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				// This getter never returns null. When Fill left the field empty, or the template
				// is new, a blank read-only IncidentStatus wired to the OpenStatus span is created
				// and kept in the field. Later reads return that same instance, and SetReadOnly on
				// the template reaches it.
				if (this.openStatus == null)
				{
					openStatus = new IncidentStatus();
					this.LoadSpan.OpenStatus.Merge(openStatus.LoadSpan);
					openStatus.SetLoadSpan(this.LoadSpan.OpenStatus);
					openStatus.SetReadOnly();
				}

				return this.openStatus;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentStatus newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.OpenStatus.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// On IncidentStatus, != compares references unless that type overloads the
					// operator, so an equal but distinct instance counts as a change.
					if (this.LoadSpan.OpenStatus.State == LoadSpanState.Unloaded || this.openStatus != newValue)
					{
						this.LoadSpan.OpenStatus.SetState(LoadSpanState.Dirty);
					}
				}

				// Null may be assigned and marks the field Dirty, but the next read returns a
				// blank placeholder rather than null. Fill is not called again, because the state
				// is no longer Unloaded.
				this.openStatus = newValue;

				// Fix the load span
				if (this.openStatus != null)
				{
					// Merge runs before SetLoadSpan so that whatever the assigned status's own
					// span already records is folded into this template's OpenStatus span before
					// the status is switched over to it. Afterwards the template and the status
					// share one span object. The step is skipped when the status already uses that
					// span, so assigning the same object again never merges a span into itself.
					if (this.openStatus.LoadSpan != this.LoadSpan.OpenStatus)
					{
						this.LoadSpan.OpenStatus.Merge(openStatus.LoadSpan);
						openStatus.SetLoadSpan(this.LoadSpan.OpenStatus);
					}

					// This runs on every non-null assignment, even one that changed nothing. The
					// instance the caller passed in is the one made read-only.
					openStatus.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region ClosedStatus

		/// <summary>
		/// Gets/Sets ClosedStatus based on Entity.IncidentTemplate.ClosedStatusId.
		/// </summary>
		public virtual IncidentStatus ClosedStatus
		{
			// Same rules as OpenStatus: Fill on the first read of a saved template, and a blank
			// read-only IncidentStatus in place of null.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedStatus.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.ClosedStatus.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ClosedStatus.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.closedStatus == null)
				{
					closedStatus = new IncidentStatus();
					this.LoadSpan.ClosedStatus.Merge(closedStatus.LoadSpan);
					closedStatus.SetLoadSpan(this.LoadSpan.ClosedStatus);
					closedStatus.SetReadOnly();
				}

				return this.closedStatus;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentStatus newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.ClosedStatus.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Reference comparison, as for OpenStatus.
					if (this.LoadSpan.ClosedStatus.State == LoadSpanState.Unloaded || this.closedStatus != newValue)
					{
						this.LoadSpan.ClosedStatus.SetState(LoadSpanState.Dirty);
					}
				}

				this.closedStatus = newValue;

				// Fix the load span
				if (this.closedStatus != null)
				{
					// Shares the ClosedStatus span with the assigned status, merging first, as in
					// OpenStatus.
					if (this.closedStatus.LoadSpan != this.LoadSpan.ClosedStatus)
					{
						this.LoadSpan.ClosedStatus.Merge(closedStatus.LoadSpan);
						closedStatus.SetLoadSpan(this.LoadSpan.ClosedStatus);
					}

					closedStatus.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region Assignee

		/// <summary>
		/// Gets/Sets Assignee based on Entity.IncidentTemplate.AssigneeId.
		/// </summary>
		public virtual SupportRepresentative Assignee
		{
			// Same rules as OpenStatus, with a blank read-only SupportRepresentative as the
			// placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Assignee.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Assignee.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Assignee.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.assignee == null)
				{
					assignee = new SupportRepresentative();
					this.LoadSpan.Assignee.Merge(assignee.LoadSpan);
					assignee.SetLoadSpan(this.LoadSpan.Assignee);
					assignee.SetReadOnly();
				}

				return this.assignee;
			}
			set
			{
				this.VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.Assignee.State == LoadSpanState.Unloaded || this.assignee != newValue)
					{
						this.LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
					}
				}

				this.assignee = newValue;

				// Fix the load span
				if (this.assignee != null)
				{
					// Merges the representative's span into the Assignee span, then makes the two
					// share it. The caller's SupportRepresentative becomes read-only below.
					if (this.assignee.LoadSpan != this.LoadSpan.Assignee)
					{
						this.LoadSpan.Assignee.Merge(assignee.LoadSpan);
						assignee.SetLoadSpan(this.LoadSpan.Assignee);
					}

					assignee.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region AssigneeGroup

		/// <summary>
		/// Gets/Sets AssigneeGroup based on Entity.IncidentTemplate.AssigneeGroupId.
		/// </summary>
		public virtual Group AssigneeGroup
		{
			// Same rules as OpenStatus, with a blank read-only Group as the placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssigneeGroup.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.AssigneeGroup.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AssigneeGroup.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.assigneeGroup == null)
				{
					assigneeGroup = new Group();
					this.LoadSpan.AssigneeGroup.Merge(assigneeGroup.LoadSpan);
					assigneeGroup.SetLoadSpan(this.LoadSpan.AssigneeGroup);
					assigneeGroup.SetReadOnly();
				}

				return this.assigneeGroup;
			}
			set
			{
				this.VerifyIsEditable();

				Group newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.AssigneeGroup.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.AssigneeGroup.State == LoadSpanState.Unloaded || this.assigneeGroup != newValue)
					{
						this.LoadSpan.AssigneeGroup.SetState(LoadSpanState.Dirty);
					}
				}

				this.assigneeGroup = newValue;

				// Fix the load span
				if (this.assigneeGroup != null)
				{
					// Shares the AssigneeGroup span with the assigned group, merging first.
					if (this.assigneeGroup.LoadSpan != this.LoadSpan.AssigneeGroup)
					{
						this.LoadSpan.AssigneeGroup.Merge(assigneeGroup.LoadSpan);
						assigneeGroup.SetLoadSpan(this.LoadSpan.AssigneeGroup);
					}

					assigneeGroup.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region ServiceLevelAgreement

		/// <summary>
		/// Gets/Sets ServiceLevelAgreement based on Entity.IncidentTemplate.ServiceLevelAgreementId.
		/// </summary>
		public virtual ServiceLevelAgreement ServiceLevelAgreement
		{
			// Same rules as OpenStatus, with a blank read-only ServiceLevelAgreement as the
			// placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.ServiceLevelAgreement.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ServiceLevelAgreement.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.serviceLevelAgreement == null)
				{
					serviceLevelAgreement = new ServiceLevelAgreement();
					this.LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
					serviceLevelAgreement.SetLoadSpan(this.LoadSpan.ServiceLevelAgreement);
					serviceLevelAgreement.SetReadOnly();
				}

				return this.serviceLevelAgreement;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceLevelAgreement newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Unloaded || this.serviceLevelAgreement != newValue)
					{
						this.LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Dirty);
					}
				}

				this.serviceLevelAgreement = newValue;

				// Fix the load span
				if (this.serviceLevelAgreement != null)
				{
					// Shares the ServiceLevelAgreement span with the assigned agreement, merging
					// first.
					if (this.serviceLevelAgreement.LoadSpan != this.LoadSpan.ServiceLevelAgreement)
					{
						this.LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
						serviceLevelAgreement.SetLoadSpan(this.LoadSpan.ServiceLevelAgreement);
					}

					serviceLevelAgreement.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region Category

		/// <summary>
		/// Gets/Sets Category based on Entity.IncidentTemplate.CategoryId.
		/// </summary>
		public virtual Category Category
		{
			// Same rules as OpenStatus, with a blank read-only Category as the placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Category.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.Category.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Category.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.category == null)
				{
					category = new Category();
					this.LoadSpan.Category.Merge(category.LoadSpan);
					category.SetLoadSpan(this.LoadSpan.Category);
					category.SetReadOnly();
				}

				return this.category;
			}
			set
			{
				this.VerifyIsEditable();

				Category newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.Category.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.Category.State == LoadSpanState.Unloaded || this.category != newValue)
					{
						this.LoadSpan.Category.SetState(LoadSpanState.Dirty);
					}
				}

				this.category = newValue;

				// Fix the load span
				if (this.category != null)
				{
					// Shares the Category span with the assigned category, merging first.
					if (this.category.LoadSpan != this.LoadSpan.Category)
					{
						this.LoadSpan.Category.Merge(category.LoadSpan);
						category.SetLoadSpan(this.LoadSpan.Category);
					}

					category.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region LoadBalancedRouteGroup

		/// <summary>
		/// Gets/Sets LoadBalancedRouteGroup based on Entity.IncidentTemplate.LoadBalancedRouteGroupId.
		/// </summary>
		public virtual Group LoadBalancedRouteGroup
		{
			// Same rules as OpenStatus. This Group is a separate field and span from
			// AssigneeGroup, even when both refer to the same group.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.LoadBalancedRouteGroup.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.LoadBalancedRouteGroup.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.loadBalancedRouteGroup == null)
				{
					loadBalancedRouteGroup = new Group();
					this.LoadSpan.LoadBalancedRouteGroup.Merge(loadBalancedRouteGroup.LoadSpan);
					loadBalancedRouteGroup.SetLoadSpan(this.LoadSpan.LoadBalancedRouteGroup);
					loadBalancedRouteGroup.SetReadOnly();
				}

				return this.loadBalancedRouteGroup;
			}
			set
			{
				this.VerifyIsEditable();

				Group newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.LoadBalancedRouteGroup.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.Unloaded || this.loadBalancedRouteGroup != newValue)
					{
						this.LoadSpan.LoadBalancedRouteGroup.SetState(LoadSpanState.Dirty);
					}
				}

				this.loadBalancedRouteGroup = newValue;

				// Fix the load span
				if (this.loadBalancedRouteGroup != null)
				{
					// Shares the LoadBalancedRouteGroup span with the assigned group, merging
					// first.
					if (this.loadBalancedRouteGroup.LoadSpan != this.LoadSpan.LoadBalancedRouteGroup)
					{
						this.LoadSpan.LoadBalancedRouteGroup.Merge(loadBalancedRouteGroup.LoadSpan);
						loadBalancedRouteGroup.SetLoadSpan(this.LoadSpan.LoadBalancedRouteGroup);
					}

					loadBalancedRouteGroup.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region LoadBalancedRouteLocation

		/// <summary>
		/// Gets/Sets LoadBalancedRouteLocation based on Entity.IncidentTemplate.LoadBalancedRouteLocationId.
		/// </summary>
		public virtual Location LoadBalancedRouteLocation
		{
			// Same rules as OpenStatus, with a blank read-only Location as the placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.LoadBalancedRouteLocation.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.LoadBalancedRouteLocation.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.loadBalancedRouteLocation == null)
				{
					loadBalancedRouteLocation = new Location();
					this.LoadSpan.LoadBalancedRouteLocation.Merge(loadBalancedRouteLocation.LoadSpan);
					loadBalancedRouteLocation.SetLoadSpan(this.LoadSpan.LoadBalancedRouteLocation);
					loadBalancedRouteLocation.SetReadOnly();
				}

				return this.loadBalancedRouteLocation;
			}
			set
			{
				this.VerifyIsEditable();

				Location newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.LoadBalancedRouteLocation.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.Unloaded || this.loadBalancedRouteLocation != newValue)
					{
						this.LoadSpan.LoadBalancedRouteLocation.SetState(LoadSpanState.Dirty);
					}
				}

				this.loadBalancedRouteLocation = newValue;

				// Fix the load span
				if (this.loadBalancedRouteLocation != null)
				{
					// Shares the LoadBalancedRouteLocation span with the assigned location,
					// merging first.
					if (this.loadBalancedRouteLocation.LoadSpan != this.LoadSpan.LoadBalancedRouteLocation)
					{
						this.LoadSpan.LoadBalancedRouteLocation.Merge(loadBalancedRouteLocation.LoadSpan);
						loadBalancedRouteLocation.SetLoadSpan(this.LoadSpan.LoadBalancedRouteLocation);
					}

					loadBalancedRouteLocation.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		#region DefaultMapping

		/// <summary>
		/// Gets/Sets DefaultMapping based on Entity.IncidentTemplate.DefaultMappingId.
		/// </summary>
		public virtual UrgencyImpactMapping DefaultMapping
		{
			// Same rules as OpenStatus, with a blank read-only UrgencyImpactMapping as the
			// placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultMapping.State == LoadSpanState.Unloaded)
				{
					// Start logging if debug is set to Verbose
					if (!this.LoadSpan.DefaultMapping.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.DefaultMapping.Load = true;
					}

					IncidentTemplateService.Fill(this as IncidentTemplate);
				}

				if (this.defaultMapping == null)
				{
					defaultMapping = new UrgencyImpactMapping();
					this.LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
					defaultMapping.SetLoadSpan(this.LoadSpan.DefaultMapping);
					defaultMapping.SetReadOnly();
				}

				return this.defaultMapping;
			}
			set
			{
				this.VerifyIsEditable();

				UrgencyImpactMapping newValue = value;

				if (this.IsLoading)
				{
					// No need to do any other work, we're just filling the object with data
					this.LoadSpan.DefaultMapping.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (this.LoadSpan.DefaultMapping.State == LoadSpanState.Unloaded || this.defaultMapping != newValue)
					{
						this.LoadSpan.DefaultMapping.SetState(LoadSpanState.Dirty);
					}
				}

				this.defaultMapping = newValue;

				// Fix the load span
				if (this.defaultMapping != null)
				{
					// Shares the DefaultMapping span with the assigned mapping, merging first.
					if (this.defaultMapping.LoadSpan != this.LoadSpan.DefaultMapping)
					{
						this.LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
						defaultMapping.SetLoadSpan(this.LoadSpan.DefaultMapping);
					}

					defaultMapping.SetReadOnly();
				}
			}
		}
	
		#endregion
		
		/// <summary>
		/// Stores the given span by reference, replacing the one set at construction. Related
		/// entities already attached keep the sub-spans they were given earlier. Null throws
		/// instead of clearing the span.
		/// </summary>
		internal void SetLoadSpan(IncidentTemplateLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Base first, then every related entity that is already set. Null ones are skipped; the
		/// placeholders the getters create are made read-only as they are created.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.openStatus != null)
			{
				openStatus.SetReadOnly();
			}
			if (this.closedStatus != null)
			{
				closedStatus.SetReadOnly();
			}
			if (this.assignee != null)
			{
				assignee.SetReadOnly();
			}
			if (this.assigneeGroup != null)
			{
				assigneeGroup.SetReadOnly();
			}
			if (this.serviceLevelAgreement != null)
			{
				serviceLevelAgreement.SetReadOnly();
			}
			if (this.category != null)
			{
				category.SetReadOnly();
			}
			if (this.loadBalancedRouteGroup != null)
			{
				loadBalancedRouteGroup.SetReadOnly();
			}
			if (this.loadBalancedRouteLocation != null)
			{
				loadBalancedRouteLocation.SetReadOnly();
			}
			if (this.defaultMapping != null)
			{
				defaultMapping.SetReadOnly();
			}
		}

		#region Member Variables
    
		/// <summary>
		/// Guid.Empty is also what an unfilled new template reports.
		/// </summary>
		protected System.Guid guid = System.Guid.Empty;
		/// <summary>
		/// String fields start empty, matching setters that never store null.
		/// </summary>
		protected System.String name = String.Empty;
		protected System.String issueDescription = String.Empty;
		protected System.String issueResolution = String.Empty;
		protected System.Int32 daysToFollowup;
		protected System.Boolean followupEnabled;
		protected System.Boolean availableToCustomers;
		protected System.Boolean availableToReps;
		protected System.Boolean autoClose;
		protected System.Boolean autoRecordTime;
		protected System.Int32 timeWorkedHours;
		protected System.Int32 timeWorkedMinutes;
		protected System.Boolean displayCallScript;
		protected System.String shortDescription = String.Empty;
		protected System.String header = String.Empty;
		protected System.String footer = String.Empty;
		protected System.Boolean appendText;
		/// <summary>
		/// Route method and priority start at -1 cast to the enum rather than the enum default of
		/// 0. A new template reports that value until one is assigned or loaded.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentRouteMethod routeMethod = (IncidentRouteMethod)(-1);
		protected Fenvolia.cSupport.Entities.IncidentPriority priority = (IncidentPriority)(-1);
		/// <summary>
		/// Related entities start null; the getters swap null for a read-only placeholder on first
		/// read.
		/// </summary>
		protected IncidentStatus openStatus;
		protected IncidentStatus closedStatus;
		protected SupportRepresentative assignee;
		protected Group assigneeGroup;
		protected ServiceLevelAgreement serviceLevelAgreement;
		protected Category category;
		protected Group loadBalancedRouteGroup;
		protected Location loadBalancedRouteLocation;
		protected UrgencyImpactMapping defaultMapping;
		/// <summary>
		/// Always replaced by the constructor chain before any property runs.
		/// </summary>
		private IncidentTemplateLoadSpan loadSpan = null;
    
		#endregion
	}
}
