namespace Fenvolia.cSupport.Entities {
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Utilities;
	using Fenvolia.cSupport.WebServices;
	
	/// <summary>
	/// Encapsulates the persistent state and behavior of a Impact. 
	/// </summary>
	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class Impact : ImpactBase {
		protected UrgencyImpactMappingCollection mappings;
		#region Constructors

		/// <summary>
		/// Initializes default values for a Impact instance.
		/// </summary>
		public Impact() : base(0) {}
	
		/// <summary>
		/// Initializes a Impact instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the Impact.</param>
		public Impact(int identifier) : base(identifier, new ImpactLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a Impact instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the Impact.</param>	   
		public Impact(int identifier, ImpactLoadSpan impactLoadSpan) : base(identifier, impactLoadSpan) {}

		#endregion

		/// <summary>
		/// Same lazy-load pattern. The first read on a saved impact can call ImpactService.Fill.
		/// </summary>
		public UrgencyImpactMappingCollection Mappings {
		   get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Mappings.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.Mappings.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Mappings.Load = true;
					}
					ImpactService.Fill(this);
				}
				
				if (this.mappings == null) {
					this.mappings = new UrgencyImpactMappingCollection();
					this.LoadSpan.Mappings.Merge(this.mappings.LoadSpan);
					this.mappings.LoadSpan = this.LoadSpan.Mappings;
					// Mapping items are read-only through the impact. The collection itself is
					// frozen only when the impact is.
					this.mappings.IsListItemsReadOnly = true;
					if( this.IsReadOnly ) {
						this.mappings.IsReadOnly = true;
					}
				}

				return this.mappings;
			}
			set {
				this.VerifyIsEditable();
				
				UrgencyImpactMappingCollection newValue = value;
				
				if (this.IsLoading) {
					this.LoadSpan.Mappings.SetState(LoadSpanState.Loaded);
				}
				// Dirty loadspan state due to loadspan update below
				else if( this.LoadSpan.Mappings.State == LoadSpanState.Unloaded || this.mappings != newValue ) {
					this.LoadSpan.Mappings.SetState(LoadSpanState.Dirty);
				}

				this.mappings = newValue;
				
				if (this.mappings != null) {
					if (this.mappings.LoadSpan != this.LoadSpan.Mappings) {
						// Keep the items in the loadspan, since an exchange is a non-loading update
						this.LoadSpan.Mappings.Merge(this.mappings.LoadSpan);						
						this.mappings.LoadSpan = this.LoadSpan.Mappings;
					}
					this.mappings.IsListItemsReadOnly = true;
					if( this.IsReadOnly ) {
						this.mappings.IsReadOnly = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Copies only name and position. Mappings are left to lazy load by identifier.
		/// </summary>
		public static explicit operator Impact(Fenvolia.cSupport.WebServices.Entities.Impact webServiceImpact)  
		{  
			Impact newImpact = new Impact(webServiceImpact.Identifier);			
			newImpact.Name = webServiceImpact.Name;  
			newImpact.Position = webServiceImpact.Position;  
			return newImpact;  
		}
		
		/// <summary>
		/// Also copies PendingDeletion, which the web service form does not carry.
		/// </summary>
		public static explicit operator Impact(Fenvolia.cSupport.Api.Entities.Impact apiImpact)  
		{  
			Impact newImpact = new Impact(apiImpact.Identifier);			
			newImpact.Name = apiImpact.Name;  
			newImpact.Position = apiImpact.Position;
			newImpact.PendingDeletion = apiImpact.PendingDeletion;
			return newImpact;  
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.mappings != null) {
				this.mappings.IsReadOnly = true;
			}
		}
		
		/// <summary>
		/// This sets the Name load flag first, so a fill caused by the read includes the name.
		/// Calling ToString therefore changes the load span.
		/// </summary>
		public override string ToString()
		{
			LoadSpan.Name.Load = true;
			return Name;
		}
	}
}
