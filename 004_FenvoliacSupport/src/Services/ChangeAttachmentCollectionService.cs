using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeAttachmentCollection Services
	/// </summary>
	public class ChangeAttachmentCollectionService : ServiceBase
	{
		/// <summary>
		/// Prevent Instantiation of ChangeAttachmentCollectionService class
		/// </summary>
		private ChangeAttachmentCollectionService()
		{
		}

		/// <summary>
		/// Get ChangeAttachmentCollection of all ChangeAttachments using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAttachmentLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeAttachmentLoadSpan loadSpan)
		{
			// Every method in this service opens its own provider in a using block, so the
			// provider is disposed when the method returns or throws, and none is kept between
			// calls. The load span is validated before any provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeAttachmentCollectionProvider changeAttachmentCollectionProvider = new ChangeAttachmentCollectionProvider())
			{
				return changeAttachmentCollectionProvider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Get a filtered ChangeAttachmentCollection using the specified load span.
		/// </summary>
		/// <param name="query">Filter used to apply criteria to the ChangeAttachment Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAttachmentLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeAttachmentLoadSpan loadSpan)
		{
			// A null query is rejected before the load span is checked, so it is the error
			// reported when both arguments are bad.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeAttachmentCollectionProvider changeAttachmentCollectionProvider = new ChangeAttachmentCollectionProvider())
			{
				return changeAttachmentCollectionProvider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeAttachmentCollection of ChangeAttachments for a Change using the specified load span.
		/// </summary>
		/// <param name="change">The Change to get attachments for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAttachmentLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAttachmentCollection Get(Fenvolia.cSupport.Entities.Change change, Fenvolia.cSupport.Entities.LoadSpans.ChangeAttachmentLoadSpan loadSpan)
		{
			// change must not be null, because its Number is read before any check. Number is
			// typed string, so this binds to the changeNumber overload and not the EntityQuery
			// one.
			return (ChangeAttachmentCollectionService.Get(change.Number, loadSpan));
		}

		/// <summary>
		/// Get ChangeAttachmentCollection of ChangeAttachments for a Change using the specified load span.
		/// </summary>
		/// <param name="changeNumber">The number of the Change to get attachments for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAttachmentLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAttachmentCollection Get(string changeNumber, Fenvolia.cSupport.Entities.LoadSpans.ChangeAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeAttachmentCollectionProvider changeAttachmentCollectionProvider = new ChangeAttachmentCollectionProvider())
			{
				// changeNumber goes to the provider as given; this method does not check it for
				// null or empty.
				return changeAttachmentCollectionProvider.Get(changeNumber, loadSpan);
			}
		}
	}
}
