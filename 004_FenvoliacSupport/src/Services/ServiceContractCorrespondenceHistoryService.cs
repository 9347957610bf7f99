using System;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents the class that handles the business logic for the ServiceContractCorrespondenceHistory entity.
	/// </summary>
	/// <remarks>
	/// It is not expected for developers to modify this file outside of the intended comment tags.
	/// It is encouraged to use partial classes to extend generated entities.
	/// </remarks>
	public class ServiceContractCorrespondenceHistoryService : ServiceBase
	{
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceContractCorrespondenceHistoryService"/> class from being created.
		/// </summary>
		private ServiceContractCorrespondenceHistoryService() { }

		#region Get

		/// <summary>
		/// Gets a ServiceContractCorrespondenceHistory instance by its identifier.
		/// </summary>
		/// <param name="identifier">The ServiceContractCorrespondenceHistory's unique identifier.</param>
		/// <param name="loadSpan">The ServiceContractCorrespondenceHistory's columns to load.</param>
		/// <returns>A ServiceContractCorrespondenceHistory instance.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier parameter is less than 1.</exception>
		/// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
		public static Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory entity = null;
			using (Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider())
			{
				// The result is used below without a null check.
				entity = provider.Get(identifier, loadSpan);
			}

			// Owner and ServiceContract are filled independently. Each needs its column loaded, a
			// saved record, and properties requested in its span.
			if ((entity.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && !entity.Owner.IsNew && entity.LoadSpan.Owner.LoadProperties)
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(entity.Owner);

			// Filling the contract goes through ServiceContractService, so that service's own Fill
			// rules apply.
			if ((entity.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && !entity.ServiceContract.IsNew && entity.LoadSpan.ServiceContract.LoadProperties)
				Fenvolia.cSupport.Services.ServiceContractService.Fill(entity.ServiceContract);

			return entity;
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified ServiceContractCorrespondenceHistory instance.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory">The ServiceContractCorrespondenceHistory instance to fill.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCorrespondenceHistory parameter is null.</exception>
		internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");

			if (serviceContractCorrespondenceHistory.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider())
				{
					provider.Fill(serviceContractCorrespondenceHistory);
				}
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Saves the specified ServiceContractCorrespondenceHistory instance to the database.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory">The ServiceContractCorrespondenceHistory instance to save.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCorrespondenceHistory parameter is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory", false);
			// An unchanged entry returns before validation and writes nothing.
			if (!serviceContractCorrespondenceHistory.LoadSpan.IsDirty)
				return;
			
			// A new entry requires CreatedDate, Entry and ServiceContract. On update, only fields
			// reassigned in this session are validated.
			if (serviceContractCorrespondenceHistory.IsNew && serviceContractCorrespondenceHistory.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCorrespondenceHistory.CreatedDate");
			}

			// DateTime.MinValue and DateTime.MaxValue are treated as unset and rejected whenever
			// the date is assigned.
			if (serviceContractCorrespondenceHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && ((serviceContractCorrespondenceHistory.CreatedDate == DateTime.MinValue) || (serviceContractCorrespondenceHistory.CreatedDate == DateTime.MaxValue)))
			{
				throw new ArgumentOutOfRangeException("serviceContractCorrespondenceHistory.CreatedDate", serviceContractCorrespondenceHistory.CreatedDate, "The value is not valid.");
			}

			if (serviceContractCorrespondenceHistory.IsNew && serviceContractCorrespondenceHistory.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractCorrespondenceHistory.Entry");
			}

			// Null and empty Entry values raise different exception types. Whitespace-only text is
			// accepted.
			if (serviceContractCorrespondenceHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCorrespondenceHistory.Entry == null)
			{
				throw new ArgumentNullException("serviceContractCorrespondenceHistory.Entry", "The parameter cannot be null.");
			}
			
			if (serviceContractCorrespondenceHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCorrespondenceHistory.Entry == string.Empty)
			{
				throw new ArgumentOutOfRangeException("serviceContractCorrespondenceHistory.Entry", serviceContractCorrespondenceHistory.Entry, "The value is not valid.");
			}
			
			if (serviceContractCorrespondenceHistory.IsNew && serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "ServiceContract");
			}

			// This null check must come before the IsNew check, which dereferences the contract.
			if (serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCorrespondenceHistory.ServiceContract == null)
			{
				throw new ArgumentNullException("serviceContractCorrespondenceHistory.ServiceContract", "The parameter cannot be null.");
			}
			
			// The contract must already be saved before correspondence can be stored against it.
			if (serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractCorrespondenceHistory.ServiceContract.IsNew)
			{
				throw new ArgumentOutOfRangeException("serviceContractCorrespondenceHistory.ServiceContract", serviceContractCorrespondenceHistory.ServiceContract, "The value is not valid.");
			}

			#region Logic before Save

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider())
			{
				if (serviceContractCorrespondenceHistory.IsNew)
				{
					provider.Insert(serviceContractCorrespondenceHistory);
				}
				else
				{
					provider.Update(serviceContractCorrespondenceHistory);
				}
			}

			// This runs only when Insert or Update returned normally.
			UpdateDirtyLoadSpanStatuses(serviceContractCorrespondenceHistory.LoadSpan);

			#region Logic after Save
			#endregion
		}
		
		#endregion
		
		#region Delete

		/// <summary>
		/// Deletes the specified ServiceContractCorrespondenceHistory instance from the database.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory">The ServiceContractCorrespondenceHistory instance to delete.</param>
		/// <exception cref="ArgumentNullException">The serviceContractCorrespondenceHistory parameter is null.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");

			#region Logic before Delete

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCorrespondenceHistoryProvider())
			{
				provider.Delete(serviceContractCorrespondenceHistory);
			}
			
			#region Logic after Delete

			#endregion
		}
		
		#endregion
	}
}
