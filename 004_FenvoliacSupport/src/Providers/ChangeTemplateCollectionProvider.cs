namespace Fenvolia.cSupport.Providers
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;

	/// <summary>
	///		This Provider is used to handle collections of ChangeTemplate business entities.
	/// </summary>
	internal class ChangeTemplateCollectionProvider : ChangeTemplateProviderBase
	{
		/// <summary>
		///		Gets the items in the data store as an entity collection.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///		An ChangeTemplateCollection that is loaded with all the items in the data store.
		/// </returns>
		internal ChangeTemplateCollection Get(ChangeTemplateLoadSpan loadSpan)
		{

			// The load span is checked before any query object is built.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// An empty EntityQuery still goes through the filtered overload, so this returns only
			// rows whose IsWorkflowTemplate column is 0.
			return this.Get(new EntityQuery(), loadSpan);
		}

		/// <summary>
		///     Gets the items that match the specified criteria.
		/// </summary>
		/// <param name="query">
		///     An EntityQuery containing the criteria for a query.
		/// </param>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///     An ChangeTemplateCollection that is loaded with all the items that meet the supplied criteria.
		/// </returns>
		internal ChangeTemplateCollection Get(
			EntityQuery query,
			ChangeTemplateLoadSpan loadSpan)
		{

			// A null query is rejected rather than read as "no criteria", because the
			// wizard-template filter is appended to it.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Only retrieve wizard templates.
			string nonWorkflowTemplateCriterion = string.Format("{0}.{1} = 0", DataDefinitionsBase.Table, DataDefinitionsBase.IsWorkflowTemplate);

			// The filter is ANDed onto the caller's condition and written back into the caller's
			// EntityQuery. A query reused across calls therefore gains the filter again on each
			// call. Example: "X = 1" becomes "(X = 1) AND <table>.<IsWorkflowTemplate> = 0".
			if (query.CustomWhereCondition.Length > 0)
			{
				query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, nonWorkflowTemplateCriterion);
			}
			else
			{
				query.CustomWhereCondition = nonWorkflowTemplateCriterion;
			}

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///     Gets all reps change wizard templates of a specific change type.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <param name="type">
		///		The ChangeType of the templates to retrieve. Specify 0 to retrieve any type.
		/// </param>
		/// <returns>
		///     A ChangeTemplateCollection that is loaded with the supplied values.
		/// </returns>
		internal ChangeTemplateCollection GetRepTemplates(
			ChangeTemplateLoadSpan loadSpan, 
			ChangeType type)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// Reps see only wizard templates with AVAILABLE_TO_REPS = 1. Workflow templates are
			// excluded here.
			string criteria = string.Format("{0}.{1} = 1 AND {0}.{2} = 0", DataDefinitionsBase.Table, "AVAILABLE_TO_REPS", DataDefinitionsBase.IsWorkflowTemplate);

			// ChangeType.None adds neither the join nor the type filter, so templates of every
			// type are returned. CHANGE_TYPES is joined only when its TYPE column is compared.
			if (type != ChangeType.None)
			{
				query.Joins.Add(
					string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
					"CHANGE_TYPES",
					DataDefinitionsBase.Table,
					"ID_CHANGE_TYPE",
					"ID"));

				// The enum's integer value is compared with CHANGE_TYPES.TYPE, so the enum values
				// must match the numbers stored in that column.
				criteria = string.Format("{0} AND {1}.{2} = {3}",
					criteria,
					"CHANGE_TYPES",
					"TYPE",
					(int)type);
			}

			query.CustomWhereCondition = criteria;

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///     Gets all customer change wizard templates of a specific change type.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <param name="type">
		///		The ChangeType of the templates to retrieve. Specify 0 to retrieve any type.
		/// </param>
		/// <returns>
		///     A ChangeTemplateCollection that is loaded with the supplied values.
		/// </returns>
		internal ChangeTemplateCollection GetCustomerTemplates(
			ChangeTemplateLoadSpan loadSpan, 
			ChangeType type)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// This is the same filtering as GetRepTemplates, but keyed on AVAILABLE_TO_CUSTOMERS.
			string criteria = string.Format("{0}.{1} = 1 AND {0}.{2} = 0", DataDefinitionsBase.Table, "AVAILABLE_TO_CUSTOMERS", DataDefinitionsBase.IsWorkflowTemplate);

			if (type != ChangeType.None)
			{
				query.Joins.Add(
					string.Format(
					" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
					"CHANGE_TYPES",
					DataDefinitionsBase.Table,
					"ID_CHANGE_TYPE",
					"ID"));

				criteria = string.Format("{0} AND {1}.{2} = {3}",
					criteria,
					"CHANGE_TYPES",
					"TYPE",
					(int)type);
			}

			query.CustomWhereCondition = criteria;

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///     Gets all reps change workflow templates.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///     A ChangeTemplateCollection that is loaded with the supplied values.
		/// </returns>
		internal ChangeTemplateCollection GetRepWorkflowTemplates(ChangeTemplateLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// A workflow template qualifies only if the WORKFLOW XML of some
			// CHANGE_WORKFLOW_DEFINITIONS row names it as the first TemplateId attribute in
			// document order. Later templates in a definition are not matched. Example: a
			// definition listing templates 7 then 9 makes only 7 eligible.
			string criteria = string.Format(
				"{0}.{1} = 1 AND {0}.{2} = 1 AND {0}.{3} IN (SELECT {4}.value('(//WorkflowItems/WorkflowItem/@TemplateId)[1]', 'int') FROM {5})",
				DataDefinitionsBase.Table,
				"AVAILABLE_TO_REPS",
				DataDefinitionsBase.IsWorkflowTemplate,
				DataDefinitionsBase.Identifier,
				"WORKFLOW",
				"CHANGE_WORKFLOW_DEFINITIONS");
			
			query.CustomWhereCondition = criteria;

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///     Gets all customer change workflow templates.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///     A ChangeTemplateCollection that is loaded with the supplied values.
		/// </returns>
		internal ChangeTemplateCollection GetCustomerWorkflowTemplates(ChangeTemplateLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// This is the same as GetRepWorkflowTemplates, but keyed on AVAILABLE_TO_CUSTOMERS.
			string criteria = string.Format(
				"{0}.{1} = 1 AND {0}.{2} = 1 AND {0}.{3} IN (SELECT {4}.value('(//WorkflowItems/WorkflowItem/@TemplateId)[1]', 'int') FROM {5})",
				DataDefinitionsBase.Table,
				"AVAILABLE_TO_CUSTOMERS",
				DataDefinitionsBase.IsWorkflowTemplate,
				DataDefinitionsBase.Identifier,
				"WORKFLOW",
				"CHANGE_WORKFLOW_DEFINITIONS");
			
			query.CustomWhereCondition = criteria;

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		///     Gets all change workflow templates.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///     A ChangeTemplateCollection that is loaded with the supplied values.
		/// </returns>
		internal ChangeTemplateCollection GetWorkflowTemplates(ChangeTemplateLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// No availability flag is checked, so templates for reps and for customers both
			// appear, subject to the same first-TemplateId rule.
			string criteria = string.Format(
				"{0}.{1} = 1 AND {0}.{2} IN (SELECT {3}.value('(//WorkflowItems/WorkflowItem/@TemplateId)[1]', 'int') FROM {4})",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.IsWorkflowTemplate,
				DataDefinitionsBase.Identifier,
				"WORKFLOW",
				"CHANGE_WORKFLOW_DEFINITIONS");
			
			query.CustomWhereCondition = criteria;

			return this.LoadCollection(loadSpan, query);
		}

		#region DataDefinitions
		/// <summary>
		///		Defines the table, columns, and constraints used by the ChangeTemplate collection Provider.
		/// </summary>
		private class DataDefinitions : ChangeTemplateProvider.DataDefinitions
		{
		}
		#endregion
	}
}
