// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: one client connection: pre-login, LOGIN7,
// SQL batches, RPC requests, transaction manager requests and attention.
using System.Text;

namespace SqlStandIn;

sealed class Session
{
	readonly TdsPipe _p;
	Engine _e;
	static int _spid = 51;

	public Session(Stream s) { _p = new TdsPipe(s); }

	public void Run()
	{
		try
		{
			while (_p.Read() is { } m)
			{
				switch (m.Type)
				{
					case 0x12: PreLogin(); break;
					case 0x10: if (!Login(m.Data)) return; break;
					case 0x01: Guard(() => _e.Batch(Encoding.Unicode.GetString(m.Data, Headers(m.Data), m.Data.Length - Headers(m.Data)))); break;
					case 0x03: Guard(() => Rpc(m.Data)); break;
					case 0x0E: Guard(() => Tm(m.Data)); break;
					// Attention gets a DONE token marked as acknowledged, but messages are handled
					// one at a time, so it never stops a batch that is still running, as SQL
					// Server's attention does.
					case 0x06: { var w = new TokenWriter(); w.Done(0xFD, 0x20, 0, 0); _p.Write(0x04, w.ToArray()); break; }
					default: return;
				}
			}
		}
		finally { _e?.Dispose(); }
	}

	static int Headers(byte[] d) => d.Length >= 4 && BitConverter.ToInt32(d, 0) is int n && n >= 4 && n <= d.Length && n < 1000 ? n : 0;

	void Guard(Action a)
	{
		if (_e == null) return;
		_e.Out = new TokenWriter();
		try { a(); }
		catch (TsqlError e) { _e.SendError(e); _e.Out.Done(0xFD, 0x02, 0, 0); }
		catch (Exception e)
		{
			Console.WriteLine("stand-in error: " + e);
			_e.SendError(new TsqlError(50000, "SQL Server stand-in: " + e.Message));
			_e.Out.Done(0xFD, 0x02, 0, 0);
		}
		_p.Write(0x04, _e.Out.ToArray());
	}

	void PreLogin()
	{
		var w = new TokenWriter();
		byte[][] data = { new byte[] { 10, 50, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
		int off = data.Length * 5 + 1;
		for (int i = 0; i < data.Length; i++) { w.B((byte)i); w.B((byte)(off >> 8)); w.B((byte)off); w.B(0); w.B((byte)data[i].Length); off += data[i].Length; }
		w.B(0xFF);
		foreach (var d in data) w.Bytes(d);
		_p.Write(0x04, w.ToArray());
	}

	bool Login(byte[] d)
	{
		uint ver = BitConverter.ToUInt32(d, 4);
		int packet = BitConverter.ToInt32(d, 8);
		string S(int at) { int ib = BitConverter.ToUInt16(d, at), cch = BitConverter.ToUInt16(d, at + 2); return Encoding.Unicode.GetString(d, ib, cch * 2); }
		var pw = new byte[BitConverter.ToUInt16(d, 46) * 2];
		Array.Copy(d, BitConverter.ToUInt16(d, 44), pw, 0, pw.Length);
		for (int i = 0; i < pw.Length; i++) { int b = pw[i] ^ 0xA5; pw[i] = (byte)(((b >> 4) | (b << 4)) & 0xFF); }
		string user = S(40), password = Encoding.Unicode.GetString(pw), db = S(68);
		var w = new TokenWriter();
		bool Fail(int n, string msg)
		{
			w.Message(true, n, 1, 14, msg, "", 0);
			if (n != 18456) w.Message(true, 18456, 1, 14, $"Login failed for user '{user}'.", "", 0);
			w.Done(0xFD, 0x02, 0, 0); _p.Write(0x04, w.ToArray());
			return false;
		}
		// Integrated (Windows) authentication is always refused here, whereas SQL Server can
		// accept it; only SQL logins can get in.
		if ((d[25] & 0x80) != 0) return Fail(18452, "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.");
		_e = new Engine { Login = user, App = S(48), Host = S(36), Spid = Interlocked.Increment(ref _spid) };
		if (user.Equals(Program.SaUser, StringComparison.OrdinalIgnoreCase) && password == Program.SaPassword) _e.Admin = true;
		else if (!Engine.CheckLogin(_e.Pg, user, password, out var dflt)) return Fail(18456, $"Login failed for user '{user}'.");
		else if (db == "") db = dflt;
		try { _e.Start(db); }
		catch (TsqlError) { return Fail(4060, $"Cannot open database \"{db}\" requested by the login. The login failed."); }
		if (ver > 0x74000004 || ver < 0x72000000) ver = 0x74000004;
		w.EnvChange(1, _e.Db, "master");
		w.Message(false, 5701, 2, 0, $"Changed database context to '{_e.Db}'.", "", 1);
		w.EnvChangeBytes(7, TokenWriter.Collation, Array.Empty<byte>());
		w.EnvChange(2, "us_english", "");
		w.Message(false, 5703, 1, 0, "Changed language setting to us_english.", "", 1);
		w.LoginAck(ver);
		if (packet >= 512 && packet <= 32767) w.EnvChange(4, packet.ToString(), "4096");
		w.Done(0xFD, 0, 0, 0);
		_p.Write(0x04, w.ToArray());
		if (packet >= 512 && packet <= 32767) _p.PacketSize = packet;
		Console.WriteLine($"login {user} to {_e.Db} (spid {_e.Spid})");
		return true;
	}

	void Rpc(byte[] d)
	{
		var r = new TdsReader(d, Headers(d));
		while (!r.End)
		{
			int nl = r.U16();
			string name = nl == 0xFFFF ? r.U16() switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", var id => "procid " + id } : r.Ucs(nl);
			r.U16();
			var ps = new List<Engine.RpcParam>();
			while (!r.End)
			{
				if (d[r.Pos] == 0xFF) { r.U8(); break; }
				string pn = r.BVarChar(); byte status = r.U8();
				string type = r.TypeAndValue(out var v);
				ps.Add(new Engine.RpcParam { Name = pn, Type = type, Value = v, Output = (status & 1) != 0 });
			}
			_e.Rpc(name, ps);
		}
	}

	void Tm(byte[] d)
	{
		var r = new TdsReader(d, Headers(d));
		int type = r.U16();
		string name = "";
		switch (type)
		{
			case 5: r.U8(); if (!r.End) name = r.BVarChar(); _e.Begin(name); break;
			case 7: if (!r.End) name = r.BVarChar(); _e.Commit(); break;
			case 8: if (!r.End) name = r.BVarChar(); _e.Rollback(name); break;
			case 9: if (!r.End) name = r.BVarChar(); _e.Save(name); break;
			default: throw new TsqlError(40000, "The SQL Server stand-in does not support distributed transactions.");
		}
		_e.Out.Done(0xFD, 0, 0, 0);
	}
}
