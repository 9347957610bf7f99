/*
 * Extends the stored headline with a lazily loaded collection of groups allowed to see it, plus
 * views of that collection split into customer groups and support representative groups. It also
 * adds a conversion from the web service headline type. The GroupsWithAccess getter triggers
 * HeadlineService.Fill for a persisted headline whose group slot is Unloaded, and it always
 * returns a collection bound to the headline's load span.
 */
namespace Fenvolia.cSupport.Entities {
	using System;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Utilities;
	using Fenvolia.cSupport.WebServices;
	
	/// <summary>
	/// Encapsulates the persistent state and behavior of a Headline. 
	/// </summary>

	public class Headline : HeadlineBase, IGroupWithAccessMember {
		/// <summary>
		/// Null until set or first read; the getter replaces null with an empty bound collection.
		/// </summary>
		protected GroupCollection groupsWithAccess;
		#region Constructors

		/// <summary>
		/// Initializes default values for a Headline instance.
		/// </summary>
		public Headline() : base(0) {}
	
		/// <summary>
		/// Initializes a Headline instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the Headline.</param>
		public Headline(int identifier) : base(identifier, new HeadlineLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a Headline instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the Headline.</param>	   
		public Headline(int identifier, HeadlineLoadSpan headlineLoadSpan) : base(identifier, headlineLoadSpan) {}

		#endregion

		[Auditable("Group Access", true, false, false, true, 5)]
		public GroupCollection GroupsWithAccess {
		   get {
				// Fill populates the whole headline; it is skipped for new headlines and while a
				// fill is already running.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.GroupsWithAccess.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.GroupsWithAccess.Load = true;
					}
					HeadlineService.Fill(this);
				}
				
				if (this.groupsWithAccess == null) {
					this.groupsWithAccess = new GroupCollection();
					this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
					this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
					// The list's items are always read-only. The list itself becomes read-only
					// here only if the headline already is; a later SetReadOnly call covers the
					// other case.
					this.groupsWithAccess.IsListItemsReadOnly = true;
					if( this.IsReadOnly ) {
						this.groupsWithAccess.IsReadOnly = true;
					}
				}

				return this.groupsWithAccess;
			}
			set {
				this.VerifyIsEditable();
				
				GroupCollection newValue = value;
				
				if (this.IsLoading) {
					this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
				}
				// Dirty loadspan state due to loadspan update below
				else if( this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded || this.groupsWithAccess != newValue ) {
					this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
				}

				// A null assignment is kept here and turned into an empty collection on the next
				// read.
				this.groupsWithAccess = newValue;
				
				if (this.groupsWithAccess != null) {
					if (this.groupsWithAccess.LoadSpan != this.LoadSpan.GroupsWithAccess) {
						// Keep the items in the loadspan, since an exchange is a non-loading update
						this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);						
						this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
					}
					this.groupsWithAccess.IsListItemsReadOnly = true;
					if( this.IsReadOnly ) {
						this.groupsWithAccess.IsReadOnly = true;
					}
				}
			}
		}


		public GroupCollection CustomerGroupsWithAccess {
			get {
			   
				// Computed on each read from GroupsWithAccess, so reading it can trigger the lazy
				// load.
				return Fenvolia.cSupport.Services.GroupCollectionService.GetGroupsByType(
					this.GroupsWithAccess, GroupTypes.Customer);
			}
		}


		public GroupCollection RepGroupsWithAccess {
			get {
			   
				return Fenvolia.cSupport.Services.GroupCollectionService.GetGroupsByType(
					this.GroupsWithAccess, GroupTypes.SupportRepresentative);
			}
		}


		public String DisplayName {
			get {
				// Message doubles as the display name.
				return this.Message;
			}
		}

		public static explicit operator Headline(Fenvolia.cSupport.WebServices.Entities.Headline webServiceHeadline)  
		{  
			// Only identifier, message, details, expiration date and audience are copied; groups
			// are not. A null argument throws NullReferenceException.
			Headline newHeadline = new Headline(webServiceHeadline.Identifier);
			newHeadline.Message = webServiceHeadline.Message;
			newHeadline.Details = webServiceHeadline.Details;
			newHeadline.ExpirationDate = webServiceHeadline.ExpirationDate;
			// The audience converts by numeric value, so both enums must keep matching numbers.
			newHeadline.Audience = (HeadlineAudience)(int)webServiceHeadline.Audience;
			return newHeadline;  
		}

    	#region IGroupWithAccessMember Members

     	public bool HasGroupAccessRestrictions( GroupTypes groupType ) {
 			// Customer checks customer groups, and every other type checks support representative
 			// groups; having no groups of that kind means no restriction. For example, a headline
 			// with two representative groups and no customer groups returns false for Customer and
 			// true for SupportRepresentative.
 			if ( groupType == GroupTypes.Customer ) {
				if ( 1 > this.CustomerGroupsWithAccess.Count ) { return false; }
 			}
			else {
				if ( 1 > this.RepGroupsWithAccess.Count ) { return false; }
			}
			return true;
    	}

    	#endregion
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Only a collection that already exists is marked here; one created later picks up
			// read-only from the getter's IsReadOnly check.
			if (this.groupsWithAccess != null) {
				this.groupsWithAccess.IsReadOnly = true;
			}
		}
	}
}
