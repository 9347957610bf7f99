/*
 * Provides static get, fill, save and delete operations for email server accounts. Get loads the
 * account, then fills each related group, location, status, mapping and owner through that type's
 * own service when the span loaded it and asks for its properties. Save validates Name and rejects
 * a name that the provider reports as a duplicate before inserting or updating. Each operation
 * opens and disposes its own EmailServerAccountProvider.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class EmailServerAccountService : ServiceBase
	{
        private EmailServerAccountService()
        {
        }

        /// <summary>
        /// The provider is disposed before the related entities are filled; each Fill call opens
        /// its own provider in the other services.
        /// </summary>
        public static EmailServerAccount Get(int identifier, EmailServerAccountLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

			EmailServerAccount item = null;

			using (EmailServerAccountProvider provider = new EmailServerAccountProvider())
			{
                item = provider.Get(identifier, loadSpan);
			}

            // A related entity is filled only when all three conditions hold: its span state is
            // Loaded, the loaded object is not new, and its span asks for properties. The same
            // test repeats for each relation below.
            if (item.LoadSpan.DefaultOwnerGroup.State == LoadSpanState.Loaded && !item.DefaultOwnerGroup.IsNew && item.LoadSpan.DefaultOwnerGroup.LoadProperties)
            {
				Fenvolia.cSupport.Services.GroupService.Fill(item.DefaultOwnerGroup);
            }

            if (item.LoadSpan.RouteGroup.State == LoadSpanState.Loaded && !item.RouteGroup.IsNew && item.LoadSpan.RouteGroup.LoadProperties)
            {
				Fenvolia.cSupport.Services.GroupService.Fill(item.RouteGroup);
            }

            if (item.LoadSpan.RouteLocation.State == LoadSpanState.Loaded && !item.RouteLocation.IsNew && item.LoadSpan.RouteLocation.LoadProperties)
            {
				Fenvolia.cSupport.Services.LocationService.Fill(item.RouteLocation);
            }

            if (item.LoadSpan.DefaultStatus.State == LoadSpanState.Loaded && !item.DefaultStatus.IsNew && item.LoadSpan.DefaultStatus.LoadProperties)
            {
				Fenvolia.cSupport.Services.IncidentStatusService.Fill(item.DefaultStatus);
            }

            if (item.LoadSpan.DefaultMapping.State == LoadSpanState.Loaded && !item.DefaultMapping.IsNew && item.LoadSpan.DefaultMapping.LoadProperties)
            {
				Fenvolia.cSupport.Services.UrgencyImpactMappingService.Fill(item.DefaultMapping);
            }

            if (item.LoadSpan.DefaultOwner.State == LoadSpanState.Loaded && !item.DefaultOwner.IsNew && item.LoadSpan.DefaultOwner.LoadProperties)
            {
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(item.DefaultOwner);
            }

            return item;
        }

        /// <summary>
        /// Calls the provider only when the account's span asks for properties.
        /// </summary>
        internal static void Fill(EmailServerAccount emailServerAccount)
		{
			ValidateEntity(emailServerAccount, "emailServerAccount");

			if (emailServerAccount.LoadSpan.LoadProperties)
			{
				using (EmailServerAccountProvider provider = new EmailServerAccountProvider())
				{
					provider.Fill(emailServerAccount);
                }
            }
        }

        /// <summary>
        /// Name is the only field checked. For a new account, Name must have been assigned.
        /// </summary>
        public static void Save(EmailServerAccount emailServerAccount)
        {
            ValidateEntity(emailServerAccount, "emailServerAccount", false);

			if (!emailServerAccount.LoadSpan.IsDirty)
            {
                return;
            }

			// New accounts always get the duplicate check, and existing ones get it when Name is
			// dirty.
			bool saveNeeded = emailServerAccount.IsNew;

			EmailServerAccount savedEmailServerAccount = null;

			if (emailServerAccount.IsNew && emailServerAccount.LoadSpan.Name.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailServerAccount.Name");
			}

			// A dirty Name must be neither null nor empty.
			if (emailServerAccount.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if (emailServerAccount.Name == null)
				{
					throw new ArgumentNullException("emailServerAccount.Name", "The parameter cannot be null.");
				}
				else if (emailServerAccount.Name == String.Empty)
				{
					throw new ArgumentOutOfRangeException("emailServerAccount.Name", emailServerAccount.Name, "The value is not valid.");
				}
			}

			if (emailServerAccount.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				saveNeeded = true;
			}

			using (EmailServerAccountProvider provider = new EmailServerAccountProvider())
			{
				if (saveNeeded)
				{
					// This Load flag is set on the caller's own span and is not reset after the
					// lookup.
					emailServerAccount.LoadSpan.Name.Load = true;
					EmailServerAccountLoadSpan duplicateCheckLoadSpan = new EmailServerAccountLoadSpan(false);

					savedEmailServerAccount = provider.GetDuplicateEntity(emailServerAccount, duplicateCheckLoadSpan);
				}

				// A match means another stored account is reported for this Name, so nothing is
				// written and DuplicateEntryException carries the Name.
				if (savedEmailServerAccount != null )
				{
					throw new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Name", emailServerAccount.Name.ToString() } } };
				}

				if (emailServerAccount.IsNew)
				{
					provider.Insert(emailServerAccount);
				}
				else
				{
					provider.Update(emailServerAccount);
				}
			}

			// Runs only after a successful insert or update.
			UpdateDirtyLoadSpanStatuses(emailServerAccount.LoadSpan);
        }

        /// <summary>
        /// Deletes through the provider with no duplicate or pending-deletion handling.
        /// </summary>
        public static void Delete(EmailServerAccount emailServerAccount)
        {
            ValidateEntity(emailServerAccount, "emailServerAccount");

			using (EmailServerAccountProvider provider = new EmailServerAccountProvider())
			{
				provider.Delete(emailServerAccount);
			}
        }
    }
}
