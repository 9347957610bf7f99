namespace Fenvolia.cSupport.Providers
{
	using System;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Properties;

	/// <summary>
	/// Provider collection class for uniform acquisition of <see cref="AlertCollection"/> instances.
	/// </summary>
	internal class AlertCollectionProvider
		:	Fenvolia.cSupport.Providers.Generated.AlertProviderBase
	{	
		/// <summary>
		/// Gets an <see cref="AlertCollection"/> instance based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">
		/// A bitwise combination of the enumeration values that specifies which 
		/// properties to load. The load span can be any bitwise combination of:
		/// <list type="table">
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Identifier"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Subject"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.CreationDate"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.ReinstatementDate"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Assignee"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Parent"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Met"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.AlertViaDashboard"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.AlertedViaDashboard"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.All"/></term></item>
		///   </list></description></item>
		/// </list>
		/// </param>
		/// <returns>
		/// A strongly typed collection of <see cref="Alert"/> objects.
		/// </returns>
		internal AlertCollection Get(AlertLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The as cast yields null instead of throwing if the base returns a collection of
			// another type.
			return (base.LoadCollection(loadSpan, null) as AlertCollection);
		}
		/// <summary>
		/// Gets an <see cref="AlertCollection"/> instance based on the specified query and load span.
		/// </summary>
		/// <param name="query">
		/// An <see cref="EntityQuery"/> instance, which sets the filter, sort, and start-end 
		/// goal posts for the data to retrieve.
		/// </param>
		/// <param name="loadSpan">
		/// A bitwise combination of the enumeration values that specifies which 
		/// properties to load. The load span can be any bitwise combination of:
		/// <list type="table">
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Identifier"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Subject"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.CreationDate"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.ReinstatementDate"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Assignee"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Parent"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.Met"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.AlertViaDashboard"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.AlertedViaDashboard"/></term></item>
		///   </list></description></item>
		///   <item><description><list type="number">
		///     <item><term><see cref="AlertLoadSpan.All"/></term></item>
		///   </list></description></item>
		/// </list>
		/// </param>
		/// <returns>
		/// A strongly typed collection of <see cref="Alert"/> objects.
		/// </returns>
		internal AlertCollection Get
		(
			EntityQuery	query,
			AlertLoadSpan loadSpan
		)
		{
			// A null query is rejected here; the single-argument overload is the one that loads
			// with no query.
			if (query == null) { throw new ArgumentNullException("query"); }
			ValidateLoadSpan(loadSpan, "loadSpan");

			return (base.LoadCollection(loadSpan, query) as AlertCollection);
		}
		/// <summary>
		/// gets all of the alerts that are current, via dashboard, not 'alerted' via dashboard belongs to the specified rep
		/// </summary>
		/// <param name="loadSpan"> the load span.</param>
		/// <param name="rep"> the supportrep</param>
		/// <returns> all of the active alerts  for a rep</returns>
		internal AlertCollection GetActiveAlertsForRep(AlertLoadSpan loadSpan, SupportRepresentative rep)
		{
			EntityQuery q = new EntityQuery();
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateLoadSpan(loadSpan, "rep");
			// Every column is qualified with the alerts table name, and the values come only
			// through the named parameters added below.
			q.CustomWhereCondition = string.Format
				(
					" {0}.{1} = @met AND {0}.{2} = @alertViaDashboard AND {0}.{3} = @alertedViaDashboard AND {0}.{4} = @id_rep",
					DataDefinitions.Table,
					DataDefinitions.MetColumn,
					DataDefinitions.AlertViaDashboardColumn,
					DataDefinitions.AlertedViaDashboardColumn,
					DataDefinitions.AssigneeIdentifierColumn
				);
			// Parameters live on the shared DataAccessService. They must be added before
			// LoadCollection runs, and finally clears them so a failed load cannot leave them
			// behind for the next query.
			try
			{
				// Matches alerts that are met, set to alert via the dashboard, not yet alerted
				// there, and assigned to the given rep.
				DataAccessService.AddParameter("@met", DataDefinitions.MetColumn, true);
				DataAccessService.AddParameter("@alertViaDashboard", DataDefinitions.AlertViaDashboardColumn, true);
				DataAccessService.AddParameter("@alertedViaDashboard",DataDefinitions.AlertedViaDashboardColumn, false);
				// A null rep throws here, and the finally block still clears the parameters
				// already added.
				DataAccessService.AddParameter("@id_rep", DataDefinitions.AssigneeIdentifierColumn, rep.Identifier);
				return LoadCollection(loadSpan, q) as AlertCollection;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// Gets all of the alerts that are unmet by the creator and are NOT snoozed
		/// </summary>
		/// <param name="loadSpan"> the load span</param>
		/// <returns> a collection of unmet alerts that aren't snoozed</returns>
		internal AlertCollection GetUnMetAlerts(AlertLoadSpan loadSpan)
		{
			EntityQuery q = new EntityQuery();
			ValidateLoadSpan(loadSpan, "loadSpan");
			// An alert counts as snoozed while its reinstatement date has not yet passed. A NULL
			// date means it was never snoozed, so it is included. Because the test is strict, an
			// alert whose date equals the cutoff is still left out.
			q.CustomWhereCondition = string.Format(" {0}.{1} = @met AND ({0}.{2} < @currentDate OR {0}.{2} IS NULL)", DataDefinitions.Table, DataDefinitions.MetColumn, DataDefinitions.ReinstatementDateColumn, DateTime.Now);
			try
			{
				DataAccessService.AddParameter("@met", DataDefinitions.MetColumn, false);
				// This value sets the cutoff. It is read once here, so every row is compared
				// against the same instant.
				DataAccessService.AddParameter("@currentDate", DataDefinitions.ReinstatementDateColumn, DateTime.Now);
				return LoadCollection(loadSpan, q) as AlertCollection;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// gets all of the alerts that have the given alert as a the alert's parent
		/// </summary>
		/// <param name="alert"> the parent alert whose children are retrieved</param>
		/// <param name="loadSpan"> the processing load span</param>
		/// <returns> the list of child alerts</returns>
		internal AlertCollection GetChildren(Alert alert,AlertLoadSpan loadSpan)
		{
			EntityQuery q = new EntityQuery();
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Only direct children match; grandchildren keep their own parent and are not
			// returned.
			q.CustomWhereCondition = string.Format(" {0}.{1} = @id_parent", DataDefinitions.Table, DataDefinitions.ParentIdentifierColumn);
			try
			{
				// A null alert throws here, and the finally block still clears the parameters.
				DataAccessService.AddParameter("@id_parent", DataDefinitions.ParentIdentifierColumn, alert.Identifier);
				return LoadCollection(loadSpan, q) as AlertCollection;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#region nested type to localize column definitions

		/// <summary>
		/// Data column definitions for the <see cref="AlertCollectionProvider"/> instance.
		/// </summary>
		private class DataDefinitions : AlertProvider.DataDefinitions
		{	
			#region constructors...

			/// <summary>
			/// Initializes a new instance of the <see cref="DataDefinitions"/> class.
			/// </summary>
			public DataDefinitions()
			{
			}

			#endregion		
		}
		#endregion
	}
}
