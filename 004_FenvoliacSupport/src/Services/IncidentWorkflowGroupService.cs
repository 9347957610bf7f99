namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	/// <summary>
	/// Provides a mechanism for working with the IncidentWorkflowGroup object.
	/// </summary>
	public class IncidentWorkflowGroupService : ServiceBase
	{	
		/// <summary>
		/// Prevents a new instance of the <see cref="IncidentWorkflowGroupService"/> class from being created.
		/// </summary>
		private IncidentWorkflowGroupService() {}

		#region Service Methods

		/// <summary>
		/// Gets the specified instance of a incidentWorkflowGroup by its primary key identifier.
		/// </summary>
		/// <param name="identifier">The primary key identifier of the incidentWorkflowGroup to get.</param>
		/// <param name="loadSpan">The strategy to use for loading the incidentWorkflowGroup.</param>
		/// <remarks>
		/// The performance of this method can be tuned by passing in load span objects that
		/// load only those properties that are actually needed during execution.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is equal to or less than zero.</exception>
		/// <exception cref="ArgumentNullException">The load span parameter is a null reference.</exception>
		/// <returns>An initialized instance of the incidentWorkflowGroup class.</returns>
		public static IncidentWorkflowGroup Get(int identifier, IncidentWorkflowGroupLoadSpan loadSpan)
		{ 
			// validate parameters
			ValidateIdentifier(identifier);
			// Both checks run before a provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IncidentWorkflowGroup incidentWorkflowGroup = null;
			// The provider is disposed before the incident is filled; IncidentService opens its
			// own.
			using(IncidentWorkflowGroupProvider provider = new IncidentWorkflowGroupProvider())
			{
				// load the incidentWorkflowGroup
				incidentWorkflowGroup = provider.Get(identifier, loadSpan);
			}

			// load incident
			if ((incidentWorkflowGroup.LoadSpan.Incident.State == LoadSpanState.Loaded) && (!incidentWorkflowGroup.Incident.IsNew) && (incidentWorkflowGroup.LoadSpan.Incident.LoadProperties))
			{
				// The incident is filled only when the span loaded it, it refers to an existing
				// record, and the span asks for its properties.
				IncidentService.Fill(incidentWorkflowGroup.Incident);
			}

			return incidentWorkflowGroup;
		}

		/// <summary>
		/// Fills the specified instance of an incidentWorkflowGroup.
		/// </summary>
		/// <param name="incidentWorkflowGroup">The entity to fill.</param>
		/// <exception cref="ArgumentNullException">The incidentWorkflowGroup parameter is a null reference.</exception>
		internal static void Fill(IncidentWorkflowGroup incidentWorkflowGroup)
		{
			// validate the parameters
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");
			
			// do not proceed if we are not directed to load properties
			if (incidentWorkflowGroup.LoadSpan.LoadProperties)
			{
				// When the span does not ask for properties, this is a no-op and no provider is
				// opened.
				using (IncidentWorkflowGroupProvider provider = new IncidentWorkflowGroupProvider())
				{
					// load the incidentWorkflowGroup
					provider.Fill(incidentWorkflowGroup);
				}
			}
		}

		/// <summary>
		/// Saves the specified incidentWorkflowGroup to the database.
		/// </summary>
		/// <param name="incidentWorkflowGroup">The entity to save.</param>
		/// <exception cref="ArgumentNullException">The incidentWorkflowGroup parameter is a null reference.</exception>
		public static void Save(IncidentWorkflowGroup incidentWorkflowGroup)
		{
			// validate the parameters
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup", false);

			// if there are no dirty properties, then do not save the entity
			if (!incidentWorkflowGroup.LoadSpan.IsDirty)
				return;
		
			// This entity has no field-level validation. Dirty values, including the incident
			// reference, go straight to the provider.
			using (IncidentWorkflowGroupProvider provider = new IncidentWorkflowGroupProvider())
			{
				// determine if this is a new entity or not
				if (incidentWorkflowGroup.IsNew)
				{
					// insert the incidentWorkflowGroup
					provider.Insert(incidentWorkflowGroup);
				}
				else
				{ 
					// update the incidentWorkflowGroup
					provider.Update(incidentWorkflowGroup);
				}
			}

			// update the dirty property load span statuses
			UpdateDirtyLoadSpanStatuses(incidentWorkflowGroup.LoadSpan);
		}

		/// <summary>
		/// Deletes the specified incidentWorkflowGroup from the database.
		/// </summary>
		/// <param name="incidentWorkflowGroup">The incidentWorkflowGroup to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">The incidentWorkflowGroup identifier is less than zero.</exception>
		/// <exception cref="ArgumentNullException">The incidentWorkflowGroup parameter is a null reference.</exception>
		public static void Delete(IncidentWorkflowGroup incidentWorkflowGroup)
		{
			// validate the parameters
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");

			// Delete does not check IsNew or dirty state; only the entity validation guards it.
			using (IncidentWorkflowGroupProvider provider = new IncidentWorkflowGroupProvider())
			{
				// delete the incidentWorkflowGroup
				provider.Delete(incidentWorkflowGroup);
			}
		}

		#endregion
	}
}
