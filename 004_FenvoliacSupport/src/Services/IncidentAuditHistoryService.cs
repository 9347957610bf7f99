using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides the services for managing <see cref="IncidentAuditHistory"/> objects.
	/// </summary>
	public class IncidentAuditHistoryService : ServiceBase
	{
		#region Private Composite Services Layer Methods

		private IncidentAuditHistoryService () { }

		public static IncidentAuditHistory Get ( int identifier, IncidentAuditHistoryLoadSpan loadSpan ) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IncidentAuditHistory incidentAuditHistory = null;

			using ( IncidentAuditHistoryProvider provider = new IncidentAuditHistoryProvider() ) {
				// Get the object.
				incidentAuditHistory = provider.Get(identifier, loadSpan);
			}

			// If the owner is supposed to be loaded, call the service.
			if ( incidentAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !incidentAuditHistory.Owner.IsNew &&
					incidentAuditHistory.LoadSpan.Owner.LoadProperties ) {
				SupportRepresentativeService.Fill(incidentAuditHistory.Owner);
			}

			return incidentAuditHistory;
		}

		internal static void Fill ( IncidentAuditHistory incidentAuditHistory ) {
			ValidateEntity(incidentAuditHistory, "incidentAuditHistory");

			// Check the load span for loading properties.
			if ( incidentAuditHistory.LoadSpan.LoadProperties ) {
				using ( IncidentAuditHistoryProvider provider = new IncidentAuditHistoryProvider() ) {
					// Fill the object.
					provider.Fill(incidentAuditHistory);
				}
			}
		}

		public static void Save ( IncidentAuditHistory incidentAuditHistory ) {
			ValidateEntity(incidentAuditHistory, "incidentAuditHistory", false);

			// Check the load span for changes.
			if ( !incidentAuditHistory.LoadSpan.IsDirty ) {
				return;
			}

			// Check the CreatedDate property for invalid values.
			if ( incidentAuditHistory.IsNew && incidentAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty ) {
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentAuditHistory.CreatedDate");
			}

			if ( incidentAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty ) {
				// Check to make sure that the DateTime value is valid.
				if ( incidentAuditHistory.CreatedDate == DateTime.MinValue || incidentAuditHistory.CreatedDate == DateTime.MaxValue ) {
					throw new ArgumentOutOfRangeException("incidentAuditHistory.CreatedDate", incidentAuditHistory.CreatedDate,
						"The value is not valid.");
				}
			}

			// Check the Entry property for invalid values.
			if ( incidentAuditHistory.IsNew && incidentAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty ) {
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentAuditHistory.Entry");
			}

			if ( incidentAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty ) {
				// Check to make sure that the property is not null.
				if ( incidentAuditHistory.Entry == null ) {
					throw new ArgumentNullException("incidentAuditHistory.Entry", "The parameter cannot be null.");
				}

				// Check to make sure that the property is not empty.
				if ( incidentAuditHistory.Entry == String.Empty ) {
					throw new ArgumentOutOfRangeException("incidentAuditHistory.Entry", incidentAuditHistory.Entry, "The value is not valid.");
				}
			}

			// Check the IncidentNumber property for invalid values.
			if ( incidentAuditHistory.IsNew && incidentAuditHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty ) {
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentAuditHistory.IncidentNumber");
			}

			if ( incidentAuditHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty ) {
				// Check to make sure that the property is not null.
				if ( incidentAuditHistory.IncidentNumber == null ) {
					throw new ArgumentNullException("incidentAuditHistory.IncidentNumber", "The parameter cannot be null.");
				}

				// Check to make sure that the property is not empty.
				if ( incidentAuditHistory.IncidentNumber == String.Empty ) {
					throw new ArgumentOutOfRangeException("incidentAuditHistory.IncidentNumber", incidentAuditHistory.IncidentNumber,
						"The value is not valid.");
				}
			}

			#region Database Work

			// Unlike a group save, this write runs without a transaction or a duplicate check.
			using ( IncidentAuditHistoryProvider provider = new IncidentAuditHistoryProvider() ) {
				// Insert or update the IncidentAuditHistory.
				if ( incidentAuditHistory.IsNew ) {
					provider.Insert(incidentAuditHistory);
				}
				else {
					provider.Update(incidentAuditHistory);
				}
			}

			#endregion Database Work

			// Reached only after the insert or update succeeds, so a failed write leaves the span
			// dirty.
			UpdateDirtyLoadSpanStatuses(incidentAuditHistory.LoadSpan);
		}

		#endregion Private Composite Services Layer Methods
	}
}
