/*
 * Records which IncidentTemplate members are requested for loading. These are nineteen plain
 * members, each a LoadSpanProperty, and nine related records, each a nested load span of its own
 * type. All twenty-eight are created lazily by their getters. The copy constructor copies the
 * plain flags and clones only the requested nested spans. Merge ORs the plain flags, merges
 * requested nested spans into this span's own, and then copies every member's state.
 * LoadProperties, IsBaseDirty and LoadAllProperties walk the same twenty-eight members in the same
 * order.
 */
using System;

using Fenvolia.cSupport.Entities;
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>Class to hold an element of load span information for the IncidentTemplate class.</summary>	
	public abstract class IncidentTemplateLoadSpanBase : LoadSpanBase
	{
		#region Fields
		
		/// <summary>
		/// Each plain-member field stays null until its getter first runs. A member added here
		/// needs matching lines in the copy constructor, getters, LoadProperties, IsBaseDirty,
		/// Merge and LoadAllProperties, since each of them lists the members one by one.
		/// </summary>
		private LoadSpanProperty guid;
		private LoadSpanProperty name;
		private LoadSpanProperty issueDescription;
		private LoadSpanProperty issueResolution;
		private LoadSpanProperty daysToFollowup;
		private LoadSpanProperty followupEnabled;
		private LoadSpanProperty availableToCustomers;
		private LoadSpanProperty availableToReps;
		private LoadSpanProperty autoClose;
		private LoadSpanProperty autoRecordTime;
		private LoadSpanProperty timeWorkedHours;
		private LoadSpanProperty timeWorkedMinutes;
		private LoadSpanProperty displayCallScript;
		private LoadSpanProperty shortDescription;
		private LoadSpanProperty header;
		private LoadSpanProperty footer;
		private LoadSpanProperty appendText;
		private LoadSpanProperty routeMethod;
		private LoadSpanProperty priority;
		/// <summary>
		/// Nested spans for related records. Each stays null until the copy constructor clones a
		/// requested source span or the getter creates an unrequested one. OpenStatus and
		/// ClosedStatus share the IncidentStatusLoadSpan type but are separate objects.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan openStatus;
		private Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan closedStatus;
		private SupportRepresentativeLoadSpan assignee;
		private GroupLoadSpan assigneeGroup;
		private ServiceLevelAgreementLoadSpan serviceLevelAgreement;
		private CategoryLoadSpan category;
		/// <summary>
		/// A second GroupLoadSpan, held apart from assigneeGroup; each has its own field, getter,
		/// copy and merge step, so flagging one does not flag the other.
		/// </summary>
		private GroupLoadSpan loadBalancedRouteGroup;
		private LocationLoadSpan loadBalancedRouteLocation;
		private UrgencyImpactMappingLoadSpan defaultMapping;
		
		#endregion
        #region CtorsAndClone

        /// <summary>Constructor.</summary>
        /// <param name="loadSpan">Load span.</param>
        protected IncidentTemplateLoadSpanBase(IncidentTemplateLoadSpanBase loadSpan) : this(false, null)
		{
            // Chaining to this(false, null) builds the base with loadAllProperties false and no
            // instantiating span; the copy then takes the source's own Load flag before any member
            // flags.
            Load = loadSpan.Load;

			// Plain flags are copied as they are. Reading each source getter creates any member
			// the source had not yet touched, so copying can add objects to the source span.
			this.Guid.Load = loadSpan.Guid.Load;
			this.Name.Load = loadSpan.Name.Load;
			this.IssueDescription.Load = loadSpan.IssueDescription.Load;
			this.IssueResolution.Load = loadSpan.IssueResolution.Load;
			this.DaysToFollowup.Load = loadSpan.DaysToFollowup.Load;
			this.FollowupEnabled.Load = loadSpan.FollowupEnabled.Load;
			this.AvailableToCustomers.Load = loadSpan.AvailableToCustomers.Load;
			this.AvailableToReps.Load = loadSpan.AvailableToReps.Load;
			this.AutoClose.Load = loadSpan.AutoClose.Load;
			this.AutoRecordTime.Load = loadSpan.AutoRecordTime.Load;
			this.TimeWorkedHours.Load = loadSpan.TimeWorkedHours.Load;
			this.TimeWorkedMinutes.Load = loadSpan.TimeWorkedMinutes.Load;
			this.DisplayCallScript.Load = loadSpan.DisplayCallScript.Load;
			this.ShortDescription.Load = loadSpan.ShortDescription.Load;
			this.Header.Load = loadSpan.Header.Load;
			this.Footer.Load = loadSpan.Footer.Load;
			this.AppendText.Load = loadSpan.AppendText.Load;
			this.RouteMethod.Load = loadSpan.RouteMethod.Load;
			this.Priority.Load = loadSpan.Priority.Load;
			// A nested span is cloned only when the source requests it, through the constructor of
			// that type that takes a span. Otherwise the field stays null, and the getter later
			// supplies a fresh span built with false and this. For example, if the source Assignee
			// is requested and Category is not, assignee becomes a clone and category is built on
			// first read.
			if (loadSpan.OpenStatus.Load)
			{
				openStatus = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(loadSpan.OpenStatus);
			}
			if (loadSpan.ClosedStatus.Load)
			{
				closedStatus = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(loadSpan.ClosedStatus);
			}
			if (loadSpan.Assignee.Load)
			{
				assignee = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.Assignee);
			}
			if (loadSpan.AssigneeGroup.Load)
			{
				assigneeGroup = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(loadSpan.AssigneeGroup);
			}
			if (loadSpan.ServiceLevelAgreement.Load)
			{
				serviceLevelAgreement = new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan(loadSpan.ServiceLevelAgreement);
			}
			if (loadSpan.Category.Load)
			{
				category = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(loadSpan.Category);
			}
			if (loadSpan.LoadBalancedRouteGroup.Load)
			{
				loadBalancedRouteGroup = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(loadSpan.LoadBalancedRouteGroup);
			}
			if (loadSpan.LoadBalancedRouteLocation.Load)
			{
				loadBalancedRouteLocation = new Fenvolia.cSupport.Entities.LoadSpans.LocationLoadSpan(loadSpan.LoadBalancedRouteLocation);
			}
			if (loadSpan.DefaultMapping.Load)
			{
				defaultMapping = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan(loadSpan.DefaultMapping);
			}
		}

		/// <summary>Constructor.</summary>
		/// <param name="loadAllProperties">If true, all load span properties will be enabled (<see cref="LoadSpanProperty.Load" />).</param>
		/// <param name="instantiatingLoadSpan">Load span that instantiated this load span.</param>
		protected IncidentTemplateLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion
        #region LoadSpanProperties
		/// <summary>
		/// Getter pattern used for all twenty-eight members: return the field or, on the first
		/// call, create the object bound to this span and store it, so repeated reads return the
		/// same instance.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get { return guid ?? (guid = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Name
		{
			get { return name ?? (name = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty IssueDescription
		{
			get { return issueDescription ?? (issueDescription = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty IssueResolution
		{
			get { return issueResolution ?? (issueResolution = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty DaysToFollowup
		{
			get { return daysToFollowup ?? (daysToFollowup = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty FollowupEnabled
		{
			get { return followupEnabled ?? (followupEnabled = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty AvailableToCustomers
		{
			get { return availableToCustomers ?? (availableToCustomers = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty AvailableToReps
		{
			get { return availableToReps ?? (availableToReps = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty AutoClose
		{
			get { return autoClose ?? (autoClose = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty AutoRecordTime
		{
			get { return autoRecordTime ?? (autoRecordTime = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty TimeWorkedHours
		{
			get { return timeWorkedHours ?? (timeWorkedHours = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty TimeWorkedMinutes
		{
			get { return timeWorkedMinutes ?? (timeWorkedMinutes = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty DisplayCallScript
		{
			get { return displayCallScript ?? (displayCallScript = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty ShortDescription
		{
			get { return shortDescription ?? (shortDescription = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Header
		{
			get { return header ?? (header = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Footer
		{
			get { return footer ?? (footer = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty AppendText
		{
			get { return appendText ?? (appendText = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty RouteMethod
		{
			get { return routeMethod ?? (routeMethod = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Priority
		{
			get { return priority ?? (priority = new LoadSpanProperty(this)); }
		}

		/// <summary>
		/// Nested getters create unrequested spans (false) whose instantiating span is this one.
		/// Merely reading a nested span, as LoadProperties, IsBaseDirty and Merge do, is enough to
		/// create one.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan OpenStatus
		{
			get { return openStatus ?? (openStatus = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(false, this)); }
		}
		public Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan ClosedStatus
		{
			get { return closedStatus ?? (closedStatus = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(false, this)); }
		}
		public SupportRepresentativeLoadSpan Assignee
		{
			get { return assignee ?? (assignee = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this)); }
		}
		public GroupLoadSpan AssigneeGroup
		{
			get { return assigneeGroup ?? (assigneeGroup = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(false, this)); }
		}
		public ServiceLevelAgreementLoadSpan ServiceLevelAgreement
		{
			get { return serviceLevelAgreement ?? (serviceLevelAgreement = new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan(false, this)); }
		}
		public CategoryLoadSpan Category
		{
			get { return category ?? (category = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false, this)); }
		}
		public GroupLoadSpan LoadBalancedRouteGroup
		{
			get { return loadBalancedRouteGroup ?? (loadBalancedRouteGroup = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(false, this)); }
		}
		public LocationLoadSpan LoadBalancedRouteLocation
		{
			get { return loadBalancedRouteLocation ?? (loadBalancedRouteLocation = new Fenvolia.cSupport.Entities.LoadSpans.LocationLoadSpan(false, this)); }
		}
		public UrgencyImpactMappingLoadSpan DefaultMapping
		{
			get { return defaultMapping ?? (defaultMapping = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan(false, this)); }
		}
		#endregion

		#region Internals

		/// <summary>
		/// Virtual, so a subclass can change what counts as requested.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True when any of the twenty-eight members is requested, with each nested span
				// counted by its own Load flag only. Evaluation stops at the first true, so in the
				// worst case, when nothing is requested, every getter runs and every lazy member
				// gets created.
				return (Guid.Load || 
					Name.Load || 
					IssueDescription.Load || 
					IssueResolution.Load || 
					DaysToFollowup.Load || 
					FollowupEnabled.Load || 
					AvailableToCustomers.Load || 
					AvailableToReps.Load || 
					AutoClose.Load || 
					AutoRecordTime.Load || 
					TimeWorkedHours.Load || 
					TimeWorkedMinutes.Load || 
					DisplayCallScript.Load || 
					ShortDescription.Load || 
					Header.Load || 
					Footer.Load || 
					AppendText.Load || 
					RouteMethod.Load || 
					Priority.Load || 
					OpenStatus.Load || 
					ClosedStatus.Load || 
					Assignee.Load || 
					AssigneeGroup.Load || 
					ServiceLevelAgreement.Load || 
					Category.Load || 
					LoadBalancedRouteGroup.Load || 
					LoadBalancedRouteLocation.Load || 
					DefaultMapping.Load);
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Nested spans count only by their own State; their inner members and their own
				// IsBaseDirty are not consulted here. Like LoadProperties, this stops at the first
				// Dirty member and otherwise creates every member.
				return ((this.Guid.State.Equals(LoadSpanState.Dirty)) ||
					(this.Name.State.Equals(LoadSpanState.Dirty)) ||
					(this.IssueDescription.State.Equals(LoadSpanState.Dirty)) ||
					(this.IssueResolution.State.Equals(LoadSpanState.Dirty)) ||
					(this.DaysToFollowup.State.Equals(LoadSpanState.Dirty)) ||
					(this.FollowupEnabled.State.Equals(LoadSpanState.Dirty)) ||
					(this.AvailableToCustomers.State.Equals(LoadSpanState.Dirty)) ||
					(this.AvailableToReps.State.Equals(LoadSpanState.Dirty)) ||
					(this.AutoClose.State.Equals(LoadSpanState.Dirty)) ||
					(this.AutoRecordTime.State.Equals(LoadSpanState.Dirty)) ||
					(this.TimeWorkedHours.State.Equals(LoadSpanState.Dirty)) ||
					(this.TimeWorkedMinutes.State.Equals(LoadSpanState.Dirty)) ||
					(this.DisplayCallScript.State.Equals(LoadSpanState.Dirty)) ||
					(this.ShortDescription.State.Equals(LoadSpanState.Dirty)) ||
					(this.Header.State.Equals(LoadSpanState.Dirty)) ||
					(this.Footer.State.Equals(LoadSpanState.Dirty)) ||
					(this.AppendText.State.Equals(LoadSpanState.Dirty)) ||
					(this.RouteMethod.State.Equals(LoadSpanState.Dirty)) ||
					(this.Priority.State.Equals(LoadSpanState.Dirty)) ||
					(this.OpenStatus.State.Equals(LoadSpanState.Dirty)) ||
					(this.ClosedStatus.State.Equals(LoadSpanState.Dirty)) ||
					(this.Assignee.State.Equals(LoadSpanState.Dirty)) ||
					(this.AssigneeGroup.State.Equals(LoadSpanState.Dirty)) ||
					(this.ServiceLevelAgreement.State.Equals(LoadSpanState.Dirty)) ||
					(this.Category.State.Equals(LoadSpanState.Dirty)) ||
					(this.LoadBalancedRouteGroup.State.Equals(LoadSpanState.Dirty)) ||
					(this.LoadBalancedRouteLocation.State.Equals(LoadSpanState.Dirty)) ||
					(this.DefaultMapping.State.Equals(LoadSpanState.Dirty)));
			}
		}

		/// <summary>
		/// Takes the concrete IncidentTemplateLoadSpan rather than this base type, and is virtual
		/// so a subclass can extend the merge with its own members.
		/// </summary>
		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateLoadSpan loadSpan)
		{
			// Plain flags are ORed, so merging only ever widens the requested set. With Guid false
			// here and true incoming the result is true; with true here it stays true whatever the
			// incoming value.
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.IssueDescription.Load = this.IssueDescription.Load || loadSpan.IssueDescription.Load;
			this.IssueResolution.Load = this.IssueResolution.Load || loadSpan.IssueResolution.Load;
			this.DaysToFollowup.Load = this.DaysToFollowup.Load || loadSpan.DaysToFollowup.Load;
			this.FollowupEnabled.Load = this.FollowupEnabled.Load || loadSpan.FollowupEnabled.Load;
			this.AvailableToCustomers.Load = this.AvailableToCustomers.Load || loadSpan.AvailableToCustomers.Load;
			this.AvailableToReps.Load = this.AvailableToReps.Load || loadSpan.AvailableToReps.Load;
			this.AutoClose.Load = this.AutoClose.Load || loadSpan.AutoClose.Load;
			this.AutoRecordTime.Load = this.AutoRecordTime.Load || loadSpan.AutoRecordTime.Load;
			this.TimeWorkedHours.Load = this.TimeWorkedHours.Load || loadSpan.TimeWorkedHours.Load;
			this.TimeWorkedMinutes.Load = this.TimeWorkedMinutes.Load || loadSpan.TimeWorkedMinutes.Load;
			this.DisplayCallScript.Load = this.DisplayCallScript.Load || loadSpan.DisplayCallScript.Load;
			this.ShortDescription.Load = this.ShortDescription.Load || loadSpan.ShortDescription.Load;
			this.Header.Load = this.Header.Load || loadSpan.Header.Load;
			this.Footer.Load = this.Footer.Load || loadSpan.Footer.Load;
			this.AppendText.Load = this.AppendText.Load || loadSpan.AppendText.Load;
			this.RouteMethod.Load = this.RouteMethod.Load || loadSpan.RouteMethod.Load;
			this.Priority.Load = this.Priority.Load || loadSpan.Priority.Load;
			// A nested span is merged only when the incoming one is requested; an unrequested
			// incoming nested span leaves this span's nested object unchanged at this step.
			// Reading this.OpenStatus first creates it here if needed, so the merge always has a
			// target.
			if (loadSpan.OpenStatus.Load)
			{
				this.OpenStatus.Merge(loadSpan.OpenStatus);
			}
			if (loadSpan.ClosedStatus.Load)
			{
				this.ClosedStatus.Merge(loadSpan.ClosedStatus);
			}
			if (loadSpan.Assignee.Load)
			{
				this.Assignee.Merge(loadSpan.Assignee);
			}
			if (loadSpan.AssigneeGroup.Load)
			{
				this.AssigneeGroup.Merge(loadSpan.AssigneeGroup);
			}
			if (loadSpan.ServiceLevelAgreement.Load)
			{
				this.ServiceLevelAgreement.Merge(loadSpan.ServiceLevelAgreement);
			}
			if (loadSpan.Category.Load)
			{
				this.Category.Merge(loadSpan.Category);
			}
			if (loadSpan.LoadBalancedRouteGroup.Load)
			{
				// The two group spans merge separately; the incoming AssigneeGroup feeds only
				// AssigneeGroup, and LoadBalancedRouteGroup only LoadBalancedRouteGroup.
				this.LoadBalancedRouteGroup.Merge(loadSpan.LoadBalancedRouteGroup);
			}
			if (loadSpan.LoadBalancedRouteLocation.Load)
			{
				this.LoadBalancedRouteLocation.Merge(loadSpan.LoadBalancedRouteLocation);
			}
			if (loadSpan.DefaultMapping.Load)
			{
				this.DefaultMapping.Merge(loadSpan.DefaultMapping);
			}

			// State copying runs after all flag merging. SetState is called with the incoming
			// state for every member, including nested spans whose merge above was skipped because
			// they were not requested.
			this.Guid.SetState(loadSpan.Guid.State);
			this.Name.SetState(loadSpan.Name.State);
			this.IssueDescription.SetState(loadSpan.IssueDescription.State);
			this.IssueResolution.SetState(loadSpan.IssueResolution.State);
			this.DaysToFollowup.SetState(loadSpan.DaysToFollowup.State);
			this.FollowupEnabled.SetState(loadSpan.FollowupEnabled.State);
			this.AvailableToCustomers.SetState(loadSpan.AvailableToCustomers.State);
			this.AvailableToReps.SetState(loadSpan.AvailableToReps.State);
			this.AutoClose.SetState(loadSpan.AutoClose.State);
			this.AutoRecordTime.SetState(loadSpan.AutoRecordTime.State);
			this.TimeWorkedHours.SetState(loadSpan.TimeWorkedHours.State);
			this.TimeWorkedMinutes.SetState(loadSpan.TimeWorkedMinutes.State);
			this.DisplayCallScript.SetState(loadSpan.DisplayCallScript.State);
			this.ShortDescription.SetState(loadSpan.ShortDescription.State);
			this.Header.SetState(loadSpan.Header.State);
			this.Footer.SetState(loadSpan.Footer.State);
			this.AppendText.SetState(loadSpan.AppendText.State);
			this.RouteMethod.SetState(loadSpan.RouteMethod.State);
			this.Priority.SetState(loadSpan.Priority.State);
			// Nested spans receive only their span-level state here.
			this.OpenStatus.SetState(loadSpan.OpenStatus.State);
			this.ClosedStatus.SetState(loadSpan.ClosedStatus.State);
			this.Assignee.SetState(loadSpan.Assignee.State);
			this.AssigneeGroup.SetState(loadSpan.AssigneeGroup.State);
			this.ServiceLevelAgreement.SetState(loadSpan.ServiceLevelAgreement.State);
			this.Category.SetState(loadSpan.Category.State);
			this.LoadBalancedRouteGroup.SetState(loadSpan.LoadBalancedRouteGroup.State);
			this.LoadBalancedRouteLocation.SetState(loadSpan.LoadBalancedRouteLocation.State);
			this.DefaultMapping.SetState(loadSpan.DefaultMapping.State);
		}

		#endregion

        /// <summary>Loads all load span properties (<see cref="LoadSpanProperty.Load" />) with true.</summary>
        public override void LoadAllProperties()
		{
			// Sets all nineteen plain flags and then the Load flag of each of the nine nested
			// spans. The nested spans' LoadAllProperties is not called.
			Guid.Load = true;
			Name.Load = true;
			IssueDescription.Load = true;
			IssueResolution.Load = true;
			DaysToFollowup.Load = true;
			FollowupEnabled.Load = true;
			AvailableToCustomers.Load = true;
			AvailableToReps.Load = true;
			AutoClose.Load = true;
			AutoRecordTime.Load = true;
			TimeWorkedHours.Load = true;
			TimeWorkedMinutes.Load = true;
			DisplayCallScript.Load = true;
			ShortDescription.Load = true;
			Header.Load = true;
			Footer.Load = true;
			AppendText.Load = true;
			RouteMethod.Load = true;
			Priority.Load = true;
			// Reading OpenStatus and the later nested getters creates any missing nested span
			// before its flag is set.
			OpenStatus.Load = true;
			ClosedStatus.Load = true;
			Assignee.Load = true;
			AssigneeGroup.Load = true;
			ServiceLevelAgreement.Load = true;
			Category.Load = true;
			LoadBalancedRouteGroup.Load = true;
			LoadBalancedRouteLocation.Load = true;
			DefaultMapping.Load = true;
		}
	}
}
