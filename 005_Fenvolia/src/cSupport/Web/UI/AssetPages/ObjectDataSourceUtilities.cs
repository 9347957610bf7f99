/*
 * Turns a sort expression into a GenericComparer and sorts a List in place; an empty expression
 * leaves the list untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fenvolia.Collections;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
    public class ObjectDataSourceUtilities<T>
    {
        /// <summary>
        /// if SortExpression=<propery> then sorts by ascending SortExpresson=<property> DESC then sorts by descending.
        /// </summary>
        public static void Sort(string sortExpression, List<T> list)
        {
            if (sortExpression != String.Empty)
            {
                GenericComparer<T>.SortDirection sortDirection = GenericComparer<T>.SortDirection.Ascending;
                // The match is case-sensitive, so "Type DESC" sorts descending while "Type desc"
                // stays ascending.
                if (sortExpression.Contains(" DESC"))
                {
                    sortDirection = GenericComparer<T>.SortDirection.Descending; 
                }

                // Only the first space-separated word is used, so "ProfileName DESC" yields sortBy
                // "ProfileName".
                var x = sortExpression.Split(' ');
                var sortBy = x[0];

                list.Sort(
                    new GenericComparer<T>(sortDirection, sortBy)
                );
            }

        }
    }
}
