using System;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using FenvoliaCommon=Fenvolia;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// A typed service class for working with instances of the <see cref="EventLogEntry"/> class. Consumers of the libraries
	/// should use this class when retrieving, inserting, updating, saving and deleting instances of
	/// <see cref="EventLogEntry"/>.
	/// </summary>
	/// <remarks>
	/// This is a service class used to work with EventLogEntry objects.
	/// </remarks>
	public class EventLogEntryService : ServiceBase
	{
		#region Constructor(s) ====================================
    
		/// <summary>
		/// Prevents direct instantiation of the <see cref="EventLogEntryService"/>. You should directly call
		/// this class shared "Get", and "Save" methods.
		/// </summary>
		private EventLogEntryService() { }

		#endregion
	
	
		#region Get Methods (retrieval) ===========================
		/// <summary>
		/// Retrieves an instance of the <see cref="EventLogEntry"/> class by the specified
		/// identifier/lookup keys. The load span will be loaded according to the specified
		/// <see cref="EventLogEntryLoadSpan"/> object.
		/// </summary>
		/// <param name="identifier">The identifier of the object to be retrieved.</param>
		/// <param name="loadSpan">The <see cref="EventLogEntryLoadSpan"/> which specifies which properties of the object should be loaded.</param>
		/// <remarks>
		/// <note type="note">Load spans are used to control which properties of an object are loaded when working with various layers of an application.
		/// Using an AutoForm object via a web page is ideal for using a load span over the data layer.</note>
		/// Use a load span for all retrieval operations against the database.
		/// When using Update, Save, or Delete operations whole entity objects are passed utilizing it's 
		/// corresponding load span.
		/// For more on load spans see the <see cref="Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan">related class</see> and 
		/// <see cref="Fenvolia.Data.Access.LoadSpans.LoadSpanBase">Add LoadSpan Documentation (wiki link).</see>
		/// </remarks>
		/// <returns>Returns an instance of <see cref="EventLogEntry"/>.</returns>
		public static EventLogEntry Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan loadSpan)
		{
			// parameter validations
			ValidateIdentifier(identifier);
			// Validation runs before the provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");

			EventLogEntry eventLogEntry = null;
			using(Fenvolia.cSupport.Providers.EventLogEntryProvider eventLogEntryProvider = new Fenvolia.cSupport.Providers.EventLogEntryProvider())
			{
				// The entry is returned as the provider built it, with no further fill.
				eventLogEntry = eventLogEntryProvider.Get(identifier, loadSpan);			
			}

			// return the object
			return eventLogEntry;
		}
		#endregion
		
		#region Supporting Methods (Fill)==========================
		
		/// <summary>
		/// Populates an existing instance of <see cref="EventLogEntry"/> with
		/// information retrieved from the data store. This method uses the existing <see cref="EventLogEntryLoadSpan"/>
		/// to determine which properties to load.
		/// </summary>
		/// <remarks>
		/// This method differs from the <see cref="Get"/> methods in that it requires a preexisting
		/// <see cref="EventLogEntry"/> instance. This method should only be used after obtaining an instance of
		/// <see cref="EventLogEntry"/> via some other means such as deserializing an object,
		/// or when using more advanced architectural patterns such as Lazy Loading.
		/// <note type="tip">For more information on properties, go the class and method level documentation
		/// for this class and review the <see cref="EventLogEntry"/> class documentation.</note>
		/// </remarks>
		/// <param name="eventLogEntry">The <see cref="EventLogEntry"/> to populate. The 
		/// <see cref="EventLogEntryLoadSpan"/> object of this instance is used and respected when retrieving the
		/// information from the data store.</param>
		internal static void Fill(EventLogEntry eventLogEntry)
		{
			// parameter validations
			ValidateEntity(eventLogEntry, "eventLogEntry");
			
			// With LoadProperties off, nothing is read and the entry keeps its values.
			if (eventLogEntry.LoadSpan.LoadProperties == false)
			{
				return;
			}
						
			using(EventLogEntryProvider provider = new EventLogEntryProvider())
			{
				provider.Fill( eventLogEntry );
			}
		}
		#endregion
		
		#region Save Methods ======================================
		
		/// <summary>
		/// Ensures the <see cref="EventLogEntry"/> instance is valid, then either inserts or updates
		/// the information in the data store based on whether the <see cref="EventLogEntry"/> 
		/// instance is new or preexisting.
		/// </summary>
		/// <remarks>
		/// <note type="tip">To determine whether or not the instance is new,
		/// it checks the identifier/lookup keys against their initialized state. (They are initialized to -1)</note>
		/// </remarks>
		/// <exception cref="ArgumentException">Thrown when required values have not been specified on the instance.</exception>
		/// <exception cref="DuplicateEntryException">Thrown when the instance is attempting to be saved while
		/// having duplicate information.</exception>
		/// <param name="eventLogEntry">The <see cref="EventLogEntry"/> instance to save.</param>
		public static void Save(EventLogEntry eventLogEntry)
		{
			// parameter validations
			ValidateEntity(eventLogEntry, "eventLogEntry", false);
			
			// replaces original SPROC --------------
			// update_event_log_entries
			
			if (eventLogEntry.LoadSpan.IsDirty == false)
			{
				// An unchanged entry is neither validated nor written.
				return;
			}

			// validate entity fields

			// -- Date

			// field is required
			if (eventLogEntry.IsNew && eventLogEntry.LoadSpan.Date.State != LoadSpanState.Dirty)
			{
				// Date, Type, Source and Entry must all be assigned on insert; on update only the
				// changed fields are checked.
				throw new ArgumentException("The field is required and must be assigned a value.", "eventLogEntry.Date");
			}
			
			if (eventLogEntry.LoadSpan.Date.State == LoadSpanState.Dirty)
			{
				// MinValue and MaxValue count as unset dates and are rejected; any other date
				// passes.
				if (eventLogEntry.Date == DateTime.MinValue || eventLogEntry.Date == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("eventLogEntry.Date", eventLogEntry.Date, "The value is not valid.");
				}
			}
			// -- Type

			// field is required
			if (eventLogEntry.IsNew && eventLogEntry.LoadSpan.Type.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "eventLogEntry.Type");
			}
			
			if (eventLogEntry.LoadSpan.Type.State == LoadSpanState.Dirty)
			{
				// Null and empty raise different exception types, the same as for Source and Entry
				// below.
				if (eventLogEntry.Type == null)
				{
					throw new ArgumentNullException("eventLogEntry.Type", "The parameter cannot be null.");
				}
				
				if (eventLogEntry.Type == string.Empty)
				{
					throw new ArgumentOutOfRangeException("eventLogEntry.Type", eventLogEntry.Type, "The value is not valid.");
				}
			}


			// -- Source

			// field is required
			if (eventLogEntry.IsNew && eventLogEntry.LoadSpan.Source.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "eventLogEntry.Source");
			}
			
			if (eventLogEntry.LoadSpan.Source.State == LoadSpanState.Dirty)
			{
				if (eventLogEntry.Source == null)
				{
					throw new ArgumentNullException("eventLogEntry.Source", "The parameter cannot be null.");
				}
				
				if (eventLogEntry.Source == string.Empty)
				{
					throw new ArgumentOutOfRangeException("eventLogEntry.Source", eventLogEntry.Source, "The value is not valid.");
				}
			}


			// -- Entry

			// field is required
			if (eventLogEntry.IsNew && eventLogEntry.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "eventLogEntry.Entry");
			}
			
			if (eventLogEntry.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (eventLogEntry.Entry == null)
				{
					throw new ArgumentNullException("eventLogEntry.Entry", "The parameter cannot be null.");
				}
				
				if (eventLogEntry.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("eventLogEntry.Entry", eventLogEntry.Entry, "The value is not valid.");
				}
			}


			// is the provided entity valid at this point?  
			using (EventLogEntryProvider provider = new EventLogEntryProvider())
			{
				
				// Save the object to persistent storage
				// execute either an Insert or Update operation
				if (eventLogEntry.IsNew)
				{
					// No lookup key check runs for event log entries, so a valid entry goes
					// straight to Insert or Update. Dirty span statuses are updated only after the
					// write.
					provider.Insert(eventLogEntry);
				}
				else
				{
					provider.Update(eventLogEntry);
				}
			}
			
			// update the loadspans
			UpdateDirtyLoadSpanStatuses(eventLogEntry.LoadSpan);
		}

		#endregion
	
	
		#region Delete Methods ====================================
    
		/// <summary>
		/// Removes the information represented by the given <see cref="EventLogEntry"/> instance
		/// from the data store, if it exists there.
		/// </summary>
		/// <param name="eventLogEntry">The <see cref="EventLogEntry"/> that is to be deleted.</param>
		public static void Delete(EventLogEntry eventLogEntry)
		{
			// parameter validations
			ValidateEntity(eventLogEntry, "eventLogEntry");
		
			using(EventLogEntryProvider eventLogEntryProvider = new EventLogEntryProvider())
			{
				// Only this single entry is removed, and the call is not wrapped in a transaction.
				eventLogEntryProvider.Delete(eventLogEntry);
			}
		}

		#endregion

		#region Purge Methods ======================================
		/// <summary>
		/// Purge all records that are older than the purgeDate
		/// </summary>
		/// <param name="purgeDate">earliest record to keep</param>
		public static void AutoPurge(DateTime purgeDate)
		{
			// purgeDate is passed through unchecked. Per the doc above, records older than it are
			// removed and later ones are kept.
			using(EventLogEntryProvider eventLogEntryProvider = new EventLogEntryProvider())
			{
				eventLogEntryProvider.AutoPurge(purgeDate);
			}
		}

		/// <summary>
		/// Remove all records
		/// </summary>
		public static void Purge()
		{
			using(EventLogEntryProvider eventLogEntryProvider = new EventLogEntryProvider())
			{
				// Removes every record with no date filter; use AutoPurge to keep recent entries.
				eventLogEntryProvider.Purge();
			}
		}
		#endregion	
	}
}
