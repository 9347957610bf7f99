/*
 * Produces chart data for a saved query. ZetChartItems loads the query's text and view name, asks
 * the query-results service for grouped counts of one column, and converts the first table of the
 * returned DataSet into ChartItem objects. Any date part other than DatePart.Null selects the
 * overload that takes a date part for the grouping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Fenvolia.cSupport.Api.Entities;
using ApiServices = Fenvolia.cSupport.Services;
using BusEntities = Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region GetChartItems
        /// <summary>
        /// Gets a list of chartItems based on the query identifier and the column name
        /// </summary>
        /// <param name="queryIdentifier"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public List<ChartItem> ZetChartItems(int queryIdentifier, String columnName, String orderBy, DatePart chartDate, int topValue, SupportRepresentative rep, ChartSortDirection sortDirection, int takeValue)
        {
            DataSet tmpDataset = null;

            try
            {
                // Only Query and ViewName are flagged, so the query's other properties are not
                // loaded when it is passed on.
                QueryLoadSpan loadSpan = new QueryLoadSpan();
                loadSpan.Query.Load = true;
                loadSpan.ViewName.Load = true;

                BusEntities.Query query = new BusEntities.Query(queryIdentifier, loadSpan);

                if (chartDate != DatePart.Null)
                {
                    // API enums are converted to business enums through their int values, so each
                    // pair must keep the same numeric members. rep is converted with an explicit
                    // cast.
                    tmpDataset = ApiServices.QueryResultsService.GetGroupCounts(
                    query, columnName, orderBy, (BusEntities.DatePart)(int)chartDate, topValue, (BusEntities.SupportRepresentative)rep, (BusEntities.ChartSortDirection)((int)sortDirection), takeValue);
                }
                else
                {
                    tmpDataset = ApiServices.QueryResultsService.GetGroupCounts(
                    query, columnName, orderBy, topValue, (BusEntities.SupportRepresentative)rep, (BusEntities.ChartSortDirection)((int)sortDirection), takeValue);
                }
            }
            catch (Exception ex)
            {
                // The exception is published before it is rethrown, so callers still see the
                // failure.
                Fenvolia.Exceptions.ExceptionManager.Publish(ex);
                throw ex;
            }
            return GetChartItemListFromDataset(tmpDataset);
        }
        #endregion

        #region GetChartItemListFromDataset

        private List<ChartItem> GetChartItemListFromDataset(DataSet dataset)
        {
            List<ChartItem> chartItems = new List<ChartItem>();
            if (DataAccessHelper.DataSetContainsRows(dataset))
            {
                for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                {
                    // COUNT must hold a boxed int, or the cast throws. Single quotes in
                    // COUNT_DISPLAY get a backslash before the text is HTML-encoded.
                    chartItems.Add(new ChartItem((int)dataset.Tables[0].Rows[i]["COUNT"],
                        System.Web.HttpUtility.HtmlEncode(dataset.Tables[0].Rows[i]["COUNT_DISPLAY"].ToString().Replace("'", "\\'"))));
                }
            }
            else
            {
                // With no rows, one default ChartItem is returned, so the list is never empty.
                chartItems.Add(new ChartItem());
            }

            return chartItems; 
        }

        #endregion
    }
}
