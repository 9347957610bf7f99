// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: what each T-SQL statement does.
using System.Collections.Concurrent;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;

namespace SqlStandIn;

sealed partial class Engine
{
	Flow ExecList(IList<TSqlStatement> list, Scope sc)
	{
		foreach (var s in list)
		{
			Flow f;
			try
			{
				f = Exec(s, sc);
			}
			catch (TsqlError e) when (e.Line == 0)
			{
				e.Line = s.StartLine; e.Proc ??= sc.Proc;
				throw;
			}
			catch (TsqlError e) when (!e.Abort && _tryDepth == 0 && !_xactAbort)
			{
				SendError(e); _lastError = e.Number;
				continue;
			}
			if (f != Flow.Next) return f;
		}
		return Flow.Next;
	}

	Flow Exec(TSqlStatement s, Scope sc)
	{
		try
		{
			var f = Exec1(s, sc);
			if (s is not (BeginEndBlockStatement or IfStatement or WhileStatement or TryCatchStatement)) _lastError = 0;
			return f;
		}
		catch (TsqlError e) when (!e.Abort && _tryDepth == 0 && !_xactAbort)
		{
			e.Line = e.Line == 0 ? s.StartLine : e.Line; e.Proc ??= sc.Proc;
			SendError(e); _lastError = e.Number;
			return Flow.Next;
		}
		catch (TsqlError e)
		{
			if (e.Line == 0) e.Line = s.StartLine;
			e.Proc ??= sc.Proc;
			if (_xactAbort && _tranCount > 0 && _tryDepth == 0) { try { Rollback(); } catch { } }
			throw;
		}
		catch (NpgsqlException e) when (e is not PostgresException)
		{
			throw new TsqlError(50000, "PostgreSQL: " + e.Message) { Abort = true, Severity = 20 };
		}
	}

	Flow Exec1(TSqlStatement s, Scope sc)
	{
		switch (s)
		{
			case BeginEndBlockStatement b: return ExecList(b.StatementList.Statements, sc);
			case DeclareVariableStatement d:
				foreach (var el in d.Declarations)
				{
					if (el is DeclareVariableElement { DataType: null }) continue;
					var t = TType.Of(el.DataType);
					sc.Vars[el.VariableName.Value] = new Var { T = t, V = el.Value != null ? t.Coerce(Eval(el.Value, sc)) : null };
				}
				return Flow.Next;
			case DeclareTableVariableStatement dt:
			{
				var name = dt.Body.VariableName.Value;
				var table = name + "#" + sc.GetHashCode().ToString("x");
				sc.Vars[name] = new Var { T = TType.Of("int"), Table = table };
				CreateTable(Tr.Q(table), dt.Body.Definition, sc, true);
				sc.Temps.Add(Tr.Q(table));
				return Flow.Next;
			}
			case SetVariableStatement sv: SetVar(sv, sc); return Flow.Next;
			case IfStatement i:
				return Truth(i.Predicate, sc) ? Exec(i.ThenStatement, sc) : i.ElseStatement != null ? Exec(i.ElseStatement, sc) : Flow.Next;
			case WhileStatement w:
				while (Truth(w.Predicate, sc))
				{
					var f = Exec(w.Statement, sc);
					if (f == Flow.Break) break;
					if (f == Flow.Return) return f;
				}
				return Flow.Next;
			case BreakStatement: return Flow.Break;
			case ContinueStatement: return Flow.Continue;
			case ReturnStatement r:
				sc.ReturnValue = r.Expression != null ? TType.Of("int").Coerce(Eval(r.Expression, sc)) : 0;
				return Flow.Return;
			case TryCatchStatement tc:
				_tryDepth++;
				try { return ExecList(tc.TryStatements.Statements, sc); }
				catch (TsqlError e)
				{
					_tryDepth--;
					var prev = _caught; _caught = e;
					try { return ExecList(tc.CatchStatements.Statements, sc); } finally { _caught = prev; _tryDepth++; }
				}
				finally { _tryDepth--; }
			case PrintStatement p:
				Out.Message(false, 0, 1, 0, TokenWriter.Str(Eval(p.Expression, sc)) ?? "", sc.Proc, s.StartLine);
				return Flow.Next;
			case RaiseErrorStatement re: RaiseError(re, sc); return Flow.Next;
			case ThrowStatement th:
				if (th.ErrorNumber == null) throw _caught ?? new TsqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
				throw new TsqlError(Convert.ToInt32(Eval(th.ErrorNumber, sc)), TokenWriter.Str(Eval(th.Message, sc))) { State = Convert.ToInt32(Eval(th.State, sc)), Abort = true };
			case ExecuteStatement ex: Execute(ex.ExecuteSpecification, sc); return Flow.Next;
			case BeginTransactionStatement: Begin(); return Flow.Next;
			case CommitTransactionStatement: Commit(); return Flow.Next;
			case RollbackTransactionStatement rb: Rollback(rb.Name?.Value); return Flow.Next;
			case SaveTransactionStatement st: Save(st.Name.Value); return Flow.Next;
			case UseStatement u: Use(u.DatabaseName.Value, true); return Flow.Next;
			case PredicateSetStatement ps:
				// Only NOCOUNT, XACT_ABORT, FMTONLY and NO_BROWSETABLE are recorded; ANSI_NULLS,
				// QUOTED_IDENTIFIER and the other options of a SET are accepted without effect.
				if (ps.Options.HasFlag(SetOptions.NoCount)) _noCount = ps.IsOn;
				if (ps.Options.HasFlag(SetOptions.XactAbort)) _xactAbort = ps.IsOn;
				if (ps.Options.HasFlag(SetOptions.FmtOnly)) _fmtOnly = ps.IsOn;
				if (ps.Options.HasFlag(SetOptions.NoBrowsetable)) _browse = ps.IsOn;
				return Flow.Next;
			case SetRowCountStatement rc: _rowLimit = Convert.ToInt32(Eval(rc.NumberRows, sc)); return Flow.Next;
			case CreateUserStatement cu:
			{
				var login = (cu.UserLoginOption?.Identifier ?? cu.Name).Value;
				Pgx("INSERT INTO _tsql.users (db, name, login) VALUES ($1, $2, $3) ON CONFLICT DO NOTHING", Catalog.Schema(Db), cu.Name.Value, login);
				return Flow.Next;
			}
			case DropUserStatement du: Pgx("DELETE FROM _tsql.users WHERE db = $1 AND name = $2::citext", Catalog.Schema(Db), du.Name.Value); return Flow.Next;
			case SetIdentityInsertStatement ii:
			{
				var t = new Tr(this, sc).Obj(ii.Table);
				if (ii.IsOn) _identityInsert.Add(t); else { _identityInsert.Remove(t); SyncIdentity(t); }
				return Flow.Next;
			}
			case SetOnOffStatement or SetTransactionIsolationLevelStatement or SetCommandStatement or SetTextSizeStatement or SetErrorLevelStatement
				or DbccStatement or CheckpointStatement or AlterDatabaseStatement or AlterUserStatement
				or GrantStatement or RevokeStatement or DenyStatement or AlterRoleStatement or CreateRoleStatement or DropRoleStatement or CreateSchemaStatement
				or AlterAuthorizationStatement or ReconfigureStatement or UpdateStatisticsStatement or AlterIndexStatement or AlterTableConstraintModificationStatement
				or AlterTableTriggerModificationStatement or CreateStatisticsStatement or DropStatisticsStatement or CreateFullTextCatalogStatement or CreateFullTextIndexStatement:
				if (Program.Verbose) Console.WriteLine("  (no effect on the stand-in: " + s.GetType().Name + ")");
				return Flow.Next;
			case WaitForStatement wf:
				// WAITFOR TIME, and a delay string that TimeSpan cannot parse, return at once
				// here, while SQL Server waits until the time given.
				if (wf.WaitForOption == WaitForOption.Delay && Eval(wf.Parameter, sc) is string dl && TimeSpan.TryParse(dl, out var ts)) Thread.Sleep(ts);
				return Flow.Next;
			// A database here is only a PostgreSQL schema with the lower-cased name plus a row in
			// _tsql.databases; no database files are created as SQL Server would create them.
			case CreateDatabaseStatement cd: Catalog.CreateDatabase(Pg, cd.DatabaseName.Value, false); return Flow.Next;
			case DropDatabaseStatement dd:
				foreach (var n in dd.Databases)
				{
					var schema = Catalog.Schema(n.Value);
					if (DbDisplay(schema) == null) { if (dd.IsIfExists) continue; throw new TsqlError(3701, $"Cannot drop the database '{n.Value}', because it does not exist or you do not have permission."); }
					if (Catalog.Schema(Db) == schema) throw new TsqlError(3702, $"Cannot drop database \"{n.Value}\" because it is currently in use.");
					Simple($"DROP SCHEMA IF EXISTS {Tr.Q(schema)} CASCADE");
					Simple($"DELETE FROM _tsql.databases WHERE name = {Tr.Lit(schema)}; DELETE FROM _tsql.procs WHERE db = {Tr.Lit(schema)}; DELETE FROM _tsql.defaults WHERE db = {Tr.Lit(schema)}; DELETE FROM _tsql.extprops WHERE db = {Tr.Lit(schema)}");
					ProcCache.Clear(); FuncCache.Clear(); SchemaChanged();
				}
				return Flow.Next;
			case CreateLoginStatement cl: Logins(cl, sc); return Flow.Next;
			case AlterLoginOptionsStatement al: Logins(al, sc); return Flow.Next;
			case DropLoginStatement dlo: Logins(dlo, sc); return Flow.Next;
			case ProcedureStatementBody p: SaveProc(p.ProcedureReference.Name, p, p is CreateProcedureStatement); return Flow.Next;
			case FunctionStatementBody fn: SaveFunc(fn); return Flow.Next;
			case DropProcedureStatement dp:
				foreach (var o in dp.Objects)
				{
					var (db, name) = ProcName(o);
					if (Scalar<long>("SELECT count(*) FROM _tsql.procs WHERE db = $1 AND name = $2", db, name) == 0)
					{ if (dp.IsIfExists) continue; throw new TsqlError(3701, $"Cannot drop the procedure '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission."); }
					Pgx("DELETE FROM _tsql.procs WHERE db = $1 AND name = $2", db, name);
					ProcCache.TryRemove(db + "." + name, out _);
				}
				return Flow.Next;
			case CreateTriggerStatement or AlterTriggerStatement or CreateOrAlterTriggerStatement:
				throw new TsqlError(40000, "The SQL Server stand-in does not run triggers (" + s.GetType().Name + ").");
			case DropFunctionStatement df:
				foreach (var o in df.Objects)
				{
					var (db, name) = ProcName(o);
					if (Scalar<long>("SELECT count(*) FROM _tsql.procs WHERE db = $1 AND name = $2", db, name) == 0)
					{ if (df.IsIfExists) continue; throw new TsqlError(3701, $"Cannot drop the function '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission."); }
					Pgx("DELETE FROM _tsql.procs WHERE db = $1 AND name = $2", db, name);
					FuncCache.Clear();
				}
				return Flow.Next;
			// DROP TRIGGER always succeeds and does nothing, even for a trigger that does not
			// exist and without IF EXISTS, where SQL Server reports error 3701.
			case DropTriggerStatement: return Flow.Next;
			case DeclareCursorStatement dc: sc.Cursors[dc.Name.Value] = new Cursor { Query = dc.CursorDefinition.Select }; return Flow.Next;
			case OpenCursorStatement oc:
			{
				var c = Cur(oc.Cursor, sc);
				var tr = new Tr(this, sc);
				// Cursor options are ignored and OPEN reads the whole result into memory, so later
				// changes to the tables are never seen, as with a STATIC cursor in SQL Server.
				c.Rows = Run(tr.R(c.Query), tr, sc).Rows; c.Pos = 0;
				return Flow.Next;
			}
			case FetchCursorStatement fc:
			{
				var c = Cur(fc.Cursor, sc);
				if (c.Rows == null) throw new TsqlError(16917, "Cursor is not open.");
				var o = fc.FetchType?.Orientation ?? FetchOrientation.Next;
				// FETCH ABSOLUTE and RELATIVE take the default arm and act like NEXT, ignoring
				// their offset, whereas SQL Server moves to the row they name.
				c.Pos = o switch { FetchOrientation.First => 0, FetchOrientation.Last => c.Rows.Count - 1, FetchOrientation.Prior => c.Pos - 2, _ => c.Pos };
				if (c.Pos < 0 || c.Pos >= c.Rows.Count) { _fetchStatus = -1; c.Pos = Math.Clamp(c.Pos, 0, c.Rows.Count); return Flow.Next; }
				var row = c.Rows[c.Pos++];
				for (int i = 0; i < fc.IntoVariables.Count && i < row.Length; i++) SetVarValue(fc.IntoVariables[i].Name, row[i], sc);
				_fetchStatus = 0;
				return Flow.Next;
			}
			case CloseCursorStatement cc: Cur(cc.Cursor, sc).Rows = null; return Flow.Next;
			case DeallocateCursorStatement da: sc.Cursors.Remove(da.Cursor.Name.Value); return Flow.Next;
			case CreateTableStatement ct:
			{
				var tr = new Tr(this, sc);
				var name = tr.Obj(ct.SchemaObjectName);
				CreateTable(name, ct.Definition, sc, ct.SchemaObjectName.BaseIdentifier.Value.StartsWith('#'));
				return Flow.Next;
			}
			case AlterTableStatement at: AlterTable(at, sc); return Flow.Next;
			case CreateIndexStatement ci:
			{
				var tr = new Tr(this, sc);
				var cols = string.Join(", ", ci.Columns.Select(c => Tr.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
				var incl = ci.IncludeColumns.Count > 0 ? " INCLUDE (" + string.Join(", ", ci.IncludeColumns.Select(c => Tr.Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
				var schema = ci.OnName.DatabaseIdentifier != null ? Tr.Q(ci.OnName.DatabaseIdentifier.Value) + "." : "";
				// CLUSTERED, NONCLUSTERED and WITH options are not carried over; every index
				// becomes an ordinary PostgreSQL index with only uniqueness, columns, INCLUDE and
				// filter kept.
				Ddl($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {Tr.Q(ci.Name.Value)} ON {tr.Obj(ci.OnName)} ({cols}){incl}" + (ci.FilterPredicate != null ? " WHERE " + tr.R(ci.FilterPredicate) : ""), tr, sc);
				_ = schema;
				return Flow.Next;
			}
			case DropIndexStatement di:
				foreach (var c in di.DropIndexClauses)
				{
					var (idx, obj) = c switch
					{
						DropIndexClause d => (d.Index.Value, d.Object),
						BackwardsCompatibleDropIndexClause b => (b.Index.ChildIdentifier.Value, (SchemaObjectName)null),
						_ => (null, null)
					};
					var db = obj?.DatabaseIdentifier != null ? Tr.Q(obj.DatabaseIdentifier.Value) + "." : "";
					Ddl($"DROP INDEX {(di.IsIfExists ? "IF EXISTS " : "")}{db}{Tr.Q(idx)}", null, sc);
				}
				return Flow.Next;
			case CreateViewStatement or AlterViewStatement or CreateOrAlterViewStatement:
			{
				var v = (ViewStatementBody)s;
				var tr = new Tr(this, sc);
				var name = tr.Obj(v.SchemaObjectName);
				var cols = v.Columns.Count > 0 ? " (" + string.Join(", ", v.Columns.Select(c => Tr.Q(c.Value))) + ")" : "";
				var body = tr.R(v.SelectStatement);
				// ALTER VIEW is done as DROP VIEW then CREATE VIEW, so the drop fails while other
				// views depend on this one, which SQL Server's ALTER VIEW allows.
				if (s is not CreateViewStatement) Ddl($"DROP VIEW IF EXISTS {name}", null, sc);
				Ddl($"CREATE VIEW {name}{cols} AS {body}", tr, sc);
				foreach (var c in v.Columns) tr.Names[Tr.Pg(c.Value)] = c.Value;
				foreach (var kv in tr.Names.Where(kv => kv.Key != kv.Value))
					Simple($"DO $$ BEGIN COMMENT ON COLUMN {name}.{Tr.Q(kv.Key)} IS {Tr.Lit(kv.Value)}; EXCEPTION WHEN undefined_column THEN NULL; END $$");
				return Flow.Next;
			}
			case DropObjectsStatement dr:
			{
				var kind = dr switch { DropTableStatement => "TABLE", DropViewStatement => "VIEW", _ => null };
				if (kind == null) throw new TsqlError(40000, "The SQL Server stand-in does not support " + s.GetType().Name);
				var tr = new Tr(this, sc);
				foreach (var o in dr.Objects)
				{
					var n = tr.Obj(o);
					Ddl($"DROP {kind} {(dr.IsIfExists ? "IF EXISTS " : "")}{n}", null, sc);
					sc.Temps.Remove(n);
					// the object's extended properties go with it, as SQL Server drops them
					Pgx("DELETE FROM _tsql.extprops WHERE db = $1 AND l1t = $2::citext AND l1n = $3::citext", Catalog.Schema(o.DatabaseIdentifier?.Value ?? Db), kind, o.BaseIdentifier.Value);
				}
				return Flow.Next;
			}
			case TruncateTableStatement tt: Ddl($"TRUNCATE TABLE {new Tr(this, sc).Obj(tt.TableName)} RESTART IDENTITY", null, sc); return Flow.Next;
			case SelectStatement or InsertStatement or UpdateStatement or DeleteStatement: Dml(s, sc); return Flow.Next;
			default:
				throw new TsqlError(40000, "The SQL Server stand-in does not support the statement " + s.GetType().Name + ".");
		}
	}

	void Pgx(string sql, params object[] ps)
	{
		using var c = new NpgsqlCommand(sql, Pg);
		foreach (var p in ps) c.Parameters.AddWithValue(p);
		c.ExecuteNonQuery();
	}

	void Ddl(string sql, Tr tr, Scope sc)
	{
		if (_fmtOnly) return;
		Run(sql, tr ?? new Tr(this, sc), sc);
		SchemaChanged(); IdentityCols.Clear();
	}

	Cursor Cur(CursorId id, Scope sc) => sc.Cursors.TryGetValue(id.Name.Value, out var c) ? c
		: throw new TsqlError(16916, $"A cursor with the name '{id.Name.Value}' does not exist.");

	// ---------------------------------------------------------------- variables
	void SetVarValue(string name, object v, Scope sc)
	{
		if (!sc.Vars.TryGetValue(name, out var var)) throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".") { Abort = true, Severity = 15 };
		var.V = var.T.Coerce(v);
	}

	void SetVar(SetVariableStatement sv, Scope sc)
	{
		var name = sv.Variable.Name;
		if (sv.Expression == null) throw new TsqlError(40000, "The SQL Server stand-in does not support this SET.");
		if (sv.AssignmentKind == AssignmentKind.Equals) { SetVarValue(name, Eval(sv.Expression, sc), sc); return; }
		string op = sv.AssignmentKind switch { AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-", AssignmentKind.MultiplyEquals => "*", AssignmentKind.DivideEquals => "/", _ => "%" };
		var tr = new Tr(this, sc);
		var res = Run($"SELECT {tr.Bind(name)} {op} ({tr.R(sv.Expression)})", tr, sc);
		SetVarValue(name, res.Rows[0][0], sc);
	}

	void RaiseError(RaiseErrorStatement re, Scope sc)
	{
		var first = Eval(re.FirstParameter, sc);
		int sev = Convert.ToInt32(Eval(re.SecondParameter, sc)), state = Convert.ToInt32(Eval(re.ThirdParameter, sc));
		int num = first is int n ? n : 50000;
		// A numeric first argument yields the text "Error n" rather than the stored message for
		// that number that SQL Server would look up.
		var msg = first is int ? $"Error {num}" : TokenWriter.Str(first) ?? "";
		var args = re.OptionalParameters.Select(p => Eval(p, sc)).ToList();
		int ai = 0;
		// Flags, width and precision are matched but dropped: each placeholder becomes the
		// argument's plain text, so %5d gives no padding as it would in SQL Server.
		msg = System.Text.RegularExpressions.Regex.Replace(msg, @"%[-+ 0#]*\d*(\.\d+)?(l|h|I64)?([dsiuxXo%])", m =>
			m.Value == "%%" ? "%" : ai < args.Count ? TokenWriter.Str(args[ai++]) ?? "(null)" : "(null)");
		if (sev <= 10) { Out.Message(false, num, state, sev, msg, sc.Proc, re.StartLine); return; }
		throw new TsqlError(num, msg) { Severity = sev, State = state };
	}

	// ---------------------------------------------------------------- data statements
	static readonly ConcurrentDictionary<string, string> IdentityCols = new();

	string IdentityCol(string table)
	{
		var key = Db + "|" + table;
		if (!table.StartsWith("\"#") && IdentityCols.TryGetValue(key, out var c)) return c;
		c = Scalar<string>("SELECT attname::text FROM pg_attribute WHERE attrelid = to_regclass($1) AND attidentity <> '' AND attnum > 0", table) ?? "";
		IdentityCols[key] = c;
		return c;
	}

	void SyncIdentity(string table)
	{
		var col = IdentityCol(table);
		if (col != "") Simple($"SELECT setval(pg_get_serial_sequence({Tr.Lit(table)}, {Tr.Lit(col)}), greatest((SELECT max({Tr.Q(col)}) FROM {table}), 1))");
	}

	void Dml(TSqlStatement s, Scope sc)
	{
		if (s is InsertStatement { InsertSpecification.InsertSource: ExecuteInsertSource eis } ins) { InsertExec(ins.InsertSpecification, eis, sc); return; }
		if (_fmtOnly && s is not SelectStatement) return;
		var tr = new Tr(this, sc) { RowLimit = _rowLimit };
		var sql = tr.R(s);
		string idcol = null, target = null;
		if (s is InsertStatement i && i.InsertSpecification.OutputClause == null && i.InsertSpecification.OutputIntoClause == null)
		{
			target = tr.Target(i.InsertSpecification.Target);
			idcol = IdentityCol(target);
			if (idcol != "") sql += " RETURNING " + Tr.Q(idcol); else idcol = null;
		}
		var res = Run(sql, tr, sc);
		if (s is SelectStatement { Into: { } into })
		{
			if (into.BaseIdentifier.Value.StartsWith('#')) sc.Temps.Add(tr.Obj(into));
			SchemaChanged();
		}
		if (idcol != null)
		{
			if (res.Rows.Count > 0) sc.ScopeIdentity = _atIdentity = res.Rows[^1][0];
			if (_identityInsert.Contains(target)) SyncIdentity(target);
			Count(0xC3, res.Rows.Count);
			return;
		}
		if (tr.Assign != null)
		{
			if (res.Rows.Count > 0)
				for (int k = 0; k < tr.Assign.Count; k++)
				{
					if (tr.Assign[k].Kind != AssignmentKind.Equals) throw new TsqlError(40000, "The SQL Server stand-in does not support compound assignment in SELECT.");
					SetVarValue(tr.Assign[k].Var, res.Rows[^1][k], sc);
				}
			_rowCount = res.Rows.Count;
			return;
		}
		if (res.Fields != null && res.Fields.Count > 0 && !(s is SelectStatement { Into: not null })) { SendRows(res, tr); _rowCount = res.Rows.Count; return; }
		Count(s switch { InsertStatement => 0xC3, DeleteStatement => 0xC4, UpdateStatement => 0xC5, _ => 0xC1 }, res.Affected);
	}

	void InsertExec(InsertSpecification ins, ExecuteInsertSource eis, Scope sc)
	{
		// the procedure's result rows are caught instead of sent, then inserted
		var saved = Out; Out = new TokenWriter();
		var rows = new List<object[]>();
		_capture = rows;
		try { Execute(eis.Execute, sc); } finally { Out = saved; _capture = null; }
		var tr = new Tr(this, sc);
		var target = tr.Target(ins.Target);
		var cols = ins.Columns.Count > 0 ? " (" + string.Join(", ", ins.Columns.Select(c => Tr.Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
		foreach (var r in rows)
		{
			using var c = new NpgsqlCommand($"INSERT INTO {target}{cols} VALUES ({string.Join(", ", r.Select((_, k) => "$" + (k + 1)))})", Pg);
			foreach (var v in r) c.Parameters.Add(new NpgsqlParameter { Value = v ?? DBNull.Value });
			try { c.ExecuteNonQuery(); } catch (PostgresException e) { throw Map(e); }
		}
		Count(0xC3, rows.Count);
	}
	List<object[]> _capture;

	// ---------------------------------------------------------------- tables
	void CreateTable(string name, TableDefinition def, Scope sc, bool temp)
	{
		var tr = new Tr(this, sc);
		var after = new List<string>();
		var defaults = new List<(string Name, string Col)>();
		var parts = def.ColumnDefinitions.Select(c => tr.ColumnDef(c, name, after, defaults)).ToList();
		parts.AddRange(def.TableConstraints.Select(k => tr.Constraint(k)));
		foreach (var ix in def.Indexes)
			after.Add($"CREATE {(ix.Unique ? "UNIQUE " : "")}INDEX ON {name} ({string.Join(", ", ix.Columns.Select(c => Tr.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value)))})");
		Ddl($"CREATE {(temp ? "TEMP " : "")}TABLE {name} ({string.Join(", ", parts)})", tr, sc);
		if (temp && name.StartsWith("\"#")) sc.Temps.Add(name);
		foreach (var a in after) Simple(a);
		foreach (var (dn, col) in defaults) RecordDefault(name, dn, col);
	}

	void RecordDefault(string table, string name, string col)
	{
		var t = Scalar<string>("SELECT relname::text FROM pg_class WHERE oid = to_regclass($1)", table);
		var db = Scalar<string>("SELECT n.nspname::text FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace WHERE c.oid = to_regclass($1)", table);
		Pgx("INSERT INTO _tsql.defaults (db, tbl, col, name) VALUES ($1, $2, $3, $4) ON CONFLICT (db, name) DO UPDATE SET tbl = EXCLUDED.tbl, col = EXCLUDED.col",
			db, t, col.ToLowerInvariant(), name.ToLowerInvariant());
	}

	void AlterTable(AlterTableStatement at, Scope sc)
	{
		var tr = new Tr(this, sc);
		var t = tr.Obj(at.SchemaObjectName);
		switch (at)
		{
			case AlterTableAddTableElementStatement add:
				var after = new List<string>(); var defaults = new List<(string, string)>();
				foreach (var c in add.Definition.ColumnDefinitions) Ddl($"ALTER TABLE {t} ADD COLUMN {tr.ColumnDef(c, t, after, defaults)}", tr, sc);
				foreach (var k in add.Definition.TableConstraints)
				{
					if (k is DefaultConstraintDefinition dc)
					{
						Ddl($"ALTER TABLE {t} ALTER COLUMN {Tr.Q(dc.Column.Value)} SET DEFAULT {tr.R(dc.Expression)}", tr, sc);
						if (dc.ConstraintIdentifier != null) defaults.Add((dc.ConstraintIdentifier.Value, dc.Column.Value));
					}
					else
						Ddl($"ALTER TABLE {t} ADD {tr.Constraint(k)}" + (add.ExistingRowsCheckEnforcement == ConstraintEnforcement.NoCheck && k is ForeignKeyConstraintDefinition or CheckConstraintDefinition ? " NOT VALID" : ""), tr, sc);
				}
				foreach (var a in after) Simple(a);
				foreach (var (dn, col) in defaults) RecordDefault(t, dn, col);
				break;
			case AlterTableDropTableElementStatement drop:
				foreach (var e in drop.AlterTableDropTableElements)
				{
					var n = e.Name.Value.ToLowerInvariant();
					if (e.TableElementType == TableElementType.Column) { Ddl($"ALTER TABLE {t} DROP COLUMN {(e.IsIfExists ? "IF EXISTS " : "")}{Tr.Q(n)}", null, sc); continue; }
					var col = Scalar<string>("SELECT col FROM _tsql.defaults WHERE name = $1 AND db = (SELECT n.nspname::text FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace WHERE c.oid = to_regclass($2))", n, t);
					if (col != null)
					{
						Ddl($"ALTER TABLE {t} ALTER COLUMN {Tr.Q(col)} DROP DEFAULT", null, sc);
						Pgx("DELETE FROM _tsql.defaults WHERE name = $1 AND tbl = $2", n, Scalar<string>("SELECT relname::text FROM pg_class WHERE oid = to_regclass($1)", t));
					}
					else Ddl($"ALTER TABLE {t} DROP CONSTRAINT {(e.IsIfExists ? "IF EXISTS " : "")}{Tr.Q(n)}", null, sc);
				}
				break;
			case AlterTableAlterColumnStatement ac:
				var cn = Tr.Q(ac.ColumnIdentifier.Value);
				if (ac.DataType != null)
				{
					var ty = TType.Of(ac.DataType).PgColumn;
					Ddl($"ALTER TABLE {t} ALTER COLUMN {cn} TYPE {ty} USING {cn}::text::{ty}", null, sc);
				}
				if (ac.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull) Ddl($"ALTER TABLE {t} ALTER COLUMN {cn} SET NOT NULL", null, sc);
				if (ac.AlterTableAlterColumnOption == AlterTableAlterColumnOption.Null) Ddl($"ALTER TABLE {t} ALTER COLUMN {cn} DROP NOT NULL", null, sc);
				break;
			// CHECK or NOCHECK CONSTRAINT, ENABLE or DISABLE TRIGGER and ALTER TABLE SET are
			// accepted and ignored, whereas SQL Server would change constraint checking, triggers
			// or the table option.
			case AlterTableConstraintModificationStatement or AlterTableTriggerModificationStatement or AlterTableSetStatement: break;
			default: throw new TsqlError(40000, "The SQL Server stand-in does not support " + at.GetType().Name);
		}
	}

	// ---------------------------------------------------------------- logins
	void Logins(TSqlStatement s, Scope sc)
	{
		switch (s)
		{
			case CreateLoginStatement cl:
				if (cl.Source is not PasswordCreateLoginSource src) throw new TsqlError(40000, "The SQL Server stand-in knows only SQL logins with a password.");
				var db = src.Options.OfType<IdentifierPrincipalOption>().FirstOrDefault(o => o.OptionKind == PrincipalOptionKind.DefaultDatabase)?.Identifier.Value;
				if (Scalar<long>("SELECT count(*) FROM _tsql.logins WHERE name = $1::citext", cl.Name.Value) > 0)
					throw new TsqlError(15025, $"The server principal '{cl.Name.Value}' already exists.");
				// The password is stored and later compared as plain text, not hashed as SQL
				// Server stores it, and options other than DEFAULT_DATABASE, such as CHECK_POLICY,
				// are ignored.
				Pgx("INSERT INTO _tsql.logins (name, password, default_db) VALUES ($1, $2, $3)", cl.Name.Value, TokenWriter.Str(Eval(src.Password, sc)), (object)db ?? DBNull.Value);
				break;
			case AlterLoginOptionsStatement al:
				foreach (var o in al.Options)
				{
					if (o is PasswordAlterPrincipalOption pw) Pgx("UPDATE _tsql.logins SET password = $1 WHERE name = $2::citext", TokenWriter.Str(Eval(pw.Password, sc)), al.Name.Value);
					if (o is IdentifierPrincipalOption { OptionKind: PrincipalOptionKind.DefaultDatabase } d) Pgx("UPDATE _tsql.logins SET default_db = $1 WHERE name = $2::citext", d.Identifier.Value, al.Name.Value);
				}
				break;
			case DropLoginStatement dl:
				if (Scalar<long>("SELECT count(*) FROM _tsql.logins WHERE name = $1::citext", dl.Name.Value) == 0)
					throw new TsqlError(15151, $"Cannot drop the login '{dl.Name.Value}', because it does not exist or you do not have permission.");
				Pgx("DELETE FROM _tsql.logins WHERE name = $1::citext", dl.Name.Value);
				break;
		}
	}

	public static bool CheckLogin(NpgsqlConnection c, string user, string password, out string defaultDb)
	{
		defaultDb = null;
		using var cmd = new NpgsqlCommand("SELECT password, default_db FROM _tsql.logins WHERE name = $1::citext", c);
		cmd.Parameters.AddWithValue(user);
		using var r = cmd.ExecuteReader();
		if (!r.Read() || (r.IsDBNull(0) ? "" : r.GetString(0)) != password) return false;
		defaultDb = r.IsDBNull(1) ? null : r.GetString(1);
		return true;
	}
}
