/*
 * Validates mobile searches and persists them through MobileSearchProvider, opening a fresh
 * provider for each call. Get also fills the loaded owner through
 * SupportRepresentativeService.Fill. Save enforces required fields on new searches and checks the
 * value of any changed field. It then chooses Insert or Update and marks the dirty load-span
 * parts.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	public class MobileSearchService : ServiceBase
	{
		private MobileSearchService() { }
		
		public static MobileSearch Get(int identifier, MobileSearchLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			MobileSearch mobileSearch = null;

			using(MobileSearchProvider mobileSearchProvider = new MobileSearchProvider())
			{
				mobileSearch = mobileSearchProvider.Get(identifier, loadSpan);
			}

			// The owner is filled only when three things hold: its part of the span was loaded, it
			// refers to a stored representative, and the span asks for its properties. A new owner
			// has nothing to read.
			if((mobileSearch.LoadSpan.Owner.State == LoadSpanState.Loaded) && !mobileSearch.Owner.IsNew && mobileSearch.LoadSpan.Owner.LoadProperties)
				SupportRepresentativeService.Fill(mobileSearch.Owner);
			
			return mobileSearch;
		}
		
		internal static void Fill(MobileSearch mobileSearch)
		{
			ValidateEntity(mobileSearch, "mobileSearch");

			// Reads properties only when the span requests them.
			if(mobileSearch.LoadSpan.LoadProperties)
			{
				using(MobileSearchProvider mobileSearchProvider = new MobileSearchProvider())
				{
					mobileSearchProvider.Fill(mobileSearch);
				}
			}
		}
		
		public static void Save(MobileSearch mobileSearch)
		{
			ValidateEntity(mobileSearch, "mobileSearch", false);

			// An unchanged search returns at once and skips every field check below.
			if(!mobileSearch.LoadSpan.IsDirty)
				return;

			
			// Required-field checks apply only to new searches, each of which must have Name,
			// DefaultSortPropertyName, SearchFilters, EntityType and Owner assigned. For an
			// existing search where only Name changed, only the Name value check below applies.
			if(mobileSearch.IsNew && (mobileSearch.LoadSpan.Name.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "mobileSearch.Name");
			
			if(mobileSearch.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if(mobileSearch.Name == null)
					throw new ArgumentNullException("mobileSearch.Name", "The parameter cannot be null.");
				
				if(mobileSearch.Name == String.Empty)
					throw new ArgumentOutOfRangeException("mobileSearch.Name", mobileSearch.Name, "The value is not valid.");
			}
			
			
			// A changed sort property name must be neither null nor empty, the same rule as for
			// Name.
			if(mobileSearch.LoadSpan.DefaultSortPropertyName.State == LoadSpanState.Dirty)
			{
				if(mobileSearch.DefaultSortPropertyName == null)
					throw new ArgumentNullException("mobileSearch.DefaultSortPropertyName", "The parameter cannot be null.");
				
				if(mobileSearch.DefaultSortPropertyName == String.Empty)
					throw new ArgumentOutOfRangeException("mobileSearch.DefaultSortPropertyName", mobileSearch.DefaultSortPropertyName, "The value is not valid.");
			}
			
			if(mobileSearch.IsNew && (mobileSearch.LoadSpan.DefaultSortPropertyName.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "mobileSearch.DefaultSortPropertyName");
			
			
			
			
			if(mobileSearch.IsNew && (mobileSearch.LoadSpan.SearchFilters.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "mobileSearch.SearchFilters");
			
			// SearchFilters is checked only for null; an empty value passes.
			if((mobileSearch.LoadSpan.SearchFilters.State == LoadSpanState.Dirty) && (mobileSearch.SearchFilters == null))
				throw new ArgumentNullException("mobileSearch.SearchFilters", "The parameter cannot be null.");
			
			
			if(mobileSearch.IsNew && (mobileSearch.LoadSpan.EntityType.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "EntityType");
			
			// An EntityType of 0 is rejected whenever it was assigned.
			if((mobileSearch.LoadSpan.EntityType.State == LoadSpanState.Dirty) && (mobileSearch.EntityType == 0))
				throw new ArgumentOutOfRangeException("mobileSearch.EntityType", mobileSearch.EntityType, "The value is not valid.");
			
			
			if(mobileSearch.IsNew && (mobileSearch.LoadSpan.Owner.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "Owner");
			
			if(mobileSearch.LoadSpan.Owner.State == LoadSpanState.Dirty)
			{
				if(mobileSearch.Owner == null)
					throw new ArgumentNullException("mobileSearch.Owner", "The parameter cannot be null.");
				
				// The owner must already be stored. An unsaved representative is rejected, not
				// saved along with the search.
				if(mobileSearch.Owner.IsNew)
					throw new ArgumentOutOfRangeException("mobileSearch.Owner", mobileSearch.Owner, "The value is not valid.");
			}

			using(MobileSearchProvider mobileSearchProvider = new MobileSearchProvider())
			{
				if(mobileSearch.IsNew)
					mobileSearchProvider.Insert(mobileSearch);
				else
					mobileSearchProvider.Update(mobileSearch);
			}

			// Reached only when the provider write returned without throwing.
			UpdateDirtyLoadSpanStatuses(mobileSearch.LoadSpan);
		}

		
		public static void Delete(MobileSearch mobileSearch)
		{
			ValidateEntity(mobileSearch, "mobileSearch");
			
			using(MobileSearchProvider mobileSearchProvider = new MobileSearchProvider())
			{
				// Deletes directly, with no fallback; any exception from the provider reaches the
				// caller.
				mobileSearchProvider.Delete(mobileSearch);
			}
		}
	}
}
