/*
 * Converts a saved mobile search entity into a serializable API object. The converted object holds
 * the search's name, filters, default sort property, sort direction, entity type and owning
 * representative. The identifier is copied unconditionally. Every other member is copied only when
 * the entity's LoadSpan requests it or reports a state other than NotLoaded. Members that aren't
 * copied keep their defaults: null references, false, and the zero value of the enum.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class MobileSearch
	{
		#region Explicit conversion

		public static explicit operator MobileSearch(Fenvolia.cSupport.Entities.MobileSearch mobileSearchEntity)
		{
			MobileSearch apiMobileSearch = new MobileSearch();
			apiMobileSearch.Identifier = mobileSearchEntity.Identifier;
			if (mobileSearchEntity.LoadSpan.Name.Load || mobileSearchEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiMobileSearch.Name = mobileSearchEntity.Name;
			if (mobileSearchEntity.LoadSpan.DefaultSortPropertyName.Load || mobileSearchEntity.LoadSpan.DefaultSortPropertyName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiMobileSearch.DefaultSortPropertyName = mobileSearchEntity.DefaultSortPropertyName;
			// Filters are assigned as they are, with no per-item conversion. The entity property
			// must therefore already be assignable to List<EntityQuery.SearchFilter>.
			if (mobileSearchEntity.LoadSpan.SearchFilters.Load || mobileSearchEntity.LoadSpan.SearchFilters.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiMobileSearch.SearchFilters = mobileSearchEntity.SearchFilters;
			if (mobileSearchEntity.LoadSpan.SortAscending.Load || mobileSearchEntity.LoadSpan.SortAscending.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiMobileSearch.SortAscending = mobileSearchEntity.SortAscending;
			// Mapped through int, so the domain and API entity-type enums must keep matching
			// numeric values.
			if (mobileSearchEntity.LoadSpan.EntityType.Load || mobileSearchEntity.LoadSpan.EntityType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiMobileSearch.EntityType = (EntityTypes)(int)mobileSearchEntity.EntityType;
			// The owner is converted by SupportRepresentative's explicit operator and stays null
			// when not loaded.
			if (mobileSearchEntity.LoadSpan.Owner.Load || mobileSearchEntity.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiMobileSearch.Owner = (SupportRepresentative)mobileSearchEntity.Owner;

			return apiMobileSearch;
		}

		#endregion

		#region Fields and accessors

		private int _identifier;
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		
		private string _name;
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private List<EntityQuery.SearchFilter> _searchFilters;
		[DataMember]
		public List<EntityQuery.SearchFilter> SearchFilters
		{
			get { return _searchFilters; }
			set { _searchFilters = value; }
		}

		private string _defaultSortPropertyName;
		[DataMember]
		public string DefaultSortPropertyName
		{
			get { return _defaultSortPropertyName; }
			set { _defaultSortPropertyName = value; }
		}

		/// <summary>
		/// Defaults to false, so an unloaded sort direction reads as descending.
		/// </summary>
		private bool _sortAscending;
		[DataMember]
		public bool SortAscending
		{
			get { return _sortAscending; }
			set { _sortAscending = value; }
		}

		private EntityTypes _entityType;
		[DataMember]
		public EntityTypes EntityType
		{
			get { return _entityType; }
			set { _entityType = value; }
		}

		private SupportRepresentative _owner;
		[DataMember]
		public SupportRepresentative Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		#endregion
	}
}
