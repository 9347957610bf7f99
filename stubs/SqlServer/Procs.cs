// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: stored procedures (their T-SQL text is kept in
// _tsql.procs and run by the interpreter), EXEC, sp_executesql and the system procedures the product calls.
using System.Collections.Concurrent;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlStandIn;

sealed partial class Engine
{
	static readonly ConcurrentDictionary<string, ProcedureStatementBody> ProcCache = new();
	static readonly object Default = new();

	(string Db, string Name) ProcName(SchemaObjectName o) =>
		(Catalog.Schema(o.DatabaseIdentifier?.Value ?? Db), o.BaseIdentifier.Value.ToLowerInvariant());

	/// <summary>
	/// The schema part of a name is skipped, so procedures are kept per database only; SQL Server
	/// scopes them by schema as well.
	/// </summary>
	static (string Db, string Name) SplitName(string text, string currentDb)
	{
		var parts = new List<string>(); var cur = new System.Text.StringBuilder(); bool br = false;
		foreach (var ch in text.Trim())
		{
			if (ch == '[' && !br) br = true;
			else if (ch == ']' && br) br = false;
			else if (ch == '.' && !br) { parts.Add(cur.ToString()); cur.Clear(); }
			else cur.Append(ch);
		}
		parts.Add(cur.ToString());
		var db = parts.Count >= 3 && parts[^3] != "" ? parts[^3] : currentDb;
		return (Catalog.Schema(db), parts[^1].ToLowerInvariant());
	}

	static string Text(TSqlFragment f) =>
		string.Concat(Enumerable.Range(f.FirstTokenIndex, f.LastTokenIndex - f.FirstTokenIndex + 1).Select(i => f.ScriptTokenStream[i].Text));

	/// <summary>CREATE/ALTER PROCEDURE or FUNCTION: the T-SQL text is kept in _tsql.procs (one namespace, as on SQL Server).</summary>
	void SaveProc(SchemaObjectName n, TSqlFragment p, bool create)
	{
		var (db, name) = ProcName(n);
		bool exists = Scalar<long>("SELECT count(*) FROM _tsql.procs WHERE db = $1 AND name = $2", db, name) > 0;
		if (create && exists) throw new TsqlError(2714, $"There is already an object named '{n.BaseIdentifier.Value}' in the database.");
		if (p is AlterProcedureStatement or AlterFunctionStatement && !exists) throw new TsqlError(208, $"Invalid object name '{n.BaseIdentifier.Value}'.");
		Pgx("INSERT INTO _tsql.procs (db, name, definition) VALUES ($1, $2, $3) ON CONFLICT (db, name) DO UPDATE SET definition = EXCLUDED.definition", db, name, Text(p));
		ProcCache.TryRemove(db + "." + name, out _); FuncCache.Clear();
	}

	/// <summary>User-defined functions are run inline: a scalar function whose body is one RETURN of an expression, or an
	/// inline table-valued function (RETURNS TABLE AS RETURN SELECT ...), is written into the calling statement.</summary>
	void SaveFunc(FunctionStatementBody f)
	{
		var body = f.StatementList?.Statements;
		while (body is { Count: 1 } && body[0] is BeginEndBlockStatement b) body = b.StatementList.Statements;
		if (f.ReturnType is not SelectFunctionReturnType && !(f.ReturnType is ScalarFunctionReturnType && body is { Count: 1 } && body[0] is ReturnStatement))
			throw new TsqlError(40000, $"The SQL Server stand-in runs only inline functions (one RETURN of an expression, or RETURNS TABLE AS RETURN SELECT): {f.Name.BaseIdentifier.Value}.");
		SaveProc(f.Name, f, f is CreateFunctionStatement);
	}

	static readonly ConcurrentDictionary<string, FunctionStatementBody> FuncCache = new();

	/// <summary>The user-defined function of that name in that database (the current one when null), or null.</summary>
	public FunctionStatementBody Function(string db, string name)
	{
		var key = Catalog.Schema(db ?? Db) + "." + name.ToLowerInvariant();
		if (FuncCache.TryGetValue(key, out var f)) return f;
		var def = Scalar<string>("SELECT definition FROM _tsql.procs WHERE db = $1 AND name = $2", Catalog.Schema(db ?? Db), name.ToLowerInvariant());
		f = def == null ? null : Parse(def, out _).Batches[0].Statements[0] as FunctionStatementBody;
		return FuncCache[key] = f;
	}

	ProcedureStatementBody LoadProc(string db, string name)
	{
		if (ProcCache.TryGetValue(db + "." + name, out var p)) return p;
		var def = Scalar<string>("SELECT definition FROM _tsql.procs WHERE db = $1 AND name = $2", db, name);
		if (def == null) return null;
		var script = Parse(def, out var errs);
		if (errs.Count > 0) throw new TsqlError(102, $"Procedure {name}: {errs[0].Message}");
		p = script.Batches[0].Statements[0] as ProcedureStatementBody;
		return ProcCache[db + "." + name] = p;
	}

	int CallProc(string fullName, List<(string Name, object Value, bool Output)> args, Dictionary<string, object> outs, Scope caller)
	{
		var (db, name) = SplitName(fullName, Db);
		if (name.StartsWith("sp_") && SysProc(name, args, caller, outs) is int r) return r;
		var body = LoadProc(db, name) ?? (name.StartsWith("sp_") ? LoadProc("master", name) : null)
			?? throw new TsqlError(2812, $"Could not find stored procedure '{fullName}'.") { Abort = true };
		var sc = new Scope { Proc = body.ProcedureReference.Name.BaseIdentifier.Value };
		int lead = args.TakeWhile(a => string.IsNullOrEmpty(a.Name)).Count();
		var ps = body.Parameters;
		foreach (var a in args.Skip(lead))
			if (!ps.Any(p => p.VariableName.Value.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
				throw new TsqlError(8145, $"{a.Name} is not a parameter for procedure {sc.Proc}.") { Abort = true };
		if (lead > ps.Count) throw new TsqlError(8144, $"Procedure or function {sc.Proc} has too many arguments specified.") { Abort = true };
		var argOf = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < ps.Count; i++)
		{
			var pn = ps[i].VariableName.Value;
			var t = TType.Of(ps[i].DataType);
			(string Name, object Value, bool Output)? arg = i < lead ? args[i] : args.Skip(lead).Where(a => a.Name.Equals(pn, StringComparison.OrdinalIgnoreCase)).Cast<(string, object, bool)?>().FirstOrDefault();
			object v;
			if (arg != null && arg.Value.Value != Default) v = arg.Value.Value;
			else if (ps[i].Value != null) v = Eval(ps[i].Value, sc);
			else throw new TsqlError(201, $"Procedure or function '{sc.Proc}' expects parameter '{pn}', which was not supplied.") { Abort = true };
			sc.Vars[pn] = new Var { T = t, V = t.Coerce(v) };
			if (arg != null) argOf[pn] = string.IsNullOrEmpty(arg.Value.Name) ? pn : arg.Value.Name;
		}
		var oldDb = Db;
		bool switchDb = Catalog.Schema(Db) != db;
		if (switchDb) { SetPath(db); Db = DbDisplay(db); }
		_depth++;
		var (noCount, xact) = (_noCount, _xactAbort);
		try { if (body.StatementList != null) ExecList(body.StatementList.Statements, sc); }
		finally
		{
			_depth--; (_noCount, _xactAbort) = (noCount, xact);
			DropTemps(sc);
			if (switchDb) { SetPath(Catalog.Schema(oldDb)); Db = oldDb; }
		}
		foreach (var p in ps)
			if (p.Modifier == ParameterModifier.Output && argOf.TryGetValue(p.VariableName.Value, out var an))
				outs[an] = sc.Vars[p.VariableName.Value].V;
		return sc.ReturnValue is int rv ? rv : 0;
	}

	void DropTemps(Scope sc)
	{
		foreach (var t in sc.Temps) { try { Simple("DROP TABLE IF EXISTS " + t); } catch { } }
		sc.Temps.Clear();
	}

	void Execute(ExecuteSpecification spec, Scope sc)
	{
		switch (spec.ExecutableEntity)
		{
			case ExecutableProcedureReference pr:
			{
				var pref = pr.ProcedureReference;
				string name = pref.ProcedureReference != null ? Text(pref.ProcedureReference.Name) : TokenWriter.Str(Eval(pref.ProcedureVariable, sc));
				var args = pr.Parameters.Select(p => (p.Variable?.Name ?? "", p.ParameterValue is DefaultLiteral ? Default : Eval(p.ParameterValue, sc), p.IsOutput)).ToList();
				var outs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				int rc;
				if (SplitName(name, Db).Name == "sp_executesql")
				{
					var inner = new Scope { Proc = sc.Proc };
					ExecSql(args.Count > 0 ? TokenWriter.Str(args[0].Item2) : "", args.Count > 1 ? TokenWriter.Str(args[1].Item2) : null, args.Skip(2).ToList(), inner, outs);
					rc = 0;
				}
				else rc = CallProc(name, args, outs, sc);
				for (int i = 0; i < pr.Parameters.Count; i++)
				{
					var p = pr.Parameters[i];
					if (p.IsOutput && p.ParameterValue is VariableReference v)
					{
						var key = p.Variable?.Name ?? "";
						if (key == "" && LoadProc(SplitName(name, Db).Db, SplitName(name, Db).Name) is { } b && i < b.Parameters.Count) key = b.Parameters[i].VariableName.Value;
						if (outs.TryGetValue(key, out var ov)) SetVarValue(v.Name, ov, sc);
					}
				}
				if (spec.Variable != null) SetVarValue(spec.Variable.Name, rc, sc);
				break;
			}
			case ExecutableStringList sl:
			{
				var text = string.Concat(sl.Strings.Select(x => TokenWriter.Str(Eval(x, sc))));
				var inner = new Scope { Proc = sc.Proc };
				var db = Db;
				try { RunText(text, inner); }
				finally { DropTemps(inner); if (Db != db) Use(db, true); }
				break;
			}
			default: throw new TsqlError(40000, "The SQL Server stand-in does not support this EXEC.");
		}
	}

	void RunText(string text, Scope sc)
	{
		var script = Parse(text, out var errs);
		if (errs.Count > 0) throw new TsqlError(102, errs[0].Message) { Severity = 15, Line = errs[0].Line };
		foreach (var b in script.Batches) ExecList(b.Statements, sc);
	}

	/// <summary>sp_executesql: the statement runs in a scope of its own whose variables are the declared parameters; a USE in it lasts until it ends.</summary>
	void ExecSql(string stmt, string decl, List<(string Name, object Value, bool Output)> args, Scope sc, Dictionary<string, object> outs)
	{
		var outputs = new List<string>();
		if (!string.IsNullOrWhiteSpace(decl))
		{
			var script = Parse("CREATE PROCEDURE _p " + decl + " AS RETURN", out var errs);
			if (errs.Count > 0) throw new TsqlError(102, "Parameter declaration: " + errs[0].Message) { Severity = 15, Abort = true };
			var ps = ((CreateProcedureStatement)script.Batches[0].Statements[0]).Parameters;
			int lead = args.TakeWhile(a => string.IsNullOrEmpty(a.Name)).Count();
			for (int i = 0; i < ps.Count; i++)
			{
				var pn = ps[i].VariableName.Value; var t = TType.Of(ps[i].DataType);
				var arg = i < lead ? args[i] : args.FirstOrDefault(a => pn.Equals(a.Name, StringComparison.OrdinalIgnoreCase));
				if (arg.Name == null && i >= lead)
				{
					if (ps[i].Value == null) throw new TsqlError(8178, $"The parameterized query expects the parameter '{pn}', which was not supplied.") { Abort = true };
					arg.Value = Eval(ps[i].Value, sc);
				}
				sc.Vars[pn] = new Var { T = t, V = t.Coerce(arg.Value == Default ? null : arg.Value) };
				if (ps[i].Modifier == ParameterModifier.Output) outputs.Add(pn);
			}
		}
		_depth++;
		var (noCount, xact, db) = (_noCount, _xactAbort, Db);
		try { RunText(stmt ?? "", sc); }
		finally { _depth--; DropTemps(sc); (_noCount, _xactAbort) = (noCount, xact); if (Db != db) Use(db, true); }
		foreach (var o in outputs) outs[o] = sc.Vars[o].V;
	}

	/// <summary>The system procedures that setup scripts and tools call. Null when the name is not one of them.</summary>
	int? SysProc(string name, List<(string Name, object Value, bool Output)> args, Scope sc, Dictionary<string, object> outs)
	{
		string Arg(int i, string n) =>
			TokenWriter.Str(args.FirstOrDefault(a => a.Name.Equals(n, StringComparison.OrdinalIgnoreCase)).Value ?? (i < args.Count && args[i].Name == "" ? args[i].Value : null));
		switch (name)
		{
			case "sp_addlogin":
				RunText($"CREATE LOGIN [{Arg(0, "@loginame").Replace("]", "]]")}] WITH PASSWORD = {Tr.Lit(Arg(1, "@passwd") ?? "")}" +
					(Arg(2, "@defdb") is { } d ? $", DEFAULT_DATABASE = [{d}]" : ""), sc);
				return 0;
			case "sp_droplogin": Pgx("DELETE FROM _tsql.logins WHERE name = $1::citext", Arg(0, "@loginame")); return 0;
			// The old password is never checked, while SQL Server requires it when a login that is
			// not sysadmin changes its own password.
			case "sp_password": Pgx("UPDATE _tsql.logins SET password = $1 WHERE name = $2::citext", Arg(1, "@new") ?? "", Arg(2, "@loginame") ?? Login); return 0;
			case "sp_defaultdb": Pgx("UPDATE _tsql.logins SET default_db = $1 WHERE name = $2::citext", Arg(1, "@defdb"), Arg(0, "@loginame")); return 0;
			case "sp_grantdbaccess" or "sp_adduser":
				Pgx("INSERT INTO _tsql.users (db, name, login) VALUES ($1, $2, $3) ON CONFLICT DO NOTHING", Catalog.Schema(Db), Arg(1, "@name_in_db") ?? Arg(0, "@loginame"), Arg(0, "@loginame"));
				return 0;
			case "sp_revokedbaccess" or "sp_dropuser":
				Pgx("DELETE FROM _tsql.users WHERE db = $1 AND name = $2::citext", Catalog.Schema(Db), Arg(0, "@name_in_db") ?? Arg(0, "@name_in_db"));
				return 0;
			case "sp_helplogins":
			{
				var pat = Arg(0, "@LoginNamePattern") ?? "%";
				// SID is always NULL, the default language always us_english and AUser always yes,
				// where SQL Server reports each login's own values.
				PgRows("SELECT name AS \"LoginName\", NULL::bytea AS \"SID\", default_db AS \"DefDBName\", 'us_english' AS \"DefLangName\", 'yes' AS \"AUser\", 'no' AS \"ARemote\" FROM _tsql.logins WHERE name LIKE $1 ORDER BY 1", pat);
				PgRows("SELECT u.login AS \"LoginName\", d.display_name AS \"DBName\", u.name AS \"UserName\", 'User' AS \"UserOrAlias\" FROM _tsql.users u JOIN _tsql.databases d ON d.name = u.db WHERE u.login LIKE $1 ORDER BY 1, 2", pat);
				return 0;
			}
			case "sp_addextendedproperty" or "sp_updateextendedproperty" or "sp_dropextendedproperty":
			{
				bool add = name != "sp_dropextendedproperty";
				int o = add ? 1 : 0;
				var keys = new object[] { Catalog.Schema(Db), Arg(0, "@name"), Arg(o + 1, "@level0type") ?? "", Arg(o + 2, "@level0name") ?? "", Arg(o + 3, "@level1type") ?? "", Arg(o + 4, "@level1name") ?? "", Arg(o + 5, "@level2type") ?? "", Arg(o + 6, "@level2name") ?? "" };
				Pgx("DELETE FROM _tsql.extprops WHERE (db, name, l0t, l0n, l1t, l1n, l2t, l2n) = ($1, $2::citext, $3::citext, $4::citext, $5::citext, $6::citext, $7::citext, $8::citext)", keys);
				if (add) Pgx("INSERT INTO _tsql.extprops VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9)", keys.Append((object)Arg(1, "@value") ?? DBNull.Value).ToArray());
				return 0;
			}
			// These return 0 and change nothing, whereas SQL Server carries each of them out.
			case "sp_grantlogin" or "sp_revokelogin" or "sp_denylogin" or "sp_addrolemember" or "sp_droprolemember" or "sp_addsrvrolemember"
				or "sp_dropsrvrolemember" or "sp_changedbowner" or "sp_dboption" or "sp_configure" or "sp_fulltext_database" or "sp_change_users_login" or "sp_recompile":
				return 0;
			// Procedures are refused and no caution message is sent, while SQL Server renames them
			// and warns that renaming can break scripts.
			case "sp_rename":
			{
				string obj = Arg(0, "@objname"), nn = Arg(1, "@newname"), kind = Arg(2, "@objtype")?.ToUpperInvariant();
				var parts = obj.Replace("[", "").Replace("]", "").Split('.');
				if (kind == "COLUMN") Ddl($"ALTER TABLE {Tr.Q(parts[^2])} RENAME COLUMN {Tr.Q(parts[^1])} TO {Tr.Q(nn)}", null, sc);
				else if (kind == "INDEX") Ddl($"ALTER INDEX {Tr.Q(parts[^1])} RENAME TO {Tr.Q(nn)}", null, sc);
				else if (Scalar<long>("SELECT count(*) FROM _tsql.procs WHERE db = $1 AND name = $2", Catalog.Schema(Db), parts[^1].ToLowerInvariant()) > 0)
					throw new TsqlError(15248, "The SQL Server stand-in does not rename procedures.");
				else Ddl($"ALTER TABLE {Tr.Q(parts[^1])} RENAME TO {Tr.Q(nn)}", null, sc);
				return 0;
			}
			default: return null;
		}
	}
}
