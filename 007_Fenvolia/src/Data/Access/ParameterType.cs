using System;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// The data type of a command parameter or column. DataAccessService maps each value to its
	/// SqlDbType; a value it does not list is sent as Int.
	/// </summary>
	public enum ParameterType
	{
		NVarChar,
		VarChar,
		NChar,
		Char,
		NText,
		Text,
		Int,
		BigInt,
		SmallInt,
		TinyInt,
		Boolean,
		DateTime,
		SmallDateTime,
		Decimal,
		Currency,
		Double,
		Float,
		Binary,
		VarBinary,
		Image,
		GUID,
		Xml
	}
}
