/*
 * Tracks, for a change template, which of its 26 members should be loaded and whether any has been
 * marked dirty. Seventeen plain members are LoadSpanProperty flags and nine are nested load spans
 * for related entities; every one is created lazily by its getter with this span as owner. The
 * copy constructor, Merge, LoadProperties, IsBaseDirty and LoadAllProperties all walk the same
 * fixed list of members, so a member added here has to be added to each of them. Merge unions load
 * flags and then takes the other span's states, recursing into nested spans that the other span
 * loads.
 */
using System;
using Fenvolia;
using Fenvolia.Data;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ChangeTemplateLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Plain members; each stays null until its getter first runs, and then holds a
		/// LoadSpanProperty owned by this span.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty reason;
		private LoadSpanProperty description;
		private LoadSpanProperty results;
		private LoadSpanProperty availableToCustomers;
		private LoadSpanProperty availableToReps;
		private LoadSpanProperty displayCallScript;
		private LoadSpanProperty defaultScheduledImplementationInterval;
		private LoadSpanProperty defaultReviewInterval;
		private LoadSpanProperty defaultDueInterval;
		private LoadSpanProperty isWorkflowTemplate;
		private LoadSpanProperty guid;
		private LoadSpanProperty header;
		private LoadSpanProperty footer;
		private LoadSpanProperty appendText;
		private LoadSpanProperty routeMethod;
		private LoadSpanProperty defaultAssigneeOption;
		/// <summary>
		/// Nested spans; the getters create them with this span as instantiating span, while the
		/// copy constructor fills them only by copying a loaded source span.
		/// </summary>
		private UrgencyImpactMappingLoadSpan defaultMapping;
		private ChangeStatusLoadSpan defaultStatus;
		private CustomChangeTypeLoadSpan defaultChangeType;
		private SupportRepresentativeLoadSpan assignee;
		private GroupLoadSpan assigneeGroup;
		private ServiceLevelAgreementLoadSpan serviceLevelAgreement;
		private CategoryLoadSpan category;
		private GroupLoadSpan loadBalancedRouteGroup;
		private LocationLoadSpan loadBalancedRouteLocation;

		/// <summary>
		/// Builds an unparented copy: it chains to (false, null), so the source's instantiating
		/// span is never carried over, and only Load flags are copied, not member states.
		/// </summary>
		protected ChangeTemplateLoadSpanBase(ChangeTemplateLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			Name.Load = loadSpan.Name.Load;
			Reason.Load = loadSpan.Reason.Load;
			Description.Load = loadSpan.Description.Load;
			Results.Load = loadSpan.Results.Load;
			AvailableToCustomers.Load = loadSpan.AvailableToCustomers.Load;
			AvailableToReps.Load = loadSpan.AvailableToReps.Load;
			DisplayCallScript.Load = loadSpan.DisplayCallScript.Load;
			DefaultScheduledImplementationInterval.Load = loadSpan.DefaultScheduledImplementationInterval.Load;
			DefaultReviewInterval.Load = loadSpan.DefaultReviewInterval.Load;
			DefaultDueInterval.Load = loadSpan.DefaultDueInterval.Load;
			IsWorkflowTemplate.Load = loadSpan.IsWorkflowTemplate.Load;
			Guid.Load = loadSpan.Guid.Load;
			Header.Load = loadSpan.Header.Load;
			Footer.Load = loadSpan.Footer.Load;
			AppendText.Load = loadSpan.AppendText.Load;
			RouteMethod.Load = loadSpan.RouteMethod.Load;
			DefaultAssigneeOption.Load = loadSpan.DefaultAssigneeOption.Load;
			// A nested span is deep-copied through its own copy constructor only when the source
			// loads it; otherwise the field stays null and the getter creates a fresh unloaded
			// span later. Reading loadSpan.DefaultMapping here also creates that member on the
			// source if it was still null.
			if (loadSpan.DefaultMapping.Load)
			{
				defaultMapping = new UrgencyImpactMappingLoadSpan(loadSpan.DefaultMapping);
			}
			if (loadSpan.DefaultStatus.Load)
			{
				defaultStatus = new ChangeStatusLoadSpan(loadSpan.DefaultStatus);
			}
			if (loadSpan.DefaultChangeType.Load)
			{
				defaultChangeType = new CustomChangeTypeLoadSpan(loadSpan.DefaultChangeType);
			}
			if (loadSpan.Assignee.Load)
			{
				assignee = new SupportRepresentativeLoadSpan(loadSpan.Assignee);
			}
			if (loadSpan.AssigneeGroup.Load)
			{
				assigneeGroup = new GroupLoadSpan(loadSpan.AssigneeGroup);
			}
			if (loadSpan.ServiceLevelAgreement.Load)
			{
				serviceLevelAgreement = new ServiceLevelAgreementLoadSpan(loadSpan.ServiceLevelAgreement);
			}
			if (loadSpan.Category.Load)
			{
				category = new CategoryLoadSpan(loadSpan.Category);
			}
			if (loadSpan.LoadBalancedRouteGroup.Load)
			{
				loadBalancedRouteGroup = new GroupLoadSpan(loadSpan.LoadBalancedRouteGroup);
			}
			if (loadSpan.LoadBalancedRouteLocation.Load)
			{
				loadBalancedRouteLocation = new LocationLoadSpan(loadSpan.LoadBalancedRouteLocation);
			}
		}

		/// <summary>
		/// Passes both arguments straight to LoadSpanBase; the nested spans built by the getters
		/// use this overload with false and this span.
		/// </summary>
		protected ChangeTemplateLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			)
			:
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Each getter follows the same lazy pattern: the first access allocates the member with
		/// this span as owner and later accesses return that same instance, so merely reading a
		/// property allocates it.
		/// </summary>
		public LoadSpanProperty Name
		{
			get
			{
				if (name == null)
				{
					name = new LoadSpanProperty(this);
				}
				return name;
			}
		}

		public LoadSpanProperty Reason
		{
			get
			{
				if (reason == null)
				{
					reason = new LoadSpanProperty(this);
				}
				return reason;
			}
		}

		public LoadSpanProperty Description
		{
			get
			{
				if (description == null)
				{
					description = new LoadSpanProperty(this);
				}
				return description;
			}
		}

		public LoadSpanProperty Results
		{
			get
			{
				if (results == null)
				{
					results = new LoadSpanProperty(this);
				}
				return results;
			}
		}

		public LoadSpanProperty AvailableToCustomers
		{
			get
			{
				if (availableToCustomers == null)
				{
					availableToCustomers = new LoadSpanProperty(this);
				}
				return availableToCustomers;
			}
		}

		public LoadSpanProperty AvailableToReps
		{
			get
			{
				if (availableToReps == null)
				{
					availableToReps = new LoadSpanProperty(this);
				}
				return availableToReps;
			}
		}

		public LoadSpanProperty DisplayCallScript
		{
			get
			{
				if (displayCallScript == null)
				{
					displayCallScript = new LoadSpanProperty(this);
				}
				return displayCallScript;
			}
		}

		public LoadSpanProperty DefaultScheduledImplementationInterval
		{
			get
			{
				if (defaultScheduledImplementationInterval == null)
				{
					defaultScheduledImplementationInterval = new LoadSpanProperty(this);
				}
				return defaultScheduledImplementationInterval;
			}
		}

		public LoadSpanProperty DefaultReviewInterval
		{
			get
			{
				if (defaultReviewInterval == null)
				{
					defaultReviewInterval = new LoadSpanProperty(this);
				}
				return defaultReviewInterval;
			}
		}

		public LoadSpanProperty DefaultDueInterval
		{
			get
			{
				if (defaultDueInterval == null)
				{
					defaultDueInterval = new LoadSpanProperty(this);
				}
				return defaultDueInterval;
			}
		}

		public LoadSpanProperty IsWorkflowTemplate
		{
			get
			{
				if (isWorkflowTemplate == null)
				{
					isWorkflowTemplate = new LoadSpanProperty(this);
				}
				return isWorkflowTemplate;
			}
		}

		/// <summary>
		/// This property's name hides System.Guid inside this class, so the framework type has to
		/// be written as System.Guid here.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if (guid == null)
				{
					guid = new LoadSpanProperty(this);
				}
				return guid;
			}
		}

		public LoadSpanProperty Header
		{
			get
			{
				if (header == null)
				{
					header = new LoadSpanProperty(this);
				}
				return header;
			}
		}

		public LoadSpanProperty Footer
		{
			get
			{
				if (footer == null)
				{
					footer = new LoadSpanProperty(this);
				}
				return footer;
			}
		}

		public LoadSpanProperty AppendText
		{
			get
			{
				if (appendText == null)
				{
					appendText = new LoadSpanProperty(this);
				}
				return appendText;
			}
		}

		public LoadSpanProperty RouteMethod
		{
			get
			{
				if (routeMethod == null)
				{
					routeMethod = new LoadSpanProperty(this);
				}
				return routeMethod;
			}
		}

		public LoadSpanProperty DefaultAssigneeOption
		{
			get
			{
				if (defaultAssigneeOption == null)
				{
					defaultAssigneeOption = new LoadSpanProperty(this);
				}
				return defaultAssigneeOption;
			}
		}

		/// <summary>
		/// Nested getters build the span unloaded (false) with this span as instantiating span;
		/// once created, the same instance is returned, including one set by the copy constructor.
		/// </summary>
		public UrgencyImpactMappingLoadSpan DefaultMapping
		{
			get
			{
				if (defaultMapping == null)
				{
					defaultMapping = new UrgencyImpactMappingLoadSpan(false, this);
				}
				return defaultMapping;
			}
		}

		public ChangeStatusLoadSpan DefaultStatus
		{
			get
			{
				if (defaultStatus == null)
				{
					defaultStatus = new ChangeStatusLoadSpan(false, this);
				}
				return defaultStatus;
			}
		}

		public CustomChangeTypeLoadSpan DefaultChangeType
		{
			get
			{
				if (defaultChangeType == null)
				{
					defaultChangeType = new CustomChangeTypeLoadSpan(false, this);
				}
				return defaultChangeType;
			}
		}

		public SupportRepresentativeLoadSpan Assignee
		{
			get
			{
				if (assignee == null)
				{
					assignee = new SupportRepresentativeLoadSpan(false, this);
				}
				return assignee;
			}
		}

		public GroupLoadSpan AssigneeGroup
		{
			get
			{
				if (assigneeGroup == null)
				{
					assigneeGroup = new GroupLoadSpan(false, this);
				}
				return assigneeGroup;
			}
		}

		public ServiceLevelAgreementLoadSpan ServiceLevelAgreement
		{
			get
			{
				if (serviceLevelAgreement == null)
				{
					serviceLevelAgreement = new ServiceLevelAgreementLoadSpan(false, this);
				}
				return serviceLevelAgreement;
			}
		}

		public CategoryLoadSpan Category
		{
			get
			{
				if (category == null)
				{
					category = new CategoryLoadSpan(false, this);
				}
				return category;
			}
		}

		/// <summary>
		/// This and AssigneeGroup are separate GroupLoadSpan instances, so flags set on one do not
		/// affect the other.
		/// </summary>
		public GroupLoadSpan LoadBalancedRouteGroup
		{
			get
			{
				if (loadBalancedRouteGroup == null)
				{
					loadBalancedRouteGroup = new GroupLoadSpan(false, this);
				}
				return loadBalancedRouteGroup;
			}
		}

		public LocationLoadSpan LoadBalancedRouteLocation
		{
			get
			{
				if (loadBalancedRouteLocation == null)
				{
					loadBalancedRouteLocation = new LocationLoadSpan(false, this);
				}
				return loadBalancedRouteLocation;
			}
		}

		/// <summary>
		/// True if at least one of the 26 members is marked to load. The || chain stops at the
		/// first true flag: with only Header set, it reads Name through Header and returns true,
		/// leaving Footer onward unread and, if still null, uncreated; when all are false every
		/// member ends up allocated.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return Name.Load || Reason.Load || Description.Load || Results.Load || AvailableToCustomers.Load || AvailableToReps.Load || DisplayCallScript.Load || DefaultScheduledImplementationInterval.Load || DefaultReviewInterval.Load || DefaultDueInterval.Load || IsWorkflowTemplate.Load || Guid.Load || Header.Load || Footer.Load || AppendText.Load || RouteMethod.Load || DefaultAssigneeOption.Load || DefaultMapping.Load || DefaultStatus.Load || DefaultChangeType.Load || Assignee.Load || AssigneeGroup.Load || this.ServiceLevelAgreement.Load || this.Category.Load || LoadBalancedRouteGroup.Load || LoadBalancedRouteLocation.Load;
			}
		}

		/// <summary>
		/// True if any member's State equals LoadSpanState.Dirty; like LoadProperties it stops on
		/// the first match and otherwise touches, and so creates, every member.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return Name.State.Equals(LoadSpanState.Dirty) || Reason.State.Equals(LoadSpanState.Dirty) || Description.State.Equals(LoadSpanState.Dirty) || Results.State.Equals(LoadSpanState.Dirty) || AvailableToCustomers.State.Equals(LoadSpanState.Dirty) || AvailableToReps.State.Equals(LoadSpanState.Dirty) || DisplayCallScript.State.Equals(LoadSpanState.Dirty) || DefaultScheduledImplementationInterval.State.Equals(LoadSpanState.Dirty) || DefaultReviewInterval.State.Equals(LoadSpanState.Dirty) || DefaultDueInterval.State.Equals(LoadSpanState.Dirty) || IsWorkflowTemplate.State.Equals(LoadSpanState.Dirty) || Guid.State.Equals(LoadSpanState.Dirty) || Header.State.Equals(LoadSpanState.Dirty) || Footer.State.Equals(LoadSpanState.Dirty) || AppendText.State.Equals(LoadSpanState.Dirty) || RouteMethod.State.Equals(LoadSpanState.Dirty) || DefaultAssigneeOption.State.Equals(LoadSpanState.Dirty) || DefaultMapping.State.Equals(LoadSpanState.Dirty) || DefaultStatus.State.Equals(LoadSpanState.Dirty) || DefaultChangeType.State.Equals(LoadSpanState.Dirty) || Assignee.State.Equals(LoadSpanState.Dirty) || AssigneeGroup.State.Equals(LoadSpanState.Dirty) || this.ServiceLevelAgreement.State.Equals(LoadSpanState.Dirty) || this.Category.State.Equals(LoadSpanState.Dirty) || LoadBalancedRouteGroup.State.Equals(LoadSpanState.Dirty) || LoadBalancedRouteLocation.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Folds another change template span into this one. loadSpan must not be null, as its
		/// members are read at once; reading them also creates any that were null on the argument.
		/// </summary>
		internal virtual void Merge(
			ChangeTemplateLoadSpan loadSpan)
		{
			// Load flags combine by OR, so merging can turn a flag on but never off: if this span
			// loads only Name and the argument loads only Header, afterwards both Name and Header
			// load.
			Name.Load = Name.Load || loadSpan.Name.Load;
			Reason.Load = Reason.Load || loadSpan.Reason.Load;
			Description.Load = Description.Load || loadSpan.Description.Load;
			Results.Load = Results.Load || loadSpan.Results.Load;
			AvailableToCustomers.Load = AvailableToCustomers.Load || loadSpan.AvailableToCustomers.Load;
			AvailableToReps.Load = AvailableToReps.Load || loadSpan.AvailableToReps.Load;
			DisplayCallScript.Load = DisplayCallScript.Load || loadSpan.DisplayCallScript.Load;
			DefaultScheduledImplementationInterval.Load = DefaultScheduledImplementationInterval.Load || loadSpan.DefaultScheduledImplementationInterval.Load;
			DefaultReviewInterval.Load = DefaultReviewInterval.Load || loadSpan.DefaultReviewInterval.Load;
			DefaultDueInterval.Load = DefaultDueInterval.Load || loadSpan.DefaultDueInterval.Load;
			IsWorkflowTemplate.Load = IsWorkflowTemplate.Load || loadSpan.IsWorkflowTemplate.Load;
			Guid.Load = Guid.Load || loadSpan.Guid.Load;
			Header.Load = Header.Load || loadSpan.Header.Load;
			Footer.Load = Footer.Load || loadSpan.Footer.Load;
			AppendText.Load = AppendText.Load || loadSpan.AppendText.Load;
			RouteMethod.Load = RouteMethod.Load || loadSpan.RouteMethod.Load;
			DefaultAssigneeOption.Load = DefaultAssigneeOption.Load || loadSpan.DefaultAssigneeOption.Load;
			// A nested span is merged recursively only when the argument loads it; an unloaded
			// nested span on the argument leaves this side's nested flags unchanged.
			if (loadSpan.DefaultMapping.Load)
			{
				DefaultMapping.Merge(loadSpan.DefaultMapping);
			}
			if (loadSpan.DefaultStatus.Load)
			{
				DefaultStatus.Merge(loadSpan.DefaultStatus);
			}
			if (loadSpan.DefaultChangeType.Load)
			{
				DefaultChangeType.Merge(loadSpan.DefaultChangeType);
			}
			if (loadSpan.Assignee.Load)
			{
				Assignee.Merge(loadSpan.Assignee);
			}
			if (loadSpan.AssigneeGroup.Load)
			{
				AssigneeGroup.Merge(loadSpan.AssigneeGroup);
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
				LoadBalancedRouteGroup.Merge(loadSpan.LoadBalancedRouteGroup);
			}
			if (loadSpan.LoadBalancedRouteLocation.Load)
			{
				LoadBalancedRouteLocation.Merge(loadSpan.LoadBalancedRouteLocation);
			}
			// States are applied after all load flags, and for every member whether or not it was
			// merged above, each taking the argument's State through SetState; the nested getters
			// here create this side's spans if they were still null.
			Name.SetState(loadSpan.Name.State);
			Reason.SetState(loadSpan.Reason.State);
			Description.SetState(loadSpan.Description.State);
			Results.SetState(loadSpan.Results.State);
			AvailableToCustomers.SetState(loadSpan.AvailableToCustomers.State);
			AvailableToReps.SetState(loadSpan.AvailableToReps.State);
			DisplayCallScript.SetState(loadSpan.DisplayCallScript.State);
			DefaultScheduledImplementationInterval.SetState(loadSpan.DefaultScheduledImplementationInterval.State);
			DefaultReviewInterval.SetState(loadSpan.DefaultReviewInterval.State);
			DefaultDueInterval.SetState(loadSpan.DefaultDueInterval.State);
			IsWorkflowTemplate.SetState(loadSpan.IsWorkflowTemplate.State);
			Guid.SetState(loadSpan.Guid.State);
			Header.SetState(loadSpan.Header.State);
			Footer.SetState(loadSpan.Footer.State);
			AppendText.SetState(loadSpan.AppendText.State);
			RouteMethod.SetState(loadSpan.RouteMethod.State);
			DefaultAssigneeOption.SetState(loadSpan.DefaultAssigneeOption.State);
			DefaultMapping.SetState(loadSpan.DefaultMapping.State);
			DefaultStatus.SetState(loadSpan.DefaultStatus.State);
			DefaultChangeType.SetState(loadSpan.DefaultChangeType.State);
			Assignee.SetState(loadSpan.Assignee.State);
			AssigneeGroup.SetState(loadSpan.AssigneeGroup.State);
			this.ServiceLevelAgreement.SetState(loadSpan.ServiceLevelAgreement.State);
			this.Category.SetState(loadSpan.Category.State);
			LoadBalancedRouteGroup.SetState(loadSpan.LoadBalancedRouteGroup.State);
			LoadBalancedRouteLocation.SetState(loadSpan.LoadBalancedRouteLocation.State);
		}

		/// <summary>
		/// Turns on the 26 member flags only: for nested spans just their own Load flag is set, not
		/// the flags of their inner members, and this span's own Load is not changed here.
		/// </summary>
		public override void LoadAllProperties()
		{
			Name.Load = true;
			Reason.Load = true;
			Description.Load = true;
			Results.Load = true;
			AvailableToCustomers.Load = true;
			AvailableToReps.Load = true;
			DisplayCallScript.Load = true;
			DefaultScheduledImplementationInterval.Load = true;
			DefaultReviewInterval.Load = true;
			DefaultDueInterval.Load = true;
			IsWorkflowTemplate.Load = true;
			Guid.Load = true;
			Header.Load = true;
			Footer.Load = true;
			AppendText.Load = true;
			RouteMethod.Load = true;
			DefaultAssigneeOption.Load = true;
			DefaultMapping.Load = true;
			DefaultStatus.Load = true;
			DefaultChangeType.Load = true;
			Assignee.Load = true;
			AssigneeGroup.Load = true;
			this.ServiceLevelAgreement.Load = true;
			this.Category.Load = true;
			LoadBalancedRouteGroup.Load = true;
			LoadBalancedRouteLocation.Load = true;
		}
	}
}
