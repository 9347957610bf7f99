/*
 * Fills archived-incident collections and deletes single archived-incident rows, using loading and
 * validation members inherited from ArchivedIncidentProviderBase. The collection provider checks
 * its arguments and then hands the load span and optional query to the inherited LoadCollection.
 * The entity provider deletes one row by its identifier, staging the parameter on the shared
 * DataAccessService and clearing it afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;


using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class is used to fill <see cref="Fenvolia.cSupport.Entities.Collections.ArchivedIncidentCollection"/> objects.
	/// </summary>
	internal class ArchivedIncidentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ArchivedIncidentProviderBase {
		private class DataDefinitions : Fenvolia.cSupport.Providers.ArchivedIncidentProvider.DataDefinitions {
			
		}
		#region Methods: Loading

		/// <summary>
		/// Passes a null query, so the inherited LoadCollection gets no filter, join or sort from
		/// the query.
		/// </summary>
		internal ArchivedIncidentCollection Get(ArchivedIncidentLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		#endregion
		#region Methods: Loading Paged

		#endregion
		#region Methods: Loading Paged Using Query

		#endregion
		#region Methods: Loading Using Query

		/// <summary>
		/// A null query is rejected here, unlike the load-span-only overload, so callers who want
		/// an unfiltered load must use that overload.
		/// </summary>
		internal ArchivedIncidentCollection Get(EntityQuery query, ArchivedIncidentLoadSpan loadSpan) {
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// The commandTimeout goes straight to LoadCollection in place of any timeout carried on
		/// the query.
		/// </summary>
		internal ArchivedIncidentCollection Get(EntityQuery query, ArchivedIncidentLoadSpan loadSpan, int commandTimeout) {
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query, commandTimeout);
		}

		#endregion
	}

	/// <summary>
	/// This class is used to fill and save <see cref="Fenvolia.cSupport.Entities.ArchivedIncident"/> objects.
	/// </summary>
	internal class ArchivedIncidentProvider : Fenvolia.cSupport.Providers.Generated.ArchivedIncidentProviderBase {
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ArchivedIncidentProviderBase.DataDefinitionsBase {
			
		}
		#region Methods: Saving

		internal void Delete(ArchivedIncident archivedIncident) {
			ValidateEntity(archivedIncident, "archivedIncident");
			// The row to remove is picked only by its ID, bound through @identifier rather than
			// built into the text.
			string sql = @"DELETE FROM xxQueryArchivedIncidents WHERE ID = @identifier";
			try {
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, archivedIncident.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally {
				// Runs even when Execute throws, so a failed delete does not leave @identifier
				// staged for the next command on DataAccessService.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#region Methods: Loading

		#endregion
		#region Methods: Loading Paged

		#endregion
		#region Methods: Loading Paged Using Query

		#endregion
		#region Methods: Loading Using Query

		#endregion
		#region Methods: Associate
		#endregion
	}
}
