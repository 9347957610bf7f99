/*
 * Validates problem audit entries and persists them through ProblemAuditHistoryProvider, opening
 * one provider per call. Get also fills the loaded Owner through SupportRepresentativeService.Fill
 * when the span asks for its properties. Save requires CreatedDate, Entry and ProblemNumber on new
 * entries. It rejects null or empty text for Entry and ProblemNumber whenever they changed, then
 * inserts or updates and marks the dirty parts.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	public class ProblemAuditHistoryService : ServiceBase
	{
		private ProblemAuditHistoryService() { }
		
		public static ProblemAuditHistory Get(int identifier, ProblemAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ProblemAuditHistory problemAuditHistory = null;

			using(ProblemAuditHistoryProvider problemAuditHistoryProvider = new ProblemAuditHistoryProvider())
			{
				problemAuditHistory = problemAuditHistoryProvider.Get(identifier, loadSpan);
			}

			// Skipped for an owner that was not loaded, is new, or whose properties were not
			// requested.
			if((problemAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded) && !problemAuditHistory.Owner.IsNew && problemAuditHistory.LoadSpan.Owner.LoadProperties)
				SupportRepresentativeService.Fill(problemAuditHistory.Owner);
			
			return problemAuditHistory;
		}
		
		internal static void Fill(ProblemAuditHistory problemAuditHistory)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory");

			// Goes to the provider only when the span asks for properties.
			if(problemAuditHistory.LoadSpan.LoadProperties)
			{
				using(ProblemAuditHistoryProvider problemAuditHistoryProvider = new ProblemAuditHistoryProvider())
				{
					problemAuditHistoryProvider.Fill(problemAuditHistory);
				}
			}
		}
		
		public static void Save(ProblemAuditHistory problemAuditHistory)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory", false);

			// An unchanged entry returns before any check.
			if(!problemAuditHistory.LoadSpan.IsDirty)
				return;
			
			// CreatedDate must be assigned on new entries, but its value is not checked.
			if(problemAuditHistory.IsNew && (problemAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "problemAuditHistory.CreatedDate");
			
			
			if(problemAuditHistory.IsNew && (problemAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "problemAuditHistory.Entry");
			
			// For example, an existing entry whose Entry was changed to an empty string fails here
			// with ArgumentOutOfRangeException, even though the required checks above are skipped
			// for it.
			if(problemAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if(problemAuditHistory.Entry == null)
					throw new ArgumentNullException("problemAuditHistory.Entry", "The parameter cannot be null.");
				
				if(problemAuditHistory.Entry == String.Empty)
					throw new ArgumentOutOfRangeException("problemAuditHistory.Entry", problemAuditHistory.Entry, "The value is not valid.");
			}

			
			if(problemAuditHistory.IsNew && (problemAuditHistory.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "problemAuditHistory.ProblemNumber");
			
			// ProblemNumber is compared as text, so it gets the same null and empty checks as
			// Entry.
			if(problemAuditHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
			{
				if(problemAuditHistory.ProblemNumber == null)
					throw new ArgumentNullException("problemAuditHistory.ProblemNumber", "The parameter cannot be null.");
				
				if(problemAuditHistory.ProblemNumber == String.Empty)
					throw new ArgumentOutOfRangeException("problemAuditHistory.ProblemNumber", problemAuditHistory.ProblemNumber, "The value is not valid.");
			}
			

			using(ProblemAuditHistoryProvider problemAuditHistoryProvider = new ProblemAuditHistoryProvider())
			{
				if(problemAuditHistory.IsNew)
					problemAuditHistoryProvider.Insert(problemAuditHistory);
				else
					problemAuditHistoryProvider.Update(problemAuditHistory);
			}

			// Reached only after Insert or Update returned.
			UpdateDirtyLoadSpanStatuses(problemAuditHistory.LoadSpan);
		}

		public static void Delete(ProblemAuditHistory problemAuditHistory)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory");
			
			using(ProblemAuditHistoryProvider problemAuditHistoryProvider = new ProblemAuditHistoryProvider())
			{
				// Deletes directly; provider exceptions are not caught.
				problemAuditHistoryProvider.Delete(problemAuditHistory);
			}
		}
	}
}
