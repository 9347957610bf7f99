/*
 * Provides static get, fill, save and delete operations for email message actions, each with its
 * own disposable EmailMessageActionProvider. Save checks ActionGuid, RuleID and Type from the load
 * span. When the action is new or RuleID or Type changed, Save asks the provider for a matching
 * stored entity and throws DuplicateEntryException if one is found. Only after that does Save
 * insert or update.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class EmailMessageActionService : ServiceBase
	{
        private EmailMessageActionService()
        {
        }

        /// <summary>
        /// Returns the provider's result directly; no related entities are filled.
        /// </summary>
        public static EmailMessageAction Get(int identifier, EmailMessageActionLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

			EmailMessageAction item = null;

			using (EmailMessageActionProvider provider = new EmailMessageActionProvider())
			{
                item = provider.Get(identifier, loadSpan);
			}

            return item;
        }

        internal static void Fill(EmailMessageAction emailMessageAction)
		{
			ValidateEntity(emailMessageAction, "emailMessageAction");

			if (emailMessageAction.LoadSpan.LoadProperties)
			{
				using (EmailMessageActionProvider provider = new EmailMessageActionProvider())
				{
					provider.Fill(emailMessageAction);
                }
            }
        }

        /// <summary>
        /// Returns without work when nothing in the span is dirty.
        /// </summary>
        public static void Save(EmailMessageAction emailMessageAction)
        {
            ValidateEntity(emailMessageAction, "emailMessageAction", false);

			if (!emailMessageAction.LoadSpan.IsDirty)
            {
                return;
            }

			// A new action always goes through the duplicate check. An existing one only does so
			// when RuleID or Type was assigned, as set below.
			bool saveNeeded = emailMessageAction.IsNew;

			EmailMessageAction savedEmailMessageAction = null;

			if (emailMessageAction.IsNew && emailMessageAction.LoadSpan.ActionGuid.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageAction.ActionGuid");
			}

			if (emailMessageAction.LoadSpan.ActionGuid.State == LoadSpanState.Dirty)
			{
				// Guid.Empty is the only ActionGuid value rejected. ActionGuid changes alone do
				// not trigger the duplicate check.
				if (emailMessageAction.ActionGuid == Guid.Empty )
				{
					throw new ArgumentOutOfRangeException("emailMessageAction.ActionGuid", emailMessageAction.ActionGuid, "The value is not valid.");
				}
			}

			if (emailMessageAction.IsNew && emailMessageAction.LoadSpan.RuleID.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageAction.RuleID");
			}

			if (emailMessageAction.LoadSpan.RuleID.State == LoadSpanState.Dirty)
			{
				if (emailMessageAction.RuleID <= 0 )
				{
					throw new ArgumentOutOfRangeException("emailMessageAction.RuleID", emailMessageAction.RuleID, "The value is not valid.");
				}
			}

			// This and the Type check below are what turn the duplicate lookup on for an existing
			// action.
			if (emailMessageAction.LoadSpan.RuleID.State == LoadSpanState.Dirty)
			{
				saveNeeded = true;
			}

			if (emailMessageAction.LoadSpan.Type.State == LoadSpanState.Dirty)
			{
				// Type is not required on insert; only a dirty value of -1 is rejected.
				if (emailMessageAction.Type == -1 )
				{
					throw new ArgumentOutOfRangeException("emailMessageAction.Type", emailMessageAction.Type, "The value is not valid.");
				}
			}

			if (emailMessageAction.LoadSpan.Type.State == LoadSpanState.Dirty)
			{
				saveNeeded = true;
			}

			using (EmailMessageActionProvider provider = new EmailMessageActionProvider())
			{
				if (saveNeeded)
				{
					// These flags are set on the caller's own span and remain set after Save
					// returns.
					emailMessageAction.LoadSpan.RuleID.Load = true;
					emailMessageAction.LoadSpan.Type.Load = true;
					EmailMessageActionLoadSpan duplicateCheckLoadSpan = new EmailMessageActionLoadSpan(false);

					savedEmailMessageAction = provider.GetDuplicateEntity(emailMessageAction, duplicateCheckLoadSpan);
				}

				// When saveNeeded is false, this stays null and the duplicate branch cannot fire.
				if (savedEmailMessageAction != null )
				{
					// The exception carries the RuleID and Type as strings so a caller can report
					// which pair clashed.
					throw new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.") { Parameters = { { "RuleID", emailMessageAction.RuleID.ToString() }, { "Type", emailMessageAction.Type.ToString() } } };
				}

				if (emailMessageAction.IsNew)
				{
					provider.Insert(emailMessageAction);
				}
				else
				{
					provider.Update(emailMessageAction);
				}
			}

			UpdateDirtyLoadSpanStatuses(emailMessageAction.LoadSpan);
        }

        /// <summary>
        /// Deletes directly through the provider, with no fallback if the store refuses.
        /// </summary>
        public static void Delete(EmailMessageAction emailMessageAction)
        {
            ValidateEntity(emailMessageAction, "emailMessageAction");

			using (EmailMessageActionProvider provider = new EmailMessageActionProvider())
			{
				provider.Delete(emailMessageAction);
			}
        }
    }
}
