using System;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// Summary description for ColumnInfo.
	/// </summary>
	public class ColumnInfo
	{
		private string _name = "";
		/// <summary>
		/// A default instance has an empty name and the NVarChar type.
		/// </summary>
		private ParameterType _type = ParameterType.NVarChar;
		/// <summary>
		/// Size is 0 when not given, which is what the two-argument constructor passes.
		/// </summary>
		private int _size;  

		public ColumnInfo()
		{
		}

		public ColumnInfo( string name, ParameterType type ) : this( name, type, 0 )
		{
		}

		public ColumnInfo( string name, ParameterType type, int size )
		{
			this.Name = name;
			this.Type = type;
			this.Size = size;
		}

		public string Name
		{
			get{ return _name; }
			set{ _name = value; }
		}

		/// <summary>
		/// The column name, as Name; the generated providers write it into the column lists of
		/// their INSERT and UPDATE statements.
		/// </summary>
		public string ColumnName
		{
			get{ return _name; }
		}

		/// <summary>
		/// The column name, as Name; the collection providers use it in their joins.
		/// </summary>
		public string Label
		{
			get{ return _name; }
		}

		public ParameterType Type
		{
			get{ return _type; }
			set{ _type = value; }
		}

		public int Size
		{
			get{ return _size; }
			set{ _size = value; }
		}

		/// <summary>
		/// This returns the column name, so lists and bindings display it.
		/// </summary>
		public override string ToString()
		{
			return this._name;
		}
	}
}
