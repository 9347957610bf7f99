using System;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides extensions to <see cref="GroupBase"/>
	/// </summary>
	public class Group : GroupBase, IAccessRestrictor, IGroupWithAccessMember
	{
		#region Fields
		private SupportRepresentativeCollection supportRepMembers;
		private CustomerCollection customerMembers;
		private CompanyCollection companyMembers;
		private AuthorizationRoles roles;
		private AssetCollection assetMembers;
		private ConfigurationItemCollection configurationItemMembers;
		private GroupCollection groupsWithAccess;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of <see cref="Group"/>
		/// </summary>
		public Group() : base(default(int))
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Group"/>
		/// </summary>
		/// <param name="identifier"></param>
		public Group(int identifier)
			: base(identifier, new GroupLoadSpan(false))
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Group"/>
		/// </summary>
		public Group(int identifier, GroupLoadSpan groupLoadSpan)
			: base(identifier, groupLoadSpan)
		{
		}
		#endregion

		public string DisplayName
		{
			// The display name is the group's Name as it stands.
			get { return Name; }
		}

		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				// The limit is inclusive: 255 characters are accepted and 256 throw.
				if( value.Length > 255 )
					throw new ArgumentException( "Value must be no more then 255 characters in length.", "Description" );
				base.Description = value;
			}
		}

		#region  Properties

		/// <summary>
		/// Gets the members that are OIT support representatives
		/// </summary>
		public SupportRepresentativeCollection SupportRepMembers
		{
			get
			{
				////
				// Load the list of the members from the DB if they 
				// are not already specified.
				////
				if( !IsLoading && !IsNew && LoadSpan.SupportRepMembers.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.SupportRepMembers.Load )
					{
						LogLazyLoad();
						LoadSpan.SupportRepMembers.Load = true;
					}
					GroupService.Fill( this );
				}
				// The list may still be null after the fill, or for a new or loading group. An
				// empty collection is then built that shares the group's load span, so its state
				// and the group's stay the same object.
				if( supportRepMembers == null )
				{
					supportRepMembers = new SupportRepresentativeCollection();
					// Merge runs before the span is replaced, so whatever the fresh collection's
					// own span held is carried into the group's span.
					LoadSpan.SupportRepMembers.Merge( supportRepMembers.LoadSpan );
					supportRepMembers.LoadSpan = LoadSpan.SupportRepMembers;
					// Items are always read-only through this list; the list itself becomes
					// read-only only when the group already is.
					supportRepMembers.IsListItemsReadOnly = true;
					if( IsReadOnly )
						supportRepMembers.IsReadOnly = true;
				}
				return supportRepMembers;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentativeCollection col = value;
				// Assignments made while the group is loading mark the list Loaded rather than
				// Dirty. Otherwise the list counts as a pending change.
				if( IsLoading )
				{
					LoadSpan.SupportRepMembers.SetState( LoadSpanState.Loaded );
				}
				else
				{
					// The old field is compared before it is overwritten. Assigning the same
					// instance again after a load leaves the state as it was, while a new
					// instance, or any assignment before a load, marks it Dirty.
					if( LoadSpan.SupportRepMembers.State == LoadSpanState.NotLoaded || supportRepMembers != col )
						LoadSpan.SupportRepMembers.SetState( LoadSpanState.Dirty );
				}
				supportRepMembers = col;
				// Null is accepted. The getter then supplies an empty list on the next read,
				// without a fetch unless the state is still NotLoaded.
				if( supportRepMembers != null )
				{
					// The spans are only merged and re-pointed when the incoming collection does
					// not already share the group's span.
					if( supportRepMembers.LoadSpan != LoadSpan.SupportRepMembers )
					{
						LoadSpan.SupportRepMembers.Merge( supportRepMembers.LoadSpan );
						supportRepMembers.LoadSpan = LoadSpan.SupportRepMembers;
					}
					supportRepMembers.IsListItemsReadOnly = true;
					if( IsReadOnly )
						supportRepMembers.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// Gets the number of <see cref="SupportRepresentative"/>s in <see cref="SupportRepMembers"/>.
		/// </summary>
		public int SupportRepMemberCount
		{
			// Reading a count goes through the getter, so it can trigger a lazy load. The other
			// count properties behave the same way.
			get { return SupportRepMembers.Count; }
		}

		/// <summary>
		/// Gets the customer members
		/// </summary>
		public CustomerCollection CustomerMembers
		{
			get
			{
				////
				// Load the list of Customer Members from the DB if
				// they are not already specified.
				////
				if( !IsLoading && !IsNew && LoadSpan.CustomerMembers.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.CustomerMembers.Load )
					{
						LogLazyLoad();
						LoadSpan.CustomerMembers.Load = true;
					}
					GroupService.Fill( this );
				}
				if( customerMembers == null )
				{
					customerMembers = new CustomerCollection();
					LoadSpan.CustomerMembers.Merge( customerMembers.LoadSpan );
					customerMembers.LoadSpan = LoadSpan.CustomerMembers;
					customerMembers.IsListItemsReadOnly = true;
					if( IsReadOnly )
						customerMembers.IsReadOnly = true;
				}
				return customerMembers;
			}
			set
			{
				VerifyIsEditable();
				CustomerCollection col = value;
				if( IsLoading )
				{
					LoadSpan.CustomerMembers.SetState( LoadSpanState.Loaded );
				}
				else
				{
					if( LoadSpan.CustomerMembers.State == LoadSpanState.NotLoaded || customerMembers != col )
						LoadSpan.CustomerMembers.SetState( LoadSpanState.Dirty );
				}
				customerMembers = col;
				if( customerMembers != null )
				{
					if( customerMembers.LoadSpan != LoadSpan.CustomerMembers )
					{
						LoadSpan.CustomerMembers.Merge( customerMembers.LoadSpan );
						customerMembers.LoadSpan = LoadSpan.CustomerMembers;
					}
					customerMembers.IsListItemsReadOnly = true;
					if( IsReadOnly )
						customerMembers.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// Gets the number of <see cref="Customer"/> in <see cref="CustomerMembers"/>.
		/// </summary>
		public int CustomerMemberCount
		{
			get { return CustomerMembers.Count; }
		}

		/// <summary>
		/// Gets the customer companies that belong to the group.
		/// </summary>
		public CompanyCollection CompanyMembers
		{
			get
			{
				////
				// Load the list of Company members
				// if they are not already specified.
				////
				if( !IsLoading && !IsNew && LoadSpan.CompanyMembers.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.CompanyMembers.Load )
					{
						LogLazyLoad();
						LoadSpan.CompanyMembers.Load = true;
					}
					GroupService.Fill( this );
				}
				if( companyMembers == null )
				{
					companyMembers = new CompanyCollection();
					// An empty list created here is marked Dirty, unlike the support rep list.
					// Later reads therefore never fetch, and the empty list counts as a pending
					// change.
					LoadSpan.CompanyMembers.SetState( LoadSpanState.Dirty );
				}
				return companyMembers;
			}
			set
			{
				VerifyIsEditable();
				// These setters mark the list Dirty even when the same instance or null is
				// assigned, and also during loading.
				LoadSpan.CompanyMembers.SetState( LoadSpanState.Dirty );
				companyMembers = value;
			}
		}

		/// <summary>
		/// Gets the number of <see cref="Company"/> in <see cref="CompanyMembers"/>.
		/// </summary>
		public int CompanyMemberCount
		{
			get { return CompanyMembers.Count; }
		}

		public AuthorizationRoles Roles
		{
			get
			{
				////
				// Load the group's roles from the DB 
				// if it has not already been done
				////
				if( !IsLoading && !IsNew && LoadSpan.Roles.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.Roles.Load )
					{
						LogLazyLoad();
						LoadSpan.Roles.Load = true;
					}
					GroupService.Fill( this );
				}
				if( roles == null )
				{
				    // Creating an empty role set leaves the span state untouched.
				    roles = new AuthorizationRoles();
				}
				return roles;
			}
			set
			{
				VerifyIsEditable();
				LoadSpan.Roles.SetState( LoadSpanState.Dirty );
				roles = value;
			}
		}

		/// <summary>
		/// Gets the assets that are direct members of the group.
		/// </summary>
		public AssetCollection AssetMembers
		{
			get
			{
				////
				// Load the asset members from the DB
				// if they are not already specified
				////
				if( !IsLoading && !IsNew && LoadSpan.AssetMembers.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.AssetMembers.Load )
					{
						LogLazyLoad();
						LoadSpan.AssetMembers.Load = true;
					}
					GroupService.Fill( this );
				}
				if( assetMembers == null )
				{
					assetMembers = new AssetCollection();
					LoadSpan.AssetMembers.SetState( LoadSpanState.Dirty );
				}
				return assetMembers;
			}
			set
			{
				VerifyIsEditable();
				LoadSpan.AssetMembers.SetState( LoadSpanState.Dirty );
				assetMembers = value;
			}
		}

		/// <summary>
		/// Gets the number of <see cref="Asset"/> in the <see cref="AssetMembers"/>.
		/// </summary>
		public int AssetMemberCount
		{
			get { return AssetMembers.Count; }
		}

		/// <summary>
		/// For Database Administrator groups this is the single letter label assigned
		/// to this group that may appear in Configuration Items representing databases.
		/// </summary>
		public string GroupTypeLabel
		{
			// The label is the enum member's name as given by ToString.
			get { return GroupType.ToString(); }
		}

		/// <summary>
		/// Configuration Items False Whose Impact extends to this group as a whole.
		/// </summary>
		public ConfigurationItemCollection ConfigurationItemMembers
		{
			get
			{
				// Load from database if not done so
				if( !IsLoading && !IsNew && LoadSpan.ConfigurationItemMembers.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.ConfigurationItemMembers.Load )
					{
						LogLazyLoad();
						LoadSpan.ConfigurationItemMembers.Load = true;
					}
					GroupService.Fill( this );
				}

				// Initialize empty list if there are no members.
				if( configurationItemMembers == null )
				{
					configurationItemMembers = new ConfigurationItemCollection();
					LoadSpan.ConfigurationItemMembers.SetState( LoadSpanState.Dirty );
				}
				return configurationItemMembers;
			}
			set
			{
				VerifyIsEditable();
				LoadSpan.ConfigurationItemMembers.SetState( LoadSpanState.Dirty );
				configurationItemMembers = value;
			}
		}

		/// <summary>
		/// The number of Configuration Items False Whose Impact extends to this group as a whole.
		/// </summary>
		public int ConfigurationItemMemberCount
		{
			get { return ConfigurationItemMembers.Count; }
		}

		public GroupCollection GroupsWithAccess
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.GroupsWithAccess.Load )
					{
						LogLazyLoad();
						LoadSpan.GroupsWithAccess.Load = true;
					}
					GroupService.Fill( this );
				}
				if( groupsWithAccess == null )
				{
					groupsWithAccess = new GroupCollection();
					LoadSpan.GroupsWithAccess.Merge( groupsWithAccess.LoadSpan );
					groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					groupsWithAccess.IsListItemsReadOnly = true;
					if( IsReadOnly )
						groupsWithAccess.IsReadOnly = true;
				}
				return groupsWithAccess;
			}
			set
			{
				VerifyIsEditable();
				GroupCollection col = value;
				if( IsLoading )
				{
					LoadSpan.GroupsWithAccess.SetState( LoadSpanState.Loaded );
				}
				else
				{
					if( LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded || groupsWithAccess != col )
						LoadSpan.GroupsWithAccess.SetState( LoadSpanState.Dirty );
				}
				groupsWithAccess = col;
				if( groupsWithAccess != null )
				{
					if( groupsWithAccess.LoadSpan != LoadSpan.GroupsWithAccess )
					{
						LoadSpan.GroupsWithAccess.Merge( groupsWithAccess.LoadSpan );
						groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					}
					groupsWithAccess.IsListItemsReadOnly = true;
					if( IsReadOnly )
						groupsWithAccess.IsReadOnly = true;
				}
			}
		}
		#endregion


		#region Casting Operator
		/// <summary>
		/// Creates a <b>Pcs</b> <c>Group</c> that is generic all inclusive
		/// from a primitive object.
		/// </summary>
		/// <param name="apiGroup">Primitive object to derive from.</param>
		/// <returns>The inclusive <b>Pcs</b> <c>Group</c> derived from the primitive.</returns>
		public static explicit operator Group(Fenvolia.cSupport.Api.Entities.Group apiGroup)
		{
			// Only Identifier, Name and GroupType are copied, onto a group built with
			// GroupLoadSpan(false). Member lists load lazily on first access.
			return new Group(apiGroup.Identifier)
			       	{
			       		Name = apiGroup.Name,
			       		GroupType = (GroupTypes) (int)apiGroup.GroupType
			       	};
		}
		#endregion

		/// <summary>
		/// Sets the <see cref="SingleEntity.IsReadOnly"/> property to <b>true</b>
		/// and propagates the state to children    <see cref="SingleEntity"/> objects.
		/// </summary>
		internal override void SetReadOnly()
		{
			/////
			// Mark this object as readonly
			/////
			base.SetReadOnly();

			////
			// Set children to readonly as well
			////
			if( supportRepMembers != null )
				supportRepMembers.IsReadOnly = true;
			// Only lists that already exist are marked here. A list of these kinds created later
			// picks up read-only from the IsReadOnly check in its getter or setter.
			if( customerMembers != null )
				customerMembers.IsReadOnly = true;
			if( assetMembers != null )
				assetMembers.IsReadOnly = true;
			if( groupsWithAccess != null )
				groupsWithAccess.IsReadOnly = true;
		}

		/// <summary>
		/// The name of this group.
		/// </summary>
		public override string ToString()
		{
			// The span is told that Name is wanted before the current Name value is returned.
			LoadSpan.Name.Load = true;
			return Name;
		}

        public string RestrictorType
        {
            get { return "Group"; }
        }

        public string IdentifierAndType
        {
            // With Identifier 42 this yields "42:Group".
            get { return String.Format("{0}:{1}",Identifier,RestrictorType); }
        }
    }
}
