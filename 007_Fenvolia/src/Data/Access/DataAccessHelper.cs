using System;
using System.Data;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// Static helpers only. GetValueFromReader, GetValueFromDataRow, ToInt and ToBool can also be
	/// called as extension methods (reader.GetValueFromReader(...)).
	/// </summary>
	public static class DataAccessHelper
	{

		/// <summary>
		/// Validates a dataset to ensure that there are at least 1 table and 1 row in that table.
		/// </summary>
		/// <param name="dataSet">The dataset to validate.</param>
		/// <returns>True if at least 1 table and at least 1 row... otherwise false.</returns>
		public static bool DataSetContainsRows(DataSet dataSet)
		{
			// Only the first table is checked; rows in later tables do not count.
			if(DataSetContainsTables(dataSet) && dataSet.Tables[0].Rows != null && dataSet.Tables[0].Rows.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validates a dataset to ensure that there is at least 1 table.
		/// </summary>
		/// <param name="dataSet">The dataset to validate.</param>
		/// <returns>True if at least 1 table... otherwise false.</returns>
		public static bool DataSetContainsTables(DataSet dataSet)
		{
			if(dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns either the supplied default value or a non-nullable value extracted from the reader...
		/// </summary>
		/// <param name="reader">The datareader</param>
		/// <param name="columnName">The name of the column containing the value to parse out of the reader.</param>
		/// <param name="defaultValue">The default value to return if the underlying datareader is null.</param>
		/// <returns>Returns either the supplied default value or a non-nullable value extracted from the reader... 
		/// NOTE: THE VALUE MUST BE COALESCED TO THE VALUE TYPE.</returns>
		public static object GetValueFromReader(this IDataReader reader, string columnName, object defaultValue)
		{
			// The reader must already be positioned on a row by Read(), and an unknown column name
			// throws. The result is boxed, so callers cast it; for example,
			// (int)GetValueFromReader(r, "Qty", 0) gives 0 for a NULL column.
			if(reader[columnName] == System.DBNull.Value)
			{
				return defaultValue;
			}
			else
			{
				return reader[columnName];
			}
		}

		/// <summary>
		/// Returns either the supplied default value or a non-nullable value extracted from the DataRow...
		/// </summary>
		/// <param name="dataRow">The DataRow object.</param>
		/// <param name="columnName">The name of the column containing the value to parse out of the DataRow.</param>
		/// <param name="defaultValue">The default value to return if the value in the DataRow is null.</param>
		/// <returns>Returns either the supplied default value or a non-nullable value extracted from the DataRow... 
		/// NOTE: THE VALUE MUST BE COALESCED TO THE VALUE TYPE.</returns>
		public static object GetValueFromDataRow(this DataRow dataRow, string columnName, object defaultValue)
		{
			// IsNull throws for a column the row's table does not have, so the default is only
			// returned for a real NULL.
			if(dataRow.IsNull(columnName))
			{
				return defaultValue;
			}
			else
			{
				return dataRow[columnName];
			}
		}

		/// <summary>
		/// Returns the column's value as T, the type of the default, or the default when it is
		/// NULL: GetValueFromReader(reader, "QTY", 0) gives an int. A value of another type is
		/// converted (a smallint column read with an int default, say); a value that cannot be
		/// converted throws InvalidCastException.
		/// </summary>
		/// <param name="reader">The datareader, positioned on a row.</param>
		/// <param name="columnName">The name of the column containing the value.</param>
		/// <param name="defaultValue">The value to return when the column is NULL.</param>
		public static T GetValueFromReader<T>(this IDataReader reader, string columnName, T defaultValue)
		{
			return ConvertValue<T>(reader[columnName], defaultValue);
		}

		/// <summary>
		/// Converts a value read from a reader or a DataRow to an int; null and DBNull give 0.
		/// </summary>
		public static int ToInt(this object value)
		{
			return ConvertValue<int>(value, 0);
		}

		/// <summary>
		/// Converts a value read from a reader or a DataRow to a bool; null and DBNull give false,
		/// and a number is true when it is not 0.
		/// </summary>
		public static bool ToBool(this object value)
		{
			return ConvertValue<bool>(value, false);
		}

		// the value as T; null and DBNull take the default, and a null default gives default(T)
		private static T ConvertValue<T>(object value, object defaultValue)
		{
			if(value == null || value == System.DBNull.Value)
			{
				value = defaultValue;
			}
			if(value == null)
			{
				return default(T);
			}
			if(value is T)
			{
				return (T)value;
			}
			return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
