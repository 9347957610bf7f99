/*
 * Loads collections of portal components through the base class's LoadCollection, either with no
 * query, with a caller's query, or filtered by support representative or by dashboard. The
 * filtered methods build an EntityQuery whose SQL names a parameter, register that parameter on
 * the shared DataAccessService, and clear the parameters in a finally block so none carry over
 * into the next command.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using System;

namespace Fenvolia.cSupport.Providers
{
	internal class PortalComponentCollectionProvider : Generated.PortalComponentProviderBase
	{
		internal PortalComponentCollection Get( PortalComponentLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			// Passes null as the query, unlike the overload below, which rejects a null query.
			return base.LoadCollection( loadSpan, null );
		}

		internal PortalComponentCollection Get( EntityQuery query, PortalComponentLoadSpan loadSpan )
		{
			if( query == null ) { throw new ArgumentNullException( "query" ); }

			ValidateLoadSpan( loadSpan, "loadSpan" );
			return base.LoadCollection( loadSpan, query );
		}

		internal PortalComponentCollection GetPortalComponentsForRep( PortalComponentLoadSpan loadSpan, SupportRepresentative rep )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			EntityQuery query = new EntityQuery();
			// Yields "ID_REP = @id_rep"; the parameter name must match the one added below.
			query.CustomWhereCondition = string.Format( "{0} = @id_rep", "ID_REP" );
			try
			{
				// rep must not be null, because its Identifier is read here; this happens inside
				// the try, so the finally still clears the parameters.
				this.DataAccessService.AddParameter( "@id_rep", PortalComponentProviderBase.DataDefinitionsBase.SupportRepresentativeIdentifierColumn, rep.Identifier );
				return base.LoadCollection( loadSpan, query );
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		internal PortalComponentCollection GetComponentsForDashBoard( NewDashboard dashboard, PortalComponentLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			EntityQuery query = new EntityQuery();
			// Produces " INNER JOIN DASHBOARD_COMPONENTS ON PORTAL_COMPONENTS.ID =
			// DASHBOARD_COMPONENTS.ID_COMPONENT", so only components that have a link row are
			// returned.
			query.Joins.Add( string.Format( " INNER JOIN {0} ON {1}.{2} = {0}.{3}", PortalComponentProvider.DataDefinitions.DashboardComponentsTable, "PORTAL_COMPONENTS", "ID", PortalComponentProvider.DataDefinitions.DashboardComponentsComponentIdentifier ) );
			// Yields "DASHBOARD_COMPONENTS.ID_DASHBOARD = @id_dashboard", qualified with the link
			// table's name.
			query.CustomWhereCondition = string.Format( "{0}.{1} = @id_dashboard", PortalComponentProvider.DataDefinitions.DashboardComponentsTable, PortalComponentProvider.DataDefinitions.DashboardComponentsDashboardIdentifier );
			try
			{
				// Binds the dashboard's Identifier using the Int64 column info from
				// PortalComponentProvider.DataDefinitions.
				this.DataAccessService.AddParameter( "@id_dashboard", PortalComponentProvider.DataDefinitions.DashboardComponentsDashboardIdentifierColumn, dashboard.Identifier );
				return base.LoadCollection( loadSpan, query );
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Adds no members of its own and only reuses the constants and column infos of
		/// PortalComponentProvider.DataDefinitions.
		/// </summary>
		class DataDefinitions : PortalComponentProvider.DataDefinitions
		{
			public DataDefinitions()
				: base()
			{ }
		}
	}
}
