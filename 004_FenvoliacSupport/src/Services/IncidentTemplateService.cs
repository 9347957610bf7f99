namespace Fenvolia.cSupport.Services
{
	#region Using Directives

	using System;
	using System.Security.Cryptography;

	using Fenvolia;
	using Fenvolia.Collections;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion // Using Directives

	/// <summary>
	/// Provides methods that allow clients to query, insert and update <see cref="IncidentTemplate"/> entities.
	/// </summary>
	public class IncidentTemplateService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// All members are static; the private constructor keeps the class from being instantiated.
		/// </summary>
		private IncidentTemplateService()
		{
		}

		#endregion // Constructors

		#region Public Methods

		/// <summary>
		/// Gets the entity with the specified identifier and values for the entities load span.
		/// </summary>
		/// <param name="identifier">A value that indentifies the entity.</param>
		/// <param name="loadSpan">The entities load span value.</param>
		/// <returns>A valid entity with the specified identifier and values.</returns>
		/// <remarks>If an entity corresponding to the specified identifier cannot be found then
		/// a new instance will be returned in its place.</remarks>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The value of <paramref name="identifier"/> is less than or equal to zero.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="loadSpan"/> is null.
		/// </exception>
		/// <exception cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanStateException">
		/// <paramref name="loadSpan"/> has a <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None"/> state.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		public static IncidentTemplate Get( int identifier, IncidentTemplateLoadSpan loadSpan )
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			IncidentTemplate incidentTemplate = null;

			using ( IncidentTemplateProvider provider = new IncidentTemplateProvider() )
			{
				// An unknown identifier yields a new instance rather than null. The checks below
				// dereference the result and rely on that.
				incidentTemplate = provider.Get( identifier, loadSpan );
			}

			// Each related entity is filled only when its span was loaded, it refers to a stored
			// row, and its properties were requested. A new related entity has nothing stored to
			// fill.
			if ( incidentTemplate.LoadSpan.OpenStatus.State == LoadSpanState.Loaded &&
					 !incidentTemplate.OpenStatus.IsNew &&
					 incidentTemplate.LoadSpan.OpenStatus.LoadProperties )
			{
				IncidentStatusService.Fill( incidentTemplate.OpenStatus );
			}

			if ( incidentTemplate.LoadSpan.ClosedStatus.State == LoadSpanState.Loaded &&
					 !incidentTemplate.ClosedStatus.IsNew &&
					 incidentTemplate.LoadSpan.ClosedStatus.LoadProperties )
			{
				IncidentStatusService.Fill( incidentTemplate.ClosedStatus );
			}

			if ( incidentTemplate.LoadSpan.Assignee.State == LoadSpanState.Loaded
				 && !incidentTemplate.Assignee.IsNew
				 && incidentTemplate.LoadSpan.Assignee.LoadProperties )
			{
				SupportRepresentativeService.Fill( incidentTemplate.Assignee );
			}
			
			if ( incidentTemplate.LoadSpan.AssigneeGroup.State == LoadSpanState.Loaded
				 && !incidentTemplate.AssigneeGroup.IsNew
				 && incidentTemplate.LoadSpan.AssigneeGroup.LoadProperties )
			{
				GroupService.Fill( incidentTemplate.AssigneeGroup );
			}

			if ( incidentTemplate.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Loaded &&
			     ! incidentTemplate.ServiceLevelAgreement.IsNew &&
			     incidentTemplate.LoadSpan.ServiceLevelAgreement.LoadProperties )
			{
				ServiceLevelAgreementService.Fill( incidentTemplate.ServiceLevelAgreement );
			}

			if ( incidentTemplate.LoadSpan.Category.State == LoadSpanState.Loaded &&
			     ! incidentTemplate.Category.IsNew &&
			     incidentTemplate.LoadSpan.Category.LoadProperties )
			{
				// Category is replaced by a fresh Get with its own span instead of being filled in
				// place. The template therefore ends up holding a different Category instance than
				// the provider returned.
				incidentTemplate.Category = CategoryService.Get( incidentTemplate.Category.Identifier, incidentTemplate.LoadSpan.Category );
			}

			if ( incidentTemplate.LoadSpan.DefaultMapping.State == LoadSpanState.Loaded &&
					 !incidentTemplate.DefaultMapping.IsNew &&
					 incidentTemplate.LoadSpan.DefaultMapping.LoadProperties )
			{
				UrgencyImpactMappingService.Fill( incidentTemplate.DefaultMapping );
			}
			return incidentTemplate;
		}
		
		/// <summary>
		/// Gets the template entity with the specified GUID and values for the entities load span.
		/// </summary>
		/// <param name="guid">A GUID that indentifies the entity.</param>
		/// <param name="loadSpan">The entities load span value.</param>
		/// <returns>A valid entity with the specified identifier and values.</returns>
		/// <remarks>If an entity corresponding to the specified GUID cannot be found then
		/// a new instance will be returned in its place.</remarks>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The value of <paramref name="identifier"/> is less than or equal to zero.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="loadSpan"/> is null.
		/// </exception>
		/// <exception cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanStateException">
		/// <paramref name="loadSpan"/> has a <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None"/> state.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		public static IncidentTemplate Get(Guid guid, IncidentTemplateLoadSpan loadSpan)
		{
			// An empty GUID skips the lookup and leaves the identifier at 0. Get then validates
			// that value like any other identifier.
			int templateID = 0;
			if (guid != Guid.Empty) {
				using (IncidentTemplateProvider provider = new IncidentTemplateProvider()) {
					templateID = provider.GetTemplateID(guid);
				}
			}
			// Whatever identifier the lookup returns goes through the same validation and
			// related-entity filling as a direct Get.
			return Get(templateID, loadSpan);
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Fills the IncidentTemplate with the specified load span
		/// </summary>
		/// <param name="incidentTemplate">The entity to fill.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentTemplate"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="incidentTemplate"/> is new.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		internal static void Fill( IncidentTemplate incidentTemplate )
		{
			// The two-argument validation rejects null and new templates, so only stored rows are
			// filled.
			ValidateEntity( incidentTemplate, "incidentTemplate" );

			if ( incidentTemplate.LoadSpan.LoadProperties )
			{
				using ( IncidentTemplateProvider provider = new IncidentTemplateProvider() )
				{
					provider.Fill( incidentTemplate );
				}
			}
		}

		#endregion // Internal Methods

		#region Save Methods
		
		/// <summary>
		/// Saves the IncidentTemplate.
		/// </summary>
		/// <param name="incidentTemplate">The IncidentTemplate to save.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentTemplate"/> is null. -or-
		/// The value of a required property is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// A property supplied contains an invalid value.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The value of a required property has not been specified.
		/// </exception>
		/// <exception cref="Fenvolia.UniqueConstraintException">
		/// <paramref name="incidentTemplate"/> violates a unique constraint defined in the persistent store.
		/// An attempty to insert <paramref name="incidentTemplate"/> or update <paramref name="incidentTemplate"/>'s primary key to a duplicate (already existing) value.
		/// More information is available in the InnerException property.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		public static void Save( IncidentTemplate incidentTemplate )
		{
			// The default overload does not force a duplicate check. One still runs for new
			// templates or a changed Name.
			Save(incidentTemplate, false);
		}

		/// <summary>
		/// Saves the IncidentTemplate.
		/// </summary>
		/// <param name="incidentTemplate">The IncidentTemplate to save.
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentTemplate"/> is null. -or-
		/// The value of a required property is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// A property supplied contains an invalid value.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The value of a required property has not been specified.
		/// </exception>
		/// <exception cref="Fenvolia.UniqueConstraintException">
		/// <paramref name="incidentTemplate"/> violates a unique constraint defined in the persistent store.
		/// An attempty to insert <paramref name="incidentTemplate"/> or update <paramref name="incidentTemplate"/>'s primary key to a duplicate (already existing) value.
		/// More information is available in the InnerException property.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		/// </param>
		/// <param name="overrideCheckForDuplicate"><b>true</b> to override check for duplicates.</param>
		public static void Save(IncidentTemplate incidentTemplate, bool overrideCheckForDuplicate) {
			// Passing false lets a new template through, since new templates are inserted below.
			// Null is still rejected.
			ValidateEntity( incidentTemplate, "incidentTemplate", false );

			// A clean template returns here, before the forced duplicate check. So
			// overrideCheckForDuplicate has no effect on an unchanged entity.
			if ( incidentTemplate.LoadSpan.IsDirty == false )
			{
				return;
			}

			// A duplicate check runs for new templates and for any Name change. Name is the only
			// field reported on a clash.
			bool checkForDuplicate = incidentTemplate.IsNew;
			IncidentTemplate duplicateIncidentTemplate = null;

			//
			// Check for invalid values.
			//
			if ( incidentTemplate.IsNew && incidentTemplate.LoadSpan.Name.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "incidentTemplate.Name" );
			}

			if ( incidentTemplate.LoadSpan.Name.State == LoadSpanState.Dirty )
			{
				if ( incidentTemplate.Name == null )
				{
					throw new ArgumentNullException( "incidentTemplate.Name", "The parameter cannot be null." );
				}
				if ( incidentTemplate.Name == string.Empty )
				{
					throw new ArgumentOutOfRangeException( "incidentTemplate.Name", incidentTemplate.Name, "The value is not valid." );
				}
			}
			if ( incidentTemplate.LoadSpan.Name.State == LoadSpanState.Dirty )
			{
				checkForDuplicate = true;
			}

			//
			// Check for duplicates and save the entity.
			//
			using ( IncidentTemplateProvider provider = new IncidentTemplateProvider() )
			{
				// A true overrideCheckForDuplicate forces the check even when neither condition
				// holds. One example is saving an existing template whose Name did not change.
				if ( checkForDuplicate || overrideCheckForDuplicate )
				{
					incidentTemplate.LoadSpan.Name.Load = true;
					IncidentTemplateLoadSpan loadSpan = new IncidentTemplateLoadSpan( false );
					duplicateIncidentTemplate = provider.GetDuplicateEntity( incidentTemplate, loadSpan );
				}

				// Any match is refused. Unlike statuses, no soft-deleted template is revived.
				if ( duplicateIncidentTemplate != null )
				{
					DuplicateEntryException duplicateException = new DuplicateEntryException( "Duplicate entry found." );
					duplicateException.Parameters.Add( "Name", incidentTemplate.Name.ToString() );
					throw duplicateException;
				}
				if ( incidentTemplate.IsNew )
				{
					provider.Insert( incidentTemplate );
				}
				else
				{
					provider.Update( incidentTemplate );
				}
			}

			// Reached only after a successful write. A thrown exception leaves the load span
			// states unchanged.
			UpdateDirtyLoadSpanStatuses( incidentTemplate.LoadSpan );
		}

		/// <summary>
		/// Saves the incident as it would look like after applying the template.
		/// </summary>
		/// <param name="incident">The incident to save.</param>
		/// <param name="isNew">Indicates if the incident is new.</param>
		internal static void ApplyTemplate(Incident incident, bool isNew) {
			ValidateEntity(incident, "incident");

			// With a new template or customer there is nothing stored to apply, so the method
			// returns without touching the database.
			if (incident.Template.IsNew || incident.Customer.IsNew) { return; }

			// A Source of -1 is refused; any other value is passed on. This check comes after the
			// template and customer test, so an incident with a new template returns quietly even
			// with that source.
			if (incident.Source == -1) throw new ArgumentException("The incident source is not valid.", "incident.Source");

			using (IncidentTemplateProvider provider = new IncidentTemplateProvider()) {
				// isNew is passed through as given; it is not derived from incident.IsNew.
				provider.ApplyTemplate(incident, isNew);
			}
		}

		#endregion // Save Methods

		#region Duplicate Methods
		/// <summary>
		/// Determines if the given template is a hierarchy template
		/// </summary>
		/// <param name="template">A template to be checked.</param>
		/// <returns>True if the given template is a hierarchy template</returns>
		public static bool IsHierarchyTemplate(IncidentTemplate template) 
		{
			// The template is not validated here. Whatever is passed goes straight to the
			// provider.
			using (IncidentTemplateProvider provider = new IncidentTemplateProvider()) {
				return provider.IsHierarchyTemplate(template);
			}
		}
		#endregion // Duplicate Methods
	}
}
