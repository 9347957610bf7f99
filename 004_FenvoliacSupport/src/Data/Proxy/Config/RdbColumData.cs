using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Serialize writes only the column list, not this wrapper, and the byte constructor expects
	/// that same form.
	/// </summary>
	[Serializable]
	public class RdbColumData
	{
		private RdbColumnList columnlist;

		public RdbColumData()
		{
			this.columnlist = new RdbColumnList();
		}

		/// <summary>
		/// Throws FenvoliaException when the bytes do not hold an RdbColumnList.
		/// </summary>
		public RdbColumData(byte[] serializedRdbColumData)
		{
			Deserialize (serializedRdbColumData);
		}

		/// <summary>
		/// Property to retrive and set the ColumnList
		/// </summary>
		public RdbColumnList ColumnList
		{
			get
			{
				return this.columnlist;
			}
			set
			{
				this.columnlist = value;
			}
		}
		
		/// <summary>
		/// Serializes the column list of this object
		/// to an array of bytes.
		/// </summary>
		/// <returns>System.Byte[]</returns>
		public byte[] Serialize ()
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryFormatter serializer = new BinaryFormatter();

			//Serialize the Remote DB Colum List Object.
			try
			{
				// The Simple assembly style records assembly names without a version, so stored
				// data still loads after the assembly version changes.
				serializer.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				serializer.Serialize(memoryStream, columnlist);
			}
			catch(Exception e)
			{
				throw new FenvoliaException ("The Remote Database Colum Data Failed to Serialize", e);
			}
			return memoryStream.ToArray();
		}

		/// <summary>
		/// Deserializes an array of bytes into the RdbColumnList object
		/// </summary>
		/// <param name="serializedColumList"></param>
		private void Deserialize (byte[] serializedColumList)
		{
			Stream columDataStream = new MemoryStream(serializedColumList, 0,
				serializedColumList.GetLength(0));
			BinaryFormatter deserializer = new BinaryFormatter();

			//Deserialize the Remote DB Column List Object from the byte[]
			try
			{
				deserializer.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				// A cast failure is caught below as well, so every bad input reaches the caller as
				// FenvoliaException.
				this.columnlist = (RdbColumnList) deserializer.Deserialize(columDataStream);
			}
			catch(Exception e)
			{
				throw new FenvoliaException ("The Remote Database Colum Data Failed to Deserialize", e);
			}
		}
	}
	#region RdbColumnList

	/// <summary>
	/// BinaryFormatter stores type names and private field names. Renaming this class or the
	/// classes below, their namespace or their fields breaks reading existing data.
	/// </summary>
	[Serializable]
	public class RdbColumnList
	{
		private RdbUnMappedColumns unmappedColumns;
		private RdbMappedColumns mappedColumns;

		public RdbColumnList()
		{
			this.unmappedColumns = new RdbUnMappedColumns();
			this.mappedColumns = new RdbMappedColumns();
		}

		/// <summary>
		/// Property to Get And Set the unmappedColumns
		/// </summary>
		public RdbUnMappedColumns UnMappedColumns
		{
			get
			{
				return this.unmappedColumns;
			}
			set 
			{
				this.unmappedColumns = value;
			}
		}

		/// <summary>
		/// Property to Get And Set The mappedColumns
		/// </summary>
		public RdbMappedColumns MappedColumns
		{
			get
			{
				return this.mappedColumns;
			}
			set
			{
				this.mappedColumns = value;
			}
		}
	}
	#endregion
	#region RdbUnMappedColumns

	/// <summary>
	/// Holds the lists of unmapped source columns
	/// and unmapped destination columns.
	/// </summary>
	[Serializable]
	public class RdbUnMappedColumns
	{
		/// <summary>
		/// ArrayList does not fix the element type, so writers and readers must agree on it. There
		/// are no setters, so the lists are changed in place.
		/// </summary>
		private ArrayList sourceColumns;
		private ArrayList destinationColumns;
		
		public RdbUnMappedColumns()
		{
			this.sourceColumns = new ArrayList();
			this.destinationColumns = new ArrayList();
		}

		public ArrayList SourceColumns
		{
			get
			{
				return this.sourceColumns;
			}
		}

		public ArrayList DestinationColumns
		{
			get
			{
				return this.destinationColumns;
			}
		}
	}
	#endregion
	#region RdbMappedColumns

	/// <summary>
	/// Holds the Array of Mapped Columns from the Remote Database
	/// </summary>
	[Serializable]
	public class RdbMappedColumns
	{
		/// <summary>
		/// The field name is part of the stored form; the property is named MappedCols.
		/// </summary>
		private ArrayList mappedColumns;

		public RdbMappedColumns()
		{
			this.mappedColumns = new ArrayList();
		}

		public ArrayList MappedCols
		{
			get
			{
				return this.mappedColumns;
			}
		}
	}
	#endregion
	#region RdbMappedColumn

	/// <summary>
	/// Holds the source and destination column of a mapped column
	/// </summary>
	[Serializable]
	public class RdbMappedColumn
	{
		
		private string sourceColumn;
		private string destinationColumn;
		
		/// <summary>
		/// Both sides start as empty strings, never null.
		/// </summary>
		public RdbMappedColumn()
		{
			this.sourceColumn = "";
			this.destinationColumn = "";
		}

		public string SourceColumn
		{
			get
			{
				return this.sourceColumn;
			}
			set
			{
				this.sourceColumn = value;
			}
		}

		public string DestinationColumn
		{
			get
			{
				return this.destinationColumn;
			}
			set
			{
				this.destinationColumn = value;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Fixed column keys for remote-database synchronization. Several values differ from their
	/// names, e.g. DEPARTMENT is "DEPT" and LASTNAME is "LNAME".
	/// </summary>
	public class RdbColumnDefinition
	{
		public const string LASTNAME				= "LNAME";
		public const string FIRSTNAME				= "FNAME";
		public const string PHONE					= "PHONE";
		public const string FAX						= "FAX";
		public const string CELLULAR				= "CELLULAR";
		public const string LOCATION				= "LOCATION";
		public const string EMAIL					= "EMAIL";
		public const string DEPARTMENT				= "DEPT";
		public const string LOGIN					= "LOGIN";
		public const string PASSWORD				= "PASSWORD";
		public const string ADDRESS1				= "ADDRESS1";
		public const string ADDRESS2				= "ADDRESS2";
		public const string ADDRESS3				= "ADDRESS3";
		public const string CITY					= "CITY";
		public const string STATE					= "STATE";
		public const string ZIP						= "ZIP";
		public const string COUNTRY					= "COUNTRY";
		public const string TITLE					= "TITLE";
		public const string MANAGER					= "MANAGER";
		public const string COMPANY					= "COMPANY";
		public const string CUSTOMER_NUMBER			= "CUSTOMER_NUMBER";

		/// <summary>
		/// The spaces on both sides are part of the separator.
		/// </summary>
		public const string MAPPING_SEPARATOR		= " -> ";
		public const string SYNCHRONIZATION_KEY		= "SYNC_KEY";
		public const string GROUP					= "GROUP";
	}
	#region RdbColumn

	/// <summary>
	/// Holds a column name object
	/// </summary>
	[Serializable]
	public class RdbColumn
	{
		private string name;

		public RdbColumn()
		{
			this.name = "";
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
	}
	#endregion

}
