/*
 * Loads purchase template attachments through PurchaseTemplateAttachmentCollectionProvider and
 * copies a template's attachments onto a purchase. Each call opens its own provider in a using
 * block, which disposes it once the result is returned or an exception leaves the block, so calls
 * share no provider or other state. The methods that take a load span run ValidateLoadSpan before
 * any provider is created. Both copy methods read through the template-filtered Get and then pass
 * each attachment to PurchaseTemplateAttachmentService one at a time.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Security.Cryptography;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class PurchaseTemplateAttachmentCollectionService : ServiceBase
	{
		#region Constructor(s)

		/// <summary>
		/// Private, so this class, whose members are all static, cannot be instantiated from
		/// outside.
		/// </summary>
		private PurchaseTemplateAttachmentCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a PurchaseTemplateAttachmentCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseTemplateAttachmentCollection Get(PurchaseTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateAttachmentCollectionProvider provider = new PurchaseTemplateAttachmentCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a PurchaseTemplateAttachmentCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseTemplateAttachmentCollection Get(EntityQuery query, PurchaseTemplateAttachmentLoadSpan loadSpan)
		{
			// Only this overload checks its filter. GetCount passes a null query straight to the
			// provider.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateAttachmentCollectionProvider provider = new PurchaseTemplateAttachmentCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a PurchaseTemplateAttachmentCollection filtered by specified PurchaseTemplate for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseTemplateAttachmentCollection Get(PurchaseTemplate template, PurchaseTemplateAttachmentLoadSpan loadSpan)
		{
			// Unlike the query overload, template is not null-checked here and goes to the
			// provider as given.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateAttachmentCollectionProvider provider = new PurchaseTemplateAttachmentCollectionProvider())
			{
				return provider.Get(template, loadSpan);
			}
		}

		/// <summary>
		/// Gets the total count from the datasource without a filter.
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			return GetCount(null);
		}

		/// <summary>
		/// Gets the total count from the datasource for the provided query.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			using (PurchaseTemplateAttachmentCollectionProvider provider = new PurchaseTemplateAttachmentCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}

		public static void CopyPurchaseTemplateAttachments(PurchaseTemplate template, Purchase purchase)
		{
			// Both copy methods build the span with the same constructor argument, so they read
			// the same attachment data before copying.
			PurchaseTemplateAttachmentLoadSpan loadSpan = new PurchaseTemplateAttachmentLoadSpan(true);

			PurchaseTemplateAttachmentCollection templateAttachmentCollection = Get(template, loadSpan);

			// An empty collection copies nothing. Copies run in collection order, and this method
			// does nothing to undo earlier copies if a later one throws.
			foreach (PurchaseTemplateAttachment templateAttachment in templateAttachmentCollection)
			{
				PurchaseTemplateAttachmentService.CopyPurchaseTemplateAttachment(templateAttachment, purchase);
			}
		}
		/// <summary>
		/// Follows the same steps as CopyPurchaseTemplateAttachments: one template-filtered read,
		/// then one copy call per attachment.
		/// </summary>
		public static void CopyPurchaseAttachments(
			PurchaseTemplate templateToCopyAttachmentsFrom,
			Purchase purchaseToCopyAttachmentsTo
			)
		{
			PurchaseTemplateAttachmentLoadSpan loadSpan = new PurchaseTemplateAttachmentLoadSpan(true);

			PurchaseTemplateAttachmentCollection templateAttachmentCollection = Get(templateToCopyAttachmentsFrom, loadSpan);

			foreach (PurchaseTemplateAttachment templateAttachment in templateAttachmentCollection)
			{
				PurchaseTemplateAttachmentService.CopyPurchaseTemplateAttachment(
					templateAttachment,
					purchaseToCopyAttachmentsTo);
			}
		}
	}
}
