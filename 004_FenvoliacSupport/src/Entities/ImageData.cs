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
	/// Encapsulates the persistent state and behavior of a ImageData. 
	/// </summary>
	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class ImageData : ImageDataBase, IGroupWithAccessMember {
		protected GroupCollection groupsWithAccess;
		#region Constructors

		/// <summary>
		/// Initializes default values for a ImageData instance.
		/// </summary>
		public ImageData() : base(0) {}
	
		/// <summary>
		/// Initializes a ImageData instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the ImageData.</param>
		public ImageData(int identifier) : base(identifier, new ImageDataLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a ImageData instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the ImageData.</param>	   
		public ImageData(int identifier, ImageDataLoadSpan imageDataLoadSpan) : base(identifier, imageDataLoadSpan) {}

		#endregion

		/// <summary>
		/// Same pattern as Headline.GroupsWithAccess. On a saved image the first read can call
		/// ImageDataService.Fill.
		/// </summary>
		public GroupCollection GroupsWithAccess {
		   get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.GroupsWithAccess.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.GroupsWithAccess.Load = true;
					}
					ImageDataService.Fill(this);
				}
				
				if (this.groupsWithAccess == null) {
					this.groupsWithAccess = new GroupCollection();
					this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
					this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
					// Group items are never editable through the image. Only membership of the
					// list can change while the image is editable.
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


		/// <summary>
		/// Derived from GroupsWithAccess, so reading it may load all groups.
		/// </summary>
		public GroupCollection CustomerGroupsWithAccess {
			get {
			   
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


		/// <summary>
		/// The image name serves as its display text.
		/// </summary>
		public String DisplayName {
			get {
				return this.Name;
			}
		}


		#region IGroupWithAccessMember Members

		/// <summary>
		/// True only when at least one group of the given type is attached. Every non-Customer type
		/// is checked against representative groups.
		/// </summary>
		public bool HasGroupAccessRestrictions( GroupTypes groupType ) {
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
			if (this.groupsWithAccess != null) {
				this.groupsWithAccess.IsReadOnly = true;
			}
		}
	}
}
