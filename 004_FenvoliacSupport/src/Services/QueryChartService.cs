using System;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides service methods for the <see cref="QueryChartProvider"/> class and the <see cref="QueryChart"/> entity.
	/// </summary>
	public class QueryChartService: ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryChartService"/> class that does not allow instantiation.
		/// </summary>
		private QueryChartService() { }

		#endregion

		#region Methods

		#region Get

		/// <summary>
		/// Retrieves a specific <see cref="QueryChart"/> instance for the given identifier.
		/// </summary>
		/// <param name="identifier">The unique identity of the <see cref="QueryChart"/> record requested for retrieval.</param>
		/// <param name="loadSpan">A set of data describing the populated and unpopulated properties (with their respective load statuses) and loaded and unloaded related entities (with their respective load statuses) for the requested data load.</param>
		/// <returns>
		/// A <see cref="QueryChart"/> instance.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is not greater than zero.</exception>
		public static QueryChart Get(int identifier, QueryChartLoadSpan loadSpan)
		{
			// Both checks run before a provider is opened, so a bad identifier or load span never
			// reaches the data store.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			QueryChart queryChart = null;

			using (QueryChartProvider provider = new QueryChartProvider())
			{
				queryChart = provider.Get(identifier, loadSpan);
			}

			// The query is filled only when the load span marked it loaded, it already has a
			// stored record and its properties were requested. A new query has nothing stored to
			// fill from.
			if (queryChart.LoadSpan.Query.State == LoadSpanState.Loaded && !queryChart.Query.IsNew && queryChart.LoadSpan.Query.LoadProperties)
			{
				QueryService.Fill(queryChart.Query);
			}

			// Related collections are fetched only on request, each through its own service after
			// the chart's own provider has been disposed.
			if (queryChart.LoadSpan.GroupsWithAccess.Load)
			{
				// The assignment is bracketed by the loading status so the chart treats it as part
				// of a load rather than as a change made by the caller.
				queryChart.SetLoadingStatus(true);

				queryChart.GroupsWithAccess =
					GroupCollectionService.GetGroupsWithAccessForMember(queryChart, queryChart.LoadSpan.GroupsWithAccess);

				queryChart.SetLoadingStatus(false);
			}

			if (queryChart.LoadSpan.SupportRepresentativesWithAccess.Load)
			{
				queryChart.SetLoadingStatus(true);

				queryChart.SupportRepresentativesWithAccess =
					SupportRepresentativeCollectionService.GetSupportRepresentativesWithAccessForMember(queryChart, queryChart.LoadSpan.SupportRepresentativesWithAccess);

				queryChart.SetLoadingStatus(false);
			}

			return queryChart;
		}

		/// <summary>
		/// Retrieves the properties for the <see cref="QueryChart"/> instance's current state.
		/// </summary>
		/// <param name="queryChart">The <see cref="QueryChart"/> instance for which the properties will be retrieved.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="queryChart"/> parameter cannot be null.</exception>
		internal static void Fill(QueryChart queryChart)
		{
			ServiceBase.ValidateEntity(queryChart, "queryChart");

			// Nothing is read, including the access collections, unless properties were requested.
			if (queryChart.LoadSpan.LoadProperties)
			{
				using (QueryChartProvider provider = new QueryChartProvider())
				{
					provider.Fill(queryChart);
				}

				// A collection whose state is Dirty is not reloaded, so a refill never overwrites
				// unsaved access changes.
				if (queryChart.LoadSpan.GroupsWithAccess.Load &&
					queryChart.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty)
				{
					queryChart.SetLoadingStatus(true);

					queryChart.GroupsWithAccess =
						GroupCollectionService.GetGroupsWithAccessForMember(queryChart, queryChart.LoadSpan.GroupsWithAccess);

					queryChart.SetLoadingStatus(false);
				}

				if (queryChart.LoadSpan.SupportRepresentativesWithAccess.Load &&
					queryChart.LoadSpan.SupportRepresentativesWithAccess.State != LoadSpanState.Dirty)
				{
					queryChart.SetLoadingStatus(true);

					queryChart.SupportRepresentativesWithAccess =
						SupportRepresentativeCollectionService.GetSupportRepresentativesWithAccessForMember(queryChart, queryChart.LoadSpan.SupportRepresentativesWithAccess);

					queryChart.SetLoadingStatus(false);
				}
			}
		}

		#endregion

		#region Save

		/// <summary>
		/// Saves a <see cref="QueryChart"/> instance to the data store.
		/// </summary> 
		/// <param name="queryChart">The <see cref="QueryChart"/> instance to save.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="queryChart"/> parameter cannot be null.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="CountColumn"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="OrderByColumn"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="Title"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="IsChart"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="Module"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="Query"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentException">The <see cref="Author"/> property is not dirty.</exception>
		/// <exception cref="System.ArgumentNullException">The <see cref="CountColumn"/> property cannot be null.</exception>
		/// <exception cref="System.ArgumentNullException">The <see cref="OrderByColumn"/> property cannot be null.</exception>
		/// <exception cref="System.ArgumentNullException">The <see cref="Title"/> property cannot be null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">The <see cref="Title"/> property cannot be empty.</exception>
		/// <exception cref="Fenvolia.Exceptions.DuplicateEntryException">The <see cref="QueryChart">QueryChart</see> specified already exists.</exception>
		public static void Save(QueryChart queryChart)
		{
			ServiceBase.ValidateEntity(queryChart, "queryChart", false);

			// A chart with no changes returns without opening a provider, and its load span
			// statuses stay as they are.
			if (!queryChart.LoadSpan.IsDirty)
			{
				return;
			}

			// Every check below runs before the provider is opened, so a chart that fails one
			// writes nothing. A new chart must have all seven fields set. An existing chart is
			// checked only on the fields it changed.
			QueryChart duplicateQueryChart = null;

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.CountColumn.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "queryChart.CountColumn");
			}

			// The CountColumn cannot be null.
			if (queryChart.LoadSpan.CountColumn.State == LoadSpanState.Dirty && queryChart.CountColumn == null)
			{
				throw new ArgumentNullException("queryChart.CountColumn", "The parameter cannot be null.");
			}

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.OrderByColumn.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "queryChart.OrderByColumn");
			}

			// The OrderByColumn cannot be null.
			if (queryChart.LoadSpan.OrderByColumn.State == LoadSpanState.Dirty && queryChart.OrderByColumn == null)
			{
				throw new ArgumentNullException("queryChart.OrderByColumn", "The parameter cannot be null.");
			}

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.Title.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "queryChart.Title");
			}

			// The Title cannot be null or empty.
			if (queryChart.LoadSpan.Title.State == LoadSpanState.Dirty)
			{
				if (queryChart.Title == null)
				{
					throw new ArgumentNullException("queryChart.Title", "The parameter cannot be null.");
				}

				// Only an exact empty string is refused. A title made only of spaces passes this
				// check.
				if (queryChart.Title == String.Empty)
				{
					throw new ArgumentOutOfRangeException("queryChart.Title", queryChart.Title, "The value is not valid.");
				}
			}

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.IsChart.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "queryChart.IsChart");
			}

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.Module.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Module");
			}

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.Query.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Query");
			}

			// The column must be dirty if the QueryChart is new.
			if (queryChart.IsNew && queryChart.LoadSpan.Author.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Author");
			}

			using (QueryChartProvider provider = new QueryChartProvider())
			{
				// Check to make sure there isn't a duplicate.
				QueryChartLoadSpan loadSpan = new QueryChartLoadSpan(false);

				queryChart.LoadSpan.Title.Load = true;
				queryChart.LoadSpan.Author.Load = true;

				// The duplicate check runs before both insert and update, so renaming an existing
				// chart can also be refused.
				duplicateQueryChart = provider.GetDuplicateEntity(queryChart, loadSpan);

				if (duplicateQueryChart != null)
				{
					var ex = new DuplicateEntryException("Duplicate entry found.");
					// The exception carries the title under the key "Title" for the caller to
					// report.
					ex.Parameters.Add("Title", queryChart.Title.ToString());

					throw ex;
				}

				if (queryChart.IsNew)
				{
					provider.Insert(queryChart);
				}
				else
				{
					provider.Update(queryChart);
				}
			}

			// Save child collections as appropriate.

			// Many-to-Many
			if (queryChart.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
			{
				GroupService.SaveGroupsWithAccessForMember(queryChart);
			}

			if (queryChart.LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.Dirty)
			{
				SupportRepresentativeService.SaveSupportRepresentativesWithAccessForMember(queryChart);
			}

			// The statuses are reset last, so if any save above throws, the chart stays dirty and
			// a later Save writes it again.
			ServiceBase.UpdateDirtyLoadSpanStatuses(queryChart.LoadSpan);
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes the specified <see cref="QueryChart"/> instance from the data store.
		/// </summary>
		/// <param name="queryChart">The <see cref="QueryChart"/> instance to be deleted.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="queryChart"/> parameter cannot be null.</exception>
		public static void Delete(QueryChart queryChart)
		{
			ServiceBase.ValidateEntity(queryChart, "queryChart");

			using (QueryChartProvider provider = new QueryChartProvider())
			{
				provider.Delete(queryChart);
			}
		}

		#endregion

		#endregion
	}
}
