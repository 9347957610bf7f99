using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// A set of configuration values used for Problems.
	/// </summary>
	public abstract class ProblemConfigurationBase : EntityBase
	{
		/// <summary>
		/// Holds the per-member load and dirty state. The constructors give each instance its own
		/// span; SetLoadSpan can replace it with one owned by a parent entity.
		/// </summary>
		private ProblemConfigurationLoadSpan loadSpan;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProblemConfigurationBase() : 
			this(0)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="identifier">The unique identifier of this object.</param>
		public ProblemConfigurationBase(int identifier) : 
			this(identifier, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="identifier">The unique identifier of this object.</param>
		/// <param name="problemConfigurationLoadSpan">A structure that describes the state of the members of this instance.  Or <see langword="null"/> 
		/// to create a LoadSpan at the default state.</param>
		public ProblemConfigurationBase(int identifier, ProblemConfigurationLoadSpan problemConfigurationLoadSpan) : 
			base(identifier)
		{
			// A null span starts every member at the default state. A given span is passed to a
			// new ProblemConfigurationLoadSpan, so this instance never holds the caller's object
			// itself.
			if (problemConfigurationLoadSpan == null)
			{
				this.loadSpan = new ProblemConfigurationLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ProblemConfigurationLoadSpan(problemConfigurationLoadSpan);
			}
		}

		/// <summary>
		///  Contains lazy loading and dirty state data.
		/// </summary>
		public ProblemConfigurationLoadSpan LoadSpan
		{
			get
			{
				// Recreated on demand so the property never returns null, even if the field has
				// not been assigned yet.
				if (loadSpan == null)
				{
					this.loadSpan = new ProblemConfigurationLoadSpan(false);
				}
				
				return loadSpan;
			}
		}
		
		/// <summary>
		/// Flags whether or not the incident should be closed when the problem is closed.
		/// </summary>
		/// <value>
		/// Returns true if incident should be closed.
		/// </value>
		public virtual bool CloseIncidentOnProblemClose
		{
			get
			{
				// Fills from storage only for a persisted instance that is not mid-load and whose
				// member is still Clean, meaning neither loaded nor set. The cast throws
				// InvalidCastException when the runtime type does not derive from
				// ProblemConfiguration.
				if (!IsLoading && !IsNew && LoadSpan.CloseIncidentOnProblemClose.State == LoadSpanState.Clean){
					// Load is set before Fill, so LogLazyLoad runs only the first time this member
					// triggers a fill.
					if (!this.LoadSpan.CloseIncidentOnProblemClose.Load){
						this.LogLazyLoad();
						this.loadSpan.CloseIncidentOnProblemClose.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				// A new or loading instance returns the field as is, without a fill.
				return closeIncidentOnProblemClose;
			}
			set
			{
				// The editability check comes before any state or field update, so a rejected
				// assignment leaves both untouched.
				VerifyIsEditable();
				
				bool newValue = value;
				
				// While the service populates the instance, members are marked Loaded rather than
				// Dirty, so values read from storage never count as changes.
				if (IsLoading){
					this.LoadSpan.CloseIncidentOnProblemClose.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CloseIncidentOnProblemClose.State == LoadSpanState.Clean || this.closeIncidentOnProblemClose != newValue){
					this.LoadSpan.CloseIncidentOnProblemClose.SetState(LoadSpanState.Dirty);
				}
				
				this.closeIncidentOnProblemClose = newValue;
			}
		}
		/// <summary>
		///  Flags whether this instance is using custom fields.
		/// </summary>
		/// <value>
		/// Returns true if this instance is using custom fields.
		/// </value>
		public virtual bool UseCustomFields
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.UseCustomFields.State == LoadSpanState.Clean){
					if (!this.LoadSpan.UseCustomFields.Load){
						this.LogLazyLoad();
						this.loadSpan.UseCustomFields.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return useCustomFields;
			}
			set
			{
				VerifyIsEditable();
				
				bool newValue = value;
				
				if (IsLoading){
					this.LoadSpan.UseCustomFields.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.UseCustomFields.State == LoadSpanState.Clean || this.useCustomFields != newValue){
					this.LoadSpan.UseCustomFields.SetState(LoadSpanState.Dirty);
				}
				
				this.useCustomFields = newValue;
			}
		}
		/// <summary>
		/// The name of the tab used for custom fields.
		/// </summary>
		/// <value>
		///  Returns the name of the tab used for custom fields.
		/// </value>
		public virtual string CustomFieldsTabName
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CustomFieldsTabName.State == LoadSpanState.Clean){
					if (!this.LoadSpan.CustomFieldsTabName.Load){
						this.LogLazyLoad();
						this.loadSpan.CustomFieldsTabName.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return customFieldsTabName;
			}
			set
			{
				VerifyIsEditable();
				
				// Null is stored as an empty string and other values are trimmed, so null, "" and
				// "  " all end up equal. Replacing "Custom" with "Custom " on a Loaded member does
				// not mark it Dirty.
				string newValue = value == null ? String.Empty : value.Trim();
				
				if (IsLoading){
					this.LoadSpan.CustomFieldsTabName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Clean || this.customFieldsTabName != newValue){
					this.LoadSpan.CustomFieldsTabName.SetState(LoadSpanState.Dirty);
				}
				
				this.customFieldsTabName = newValue;
			}
		}
		/// <summary>
		///  Flags whether or not the incident assignee should be set as author.
		/// </summary>
		/// <value>
		/// Returns true if the incident assignee should be set as author.
		/// </value>
		public virtual bool SetAssigneeAsAuthor
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SetAssigneeAsAuthor.State == LoadSpanState.Clean){
					if (!this.LoadSpan.SetAssigneeAsAuthor.Load){
						this.LogLazyLoad();
						this.loadSpan.SetAssigneeAsAuthor.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return setAssigneeAsAuthor;
			}
			set
			{
				VerifyIsEditable();
				
				bool newValue = value;
				
				if (IsLoading){
					this.LoadSpan.SetAssigneeAsAuthor.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SetAssigneeAsAuthor.State == LoadSpanState.Clean || this.setAssigneeAsAuthor != newValue){
					this.LoadSpan.SetAssigneeAsAuthor.SetState(LoadSpanState.Dirty);
				}
				
				this.setAssigneeAsAuthor = newValue;
			}
		}
		/// <summary>
		/// Flags whether the Assets tab should be displayed.
		/// </summary>
		/// <value>
		/// True if the Assets tab should be displayed.
		/// </value>
		public virtual bool DisplayAssetsTab
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DisplayAssetsTab.State == LoadSpanState.Clean){
					if (!this.LoadSpan.DisplayAssetsTab.Load){
						this.LogLazyLoad();
						this.loadSpan.DisplayAssetsTab.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return displayAssetsTab;
			}
			set
			{
				VerifyIsEditable();
				
				bool newValue = value;
				
				if (IsLoading){
					this.LoadSpan.DisplayAssetsTab.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DisplayAssetsTab.State == LoadSpanState.Clean || this.displayAssetsTab != newValue){
					this.LoadSpan.DisplayAssetsTab.SetState(LoadSpanState.Dirty);
				}
				
				this.displayAssetsTab = newValue;
			}
		}
		/// <summary>
		/// Flags whether the Scans tab should be displayed.
		/// </summary>
		/// <value>
		/// True if the Scans tab should be displayed.
		/// </value>
		public virtual bool DisplayScansTab
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DisplayScansTab.State == LoadSpanState.Clean){
					if (!this.LoadSpan.DisplayScansTab.Load){
						this.LogLazyLoad();
						this.loadSpan.DisplayScansTab.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return displayScansTab;
			}
			set
			{
				VerifyIsEditable();
				
				bool newValue = value;
				
				if (IsLoading){
					this.LoadSpan.DisplayScansTab.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DisplayScansTab.State == LoadSpanState.Clean || this.displayScansTab != newValue){
					this.LoadSpan.DisplayScansTab.SetState(LoadSpanState.Dirty);
				}
				
				this.displayScansTab = newValue;
			}
		}
		/// <summary>
		/// Flags whether the Configuration Items tab should be displayed.
		/// </summary>
		/// <value>
		/// True if the Configuration Items tab should be displayed.
		/// </value>
		public virtual bool DisplayConfigurationItemsTab
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DisplayConfigurationItemsTab.State == LoadSpanState.Clean){
					if (!this.LoadSpan.DisplayConfigurationItemsTab.Load){
						this.LogLazyLoad();
						this.loadSpan.DisplayConfigurationItemsTab.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return displayConfigurationItemsTab;
			}
			set
			{
				VerifyIsEditable();
				
				bool newValue = value;
				
				if (IsLoading){
					this.LoadSpan.DisplayConfigurationItemsTab.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DisplayConfigurationItemsTab.State == LoadSpanState.Clean || this.displayConfigurationItemsTab != newValue){
					this.LoadSpan.DisplayConfigurationItemsTab.SetState(LoadSpanState.Dirty);
				}
				
				this.displayConfigurationItemsTab = newValue;
			}
		}
		/// <summary>
		/// Determines who should be notified when incidents that are part of a problem are created.
		/// </summary>
		/// <value>
		/// One of <see cref="IncidentNotificationRecipient" />.
		/// </value>
		public virtual IncidentNotificationRecipient NotifyOnCreate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotifyOnCreate.State == LoadSpanState.Clean){
					if (!this.LoadSpan.NotifyOnCreate.Load){
						this.LogLazyLoad();
						this.loadSpan.NotifyOnCreate.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return notifyOnCreate;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentNotificationRecipient newValue = value;
				
				if (IsLoading){
					this.LoadSpan.NotifyOnCreate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnCreate.State == LoadSpanState.Clean || this.notifyOnCreate != newValue){
					this.LoadSpan.NotifyOnCreate.SetState(LoadSpanState.Dirty);
				}
				
				this.notifyOnCreate = newValue;
			}
		}
		/// <summary>
		/// Determines who should be notified when work history is added to incidents that are part of a problem.
		/// </summary>
		/// <value>
		/// One of <see cref="IncidentNotificationRecipient" />.
		/// </value>
		public virtual IncidentNotificationRecipient NotifyOnWorkHistoryAdd
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotifyOnWorkHistoryAdd.State == LoadSpanState.Clean){
					if (!this.LoadSpan.NotifyOnWorkHistoryAdd.Load){
						this.LogLazyLoad();
						this.loadSpan.NotifyOnWorkHistoryAdd.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return notifyOnWorkHistoryAdd;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentNotificationRecipient newValue = value;
				
				if (IsLoading){
					this.LoadSpan.NotifyOnWorkHistoryAdd.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnWorkHistoryAdd.State == LoadSpanState.Clean || this.notifyOnWorkHistoryAdd != newValue){
					this.LoadSpan.NotifyOnWorkHistoryAdd.SetState(LoadSpanState.Dirty);
				}
				
				this.notifyOnWorkHistoryAdd = newValue;
			}
		}
		/// <summary>
		/// Determines who should be notified when incidents that are part of a problem are reassigned.
		/// </summary>
		/// <value>
		/// One of <see cref="IncidentNotificationRecipient" />.
		/// </value>
		public virtual IncidentNotificationRecipient NotifyOnReassignment
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotifyOnReassignment.State == LoadSpanState.Clean){
					if (!this.LoadSpan.NotifyOnReassignment.Load){
						this.LogLazyLoad();
						this.loadSpan.NotifyOnReassignment.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return notifyOnReassignment;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentNotificationRecipient newValue = value;
				
				if (IsLoading){
					this.LoadSpan.NotifyOnReassignment.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnReassignment.State == LoadSpanState.Clean || this.notifyOnReassignment != newValue){
					this.LoadSpan.NotifyOnReassignment.SetState(LoadSpanState.Dirty);
				}
				
				this.notifyOnReassignment = newValue;
			}
		}
		/// <summary>
		/// Determines who should be notified when a workaround is found for incidents that are part of a problem.
		/// </summary>
		/// <value>
		/// One of <see cref="IncidentNotificationRecipient" />.
		/// </value>
		public virtual IncidentNotificationRecipient NotifyOnWorkaroundFound
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotifyOnWorkaroundFound.State == LoadSpanState.Clean){
					if (!this.LoadSpan.NotifyOnWorkaroundFound.Load){
						this.LogLazyLoad();
						this.loadSpan.NotifyOnWorkaroundFound.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return notifyOnWorkaroundFound;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentNotificationRecipient newValue = value;
				
				if (IsLoading){
					this.LoadSpan.NotifyOnWorkaroundFound.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnWorkaroundFound.State == LoadSpanState.Clean || this.notifyOnWorkaroundFound != newValue){
					this.LoadSpan.NotifyOnWorkaroundFound.SetState(LoadSpanState.Dirty);
				}
				
				this.notifyOnWorkaroundFound = newValue;
			}
		}
		/// <summary>
		/// Determines who should be notified when incidents that are part of a problem are closed.
		/// </summary>
		/// <value>
		/// One of <see cref="IncidentNotificationRecipient" />.
		/// </value>
		public virtual IncidentNotificationRecipient NotifyOnClosed
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotifyOnClosed.State == LoadSpanState.Clean){
					if (!this.LoadSpan.NotifyOnClosed.Load){
						this.LogLazyLoad();
						this.loadSpan.NotifyOnClosed.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return notifyOnClosed;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentNotificationRecipient newValue = value;
				
				if (IsLoading){
					this.LoadSpan.NotifyOnClosed.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnClosed.State == LoadSpanState.Clean || this.notifyOnClosed != newValue){
					this.LoadSpan.NotifyOnClosed.SetState(LoadSpanState.Dirty);
				}
				
				this.notifyOnClosed = newValue;
			}
		}
		/// <summary>
		///  Determines who should be notified when incidents that are part of a problem are published to EUD.
		/// </summary>
		/// <value>
		/// One of <see cref="IncidentNotificationRecipient" />.
		/// </value>
		public virtual IncidentNotificationRecipient NotifyOnPublishedToEud
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotifyOnPublishedToEud.State == LoadSpanState.Clean){
					if (!this.LoadSpan.NotifyOnPublishedToEud.Load){
						this.LogLazyLoad();
						this.loadSpan.NotifyOnPublishedToEud.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				return notifyOnPublishedToEud;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentNotificationRecipient newValue = value;
				
				if (IsLoading){
					this.LoadSpan.NotifyOnPublishedToEud.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnPublishedToEud.State == LoadSpanState.Clean || this.notifyOnPublishedToEud != newValue){
					this.LoadSpan.NotifyOnPublishedToEud.SetState(LoadSpanState.Dirty);
				}
				
				this.notifyOnPublishedToEud = newValue;
			}
		}
		/// <summary>
		///  An optional reference to a <see cref="SupportRepresentative">SupportRepresentative</see> to use as the default assignee.
		/// </summary>
		/// <value>
		/// A <see cref="SupportRepresentative">SupportRepresentative</see>.
		/// </value>
		public virtual SupportRepresentative DefaultAssignee
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultAssignee.State == LoadSpanState.Clean){
					if (!this.LoadSpan.DefaultAssignee.Load){
						this.LogLazyLoad();
						this.LoadSpan.DefaultAssignee.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				// This getter never returns null. Without an assigned value it stores and returns
				// a new read-only SupportRepresentative bound to this entity's DefaultAssignee
				// span. This happens for new instances too, and later reads return the same
				// placeholder.
				if (defaultAssignee == null){
					defaultAssignee = new SupportRepresentative();
					// Merge reads the child's own span, so it has to run before SetLoadSpan
					// replaces that span. Afterwards parent and child track state in one shared
					// span object.
					this.LoadSpan.DefaultAssignee.Merge(defaultAssignee.LoadSpan);
					defaultAssignee.SetLoadSpan(this.LoadSpan.DefaultAssignee);
					defaultAssignee.SetReadOnly();
				}
				return defaultAssignee;
			}
			set
			{
				VerifyIsEditable();
				
				SupportRepresentative newValue = value;
				
				if (IsLoading){
					this.LoadSpan.DefaultAssignee.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultAssignee.State == LoadSpanState.Clean || this.defaultAssignee != newValue){
					this.LoadSpan.DefaultAssignee.SetState(LoadSpanState.Dirty);
				}
				
				this.defaultAssignee = newValue;
				
				// Assigning a related entity rebinds it to this entity's nested span and marks it
				// read-only, so the caller's object can no longer be edited afterwards. A null
				// value is stored as null, and the next read returns a placeholder.
				if (this.defaultAssignee != null){
					// Skips the merge when the object already uses the nested span, for example
					// when the placeholder or the same instance is assigned again.
					if (this.defaultAssignee.LoadSpan != this.LoadSpan.DefaultAssignee){
						this.LoadSpan.DefaultAssignee.Merge(this.defaultAssignee.LoadSpan);
						this.defaultAssignee.SetLoadSpan(this.LoadSpan.DefaultAssignee);
					}
					this.defaultAssignee.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// A reference to an <see cref="UrgencyImpactMapping">UrgencyImpactMapping</see> used as the default mapping.
		/// </summary>
		/// <value>
		/// A <see cref="UrgencyImpactMapping">UrgencyImpactMapping</see>.
		/// </value>
		public virtual UrgencyImpactMapping DefaultMapping
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultMapping.State == LoadSpanState.Clean){
					if (!this.LoadSpan.DefaultMapping.Load){
						this.LogLazyLoad();
						this.LoadSpan.DefaultMapping.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				// As with DefaultAssignee, a missing mapping reads as a new read-only placeholder
				// rather than null.
				if (defaultMapping == null){
					defaultMapping = new UrgencyImpactMapping();
					this.LoadSpan.DefaultMapping.Merge(defaultMapping.LoadSpan);
					defaultMapping.SetLoadSpan(this.LoadSpan.DefaultMapping);
					defaultMapping.SetReadOnly();
				}
				return defaultMapping;
			}
			set
			{
				VerifyIsEditable();
				
				UrgencyImpactMapping newValue = value;
				
				if (IsLoading){
					this.LoadSpan.DefaultMapping.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultMapping.State == LoadSpanState.Clean || this.defaultMapping != newValue){
					this.LoadSpan.DefaultMapping.SetState(LoadSpanState.Dirty);
				}
				
				this.defaultMapping = newValue;
				
				if (this.defaultMapping != null){
					if (this.defaultMapping.LoadSpan != this.LoadSpan.DefaultMapping){
						this.LoadSpan.DefaultMapping.Merge(this.defaultMapping.LoadSpan);
						this.defaultMapping.SetLoadSpan(this.LoadSpan.DefaultMapping);
					}
					this.defaultMapping.SetReadOnly();
				}
			}
		}
		/// <summary>
		///  An optional reference to a <see cref="ProblemStatus">ProblemStatus</see> to use as the default status.
		/// </summary>
		/// <value>
		/// A <see cref="ProblemStatus">ProblemStatus</see>.
		/// </value>
		public virtual ProblemStatus DefaultStatus
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DefaultStatus.State == LoadSpanState.Clean){
					if (!this.LoadSpan.DefaultStatus.Load){
						this.LogLazyLoad();
						this.LoadSpan.DefaultStatus.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				// A missing status reads as a read-only placeholder bound to the DefaultStatus
				// span.
				if (defaultStatus == null){
					defaultStatus = new ProblemStatus();
					this.LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
					defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
					defaultStatus.SetReadOnly();
				}
				return defaultStatus;
			}
			set
			{
				VerifyIsEditable();
				
				ProblemStatus newValue = value;
				
				if (IsLoading){
					this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultStatus.State == LoadSpanState.Clean || this.defaultStatus != newValue){
					this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Dirty);
				}
				
				this.defaultStatus = newValue;
				
				if (this.defaultStatus != null){
					if (this.defaultStatus.LoadSpan != this.LoadSpan.DefaultStatus){
						this.LoadSpan.DefaultStatus.Merge(this.defaultStatus.LoadSpan);
						this.defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
					}
					this.defaultStatus.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Defines the incident status to use when an incident is also closed when the problem is closed.
		/// </summary>
		/// <value>
		/// A <see cref="IncidentStatus">IncidentStatus</see>.
		/// </value>
		public virtual IncidentStatus IncidentClosureStatus
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IncidentClosureStatus.State == LoadSpanState.Clean){
					if (!this.LoadSpan.IncidentClosureStatus.Load){
						this.LogLazyLoad();
						this.LoadSpan.IncidentClosureStatus.Load = true;
					}
					ProblemConfigurationService.Fill((ProblemConfiguration)this);
				}
				// A missing closure status reads as a read-only placeholder bound to the
				// IncidentClosureStatus span.
				if (incidentClosureStatus == null){
					incidentClosureStatus = new IncidentStatus();
					this.LoadSpan.IncidentClosureStatus.Merge(incidentClosureStatus.LoadSpan);
					incidentClosureStatus.SetLoadSpan(this.LoadSpan.IncidentClosureStatus);
					incidentClosureStatus.SetReadOnly();
				}
				return incidentClosureStatus;
			}
			set
			{
				VerifyIsEditable();
				
				IncidentStatus newValue = value;
				
				if (IsLoading){
					this.LoadSpan.IncidentClosureStatus.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentClosureStatus.State == LoadSpanState.Clean || this.incidentClosureStatus != newValue){
					this.LoadSpan.IncidentClosureStatus.SetState(LoadSpanState.Dirty);
				}
				
				this.incidentClosureStatus = newValue;
				
				if (this.incidentClosureStatus != null){
					if (this.incidentClosureStatus.LoadSpan != this.LoadSpan.IncidentClosureStatus){
						this.LoadSpan.IncidentClosureStatus.Merge(this.incidentClosureStatus.LoadSpan);
						this.incidentClosureStatus.SetLoadSpan(this.LoadSpan.IncidentClosureStatus);
					}
					this.incidentClosureStatus.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Defaults for a new instance: flags false, related entities null until read or set, an
		/// empty tab name and every notification None.
		/// </summary>
		protected bool closeIncidentOnProblemClose;
		protected bool useCustomFields;
		protected bool setAssigneeAsAuthor;
		protected bool displayAssetsTab;
		protected bool displayScansTab;
		protected bool displayConfigurationItemsTab;
		protected SupportRepresentative defaultAssignee;
		protected UrgencyImpactMapping defaultMapping;
		protected ProblemStatus defaultStatus;
		protected IncidentStatus incidentClosureStatus;
		protected string customFieldsTabName = String.Empty;
		protected IncidentNotificationRecipient notifyOnCreate = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient notifyOnWorkHistoryAdd = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient notifyOnReassignment = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient notifyOnWorkaroundFound = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient notifyOnClosed = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient notifyOnPublishedToEud = IncidentNotificationRecipient.None;

		/// <summary>
		/// Sets the load span on this instance.
		/// </summary>
		/// <param name="loadSpan">Cannot be <see langword="null"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="loadSpan" /> is <see langword="null"/>.</exception>
		internal void SetLoadSpan(ProblemConfigurationLoadSpan loadSpan)
		{
			// Unlike the constructor, this keeps the given span as is rather than wrapping it, so
			// the caller and this instance share one span. This is how a parent entity binds a
			// related object to its nested span.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Marks this instance and its associated objects as non-editable.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Cascades only to related objects already created. Ones still null become read-only
			// when the getter creates their placeholder or the setter assigns them.
			base.SetReadOnly();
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
		}
	}
}
