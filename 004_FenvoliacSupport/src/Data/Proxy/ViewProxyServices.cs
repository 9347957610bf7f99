/*
 * Returns schema information for a text query through the inherited das field, and turns any
 * exception into a null result.
 */
#region Using Directives
using System.Data;
using Fenvolia.Data.Access;
#endregion

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// A proxy to deal with the CrossTab View report builder.
	/// </summary>
	public class ViewProxyServices : DataProxyService
	{
		/// <summary>
		/// Gets the schema for the query that is passed in.
		/// </summary>
		/// <param name="query">The query which is used to generate the schema for the query.</param>
		/// <returns>An IDataReader interface pointer containing schema for the query</returns>
		public IDataReader GetSchemaForQuery(string query)
		{
			try
			{
				return das.GetSchema(CommandType.Text, query);
			}
			catch
			{
				// Every exception is swallowed here, so callers must check for null before reading
				// the schema.
				return null;
			}
		}
	}
}
