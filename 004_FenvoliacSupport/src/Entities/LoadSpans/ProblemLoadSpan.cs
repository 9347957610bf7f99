using System;
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// LoadSpan class for the <see cref="Problem" /> entity.
	/// </summary>
	public class ProblemLoadSpan : Generated.ProblemLoadSpanBase, IWorkItemLoadSpan
	{
		#region Instance class constructors

		/// <summary>
		/// Intializes a new instance of the <see cref="ProblemLoadSpan" /> class.
		/// </summary>
		public ProblemLoadSpan()
			: this(false, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemLoadSpan" /> class.
		/// </summary>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		public ProblemLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemLoadSpan" /> class.
		/// </summary>
		/// <param name="instantiatingLoadSpan">
		/// <para>
		/// The <see cref="LoadSpanBase" /> with which this <see cref="LoadSpan" /> is being instantiated.
		/// If this <see cref="LoadSpan" /> is not instantiated from another <see cref="LoadSpan" /> its value is null.
		/// </para>
		/// <para>
		/// Should be exposed as ParentLoadSpan if instantiatingLoadSpan is exposed as a public property in a subclass.
		/// </para>
		/// </param>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		internal ProblemLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Make a deep copy of the load span.
		/// </summary>
		internal ProblemLoadSpan(ProblemLoadSpan loadSpan)
			: base(loadSpan)
		{
			// Only children whose Load is true in the source get a new span built from the source
			// child. The rest stay null here, and the getters later create fresh spans with Load
			// false whose parent is this copy. A source child that is not loading therefore leaves
			// no trace, even if it carried other settings.
			if (loadSpan.AssociatedIncidents.Load)
			{
				associatedIncidents = new IncidentLoadSpan(loadSpan.AssociatedIncidents);
			}

			if (loadSpan.AssociatedPurchases.Load)
			{
				associatedPurchases = new PurchaseLoadSpan(loadSpan.AssociatedPurchases);
			}

			if (loadSpan.AssociatedChanges.Load)
			{
				associatedChanges = new ChangeLoadSpan(loadSpan.AssociatedChanges);
			}

			// Attachments are copied with the ProblemAttachmentLoadSpan copy constructor, which
			// adds nothing beyond its own base class.
			if (loadSpan.Attachments.Load)
			{
				attachments = new ProblemAttachmentLoadSpan(loadSpan.Attachments);
			}

			if (loadSpan.Assets.Load)
			{
				assets = new AssetLoadSpan(loadSpan.Assets);
			}

			if (loadSpan.OtherCustomersToNotify.Load)
			{
				otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify);
			}

			if (loadSpan.OtherRepsToNotify.Load)
			{
				otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify);
			}

			if (loadSpan.AssociatedConfigurationItems.Load)
			{
				associatedConfigurationItems = new ConfigurationItemLoadSpan(loadSpan.AssociatedConfigurationItems);
			}

			// The four timeline spans are copied independently; copying priority events does not
			// bring category, status or assignee events along.
			if (loadSpan.PriorityTimelineEvents.Load)
			{
				priorityTimelineEvents = new PriorityTimelineEventLoadSpan(loadSpan.PriorityTimelineEvents);
			}

			if (loadSpan.CategoryTimelineEvents.Load)
			{
				categoryTimelineEvents = new CategoryTimelineEventLoadSpan(loadSpan.CategoryTimelineEvents);
			}

			if (loadSpan.StatusTimelineEvents.Load)
			{
				statusTimelineEvents = new StatusTimelineEventLoadSpan(loadSpan.StatusTimelineEvents);
			}

			if (loadSpan.AssigneeTimelineEvents.Load)
			{
				assigneeTimelineEvents = new AssigneeTimelineEventLoadSpan(loadSpan.AssigneeTimelineEvents);
			}
		}
		#endregion

		#region Public/protected properties

		#region Collection/Entity NavigationProperties

		private IncidentLoadSpan associatedIncidents;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.AssociatedIncidents <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.AssociatedIncidents:
		/// </para>
		/// <para>
		/// Incidents that have been linked to this Problem
		/// </para>
		/// <para>
		/// Remarks from <see cref="Problem" />.AssociatedIncidents:
		/// </para>
		/// <para>
		/// If a problem is generated from an incident or has been linked to an Incident, then whenever a Problem is resolved, the Incident and the Customer will be notified of the resolution
		/// </para>
		/// </summary>
		public IncidentLoadSpan AssociatedIncidents
		{
			// Created on first access with Load false and this span as its instantiating parent.
			// The getter never returns null, so callers may set Load directly, and every
			// navigation getter below follows the same rule.
			get
			{
				if (null == associatedIncidents)
				{
					associatedIncidents = new IncidentLoadSpan(false, this);
				}
				return associatedIncidents;
			}
		}

		private PurchaseLoadSpan associatedPurchases;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.AssociatedPurchases <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.AssociatedPurchases:
		/// </para>
		/// <para>
		/// Purchases that are associated with this problem
		/// </para>
		/// </summary>
		public PurchaseLoadSpan AssociatedPurchases
		{
			get
			{
				if (null == associatedPurchases)
				{
					associatedPurchases = new PurchaseLoadSpan(false, this);
				}
				return associatedPurchases;
			}
		}

		private ChangeLoadSpan associatedChanges;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.AssociatedChanges <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.AssociatedChanges:
		/// </para>
		/// <para>
		/// Changes that are associated to this problem
		/// </para>
		/// </summary>
		public ChangeLoadSpan AssociatedChanges
		{
			get
			{
				if (null == associatedChanges)
				{
					associatedChanges = new ChangeLoadSpan(false, this);
				}
				return associatedChanges;
			}
		}

		private ProblemAttachmentLoadSpan attachments;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.Attachments <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.Attachments:
		/// </para>
		/// <para>
		/// Files attached to the Problem Record
		/// </para>
		/// </summary>
		public ProblemAttachmentLoadSpan Attachments
		{
			get
			{
				if (null == attachments)
				{
					attachments = new ProblemAttachmentLoadSpan(false, this);
				}
				return attachments;
			}
		}

		private AssetLoadSpan assets;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.Assets <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.Assets:
		/// </para>
		/// <para>
		/// Internal assets associated with the Problem Record
		/// </para>
		/// </summary>
		public AssetLoadSpan Assets
		{
			get
			{
				if (null == assets)
				{
					assets = new AssetLoadSpan(false, this);
				}
				return assets;
			}
		}

		private CustomerLoadSpan otherCustomersToNotify;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.OtherCustomersToNotify <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.OtherCustomersToNotify:
		/// </para>
		/// <para>
		/// Additional customers on the problem that will be notified of Problem activity
		/// </para>
		/// </summary>
		public CustomerLoadSpan OtherCustomersToNotify
		{
			get
			{
				if (null == otherCustomersToNotify)
				{
					otherCustomersToNotify = new CustomerLoadSpan(false, this);
				}
				return otherCustomersToNotify;
			}
		}

		private SupportRepresentativeLoadSpan otherRepsToNotify;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.OtherRepsToNotify <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.OtherRepsToNotify:
		/// </para>
		/// <para>
		/// Additional support representatives who will be notified of any Problem activity
		/// </para>
		/// </summary>
		public SupportRepresentativeLoadSpan OtherRepsToNotify
		{
			get
			{
				if (null == otherRepsToNotify)
				{
					otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this);
				}
				return otherRepsToNotify;
			}
		}

		private ConfigurationItemLoadSpan associatedConfigurationItems;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.AssociatedConfigurationItems <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.AssociatedConfigurationItems:
		/// </para>
		/// <para>
		/// Configuration Items that are associated to the Problem
		/// </para>
		/// </summary>
		public ConfigurationItemLoadSpan AssociatedConfigurationItems
		{
			get
			{
				if (null == associatedConfigurationItems)
				{
					associatedConfigurationItems = new ConfigurationItemLoadSpan(false, this);
				}
				return associatedConfigurationItems;
			}
		}

		/// <summary>
		/// Each timeline collection has its own span type; requesting priority events does not
		/// request category, status or assignee events.
		/// </summary>
		private PriorityTimelineEventLoadSpan priorityTimelineEvents;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.PriorityTimelineEvents <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.PriorityTimelineEvents:
		/// </para>
		/// <para>
		/// Defines a Priority Change Event
		/// </para>
		/// <para>
		/// Remarks from <see cref="Problem" />.PriorityTimelineEvents:
		/// </para>
		/// <para>
		/// Priority events are timed events that describe the date/time, and person who caused the priority of a Problem to change to a stated priority
		/// </para>
		/// </summary>
		public PriorityTimelineEventLoadSpan PriorityTimelineEvents
		{
			get
			{
				if (null == priorityTimelineEvents)
				{
					priorityTimelineEvents = new PriorityTimelineEventLoadSpan(false, this);
				}
				return priorityTimelineEvents;
			}
		}

		private CategoryTimelineEventLoadSpan categoryTimelineEvents;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.CategoryTimelineEvents <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.CategoryTimelineEvents:
		/// </para>
		/// <para>
		/// Defines a Category Change Event
		/// </para>
		/// <para>
		/// Remarks from <see cref="Problem" />.CategoryTimelineEvents:
		/// </para>
		/// <para>
		/// Category events are timed events that describe the date/time, and person who caused the Problem to change to a stated category
		/// </para>
		/// </summary>
		public CategoryTimelineEventLoadSpan CategoryTimelineEvents
		{
			get
			{
				if (null == categoryTimelineEvents)
				{
					categoryTimelineEvents = new CategoryTimelineEventLoadSpan(false, this);
				}
				return categoryTimelineEvents;
			}
		}

		private StatusTimelineEventLoadSpan statusTimelineEvents;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.StatusTimelineEvents <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.StatusTimelineEvents:
		/// </para>
		/// <para>
		/// Defines a Status Change Event
		/// </para>
		/// <para>
		/// Remarks from <see cref="Problem" />.StatusTimelineEvents:
		/// </para>
		/// <para>
		/// Status events are timed events that describe the date/time, and person who caused the Problem to change to a stated status
		/// </para>
		/// </summary>
		public StatusTimelineEventLoadSpan StatusTimelineEvents
		{
			get
			{
				if (null == statusTimelineEvents)
				{
					statusTimelineEvents = new StatusTimelineEventLoadSpan(false, this);
				}
				return statusTimelineEvents;
			}
		}

		private AssigneeTimelineEventLoadSpan assigneeTimelineEvents;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="Problem" />.AssigneeTimelineEvents <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="Problem" />.AssigneeTimelineEvents:
		/// </para>
		/// <para>
		/// Defines an Assignee Change Event
		/// </para>
		/// <para>
		/// Remarks from <see cref="Problem" />.AssigneeTimelineEvents:
		/// </para>
		/// <para>
		/// Assignee events are timed events that describe the date/time, and person who caused the Problem to change to a stated assignee
		/// </para>
		/// </summary>
		public AssigneeTimelineEventLoadSpan AssigneeTimelineEvents
		{
			get
			{
				if (null == assigneeTimelineEvents)
				{
					assigneeTimelineEvents = new AssigneeTimelineEventLoadSpan(false, this);
				}
				return assigneeTimelineEvents;
			}
		}

		#endregion
		#endregion

		#region Internal/private properties

		/// <summary>
		/// Reading these twelve getters creates every child span that does not exist yet. The
		/// result is true when the base requests properties or any child span is loading.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties
				  || AssociatedIncidents.Load
				  || AssociatedPurchases.Load
				  || AssociatedChanges.Load
				  || Attachments.Load
				  || Assets.Load
				  || OtherCustomersToNotify.Load
				  || OtherRepsToNotify.Load
				  || AssociatedConfigurationItems.Load
				  || PriorityTimelineEvents.Load
				  || CategoryTimelineEvents.Load
				  || StatusTimelineEvents.Load
				  || AssigneeTimelineEvents.Load;
			}
		}

		#endregion

		#region Internal/private methods

		/// <summary>
		/// Reports whether this <see cref="LoadSpan" /> has dirty properties, collections, or components.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				// A single dirty child makes the whole problem span dirty. base.IsBaseDirty binds
				// to the inherited member, not to the private property declared below.
				return base.IsBaseDirty
					|| AssociatedIncidents.State.Equals(LoadSpanState.Dirty)
					|| AssociatedPurchases.State.Equals(LoadSpanState.Dirty)
					|| AssociatedChanges.State.Equals(LoadSpanState.Dirty)
					|| Attachments.State.Equals(LoadSpanState.Dirty)
					|| Assets.State.Equals(LoadSpanState.Dirty)
					|| OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty)
					|| OtherRepsToNotify.State.Equals(LoadSpanState.Dirty)
					|| AssociatedConfigurationItems.State.Equals(LoadSpanState.Dirty)
					|| PriorityTimelineEvents.State.Equals(LoadSpanState.Dirty)
					|| CategoryTimelineEvents.State.Equals(LoadSpanState.Dirty)
					|| StatusTimelineEvents.State.Equals(LoadSpanState.Dirty)
					|| AssigneeTimelineEvents.State.Equals(LoadSpanState.Dirty);
			}
		}
		private bool IsBaseDirty { get { return true; } }

		internal override void Merge(ProblemLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			// Children are merged only when the incoming child loads. A child the incoming span
			// does not load never turns off or changes one already loading here; e.g. merging a
			// span that loads only Assets changes Assets and no other child.
			if (loadSpan.AssociatedIncidents.Load)
			{
				AssociatedIncidents.Merge(loadSpan.AssociatedIncidents);
			}

			if (loadSpan.AssociatedPurchases.Load)
			{
				AssociatedPurchases.Merge(loadSpan.AssociatedPurchases);
			}

			if (loadSpan.AssociatedChanges.Load)
			{
				AssociatedChanges.Merge(loadSpan.AssociatedChanges);
			}

			if (loadSpan.Attachments.Load)
			{
				Attachments.Merge(loadSpan.Attachments);
			}

			if (loadSpan.Assets.Load)
			{
				Assets.Merge(loadSpan.Assets);
			}

			if (loadSpan.OtherCustomersToNotify.Load)
			{
				OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify);
			}

			if (loadSpan.OtherRepsToNotify.Load)
			{
				OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify);
			}

			if (loadSpan.AssociatedConfigurationItems.Load)
			{
				AssociatedConfigurationItems.Merge(loadSpan.AssociatedConfigurationItems);
			}

			if (loadSpan.PriorityTimelineEvents.Load)
			{
				PriorityTimelineEvents.Merge(loadSpan.PriorityTimelineEvents);
			}

			if (loadSpan.CategoryTimelineEvents.Load)
			{
				CategoryTimelineEvents.Merge(loadSpan.CategoryTimelineEvents);
			}

			if (loadSpan.StatusTimelineEvents.Load)
			{
				StatusTimelineEvents.Merge(loadSpan.StatusTimelineEvents);
			}

			if (loadSpan.AssigneeTimelineEvents.Load)
			{
				AssigneeTimelineEvents.Merge(loadSpan.AssigneeTimelineEvents);
			}

			// States are copied after all merges, for all twelve children, whether or not each one
			// was merged. The incoming span's states therefore replace whatever state merging may
			// have left on this span.
			AssociatedIncidents.SetState(loadSpan.AssociatedIncidents.State);
			AssociatedPurchases.SetState(loadSpan.AssociatedPurchases.State);
			AssociatedChanges.SetState(loadSpan.AssociatedChanges.State);
			Attachments.SetState(loadSpan.Attachments.State);
			Assets.SetState(loadSpan.Assets.State);
			OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);
			OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);
			AssociatedConfigurationItems.SetState(loadSpan.AssociatedConfigurationItems.State);
			PriorityTimelineEvents.SetState(loadSpan.PriorityTimelineEvents.State);
			CategoryTimelineEvents.SetState(loadSpan.CategoryTimelineEvents.State);
			StatusTimelineEvents.SetState(loadSpan.StatusTimelineEvents.State);
			AssigneeTimelineEvents.SetState(loadSpan.AssigneeTimelineEvents.State);
		}
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Sets the <see cref="LoadSpan"/> to load the main set of properties of the <see cref="Problem" /> business entity,
		/// including all properties not considered PrimaryLoad. To Load a <see cref="Problem" /> without sub-collections, entities or PrimaryLoad properties, you should set <see cref="Load" /> to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Base properties come first, then every navigation collection. There are no count
			// properties or LoadSetTrue handlers here, so these twelve assignments are the whole
			// of what is added.
			base.LoadAllProperties();
			AssociatedIncidents.Load = true;
			AssociatedPurchases.Load = true;
			AssociatedChanges.Load = true;
			Attachments.Load = true;
			Assets.Load = true;
			OtherCustomersToNotify.Load = true;
			OtherRepsToNotify.Load = true;
			AssociatedConfigurationItems.Load = true;
			PriorityTimelineEvents.Load = true;
			CategoryTimelineEvents.Load = true;
			StatusTimelineEvents.Load = true;
			AssigneeTimelineEvents.Load = true;
		}

		#endregion

		#region Explicit Interface implementation

		/// <summary>
		/// Each access builds a new CustomerLoadSpan with Load false that is not kept in a field.
		/// Settings made on the returned object are not retained by this ProblemLoadSpan, and two
		/// accesses return different instances.
		/// </summary>
		CustomerLoadSpan IWorkItemLoadSpan.Customer { get { return new CustomerLoadSpan(false); } }

		/// <summary>
		/// As with Customer, every access returns a new CompanyLoadSpan with Load false that this
		/// span does not keep.
		/// </summary>
		CompanyLoadSpan IWorkItemLoadSpan.Company { get { return new CompanyLoadSpan(false); } }

		#endregion
	}
}
