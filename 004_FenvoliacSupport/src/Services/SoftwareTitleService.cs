using System;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services related to Software Title entities.
	/// </summary>
	public class SoftwareTitleService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Private so the service cannot be created from outside; all members are static.
		/// </summary>
		private SoftwareTitleService()
		{
		}

		#endregion

		#region Retrieval

		/// <summary>
		/// Gets a software title with the specified identifier and prefetches
	/// related entities based on the specified load span.
		/// </summary>
		/// <param name="identifier">The identifier of the software title to retrieve.</param>
		/// <param name="loadSpan">The load span object that determines which related entities to prefetch.</param>
		/// <returns>A software title object with the prefetched properties as defined in the specified load span object.</returns>
		public static SoftwareTitle Get(System.Int32 identifier, SoftwareTitleLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			SoftwareTitle softwareTitle = null;
			using(SoftwareTitleProvider provider = new SoftwareTitleProvider())
				softwareTitle = provider.Get(identifier, loadSpan);

			// The licence is filled only when loaded, not new and asked for. That Fill may in turn
			// load the licence's own titles.
			if(softwareTitle.LoadSpan.License.State == LoadSpanState.Loaded && !softwareTitle.License.IsNew && softwareTitle.LoadSpan.License.LoadProperties)
				SoftwareLicenseService.Fill(softwareTitle.License);

			return softwareTitle;
		}

		/// <summary>
		/// Fills the specified software title and prefetches properties based on the software title's load span.
		/// </summary>
		/// <param name="softwareTitle">The software title object to fill.</param>
		internal static void Fill(SoftwareTitle softwareTitle)
		{
			ValidateEntity(softwareTitle, "softwareTitle");

			if(softwareTitle.LoadSpan.LoadProperties)
			{
				using(SoftwareTitleProvider provider = new SoftwareTitleProvider())
					provider.Fill(softwareTitle);
			}
		}

		#endregion

		#region Persistence

		/// <summary>
		/// Saves a software title.
		/// </summary>
		/// <param name="softwareTitle">The software title to save.</param>
		public static void Save(SoftwareTitle softwareTitle)
		{
			ValidateEntity(softwareTitle, "softwareTitle", false);
			if(!softwareTitle.LoadSpan.IsDirty) return;

			#region Validation

			// Validate the required field Title before saving
			if(softwareTitle.IsNew && softwareTitle.LoadSpan.Title.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"softwareTitle.Title");

			// A new title must have Title assigned; an existing one is checked only if Title
			// changed. Null and empty are rejected.
			if(softwareTitle.LoadSpan.Title.State == LoadSpanState.Dirty)
			{
				if(softwareTitle.Title == null)
					throw new ArgumentNullException("softwareTitle.Title",
						"The parameter cannot be null.");
				if(softwareTitle.Title == string.Empty)
					throw new ArgumentOutOfRangeException("softwareTitle.Title",
						softwareTitle.Title, "The value is not valid.");
			}

			// Validate the required field License before saving
			if(softwareTitle.IsNew && softwareTitle.LoadSpan.License.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"License");

			// License must be non-null and already stored; a licence that is still new is
			// rejected. SaveSoftwareTitles meets this by running after the licence insert.
			if(softwareTitle.LoadSpan.License.State == LoadSpanState.Dirty)
			{
				if(softwareTitle.License == null)
					throw new ArgumentNullException("softwareTitle.License",
						"The parameter cannot be null.");
				if(softwareTitle.License.IsNew)
					throw new ArgumentOutOfRangeException("softwareTitle.License",
						softwareTitle.License, "The value is not valid.");
			}

			#endregion

			// IsNew alone decides between insert and update.
			using(SoftwareTitleProvider provider = new SoftwareTitleProvider())
			{
				if(softwareTitle.IsNew)
					provider.Insert(softwareTitle);
				else
					provider.Update(softwareTitle);
			}

			// Reached only after a successful write; on failure the load span keeps its state.
			UpdateDirtyLoadSpanStatuses(softwareTitle.LoadSpan);
		}

		/// <summary>
		/// Deletes a software title.
		/// </summary>
		/// <param name="softwareTitle">The software title to delete.</param>
		public static void Delete(SoftwareTitle softwareTitle)
		{
			// Validate the softwareTitle object before deleting
			ValidateEntity(softwareTitle, "softwareTitle");

			using(SoftwareTitleProvider provider = new SoftwareTitleProvider())
				provider.Delete(softwareTitle);
		}

		#endregion
	}
}
