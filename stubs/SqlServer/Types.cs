// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: T-SQL data types and their PostgreSQL forms.
using System.Globalization;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using NpgsqlTypes;

namespace SqlStandIn;

/// <summary>
/// Parses a T-SQL type into a name, length, precision and scale, either from text such as
/// "decimal(10,2)" (P=10, S=2) or from a ScriptDom type reference, and folds aliases like money and
/// sysname into base types. The parsed type then chooses the PostgreSQL column and cast types, the
/// Npgsql parameter type and the output column. Coerce converts values into the type and reports
/// conversion failures as error 245.
/// </summary>
sealed class TType
{
	public string N = "int"; public int Len = -1; public byte P = 18, S; public bool Max;

	public static TType Of(string text)
	{
		var t = new TType();
		text = text.Trim().ToLowerInvariant();
		int i = text.IndexOf('(');
		t.N = (i < 0 ? text : text[..i]).Trim();
		if (i >= 0)
		{
			var a = text[(i + 1)..].TrimEnd(')').Split(',');
			if (a[0].Trim() == "max") t.Max = true;
			else if (t.IsDecimal) { t.P = byte.Parse(a[0]); if (a.Length > 1) t.S = byte.Parse(a[1]); }
			else int.TryParse(a[0], out t.Len);
		}
		t.Norm();
		return t;
	}

	public static TType Of(DataTypeReference d)
	{
		var t = new TType();
		if (d is SqlDataTypeReference s)
		{
			t.N = s.SqlDataTypeOption.ToString().ToLowerInvariant();
			var ps = s.Parameters;
			if (ps.Count > 0 && ps[0] is MaxLiteral) t.Max = true;
			else if (t.IsDecimal) { if (ps.Count > 0) t.P = byte.Parse(ps[0].Value); if (ps.Count > 1) t.S = byte.Parse(ps[1].Value); }
			else if (ps.Count > 0) int.TryParse(ps[0].Value, out t.Len);
		}
		else if (d is XmlDataTypeReference) t.N = "xml";
		else if (d is UserDataTypeReference u) t.N = u.Name.BaseIdentifier.Value.ToLowerInvariant();
		t.Norm();
		return t;
	}

	void Norm()
	{
		N = N switch { "integer" => "int", "dec" => "decimal", "character" => "char", "double" => "float", "rowversion" => "timestamp", _ => N };
		if (N == "numeric") N = "decimal";
		if (N == "money") { N = "decimal"; P = 19; S = 4; }
		if (N == "smallmoney") { N = "decimal"; P = 10; S = 4; }
		if (N == "sysname") { N = "nvarchar"; Len = 128; }
	}

	public bool IsDecimal => N is "decimal" or "numeric";
	public bool IsString => N is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "xml" or "sql_variant";
	public bool IsDate => N is "datetime" or "smalldatetime" or "datetime2" or "date" or "datetimeoffset";

	/// <summary>The type of a column (strings compare without case, as SQL Server's default collation does).</summary>
	public string PgColumn => IsString ? "citext" : PgCommon;
	/// <summary>The type a CAST or CONVERT gives.</summary>
	public string PgCast => IsString ? (Len > 0 && !Max && N is not ("text" or "ntext" or "xml") ? $"varchar({Len})" : "text") : PgCommon;

	string PgCommon => N switch
	{
		"int" => "integer", "bigint" => "bigint", "smallint" => "smallint", "tinyint" => "_tsql.ttinyint", "bit" => "_tsql.tbit",
		"decimal" => $"numeric({P},{S})", "float" => "double precision", "real" => "real",
		"datetime" => "timestamp(3)", "smalldatetime" => "timestamp(0)", "datetime2" => "timestamp", "date" => "date", "time" => "time",
		"datetimeoffset" => "timestamptz", "uniqueidentifier" => "uuid",
		"binary" or "varbinary" or "image" or "timestamp" => "bytea",
		_ => "text"
	};

	public NpgsqlDbType Npg => N switch
	{
		"int" => NpgsqlDbType.Integer, "bigint" => NpgsqlDbType.Bigint, "smallint" or "tinyint" or "bit" => NpgsqlDbType.Smallint,
		"decimal" => NpgsqlDbType.Numeric, "float" => NpgsqlDbType.Double, "real" => NpgsqlDbType.Real,
		"datetime" or "smalldatetime" or "datetime2" => NpgsqlDbType.Timestamp, "date" => NpgsqlDbType.Date, "time" => NpgsqlDbType.Time,
		"datetimeoffset" => NpgsqlDbType.TimestampTz, "uniqueidentifier" => NpgsqlDbType.Uuid,
		"binary" or "varbinary" or "image" or "timestamp" => NpgsqlDbType.Bytea,
		_ => NpgsqlDbType.Citext
	};

	/// <summary>Converts a value to this type, as an assignment to a variable of it does.</summary>
	public object Coerce(object v)
	{
		if (v == null || v is DBNull) return null;
		var inv = CultureInfo.InvariantCulture;
		try
		{
			switch (N)
			{
				case "int": return v is bool b0 ? (b0 ? 1 : 0) : v is string s0 ? int.Parse(s0.Trim(), inv) : Convert.ToInt32(Trunc(v), inv);
				case "bigint": return v is bool b1 ? (b1 ? 1L : 0L) : Convert.ToInt64(Trunc(v), inv);
				case "smallint": case "tinyint": return v is bool b2 ? (short)(b2 ? 1 : 0) : Convert.ToInt16(Trunc(v), inv);
				case "bit":
					// Here any string other than "1" or "true" becomes 0, including text such as
					// "abc". SQL Server rejects such text with a conversion error.
					if (v is string s) return (short)(s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0);
					return (short)(v is bool b ? (b ? 1 : 0) : Convert.ToDecimal(v, inv) != 0 ? 1 : 0);
				case "decimal": return Math.Round(v is bool b3 ? (b3 ? 1m : 0m) : Convert.ToDecimal(v, inv), S);
				case "float": return Convert.ToDouble(v, inv);
				case "real": return Convert.ToSingle(v, inv);
				case "datetime": case "smalldatetime": case "datetime2": case "date":
					var d = v is DateTime dt ? dt : v is DateTimeOffset o ? o.DateTime : v is DateOnly dn ? dn.ToDateTime(TimeOnly.MinValue) : DateTime.Parse(v.ToString(), inv);
					return DateTime.SpecifyKind(N == "date" ? d.Date : d, DateTimeKind.Unspecified);
				case "time": return v is TimeSpan ts ? ts : v is DateTime t2 ? t2.TimeOfDay : TimeSpan.Parse(v.ToString(), inv);
				// Here a DateTime of unspecified kind takes the machine's local offset. SQL Server
				// gives +00:00 when it converts a datetime to datetimeoffset.
				case "datetimeoffset": return v is DateTimeOffset dto ? dto : new DateTimeOffset(Convert.ToDateTime(v, inv));
				case "uniqueidentifier": return v is Guid g ? g : Guid.Parse(v.ToString());
				case "binary": case "varbinary": case "image": case "timestamp": return v is byte[] ? v : System.Text.Encoding.Unicode.GetBytes(v.ToString());
				default:
					var str = TokenWriter.Str(v);
					if (Len > 0 && !Max && str.Length > Len) str = str[..Len];
					if (N is "char" or "nchar" && Len > 0) str = str.PadRight(Len);
					return str;
			}
		}
		catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
		{
			throw new TsqlError(245, $"Conversion failed when converting the value '{v}' to data type {N}.") { Abort = true };
		}
	}

	static object Trunc(object v) => v switch { decimal m => decimal.Truncate(m), double f => Math.Truncate(f), float f => Math.Truncate(f), _ => v };

	/// <summary>How a value of this type goes back to the client (output parameters).</summary>
	public Col ToCol(string name) => N switch
	{
		"int" => new Col(name, K.Int4), "bigint" => new Col(name, K.Int8), "smallint" => new Col(name, K.Int2), "tinyint" => new Col(name, K.Int1),
		"bit" => new Col(name, K.Bit), "decimal" => new Col(name, K.Dec) { Prec = P, Scale = S },
		"float" => new Col(name, K.Flt8), "real" => new Col(name, K.Flt4),
		"datetime" or "smalldatetime" or "datetime2" or "date" or "datetimeoffset" => new Col(name, K.DateTime),
		"uniqueidentifier" => new Col(name, K.Guid),
		"binary" or "varbinary" or "image" or "timestamp" => new Col(name, K.VarBinary) { Max = true },
		_ => new Col(name, K.NVarChar) { Max = true }
	};

	public override string ToString() => N + (Max ? "(max)" : IsDecimal ? $"({P},{S})" : Len > 0 ? $"({Len})" : "");
}
