using System;
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// LoadSpan class for the <see cref="NewDashboard" /> entity.
	/// </summary>
	public class NewDashboardLoadSpan : Generated.NewDashboardLoadSpanBase
	{
		#region Instance class constructors

		/// <summary>
		/// Intializes a new instance of the <see cref="NewDashboardLoadSpan" /> class.
		/// </summary>
		public NewDashboardLoadSpan()
			: this(false, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="NewDashboardLoadSpan" /> class.
		/// </summary>
		/// <param name="loadAllProperties">
		/// True to form a <see cref="LoadSpan" /> that loads all properties; otherwise, false.
		/// </param>
		public NewDashboardLoadSpan(bool loadAllProperties)
			: this(loadAllProperties, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="NewDashboardLoadSpan" /> class.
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
		internal NewDashboardLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Make a deep copy of the load span.
		/// </summary>
		internal NewDashboardLoadSpan(NewDashboardLoadSpan loadSpan)
			: base(loadSpan)
		{
			// Flags are copied through the properties rather than the fields. Each copy therefore
			// wires its own LoadSetTrue handlers, and a copied true value also sets the dependent
			// navigation spans on this copy.
			ComponentCount.Load = loadSpan.ComponentCount.Load;
			RepAccessCount.Load = loadSpan.RepAccessCount.Load;
			GroupAccessCount.Load = loadSpan.GroupAccessCount.Load;
			IsShared.Load = loadSpan.IsShared.Load;
			AuthorIdentifier.Load = loadSpan.AuthorIdentifier.Load;
			// A child span is deep-copied only when the source loads it. Otherwise the field stays
			// null, and the getter later creates an empty span whose parent is this copy.
			if (loadSpan.GroupsWithAccess.Load)
			{
				groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
			}

			if (loadSpan.SupportRepresentativesWithAccess.Load)
			{
				supportRepresentativesWithAccess = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativesWithAccess);
			}

			// Assigning the field directly replaces any PortalComponents span that the
			// ComponentCount handler created a few lines above, so the copied child settings win.
			if (loadSpan.PortalComponents.Load)
			{
				portalComponents = new PortalComponentLoadSpan(loadSpan.PortalComponents);
			}
		}
		#endregion

		#region Public/protected properties

		#region Collection/Entity NavigationProperties

		private GroupLoadSpan groupsWithAccess;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="NewDashboard" />.GroupsWithAccess <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="NewDashboard" />.GroupsWithAccess:
		/// </para>
		/// <para>
		/// Groups with access to team directory
		/// </para>
		/// </summary>
		public GroupLoadSpan GroupsWithAccess
		{
			// Created on first access with Load false and this span as its instantiating parent.
			// The getter never returns null, so callers may set Load on it without a check.
			get
			{
				if (null == groupsWithAccess)
				{
					groupsWithAccess = new GroupLoadSpan(false, this);
				}
				return groupsWithAccess;
			}
		}

		private SupportRepresentativeLoadSpan supportRepresentativesWithAccess;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="NewDashboard" />.SupportRepresentativesWithAccess <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="NewDashboard" />.SupportRepresentativesWithAccess:
		/// </para>
		/// <para>
		/// Support Representatives with access to modify team directory
		/// </para>
		/// </summary>
		public SupportRepresentativeLoadSpan SupportRepresentativesWithAccess
		{
			get
			{
				if (null == supportRepresentativesWithAccess)
				{
					supportRepresentativesWithAccess = new SupportRepresentativeLoadSpan(false, this);
				}
				return supportRepresentativesWithAccess;
			}
		}

		private PortalComponentLoadSpan portalComponents;
		/// <summary>
		/// <para>
		/// Gets a <see cref="LoadSpan" /> that defines what objects in the <see cref="NewDashboard" />.PortalComponents <see cref="INavigationProperty{TEntity, TQueryMultiplicity}" />
		/// are loaded into a business object graph.
		/// </para>
		/// <para>
		/// Summary from <see cref="NewDashboard" />.PortalComponents:
		/// </para>
		/// <para>
		/// Gadgets that are placed on dashboard
		/// </para>
		/// </summary>
		public PortalComponentLoadSpan PortalComponents
		{
			get
			{
				if (null == portalComponents)
				{
					portalComponents = new PortalComponentLoadSpan(false, this);
				}
				return portalComponents;
			}
		}

		#endregion

		#region SearchableProperty Load Spans

		private LoadSpanProperty componentCount;
		/// <summary>
		/// Gets a <see cref="LoadSpanProperty" /> tracking whether to load the <see cref="NewDashboard" /> entity's ComponentCount property.
		/// </summary>
		public LoadSpanProperty ComponentCount
		{
			get
			{
				if (componentCount == null)
				{
					componentCount = new LoadSpanProperty(this);
					// The handler is attached only once, when the property object is first
					// created. From then on, requesting ComponentCount also requests
					// PortalComponents.
					componentCount.LoadSetTrue += ComponentCount_LoadSetTrue;
				}
				return componentCount;
			}
		}

		private LoadSpanProperty repAccessCount;
		/// <summary>
		/// Gets a <see cref="LoadSpanProperty" /> tracking whether to load the <see cref="NewDashboard" /> entity's RepAccessCount property.
		/// </summary>
		public LoadSpanProperty RepAccessCount
		{
			get
			{
				if (repAccessCount == null)
				{
					repAccessCount = new LoadSpanProperty(this);
					repAccessCount.LoadSetTrue += RepAccessCount_LoadSetTrue;
				}
				return repAccessCount;
			}
		}

		private LoadSpanProperty groupAccessCount;
		/// <summary>
		/// Gets a <see cref="LoadSpanProperty" /> tracking whether to load the <see cref="NewDashboard" /> entity's GroupAccessCount property.
		/// </summary>
		public LoadSpanProperty GroupAccessCount
		{
			get
			{
				if (groupAccessCount == null)
				{
					groupAccessCount = new LoadSpanProperty(this);
					groupAccessCount.LoadSetTrue += GroupAccessCount_LoadSetTrue;
				}
				return groupAccessCount;
			}
		}

		private LoadSpanProperty isShared;
		/// <summary>
		/// Gets a <see cref="LoadSpanProperty" /> tracking whether to load the <see cref="NewDashboard" /> entity's IsShared property.
		/// </summary>
		public LoadSpanProperty IsShared
		{
			get
			{
				if (isShared == null)
				{
					isShared = new LoadSpanProperty(this);
					isShared.LoadSetTrue += IsShared_LoadSetTrue;
				}
				return isShared;
			}
		}

		private LoadSpanProperty authorIdentifier;
		/// <summary>
		/// Gets a <see cref="LoadSpanProperty" /> tracking whether to load the <see cref="NewDashboard" /> entity's AuthorIdentifier property.
		/// </summary>
		public LoadSpanProperty AuthorIdentifier
		{
			get
			{
				if (authorIdentifier == null)
				{
					authorIdentifier = new LoadSpanProperty(this);
					authorIdentifier.LoadSetTrue += AuthorIdentifier_LoadSetTrue;
				}
				return authorIdentifier;
			}
		}

		#endregion
		#endregion

		#region Internal/private properties

		/// <summary>
		/// Reading these getters creates every child span and property object that does not exist
		/// yet. The result is true if the base or any count, flag or navigation span is requested.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties
				  || ComponentCount.Load
				  || RepAccessCount.Load
				  || GroupAccessCount.Load
				  || IsShared.Load
				  || AuthorIdentifier.Load
				  || GroupsWithAccess.Load
				  || SupportRepresentativesWithAccess.Load
				  || PortalComponents.Load;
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
				// One dirty member makes the whole span dirty. base.IsBaseDirty binds to the
				// inherited member, not to the private property declared below.
				return base.IsBaseDirty
					|| ComponentCount.State.Equals(LoadSpanState.Dirty)
					|| RepAccessCount.State.Equals(LoadSpanState.Dirty)
					|| GroupAccessCount.State.Equals(LoadSpanState.Dirty)
					|| IsShared.State.Equals(LoadSpanState.Dirty)
					|| AuthorIdentifier.State.Equals(LoadSpanState.Dirty)
					|| GroupsWithAccess.State.Equals(LoadSpanState.Dirty)
					|| SupportRepresentativesWithAccess.State.Equals(LoadSpanState.Dirty)
					|| PortalComponents.State.Equals(LoadSpanState.Dirty);
			}
		}
		private bool IsBaseDirty { get { return true; } }

		internal override void Merge(NewDashboardLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			// Flags are unioned, so a member requested by either span stays requested and a false
			// never clears a true. A flag that becomes true fires its LoadSetTrue handler, so
			// merged counts also pull in their collections.
			ComponentCount.Load = ComponentCount.Load || loadSpan.ComponentCount.Load;
			RepAccessCount.Load = RepAccessCount.Load || loadSpan.RepAccessCount.Load;
			GroupAccessCount.Load = GroupAccessCount.Load || loadSpan.GroupAccessCount.Load;
			IsShared.Load = IsShared.Load || loadSpan.IsShared.Load;
			AuthorIdentifier.Load = AuthorIdentifier.Load || loadSpan.AuthorIdentifier.Load;
			// A child is merged only when the incoming span loads it. Otherwise this span's child
			// keeps its own settings.
			if (loadSpan.GroupsWithAccess.Load)
			{
				GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
			}

			if (loadSpan.SupportRepresentativesWithAccess.Load)
			{
				SupportRepresentativesWithAccess.Merge(loadSpan.SupportRepresentativesWithAccess);
			}

			if (loadSpan.PortalComponents.Load)
			{
				PortalComponents.Merge(loadSpan.PortalComponents);
			}

			// States are copied last, from the incoming span, for every member, including members
			// it does not load. They therefore override whatever state the assignments and merges
			// above may have left.
			ComponentCount.SetState(loadSpan.ComponentCount.State);
			RepAccessCount.SetState(loadSpan.RepAccessCount.State);
			GroupAccessCount.SetState(loadSpan.GroupAccessCount.State);
			IsShared.SetState(loadSpan.IsShared.State);
			AuthorIdentifier.SetState(loadSpan.AuthorIdentifier.State);
			GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
			SupportRepresentativesWithAccess.SetState(loadSpan.SupportRepresentativesWithAccess.State);
			PortalComponents.SetState(loadSpan.PortalComponents.State);
		}
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Sets the <see cref="LoadSpan"/> to load the main set of properties of the <see cref="NewDashboard" /> business entity,
		/// including all properties not considered PrimaryLoad. To Load a <see cref="NewDashboard" /> without sub-collections, entities or PrimaryLoad properties, you should set <see cref="Load" /> to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Setting the counts and flags true also fires their handlers. Those handlers set
			// TeamDashboard and Author, which are not among the members declared in this class.
			base.LoadAllProperties();
			ComponentCount.Load = true;
			RepAccessCount.Load = true;
			GroupAccessCount.Load = true;
			IsShared.Load = true;
			AuthorIdentifier.Load = true;
			GroupsWithAccess.Load = true;
			SupportRepresentativesWithAccess.Load = true;
			PortalComponents.Load = true;
		}

		#endregion

		/// <summary>
		/// ComponentCount is paired with PortalComponents: asking for the count always asks for the
		/// collection too.
		/// </summary>
		void ComponentCount_LoadSetTrue()
		{
			PortalComponents.Load = true;
		}

		void RepAccessCount_LoadSetTrue()
		{
			SupportRepresentativesWithAccess.Load = true;
		}

		void GroupAccessCount_LoadSetTrue()
		{
			GroupsWithAccess.Load = true;
		}

		/// <summary>
		/// Unlike the other handlers, IsShared depends on three spans: both access lists and
		/// TeamDashboard.
		/// </summary>
		void IsShared_LoadSetTrue()
		{
			SupportRepresentativesWithAccess.Load = true;
			GroupsWithAccess.Load = true;
			TeamDashboard.Load = true;
		}

		/// <summary>
		/// AuthorIdentifier depends on the Author span, which is not declared in this class.
		/// </summary>
		void AuthorIdentifier_LoadSetTrue()
		{
			Author.Load = true;
		}
	}
}
