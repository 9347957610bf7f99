/*
 * Thin pass-throughs to QueryResultsProvider for query results: paged rows, row counts, category
 * levels, chart group counts, gauge rows and counts, and a check that a view exists. No argument
 * is checked here; every value is handed to the provider unchanged. Each method opens its own
 * provider in a using block. A return inside that block still disposes the provider before the
 * result reaches the caller. The overloads without a sort direction fill in Descending and a
 * takeValue of 0 before forwarding.
 */
using System.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class QueryResultsService : ServiceBase
	{
		#region Constructor

		private QueryResultsService() { }
		#endregion

		#region Static Methods

		#region Get Methods

		#region GetQueryResults

		/// <summary>
		/// startRowIndex, maximumRows, sortExpression and filterExpression go to the provider as
		/// given; null or out-of-range values are not caught here.
		/// </summary>
		public static DataTable GetQueryResults(Query query, int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
			using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetQueryResults(query, startRowIndex, maximumRows, sortExpression, filterExpression);
			}
		}
		#endregion

		#region GetQueryRowCount
		/// <summary>
		/// Counts with the same kind of filter string that GetQueryResults accepts.
		/// </summary>
		public static int GetQueryRowCount(Query query, string filterExpression) {
			using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetQueryRowCount(query, filterExpression);
			}
		}
		#endregion

		#region GetQueryCategoriesByLevel
		/// <summary>
		/// The column argument selects which column's categories the provider returns.
		/// </summary>
		public static DataTable GetQueryCategoriesByLevel(Query query, string filterExpression, QueryColumn column) {
			using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetQueryCategoriesByLevel(query, filterExpression, column);
			}
		}
		#endregion

		#region GetGroupCounts

		/// <summary>
		/// Fills in Descending and a takeValue of 0, then calls the full overload that takes a
		/// DatePart.
		/// </summary>
		public static DataSet GetGroupCounts(Query query, string columnName, string orderBy, DatePart chartDate, int topValue, SupportRepresentative rep) {
			return GetGroupCounts(query, columnName, orderBy, chartDate, topValue, rep, ChartSortDirection.Descending, 0);
		}

		/// <summary>
		/// The full form with a DatePart; all eight arguments are passed through in the same order.
		/// </summary>
		public static DataSet GetGroupCounts(Query query, string columnName, string orderBy, DatePart chartDate, int topValue, SupportRepresentative rep, ChartSortDirection sortDirection, int takeValue ) {
			using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetGroupCounts(query, columnName, orderBy, chartDate, topValue, rep, sortDirection, takeValue);
			}
		}

		/// <summary>
		/// Like the DatePart overload, but forwards to the form without a DatePart, using the same
		/// Descending and 0 defaults.
		/// </summary>
		public static DataSet GetGroupCounts(Query query, string columnName, string orderBy, int topValue, SupportRepresentative rep) {
			return GetGroupCounts(query, columnName, orderBy, topValue, rep, ChartSortDirection.Descending, 0);
		}

		/// <summary>
		/// The provider call here takes no DatePart, unlike the overload above.
		/// </summary>
		public static DataSet GetGroupCounts(Query query, string columnName, string orderBy, int topValue, SupportRepresentative rep, ChartSortDirection sortDirection, int takeValue) {
			using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetGroupCounts(query, columnName, orderBy, topValue, rep, sortDirection, takeValue);
			}
		}
		#endregion

		#region GetGaugeRows


		/// <summary>
		/// This method returns the distinct column count from the resource Table Based on the Query
		/// </summary>
		/// <param name="query">Query object</param>
		/// <param name="columnName">Get values for the particular column from the database</param>
		/// <param name="rep">Support Representative</param>
		public static DataSet GetGaugeRows(Query query, string columnName, SupportRepresentative rep) {
			// The result is the provider's DataSet, returned without change.
			using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetGaugeRows(query, columnName, rep);
			}
		}

        /// <summary>
        /// This method returns the distinct column count from the resource Table Based on the Query
        /// </summary>
        /// <param name="query">Query object</param>
        /// <param name="columnName">Get values for the particular column from the database</param>
        /// <param name="rep">Support Representative</param>
        public static DataSet GetGaugeRows(Query query, string columnName, SupportRepresentative rep, DatePart datePart)
        {
            // Same as the overload above, with a DatePart also passed to the provider.
            using (QueryResultsProvider provider = new QueryResultsProvider())
            {
                return provider.GetGaugeRows(query, columnName, rep, datePart);
            }
        }

		#endregion

		#region GetGaugeCount


        /// <summary>
        /// Gets the count of matching rows based on the gauge value passed.
        /// </summary>
		public static DataSet GetGaugeCount(Query query, string columnName, string gaugeValue, SupportRepresentative rep, bool IsTotalGauge) {
            // IsTotalGauge is passed to the provider as given.
            using (QueryResultsProvider provider = new QueryResultsProvider()) {
				return provider.GetGaugeCount(query, columnName, gaugeValue, rep, IsTotalGauge);
			}
		}

        /// <summary>
        /// Adds a DatePart to the gauge-count call; the other arguments keep their order.
        /// </summary>
        public static DataSet GetGaugeCount(Query query, string columnName, string gaugeValue, SupportRepresentative rep, DatePart datePart, bool IsTotalGauge)
        {
            using (QueryResultsProvider provider = new QueryResultsProvider())
            {
                return provider.GetGaugeCount(query, columnName, gaugeValue, rep, datePart, IsTotalGauge);
            }
        }

		#endregion

        #region ValidateQueryExists
        /// <summary>
        /// Returns the provider's answer for the given view name as is.
        /// </summary>
        public static bool ValidateQueryExists(string viewName)
        {
            using (QueryResultsProvider provider = new QueryResultsProvider())
            {
                return provider.ValidateQueryExists(viewName);
            }
        }
        #endregion

        #endregion
        #endregion
	}
}
