/*
 * Represents a saved mobile search whose search filter list is loaded on demand, with changes
 * tracked through its load span. Reading SearchFilters on a stored search, outside a fill and with
 * an unloaded span, asks MobileSearchService to fill the entity. Writing SearchFilters marks the
 * span Loaded during a fill, or Dirty if it was still unloaded. An explicit conversion builds an
 * instance from the API-layer entity by way of these setters.
 */
using System.Collections.Generic;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	public class MobileSearch : Generated.MobileSearchBase
	{
		#region Fields

		private List<Fenvolia.cSupport.EntityQuery.SearchFilter> _searchFilters;

		#endregion Fields

		#region Constructors

		public MobileSearch() : base(0) { }
		public MobileSearch(int identifier) : base(identifier, new MobileSearchLoadSpan(false)) { }
		public MobileSearch(int identifier, MobileSearchLoadSpan mobileSearchLoadSpan) : base(identifier, mobileSearchLoadSpan) { }
		
		#endregion Constructors

		#region Properties
				
		internal new string SearchFiltersXml
		{
			get { return base.SearchFiltersXml; }
			set { base.SearchFiltersXml = value; }
		} 

		public List<Fenvolia.cSupport.EntityQuery.SearchFilter> SearchFilters
		{
			get
			{
				
				// Lazy load runs only outside a fill and only for a stored search, so a new search
				// never reaches the service. If the Load flag was not already requested, the
				// unplanned load is logged and the flag is raised before Fill is called.
				if (!this.IsLoading &&
					! this.IsNew &&
					this.LoadSpan.SearchFilters.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.SearchFilters.Load)
					{
						LogLazyLoad();
						this.LoadSpan.SearchFilters.Load = true;
					}
					MobileSearchService.Fill(this);
				}
				
				// A list that is still null after loading, or on a new search, is replaced by an
				// empty list, so this getter never returns null.
				if (this._searchFilters == null)
					this._searchFilters = new List<Fenvolia.cSupport.EntityQuery.SearchFilter>();
				return this._searchFilters;
			}
			set
			{
				VerifyIsEditable();
				List<Fenvolia.cSupport.EntityQuery.SearchFilter> __value = value;
				// Only an Unloaded span becomes Dirty here. A span that is already Loaded or Dirty
				// keeps its state when another list is assigned.
				if (this.IsLoading)
					this.LoadSpan.SearchFilters.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.SearchFilters.State == LoadSpanState.Unloaded)
					this.LoadSpan.SearchFilters.SetState(LoadSpanState.Dirty);
				this._searchFilters = __value;
			}
		}
		
		#endregion Properties

		#region Methods

		public static explicit operator MobileSearch(Fenvolia.cSupport.Api.Entities.MobileSearch apiMobileSearch)
		{
			MobileSearch mobileSearch = new MobileSearch(apiMobileSearch.Identifier);
			
			mobileSearch.Name = apiMobileSearch.Name;
			mobileSearch.DefaultSortPropertyName = apiMobileSearch.DefaultSortPropertyName;
			mobileSearch.SortAscending = apiMobileSearch.SortAscending;
			// The enum is cast through int, so the two enums are matched by number: an API value
			// of 3 becomes EntityTypes value 3.
			mobileSearch.EntityType = (EntityTypes) (int)apiMobileSearch.EntityType;
			
			// An owner whose identifier is 0 or less is treated as no owner.
			if (apiMobileSearch.Owner != null && apiMobileSearch.Owner.Identifier > 0)
				mobileSearch.Owner = new SupportRepresentative(apiMobileSearch.Owner.Identifier);
			else
				mobileSearch.Owner = null;
			
			// A non-empty list is stored by reference and is not copied. A null or empty list is
			// stored as null, which the getter later replaces with an empty list.
			if (apiMobileSearch.SearchFilters != null &&
				apiMobileSearch.SearchFilters.Count > 0)
				mobileSearch.SearchFilters = apiMobileSearch.SearchFilters;
			else
				mobileSearch.SearchFilters = null;
			
			return mobileSearch;
		}
			
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		public override string ToString()
		{
			return this.Name;
		}

		#endregion Methods

	}
}
