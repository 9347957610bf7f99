using System;
using System.Data;

using Fenvolia.Data;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;

namespace Fenvolia.cSupport.Services
{
	#region ProblemStatusService

	/// <summary>
	/// Provides generated pass-through methods and developer extensible override methods for working with <see cref="ProblemStatus"/> records.
	/// </summary>
	public class ProblemStatusService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemStatusService"/> class.
		/// </summary>
		/// <remarks>
		/// Prevents the creation of an instance of this class.
		/// </remarks>
		private ProblemStatusService()
		{
		}

		#endregion

		#region Load Override Methods

		#endregion

		#region Fill Override Methods

		#endregion

		#region Save Override Methods

		#endregion

		#region Delete Override Methods

		#endregion

		#region Pass-through Methods

		/// <summary>
		/// Gets an instance of <see cref="ProblemStatus"/> populated with information stored in the data source.
		/// </summary>
		/// <param name="identifier">A value that uniquely identifies the fenvoLia.cSupport.Entities.ProblemStatus record.</param>
		/// <param name="loadSpan">A <see cref="ProblemStatusLoadSpan"/> enumeration that identifies what to load for <see cref="ProblemStatus"/>.</param>
		/// <returns>An instance of <see cref="ProblemStatus"/> populated with information stored in the data source.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="identifier"/> is less than <see cref="int.MinValue"/> or greater than <see cref="int.MaxValue"/>.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="loadSpan"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This will instantiate an instance of <see cref="ProblemStatus"/> from the applicable data source and load 
		/// properties as specified by the <paramref name="loadSpan"/> parameter. If the <paramref name="loadSpan"/> is set to 
		/// load lazy-loading properties, no data will be loaded from the data source for those properties and they will be 
		/// automatically loaded in the instance of <see cref="ProblemStatus"/> the first time it is accessed.</para>
		/// </remarks>
		public static Fenvolia.cSupport.Entities.ProblemStatus Get(int identifier, ProblemStatusLoadSpan loadSpan)
		{
			// Arguments are checked before a provider is created, so invalid input never reaches
			// the data source.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ProblemStatus problemStatus = null;

			// The provider is disposed before the method returns, including when Get throws.
			using (ProblemStatusProvider problemStatusProvider = new ProblemStatusProvider())
			{
				problemStatus = problemStatusProvider.Get(identifier, loadSpan);
			}

			return problemStatus;
		}

		/// <summary>
		/// Fills the provided <paramref name="problemStatus"/> with information stored in the data source.
		/// </summary>
		/// <param name="problemStatus">The <see cref="ProblemStatus"/> to fill.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="problemStatus"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method pass-through will populate an existing instance of <see cref="ProblemStatus"/> with information 
		/// stored in the data source based on the current <see cref="ProblemStatusLoadSpan"/> for the instance.</para>
		/// </remarks>
		internal static void Fill(Fenvolia.cSupport.Entities.ProblemStatus problemStatus)
		{
			ValidateEntity(problemStatus, "problemStatus");

			// When the load span asks for no properties, Fill does nothing and creates no
			// provider.
			if (problemStatus.LoadSpan.LoadProperties == true)
			{
				using (ProblemStatusProvider problemStatusProvider = new ProblemStatusProvider())
				{
					problemStatusProvider.Fill(problemStatus);
				}
			}
		}

		/// <summary>
		/// Saves the provided instance of <see cref="ProblemStatus"/> to the data source.
		/// </summary>
		/// <param name="problemStatus">The <see cref="ProblemStatus"/> to save.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="problemStatus"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="problemStatus"/> is an invalid <see cref="ProblemStatus"/>.</para>
		/// <para>- or -</para>
		/// <para>A required field is null or contains invalid information.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="DuplicateEntryException">
		/// <para><paramref name="problemStatus"/> is a duplicate of another entry.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="problemStatus"/> cannot be saved because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="problemStatus"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method will validate the <see cref="ProblemStatus"/> and if the settings valid, it will determine whether the 
		/// instance should be inserted or updated in the data source, and, if necessary, will determine the DateCreated and DateUpdated. 
		/// It will also update the LoadSpanState for all properties that were changed to Loaded.</para>
		/// <para>If the <see cref="EntityBase"/>.<see cref="EntityBase.IsNew"/> property of <paramref name="problemStatus"/> is 
		/// <b>false</b> (<b>False</b> in Visual Basic) and no changes have been made, the Save method does nothing. Furthermore, any
		/// properties of <paramref name="problemStatus"/> that have not been loaded before being modified will be loaded by this method 
		/// before it inserts or updates data in the data source.</para>
		/// <para>If an exception is thrown during the save operation, it will be re-thrown to the caller, and the properties of
		/// <paramref name="problemStatus"/> that are marked as dirty will be marked as unknown.</para>
		/// <para>When a duplicate exception is encountered during the save operation, a <see cref="DuplicateEntryException"/>
		/// exception will be re-thrown with a generic duplicate message. To set this message, pass the qualifier into the constructor.</para>
		/// </remarks>
		public static void Save(Fenvolia.cSupport.Entities.ProblemStatus problemStatus)
		{
			ValidateEntity(problemStatus, "problemStatus", false);

			// With nothing dirty there is nothing to write. This also returns for a new instance
			// with no assigned properties, before any required-field check runs.
			if (problemStatus.LoadSpan.IsDirty == false) { return; }

			// New records are always compared for duplicates. Existing ones are compared only when
			// Label, the duplicate key here, changes.
			Boolean forceDuplicateComparison = problemStatus.IsNew;
			Fenvolia.cSupport.Entities.ProblemStatus duplicateEntity = null;

			// For a new status, Label, Position and Type must each have been assigned. "Assigned"
			// means the property's load state is Dirty, not that its value is non-empty.
			if (problemStatus.IsNew == true && problemStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problemStatus.Label");
			}

			// A changed Label on an existing status can collide with another record, so the
			// duplicate comparison runs again.
			if (problemStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				forceDuplicateComparison = true;
			}

			if (problemStatus.IsNew == true && problemStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problemStatus.Position");
			}

			if (problemStatus.IsNew == true && problemStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Type");
			}

			using (ProblemStatusProvider problemStatusProvider = new ProblemStatusProvider())
			{
				if (forceDuplicateComparison == true)
				{
					// Marks Label for loading so the provider compares on its current value.
					problemStatus.LoadSpan.Label.Load = true;

					// The duplicate is tested only for existence, so none of its own properties
					// are loaded.
					ProblemStatusLoadSpan loadSpan = new ProblemStatusLoadSpan(false);
					duplicateEntity = problemStatusProvider.GetDuplicateEntity(problemStatus, loadSpan);
				}

				if (duplicateEntity != null)
				{
					// Carries the colliding Label so callers can report it. Nothing has been
					// written at this point.
					throw new DuplicateEntryException("Duplicate entry found.")
					{
						Parameters =
						{
							{ "Label", problemStatus.Label.ToString() },
						}
					};
				}

				// IsNew alone chooses between insert and update. The provider is disposed after
				// the write whether it succeeds or throws.
				if (problemStatus.IsNew)
				{
					problemStatusProvider.Insert(problemStatus);
				}
				else
				{
					problemStatusProvider.Update(problemStatus);
				}
			}

			// Runs only after a successful write. Moving dirty properties to Loaded makes an
			// immediate second Save return early at the dirty check.
			UpdateDirtyLoadSpanStatuses(problemStatus.LoadSpan);
		}

		/// <summary>
		/// Deletes the <see cref="ProblemStatus"/> from the data source.
		/// </summary>
		/// <param name="problemStatus">The <see cref="ProblemStatus"/> to delete.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="problemStatus"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="problemStatus"/> cannot be deleted because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="problemStatus"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// If a <see cref="ReferentialConstraintException"/> is thrown during the delete operation, it will be re-thrown to the caller.
		/// </remarks>
		public static void Delete(Fenvolia.cSupport.Entities.ProblemStatus problemStatus)
		{
			ValidateEntity(problemStatus, "problemStatus");

			// Forces PendingDeletion to be read from the data source, so the check below uses the
			// stored flag rather than an unloaded default.
			problemStatus.LoadSpan.PendingDeletion.Load = true;

			// The last-of-type rule applies only to a status not yet pending deletion. A status
			// already marked pending skips the count and goes straight to the hard delete.
			if (!problemStatus.PendingDeletion)
			{
				// Loads the statuses of this status's Type with an empty load span, since only
				// their number matters. A count of one or zero refuses the delete: with two
				// statuses of a type, one can go and the other stays.
				if (ProblemStatusCollectionService.Get(new ProblemStatusLoadSpan(false), problemStatus.Type).Count <= 1)
				{
					throw new LastStatusTypeException("Cannot delete the last status of an Problem Status Type");
				}
			}

			using (ProblemStatusProvider problemStatusProvider = new ProblemStatusProvider())
			{
				try
				{
					// A hard delete is tried first. Only a FenvoliaConstraintException turns into
					// the pending-deletion update below; any other exception reaches the caller
					// unchanged.
					problemStatusProvider.Delete(problemStatus);
				}
				catch (Fenvolia.Exceptions.FenvoliaConstraintException)
				{
					// Makes sure PendingDeletion is loaded before choosing. A status already
					// pending deletion is left as it is, and the constraint failure is not
					// rethrown.
					problemStatus.LoadSpan.PendingDeletion.Load = true;

					if (!problemStatus.PendingDeletion)
					{
						// Keeps the caller's load span so it can be restored after the narrow
						// update.
						ProblemStatusLoadSpan previousLoadSpan = problemStatus.LoadSpan;

						//strip off other relations...
						problemStatus.SetLoadSpan(new ProblemStatusLoadSpan(false));

						// With the empty load span in place, assigning PendingDeletion makes it
						// the only dirty property. The update therefore writes that flag alone and
						// leaves the other stored fields and relations as they are.
						problemStatus.PendingDeletion = true;
						// The record stays in the data source, flagged as pending deletion,
						// because the constraint blocked its removal.
						problemStatusProvider.Update(problemStatus);

						// The restored span must show PendingDeletion as loaded, not dirty. The
						// instance then matches what was just stored, and a later Save does not
						// treat the flag as an unsaved change.
						previousLoadSpan.PendingDeletion.Load = true;
						previousLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						// Puts the caller's span back, so properties it had loaded remain
						// available after the delete.
						problemStatus.SetLoadSpan(previousLoadSpan);
					}
				}	
			}
		}

		#endregion
	}

	#endregion

	#region ProblemWorkHistoryService

	/// <summary>
	/// Provides generated pass-through methods and developer extensible override methods for working with <see cref="ProblemWorkHistory"/> records.
	/// </summary>
	public class ProblemWorkHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemWorkHistoryService"/> class.
		/// </summary>
		/// <remarks>
		/// Prevents the creation of an instance of this class.
		/// </remarks>
		private ProblemWorkHistoryService()
		{
		}

		#endregion

		#region Load Override Methods

		#endregion

		#region Fill Override Methods

		#endregion

		#region Save Override Methods

		#endregion

		#region Delete Override Methods

		#endregion

		#region Pass-through Methods

		/// <summary>
		/// Gets an instance of <see cref="ProblemWorkHistory"/> populated with information stored in the data source.
		/// </summary>
		/// <param name="identifier">A value that uniquely identifies the fenvoLia.cSupport.Entities.ProblemWorkHistory record.</param>
		/// <param name="loadSpan">A <see cref="ProblemWorkHistoryLoadSpan"/> enumeration that identifies what to load for <see cref="ProblemWorkHistory"/>.</param>
		/// <returns>An instance of <see cref="ProblemWorkHistory"/> populated with information stored in the data source.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="identifier"/> is less than <see cref="int.MinValue"/> or greater than <see cref="int.MaxValue"/>.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="loadSpan"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This will instantiate an instance of <see cref="ProblemWorkHistory"/> from the applicable data source and load 
		/// properties as specified by the <paramref name="loadSpan"/> parameter. If the <paramref name="loadSpan"/> is set to 
		/// load lazy-loading properties, no data will be loaded from the data source for those properties and they will be 
		/// automatically loaded in the instance of <see cref="ProblemWorkHistory"/> the first time it is accessed.</para>
		/// </remarks>
		public static Fenvolia.cSupport.Entities.ProblemWorkHistory Get(int identifier, ProblemWorkHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ProblemWorkHistory problemWorkHistory = null;

			using (ProblemWorkHistoryProvider problemWorkHistoryProvider = new ProblemWorkHistoryProvider())
			{
				problemWorkHistory = problemWorkHistoryProvider.Get( identifier, loadSpan);
			}

			// The owner is filled only when it was loaded, refers to a stored record, and its own
			// span asks for properties; a new owner has nothing to read. This runs after the
			// entity's provider is disposed, through the owner's own service.
			if (problemWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !problemWorkHistory.Owner.IsNew && problemWorkHistory.LoadSpan.Owner.LoadProperties)
			{
				SupportRepresentativeService.Fill(problemWorkHistory.Owner);
			}

			return problemWorkHistory;
		}

		/// <summary>
		/// Fills the provided <paramref name="problemWorkHistory"/> with information stored in the data source.
		/// </summary>
		/// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory"/> to fill.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="problemWorkHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method pass-through will populate an existing instance of <see cref="ProblemWorkHistory"/> with information 
		/// stored in the data source based on the current <see cref="ProblemWorkHistoryLoadSpan"/> for the instance.</para>
		/// </remarks>
		internal static void Fill(Fenvolia.cSupport.Entities.ProblemWorkHistory problemWorkHistory)
		{
			ValidateEntity(problemWorkHistory, "problemWorkHistory");

			// When the load span asks for no properties, Fill does nothing and creates no
			// provider.
			if (problemWorkHistory.LoadSpan.LoadProperties == true)
			{
				using (ProblemWorkHistoryProvider problemWorkHistoryProvider = new ProblemWorkHistoryProvider())
				{
					problemWorkHistoryProvider.Fill(problemWorkHistory);
				}
			}
		}

		/// <summary>
		/// Saves the provided instance of <see cref="ProblemWorkHistory"/> to the data source.
		/// </summary>
		/// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory"/> to save.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="problemWorkHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="problemWorkHistory"/> is an invalid <see cref="ProblemWorkHistory"/>.</para>
		/// <para>- or -</para>
		/// <para>A required field is null or contains invalid information.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="DuplicateEntryException">
		/// <para><paramref name="problemWorkHistory"/> is a duplicate of another entry.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="problemWorkHistory"/> cannot be saved because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="problemWorkHistory"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method will validate the <see cref="ProblemWorkHistory"/> and if the settings valid, it will determine whether the 
		/// instance should be inserted or updated in the data source, and, if necessary, will determine the DateCreated and DateUpdated. 
		/// It will also update the LoadSpanState for all properties that were changed to Loaded.</para>
		/// <para>If the <see cref="EntityBase"/>.<see cref="EntityBase.IsNew"/> property of <paramref name="problemWorkHistory"/> is 
		/// <b>false</b> (<b>False</b> in Visual Basic) and no changes have been made, the Save method does nothing. Furthermore, any
		/// properties of <paramref name="problemWorkHistory"/> that have not been loaded before being modified will be loaded by this method 
		/// before it inserts or updates data in the data source.</para>
		/// <para>If an exception is thrown during the save operation, it will be re-thrown to the caller, and the properties of
		/// <paramref name="problemWorkHistory"/> that are marked as dirty will be marked as unknown.</para>
		/// <para>When a duplicate exception is encountered during the save operation, a <see cref="DuplicateEntryException"/>
		/// exception will be re-thrown with a generic duplicate message. To set this message, pass the qualifier into the constructor.</para>
		/// </remarks>
		public static void Save(Fenvolia.cSupport.Entities.ProblemWorkHistory problemWorkHistory)
		{
			ValidateEntity(problemWorkHistory, "problemWorkHistory", false);

			if (problemWorkHistory.LoadSpan.IsDirty == false) { return; }

			// For a new work entry, CreatedDate, Entry and ProblemNumber must be assigned.
			// CreatedDate gets no range check here, unlike in the purchase history services.
			if (problemWorkHistory.IsNew == true && problemWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problemWorkHistory.CreatedDate");
			}

			if (problemWorkHistory.IsNew == true && problemWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problemWorkHistory.Entry");
			}

			// Value checks run whenever Entry was assigned, for new and existing entries alike.
			// Null gives ArgumentNullException, an empty string gives ArgumentOutOfRangeException,
			// and a string of spaces passes.
			if (problemWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (problemWorkHistory.Entry == null)
				{
					throw new ArgumentNullException("problemWorkHistory.Entry", "The parameter cannot be null.");
				}
				if (problemWorkHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("problemWorkHistory.Entry", problemWorkHistory.Entry, "The value is not valid.");
				}
			}

			if (problemWorkHistory.IsNew == true && problemWorkHistory.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problemWorkHistory.ProblemNumber");
			}

			// ProblemNumber follows the same rule: null and empty string are rejected whenever it
			// was assigned.
			if (problemWorkHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
			{
				if (problemWorkHistory.ProblemNumber == null)
				{
					throw new ArgumentNullException("problemWorkHistory.ProblemNumber", "The parameter cannot be null.");
				}
				if (problemWorkHistory.ProblemNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("problemWorkHistory.ProblemNumber", problemWorkHistory.ProblemNumber, "The value is not valid.");
				}
			}

			// History entries get no duplicate comparison, so every valid new entry is inserted.
			using (ProblemWorkHistoryProvider problemWorkHistoryProvider = new ProblemWorkHistoryProvider())
			{
				if (problemWorkHistory.IsNew)
				{
					problemWorkHistoryProvider.Insert(problemWorkHistory);
				}
				else
				{
					problemWorkHistoryProvider.Update(problemWorkHistory);
				}
			}

			UpdateDirtyLoadSpanStatuses(problemWorkHistory.LoadSpan);
		}


		/// <summary>
		/// Deletes the <see cref="ProblemWorkHistory"/> from the data source.
		/// </summary>
		/// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory"/> to delete.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="problemWorkHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="problemWorkHistory"/> cannot be deleted because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="problemWorkHistory"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// If a <see cref="ReferentialConstraintException"/> is thrown during the delete operation, it will be re-thrown to the caller.
		/// </remarks>
		public static void Delete(Fenvolia.cSupport.Entities.ProblemWorkHistory problemWorkHistory)
		{
			ValidateEntity(problemWorkHistory, "problemWorkHistory");
			// There is no last-of-type rule and no pending-deletion fallback here. Any provider
			// exception, constraint failures included, reaches the caller.
			using (ProblemWorkHistoryProvider problemWorkHistoryProvider = new ProblemWorkHistoryProvider())
			{
				problemWorkHistoryProvider.Delete(problemWorkHistory);
			}
		}

		#endregion
	}

	#endregion

	#region ProductService

	/// <summary>
	/// Provides generated pass-through methods and developer extensible override methods for working with <see cref="Product"/> records.
	/// </summary>
	public class ProductService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProductService"/> class.
		/// </summary>
		/// <remarks>
		/// Prevents the creation of an instance of this class.
		/// </remarks>
		private ProductService()
		{
		}

		#endregion

		#region Load Override Methods

		#endregion

		#region Fill Override Methods

		#endregion

		#region Save Override Methods

		#endregion

		#region Delete Override Methods

		#endregion

		#region Pass-through Methods

		/// <summary>
		/// Gets an instance of <see cref="Product"/> populated with information stored in the data source.
		/// </summary>
		/// <param name="identifier">A value that uniquely identifies the fenvoLia.cSupport.Entities.Product record.</param>
		/// <param name="loadSpan">A <see cref="ProductLoadSpan"/> enumeration that identifies what to load for <see cref="Product"/>.</param>
		/// <returns>An instance of <see cref="Product"/> populated with information stored in the data source.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="identifier"/> is less than <see cref="int.MinValue"/> or greater than <see cref="int.MaxValue"/>.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="loadSpan"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This will instantiate an instance of <see cref="Product"/> from the applicable data source and load 
		/// properties as specified by the <paramref name="loadSpan"/> parameter. If the <paramref name="loadSpan"/> is set to 
		/// load lazy-loading properties, no data will be loaded from the data source for those properties and they will be 
		/// automatically loaded in the instance of <see cref="Product"/> the first time it is accessed.</para>
		/// </remarks>
		public static Fenvolia.cSupport.Entities.Product Get(int identifier, ProductLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.Product product = null;

			using (ProductProvider productProvider = new ProductProvider())
			{
				product = productProvider.Get( identifier, loadSpan);
			}

			// The asset type is filled only when it was loaded, refers to a stored record, and its
			// own span asks for properties; a new asset type has nothing to read.
			if (product.LoadSpan.AssetType.State == LoadSpanState.Loaded && !product.AssetType.IsNew && product.LoadSpan.AssetType.LoadProperties)
			{
				AssetTypeService.Fill(product.AssetType);
			}

			return product;
		}

		/// <summary>
		/// Fills the provided <paramref name="product"/> with information stored in the data source.
		/// </summary>
		/// <param name="product">The <see cref="Product"/> to fill.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="product"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method pass-through will populate an existing instance of <see cref="Product"/> with information 
		/// stored in the data source based on the current <see cref="ProductLoadSpan"/> for the instance.</para>
		/// </remarks>
		internal static void Fill(Fenvolia.cSupport.Entities.Product product)
		{
			ValidateEntity(product, "product");

			// When the load span asks for no properties, Fill does nothing and creates no
			// provider.
			if (product.LoadSpan.LoadProperties == true)
			{
				using (ProductProvider productProvider = new ProductProvider())
				{
					productProvider.Fill(product);
				}
			}
		}

		/// <summary>
		/// Saves the provided instance of <see cref="Product"/> to the data source.
		/// </summary>
		/// <param name="product">The <see cref="Product"/> to save.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="product"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="product"/> is an invalid <see cref="Product"/>.</para>
		/// <para>- or -</para>
		/// <para>A required field is null or contains invalid information.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="DuplicateEntryException">
		/// <para><paramref name="product"/> is a duplicate of another entry.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="product"/> cannot be saved because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="product"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method will validate the <see cref="Product"/> and if the settings valid, it will determine whether the 
		/// instance should be inserted or updated in the data source, and, if necessary, will determine the DateCreated and DateUpdated. 
		/// It will also update the LoadSpanState for all properties that were changed to Loaded.</para>
		/// <para>If the <see cref="EntityBase"/>.<see cref="EntityBase.IsNew"/> property of <paramref name="product"/> is 
		/// <b>false</b> (<b>False</b> in Visual Basic) and no changes have been made, the Save method does nothing. Furthermore, any
		/// properties of <paramref name="product"/> that have not been loaded before being modified will be loaded by this method 
		/// before it inserts or updates data in the data source.</para>
		/// <para>If an exception is thrown during the save operation, it will be re-thrown to the caller, and the properties of
		/// <paramref name="product"/> that are marked as dirty will be marked as unknown.</para>
		/// <para>When a duplicate exception is encountered during the save operation, a <see cref="DuplicateEntryException"/>
		/// exception will be re-thrown with a generic duplicate message. To set this message, pass the qualifier into the constructor.</para>
		/// </remarks>
		public static void Save(Fenvolia.cSupport.Entities.Product product)
		{
			ValidateEntity(product, "product", false);

			if (product.LoadSpan.IsDirty == false) { return; }

			// New products are always compared for duplicates. Existing ones are compared when
			// Name or AssetType changes, since the two together form the duplicate key.
			Boolean forceDuplicateComparison = product.IsNew;
			Fenvolia.cSupport.Entities.Product duplicateEntity = null;

			// Name is optional for a new product but is still part of the duplicate key.
			if (product.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				forceDuplicateComparison = true;
			}

			// AssetType is required for a new product; Name is not.
			if (product.IsNew == true && product.LoadSpan.AssetType.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "AssetType");
			}

			if (product.LoadSpan.AssetType.State == LoadSpanState.Dirty)
			{
				forceDuplicateComparison = true;
			}

			using (ProductProvider productProvider = new ProductProvider())
			{
				if (forceDuplicateComparison == true)
				{
					// Both key properties are marked for loading, so the comparison uses the full
					// Name and AssetType pair even when only one of them changed.
					product.LoadSpan.Name.Load = true;
					product.LoadSpan.AssetType.Load = true;

					// The duplicate is tested only for existence, so none of its own properties
					// are loaded.
					ProductLoadSpan loadSpan = new ProductLoadSpan(false);
					duplicateEntity = productProvider.GetDuplicateEntity(product, loadSpan);
				}

				if (duplicateEntity != null)
				{
					// Reports both key values. Nothing has been written at this point.
					throw new DuplicateEntryException("Duplicate entry found.")
					{
						Parameters =
						{
							{ "Name", product.Name.ToString() },
							{ "AssetType", product.AssetType.ToString() },
						}
					};
				}

				if (product.IsNew)
				{
					productProvider.Insert(product);
				}
				else
				{
					productProvider.Update(product);
				}
			}

			// Runs only after a successful write, so a repeated Save with no further changes
			// returns at the dirty check.
			UpdateDirtyLoadSpanStatuses(product.LoadSpan);
		}


		/// <summary>
		/// Deletes the <see cref="Product"/> from the data source.
		/// </summary>
		/// <param name="product">The <see cref="Product"/> to delete.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="product"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="product"/> cannot be deleted because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="product"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// If a <see cref="ReferentialConstraintException"/> is thrown during the delete operation, it will be re-thrown to the caller.
		/// </remarks>
		public static void Delete(Fenvolia.cSupport.Entities.Product product)
		{
			ValidateEntity(product, "product");
			// There is no pending-deletion fallback here. Any provider exception, constraint
			// failures included, reaches the caller.
			using (ProductProvider productProvider = new ProductProvider())
			{
				productProvider.Delete(product);
			}
		}

		#endregion
	}

	#endregion

	#region PurchaseApprovalHistoryService

	/// <summary>
	/// Provides generated pass-through methods and developer extensible override methods for working with <see cref="PurchaseApprovalHistory"/> records.
	/// </summary>
	public class PurchaseApprovalHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseApprovalHistoryService"/> class.
		/// </summary>
		/// <remarks>
		/// Prevents the creation of an instance of this class.
		/// </remarks>
		private PurchaseApprovalHistoryService()
		{
		}

		#endregion

		#region Load Override Methods

		#endregion

		#region Fill Override Methods

		#endregion

		#region Save Override Methods

		#endregion

		#region Delete Override Methods

		#endregion

		#region Pass-through Methods

		/// <summary>
		/// Gets an instance of <see cref="PurchaseApprovalHistory"/> populated with information stored in the data source.
		/// </summary>
		/// <param name="identifier">A value that uniquely identifies the fenvoLia.cSupport.Entities.PurchaseApprovalHistory record.</param>
		/// <param name="loadSpan">A <see cref="PurchaseApprovalHistoryLoadSpan"/> enumeration that identifies what to load for <see cref="PurchaseApprovalHistory"/>.</param>
		/// <returns>An instance of <see cref="PurchaseApprovalHistory"/> populated with information stored in the data source.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="identifier"/> is less than <see cref="int.MinValue"/> or greater than <see cref="int.MaxValue"/>.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="loadSpan"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This will instantiate an instance of <see cref="PurchaseApprovalHistory"/> from the applicable data source and load 
		/// properties as specified by the <paramref name="loadSpan"/> parameter. If the <paramref name="loadSpan"/> is set to 
		/// load lazy-loading properties, no data will be loaded from the data source for those properties and they will be 
		/// automatically loaded in the instance of <see cref="PurchaseApprovalHistory"/> the first time it is accessed.</para>
		/// </remarks>
		public static Fenvolia.cSupport.Entities.PurchaseApprovalHistory Get(int identifier, PurchaseApprovalHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.PurchaseApprovalHistory purchaseApprovalHistory = null;

			using (PurchaseApprovalHistoryProvider purchaseApprovalHistoryProvider = new PurchaseApprovalHistoryProvider())
			{
				purchaseApprovalHistory = purchaseApprovalHistoryProvider.Get( identifier, loadSpan);
			}

			// The owner is filled only when it was loaded, refers to a stored record, and its own
			// span asks for properties; a new owner has nothing to read.
			if (purchaseApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !purchaseApprovalHistory.Owner.IsNew && purchaseApprovalHistory.LoadSpan.Owner.LoadProperties)
			{
				SupportRepresentativeService.Fill(purchaseApprovalHistory.Owner);
			}

			return purchaseApprovalHistory;
		}

		/// <summary>
		/// Fills the provided <paramref name="purchaseApprovalHistory"/> with information stored in the data source.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The <see cref="PurchaseApprovalHistory"/> to fill.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseApprovalHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method pass-through will populate an existing instance of <see cref="PurchaseApprovalHistory"/> with information 
		/// stored in the data source based on the current <see cref="PurchaseApprovalHistoryLoadSpan"/> for the instance.</para>
		/// </remarks>
		internal static void Fill(Fenvolia.cSupport.Entities.PurchaseApprovalHistory purchaseApprovalHistory)
		{
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");

			if (purchaseApprovalHistory.LoadSpan.LoadProperties == true)
			{
				using (PurchaseApprovalHistoryProvider purchaseApprovalHistoryProvider = new PurchaseApprovalHistoryProvider())
				{
					purchaseApprovalHistoryProvider.Fill(purchaseApprovalHistory);
				}
			}
		}

		/// <summary>
		/// Saves the provided instance of <see cref="PurchaseApprovalHistory"/> to the data source.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The <see cref="PurchaseApprovalHistory"/> to save.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseApprovalHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="purchaseApprovalHistory"/> is an invalid <see cref="PurchaseApprovalHistory"/>.</para>
		/// <para>- or -</para>
		/// <para>A required field is null or contains invalid information.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method will validate the <see cref="PurchaseApprovalHistory"/> and if the settings valid, it will determine whether the 
		/// instance should be inserted or updated in the data source, and, if necessary, will determine the DateCreated and DateUpdated. 
		/// It will also update the LoadSpanState for all properties that were changed to Loaded.</para>
		/// <para>If the <see cref="EntityBase"/>.<see cref="EntityBase.IsNew"/> property of <paramref name="purchaseApprovalHistory"/> is 
		/// <b>false</b> (<b>False</b> in Visual Basic) and no changes have been made, the Save method does nothing. Furthermore, any
		/// properties of <paramref name="purchaseApprovalHistory"/> that have not been loaded before being modified will be loaded by this method 
		/// before it inserts or updates data in the data source.</para>
		/// <para>If an exception is thrown during the save operation, it will be re-thrown to the caller, and the properties of
		/// <paramref name="purchaseApprovalHistory"/> that are marked as dirty will be marked as unknown.</para>
		/// <para>When a duplicate exception is encountered during the save operation, a <see cref="DuplicateEntryException"/>
		/// exception will be re-thrown with a generic duplicate message. To set this message, pass the qualifier into the constructor.</para>
		/// </remarks>
		public static void Save(Fenvolia.cSupport.Entities.PurchaseApprovalHistory purchaseApprovalHistory)
		{
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory", false);

			if (purchaseApprovalHistory.LoadSpan.IsDirty == false) { return; }

			// For a new approval entry, CreatedDate, Entry and PurchaseNumber must each have been
			// assigned. Existing entries may leave them unchanged.
			if (purchaseApprovalHistory.IsNew == true && purchaseApprovalHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseApprovalHistory.CreatedDate");
			}

			if (purchaseApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// CreatedDate must lie strictly between DateTime.MinValue and DateTime.MaxValue.
				// An assigned default(DateTime) equals MinValue, so it is rejected.
				if (purchaseApprovalHistory.CreatedDate == DateTime.MinValue || purchaseApprovalHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("purchaseApprovalHistory.CreatedDate", purchaseApprovalHistory.CreatedDate, "The value is not valid.");
				}
			}

			if (purchaseApprovalHistory.IsNew == true && purchaseApprovalHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseApprovalHistory.Entry");
			}

			// Value checks run whenever Entry was assigned. Null gives ArgumentNullException, an
			// empty string gives ArgumentOutOfRangeException, and a string of spaces passes.
			if (purchaseApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (purchaseApprovalHistory.Entry == null)
				{
					throw new ArgumentNullException("purchaseApprovalHistory.Entry", "The parameter cannot be null.");
				}
				if (purchaseApprovalHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("purchaseApprovalHistory.Entry", purchaseApprovalHistory.Entry, "The value is not valid.");
				}
			}

			if (purchaseApprovalHistory.IsNew == true && purchaseApprovalHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseApprovalHistory.PurchaseNumber");
			}

			// PurchaseNumber follows the same rule: null and empty string are rejected whenever it
			// was assigned.
			if (purchaseApprovalHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
			{
				if (purchaseApprovalHistory.PurchaseNumber == null)
				{
					throw new ArgumentNullException("purchaseApprovalHistory.PurchaseNumber", "The parameter cannot be null.");
				}
				if (purchaseApprovalHistory.PurchaseNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("purchaseApprovalHistory.PurchaseNumber", purchaseApprovalHistory.PurchaseNumber, "The value is not valid.");
				}
			}

			// Approval entries get no duplicate comparison, so every valid new entry is inserted.
			using (PurchaseApprovalHistoryProvider purchaseApprovalHistoryProvider = new PurchaseApprovalHistoryProvider())
			{
				if (purchaseApprovalHistory.IsNew)
				{
					purchaseApprovalHistoryProvider.Insert(purchaseApprovalHistory);
				}
				else
				{
					purchaseApprovalHistoryProvider.Update(purchaseApprovalHistory);
				}
			}

			UpdateDirtyLoadSpanStatuses(purchaseApprovalHistory.LoadSpan);
		}


		/// <summary>
		/// Deletes the <see cref="PurchaseApprovalHistory"/> from the data source.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The <see cref="PurchaseApprovalHistory"/> to delete.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseApprovalHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <remarks>
		/// If a <see cref="ReferentialConstraintException"/> is thrown during the delete operation, it will be re-thrown to the caller.
		/// </remarks>
		public static void Delete(Fenvolia.cSupport.Entities.PurchaseApprovalHistory purchaseApprovalHistory)
		{
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");
			// There is no pending-deletion fallback here. Any provider exception, constraint
			// failures included, reaches the caller.
			using (PurchaseApprovalHistoryProvider purchaseApprovalHistoryProvider = new PurchaseApprovalHistoryProvider())
			{
				purchaseApprovalHistoryProvider.Delete(purchaseApprovalHistory);
			}
		}

		#endregion
	}

	#endregion

	#region PurchaseAttachmentService

	/// <summary>
	/// Provides generated pass-through methods and developer extensible override methods for working with <see cref="PurchaseAttachment"/> records.
	/// </summary>
	public class PurchaseAttachmentService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseAttachmentService"/> class.
		/// </summary>
		/// <remarks>
		/// Prevents the creation of an instance of this class.
		/// </remarks>
		private PurchaseAttachmentService()
		{
		}

		#endregion

		#region Load Override Methods

		#endregion

		#region Fill Override Methods

		#endregion

		#region Save Override Methods

		#endregion

		#region Delete Override Methods

		#endregion

		#region Pass-through Methods

		/// <summary>
		/// Gets an instance of <see cref="PurchaseAttachment"/> populated with information stored in the data source.
		/// </summary>
		/// <param name="identifier">A value that uniquely identifies the fenvoLia.cSupport.Entities.PurchaseAttachment record.</param>
		/// <param name="loadSpan">A <see cref="PurchaseAttachmentLoadSpan"/> enumeration that identifies what to load for <see cref="PurchaseAttachment"/>.</param>
		/// <returns>An instance of <see cref="PurchaseAttachment"/> populated with information stored in the data source.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="identifier"/> is less than <see cref="int.MinValue"/> or greater than <see cref="int.MaxValue"/>.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="loadSpan"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This will instantiate an instance of <see cref="PurchaseAttachment"/> from the applicable data source and load 
		/// properties as specified by the <paramref name="loadSpan"/> parameter. If the <paramref name="loadSpan"/> is set to 
		/// load lazy-loading properties, no data will be loaded from the data source for those properties and they will be 
		/// automatically loaded in the instance of <see cref="PurchaseAttachment"/> the first time it is accessed.</para>
		/// </remarks>
		public static Fenvolia.cSupport.Entities.PurchaseAttachment Get(int identifier, PurchaseAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment = null;

			using (PurchaseAttachmentProvider purchaseAttachmentProvider = new PurchaseAttachmentProvider())
			{
				purchaseAttachment = purchaseAttachmentProvider.Get( identifier, loadSpan);
			}

			return purchaseAttachment;
		}

		/// <summary>
		/// Fills the provided <paramref name="purchaseAttachment"/> with information stored in the data source.
		/// </summary>
		/// <param name="purchaseAttachment">The <see cref="PurchaseAttachment"/> to fill.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseAttachment"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method pass-through will populate an existing instance of <see cref="PurchaseAttachment"/> with information 
		/// stored in the data source based on the current <see cref="PurchaseAttachmentLoadSpan"/> for the instance.</para>
		/// </remarks>
		internal static void Fill(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment)
		{
			ValidateEntity(purchaseAttachment, "purchaseAttachment");

			if (purchaseAttachment.LoadSpan.LoadProperties == true)
			{
				using (PurchaseAttachmentProvider purchaseAttachmentProvider = new PurchaseAttachmentProvider())
				{
					purchaseAttachmentProvider.Fill(purchaseAttachment);
				}
			}
		}

		/// <summary>
		/// Saves the provided instance of <see cref="PurchaseAttachment"/> to the data source.
		/// </summary>
		/// <param name="purchaseAttachment">The <see cref="PurchaseAttachment"/> to save.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseAttachment"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="purchaseAttachment"/> is an invalid <see cref="PurchaseAttachment"/>.</para>
		/// <para>- or -</para>
		/// <para>A required field is null or contains invalid information.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="DuplicateEntryException">
		/// <para><paramref name="purchaseAttachment"/> is a duplicate of another entry.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="purchaseAttachment"/> cannot be saved because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="purchaseAttachment"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method will validate the <see cref="PurchaseAttachment"/> and if the settings valid, it will determine whether the 
		/// instance should be inserted or updated in the data source, and, if necessary, will determine the DateCreated and DateUpdated. 
		/// It will also update the LoadSpanState for all properties that were changed to Loaded.</para>
		/// <para>If the <see cref="EntityBase"/>.<see cref="EntityBase.IsNew"/> property of <paramref name="purchaseAttachment"/> is 
		/// <b>false</b> (<b>False</b> in Visual Basic) and no changes have been made, the Save method does nothing. Furthermore, any
		/// properties of <paramref name="purchaseAttachment"/> that have not been loaded before being modified will be loaded by this method 
		/// before it inserts or updates data in the data source.</para>
		/// <para>If an exception is thrown during the save operation, it will be re-thrown to the caller, and the properties of
		/// <paramref name="purchaseAttachment"/> that are marked as dirty will be marked as unknown.</para>
		/// <para>When a duplicate exception is encountered during the save operation, a <see cref="DuplicateEntryException"/>
		/// exception will be re-thrown with a generic duplicate message. To set this message, pass the qualifier into the constructor.</para>
		/// </remarks>
		public static void Save(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment)
		{
			ValidateEntity(purchaseAttachment, "purchaseAttachment", false);

			if (purchaseAttachment.LoadSpan.IsDirty == false) { return; }

			// For a new attachment only FileData must be assigned. No value check on it runs here.
			if (purchaseAttachment.IsNew == true && purchaseAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseAttachment.FileData");
			}

			// Attachments get no duplicate comparison, so every new attachment that passes the
			// check above is inserted.
			using (PurchaseAttachmentProvider purchaseAttachmentProvider = new PurchaseAttachmentProvider())
			{
				if (purchaseAttachment.IsNew)
				{
					purchaseAttachmentProvider.Insert(purchaseAttachment);
				}
				else
				{
					purchaseAttachmentProvider.Update(purchaseAttachment);
				}
			}

			UpdateDirtyLoadSpanStatuses(purchaseAttachment.LoadSpan);
		}


		/// <summary>
		/// Deletes the <see cref="PurchaseAttachment"/> from the data source.
		/// </summary>
		/// <param name="purchaseAttachment">The <see cref="PurchaseAttachment"/> to delete.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseAttachment"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <exception cref="ReferentialConstraintException">
		/// <para><paramref name="purchaseAttachment"/> cannot be deleted because it will violate a referential constraint.</para>
		/// </exception>
		/// <exception cref="DBConcurrencyException">
		/// <para><paramref name="purchaseAttachment"/> has been modified by another user.</para>
		/// </exception>
		/// <remarks>
		/// If a <see cref="ReferentialConstraintException"/> is thrown during the delete operation, it will be re-thrown to the caller.
		/// </remarks>
		public static void Delete(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment)
		{
			ValidateEntity(purchaseAttachment, "purchaseAttachment");
			// There is no pending-deletion fallback here. Any provider exception, constraint
			// failures included, reaches the caller.
			using (PurchaseAttachmentProvider purchaseAttachmentProvider = new PurchaseAttachmentProvider())
			{
				purchaseAttachmentProvider.Delete(purchaseAttachment);
			}
		}

		#endregion
	}

	#endregion

	#region PurchaseAuditHistoryService

	/// <summary>
	/// Provides generated pass-through methods and developer extensible override methods for working with <see cref="PurchaseAuditHistory"/> records.
	/// </summary>
	public class PurchaseAuditHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseAuditHistoryService"/> class.
		/// </summary>
		/// <remarks>
		/// Prevents the creation of an instance of this class.
		/// </remarks>
		private PurchaseAuditHistoryService()
		{
		}

		#endregion

		#region Load Override Methods

		#endregion

		#region Fill Override Methods

		#endregion

		#region Save Override Methods

		#endregion

		#region Delete Override Methods

		#endregion

		#region Pass-through Methods

		/// <summary>
		/// Gets an instance of <see cref="PurchaseAuditHistory"/> populated with information stored in the data source.
		/// </summary>
		/// <param name="identifier">A value that uniquely identifies the fenvoLia.cSupport.Entities.PurchaseAuditHistory record.</param>
		/// <param name="loadSpan">A <see cref="PurchaseAuditHistoryLoadSpan"/> enumeration that identifies what to load for <see cref="PurchaseAuditHistory"/>.</param>
		/// <returns>An instance of <see cref="PurchaseAuditHistory"/> populated with information stored in the data source.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="identifier"/> is less than <see cref="int.MinValue"/> or greater than <see cref="int.MaxValue"/>.</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="loadSpan"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This will instantiate an instance of <see cref="PurchaseAuditHistory"/> from the applicable data source and load 
		/// properties as specified by the <paramref name="loadSpan"/> parameter. If the <paramref name="loadSpan"/> is set to 
		/// load lazy-loading properties, no data will be loaded from the data source for those properties and they will be 
		/// automatically loaded in the instance of <see cref="PurchaseAuditHistory"/> the first time it is accessed.</para>
		/// </remarks>
		public static Fenvolia.cSupport.Entities.PurchaseAuditHistory Get(int identifier, PurchaseAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.PurchaseAuditHistory purchaseAuditHistory = null;

			using (PurchaseAuditHistoryProvider purchaseAuditHistoryProvider = new PurchaseAuditHistoryProvider())
			{
				purchaseAuditHistory = purchaseAuditHistoryProvider.Get( identifier, loadSpan);
			}

			// The owner is filled only when it was loaded, refers to a stored record, and its own
			// span asks for properties; a new owner has nothing to read.
			if (purchaseAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !purchaseAuditHistory.Owner.IsNew && purchaseAuditHistory.LoadSpan.Owner.LoadProperties)
			{
				SupportRepresentativeService.Fill(purchaseAuditHistory.Owner);
			}

			return purchaseAuditHistory;
		}

		/// <summary>
		/// Fills the provided <paramref name="purchaseAuditHistory"/> with information stored in the data source.
		/// </summary>
		/// <param name="purchaseAuditHistory">The <see cref="PurchaseAuditHistory"/> to fill.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseAuditHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method pass-through will populate an existing instance of <see cref="PurchaseAuditHistory"/> with information 
		/// stored in the data source based on the current <see cref="PurchaseAuditHistoryLoadSpan"/> for the instance.</para>
		/// </remarks>
		internal static void Fill(Fenvolia.cSupport.Entities.PurchaseAuditHistory purchaseAuditHistory)
		{
			ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");

			if (purchaseAuditHistory.LoadSpan.LoadProperties == true)
			{
				using (PurchaseAuditHistoryProvider purchaseAuditHistoryProvider = new PurchaseAuditHistoryProvider())
				{
					purchaseAuditHistoryProvider.Fill(purchaseAuditHistory);
				}
			}
		}

		/// <summary>
		/// Saves the provided instance of <see cref="PurchaseAuditHistory"/> to the data source.
		/// </summary>
		/// <param name="purchaseAuditHistory">The <see cref="PurchaseAuditHistory"/> to save.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseAuditHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="purchaseAuditHistory"/> is an invalid <see cref="PurchaseAuditHistory"/>.</para>
		/// <para>- or -</para>
		/// <para>A required field is null or contains invalid information.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <remarks>
		/// <para>This instance method will validate the <see cref="PurchaseAuditHistory"/> and if the settings valid, it will determine whether the 
		/// instance should be inserted or updated in the data source, and, if necessary, will determine the DateCreated and DateUpdated. 
		/// It will also update the LoadSpanState for all properties that were changed to Loaded.</para>
		/// <para>If the <see cref="EntityBase"/>.<see cref="EntityBase.IsNew"/> property of <paramref name="purchaseAuditHistory"/> is 
		/// <b>false</b> (<b>False</b> in Visual Basic) and no changes have been made, the Save method does nothing. Furthermore, any
		/// properties of <paramref name="purchaseAuditHistory"/> that have not been loaded before being modified will be loaded by this method 
		/// before it inserts or updates data in the data source.</para>
		/// <para>If an exception is thrown during the save operation, it will be re-thrown to the caller, and the properties of
		/// <paramref name="purchaseAuditHistory"/> that are marked as dirty will be marked as unknown.</para>
		/// <para>When a duplicate exception is encountered during the save operation, a <see cref="DuplicateEntryException"/>
		/// exception will be re-thrown with a generic duplicate message. To set this message, pass the qualifier into the constructor.</para>
		/// </remarks>
		public static void Save(Fenvolia.cSupport.Entities.PurchaseAuditHistory purchaseAuditHistory)
		{
			ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory", false);

			if (purchaseAuditHistory.LoadSpan.IsDirty == false) { return; }

			// For a new audit entry, CreatedDate, Entry and PurchaseNumber must each have been
			// assigned. Existing entries may leave them unchanged.
			if (purchaseAuditHistory.IsNew == true && purchaseAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseAuditHistory.CreatedDate");
			}

			if (purchaseAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// CreatedDate must lie strictly between DateTime.MinValue and DateTime.MaxValue.
				// An assigned default(DateTime) equals MinValue, so it is rejected.
				if (purchaseAuditHistory.CreatedDate == DateTime.MinValue || purchaseAuditHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("purchaseAuditHistory.CreatedDate", purchaseAuditHistory.CreatedDate, "The value is not valid.");
				}
			}

			if (purchaseAuditHistory.IsNew == true && purchaseAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseAuditHistory.Entry");
			}

			// Value checks run whenever Entry was assigned. Null gives ArgumentNullException, an
			// empty string gives ArgumentOutOfRangeException, and a string of spaces passes.
			if (purchaseAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (purchaseAuditHistory.Entry == null)
				{
					throw new ArgumentNullException("purchaseAuditHistory.Entry", "The parameter cannot be null.");
				}
				if (purchaseAuditHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("purchaseAuditHistory.Entry", purchaseAuditHistory.Entry, "The value is not valid.");
				}
			}

			if (purchaseAuditHistory.IsNew == true && purchaseAuditHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "purchaseAuditHistory.PurchaseNumber");
			}

			// PurchaseNumber follows the same rule: null and empty string are rejected whenever it
			// was assigned.
			if (purchaseAuditHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
			{
				if (purchaseAuditHistory.PurchaseNumber == null)
				{
					throw new ArgumentNullException("purchaseAuditHistory.PurchaseNumber", "The parameter cannot be null.");
				}
				if (purchaseAuditHistory.PurchaseNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("purchaseAuditHistory.PurchaseNumber", purchaseAuditHistory.PurchaseNumber, "The value is not valid.");
				}
			}

			// Audit entries get no duplicate comparison, so every valid new entry is inserted.
			using (PurchaseAuditHistoryProvider purchaseAuditHistoryProvider = new PurchaseAuditHistoryProvider())
			{
				if (purchaseAuditHistory.IsNew)
				{
					purchaseAuditHistoryProvider.Insert(purchaseAuditHistory);
				}
				else
				{
					purchaseAuditHistoryProvider.Update(purchaseAuditHistory);
				}
			}

			UpdateDirtyLoadSpanStatuses(purchaseAuditHistory.LoadSpan);
		}


		/// <summary>
		/// Deletes the <see cref="PurchaseAuditHistory"/> from the data source.
		/// </summary>
		/// <param name="purchaseAuditHistory">The <see cref="PurchaseAuditHistory"/> to delete.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="purchaseAuditHistory"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para>A field being saved is out of range.</para>
		/// </exception>
		/// <remarks>
		/// If a <see cref="ReferentialConstraintException"/> is thrown during the delete operation, it will be re-thrown to the caller.
		/// </remarks>
		public static void Delete(Fenvolia.cSupport.Entities.PurchaseAuditHistory purchaseAuditHistory)
		{
			ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");
			// There is no pending-deletion fallback here. Any provider exception, constraint
			// failures included, reaches the caller.
			using (PurchaseAuditHistoryProvider purchaseAuditHistoryProvider = new PurchaseAuditHistoryProvider())
			{
				purchaseAuditHistoryProvider.Delete(purchaseAuditHistory);
			}
		}

		#endregion
	}

	#endregion
}
