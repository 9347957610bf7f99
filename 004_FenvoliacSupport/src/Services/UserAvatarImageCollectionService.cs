namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type UserAvatarImageCollection.
	/// </summary>
	public class UserAvatarImageCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private UserAvatarImageCollectionService() {}

		/// <summary>
		/// Gets a collection of UserAvatarImages in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UserAvatarImageLoadSpan"/>.</param>
		public static UserAvatarImageCollection Get(UserAvatarImageLoadSpan loadSpan)
		{
			// The load span is validated before a provider is constructed, so a rejected span
			// never creates one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The provider is disposed after the collection is returned, and also when Get throws.
			using(UserAvatarImageCollectionProvider provider = new UserAvatarImageCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of UserAvatarImages in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UserAvatarImageLoadSpan"/>.</param>
		public static UserAvatarImageCollection Get(EntityQuery query, UserAvatarImageLoadSpan loadSpan)
		{
			// The query is checked first, so with both arguments null the exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UserAvatarImageCollectionProvider provider = new UserAvatarImageCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	
		/// <summary>
		/// Gets a count of all the UserAvatarImages in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// Null means no filter and counts every avatar image. The overload below accepts it,
			// unlike Get with a query.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the UserAvatarImages in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(UserAvatarImageCollectionProvider provider = new UserAvatarImageCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}
