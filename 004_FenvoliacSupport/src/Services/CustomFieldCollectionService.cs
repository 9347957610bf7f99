using System;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	///		Provides transaction-based, object-oriented methods for working with <see cref="CustomFieldCollection"/> objects in a data source.
	/// </summary>
	public class CustomFieldCollectionService : ServiceBase
	{
		#region CustomFieldCollectionService()
		/// <summary>
		/// Prevents a default instance of the <see cref="CustomFieldCollectionService"/> class from being created.
		/// </summary>
		private CustomFieldCollectionService()
		{
		}
		#endregion

		#region Get(int identifier, CustomFieldCollectionLoadSpan loadSpan)
		/// <summary>
		/// Gets a <see cref="CustomFieldCollection"/> from the configured data source using a unique identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier of the requested <see cref="CustomFieldCollection"/>.</param>
		/// <param name="loadSpan">The load span that defines the <see cref="CustomFieldCollection"/> properties to retrieve from the data source.</param>
		/// <returns>A <see cref="CustomFieldCollection"/> if successful; otherwise, null.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when invalid or unsupported values are passed as arguments.</exception>
		public static CustomFieldCollection Get(int identifier, CustomFieldCollectionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			CustomFieldCollection customFieldCollection = null;
			using (CustomFieldCollectionProvider provider = new CustomFieldCollectionProvider())
			{
				// Nothing else is filled here: the result is whatever the provider returns for
				// this span.
				customFieldCollection = provider.Get(identifier, loadSpan);
			}
		   
			return customFieldCollection;
		}
		#endregion

		#region Fill(CustomFieldCollection customFieldCollection)
		/// <summary>
		/// Fills the specified <see cref="CustomFieldCollection"/> with properties from the configured data source.
		/// </summary>
		/// <param name="customFieldCollection">The <see cref="CustomFieldCollection"/> to fill.</param>
		internal static void Fill(CustomFieldCollection customFieldCollection)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");

			if (customFieldCollection.LoadSpan.LoadProperties)
			{
				using (CustomFieldCollectionProvider provider = new CustomFieldCollectionProvider())
				{
					provider.Fill(customFieldCollection);
				}
			}
		}
		#endregion
		#region Save(CustomFieldCollection customFieldCollection)
		/// <summary>
		/// Saves the specified <see cref="CustomFieldCollection"/> into the configured data source.
		/// </summary>
		/// <param name="customFieldCollection">The <see cref="CustomFieldCollection"/> to save.</param>
		/// <exception cref="ArgumentException">Thrown when a required value, is missing or not well-formed.</exception>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is passed as null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported value is passed as an argument.</exception>
		public static void Save(CustomFieldCollection customFieldCollection)
		{
			// No field-level checks are made before writing, beyond the entity check and the
			// dirty-span early return.
			ValidateEntity(customFieldCollection, "customFieldCollection", false);
			if (!customFieldCollection.LoadSpan.IsDirty) return;

			#region Transaction
			using (CustomFieldCollectionProvider provider = new CustomFieldCollectionProvider())
			{
				if (customFieldCollection.IsNew)
					provider.Insert(customFieldCollection);
				else
					provider.Update(customFieldCollection);
			}
			#endregion

			// update load span status
			UpdateDirtyLoadSpanStatuses(customFieldCollection.LoadSpan);
		}
		#endregion

		#region Delete(CustomFieldCollection customFieldCollection)
		/// <summary>
		/// Deletes the specified <see cref="CustomFieldCollection"/> from the configured data source.
		/// </summary>
		/// <param name="customFieldCollection">The <see cref="CustomFieldCollection"/> to delete.</param>
		/// <exception cref="ArgumentException">Thrown when a required value, is missing or not well-formed.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported value is passed as an argument.</exception> 
		public static void Delete(CustomFieldCollection customFieldCollection)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");
		
			using (CustomFieldCollectionProvider provider = new CustomFieldCollectionProvider())
			{
				try
				{
					// A constraint failure means the collection is still referenced. It is then
					// flagged PendingDeletion instead of deleted, and an already flagged
					// collection is left as it is.
					provider.Delete(customFieldCollection);
				}
				catch (FenvoliaConstraintException)
				{
					customFieldCollection.LoadSpan.PendingDeletion.Load = true;
					if (!customFieldCollection.PendingDeletion)
					{
						CustomFieldCollectionLoadSpan originalLoadSpan = customFieldCollection.LoadSpan;
						// The update runs under an empty span so only the PendingDeletion flag is
						// written, not other unsaved changes.
						customFieldCollection.SetLoadSpan(new CustomFieldCollectionLoadSpan(false));
						customFieldCollection.PendingDeletion = true;
						provider.Update(customFieldCollection);

						// The original span is restored with PendingDeletion recorded as Loaded,
						// matching the stored value.
						originalLoadSpan.PendingDeletion.Load = true;
						originalLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						customFieldCollection.SetLoadSpan(originalLoadSpan);
					}
				}
			}
		}
		#endregion
	}
}
