// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: the interpreter of batches and procedure
// bodies. Control flow (DECLARE, SET, IF, WHILE, BEGIN...END, RETURN, TRY...CATCH, cursors, EXEC) runs here;
// every other statement is translated and sent to PostgreSQL with the variables bound as parameters.
using System.Collections.Concurrent;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;
using NpgsqlTypes;

namespace SqlStandIn;

sealed class TsqlError : Exception
{
	public int Number, Severity = 16, State = 1; public bool Abort; public string Proc; public int Line;
	public TsqlError(int n, string msg) : base(msg) { Number = n; }
}

sealed class Var { public TType T; public object V; public string Table; }
sealed class Cursor { public SelectStatement Query; public List<object[]> Rows; public int Pos; }
enum Flow { Next, Break, Continue, Return }

sealed class Scope
{
	public Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
	public Dictionary<string, Cursor> Cursors = new(StringComparer.OrdinalIgnoreCase);
	public List<string> Temps = new();
	public object ScopeIdentity, ReturnValue; public string Proc; public int Depth;
}

/// <summary>What PostgreSQL gave back for one statement.</summary>
sealed class Res { public System.Collections.ObjectModel.ReadOnlyCollection<Npgsql.Schema.NpgsqlDbColumn> Fields; public List<object[]> Rows = new(); public int Affected; }

sealed partial class Engine : IDisposable
{
	public readonly NpgsqlConnection Pg;
	public TokenWriter Out = new();
	public string Db = "master", Login = "sa", App = "", Host = "";
	public bool Admin; public int Spid;
	int _tranCount, _tryDepth, _depth, _lastError, _fetchStatus = -1, _rowLimit;
	byte[] _tranId = new byte[8]; static long _tranSeq;
	object _atIdentity; long _rowCount;
	bool _noCount, _xactAbort, _fmtOnly, _browse;
	TsqlError _caught;
	readonly HashSet<string> _identityInsert = new();

	public Engine() { Pg = Program.Pg.OpenConnection(); }
	public void Dispose() { try { if (_tranCount > 0) Simple("ROLLBACK"); } catch { } Pg.Dispose(); }

	public void Start(string db)
	{
		Simple($"SET tsql.login = {Tr.Lit(Login)}; SET tsql.sysadmin = '{(Admin ? 1 : 0)}'; SET tsql.app = {Tr.Lit(App)}; SET tsql.host = {Tr.Lit(Host)}");
		Use(string.IsNullOrEmpty(db) ? "master" : db, false);
	}

	public void Simple(string sql)
	{
		if (Program.Verbose) Console.WriteLine("  pg> " + sql);
		using var c = new NpgsqlCommand(sql, Pg);
		c.ExecuteNonQuery();
	}

	T Scalar<T>(string sql, params object[] ps)
	{
		using var c = new NpgsqlCommand(sql, Pg);
		foreach (var p in ps) c.Parameters.AddWithValue(p);
		var v = c.ExecuteScalar();
		return v is null or DBNull ? default : (T)v;
	}

	string DbDisplay(string schema) => Scalar<string>("SELECT display_name FROM _tsql.databases WHERE name = $1", schema);

	void Use(string db, bool announce)
	{
		var disp = DbDisplay(Catalog.Schema(db)) ?? throw new TsqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.") { Abort = true };
		SetPath(Catalog.Schema(db));
		if (announce) Out.EnvChange(1, disp, Db);
		Db = disp;
	}

	void SetPath(string schema) => Simple($"SET search_path TO {Tr.Q(schema)}, _tsqlstr, _tsql, public");

	byte Done => (byte)(_depth > 0 ? 0xFF : 0xFD);

	// ---------------------------------------------------------------- entry points
	// QUOTED_IDENTIFIER ON, as SQL Server sets it for SqlClient's sessions (its login asks for ODBC behaviour): "x" names
	// a column or table, a string is in single quotes. Nothing that the product runs sets it OFF.
	static TSqlScript Parse(string sql, out IList<ParseError> errs) => (TSqlScript)new TSql170Parser(true).Parse(new StringReader(sql), out errs);

	public void Batch(string sql)
	{
		if (Program.Verbose) Console.WriteLine("batch> " + sql);
		var script = Parse(sql, out var errs);
		// Every parse error is reported as number 102 with severity 15, whereas SQL Server gives a
		// number that depends on the kind of error.
		if (errs.Count > 0) { SendError(new TsqlError(102, errs[0].Message) { Line = errs[0].Line, Severity = 15 }); Out.Done(0xFD, 0x02, 0, 0); return; }
		// Batches split by GO are run one after another here; SQL Server itself rejects GO, which
		// client tools strip before sending.
		foreach (var b in script.Batches)
		{
			var sc = new Scope();
			try { ExecList(b.Statements, sc); }
			catch (TsqlError e) { SendError(e); }
			sc.Temps.RemoveAll(t => t.StartsWith("\"#"));
			DropTemps(sc);
		}
		Out.Done(0xFD, 0, 0, 0);
	}

	public sealed class RpcParam { public string Name; public string Type; public object Value; public bool Output; public TType T; }

	public void Rpc(string proc, List<RpcParam> ps)
	{
		if (Program.Verbose) Console.WriteLine($"rpc> {proc} " + string.Join(", ", ps.Select(p => $"{p.Name}={p.Value}")));
		foreach (var p in ps) p.T = TType.Of(p.Type);
		int ret = 0; bool failed = false;
		var outs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		try
		{
			if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			{
				var sc = new Scope { Depth = _depth };
				ExecSql(ps.Count > 0 ? ps[0].Value as string : "", ps.Count > 1 ? ps[1].Value as string : null,
					ps.Skip(2).Select(p => (p.Name, p.Value, p.Output)).ToList(), sc, outs);
			}
			else ret = CallProc(proc, ps.Select(p => (p.Name, p.Value, p.Output)).ToList(), outs, new Scope());
		}
		catch (TsqlError e) { SendError(e); failed = true; }
		Out.B(0x79); Out.I32(ret);
		int ord = 0;
		foreach (var p in ps)
		{
			if (p.Output)
			{
				var col = p.T.ToCol(p.Name);
				outs.TryGetValue(p.Name, out var v);
				Out.B(0xAC); Out.U16(ord); Out.BVarChar(p.Name); Out.B(1); Out.I32(0); Out.U16(0x09); Out.TypeInfo(col);
				try { Out.Value(col, v); } catch (Exception) { Out.Value(col, null); }
			}
			ord++;
		}
		Out.Done(0xFE, failed ? 0x02 : 0, 0, 0);
	}

	// ---------------------------------------------------------------- transactions
	public void Begin(string name = null)
	{
		// The transaction name is ignored, so a named transaction behaves like an unnamed one; SQL
		// Server records the name of the outermost transaction.
		if (_tranCount == 0)
		{
			Simple("BEGIN");
			BitConverter.GetBytes(Interlocked.Increment(ref _tranSeq)).CopyTo(_tranId, 0);
			Out.EnvChangeBytes(8, _tranId, Array.Empty<byte>());
		}
		_tranCount++;
	}

	public void Commit()
	{
		if (_tranCount == 0) throw new TsqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		if (--_tranCount == 0)
		{
			try { Simple("COMMIT"); }
			catch (PostgresException e) { Out.EnvChangeBytes(10, Array.Empty<byte>(), _tranId); throw Map(e); }
			Out.EnvChangeBytes(9, Array.Empty<byte>(), _tranId);
		}
	}

	public void Rollback(string savepoint = null)
	{
		if (!string.IsNullOrEmpty(savepoint) && _tranCount > 0) { Simple("ROLLBACK TO SAVEPOINT " + Tr.Q(savepoint)); return; }
		if (_tranCount == 0) throw new TsqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		_tranCount = 0;
		Simple("ROLLBACK");
		Out.EnvChangeBytes(10, Array.Empty<byte>(), _tranId);
	}

	public void Save(string name)
	{
		if (_tranCount == 0) throw new TsqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
		Simple("SAVEPOINT " + Tr.Q(name));
	}

	// ---------------------------------------------------------------- errors
	public void SendError(TsqlError e)
	{
		if (Program.Verbose) Console.WriteLine($"  error {e.Number}: {e.Message}");
		Out.Message(true, e.Number, e.State, e.Severity, e.Message, e.Proc, e.Line);
		Out.Done(Done, 0x03, 0, 0);
	}

	TsqlError Map(PostgresException e)
	{
		string obj = e.TableName != null ? "dbo." + e.TableName : "", cons = e.ConstraintName ?? "";
		TsqlError r = e.SqlState switch
		{
			// A refused delete of a row still referenced reads "update or delete on table ..." (its Detail, "is still referenced", is redacted by Npgsql).
			"23503" => new TsqlError(547, $"The {(e.MessageText.StartsWith("update or delete") ? "DELETE statement conflicted with the REFERENCE" : "INSERT statement conflicted with the FOREIGN KEY")} constraint \"{cons}\". The conflict occurred in database \"{Db}\", table \"{obj}\". ({e.MessageText})"),
			"23514" => new TsqlError(547, $"The statement conflicted with the CHECK constraint \"{cons}\". The conflict occurred in database \"{Db}\", table \"{obj}\"."),
			"23505" => IsConstraint(cons)
				? new TsqlError(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint '{cons}'. Cannot insert duplicate key in object '{obj}'. {e.Detail}") { Severity = 14 }
				: new TsqlError(2601, $"Cannot insert duplicate key row in object '{obj}' with unique index '{cons}'. {e.Detail}") { Severity = 14 },
			"23502" => new TsqlError(515, $"Cannot insert the value NULL into column '{e.ColumnName}', table '{Db}.{obj}'; column does not allow nulls. INSERT fails."),
			"40P01" => new TsqlError(1205, "Transaction (Process ID " + Spid + ") was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.") { Severity = 13, Abort = true },
			"40001" => new TsqlError(1205, "Transaction (Process ID " + Spid + ") was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.") { Severity = 13, Abort = true },
			"42P01" => new TsqlError(208, "Invalid object name: " + e.MessageText) { Abort = true },
			"42703" => new TsqlError(207, "Invalid column name: " + e.MessageText) { Abort = true },
			"42P07" => new TsqlError(2714, "There is already an object named in the database: " + e.MessageText),
			"42710" => new TsqlError(2714, "There is already an object named in the database: " + e.MessageText),
			"22012" => new TsqlError(8134, "Divide by zero error encountered.") { Abort = true },
			"22001" => new TsqlError(8152, "String or binary data would be truncated."),
			"22P02" or "22007" or "22008" or "22003" => new TsqlError(245, "Conversion failed: " + e.MessageText) { Abort = true },
			"42883" => new TsqlError(195, "Not a recognized function or operator: " + e.MessageText) { Abort = true },
			"42601" => new TsqlError(102, "Incorrect syntax: " + e.MessageText + " (as translated for PostgreSQL)") { Abort = true, Severity = 15 },
			"57014" => new TsqlError(3617, "The query was cancelled.") { Abort = true },
			_ => new TsqlError(50000, e.SqlState + ": " + e.MessageText) { Abort = true }
		};
		if (r.Number == 1205 && _tranCount > 0) { try { Rollback(); } catch { } }
		return r;
	}

	bool IsConstraint(string name) => name != "" && Scalar<long>("SELECT count(*) FROM pg_constraint WHERE conname = $1", name) > 0;

	// ---------------------------------------------------------------- running translated SQL
	NpgsqlParameter Param(string name, Scope sc)
	{
		(object v, NpgsqlDbType t) = name switch
		{
			"scope_identity()" => (sc.ScopeIdentity == null ? null : (object)Convert.ToDecimal(sc.ScopeIdentity), NpgsqlDbType.Numeric),
			"@@identity" => (_atIdentity == null ? null : (object)Convert.ToDecimal(_atIdentity), NpgsqlDbType.Numeric),
			"@@rowcount" => ((int)_rowCount, NpgsqlDbType.Integer),
			"@@error" => (_lastError, NpgsqlDbType.Integer),
			"@@trancount" => (_tranCount, NpgsqlDbType.Integer),
			"@@fetch_status" => (_fetchStatus, NpgsqlDbType.Integer),
			"@@spid" => (Spid, NpgsqlDbType.Integer),
			"@@nestlevel" => (_depth, NpgsqlDbType.Integer),
			"@@version" => ("Microsoft SQL Server 2008 R2 (stand-in on PostgreSQL)", NpgsqlDbType.Text),
			"@@servername" or "@@servicename" => ("STANDIN", NpgsqlDbType.Text),
			"@@language" => ("us_english", NpgsqlDbType.Text),
			"@@datefirst" => (7, NpgsqlDbType.Integer),
			"@@max_precision" => (38, NpgsqlDbType.Integer),
			"@@textsize" => (int.MaxValue, NpgsqlDbType.Integer),
			"@@procid" or "@@options" => (0, NpgsqlDbType.Integer),
			"error_message()" => (_caught?.Message, NpgsqlDbType.Text),
			"error_number()" => (_caught?.Number, NpgsqlDbType.Integer),
			"error_severity()" => (_caught?.Severity, NpgsqlDbType.Integer),
			"error_state()" => (_caught?.State, NpgsqlDbType.Integer),
			"error_line()" => (_caught?.Line, NpgsqlDbType.Integer),
			"error_procedure()" => (_caught?.Proc, NpgsqlDbType.Text),
			"xact_state()" => (_tranCount > 0 ? 1 : 0, NpgsqlDbType.Integer),
			_ => (null, NpgsqlDbType.Unknown)
		};
		// In the switch above, @@datefirst is fixed at 7, @@options and @@procid at 0, and
		// @@version and @@servername at constant text, where SQL Server reflects SET DATEFIRST,
		// the session's SET options, the running module and the real server; xact_state() never
		// gives -1, which SQL Server returns for an uncommittable transaction.
		if (t == NpgsqlDbType.Unknown)
		{
			if (!sc.Vars.TryGetValue(name, out var var))
				throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".") { Abort = true, Severity = 15 };
			(v, t) = (var.V, var.T.Npg);
		}
		return new NpgsqlParameter { NpgsqlDbType = t, Value = v ?? DBNull.Value };
	}

	Res Run(string sql, Tr tr, Scope sc)
	{
		var ps = tr.Binds.Select(b => Param(b, sc)).ToList();
		if (Program.Verbose) Console.WriteLine("  pg> " + sql + (ps.Count > 0 ? "  -- " + string.Join(", ", ps.Select(p => p.Value)) : ""));
		bool sp = _tranCount > 0;
		if (sp) Simple("SAVEPOINT \"_stmt\"");
		try
		{
			var res = new Res();
			using (var cmd = new NpgsqlCommand(sql, Pg))
			{
				cmd.Parameters.AddRange(ps.ToArray());
				cmd.CommandTimeout = 0;
				using var r = cmd.ExecuteReader();
				if (r.FieldCount > 0)
				{
					res.Fields = r.GetColumnSchema();
					while (r.Read())
					{
						var row = new object[r.FieldCount];
						for (int i = 0; i < row.Length; i++)
						{
							try { row[i] = r.GetValue(i); }
							catch (Exception) { row[i] = r.GetFieldValue<string>(i); }
						}
						res.Rows.Add(row);
					}
				}
				r.Close();
				res.Affected = r.RecordsAffected;
			}
			if (sp) Simple("RELEASE SAVEPOINT \"_stmt\"");
			return res;
		}
		catch (PostgresException e)
		{
			if (sp && e.SqlState is not ("40P01" or "40001")) { try { Simple("ROLLBACK TO SAVEPOINT \"_stmt\""); Simple("RELEASE SAVEPOINT \"_stmt\""); } catch { } }
			throw Map(e);
		}
	}

	/// <summary>Runs a ScriptDom expression in PostgreSQL (or at once when it is a literal or a variable).</summary>
	object Eval(ScalarExpression e, Scope sc)
	{
		switch (e)
		{
			case NullLiteral: return null;
			case IntegerLiteral i when int.TryParse(i.Value, out var iv): return iv;
			case StringLiteral s: return s.Value;
			case VariableReference v when sc.Vars.TryGetValue(v.Name, out var var): return var.V;
			case ParenthesisExpression p: return Eval(p.Expression, sc);
		}
		var tr = new Tr(this, sc);
		var res = Run("SELECT " + tr.R(e), tr, sc);
		return res.Rows.Count > 0 ? res.Rows[0][0] : null;
	}

	bool Truth(BooleanExpression b, Scope sc)
	{
		var tr = new Tr(this, sc);
		var res = Run($"SELECT CASE WHEN {tr.R(b)} THEN 1 ELSE 0 END", tr, sc);
		return Convert.ToInt32(res.Rows[0][0]) == 1;
	}

	// ---------------------------------------------------------------- results to the client
	static readonly ConcurrentDictionary<uint, Dictionary<int, (string Type, string Name, bool Ident)>> ColInfo = new();
	public static void SchemaChanged() { ColInfo.Clear(); ColTypes.Clear(); }

	Dictionary<int, (string, string, bool)> TableCols(uint oid)
	{
		if (ColInfo.TryGetValue(oid, out var d)) return d;
		d = new();
		using (var c = new NpgsqlCommand("SELECT a.attnum::int, t.typname::text, col_description(a.attrelid, a.attnum), a.attidentity <> '' FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid WHERE a.attrelid = $1 AND a.attnum > 0", Pg))
		{
			c.Parameters.AddWithValue(NpgsqlDbType.Oid, oid);
			using var r = c.ExecuteReader();
			while (r.Read()) d[r.GetInt32(0)] = (r.GetString(1), r.IsDBNull(2) ? null : r.GetString(2), r.GetBoolean(3));
		}
		return ColInfo[oid] = d;
	}

	static readonly ConcurrentDictionary<string, string> ColTypes = new();

	/// <summary>The type name of a column of a table (as the translated name gives it), or null.</summary>
	public string ColumnType(string table, string column) => ColTypes.GetOrAdd(Db + "|" + table + "|" + column, _ =>
		Scalar<string>("SELECT t.typname::text FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid WHERE a.attrelid = to_regclass($1) AND a.attname = $2 AND NOT a.attisdropped", table, column));

	List<Col> Cols(Res res, Tr tr)
	{
		var cols = new List<Col>();
		for (int i = 0; i < res.Fields.Count; i++)
		{
			var f = res.Fields[i];
			string pgName = f.ColumnName, name = pgName, dom = null; bool ident = false;
			if (f.TableOID is uint oid && oid != 0 && f.ColumnAttributeNumber is short an && TableCols(oid).TryGetValue(an, out var info))
			{ dom = info.Item1; ident = info.Item3; if (info.Item2 != null) name = info.Item2; }
			if (tr != null && tr.Names.TryGetValue(pgName, out var spelled)) name = spelled;
			K? forced = tr != null && tr.Kinds.TryGetValue(pgName, out var fk) ? fk : null;
			if (name.StartsWith("?column?")) name = "";
			var typ = f.PostgresType?.Name ?? f.DataTypeName;
			// Any type not matched here, such as time or xml, goes to the client as nvarchar,
			// where SQL Server would send the column's own type.
			K k = forced ?? dom switch { "tbit" => K.Bit, "ttinyint" => K.Int1, _ => typ switch
			{
				"smallint" => K.Int2, "integer" => K.Int4, "bigint" => K.Int8, "boolean" => K.Bit, "real" => K.Flt4, "double precision" => K.Flt8,
				"numeric" or "money" => K.Dec, "uuid" => K.Guid, "bytea" => K.VarBinary,
				"timestamp without time zone" or "timestamp with time zone" or "date" => K.DateTime,
				_ => K.NVarChar
			} };
			var col = new Col(name, k) { Identity = ident };
			// Decimal columns always report precision 38 and a scale taken from the result or from
			// the largest scale among the rows, capped at 28, rather than the declared precision
			// and scale that SQL Server sends.
			if (k == K.Dec)
			{
				int scale = f.NumericScale ?? res.Rows.Select(r => r[i] is decimal m ? (decimal.GetBits(m)[3] >> 16) & 0xFF : 0).DefaultIfEmpty(0).Max();
				col.Scale = (byte)Math.Min(scale, 28); col.Prec = 38;
			}
			// A text column becomes nvarchar(max) only when a value in this result is longer than
			// 4000 characters, so the metadata depends on the data, unlike SQL Server, which
			// reports the declared type.
			if (k == K.NVarChar) col.Max = res.Rows.Any(r => r[i] is not null and not DBNull && TokenWriter.Str(r[i]).Length > 4000);
			if (k == K.VarBinary) col.Max = res.Rows.Any(r => r[i] is byte[] b && b.Length > 8000);
			if (k == K.NVarChar && res.Rows.Any(r => r[i] is Array)) foreach (var r in res.Rows) r[i] = r[i] is Array a ? string.Join(",", a.Cast<object>()) : r[i];
			cols.Add(col);
		}
		return cols;
	}

	void SendRows(Res res, Tr tr)
	{
		if (_capture != null) { _capture.AddRange(res.Rows); return; }
		var cols = Cols(res, tr);
		Out.ColMetadata(cols);
		if (_browse) BrowseInfo(res);
		if (!_fmtOnly) foreach (var r in res.Rows) Out.Row(cols, r);
		Out.Done(Done, _noCount ? 0x01 : 0x11, 0xC1, _fmtOnly ? 0 : res.Rows.Count);
	}

	/// <summary>SET NO_BROWSETABLE ON (CommandBehavior.KeyInfo): TABNAME and COLINFO tokens, for SqlCommandBuilder.</summary>
	void BrowseInfo(Res res)
	{
		var tables = res.Fields.Where(f => f.TableOID is > 0).Select(f => f.TableOID).Distinct().ToList();
		// Each table as database.dbo.table (the database that holds it, not the session's), so that the
		// command builder's statements reach it from any database.
		var names = tables.Select(o => (Db: Scalar<string>("SELECT d.display_name FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace JOIN _tsql.databases d ON d.name = n.nspname WHERE c.oid = $1", (long)o),
			Name: Scalar<string>("SELECT relname::text FROM pg_class WHERE oid = $1", (long)o))).ToList();
		// Every table is named with schema dbo, whatever schema SQL Server would give.
		Out.Sized(0xA4, t => { foreach (var n in names) { if (n.Db == null) { t.B(1); } else { t.B(3); t.UsVarChar(n.Db); t.UsVarChar("dbo"); } t.UsVarChar(n.Name); } });
		Out.Sized(0xA5, t =>
		{
			for (int i = 0; i < res.Fields.Count; i++)
			{
				var f = res.Fields[i];
				int tn = f.TableOID is > 0 ? tables.IndexOf(f.TableOID) + 1 : 0;
				bool key = tn > 0 && Scalar<long>("SELECT count(*) FROM pg_index WHERE indrelid = $1 AND indisprimary AND $2 = ANY (indkey)", (long)f.TableOID, (short)f.ColumnAttributeNumber) > 0;
				var baseName = tn > 0 ? Scalar<string>("SELECT attname::text FROM pg_attribute WHERE attrelid = $1 AND attnum = $2", (long)f.TableOID, (short)f.ColumnAttributeNumber) : null;
				t.B((byte)(i + 1)); t.B((byte)tn); t.B((byte)((tn == 0 ? 0x04 : 0) | (key ? 0x08 : 0) | (baseName != null ? 0x20 : 0)));
				if (baseName != null) t.BVarChar(baseName);
			}
		});
	}

	void PgRows(string sql, params object[] ps)
	{
		using var c = new NpgsqlCommand(sql, Pg);
		foreach (var p in ps) c.Parameters.AddWithValue(p);
		var res = new Res();
		using (var r = c.ExecuteReader())
		{
			res.Fields = r.GetColumnSchema();
			while (r.Read()) { var row = new object[r.FieldCount]; r.GetValues(row); res.Rows.Add(row); }
		}
		SendRows(res, null);
	}

	void Count(int cmd, long n)
	{
		_rowCount = n;
		Out.Done(Done, _noCount ? 0x01 : 0x11, cmd, n);
	}
}
