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
	/// A typed service class for working with instances of the <see cref="EmailMessageCondition"/> class. Consumers of the libraries
	/// should use this class when retrieving, inserting, updating, saving and deleting instances of
	/// <see cref="EmailMessageCondition"/>.
	/// </summary>
	/// <remarks>
	/// This is a service class used to work with EmailMessageCondition objects.
	/// </remarks>
	public class EmailMessageConditionService : ServiceBase
	{
		#region Constructor(s) ====================================
    
		/// <summary>
		/// Prevents direct instantiation of the <see cref="EmailMessageConditionService"/>. You should directly call
		/// this class shared "Get", and "Save" methods.
		/// </summary>
		private EmailMessageConditionService() { }

		#endregion
	
	
		#region Get Methods (retrieval) ===========================
		/// <summary>
		/// Retrieves an instance of the <see cref="EmailMessageCondition"/> class by the specified
		/// identifier/lookup keys. The load span will be loaded according to the specified
		/// <see cref="EmailMessageConditionLoadSpan"/> object.
		/// </summary>
		/// <param name="identifier">The identifier of the object to be retrieved.</param>
		/// <param name="loadSpan">The <see cref="EmailMessageConditionLoadSpan"/> which specifies which properties of the object should be loaded.</param>
		/// <remarks>
		/// <note type="note">Load spans are used to control which properties of an object are loaded when working with various layers of an application.
		/// Using an AutoForm object via a web page is ideal for using a load span over the data layer.</note>
		/// Use a load span for all retrieval operations against the database.
		/// When using Update, Save, or Delete operations whole entity objects are passed utilizing it's 
		/// corresponding load span.
		/// For more on load spans see the <see cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan">related class</see> and 
		/// <see cref="Fenvolia.Data.Access.LoadSpans.LoadSpanBase">Add LoadSpan Documentation (wiki link).</see>
		/// </remarks>
		/// <returns>Returns an instance of <see cref="EmailMessageCondition"/>.</returns>
		public static EmailMessageCondition Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan loadSpan)
		{
			// parameter validations
			ValidateIdentifier(identifier);
			// Validation runs before the provider opens, so a failing argument never touches the
			// data store.
			ValidateLoadSpan(loadSpan, "loadSpan");

			EmailMessageCondition emailMessageCondition = null;
			using(Fenvolia.cSupport.Providers.EmailMessageConditionProvider emailMessageConditionProvider = new Fenvolia.cSupport.Providers.EmailMessageConditionProvider())
			{
				// No composed collections are loaded here; the condition is returned exactly as
				// the provider built it.
				emailMessageCondition = emailMessageConditionProvider.Get(identifier, loadSpan);			
			}

			// return the object
			return emailMessageCondition;
		}
		#endregion
		
		#region Supporting Methods (Fill)==========================
		
		/// <summary>
		/// Populates an existing instance of <see cref="EmailMessageCondition"/> with
		/// information retrieved from the data store. This method uses the existing <see cref="EmailMessageConditionLoadSpan"/>
		/// to determine which properties to load.
		/// </summary>
		/// <remarks>
		/// This method differs from the <see cref="Get"/> methods in that it requires a preexisting
		/// <see cref="EmailMessageCondition"/> instance. This method should only be used after obtaining an instance of
		/// <see cref="EmailMessageCondition"/> via some other means such as deserializing an object,
		/// or when using more advanced architectural patterns such as Lazy Loading.
		/// <note type="tip">For more information on properties, go the class and method level documentation
		/// for this class and review the <see cref="EmailMessageCondition"/> class documentation.</note>
		/// </remarks>
		/// <param name="emailMessageCondition">The <see cref="EmailMessageCondition"/> to populate. The 
		/// <see cref="EmailMessageConditionLoadSpan"/> object of this instance is used and respected when retrieving the
		/// information from the data store.</param>
		internal static void Fill(EmailMessageCondition emailMessageCondition)
		{
			// parameter validations
			ValidateEntity(emailMessageCondition, "emailMessageCondition");
			
			// With LoadProperties off, nothing is read and the entity keeps its current values.
			if (emailMessageCondition.LoadSpan.LoadProperties == false)
			{
				return;
			}
						
			using(EmailMessageConditionProvider provider = new EmailMessageConditionProvider())
			{
				provider.Fill( emailMessageCondition );
			}
		}
		#endregion
		
		#region Save Methods ======================================
		
		/// <summary>
		/// Ensures the <see cref="EmailMessageCondition"/> instance is valid, then either inserts or updates
		/// the information in the data store based on whether the <see cref="EmailMessageCondition"/> 
		/// instance is new or preexisting.
		/// </summary>
		/// <remarks>
		/// <note type="tip">To determine whether or not the instance is new,
		/// it checks the identifier/lookup keys against their initialized state. (They are initialized to -1)</note>
		/// </remarks>
		/// <exception cref="ArgumentException">Thrown when required values have not been specified on the instance.</exception>
		/// <exception cref="DuplicateEntryException">Thrown when the instance is attempting to be saved while
		/// having duplicate information.</exception>
		/// <param name="emailMessageCondition">The <see cref="EmailMessageCondition"/> instance to save.</param>
		public static void Save(EmailMessageCondition emailMessageCondition)
		{
			// parameter validations
			ValidateEntity(emailMessageCondition, "emailMessageCondition", false);
			
			// replaces original SPROC --------------
			// update_email_message_conditions
			
			if (emailMessageCondition.LoadSpan.IsDirty == false)
			{
				// Nothing changed, so there is no validation and no write, and the load span
				// statuses are left as they are.
				return;
			}
			
			// determine if we need to check for duplicate entries
			// this is necessary if this is a new object or
			// if any of the unique fields were changed
			bool checkForDuplicates = emailMessageCondition.IsNew;
			// this will point to a "duplicate" (and is only populated if necessary)
			EmailMessageCondition duplicateEmailMessageCondition = null;
			
			
			// validate entity fields

			// -- Value

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.Value.State != LoadSpanState.Dirty)
			{
				// A new condition must have every required field assigned, which shows as a Dirty
				// span. An existing one is checked only on the fields that changed.
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageCondition.Value");
			}
			
			if (emailMessageCondition.LoadSpan.Value.State == LoadSpanState.Dirty)
			{
				// Null and empty raise different exception types, so callers can tell an unset
				// value from a blank one.
				if (emailMessageCondition.Value == null)
				{
					throw new ArgumentNullException("emailMessageCondition.Value", "The parameter cannot be null.");
				}
				
				if (emailMessageCondition.Value == string.Empty)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.Value", emailMessageCondition.Value, "The value is not valid.");
				}
			}
			
			// is this a lookup key?
			if (emailMessageCondition.LoadSpan.Value.State == LoadSpanState.Dirty)
			{
				// Value is one of the four lookup key fields, with RuleID, Field and Matching.
				// Changing any of them forces the duplicate check, even on update.
				checkForDuplicates = true;
			}

			// -- Position

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.Position.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageCondition.Position");
			}
			
			if (emailMessageCondition.LoadSpan.Position.State == LoadSpanState.Dirty)
			{
				// Only 0 and 1 are accepted for Position.
				if (emailMessageCondition.Position < 0 || emailMessageCondition.Position > 1)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.Position", emailMessageCondition.Position, "The value is not valid.");
				}
			}
			
			// -- Ordering

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.Ordering.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageCondition.Ordering");
			}
			
			if (emailMessageCondition.LoadSpan.Ordering.State == LoadSpanState.Dirty)
			{
				// Ordering starts at 1; zero and negatives are rejected.
				if (emailMessageCondition.Ordering <= 0)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.Ordering", emailMessageCondition.Ordering, "The value is not valid.");
				}
			}
			
			// -- RuleID

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.RuleID.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageCondition.RuleID");
			}
			
			if (emailMessageCondition.LoadSpan.RuleID.State == LoadSpanState.Dirty)
			{
				// RuleID must be positive. When a rule saves its conditions, it assigns its
				// Identifier here just before calling Save.
				if (emailMessageCondition.RuleID <= 0)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.RuleID", emailMessageCondition.RuleID, "The value is not valid.");
				}
			}
			
			// is this a lookup key?
			if (emailMessageCondition.LoadSpan.RuleID.State == LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			// -- Field

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.Field.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Field");
			}
			
			// -1 is the unassigned default, so a Dirty field still holding it is rejected. Any
			// other value, negatives included, passes.
			if (emailMessageCondition.LoadSpan.Field.State == LoadSpanState.Dirty)
			{
				// do not match default
				if (emailMessageCondition.Field == -1)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.Field", emailMessageCondition.Field, "The value is not valid.");
				}
			}
			
			// is this a lookup key?
			if (emailMessageCondition.LoadSpan.Field.State == LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			// -- Matching

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.Matching.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Matching");
			}
			
			if (emailMessageCondition.LoadSpan.Matching.State == LoadSpanState.Dirty)
			{
				// do not match default
				if (emailMessageCondition.Matching == -1)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.Matching", emailMessageCondition.Matching, "The value is not valid.");
				}
			}
			
			// is this a lookup key?
			if (emailMessageCondition.LoadSpan.Matching.State == LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			// -- Search

			// field is required
			if (emailMessageCondition.IsNew && emailMessageCondition.LoadSpan.Search.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Search");
			}
			
			// Search follows the same -1 rule but is not part of the lookup key, so changing it
			// alone does not trigger the duplicate check.
			if (emailMessageCondition.LoadSpan.Search.State == LoadSpanState.Dirty)
			{
				// do not match default
				if (emailMessageCondition.Search == -1)
				{
					throw new ArgumentOutOfRangeException("emailMessageCondition.Search", emailMessageCondition.Search, "The value is not valid.");
				}
			}

			// is the provided entity valid at this point?  
			using (EmailMessageConditionProvider provider = new EmailMessageConditionProvider())
			{
				// check for duplicate entries
				if (checkForDuplicates)
				{
					// set dirty spans to load
					// used in composition of load span 
					// that will search for duplicates
					emailMessageCondition.LoadSpan.Value.Load = true;
					// Flags the key fields on the entity's own span so the lookup compares Value,
					// RuleID, Field and Matching. The separate span passed with it is built with
					// false.
					emailMessageCondition.LoadSpan.RuleID.Load = true;
					emailMessageCondition.LoadSpan.Field.Load = true;
					emailMessageCondition.LoadSpan.Matching.Load = true;

					// get load span with only essential
					// fields loaded for unique checking
					Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan loadSpan =
						new Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan(false); 
					
					// try to retreive a "duplicate" entity
					duplicateEmailMessageCondition = provider.GetDuplicateEntity(emailMessageCondition, loadSpan);
				}

				// if a duplicate has been found we cannot save this entity
				// because it will violate a lookup key constraint
				if (duplicateEmailMessageCondition != null)
				{
					// Any row found with the same key blocks the save, and the exception carries
					// the four key values for the caller.
					DuplicateEntryException exception
						= new DuplicateEntryException("Duplicate entry found.");

					exception.Parameters.Add("Value", emailMessageCondition.Value.ToString());
					exception.Parameters.Add("RuleID", emailMessageCondition.RuleID.ToString());
					exception.Parameters.Add("Field", emailMessageCondition.Field.ToString());
					exception.Parameters.Add("Matching", emailMessageCondition.Matching.ToString());
				
					// throw the exception
					throw exception;
				}
			
				// Save the object to persistent storage
				// execute either an Insert or Update operation
				if (emailMessageCondition.IsNew)
				{
					// IsNew picks Insert or Update; the doc above says new instances start with
					// identifiers of -1.
					provider.Insert(emailMessageCondition);
				}
				else
				{
					provider.Update(emailMessageCondition);
				}
			}
			
			// update the loadspans
			UpdateDirtyLoadSpanStatuses(emailMessageCondition.LoadSpan);
		}
      
		#endregion
	
	
		#region Delete Methods ====================================
    
		/// <summary>
		/// Removes the information represented by the given <see cref="EmailMessageCondition"/> instance
		/// from the data store, if it exists there.
		/// </summary>
		/// <param name="emailMessageCondition">The <see cref="EmailMessageCondition"/> that is to be deleted.</param>
		public static void Delete(EmailMessageCondition emailMessageCondition)
		{
			// parameter validations
			ValidateEntity(emailMessageCondition, "emailMessageCondition");
		
			using(EmailMessageConditionProvider emailMessageConditionProvider = new EmailMessageConditionProvider())
			{
				// Only this condition row is removed; the parent rule and the orderings of its
				// siblings are left unchanged.
				emailMessageConditionProvider.Delete(emailMessageCondition);
			}
		}

		#endregion
	
	}
}
