/*
 * Holds the settings of a change configuration entity and loads them lazily, one column at a time.
 * Each property pairs a protected backing field with a per-column entry in a
 * ChangeConfigurationLoadSpan, whose state can be Unloaded, Loaded or Dirty. When a stored entity
 * is read and its column is still Unloaded, the getter calls ChangeConfigurationService.Fill on
 * the whole object and then returns the field. Setters first call VerifyIsEditable, then mark the
 * column Loaded while a load is running or Dirty when the value is new or the column was never
 * loaded. Related entities such as the default assignee, SLA and statuses share a sub-span of this
 * entity's span and follow it into read-only mode.
 */
using System;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Abstract base whose getters cast this to ChangeConfiguration before calling Fill, so any
	/// concrete instance must be a ChangeConfiguration or derive from it, or the cast throws
	/// InvalidCastException on the first lazy load. The parameterless and single-argument
	/// constructors both chain to the two-argument one with a null span, so each instance starts
	/// with its own fresh span.
	/// </summary>
	public abstract class ChangeConfigurationBase : EntityBase
	{
		/// <summary>Initializes new instance with default identifier.</summary>
		public ChangeConfigurationBase() : this(0) { }

		/// <summary>Initializes instance of ChangeConfigurationBase.</summary>
		public ChangeConfigurationBase( int identifier )
			: this( identifier, null )
		{ }

		/// <summary>
		/// Backing fields for the scalar settings; the getters return them as they are while
		/// IsLoading or IsNew is true, so a new entity reports the type defaults (false here) until
		/// a setter runs.
		/// </summary>
		protected bool includeCustomerWorkHistory;
		protected bool closeIncidentOnChangeClose;
		protected bool closeProblemOnChangeClose;
		protected bool useCustomFields;
		/// <summary>
		/// Starts as string.Empty rather than null, so a new entity's tab name reads as an empty
		/// string; the setter also turns a null input into string.Empty, so this field is never
		/// null after a set.
		/// </summary>
		protected string customFieldsTabName = string.Empty;
		protected bool inheritCustomFieldValuesOnHierarchies;
		protected bool customerSLASettingsWin;
		/// <summary>
		/// The three interval fields default to 0 on a new entity; the setters store any int
		/// unchanged, with no range check, so negative values are kept as given.
		/// </summary>
		protected int defaultScheduledImplementationInterval;
		protected int defaultReviewInterval;
		protected int defaultDueInterval;
		protected bool setAssigneeAsAuthor;
		protected bool displayAssetsTab;
		protected bool displayScansTab;
		protected bool displayConfigurationItemsTab;
		/// <summary>
		/// Starts at the enum's Null member, not the first declared value, so a new entity reports
		/// Null until a value is assigned or filled.
		/// </summary>
		protected CustomerWorkHistoryPostMethod includeWorkHistoryNotes = CustomerWorkHistoryPostMethod.Null;
		/// <summary>
		/// Related-entity fields stay null until a setter, Fill or the first getter call assigns
		/// them; the getters never return null because they create a default instance when the
		/// field is still empty.
		/// </summary>
		protected SupportRepresentative defaultAssignee;
		protected UrgencyImpactMapping defaultMapping;
		protected ChangeStatus defaultStatus;
		protected IncidentStatus incidentClosureStatus;
		protected ProblemStatus problemClosureStatus;
		protected CustomChangeType defaultChangeType;
		protected ServiceLevelAgreement defaultSla;

		/// <summary>
		/// Per-column load and dirty tracking for this entity; the constructor always assigns it,
		/// and the LoadSpan property recreates it if it is null.
		/// </summary>
		private Entities.LoadSpans.ChangeConfigurationLoadSpan loadSpan;

		/// <summary>
		/// Initializes new instance of ChangeConfigurationBase.
		/// </summary>
		public ChangeConfigurationBase( int identifier, Entities.LoadSpans.ChangeConfigurationLoadSpan changeConfigurationLoadSpan )
			: base( identifier )
		{
			// No span supplied: build a new one with the false argument, and return early so the
			// copy branch below does not run.
			if (changeConfigurationLoadSpan == null)
			{
				loadSpan = new Entities.LoadSpans.ChangeConfigurationLoadSpan( false );
				return;
			}
			// A span was supplied: build a new ChangeConfigurationLoadSpan from it instead of
			// storing the caller's object, so this entity does not hold the caller's span
			// reference.
			loadSpan = new Entities.LoadSpans.ChangeConfigurationLoadSpan( changeConfigurationLoadSpan );
		}

		/// <summary>
		/// Gets the load span.
		/// </summary>
		/// <value>The load span.</value>
		public Entities.LoadSpans.ChangeConfigurationLoadSpan LoadSpan
		{
			// Every getter and setter goes through this property rather than the field, so a null
			// field is replaced with a span built with false before any column state is read or
			// written.
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new Entities.LoadSpans.ChangeConfigurationLoadSpan( false );
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets IncludeCustomerWorkHistory.
		/// </summary>
		public virtual bool IncludeCustomerWorkHistory
		{
			// Shared getter pattern: return the field directly for new or loading entities;
			// otherwise, if the column is Unloaded, set its Load flag and run Fill, then return
			// whatever Fill left in the field.
			get
			{
				// Skipping the lazy path while IsLoading is set means a read made during Fill
				// cannot start another Fill; new entities never reach Fill and get their in-memory
				// value.
				if (IsLoading || IsNew)
				{
					return this.includeCustomerWorkHistory;
				}

				// Lazy LoadSpan...
				if (LoadSpan.IncludeCustomerWorkHistory.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag marks the column as wanted; LogLazyLoad runs only when the
					// flag was still false, so later lazy reads of a column already flagged do not
					// log again.
					if (!LoadSpan.IncludeCustomerWorkHistory.Load)
					{
						// Logged before the flag is raised; swapping these two lines would not
						// change which calls log, since the check above already ran.
						LogLazyLoad();
						// Writes through the field; the LoadSpan getter call on the line above has
						// already made sure it is not null.
						loadSpan.IncludeCustomerWorkHistory.Load = true;
					}
					// Fill is given the whole object, not just this column, so one call may
					// populate other columns too; the field is read back only after Fill returns.
					Services.ChangeConfigurationService.Fill( (ChangeConfiguration)this );
				}
				// If Fill did not move the column out of Unloaded, the next read repeats the Fill
				// call, because the state check runs again on every get.
				return this.includeCustomerWorkHistory;
			}
			// Shared setter pattern used by every scalar property: check editability, mark the
			// column's span state, then store the value last so the comparison above sees the old
			// value.
			set
			{
				// Runs before any state or field change, so if it throws, neither the span state
				// nor the stored value has been touched.
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					// While loading, an incoming value is recorded as Loaded without comparing, so
					// values written by Fill never count as user edits.
					LoadSpan.IncludeCustomerWorkHistory.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Outside loading, the column becomes Dirty if it was never loaded or the
					// value differs. For example, stored true and set to true on a Loaded column
					// leaves it Loaded; set to false makes it Dirty. A Dirty column is never reset
					// here, even if the original value is put back.
					if (LoadSpan.IncludeCustomerWorkHistory.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.includeCustomerWorkHistory != newValue)
					{
						LoadSpan.IncludeCustomerWorkHistory.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.includeCustomerWorkHistory = newValue;
			}
		}

		/// <summary>
		/// Gets or sets CloseIncidentOnChangeClose.
		/// </summary>
		public virtual bool CloseIncidentOnChangeClose
		{
			// Same lazy-load rule as IncludeCustomerWorkHistory: a stored entity whose column is
			// Unloaded triggers one Fill of the whole object before the value is returned.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.closeIncidentOnChangeClose;
				}

				// Lazy LoadSpan...
				if (LoadSpan.CloseIncidentOnChangeClose.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CloseIncidentOnChangeClose.Load)
					{
						LogLazyLoad();
						loadSpan.CloseIncidentOnChangeClose.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.closeIncidentOnChangeClose;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.CloseIncidentOnChangeClose.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Setting a column that is still Unloaded marks it Dirty even when the value
					// equals the field's default, because the stored value was never compared.
					if (LoadSpan.CloseIncidentOnChangeClose.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.closeIncidentOnChangeClose != newValue)
					{
						LoadSpan.CloseIncidentOnChangeClose.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.closeIncidentOnChangeClose = newValue;
			}
		}

		/// <summary>
		/// Gets or sets CloseProblemOnChangeClose.
		/// </summary>
		public virtual bool CloseProblemOnChangeClose
		{
			// Reads return the backing field directly for new or loading entities; stored entities
			// fill an Unloaded column first.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.closeProblemOnChangeClose;
				}

				// Lazy LoadSpan...
				if (LoadSpan.CloseProblemOnChangeClose.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CloseProblemOnChangeClose.Load)
					{
						LogLazyLoad();
						loadSpan.CloseProblemOnChangeClose.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.closeProblemOnChangeClose;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.CloseProblemOnChangeClose.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Dirty marking depends on the field value before assignment, so storing the
					// field before this check would hide every change.
					if (LoadSpan.CloseProblemOnChangeClose.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.closeProblemOnChangeClose != newValue)
					{
						LoadSpan.CloseProblemOnChangeClose.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.closeProblemOnChangeClose = newValue;
			}
		}

		/// <summary>
		/// Gets or sets UseCustomFields.
		/// </summary>
		public virtual bool UseCustomFields
		{
			// Same lazy-load getter; a new entity reports false here until a value is assigned.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.useCustomFields;
				}

				// Lazy LoadSpan...
				if (LoadSpan.UseCustomFields.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.UseCustomFields.Load)
					{
						LogLazyLoad();
						loadSpan.UseCustomFields.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.useCustomFields;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.UseCustomFields.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.UseCustomFields.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.useCustomFields != newValue)
					{
						LoadSpan.UseCustomFields.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.useCustomFields = newValue;
			}
		}

		/// <summary>
		/// Gets or sets CustomFieldsTabName.
		/// </summary>
		public virtual string CustomFieldsTabName
		{
			// For a new entity this returns string.Empty, the field initializer, without calling
			// Fill.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.customFieldsTabName;
				}

				// Lazy LoadSpan...
				if (LoadSpan.CustomFieldsTabName.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CustomFieldsTabName.Load)
					{
						LogLazyLoad();
						loadSpan.CustomFieldsTabName.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.customFieldsTabName;
			}
			set
			{
				VerifyIsEditable();

				// Null becomes string.Empty and other input is trimmed before comparison or
				// storage. For example, "  Details  " is stored as "Details", and a null input is
				// stored as "".
				string newValue = (value == null ? string.Empty : value.Trim());

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.CustomFieldsTabName.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// The comparison uses the trimmed value, so with "Details" stored on a Loaded
					// column, setting "Details " leaves the column Loaded rather than Dirty.
					if (LoadSpan.CustomFieldsTabName.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.customFieldsTabName != newValue)
					{
						LoadSpan.CustomFieldsTabName.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.customFieldsTabName = newValue;
			}
		}

		/// <summary>
		/// Gets or sets InheritCustomFieldValuesOnHierarchies.
		/// </summary>
		public virtual bool InheritCustomFieldValuesOnHierarchies
		{
			// Same getter pattern as the other scalar settings; only an Unloaded column on a
			// stored, non-loading entity triggers Fill.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.inheritCustomFieldValuesOnHierarchies;
				}

				// Lazy LoadSpan...
				if (LoadSpan.InheritCustomFieldValuesOnHierarchies.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.InheritCustomFieldValuesOnHierarchies.Load)
					{
						LogLazyLoad();
						loadSpan.InheritCustomFieldValuesOnHierarchies.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.inheritCustomFieldValuesOnHierarchies;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.InheritCustomFieldValuesOnHierarchies.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Outside loading, the column becomes Dirty only if it was Unloaded or the new
					// value differs from the field.
					if (LoadSpan.InheritCustomFieldValuesOnHierarchies.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.inheritCustomFieldValuesOnHierarchies != newValue)
					{
						LoadSpan.InheritCustomFieldValuesOnHierarchies.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.inheritCustomFieldValuesOnHierarchies = newValue;
			}
		}

		/// <summary>
		/// Gets or sets CustomerSLASettingsWin.
		/// </summary>
		public virtual bool CustomerSLASettingsWin
		{
			// Lazy getter identical in shape to the others; Fill is given the whole object.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.customerSLASettingsWin;
				}

				// Lazy LoadSpan...
				if (LoadSpan.CustomerSLASettingsWin.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CustomerSLASettingsWin.Load)
					{
						LogLazyLoad();
						loadSpan.CustomerSLASettingsWin.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.customerSLASettingsWin;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.CustomerSLASettingsWin.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.CustomerSLASettingsWin.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.customerSLASettingsWin != newValue)
					{
						LoadSpan.CustomerSLASettingsWin.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.customerSLASettingsWin = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DefaultScheduledImplementationInterval.
		/// </summary>
		public virtual int DefaultScheduledImplementationInterval
		{
			// Integer interval read through the same lazy path; a new entity yields 0.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.defaultScheduledImplementationInterval;
				}

				// Lazy LoadSpan...
				if (LoadSpan.DefaultScheduledImplementationInterval.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultScheduledImplementationInterval.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultScheduledImplementationInterval.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.defaultScheduledImplementationInterval;
			}
			set
			{
				VerifyIsEditable();

				int newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.DefaultScheduledImplementationInterval.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Worked case: field holds 5 and the column is Loaded. Setting 5 leaves it
					// Loaded; setting 7 marks it Dirty. If the column were Unloaded, even setting
					// 0 would mark it Dirty.
					if (LoadSpan.DefaultScheduledImplementationInterval.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.defaultScheduledImplementationInterval != newValue)
					{
						LoadSpan.DefaultScheduledImplementationInterval.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.defaultScheduledImplementationInterval = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DefaultReviewInterval.
		/// </summary>
		public virtual int DefaultReviewInterval
		{
			// Same lazy integer getter as DefaultScheduledImplementationInterval.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.defaultReviewInterval;
				}

				// Lazy LoadSpan...
				if (LoadSpan.DefaultReviewInterval.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultReviewInterval.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultReviewInterval.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.defaultReviewInterval;
			}
			set
			{
				VerifyIsEditable();

				int newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.DefaultReviewInterval.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Same Dirty rule: an Unloaded column or a changed value marks it Dirty, and
					// equal values on a Loaded column change nothing.
					if (LoadSpan.DefaultReviewInterval.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.defaultReviewInterval != newValue)
					{
						LoadSpan.DefaultReviewInterval.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.defaultReviewInterval = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DefaultDueInterval.
		/// </summary>
		public virtual int DefaultDueInterval
		{
			// Lazy integer getter; returns 0 for a new entity because the field is never
			// initialized otherwise.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.defaultDueInterval;
				}

				// Lazy LoadSpan...
				if (LoadSpan.DefaultDueInterval.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultDueInterval.Load)
					{
						LogLazyLoad();
						loadSpan.DefaultDueInterval.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.defaultDueInterval;
			}
			set
			{
				VerifyIsEditable();

				int newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.DefaultDueInterval.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.DefaultDueInterval.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.defaultDueInterval != newValue)
					{
						LoadSpan.DefaultDueInterval.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.defaultDueInterval = newValue;
			}
		}

		/// <summary>
		/// Gets or sets SetAssigneeAsAuthor.
		/// </summary>
		public virtual bool SetAssigneeAsAuthor
		{
			// Lazy boolean getter following the shared pattern.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.setAssigneeAsAuthor;
				}

				// Lazy LoadSpan...
				if (LoadSpan.SetAssigneeAsAuthor.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SetAssigneeAsAuthor.Load)
					{
						LogLazyLoad();
						loadSpan.SetAssigneeAsAuthor.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.setAssigneeAsAuthor;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.SetAssigneeAsAuthor.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.SetAssigneeAsAuthor.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.setAssigneeAsAuthor != newValue)
					{
						LoadSpan.SetAssigneeAsAuthor.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.setAssigneeAsAuthor = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DisplayAssetsTab.
		/// </summary>
		public virtual bool DisplayAssetsTab
		{
			// Lazy boolean getter; Fill runs only for a stored, non-loading entity with an
			// Unloaded column.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.displayAssetsTab;
				}

				// Lazy LoadSpan...
				if (LoadSpan.DisplayAssetsTab.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DisplayAssetsTab.Load)
					{
						LogLazyLoad();
						loadSpan.DisplayAssetsTab.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.displayAssetsTab;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.DisplayAssetsTab.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.DisplayAssetsTab.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.displayAssetsTab != newValue)
					{
						LoadSpan.DisplayAssetsTab.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.displayAssetsTab = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DisplayScansTab.
		/// </summary>
		public virtual bool DisplayScansTab
		{
			// Same getter pattern; the field is returned after any Fill, whatever its value.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.displayScansTab;
				}

				// Lazy LoadSpan...
				if (LoadSpan.DisplayScansTab.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DisplayScansTab.Load)
					{
						LogLazyLoad();
						loadSpan.DisplayScansTab.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.displayScansTab;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.DisplayScansTab.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.DisplayScansTab.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.displayScansTab != newValue)
					{
						LoadSpan.DisplayScansTab.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.displayScansTab = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DisplayConfigurationItemsTab.
		/// </summary>
		public virtual bool DisplayConfigurationItemsTab
		{
			// Same getter pattern as the other tab flags.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.displayConfigurationItemsTab;
				}

				// Lazy LoadSpan...
				if (LoadSpan.DisplayConfigurationItemsTab.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DisplayConfigurationItemsTab.Load)
					{
						LogLazyLoad();
						loadSpan.DisplayConfigurationItemsTab.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.displayConfigurationItemsTab;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.DisplayConfigurationItemsTab.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					if (LoadSpan.DisplayConfigurationItemsTab.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.displayConfigurationItemsTab != newValue)
					{
						LoadSpan.DisplayConfigurationItemsTab.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.displayConfigurationItemsTab = newValue;
			}
		}

		/// <summary>
		/// Gets or sets IncludeWorkHistoryNotes.
		/// </summary>
		public virtual CustomerWorkHistoryPostMethod IncludeWorkHistoryNotes
		{
			// Enum-valued setting read lazily; a new entity reports
			// CustomerWorkHistoryPostMethod.Null from the field initializer.
			get
			{
				if (IsLoading || IsNew)
				{
					return this.includeWorkHistoryNotes;
				}

				// Lazy LoadSpan...
				if (LoadSpan.IncludeWorkHistoryNotes.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.IncludeWorkHistoryNotes.Load)
					{
						LogLazyLoad();
						loadSpan.IncludeWorkHistoryNotes.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				return this.includeWorkHistoryNotes;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;

				// Mark the LoadSpan column LoadSpan
				if (IsLoading)
				{
					LoadSpan.IncludeWorkHistoryNotes.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Enum values are compared by value, so assigning the member already stored on
					// a Loaded column leaves it Loaded.
					if (LoadSpan.IncludeWorkHistoryNotes.State == Entities.LoadSpans.LoadSpanState.Unloaded || this.includeWorkHistoryNotes != newValue)
					{
						LoadSpan.IncludeWorkHistoryNotes.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}

				// Set the property
				this.includeWorkHistoryNotes = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DefaultAssignee.
		/// </summary>
		public virtual SupportRepresentative DefaultAssignee
		{
			// Getter for a related entity: it may run Fill like the scalar getters, then
			// guarantees a non-null result, building an empty SupportRepresentative tied to this
			// entity's span when the field is still null.
			get
			{
				// The three conditions are folded into one test here because, unlike the scalar
				// getters, the code after it must also run for new and loading entities so a
				// default instance can be made.
				if (!IsLoading && !IsNew && LoadSpan.DefaultAssignee.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultAssignee.Load)
					{
						LogLazyLoad();
						LoadSpan.DefaultAssignee.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				// When no assignee exists, a new SupportRepresentative is created, its own span is
				// merged into this entity's DefaultAssignee sub-span, the child is switched to
				// that shared sub-span, and SetReadOnly is called on it, in that order.
				if (defaultAssignee == null)
				{
					// Create default propert instance...
					defaultAssignee = new SupportRepresentative();
					// Merge any unloaded or dirty spans...
					LoadSpan.DefaultAssignee.Merge( defaultAssignee.LoadSpan );
					// Attach our LoadSpan
					defaultAssignee.SetLoadSpan( LoadSpan.DefaultAssignee );
					// make readonly if appropriate...
					defaultAssignee.SetReadOnly();
				}
				// Never null: either the stored or filled instance, or the default one created
				// above.
				return this.defaultAssignee;
			}
			// Setter for a related entity: marks span state like the scalar setters, stores the
			// reference, then ties a non-null value to this entity's sub-span.
			set
			{
				VerifyIsEditable();

				// No trimming or null replacement: a null assignment is stored, and the next get
				// replaces it with a new default instance.
				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultAssignee.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Compares with the != operator against the current field; assigning the
					// instance already held to a Loaded column leaves the state unchanged.
					if (LoadSpan.DefaultAssignee.State == Entities.LoadSpans.LoadSpanState.Unloaded || defaultAssignee != newValue)
					{
						LoadSpan.DefaultAssignee.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				// The field is assigned before the attach step below, because that step works
				// through the field rather than through newValue.
				this.defaultAssignee = newValue;
				// If value is not null...
				if (defaultAssignee != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (defaultAssignee.LoadSpan != LoadSpan.DefaultAssignee)
					{
						// Runs only when the child's span is not already this entity's sub-span,
						// so assigning the same instance twice merges only once; afterwards the
						// child and this entity share one span object.
						LoadSpan.DefaultAssignee.Merge( defaultAssignee.LoadSpan );
						// Attach our LoadSpan:
						defaultAssignee.SetLoadSpan( LoadSpan.DefaultAssignee );
					}
					// make readonly if appropriate:
					defaultAssignee.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets DefaultMapping.
		/// </summary>
		public virtual UrgencyImpactMapping DefaultMapping
		{
			// Same related-entity getter as DefaultAssignee, producing an empty
			// UrgencyImpactMapping when the field is still null.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultMapping.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultMapping.Load)
					{
						LogLazyLoad();
						LoadSpan.DefaultMapping.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				// Default mapping instance is created after any Fill, so it appears only when Fill
				// also left the field null or Fill did not run.
				if (defaultMapping == null)
				{
					// Create default propert instance...
					defaultMapping = new UrgencyImpactMapping();
					// Merge any unloaded or dirty spans...
					LoadSpan.DefaultMapping.Merge( defaultMapping.LoadSpan );
					// Attach our LoadSpan
					defaultMapping.SetLoadSpan( LoadSpan.DefaultMapping );
					// make readonly if appropriate...
					defaultMapping.SetReadOnly();
				}
				return this.defaultMapping;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultMapping.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Dirty when the column was never loaded or a different mapping is assigned; a
					// null assignment on a Loaded column holding a mapping counts as different.
					if (LoadSpan.DefaultMapping.State == Entities.LoadSpans.LoadSpanState.Unloaded || defaultMapping != newValue)
					{
						LoadSpan.DefaultMapping.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				this.defaultMapping = newValue;
				// If value is not null...
				if (defaultMapping != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (defaultMapping.LoadSpan != LoadSpan.DefaultMapping)
					{
						// Merges the incoming mapping's span into this entity's DefaultMapping
						// sub-span, then points the mapping at that shared sub-span.
						LoadSpan.DefaultMapping.Merge( defaultMapping.LoadSpan );
						// Attach our LoadSpan:
						defaultMapping.SetLoadSpan( LoadSpan.DefaultMapping );
					}
					// make readonly if appropriate:
					defaultMapping.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets DefaultStatus.
		/// </summary>
		public virtual ChangeStatus DefaultStatus
		{
			// Same related-entity getter for the default change status; a new entity gets an empty
			// ChangeStatus attached to the DefaultStatus sub-span.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultStatus.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultStatus.Load)
					{
						LogLazyLoad();
						LoadSpan.DefaultStatus.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				if (defaultStatus == null)
				{
					// Create default propert instance...
					defaultStatus = new ChangeStatus();
					// Merge any unloaded or dirty spans...
					LoadSpan.DefaultStatus.Merge( defaultStatus.LoadSpan );
					// Attach our LoadSpan
					defaultStatus.SetLoadSpan( LoadSpan.DefaultStatus );
					// make readonly if appropriate...
					defaultStatus.SetReadOnly();
				}
				return this.defaultStatus;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultStatus.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Same Dirty rule as the other related-entity setters.
					if (LoadSpan.DefaultStatus.State == Entities.LoadSpans.LoadSpanState.Unloaded || defaultStatus != newValue)
					{
						LoadSpan.DefaultStatus.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				// Stored before the attach step; a null value skips the attach step and leaves the
				// field null until the next get.
				this.defaultStatus = newValue;
				// If value is not null...
				if (defaultStatus != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (defaultStatus.LoadSpan != LoadSpan.DefaultStatus)
					{
						LoadSpan.DefaultStatus.Merge( defaultStatus.LoadSpan );
						// Attach our LoadSpan:
						defaultStatus.SetLoadSpan( LoadSpan.DefaultStatus );
					}
					// make readonly if appropriate:
					defaultStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets IncidentClosureStatus.
		/// </summary>
		public virtual IncidentStatus IncidentClosureStatus
		{
			// Same related-entity getter for the status used when closing an incident.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IncidentClosureStatus.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.IncidentClosureStatus.Load)
					{
						LogLazyLoad();
						LoadSpan.IncidentClosureStatus.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				if (incidentClosureStatus == null)
				{
					// Create default propert instance...
					incidentClosureStatus = new IncidentStatus();
					// Merge any unloaded or dirty spans...
					LoadSpan.IncidentClosureStatus.Merge( incidentClosureStatus.LoadSpan );
					// Attach our LoadSpan
					incidentClosureStatus.SetLoadSpan( LoadSpan.IncidentClosureStatus );
					// make readonly if appropriate...
					incidentClosureStatus.SetReadOnly();
				}
				return this.incidentClosureStatus;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.IncidentClosureStatus.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Dirty when the column was never loaded or the status differs from the
					// current field.
					if (LoadSpan.IncidentClosureStatus.State == Entities.LoadSpans.LoadSpanState.Unloaded || incidentClosureStatus != newValue)
					{
						LoadSpan.IncidentClosureStatus.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				this.incidentClosureStatus = newValue;
				// If value is not null...
				if (incidentClosureStatus != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (incidentClosureStatus.LoadSpan != LoadSpan.IncidentClosureStatus)
					{
						// Attaches the incoming IncidentStatus to this entity's
						// IncidentClosureStatus sub-span after merging the status's own span into
						// it.
						LoadSpan.IncidentClosureStatus.Merge( incidentClosureStatus.LoadSpan );
						// Attach our LoadSpan:
						incidentClosureStatus.SetLoadSpan( LoadSpan.IncidentClosureStatus );
					}
					// make readonly if appropriate:
					incidentClosureStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets ProblemClosureStatus.
		/// </summary>
		public virtual ProblemStatus ProblemClosureStatus
		{
			// Same related-entity getter for the problem closing status.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ProblemClosureStatus.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ProblemClosureStatus.Load)
					{
						LogLazyLoad();
						LoadSpan.ProblemClosureStatus.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				if (problemClosureStatus == null)
				{
					// Create default propert instance...
					problemClosureStatus = new ProblemStatus();
					// Merge any unloaded or dirty spans...
					LoadSpan.ProblemClosureStatus.Merge( problemClosureStatus.LoadSpan );
					// Attach our LoadSpan
					problemClosureStatus.SetLoadSpan( LoadSpan.ProblemClosureStatus );
					// make readonly if appropriate...
					problemClosureStatus.SetReadOnly();
				}
				return this.problemClosureStatus;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.ProblemClosureStatus.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Same Dirty rule as the other related-entity setters.
					if (LoadSpan.ProblemClosureStatus.State == Entities.LoadSpans.LoadSpanState.Unloaded || problemClosureStatus != newValue)
					{
						LoadSpan.ProblemClosureStatus.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				this.problemClosureStatus = newValue;
				// If value is not null...
				if (problemClosureStatus != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (problemClosureStatus.LoadSpan != LoadSpan.ProblemClosureStatus)
					{
						// Merge-then-attach, skipped when the instance already holds this entity's
						// ProblemClosureStatus sub-span.
						LoadSpan.ProblemClosureStatus.Merge( problemClosureStatus.LoadSpan );
						// Attach our LoadSpan:
						problemClosureStatus.SetLoadSpan( LoadSpan.ProblemClosureStatus );
					}
					// make readonly if appropriate:
					problemClosureStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets DefaultChangeType.
		/// </summary>
		public virtual CustomChangeType DefaultChangeType
		{
			// Same related-entity getter for the default change type; an empty CustomChangeType is
			// created if none exists.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultChangeType.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultChangeType.Load)
					{
						LogLazyLoad();
						LoadSpan.DefaultChangeType.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				if (defaultChangeType == null)
				{
					// Create default propert instance...
					defaultChangeType = new CustomChangeType();
					// Merge any unloaded or dirty spans...
					LoadSpan.DefaultChangeType.Merge( defaultChangeType.LoadSpan );
					// Attach our LoadSpan
					defaultChangeType.SetLoadSpan( LoadSpan.DefaultChangeType );
					// make readonly if appropriate...
					defaultChangeType.SetReadOnly();
				}
				return this.defaultChangeType;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultChangeType.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Dirty when the column was never loaded or the assigned type differs.
					if (LoadSpan.DefaultChangeType.State == Entities.LoadSpans.LoadSpanState.Unloaded || defaultChangeType != newValue)
					{
						LoadSpan.DefaultChangeType.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				this.defaultChangeType = newValue;
				// If value is not null...
				if (defaultChangeType != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (defaultChangeType.LoadSpan != LoadSpan.DefaultChangeType)
					{
						// Ties the assigned change type to the DefaultChangeType sub-span so later
						// state changes on either side go through the same span object.
						LoadSpan.DefaultChangeType.Merge( defaultChangeType.LoadSpan );
						// Attach our LoadSpan:
						defaultChangeType.SetLoadSpan( LoadSpan.DefaultChangeType );
					}
					// make readonly if appropriate:
					defaultChangeType.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets DefaultSla.
		/// </summary>
		public virtual ServiceLevelAgreement DefaultSla
		{
			// Same related-entity getter for the default service level agreement.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultSla.State == Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DefaultSla.Load)
					{
						LogLazyLoad();
						LoadSpan.DefaultSla.Load = true;
					}
					Services.ChangeConfigurationService.Fill((ChangeConfiguration)this);
				}
				if (defaultSla == null)
				{
					// Create default propert instance...
					defaultSla = new ServiceLevelAgreement();
					// Merge any unloaded or dirty spans...
					LoadSpan.DefaultSla.Merge( defaultSla.LoadSpan );
					// Attach our LoadSpan
					defaultSla.SetLoadSpan( LoadSpan.DefaultSla );
					// make readonly if appropriate...
					defaultSla.SetReadOnly();
				}
				return this.defaultSla;
			}
			set
			{
				VerifyIsEditable();

				var newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultSla.SetState( Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else
				{
					// Same Dirty rule as the other related-entity setters.
					if (LoadSpan.DefaultSla.State == Entities.LoadSpans.LoadSpanState.Unloaded || defaultSla != newValue)
					{
						LoadSpan.DefaultSla.SetState( Entities.LoadSpans.LoadSpanState.Dirty );
					}
				}
				this.defaultSla = newValue;
				// If value is not null...
				if (defaultSla != null)
				{
					// Merge any unloaded or dirty spans already on the instance:
					if (defaultSla.LoadSpan != LoadSpan.DefaultSla)
					{
						// Merges the incoming SLA's span into this entity's DefaultSla sub-span
						// and attaches that sub-span to the SLA.
						LoadSpan.DefaultSla.Merge( defaultSla.LoadSpan );
						// Attach our LoadSpan:
						defaultSla.SetLoadSpan( LoadSpan.DefaultSla );
					}
					// make readonly if appropriate:
					defaultSla.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Replaces this entity's span with the given object itself, not a new one built from it as
		/// the constructor does, so the caller and this entity then share the span.
		/// </summary>
		internal void SetLoadSpan( Entities.LoadSpans.ChangeConfigurationLoadSpan loadSpan )
		{
			// Null is rejected, so the field cannot become null through this path.
			if (loadSpan == null)
			{
				throw new ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Called by Services after insert (or when object is retrieved from cache).
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base marks this entity read-only first; then each related entity already held is
			// marked too.
			base.SetReadOnly(); // mark self as ReadOnly
			// Only fields that are non-null at this point are marked; related entities created
			// later by a getter call SetReadOnly on themselves when they are created or assigned.
			if (defaultAssignee != null)
			{
				defaultAssignee.SetReadOnly();
			}
			if (defaultMapping != null)
			{
				defaultMapping.SetReadOnly();
			}
			if (defaultStatus != null)
			{
				defaultStatus.SetReadOnly();
			}
			if (incidentClosureStatus != null)
			{
				incidentClosureStatus.SetReadOnly();
			}
			if (problemClosureStatus != null)
			{
				problemClosureStatus.SetReadOnly();
			}
			if (defaultChangeType != null)
			{
				defaultChangeType.SetReadOnly();
			}
			if (defaultSla != null)
			{
				defaultSla.SetReadOnly();
			}
		}
	}
}
