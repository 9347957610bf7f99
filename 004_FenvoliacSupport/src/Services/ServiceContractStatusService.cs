using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This class provides the services that should be used to manage
	/// ServiceContractStatuses. All services that apply to ServiceContractStatuses are
	/// implemented in this class.
	/// </summary>
	public class ServiceContractStatusService : ServiceBase
	{
		#region Private Class Initialization
		/// <summary>
		/// Private constructor; the class exposes only static members.
		/// </summary>
		private ServiceContractStatusService()
		{
		}
		#endregion // Private Class Initialization

		#region Public Members
		/// <summary>
		/// Gets a ServiceContractStatus value based on the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique ServiceContractStatus identifier.</param>
		/// <param name="loadSpan">A ServiceContractStatusLoadSpan instance indicating which properties to load on the instance. Interdependent properties are loaded automatically.</param>
		/// <returns>ServiceContractStatus entity.</returns>
		public static ServiceContractStatus Get(
			int identifier, ServiceContractStatusLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceContractStatus serviceContractStatus = null;
			using(ServiceContractStatusProvider provider = new ServiceContractStatusProvider())
			{
				serviceContractStatus = provider.Get(identifier, loadSpan);
			}
			return serviceContractStatus;
		}
		#endregion // Public Members

		#region Friend Members
		/// <summary>
		/// Fills in only those unset properties marked for loading in
		/// the specified <see cref="ServiceContractStatus"/> instance. 
		/// </summary>
		internal static void Fill(ServiceContractStatus serviceContractStatus)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus");

			if(serviceContractStatus.LoadSpan.LoadProperties)
			{
				using(ServiceContractStatusProvider provider = new ServiceContractStatusProvider())
				{
					provider.Fill(serviceContractStatus);
				}
			}
		}
		#endregion // Friend Members


		#region Public Members
		/// <summary>
		/// Saves the <see cref="ServiceContractStatus"/> instance to the database.
		/// </summary>
		/// <remarks>The save operation will update all properties regardless of whether
		/// or not they are marked as dirty or nondirty but some properties may
		/// not be overwritten due to loadspan restrictions.</remarks>
		public static void Save(ServiceContractStatus serviceContractStatus)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus", false);

			// A clean span returns before any validation or database work, so the required-field
			// and duplicate checks apply only when something changed.
			if(! serviceContractStatus.LoadSpan.IsDirty)
				return;

			// New entities are always checked for duplicates; an existing one only when its Label
			// was changed.
			bool checkForDuplicates = serviceContractStatus.IsNew;

			ServiceContractStatus otherServiceContractStatus = null;

			//make sure all required properties are present
			if(serviceContractStatus.IsNew
				&& serviceContractStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
			{
				// A new status must have Label, Position and Type assigned; an existing one may
				// leave them untouched.
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractStatus.Label");
			}

			if(serviceContractStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
				checkForDuplicates = true;

			if(serviceContractStatus.IsNew
				&& serviceContractStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractStatus.Position");
			}

			if(serviceContractStatus.IsNew
				&& serviceContractStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Type");
			}

			using(ServiceContractStatusProvider provider = new ServiceContractStatusProvider())
			{
				//check for duplicate
				if(checkForDuplicates)
				{
					// Label is marked for loading before the lookup. The lookup span loads nothing
					// more because only whether a match exists is used.
					serviceContractStatus.LoadSpan.Label.Load = true;
					ServiceContractStatusLoadSpan loadSpan = new ServiceContractStatusLoadSpan(false);
					otherServiceContractStatus = provider.GetDuplicateEntity(serviceContractStatus, loadSpan);
				}

				if(otherServiceContractStatus != null)
				{
					//duplicate found
					throw new DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Label", serviceContractStatus.Label.ToString() } } };
				}

				// Dirty flags are reset below only after a successful insert or update; any
				// exception above leaves them set.
				if(serviceContractStatus.IsNew)
					provider.Insert(serviceContractStatus);
				else
					provider.Update(serviceContractStatus);
			}

			//update load span status
			UpdateDirtyLoadSpanStatuses(serviceContractStatus.LoadSpan);
		}
		#endregion

		#region Public Static Members
		/// <summary>
		/// Deletes a specific <see cref="ServiceContractStatus"/> entity.
		/// </summary>
		public static void Delete(ServiceContractStatus serviceContractStatus)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus");

			using(ServiceContractStatusProvider provider = new ServiceContractStatusProvider())
			{
				try
				{
					provider.Delete(serviceContractStatus);
				}
				catch(FenvoliaConstraintException)
				{
					/*****************************************************************
					An exception implies the delete failed due to referential
					integrity so if no work has to be done to mark this entity as
					pending deletion, return rather than throw.
					*****************************************************************/
					serviceContractStatus.LoadSpan.PendingDeletion.Load = true;

					// The entity is already flagged for deletion, so there is nothing to write.
					// The constraint failure is swallowed either way, so Delete returns normally
					// whether or not the row was removed.
					if(! serviceContractStatus.PendingDeletion)
					{
						// The caller's span is set aside and a fresh one built with false is
						// installed, so this update runs against that span and not the caller's
						// loaded and dirty flags.
						ServiceContractStatusLoadSpan tempLoadSpan = serviceContractStatus.LoadSpan;
						serviceContractStatus.SetLoadSpan(new ServiceContractStatusLoadSpan(false));

						serviceContractStatus.PendingDeletion = true;

						provider.Update(serviceContractStatus);

						// The caller's span comes back with PendingDeletion marked Loaded, not
						// Dirty, so a later Save does not count this flag as an unsaved change.
						tempLoadSpan.PendingDeletion.Load = true;
						tempLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);

						serviceContractStatus.SetLoadSpan(tempLoadSpan);
					}
				}
			}
		}
		#endregion
	}
}
