using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This type implements the base data functionality for <see cref="Fenvolia.cSupport.Entities.ServiceContractAttachment"/> objects.
	/// </summary>
	internal class ServiceContractAttachmentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractAttachmentProviderBase
	{
		#region - Entity Loaders -

		/// <summary>
		/// Gets a collection of <see cref="ServiceContractAttachment"/> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ServiceContractAttachmentLoadSpan"/> object specifies the objects to load.</param>
		/// <returns>A collection of <see cref="ServiceContractAttachment"/> objects corresponding to the result set.</returns>
		internal ServiceContractAttachmentCollection Get (ServiceContractAttachmentLoadSpan loadSpan)
		{
			// The load span is checked before any data access, so an invalid span fails without
			// reaching the database. No query is passed, so every attachment is loaded.
			ValidateLoadSpan (loadSpan, "loadSpan");
			return LoadCollection (loadSpan, null);
		}

		/// <summary>
		/// Gets a collection of <see cref="ServiceContractAttachment"/> objects using the specified query critieria.
		/// </summary>
		/// <param name="query">The query to run.</param>
		/// <param name="loadSpan">A <see cref="ServiceContractAttachmentLoadSpan"/> object specifies the objects to load.</param>
		/// <returns>A collection of <see cref="ServiceContractAttachment"/> objects corresponding to the result set.</returns>
		internal ServiceContractAttachmentCollection Get (EntityQuery query, ServiceContractAttachmentLoadSpan loadSpan)
		{
			// The query is checked first, so when both arguments are invalid the error names
			// "query".
			if (query == null) throw new ArgumentNullException ("query");

			ValidateLoadSpan (loadSpan, "loadSpan");
			// Unlike the overload without a query, here the query narrows the result set.
			return LoadCollection (loadSpan, query);
		}

		#endregion

		#region - Data Definitions -

		/// <summary>
		/// This type stores the data definitions for the <see cref="ServiceContractAttachment"/> type.
		/// </summary>
		private new class DataDefinitions : ServiceContractAttachmentProvider.DataDefinitions
		{
			/// <summary>
			/// Initializes an instance of this type.
			/// </summary>
			public DataDefinitions ()
			{
			}
		}

		#endregion
	}
}
