/*
 * Describes one selectable report column: its sort and display settings, how it is persisted as
 * XML attributes, and its list of filters. FilterValue joins the filters' display text and passes
 * the column itself, so each filter can look up enum captions. GetSQLForWhereClause produces the
 * column expression that every filter's ToSql embeds in its SQL. Defaults such as table t0, width
 * 100 and the Yes, No and Unspecified display texts apply until a value is set or deserialised.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Text;
	using System.Xml.Serialization;
	using System.Web.UI.WebControls;
	using System.Collections.Generic;
	using Fenvolia.cSupport.Services;

	[Serializable]
	[XmlRoot("QueryColumn")]
	public class QueryColumn
	{
		#region Overloaded constructors
		public QueryColumn()
		{
		}
		#endregion

		#region Properties
		private int _sortOrder;
		[XmlAttribute("SortOrder")]
		public int SortOrder
		{
			get { return _sortOrder; }
			set { _sortOrder = value; }
		}

		/// <summary>
		/// Defaults to None, so a new column is unsorted until a direction is set.
		/// </summary>
		private ColumnSortDirection _sortDirection = ColumnSortDirection.None;
		[XmlAttribute("SortDirection")]
		public ColumnSortDirection SortDirection
		{
			get { return _sortDirection; }
			set { _sortDirection = value; }
		}

		private string _sortExpression;
		[XmlAttribute("SortExpression")]
		public string SortExpression
		{
			get { return _sortExpression; }
			set { _sortExpression = value; }
		}

		private string _columnName;
		[XmlAttribute("ColumnName")]
		public string ColumnName
		{
			get { return _columnName; }
			set { _columnName = value; }
		}

		/// <summary>
		/// t0 is the default table alias, and GetSQLForWhereClause also falls back to it when
		/// TableName is emptied.
		/// </summary>
		private string _tableName = "t0";
		[XmlAttribute("TableName")]
		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		private string _columnAlias;
		[XmlAttribute("ColumnAlias")]
		public string ColumnAlias
		{
			get
			{
				// With no alias set, the alias is the table name joined directly to the column
				// name, so t0 and Status give t0Status. Setting the alias to null restores this
				// default.
				if (_columnAlias == null)
				{
					//default value
					return String.Format("{0}{1}", (!string.IsNullOrEmpty(TableName) ? TableName : string.Empty), ColumnName);
				}
				return _columnAlias;
			}
			set
			{
				_columnAlias = value;
			}
		}

		private string _columnTreeViewPath;
		/// <summary>
		/// This is not written to XML, so it is lost after a save and reload.
		/// </summary>
		[XmlIgnore]
		public string ColumnTreeViewPath
		{
			get { return _columnTreeViewPath; }
			set { _columnTreeViewPath = value; }
		}

		private string _caption;
		[XmlAttribute("Caption")]
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		private int _displayOrder;
		[XmlAttribute("DisplayOrder")]
		public int DisplayOrder
		{
			get { return _displayOrder; }
			set { _displayOrder = value; }
		}

		private bool _required;
		[XmlAttribute("Required")]
		public bool Required
		{
			get { return _required; }
			set { _required = value; }
		}

		private int _categorizationLevel;
		[XmlAttribute("CategorizationLevel")]
		public int CategorizationLevel
		{
			get { return _categorizationLevel; }
			set { _categorizationLevel = value; }
		}

		private string _detailsTable;
		/// <summary>
		/// A non-empty DetailsTable switches GetSQLForWhereClause from a bracketed table.column
		/// reference to the alias form.
		/// </summary>
		[XmlAttribute("DetailsTable")]
		public string DetailsTable
		{
			get { return _detailsTable; }
			set { _detailsTable = value; }
		}

		private DateColumnFormat _dateFormat;
		[XmlAttribute("DateFormat")]
		public DateColumnFormat DateFormat
		{
			get { return _dateFormat; }
			set { _dateFormat = value; }
		}

		private string _width = "100";
		[XmlAttribute("Width")]
		public string Width
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// Display texts for null and boolean values. These defaults hold until XML or code sets
		/// them.
		/// </summary>
		private string _nullText = "Unspecified";
		[XmlAttribute("NullText")]
		public string NullText
		{
			get { return _nullText; }
			set { _nullText = value; }
		}

		private string _trueDisplayValue = "Yes";
		[XmlAttribute("TrueDisplayValue")]
		public string TrueDisplayValue
		{
			get { return _trueDisplayValue; }
			set { _trueDisplayValue = value; }
		}

		private string _falseDisplayValue = "No";
		[XmlAttribute("FalseDisplayValue")]
		public string FalseDisplayValue
		{
			get { return _falseDisplayValue; }
			set { _falseDisplayValue = value; }
		}

		private QueryFilter.FilterTypes _filterType;
		[XmlAttribute("FilterType")]
		public QueryFilter.FilterTypes FilterType
		{
			get { return _filterType; }
			set { _filterType = value; }
		}

		private ListItemCollection _filterEnumValues;
		/// <summary>
		/// Supplies the value-to-caption lookup that EnumQueryFilter reads when building display
		/// text.
		/// </summary>
		public ListItemCollection FilterEnumValues
		{
			get { return _filterEnumValues; }
			set { _filterEnumValues = value; }
		}

		private List<QueryFilter> _filters;
		[XmlArrayItem("QueryFilter"), XmlArray("QueryFilters")]
		public List<QueryFilter> Filters
		{
			get
			{
				// The list is created on first read, so Filters never returns null, even after
				// being set to null.
				if (_filters == null)
				{
					_filters = new List<QueryFilter>();
				}
				return _filters;
			}
			set
			{
				_filters = value;
			}
		}

		public string FilterValue
		{
			get
			{
				// With no filters, the result is an empty string rather than whitespace.
				if (Filters.Count == 0)
				{
					return string.Empty;
				}

				StringBuilder sb = new StringBuilder();
				bool firstTime = true;

				foreach (QueryFilter filter in Filters)
				{
					// Only the first filter omits its and/or word, so each later filter is
					// prefixed with its own combination.
					sb.Append(filter.FilterToString(!firstTime, this));

					firstTime = false;
				}
				// Trim removes any surrounding whitespace from the joined text.
				return sb.ToString().Trim();
			}
		}

		private string _displayValue = string.Empty;
		[XmlAttribute("DisplayValue")]
		public string DisplayValue
		{
			get { return _displayValue; }
			set { _displayValue = value; }
		}
		#endregion

		#region Methods
		public string GetSQLForWhereClause()
		{
			string result = string.Empty;

			// Without a details table the result is a table-qualified, bracketed column, so
			// TableName t1 and ColumnName Status give "t1.[Status] ". A SortExpression replaces
			// the column name.
			if (string.IsNullOrEmpty(DetailsTable))
			{
				result = string.Format("{0}.[{1}] ",
										(!string.IsNullOrEmpty(TableName) ? TableName : "t0"), (string.IsNullOrEmpty(SortExpression) ? ColumnName : SortExpression));
			}
			else
			{
				// With a details table the result is unqualified: either the ColumnAlias, or the
				// table alias joined to SortExpression, so t2 and Name give "t2Name ".
				result = string.Format("{0} ",
										(string.IsNullOrEmpty(SortExpression) ? ColumnAlias : string.Format("{0}{1}", (!string.IsNullOrEmpty(TableName) ? TableName : "t0"), SortExpression)));
			}

			// Both forms end in a space before they are handed to the filter SQL builders.
			return result;
		}
		#endregion

		#region Nested type: ColumnSortDirection
		[Serializable]
		public enum ColumnSortDirection
		{
			None,
			Ascending,
			Descending
		}
		#endregion

		#region Nested type: DateColumnFormat
		[Serializable]
		public enum DateColumnFormat
		{
			None,
			Date,
			DateTime,
			Elapsed,
			Time,
			MonthYear,
			Year,
			ElapsedDays
		}
		#endregion
	}
}
