/*
 * Builds a serializable category record from database rows. The DataSet, table collection, table
 * and row-collection constructors each hand on to the next narrower one, so all of them end in the
 * DataRow constructor and read only the first row of the first table. Each column is read in its
 * own try block, so a missing column, a database null or a bad value leaves only that one field at
 * its default. The properties read and write the fields with no checks.
 */
using System;
using System.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// This class represents a category record in the database.
	/// </summary>
	[Serializable()]
	public class CategoryData
	{
		/// <summary>
		/// Fields start at their type defaults and stay there when a column cannot be read.
		/// </summary>
		private int id;
		private int id_Parent;
		private int id_SLA;
		private string script;
		private int cat_Level;
		private bool children;
		private string entry;
		private bool availableToEUD;
		private int id_CustomFieldCollection;

		/// <summary>
		/// ctor
		/// </summary>
		public CategoryData()
		{
		}

		/// <summary>
		/// Populates this category with values from the provided dataset using the category table.
		/// </summary>
		/// <param name="dataSet"></param>
		public CategoryData(DataSet dataSet)
			: this(dataSet.Tables)
		{
		}

		/// <summary>
		/// Populates this category with values from the provided data table collection using the category table.
		/// </summary>
		/// <param name="tables"></param>
		public CategoryData(DataTableCollection tables)
			: this(tables[0])
		{
		}

		/// <summary>
		/// Populates this category with values from the provided data table.
		/// </summary>
		/// <param name="table"></param>
		public CategoryData(DataTable table)
			: this(table.Rows)
		{
		}

		/// <summary>
		/// Populates this category with values from the provided data row collection including first record only.
		/// </summary>
		/// <param name="rows"></param>
		public CategoryData(DataRowCollection rows)
			: this(rows[0])
		{
		}

		/// <summary>
		/// This method will create this entity from an individual row
		/// </summary>
		/// <param name="row"></param>
		public CategoryData(DataRow row)
		{
			try
			{
				// A database null gives an empty string, int.Parse throws, and ID stays 0.
				id = int.Parse(row["ID"].ToString());
			}
			catch{}
			try
			{
				id_Parent = int.Parse(row["ID_PARENT"].ToString());
			}
			catch{}
			try
			{
				id_SLA = int.Parse(row["ID_SLA"].ToString());
			}
			catch{}
			try
			{
				script = row["SCRIPT"].ToString();
			}
			catch{}
			try
			{
				cat_Level = int.Parse(row["CAT_LEVEL"].ToString());
			}
			catch{}
			try
			{
				// bool.Parse accepts only "True" or "False" in any letter case, so a stored "1"
				// leaves Children false.
				children = bool.Parse(row["CHILDREN"].ToString());
			}
			catch{}
			try
			{
				entry = row["ENTRY"].ToString();
			}
			catch{}
			try
			{
				// Any text other than "0" counts as true, so a database null, which reads as an
				// empty string, gives true, while a missing column leaves it false.
				availableToEUD = (row["AVAILABLE_TO_CUSTOMERS"].ToString() != "0");
			}
			catch{}
			try
			{
				// As with the other IDs, a null or non-numeric value leaves this at 0.
				id_CustomFieldCollection = int.Parse(row["ID_CUSTOM_FIELD_COLLECTION"].ToString());
			}
			catch{}
		}

		public int ID 
		{
			get { return id; }
			set { id = value; }
		}

		public int ID_Parent 
		{
			get { return id_Parent; }
			set { id_Parent = value; }
		}

		public int ID_SLA
		{
			get { return id_SLA; }
			set { id_SLA = value; }
		}

		public string Script
		{
			get { return script; }
			set { script = value; }
		}

		public int Cat_Level
		{
			get { return cat_Level; }
			set { cat_Level = value; }
		}

		public bool Children
		{
			get { return children; }
			set { children = value; }
		}

		public string Entry
		{
			get { return entry; }
			set { entry = value; }
		}
		
		public bool AvailableToEUD
		{
			get { return availableToEUD; }
			set { availableToEUD = value; }
		}

		public int ID_Custom_Field_Collection
		{
			get { return id_CustomFieldCollection; }
			set { id_CustomFieldCollection = value; }
		}
	}
}
