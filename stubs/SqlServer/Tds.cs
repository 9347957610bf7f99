// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: TDS packets, tokens and data types.
using System.Text;

namespace SqlStandIn;

/// <summary>Reads and writes whole TDS messages (packets are joined on read and split on write).</summary>
sealed class TdsPipe
{
	readonly Stream _s;
	public int PacketSize = 4096;
	public TdsPipe(Stream s) { _s = s; }

	public (byte Type, byte[] Data)? Read()
	{
		var ms = new MemoryStream();
		while (true)
		{
			var h = Exact(8);
			if (h == null) return null;
			int len = (h[2] << 8) | h[3];
			var body = Exact(len - 8);
			if (body == null) return null;
			ms.Write(body);
			if ((h[1] & 1) != 0) return (h[0], ms.ToArray());
		}
	}

	byte[] Exact(int n)
	{
		var b = new byte[n];
		for (int o = 0; o < n;) { int r = _s.Read(b, o, n - o); if (r <= 0) return null; o += r; }
		return b;
	}

	public void Write(byte type, byte[] data)
	{
		int max = PacketSize - 8, off = 0; byte id = 1;
		do
		{
			int n = Math.Min(max, data.Length - off);
			bool last = off + n >= data.Length;
			// The SPID bytes of every packet header are always 0 here, whereas SQL Server puts the
			// session's SPID there.
			_s.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
			_s.Write(data, off, n);
			off += n;
		} while (off < data.Length);
		_s.Flush();
	}
}

/// <summary>The wire kinds a column, output parameter or return value is sent as.</summary>
enum K { Int1, Int2, Int4, Int8, Bit, Flt4, Flt8, Dec, DateTime, NVarChar, VarBinary, Guid }

sealed class Col
{
	public string Name; public K Kind; public byte Prec = 38, Scale; public bool Max, Identity;
	public Col(string n, K k) { Name = n; Kind = k; }
}

/// <summary>Builds a response: tokens written little-endian into a buffer.</summary>
sealed class TokenWriter
{
	public readonly MemoryStream Ms = new();
	readonly BinaryWriter _w;
	public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
	public TokenWriter() { _w = new BinaryWriter(Ms); }
	public byte[] ToArray() => Ms.ToArray();
	public int Length => (int)Ms.Length;

	public void B(byte b) => _w.Write(b);
	public void U16(int v) => _w.Write((ushort)v);
	public void I32(int v) => _w.Write(v);
	public void Bytes(byte[] b) => _w.Write(b);
	public void BVarChar(string s) { s ??= ""; B((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
	public void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

	// a token with a 2-byte length before its body
	public void Sized(byte token, Action<TokenWriter> body)
	{
		var t = new TokenWriter(); body(t);
		B(token); U16(t.Length); Bytes(t.ToArray());
	}

	public void Done(byte token, int status, int curCmd, long rows) { B(token); U16(status); U16(curCmd); _w.Write(rows); }

	public void Message(bool error, int number, int state, int cls, string msg, string proc, int line) =>
		Sized(error ? (byte)0xAA : (byte)0xAB, t =>
		{
			// Every error and info message names the fixed server STANDIN in this stub, where SQL
			// Server sends its own instance name.
			t.I32(number); t.B((byte)state); t.B((byte)cls); t.UsVarChar(msg); t.BVarChar("STANDIN"); t.BVarChar(proc ?? ""); t.I32(line);
		});

	public void EnvChange(int type, string newV, string oldV) => Sized(0xE3, t => { t.B((byte)type); t.BVarChar(newV); t.BVarChar(oldV); });

	public void EnvChangeBytes(int type, byte[] newV, byte[] oldV) => Sized(0xE3, t =>
	{
		t.B((byte)type); t.B((byte)newV.Length); t.Bytes(newV); t.B((byte)oldV.Length); t.Bytes(oldV);
	});

	public void LoginAck(uint tdsVersion) => Sized(0xAD, t =>
	{
		t.B(1); t.B((byte)(tdsVersion >> 24)); t.B((byte)(tdsVersion >> 16)); t.B((byte)(tdsVersion >> 8)); t.B((byte)tdsVersion);
		t.BVarChar("Microsoft SQL Server"); t.B(10); t.B(50); t.B(0); t.B(0);
	});

	public void ColMetadata(IList<Col> cols)
	{
		B(0x81); U16(cols.Count);
		foreach (var c in cols) { I32(0); U16(c.Identity ? 0x19 : 0x09); TypeInfo(c); BVarChar(c.Name); }
	}

	public void TypeInfo(Col c)
	{
		switch (c.Kind)
		{
			case K.Int1: B(0x26); B(1); break;
			case K.Int2: B(0x26); B(2); break;
			case K.Int4: B(0x26); B(4); break;
			case K.Int8: B(0x26); B(8); break;
			case K.Bit: B(0x68); B(1); break;
			case K.Flt4: B(0x6D); B(4); break;
			case K.Flt8: B(0x6D); B(8); break;
			case K.Dec: B(0x6C); B(17); B(c.Prec); B(c.Scale); break;
			case K.DateTime: B(0x6F); B(8); break;
			case K.Guid: B(0x24); B(16); break;
			// A non-max nvarchar column is always announced here with the largest length, 8000
			// bytes, and the one fixed collation, unlike SQL Server, which sends the column's
			// declared length and collation.
			case K.NVarChar: B(0xE7); U16(c.Max ? 0xFFFF : 8000); Bytes(Collation); break;
			// A non-max varbinary column is likewise always announced with 8000 bytes here, not
			// with its declared length as SQL Server does.
			case K.VarBinary: B(0xA5); U16(c.Max ? 0xFFFF : 8000); break;
		}
	}

	public void Row(IList<Col> cols, object[] vals)
	{
		B(0xD1);
		for (int i = 0; i < cols.Count; i++) Value(cols[i], vals[i]);
	}

	public void Value(Col c, object v)
	{
		if (v is DBNull) v = null;
		switch (c.Kind)
		{
			case K.Int1: if (v == null) B(0); else { B(1); B(Convert.ToByte(v)); } break;
			case K.Int2: if (v == null) B(0); else { B(2); _w.Write(Convert.ToInt16(v)); } break;
			case K.Int4: if (v == null) B(0); else { B(4); _w.Write(Convert.ToInt32(v)); } break;
			case K.Int8: if (v == null) B(0); else { B(8); _w.Write(Convert.ToInt64(v)); } break;
			case K.Bit: if (v == null) B(0); else { B(1); B((byte)(Convert.ToBoolean(v is string s ? (object)(s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : v) ? 1 : 0)); } break;
			case K.Flt4: if (v == null) B(0); else { B(4); _w.Write(Convert.ToSingle(v)); } break;
			case K.Flt8: if (v == null) B(0); else { B(8); _w.Write(Convert.ToDouble(v)); } break;
			case K.Dec:
				if (v == null) { B(0); break; }
				var d = Math.Round(Convert.ToDecimal(v), c.Scale);
				var mag = System.Numerics.BigInteger.Parse(Math.Abs(d).ToString("F" + c.Scale, System.Globalization.CultureInfo.InvariantCulture).Replace(".", ""));
				B(17); B((byte)(d < 0 ? 0 : 1));
				var mb = mag.ToByteArray(); var buf = new byte[16]; Array.Copy(mb, buf, Math.Min(16, mb.Length)); Bytes(buf);
				break;
			case K.DateTime:
				if (v == null) { B(0); break; }
				var dt = v is DateTimeOffset dto ? dto.DateTime : v is DateOnly don ? don.ToDateTime(TimeOnly.MinValue) : Convert.ToDateTime(v);
				var basis = new DateTime(1900, 1, 1);
				int days = (int)Math.Floor((dt - basis).TotalDays);
				var tod = dt - basis.AddDays(days);
				B(8); I32(days); _w.Write((uint)Math.Round(tod.Ticks / (TimeSpan.TicksPerSecond / 300.0)));
				break;
			case K.Guid:
				if (v == null) B(0); else { B(16); Bytes(v is Guid g ? g.ToByteArray() : Guid.Parse(v.ToString()).ToByteArray()); }
				break;
			case K.NVarChar:
				Plp(c.Max, v == null ? null : Encoding.Unicode.GetBytes(Str(v)));
				break;
			case K.VarBinary:
				Plp(c.Max, v == null ? null : v as byte[] ?? Encoding.UTF8.GetBytes(v.ToString()));
				break;
		}
	}

	void Plp(bool max, byte[] b)
	{
		if (!max) { if (b == null) U16(0xFFFF); else { U16(b.Length); Bytes(b); } return; }
		if (b == null) { _w.Write(ulong.MaxValue); return; }
		_w.Write((ulong)b.Length);
		if (b.Length > 0) { I32(b.Length); Bytes(b); }
		I32(0);
	}

	public static string Str(object v) => v switch
	{
		null => null,
		DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff"),
		bool b => b ? "1" : "0",
		IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
		_ => v.ToString()
	};
}

/// <summary>Reads the TYPE_INFO and value of an RPC parameter, as SqlClient sends them.</summary>
sealed class TdsReader
{
	readonly byte[] _b; public int Pos;
	public TdsReader(byte[] b, int pos = 0) { _b = b; Pos = pos; }
	public bool End => Pos >= _b.Length;
	public byte U8() => _b[Pos++];
	public int U16() { int v = _b[Pos] | (_b[Pos + 1] << 8); Pos += 2; return v; }
	public int I32() { int v = BitConverter.ToInt32(_b, Pos); Pos += 4; return v; }
	public long I64() { long v = BitConverter.ToInt64(_b, Pos); Pos += 8; return v; }
	public byte[] Take(int n) { var r = new byte[n]; Array.Copy(_b, Pos, r, 0, n); Pos += n; return r; }
	public string Ucs(int chars) { var s = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return s; }
	public string BVarChar() => Ucs(U8());

	/// <summary>Reads one TYPE_INFO, then one value of that type. Returns the T-SQL type text of the parameter.</summary>
	public string TypeAndValue(out object value)
	{
		byte t = U8();
		switch (t)
		{
			case 0x1F: value = null; return "int";
			case 0x30: value = (short)U8(); return "tinyint";
			case 0x32: value = U8() != 0; return "bit";
			case 0x34: value = (short)U16(); return "smallint";
			case 0x38: value = I32(); return "int";
			case 0x7F: value = I64(); return "bigint";
			case 0x3B: value = (double)BitConverter.ToSingle(Take(4)); return "real";
			case 0x3E: value = BitConverter.ToDouble(Take(8)); return "float";
			case 0x3D: value = DateTime8(); return "datetime";
			case 0x3A: value = DateTime4(); return "smalldatetime";
			case 0x3C: value = Money8(); return "money";
			case 0x7A: value = I32() / 10000m; return "smallmoney";
		}
		if (t == 0x26 || t == 0x68 || t == 0x6D || t == 0x6E || t == 0x6F || t == 0x24)
		{
			int max = U8(); int len = U8();
			value = null;
			string ty = t switch
			{
				0x26 => max switch { 1 => "tinyint", 2 => "smallint", 8 => "bigint", _ => "int" },
				0x68 => "bit", 0x6D => max == 4 ? "real" : "float", 0x6E => "money", 0x6F => max == 4 ? "smalldatetime" : "datetime",
				_ => "uniqueidentifier"
			};
			if (len == 0) return ty;
			value = t switch
			{
				0x26 => len switch { 1 => (object)(short)U8(), 2 => (short)U16(), 8 => I64(), _ => I32() },
				0x68 => U8() != 0,
				0x6D => len == 4 ? (double)BitConverter.ToSingle(Take(4)) : BitConverter.ToDouble(Take(8)),
				0x6E => len == 4 ? I32() / 10000m : Money8(),
				0x6F => len == 4 ? DateTime4() : DateTime8(),
				_ => new Guid(Take(16))
			};
			return ty;
		}
		if (t == 0x6A || t == 0x6C || t == 0x37 || t == 0x3F)
		{
			U8(); int prec = U8(), scale = U8(); int len = U8();
			value = null;
			if (len > 0)
			{
				bool pos = U8() == 1;
				var mag = new System.Numerics.BigInteger(Take(len - 1).Concat(new byte[] { 0 }).ToArray());
				var d = (decimal)mag;
				for (int i = 0; i < scale; i++) d /= 10m;
				value = pos ? d : -d;
			}
			return $"decimal({prec},{scale})";
		}
		if (t == 0x28) { int len = U8(); value = len == 0 ? null : new DateTime(1, 1, 1).AddDays(U24()); return "date"; }
		if (t == 0x29 || t == 0x2A || t == 0x2B)
		{
			int scale = U8(); int len = U8(); value = null;
			if (len == 0) return t == 0x29 ? "time" : "datetime2";
			int tlen = t == 0x29 ? len : len - (t == 0x2B ? 5 : 3);
			var tb = Take(tlen); long ticks = 0;
			for (int i = tlen - 1; i >= 0; i--) ticks = (ticks << 8) | tb[i];
			for (int i = scale; i < 7; i++) ticks *= 10;
			if (t == 0x29) { value = new TimeSpan(ticks); return "time"; }
			var dt = new DateTime(1, 1, 1).AddDays(U24()).AddTicks(ticks);
			if (t == 0x2B) { int off = (short)U16(); dt = dt.AddMinutes(off); }
			value = dt; return "datetime2";
		}
		if (t == 0xA5 || t == 0xA7 || t == 0xAD || t == 0xAF || t == 0xE7 || t == 0xEF)
		{
			int max = U16();
			bool chr = t != 0xA5 && t != 0xAD, uni = t == 0xE7 || t == 0xEF;
			if (chr) Take(5);
			byte[] data = max == 0xFFFF ? Plp() : Short();
			value = data == null ? null : chr ? (uni ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data)) : data;
			string len = max == 0xFFFF ? "max" : (uni ? Math.Max(1, max / 2) : Math.Max(1, max)).ToString();
			return (t switch { 0xA5 => "varbinary", 0xA7 => "varchar", 0xAD => "binary", 0xAF => "char", 0xE7 => "nvarchar", _ => "nchar" }) + "(" + len + ")";
		}
		if (t == 0x23 || t == 0x63 || t == 0x22)
		{
			I32(); if (t != 0x22) Take(5);
			int len = I32();
			var data = len == -1 ? null : Take(len);
			value = data == null ? null : t == 0x22 ? data : t == 0x63 ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
			return t switch { 0x22 => "image", 0x63 => "ntext", _ => "text" };
		}
		if (t == 0xF1)
		{
			if (U8() != 0) { BVarChar(); BVarChar(); Ucs(U16()); }
			var data = Plp();
			value = data == null ? null : Encoding.Unicode.GetString(data).TrimStart('\uFEFF');
			return "xml";
		}
		throw new NotSupportedException("TDS type 0x" + t.ToString("X2") + " is not supported by the stand-in");
	}

	int U24() { int v = _b[Pos] | (_b[Pos + 1] << 8) | (_b[Pos + 2] << 16); Pos += 3; return v; }
	byte[] Short() { int n = U16(); return n == 0xFFFF ? null : Take(n); }
	byte[] Plp()
	{
		ulong total = (ulong)I64();
		if (total == ulong.MaxValue) return null;
		var ms = new MemoryStream();
		for (int n = I32(); n != 0; n = I32()) ms.Write(Take(n));
		return ms.ToArray();
	}
	decimal Money8() { long hi = (uint)I32(); long lo = (uint)I32(); return ((hi << 32) | lo) / 10000m; }
	// To the millisecond, as a datetime column (timestamp(3)) stores it, so that a value compares equal to itself stored.
	DateTime DateTime8() { int d = I32(); uint t = (uint)I32(); return new DateTime(1900, 1, 1).AddDays(d).AddMilliseconds(Math.Round(t * 10 / 3.0, MidpointRounding.AwayFromZero)); }
	DateTime DateTime4() { int d = U16(); int m = U16(); return new DateTime(1900, 1, 1).AddDays(d).AddMinutes(m); }
}
