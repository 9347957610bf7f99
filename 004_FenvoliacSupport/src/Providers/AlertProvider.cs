using System;
using System.Data;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class AlertProvider : AlertProviderBase
	{
		/// <summary>
		/// Deletes the specified alert, detaching any child alerts first.
		/// </summary>
		internal void Delete(Alert alert)
		{
			ValidateEntity(alert, "alert");

			StringBuilder sql = new StringBuilder();
			// Children are detached first, in the same batch, so no alert is left pointing at the
			// deleted row. The one @identifier parameter serves both statements.
			sql.AppendFormat("UPDATE {0} SET {1} = NULL WHERE {1} = @identifier{2}{2}", DataDefinitions.Table,DataDefinitions.ParentIdentifierColumn, Environment.NewLine);
			sql.AppendFormat("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitions.Table, DataDefinitions.IdentifierColumn);
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, alert.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#region nested type to localize column definitions

		/// <summary>
		/// Data column definitions for the <see cref="AlertProvider"/> instance.
		/// </summary>
		internal class DataDefinitions : AlertProviderBase.DataDefinitionsBase
		{

			/// <summary>
			/// Initializes a new instance of the <see cref="DataDefinitions"/> class.
			/// </summary>
			public DataDefinitions()
			{
			}
		}
		#endregion
	}
}
