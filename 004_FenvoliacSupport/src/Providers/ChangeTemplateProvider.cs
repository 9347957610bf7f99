namespace Fenvolia.cSupport.Providers
{
	using System.Data;
	using System.Text;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;
	using Fenvolia.Data.Access;

	/// <summary>
	///		This Provider is used to handle individual ChangeTemplate business entities.
	/// </summary>
	internal class ChangeTemplateProvider : ChangeTemplateProviderBase
	{

		#region Public methods
		#region Delete
		/// <summary>
		///     Deletes the supplied changeTemplate from the data store.
		/// </summary>
		/// <param name="changeTemplate">
		///		The ChangeTemplate to delete.
		/// </param>
		internal void Delete(ChangeTemplate changeTemplate)
		{
			this.ValidateEntity(changeTemplate, "changeTemplate");

			StringBuilder sql = new StringBuilder("DELETE FROM ");

			sql.AppendFormat("{0}", DataDefinitionsBase.Table);

			// The identifier is passed as @identifier rather than written into the SQL text.
			sql.AppendFormat(" WHERE {0} = @identifier", DataDefinitionsBase.Identifier);

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplate.Identifier);

				this.DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// ensure that all resources used by the DataAccessService are freed.
				this.DataAccessService.ClearParameters();
			}
		}
		#endregion
		#endregion
		#region Public overrides
		#region GetDuplicateEntity

		/// <summary>
		///		Gets the first ChangeTemplate found in the data store that has the same value for the
		///		property(ies) that are supposed to be unique. This is intended to be a check for duplicate
		///		values in non-identifier properties.
		/// </summary>
		/// <param name="changeTemplate">
		///		The ChangeTemplate look for a duplicate of.
		///	</param>
		/// <param name="loadSpan">
		///		The load span to use when loading the duplicate ChangeTemplate.
		///	</param>
		/// <returns>
		///		The ChangeTemplate that is a duplicate for the specified
		///		changeTemplate as defined by the GetDuplicateEntity. Null is returned
		///		if no duplicates are found in the data store.
		/// </returns>
		internal override ChangeTemplate GetDuplicateEntity(
			ChangeTemplate changeTemplate,
			ChangeTemplateLoadSpan loadSpan)
		{
			this.ValidateEntity(changeTemplate, "changeTemplate", false);

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder query = new StringBuilder();

			// The entity's own row is excluded, so saving an existing template does not report it
			// as its own duplicate.
			query.Append(DataDefinitionsBase.Identifier);
			query.Append(" != @identifier AND ");

			// Names only have to be unique among templates of the same kind. A wizard template and
			// a workflow template may share a name.
			query.Append(DataDefinitionsBase.IsWorkflowTemplate);

			query.AppendFormat(" = {0}", changeTemplate.IsWorkflowTemplate ? "1" : "0");

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplate.Identifier);

				this.DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, changeTemplate.Name);

				// Both sides are lowercased, so names that differ only in case, such as "Review"
				// and "REVIEW", count as duplicates.
				query.Append(" AND LOWER(");
				query.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				query.Append(") = LOWER(@Name)");

				EntityQuery entityQuery = new EntityQuery();

				entityQuery.CustomWhereCondition = query.ToString();

				reader = this.GetReader(loadSpan, entityQuery);

				// Only the first matching row is loaded. Null means no other template of this kind
				// has the name.
				if (reader != null && reader.Read())
				{
				ChangeTemplate duplicateChangeTemplate = new ChangeTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(duplicateChangeTemplate, reader);
				}

				return null;
			}
			finally
			{
				// ensure that all resources used by the DataAccessService are freed.
				this.DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion
		#endregion

		#region DataDefinitions
		/// <summary>
		///		Defines the table, columns, and constraints used by the ChangeTemplate Provider.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion
	}
}
