/*
 * Reads, fills, saves and deletes ChangeSchedule records through a ChangeScheduleProvider opened
 * per call, and looks up the schedule tied to a given change. Get and the two lookups return the
 * provider's result, then fill related entities through ChangeService and ChangeStatusService when
 * their load spans ask for properties. Save requires StartDate, ScheduleType, BaseChange and
 * StartStatus on new schedules. Inside one TransactionManager transaction it writes a
 * ChangeAuditHistory entry before inserting or updating the schedule, then commits, and only after
 * success resets the dirty load span states.
 */
using System;
using System.Transactions;

using Fenvolia.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

using TransactionManager = Fenvolia.Data.Access.TransactionManager;

namespace Fenvolia.cSupport.Services
{
	public class ChangeScheduleService : ServiceBase
	{
		
		#region Constructor(s)
		
		
		private ChangeScheduleService()
		{
		}

		
		#endregion

	
		#region CRUD
		
		
		public static ChangeSchedule Get(int identifier, ChangeScheduleLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ChangeSchedule changeSchedule = null;
			
			using(ChangeScheduleProvider provider = new ChangeScheduleProvider())
			{
				changeSchedule = provider.Get(identifier, loadSpan);
			}

		    // Each related entity is filled only when its span is Loaded, the entity is not new
		    // and properties are requested; CloseStatus goes through the same
		    // ChangeStatusService.Fill as StartStatus.
		    if (changeSchedule.LoadSpan.BaseChange.State == LoadSpanState.Loaded && !changeSchedule.BaseChange.IsNew && changeSchedule.LoadSpan.BaseChange.LoadProperties)
		    {
                ChangeService.Fill(changeSchedule.BaseChange);	    
		    }
		
		    if (changeSchedule.LoadSpan.StartStatus.State == LoadSpanState.Loaded && !changeSchedule.StartStatus.IsNew && changeSchedule.LoadSpan.StartStatus.LoadProperties)
		    {
                ChangeStatusService.Fill(changeSchedule.StartStatus);	    
		    }
		
		    if (changeSchedule.LoadSpan.CloseStatus.State == LoadSpanState.Loaded && !changeSchedule.CloseStatus.IsNew && changeSchedule.LoadSpan.CloseStatus.LoadProperties)
		    {
                ChangeStatusService.Fill(changeSchedule.CloseStatus);	    
		    }
		
			return changeSchedule;
		}
		
		
		internal static void Fill(ChangeSchedule changeSchedule)
		{
			ValidateEntity(changeSchedule, "changeSchedule");
			
			// Without LoadProperties, no provider is opened and the schedule is left as is.
			if (changeSchedule.LoadSpan.LoadProperties)
			{
				using(ChangeScheduleProvider provider = new ChangeScheduleProvider())
				{
					provider.Fill(changeSchedule);
				}
			}
		}

		
		public static void Save(ChangeSchedule changeSchedule)
		{
			ValidateEntity(changeSchedule, "changeSchedule", false);

			// If none of the properties have been changed, then just return
            if (!changeSchedule.LoadSpan.IsDirty) {
			    return;
			}
			
			// These required-field checks apply only to new schedules: each field must have been
			// assigned, so its state is Dirty; an existing schedule can be updated without
			// touching them.
			if (changeSchedule.IsNew && changeSchedule.LoadSpan.StartDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeSchedule.StartDate");
			}	
			
            if (changeSchedule.IsNew && changeSchedule.LoadSpan.ScheduleType.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "ScheduleType");
			}	
			
            if (changeSchedule.IsNew && changeSchedule.LoadSpan.BaseChange.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "BaseChange");
			}	
			
            if (changeSchedule.IsNew && changeSchedule.LoadSpan.StartStatus.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "StartStatus");
			}	
			
			try
			{
                TransactionManager.BeginTransaction();

				ChangeAuditHistory auditHistory = new ChangeAuditHistory();
				// Both flags are set before BaseChange.Number is read on the next line and before
				// the audit is built from the schedule.
				changeSchedule.BaseChange.LoadSpan.Number.Load = true;
				changeSchedule.CloseStatus.LoadSpan.Label.Load = true;
				
				auditHistory.ChangeNumber = changeSchedule.BaseChange.Number;
				
				SupportRepresentativeLoadSpan representativeLoadSpan = new SupportRepresentativeLoadSpan(false);
				representativeLoadSpan.DisplayName.Load = true;
				
				// If looking up the current representative throws for any reason, the audit owner
				// falls back to a blank SupportRepresentative so the audit entry is still written.
				try
				{
				    auditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, representativeLoadSpan);
				}
				catch
				{
				    auditHistory.Owner = new SupportRepresentative();
				}

				auditHistory.CreatedDate = DateTime.Now;

				// Custom display properties are refreshed before AuditService.Audit reads the
				// schedule, and the audit row is saved before the schedule itself is written.
				changeSchedule.LoadSpan.UpdateCustomDisplayPropertiesForAudit();
				
				auditHistory.Entry = AuditService.Audit(changeSchedule);
				ChangeAuditHistoryService.Save(auditHistory);

			    using(ChangeScheduleProvider provider = new ChangeScheduleProvider())
			    {
				    if (changeSchedule.IsNew)
				    {
					    provider.Insert(changeSchedule);
				    }
				    else 
				    {
					    provider.Update(changeSchedule);
				    }
			    }
				
				// Commit is reached only after both the audit save and the schedule write return
				// without throwing.
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				if (TransactionManager.InTransaction)
				{
					// A DuplicateEntryException rolls back without passing the exception, while
					// any other exception is handed to Rollback; either way the original exception
					// is rethrown and the dirty states stay as they were.
					if (ex is DuplicateEntryException)
					{
						TransactionManager.ActiveTransaction.Rollback();
					}
					else
					{
						TransactionManager.ActiveTransaction.Rollback(ex);
					}
				}
				
				throw;
			}
			
			// Update the LoadSpan statuses so the object can be saved again without
			// requireldy having an new or modified instance fetched from the database
		    UpdateDirtyLoadSpanStatuses(changeSchedule.LoadSpan);
		}
		
		/// <summary>
		/// Unlike Get, this lookup takes no identifier, passes the change straight to the provider,
		/// and fills only BaseChange and StartStatus; CloseStatus is returned as the provider
		/// loaded it.
		/// </summary>
		public static ChangeSchedule GetScheduleForChange(ChangeScheduleLoadSpan loadSpan, Change change)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");			
						
			ChangeSchedule changeSchedule = null;
			
			using(ChangeScheduleProvider provider = new ChangeScheduleProvider())
			{
				changeSchedule = provider.GetScheduleForChange(loadSpan, change);
			}

		    if (changeSchedule.LoadSpan.BaseChange.State == LoadSpanState.Loaded && !changeSchedule.BaseChange.IsNew && changeSchedule.LoadSpan.BaseChange.LoadProperties)
		    {
                ChangeService.Fill(changeSchedule.BaseChange);	    
		    }
		
		    if (changeSchedule.LoadSpan.StartStatus.State == LoadSpanState.Loaded && !changeSchedule.StartStatus.IsNew && changeSchedule.LoadSpan.StartStatus.LoadProperties)
		    {
                ChangeStatusService.Fill(changeSchedule.StartStatus);	    
		    }
		
			return changeSchedule;
		}
		
		
		/// <summary>
		/// Same shape as GetScheduleForChange, but asks the provider for the schedule by its base
		/// change.
		/// </summary>
		public static ChangeSchedule GetScheduleForBaseChange(ChangeScheduleLoadSpan loadSpan, Change change)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");			
						
			ChangeSchedule changeSchedule = null;
			
			using(ChangeScheduleProvider provider = new ChangeScheduleProvider())
			{
				changeSchedule = provider.GetScheduleForBaseChange(loadSpan, change);
			}

		    if (changeSchedule.LoadSpan.BaseChange.State == LoadSpanState.Loaded && !changeSchedule.BaseChange.IsNew && changeSchedule.LoadSpan.BaseChange.LoadProperties)
		    {
                ChangeService.Fill(changeSchedule.BaseChange);	    
		    }
		
		    if (changeSchedule.LoadSpan.StartStatus.State == LoadSpanState.Loaded && !changeSchedule.StartStatus.IsNew && changeSchedule.LoadSpan.StartStatus.LoadProperties)
		    {
                ChangeStatusService.Fill(changeSchedule.StartStatus);	    
		    }
		
			return changeSchedule;
		}

		public static void Delete(ChangeSchedule changeSchedule)
		{
			ValidateEntity(changeSchedule, "changeSchedule");
					
			using (ChangeScheduleProvider provider = new ChangeScheduleProvider())
			{
				provider.Delete(changeSchedule);
			}
		}
		
		
		#endregion

	}
}
