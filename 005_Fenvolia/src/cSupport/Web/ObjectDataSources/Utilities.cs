/*
 * Sorts a list in place from a sort expression such as "Name DESC". The first space-separated
 * token names the property, and " DESC" anywhere makes the order descending. An empty expression
 * leaves the list untouched.
 */
namespace Fenvolia.cSupport.Web.ObjectDataSources
{
	using System;
	using System.Collections.Generic;
	using Fenvolia.Collections;

	public class Utilities<T>
	{
		public static void Sort(string sortExpression, List<T> list)
		{
			if (sortExpression != String.Empty)
			{
				GenericComparer<T>.SortDirection sortDirection = GenericComparer<T>.SortDirection.Ascending;
				// The match is case-sensitive, so "Name desc" sorts ascending.
				if (sortExpression.Contains(" DESC"))
				{
					sortDirection = GenericComparer<T>.SortDirection.Descending;
				}

				string[] sortExpressionParts = sortExpression.Split(' ');
				string sortExpressionProperty = sortExpressionParts[0];

				list.Sort(new GenericComparer<T>(sortDirection, sortExpressionProperty));

			}
		}
	}
}
