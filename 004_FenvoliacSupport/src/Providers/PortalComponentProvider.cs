/*
 * Deletes a single portal component by its ID, and looks up the component that matches a
 * representative, a type and two parameters. Both methods build parametrized SQL, bind values on
 * the shared DataAccessService, and clear them in a finally block so that later commands start
 * with no parameters. The nested DataDefinitions adds the DASHBOARD_COMPONENTS table and column
 * names, along with Int64 column infos, which the collection provider uses to join components to
 * dashboards.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using System.Data;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	internal class PortalComponentProvider : PortalComponentProviderBase
	{
		//================================================================================
		internal void Delete( PortalComponent portalComponent )
		{
			base.ValidateEntity( portalComponent, "portalComponent" );

			// The @identifier name must match the parameter added inside the try.
			string sql = "DELETE FROM PORTAL_COMPONENTS WHERE ID = @identifier";

			try
			{
				this.DataAccessService.AddParameter( "@identifier", PortalComponentProvider.DataDefinitions.IdentifierColumn, portalComponent.Identifier );
				this.DataAccessService.Execute( CommandType.Text, sql.ToString() );
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		//================================================================================
		internal PortalComponent GetPortalComponentForRepAndParameters( PortalComponent component, PortalComponentLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			EntityQuery query = new EntityQuery();
			// Formats to "ID_REP = @id_rep AND TYPE = @type AND PARAM_1 = @param1 AND PARAM_2 =
			// @param2", so a row matches only when all four values are equal.
			query.CustomWhereCondition = string.Format( @"{0} = @id_rep AND {1} = @type AND {2} = @param1 AND {3} = @param2",
				"ID_REP",
				"TYPE",
				"PARAM_1", "PARAM_2" );
			try
			{
				// component.SupportRepresentative must be set. If any later AddParameter call
				// throws, the finally still clears the parameters already added.
				this.DataAccessService.AddParameter( "@id_rep", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, component.SupportRepresentative.Identifier );
				this.DataAccessService.AddParameter( "@type", DataDefinitionsBase.TypeColumn, component.Type );
				this.DataAccessService.AddParameter( "@param1", DataDefinitionsBase.Parameter_1Column, component.Parameter_1 );
				this.DataAccessService.AddParameter( "@param2", DataDefinitionsBase.Parameter_2Column, component.Parameter_2 );
				PortalComponentCollection components = base.LoadCollection( loadSpan, query );
				// If several rows match, only the first one loaded is returned. If none match, a
				// new PortalComponent built from 0 and the load span is returned, so callers never
				// get null.
				return components.Count > 0 ? components[ 0 ]
					: new PortalComponent( 0, loadSpan );
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}
		//================================================================================
		internal class DataDefinitions : PortalComponentProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// Names of the link table between dashboards and components, used by the collection
			/// provider's dashboard join.
			/// </summary>
			public const string DashboardComponentsTable = "DASHBOARD_COMPONENTS";
			public const string DashboardComponentsDashboardIdentifier = "ID_DASHBOARD";
			public const string DashboardComponentsComponentIdentifier = "ID_COMPONENT";

			public DataDefinitions()
				: base()
			{ }



			public static readonly ColumnInfo DashboardComponentsDashboardIdentifierColumn =
				new ColumnInfo( DashboardComponentsDashboardIdentifier, ParameterType.Int64 );


			/// <summary>
			/// Int64 column info for the component ID column of the link table.
			/// </summary>
			public static readonly ColumnInfo DashboardComponentsComponentIdentifierColumn =
				new ColumnInfo( DashboardComponentsComponentIdentifier, ParameterType.Int64 );
		}
	}
}
