using System;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// The data type of a command parameter or column. DataAccessService maps each value to its
	/// SqlDbType; a value it does not list is sent as Int.
	/// Several names stand for one type: each alias has the value of the type it names. Object
	/// names no type of its own: the value is sent as the type of what it holds (a variant).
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
		Xml,
		Object,

		// The same types under the names that the providers and proxies use.
		Int32 = Int,
		Integer = Int,
		Integer32 = Int,
		CSupportID = Int,
		Int64 = BigInt,
		Long = BigInt,
		UInt = BigInt,
		UInt64 = Decimal,
		ULong = Decimal,
		Int16 = SmallInt,
		Short = SmallInt,
		Byte = TinyInt,
		Bool = Boolean,
		Bit = Boolean,
		String = NVarChar,
		UnicodeString = NVarChar,
		NString = NVarChar,
		NVarCharMax = NVarChar,
		VarWChar = NVarChar,
		StringVariable = NVarChar,
		StringVariableLength = NVarChar,
		StringStandard = NVarChar,
		StringLong = NVarChar,
		StringCompressed = NVarChar,
		Memo = NVarChar,
		TerminalDefinedType = NVarChar,
		StringFixedLength = NChar,
		StringFixed = NChar,
		WChar = NChar,
		AnsiString = VarChar,
		AnsiStringFixedLength = VarChar,
		VarCharType = VarChar,
		LongVarChar = VarChar,
		Numeric = Decimal,
		SmallMoney = Currency,
		Date = DateTime,
		DateTime2 = DateTime,
		Guid = GUID,
		Uuid = GUID,
		UUID = GUID,
		UniqueIdentifier = GUID,
		DBGuid = GUID,
		StringXml = Xml,
		ByteArray = VarBinary,
		Blob = VarBinary
	}
}
