// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: one T-SQL statement or expression, parsed
// by ScriptDom, written as PostgreSQL. Fragments without a rule of their own are written token by token with
// their children translated; variables become $n parameters, names become lower-case quoted identifiers.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlStandIn;

sealed class Tr
{
	readonly Engine E; readonly Scope Sc;
	public readonly List<string> Binds = new();
	/// <summary>Result column names as the T-SQL text spells them, by lower-case name.</summary>
	public readonly Dictionary<string, string> Names = new();
	/// <summary>Result columns sent as bit or tinyint (CAST to bit, a bit variable), by lower-case name.</summary>
	public readonly Dictionary<string, K> Kinds = new();
	/// <summary>SELECT @v = expr: the variables, in the order of the columns.</summary>
	public List<(string Var, AssignmentKind Kind)> Assign;
	string _into; bool _output;
	Dictionary<string, string> _subst;

	public Tr(Engine e, Scope sc) { E = e; Sc = sc; }

	public string Bind(string name)
	{
		name = name.ToLowerInvariant();
		if (_subst != null && _subst.TryGetValue(name, out var arg)) return arg;
		int i = Binds.IndexOf(name);
		if (i < 0) { Binds.Add(name); i = Binds.Count - 1; }
		return "$" + (i + 1);
	}

	public static string Q(string s) => "\"" + Pg(s).Replace("\"", "\"\"") + "\"";
	/// <summary>A name as PostgreSQL keeps it: lower case, and names past its 63 bytes shortened with a hash of the rest.</summary>
	public static string Pg(string s)
	{
		s = s.ToLowerInvariant();
		if (Encoding.UTF8.GetByteCount(s) <= 63) return s;
		var h = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s));
		return s[..50] + "_" + System.Convert.ToHexString(h)[..12].ToLowerInvariant();
	}
	public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
	static readonly HashSet<string> SysViews = new() { "sysobjects", "syscolumns", "sysdatabases", "syslogins", "sysusers", "sysindexes" };

	public string Obj(SchemaObjectName n)
	{
		string b = n.BaseIdentifier.Value.ToLowerInvariant(), sch = n.SchemaIdentifier?.Value.ToLowerInvariant(), db = n.DatabaseIdentifier?.Value;
		if (sch == "sys") return "_tsql." + Q("sys_" + b);
		// Tables of the current database, named without regard to case as SQL Server's default collation compares them.
		if (sch == "information_schema") return b is "tables" or "columns" ? "_tsql.information_schema_" + b : "information_schema." + Q(b);
		if (SysViews.Contains(b) && (sch == null || sch == "dbo")) return "_tsql." + Q(b);
		if (b.StartsWith('#')) return Q(b);
		return db != null ? Q(db) + "." + Q(b) : Q(b);
	}

	public string TableVar(string name) => Sc.Vars.TryGetValue(name, out var v) && v.Table != null ? Q(v.Table)
		: throw new TsqlError(1087, $"Must declare the table variable \"{name}\".") { Abort = true };

	public string R(TSqlFragment f)
	{
		switch (f)
		{
			case null: return "";
			case Identifier id: return Q(id.Value);
			case SchemaObjectName n: return Obj(n);
			case MultiPartIdentifier m: return Parts(m);
			case ColumnReferenceExpression c: return Column(c);
			case VariableReference v: return Bind(v.Name);
			case GlobalVariableExpression g: return Bind(g.Name);
			case StringLiteral s: return Lit(s.Value);
			case NullLiteral n: return _nullTypes != null && _nullTypes.TryGetValue(n, out var nt) ? "CAST(NULL AS " + nt + ")" : "NULL";
			case DefaultLiteral: return "DEFAULT";
			case BinaryLiteral b: return "'\\x" + b.Value[2..] + "'::bytea";
			case MoneyLiteral m: return m.Value.TrimStart('$');
			case IdentifierLiteral il: return Lit(il.Value);
			case Literal l: return l.Value;
			case FunctionCall fc: return Func(fc);
			case LeftFunctionCall lf: return "left(" + string.Join(", ", lf.Parameters.Select(R)) + ")";
			case RightFunctionCall rf: return "right(" + string.Join(", ", rf.Parameters.Select(R)) + ")";
			case CastCall cc: return Cast(cc.DataType, R(cc.Parameter));
			case TryCastCall tc: return Cast(tc.DataType, R(tc.Parameter));
			case ConvertCall cv: return Convert(cv.DataType, cv.Parameter, cv.Style);
			case TryConvertCall tv: return Convert(tv.DataType, tv.Parameter, tv.Style);
			// Every parameterless call other than CURRENT_TIMESTAMP becomes the same call in this
			// stub, while SQL Server gives the database user for CURRENT_USER, USER and
			// SESSION_USER and the login for SYSTEM_USER.
			case ParameterlessCall p: return p.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "_tsql.getdate()" : "_tsql.suser_sname()";
			case IIfCall ii: return $"CASE WHEN {R(ii.Predicate)} THEN {R(ii.ThenExpression)} ELSE {R(ii.ElseExpression)} END";
			case ExpressionWithSortOrder o: return R(o.Expression) + (o.SortOrder == SortOrder.Descending ? " DESC NULLS LAST" : " NULLS FIRST");
			case BinaryExpression be when be.BinaryExpressionType == BinaryExpressionType.BitwiseXor: return $"({R(be.FirstExpression)} # {R(be.SecondExpression)})";
			case QuerySpecification q: return Query(q);
			case BinaryQueryExpression bq: TypeNulls(bq); return Generic(bq);
			case SelectStatement s: return Select(s);
			case SelectScalarExpression se: return SelectElem(se);
			case SelectStarExpression ss: return ss.Qualifier == null ? "*" : Q(ss.Qualifier.Identifiers.Last().Value) + ".*";
			case SelectSetVariable sv:
				(Assign ??= new()).Add((sv.Variable.Name, sv.AssignmentKind));
				return R(sv.Expression);
			case NamedTableReference t: return Obj(t.SchemaObject) + (t.Alias != null ? " AS " + Q(t.Alias.Value) : "");
			case VariableTableReference vt: return TableVar(vt.Variable.Name) + (vt.Alias != null ? " AS " + Q(vt.Alias.Value) : "");
			case UnqualifiedJoin uj when uj.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply: return R(uj.FirstTableReference) + " CROSS JOIN LATERAL " + R(uj.SecondTableReference);
			case UnqualifiedJoin uj when uj.UnqualifiedJoinType == UnqualifiedJoinType.OuterApply: return R(uj.FirstTableReference) + " LEFT JOIN LATERAL " + R(uj.SecondTableReference) + " ON true";
			case WithCtesAndXmlNamespaces w: return "WITH RECURSIVE " + string.Join(", ", w.CommonTableExpressions.Select(R)) + " ";
			case InsertStatement i: return R(i.WithCtesAndXmlNamespaces) + Insert(i.InsertSpecification);
			case UpdateStatement u: return R(u.WithCtesAndXmlNamespaces) + Update(u.UpdateSpecification);
			case DeleteStatement d: return R(d.WithCtesAndXmlNamespaces) + Delete(d.DeleteSpecification);
			case TopRowFilter: return "";
			case SchemaObjectFunctionTableReference tf: return TableFunc(tf.SchemaObject.BaseIdentifier.Value, tf.SchemaObject.SchemaIdentifier?.Value, tf.Parameters, tf.Alias, tf.SchemaObject.DatabaseIdentifier?.Value);
			case BuiltInFunctionTableReference bf: return TableFunc(bf.Name.Value, null, bf.Parameters, bf.Alias);
			case ExistsPredicate ep: return "EXISTS (" + R(ep.Subquery.QueryExpression) + ")";
			case ScalarSubquery sq: return "(" + R(sq.QueryExpression) + ")";
			default: return Generic(f);
		}
	}

	string Arg(ScalarExpression p) => p is DefaultLiteral ? "NULL" : R(p);

	string TableFunc(string name, string schema, IList<ScalarExpression> ps, Identifier alias, string db = null)
	{
		if (E.Function(db, name) is { ReturnType: SelectFunctionReturnType sel } udf)
			return "(" + Inline(udf, ps, sel.SelectStatement) + ") AS " + Q(alias?.Value ?? name);
		name = name.ToLowerInvariant();
		var fn = name == "fn_listextendedproperty" ? "_tsql.fn_listextendedproperty" : (schema != null && schema.ToLowerInvariant() is not "dbo" and not "sys" ? Q(schema) + "." : "") + Q(name);
		return fn + "(" + string.Join(", ", ps.Select(Arg)) + ")" + (alias != null ? " AS " + Q(alias.Value) : "");
	}

	/// <summary>A user-defined function's body written in place, its parameters standing for the arguments' SQL.</summary>
	string Inline(FunctionStatementBody f, IList<ScalarExpression> args, TSqlFragment body)
	{
		var map = new Dictionary<string, string>();
		for (int i = 0; i < f.Parameters.Count; i++)
		{
			var p = f.Parameters[i];
			var a = i < args.Count && args[i] is not DefaultLiteral ? R(args[i]) : p.Value != null ? R(p.Value) : "NULL";
			var t = TType.Of(p.DataType);
			map[p.VariableName.Value.ToLowerInvariant()] = t.IsString ? "(" + a + ")" : $"CAST(({a}) AS {t.PgCast})";
		}
		var saved = _subst; _subst = map;
		try { return R(body); } finally { _subst = saved; }
	}

	string ScalarUdf(FunctionStatementBody f, IList<ScalarExpression> args)
	{
		var body = f.StatementList.Statements;
		while (body[0] is BeginEndBlockStatement b) body = b.StatementList.Statements;
		return "(" + Inline(f, args, ((ReturnStatement)body[0]).Expression) + ")";
	}

	/// <summary>SET ROWCOUNT n: the outermost query of the statement gets LIMIT n.</summary>
	public int RowLimit;

	// ---- the generic writer: the fragment's own tokens, its children translated in place
	static readonly ConcurrentDictionary<Type, PropertyInfo[]> Props = new();

	static IEnumerable<TSqlFragment> Kids(TSqlFragment f)
	{
		var ps = Props.GetOrAdd(f.GetType(), t => t.GetProperties().Where(p => p.GetIndexParameters().Length == 0 && p.Name != "ScriptTokenStream"
			&& (typeof(TSqlFragment).IsAssignableFrom(p.PropertyType) || (p.PropertyType.IsGenericType && typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType)))).ToArray());
		foreach (var p in ps)
		{
			var v = p.GetValue(f);
			if (v is TSqlFragment c) yield return c;
			else if (v is System.Collections.IEnumerable en) foreach (var x in en) if (x is TSqlFragment cx) yield return cx;
		}
	}

	string Generic(TSqlFragment f)
	{
		var toks = f.ScriptTokenStream;
		if (toks == null || f.FirstTokenIndex < 0) return "";
		var kids = Kids(f).Where(k => k.FirstTokenIndex >= f.FirstTokenIndex && k.LastTokenIndex <= f.LastTokenIndex)
			.OrderBy(k => k.FirstTokenIndex).ThenByDescending(k => k.LastTokenIndex).ToList();
		var sb = new StringBuilder();
		int i = f.FirstTokenIndex;
		foreach (var k in kids)
		{
			if (k.FirstTokenIndex < i) continue;
			// ScriptDom's EXISTS predicate may begin past its keyword; the keyword is written with the predicate
			int end = k.FirstTokenIndex - 1;
			while (k is ExistsPredicate && end >= i && toks[end].TokenType == TSqlTokenType.WhiteSpace) end--;
			Tokens(sb, toks, i, k is ExistsPredicate && end >= i && toks[end].TokenType == TSqlTokenType.Exists ? end - 1 : k.FirstTokenIndex - 1);
			sb.Append(' ').Append(R(k)).Append(' ');
			i = k.LastTokenIndex + 1;
		}
		Tokens(sb, toks, i, f.LastTokenIndex);
		return sb.ToString().Trim();
	}

	void Tokens(StringBuilder sb, IList<TSqlParserToken> toks, int from, int to)
	{
		for (int i = from; i <= to; i++)
		{
			var t = toks[i];
			switch (t.TokenType)
			{
				case TSqlTokenType.QuotedIdentifier: sb.Append(Q(t.Text[1..^1])); break;
				case TSqlTokenType.Identifier: sb.Append(t.Text.StartsWith('#') || t.Text.Length > 63 ? Q(t.Text) : t.Text.ToLowerInvariant()); break;
				case TSqlTokenType.Variable: sb.Append(Bind(t.Text)); break;
				case TSqlTokenType.UnicodeStringLiteral: sb.Append(t.Text[1..]); break;
				case TSqlTokenType.Semicolon: break;
				case TSqlTokenType.SingleLineComment: case TSqlTokenType.MultilineComment: sb.Append(' '); break;
				default: sb.Append(t.Text); break;
			}
		}
	}

	// ---- names
	string Parts(MultiPartIdentifier m)
	{
		var ids = m.Identifiers;
		return ids.Count switch
		{
			1 => Q(ids[0].Value),
			2 => Q(ids[0].Value) + "." + Q(ids[1].Value),
			3 => Q(ids[1].Value) + "." + Q(ids[2].Value),
			_ => Q(ids[0].Value) + "." + Q(ids[2].Value) + "." + Q(ids[3].Value)
		};
	}

	string Column(ColumnReferenceExpression c)
	{
		var m = c.MultiPartIdentifier;
		if (_output && m != null && m.Identifiers.Count > 1 && m.Identifiers[0].Value.ToLowerInvariant() is "inserted" or "deleted")
			return c.ColumnType == ColumnType.Wildcard ? "*" : Q(m.Identifiers.Last().Value);
		if (c.ColumnType == ColumnType.Wildcard) return m == null ? "*" : Q(m.Identifiers.Last().Value) + ".*";
		// $IDENTITY and $ROWGUID raise error 40000 in this stub, where SQL Server resolves them to
		// the table's identity or rowguid column.
		if (m == null) throw new TsqlError(40000, "The SQL Server stand-in does not support $IDENTITY or $ROWGUID columns.");
		return Parts(m);
	}

	// ---- expressions
	string DatePart(ScalarExpression p) => p switch
	{
		ColumnReferenceExpression c => Lit(c.MultiPartIdentifier.Identifiers.Last().Value.ToLowerInvariant()),
		IdentifierLiteral il => Lit(il.Value.ToLowerInvariant()),
		_ => R(p)
	};

	string Func(FunctionCall fc)
	{
		var name = fc.FunctionName.Value.ToLowerInvariant();
		var ps = fc.Parameters;
		var a = new List<string>();
		bool datefn = name is "dateadd" or "datediff" or "datepart" or "datename";
		for (int i = 0; i < ps.Count; i++)
			a.Add(datefn && i == 0 ? DatePart(ps[0]) : datefn && i == ps.Count - 1 + (name == "datediff" ? -1 : 0) || datefn && i == ps.Count - 1
				? (ps[i] is IntegerLiteral il ? $"_tsql.int2ts({il.Value})" : Arg(ps[i])) : Arg(ps[i]));
		string args = string.Join(", ", a), over = fc.OverClause != null ? " " + Generic(fc.OverClause) : "";
		if (fc.CallTarget is MultiPartIdentifierCallTarget udt && E.Function(udt.MultiPartIdentifier.Count >= 2 ? udt.MultiPartIdentifier.Identifiers[0].Value : null, name) is { ReturnType: ScalarFunctionReturnType } sf)
			return ScalarUdf(sf, ps);
		if (fc.CallTarget != null && name is "value" or "exist" && ps.Count == (name == "value" ? 2 : 1) && ps.All(p => p is StringLiteral))
			return XmlMethod(name, fc.CallTarget, ps);
		if (fc.CallTarget != null)
		{
			if (fc.CallTarget is MultiPartIdentifierCallTarget mt && mt.MultiPartIdentifier.Count >= 2)
				return Q(mt.MultiPartIdentifier.Identifiers[0].Value) + "." + Q(name) + "(" + args + ")";
			return Q(name) + "(" + args + ")";
		}
		string r = name switch
		{
			"isnull" => IsNullDomain(fc) is { } dom ? $"CAST(coalesce({args}) AS _tsql.{dom})" : IsVariant(fc) ? $"coalesce({Arg(ps[0])}, CAST({Arg(ps[1])} AS _tsql.citext))"
				: IsNullNumber(fc) ? $"_tsql.isnull({args})" : $"coalesce({args})",
			"getdate" or "sysdatetime" or "current_timestamp" => "_tsql.getdate()",
			"getutcdate" or "sysutcdatetime" => "_tsql.getutcdate()",
			"dateadd" or "datediff" or "datepart" or "datename" or "len" or "charindex" or "datalength" or "object_id" or "db_name" or "db_id"
				or "user_name" or "suser_sname" or "suser_name" or "host_name" or "app_name" or "year" or "month" or "day" or "space" or "stuff"
				or "isdate" or "isnumeric" or "quotename" or "str" or "square" or "patindex" or "objectproperty" or "col_length" or "object_name"
				or "serverproperty" or "fulltextserviceproperty" or "is_srvrolemember" or "is_member" or "has_dbaccess" or "ident_current" => $"_tsql.{name}({args})",
			"round" => $"_tsql.round({args})",
			"scope_identity" => Bind("scope_identity()"),
			"error_message" or "error_number" or "error_severity" or "error_state" or "error_line" or "error_procedure" or "xact_state" => Bind(name + "()"),
			"newid" or "newsequentialid" => "gen_random_uuid()",
			"replicate" => $"repeat({args})",
			"count_big" => "count(" + (fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + args + ")",
			"sum" => "_tsql.sum(" + (fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + args + ")",
			"char" or "nchar" => $"chr({args})",
			"unicode" => $"ascii({args})",
			"log" when a.Count == 1 => $"ln({args})",
			"log10" => $"log({args})",
			"rand" => "random()",
			"atn2" => $"atan2({args})",
			"checksum" or "binary_checksum" => "hashtext(concat(" + args + "))",
			_ when E.Function(null, name) is { ReturnType: ScalarFunctionReturnType } uf => ScalarUdf(uf, ps),
			_ => name + "(" + (fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + args + ")"
		};
		return name == "count" ? "CAST(" + r + over + " AS integer)" : r + over;
	}

	string Cast(DataTypeReference dt, string e) => Cast(TType.Of(dt), e);

	static string Cast(TType t, string e) => t.N == "bit" ? $"_tsql.tobit({e})" : $"CAST({e} AS {t.PgCast})";

	/// <summary>
	/// The xml type's methods on a column or expression, whose text is kept as a string here: value(XPath, type) gives the
	/// first node the XPath selects as that type, NULL when it selects none; exist(XPath) gives 1 when it selects a node, else 0.
	/// An empty string is an empty document, as SQL Server's xml holds it.
	/// </summary>
	string XmlMethod(string name, CallTarget target, IList<ScalarExpression> ps)
	{
		var x = target is MultiPartIdentifierCallTarget m ? Parts(m.MultiPartIdentifier) : R(((ExpressionCallTarget)target).Expression);
		string doc = $"CAST(nullif(CAST({x} AS text), '') AS xml)", path = R(ps[0]);
		if (name == "exist") return $"_tsql.tobit(xpath_exists({path}, {doc}))";
		return Cast(TType.Of(((StringLiteral)ps[1]).Value), $"(xpath({path}, {doc}))[1]::text");
	}

	string Convert(DataTypeReference dt, ScalarExpression p, ScalarExpression style)
	{
		var t = TType.Of(dt);
		if (style == null) return Cast(dt, R(p));
		if (t.IsString) return $"CAST(_tsql.convert_style({R(p)}, {R(style)}) AS {t.PgCast})";
		if (t.IsDate) return $"CAST(_tsql.to_datetime({R(p)}, {R(style)}) AS {t.PgCast})";
		return Cast(dt, R(p));
	}

	// ---- queries
	string Select(SelectStatement s)
	{
		var sb = R(s.WithCtesAndXmlNamespaces);
		if (s.Into != null) _into = (s.Into.BaseIdentifier.Value.StartsWith('#') ? "TEMP " : "") + Obj(s.Into);
		return sb + R(s.QueryExpression);
	}

	string Query(QuerySpecification q)
	{
		int limit = RowLimit; RowLimit = 0;
		var sb = new StringBuilder("SELECT ");
		if (q.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
		var from = _from; _from = q.FromClause;
		try { sb.Append(string.Join(", ", q.SelectElements.Select(R))); } finally { _from = from; }
		if (_into != null) { sb.Append(" INTO ").Append(_into); _into = null; }
		if (q.FromClause != null) sb.Append(" FROM ").Append(string.Join(", ", q.FromClause.TableReferences.Select(R)));
		if (q.WhereClause != null) { _from = q.FromClause; try { sb.Append(" WHERE ").Append(R(q.WhereClause.SearchCondition)); } finally { _from = from; } }
		if (q.GroupByClause != null) sb.Append(' ').Append(Generic(q.GroupByClause));
		if (q.HavingClause != null) sb.Append(" HAVING ").Append(R(q.HavingClause.SearchCondition));
		if (q.OrderByClause != null) sb.Append(' ').Append(Generic(q.OrderByClause));
		if (q.OffsetClause != null) sb.Append(' ').Append(Generic(q.OffsetClause));
		if (limit > 0 && q.TopRowFilter == null) sb.Append(" LIMIT " + limit);
		if (q.TopRowFilter is { } top)
		{
			// TOP with PERCENT raises error 40000 in this stub, where SQL Server returns that
			// share of the rows.
			if (top.Percent) throw new TsqlError(40000, "The SQL Server stand-in does not support TOP ... PERCENT.");
			sb.Append(top.WithTies ? $" FETCH FIRST ({R(top.Expression)}) ROWS WITH TIES" : $" LIMIT ({R(top.Expression)})");
		}
		return sb.ToString();
	}

	string SelectElem(SelectScalarExpression se)
	{
		var e = R(se.Expression);
		string alias = se.ColumnName?.Value;
		string spelled = alias ?? (se.Expression is ColumnReferenceExpression { ColumnType: ColumnType.Regular } c ? c.MultiPartIdentifier.Identifiers.Last().Value : null);
		if (spelled != null) Names.TryAdd(Pg(spelled), spelled);
		// an expression without a name has none on SQL Server either: it gets a name of its own here, sent back empty
		string key = spelled != null ? Pg(spelled) : "?column?" + ++_unnamed;
		var inner = se.Expression is ParenthesisExpression pe ? pe.Expression : se.Expression;
		if ((inner as CastCall)?.DataType is SqlDataTypeReference { SqlDataTypeOption: SqlDataTypeOption.Bit }
			|| (inner as ConvertCall)?.DataType is SqlDataTypeReference { SqlDataTypeOption: SqlDataTypeOption.Bit })
			Kinds[key] = K.Bit;
		if (inner is VariableReference vr && Sc.Vars.TryGetValue(vr.Name, out var var) && var.T.N is "bit" or "tinyint")
			Kinds[key] = var.T.N == "bit" ? K.Bit : K.Int1;
		if (inner is FunctionCall { FunctionName.Value: var fn } fc && fn.Equals("isnull", StringComparison.OrdinalIgnoreCase) && IsNullDomain(fc) is { } dom)
			Kinds[key] = dom == "tbit" ? K.Bit : K.Int1;
		return alias != null || spelled == null ? e + " AS " + Q(key) : e;
	}
	int _unnamed;

	/// <summary>The FROM of the query being written, for the types of the columns its select list names.</summary>
	FromClause _from;

	/// <summary>ISNULL has the type of its first argument: bit or tinyint when that is a column of one (of a table of the FROM).</summary>
	string IsNullDomain(FunctionCall fc)
	{
		if (fc.Parameters.Count == 0 || fc.Parameters[0] is not ColumnReferenceExpression c) return null;
		return ColType(c, _from) is var t && t is "tbit" or "ttinyint" ? t : null;
	}

	/// <summary>ISNULL of a number column and a string, whose string converts to the number's type only where the column is NULL.</summary>
	bool IsNullNumber(FunctionCall fc) => fc.Parameters.Count == 2 && fc.Parameters[1] is StringLiteral && fc.Parameters[0] is ColumnReferenceExpression c
		&& ColType(c, _from) is "int2" or "int4" or "int8" or "numeric" or "float8";

	/// <summary>
	/// A property's value from fn_listextendedproperty, a sql_variant on SQL Server: ISNULL of it takes its replacement as a string,
	/// which a comparison with a number then converts.
	/// </summary>
	bool IsVariant(FunctionCall fc)
	{
		if (_from == null || fc.Parameters.Count < 2 || fc.Parameters[0] is not ColumnReferenceExpression { ColumnType: ColumnType.Regular } c) return false;
		var ids = c.MultiPartIdentifier.Identifiers;
		string qual = ids.Count > 1 ? ids[^2].Value : null;
		bool Named(string name, Identifier alias) => name.Equals("fn_listextendedproperty", StringComparison.OrdinalIgnoreCase) && (qual == null || qual.Equals(alias?.Value, StringComparison.OrdinalIgnoreCase));
		return ids[^1].Value.Equals("value", StringComparison.OrdinalIgnoreCase) && Flatten(_from.TableReferences).Any(r => r switch
		{
			SchemaObjectFunctionTableReference f => Named(f.SchemaObject.BaseIdentifier.Value, f.Alias),
			BuiltInFunctionTableReference b => Named(b.Name.Value, b.Alias),
			_ => false
		});
	}

	/// <summary>The type of a column that a query names, from the tables of its FROM; null when it names none of theirs.</summary>
	string ColType(ColumnReferenceExpression c, FromClause from)
	{
		if (from == null || c.ColumnType != ColumnType.Regular) return null;
		var ids = c.MultiPartIdentifier.Identifiers;
		string qual = ids.Count > 1 ? ids[^2].Value : null;
		foreach (var r in Flatten(from.TableReferences).OfType<NamedTableReference>())
			if (qual == null || qual.Equals(r.Alias?.Value ?? r.SchemaObject.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase))
				if (E.ColumnType(Obj(r.SchemaObject), Pg(ids[^1].Value)) is { } t) return t;
		return null;
	}

	/// <summary>
	/// SQL Server types a bare NULL of a UNION's branch from the other branches; PostgreSQL types the branches pair by
	/// pair and makes two NULLs text. Each bare NULL is cast to the type of a column that another branch names there.
	/// </summary>
	void TypeNulls(BinaryQueryExpression bq)
	{
		var specs = new List<QuerySpecification>();
		void Walk(QueryExpression q)
		{
			if (q is BinaryQueryExpression b) { Walk(b.FirstQueryExpression); Walk(b.SecondQueryExpression); }
			else if (q is QueryParenthesisExpression p) Walk(p.QueryExpression);
			else if (q is QuerySpecification qs) specs.Add(qs);
		}
		Walk(bq);
		if (specs.Any(q => q.SelectElements.Any(e => e is not SelectScalarExpression))) return;
		for (int i = 0; i < specs.Min(q => q.SelectElements.Count); i++)
		{
			var exprs = specs.Select(q => (((SelectScalarExpression)q.SelectElements[i]).Expression, q.FromClause)).ToList();
			var type = exprs.Select(x => x.Expression is ColumnReferenceExpression c ? ColType(c, x.FromClause) : null).FirstOrDefault(t => t != null);
			if (type == null) continue;
			foreach (var (e, _) in exprs)
				if (e is NullLiteral n) (_nullTypes ??= new())[n] = Q(type);
		}
	}
	Dictionary<NullLiteral, string> _nullTypes;

	// ---- data changes
	public string Target(TableReference t) => t switch
	{
		NamedTableReference n => Obj(n.SchemaObject),
		VariableTableReference v => TableVar(v.Variable.Name),
		_ => R(t)
	};

	string Output(OutputClause o, OutputIntoClause oi, string dml)
	{
		_output = true;
		try
		{
			if (oi != null)
			{
				var cols = oi.IntoTableColumns.Count > 0 ? " (" + string.Join(", ", oi.IntoTableColumns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
				return $"WITH \"_o\" AS ({dml} RETURNING {string.Join(", ", oi.SelectColumns.Select(R))}) INSERT INTO {Target(oi.IntoTable)}{cols} SELECT * FROM \"_o\"";
			}
			return o == null ? dml : dml + " RETURNING " + string.Join(", ", o.SelectColumns.Select(R));
		}
		finally { _output = false; }
	}

	string Insert(InsertSpecification ins)
	{
		var sb = new StringBuilder("INSERT INTO ").Append(Target(ins.Target));
		if (ins.Columns.Count > 0) sb.Append(" (").Append(string.Join(", ", ins.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value)))).Append(')');
		switch (ins.InsertSource)
		{
			case ValuesInsertSource v when v.IsDefaultValues: sb.Append(" DEFAULT VALUES"); break;
			case ValuesInsertSource v:
				sb.Append(" VALUES ").Append(string.Join(", ", v.RowValues.Select(rv => "(" + string.Join(", ", rv.ColumnValues.Select(R)) + ")")));
				break;
			case SelectInsertSource s: sb.Append(' ').Append(R(s.Select)); break;
			// INSERT sources other than VALUES, DEFAULT VALUES and a SELECT, such as INSERT ...
			// EXECUTE, raise error 40000 in this stub, where SQL Server accepts them.
			default: throw new TsqlError(40000, "The SQL Server stand-in does not support this INSERT source.");
		}
		return Output(ins.OutputClause, ins.OutputIntoClause, sb.ToString());
	}

	/// <summary>UPDATE/DELETE with a FROM naming the target by alias: the real table, joined to the FROM by ctid.</summary>
	(string Real, string Key) FindTarget(TableReference target, FromClause from)
	{
		if (from == null || target is not NamedTableReference nt) return (null, null);
		string want = nt.SchemaObject.BaseIdentifier.Value.ToLowerInvariant();
		bool single = nt.SchemaObject.Identifiers.Count == 1;
		foreach (var r in Flatten(from.TableReferences))
		{
			if (r is NamedTableReference n)
			{
				var key = (n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value).ToLowerInvariant();
				if (key == want && (single || n.Alias == null)) return (Obj(n.SchemaObject), key);
			}
			else if (r is VariableTableReference v && v.Alias?.Value.ToLowerInvariant() == want) return (TableVar(v.Variable.Name), want);
		}
		return (null, null);
	}

	static IEnumerable<TableReference> Flatten(IEnumerable<TableReference> refs)
	{
		foreach (var r in refs)
		{
			if (r is JoinTableReference j) { foreach (var x in Flatten(new[] { j.FirstTableReference, j.SecondTableReference })) yield return x; }
			else if (r is JoinParenthesisTableReference p) { foreach (var x in Flatten(new[] { p.Join })) yield return x; }
			else yield return r;
		}
	}

	string SetClause(SetClause s, string qual)
	{
		// A SET clause that assigns a variable, as in UPDATE ... SET @v = col = expr, and other
		// SET forms SQL Server accepts raise error 40000 here.
		if (s is not AssignmentSetClause a || a.Column == null) throw new TsqlError(40000, "The SQL Server stand-in does not support this SET clause.");
		var col = Q(a.Column.MultiPartIdentifier.Identifiers.Last().Value);
		var v = R(a.NewValue);
		string op = a.AssignmentKind switch
		{
			AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-", AssignmentKind.MultiplyEquals => "*",
			AssignmentKind.DivideEquals => "/", AssignmentKind.ModEquals => "%", _ => null
		};
		return op == null ? col + " = " + v : $"{col} = {qual}{col} {op} ({v})";
	}

	string Update(UpdateSpecification u)
	{
		// UPDATE TOP raises error 40000 in this stub, where SQL Server updates that many rows.
		if (u.TopRowFilter != null) throw new TsqlError(40000, "The SQL Server stand-in does not support UPDATE TOP.");
		var (real, key) = FindTarget(u.Target, u.FromClause);
		string where = u.WhereClause?.SearchCondition != null ? R(u.WhereClause.SearchCondition) : null, sql;
		if (real != null)
		{
			var sets = string.Join(", ", u.SetClauses.Select(s => SetClause(s, "\"_u\".")));
			sql = $"UPDATE {real} AS \"_u\" SET {sets} FROM {string.Join(", ", u.FromClause.TableReferences.Select(R))} WHERE \"_u\".ctid = {Q(key)}.ctid"
				+ (where != null ? $" AND ({where})" : "");
		}
		else
		{
			var t = Target(u.Target);
			var sets = string.Join(", ", u.SetClauses.Select(s => SetClause(s, t + ".")));
			sql = $"UPDATE {t} SET {sets}" + (u.FromClause != null ? " FROM " + string.Join(", ", u.FromClause.TableReferences.Select(R)) : "")
				+ (where != null ? " WHERE " + where : "");
		}
		return Output(u.OutputClause, u.OutputIntoClause, sql);
	}

	string Delete(DeleteSpecification d)
	{
		// DELETE TOP raises error 40000 in this stub, where SQL Server deletes that many rows.
		if (d.TopRowFilter != null) throw new TsqlError(40000, "The SQL Server stand-in does not support DELETE TOP.");
		var (real, key) = FindTarget(d.Target, d.FromClause);
		string where = d.WhereClause?.SearchCondition != null ? R(d.WhereClause.SearchCondition) : null, sql;
		if (real != null)
			sql = $"DELETE FROM {real} AS \"_u\" USING {string.Join(", ", d.FromClause.TableReferences.Select(R))} WHERE \"_u\".ctid = {Q(key)}.ctid"
				+ (where != null ? $" AND ({where})" : "");
		else
			sql = $"DELETE FROM {Target(d.Target)}" + (d.FromClause != null ? " USING " + string.Join(", ", d.FromClause.TableReferences.Select(R)) : "")
				+ (where != null ? " WHERE " + where : "");
		return Output(d.OutputClause, d.OutputIntoClause, sql);
	}

	// ---- tables
	public string ColumnDef(ColumnDefinition c, string table, List<string> after, List<(string Name, string Col)> defaults)
	{
		var sb = new StringBuilder(Q(c.ColumnIdentifier.Value)).Append(' ');
		// A computed column, which has no data type, raises error 40000 in this stub, where SQL
		// Server creates it from its expression.
		if (c.DataType == null) throw new TsqlError(40000, "The SQL Server stand-in does not support computed columns.");
		sb.Append(TType.Of(c.DataType).PgColumn);
		if (c.IdentityOptions is { } io)
			sb.Append($" GENERATED BY DEFAULT AS IDENTITY (START WITH {(io.IdentitySeed != null ? R(io.IdentitySeed) : "1")} INCREMENT BY {(io.IdentityIncrement != null ? R(io.IdentityIncrement) : "1")})");
		if (c.DefaultConstraint is { } dc)
		{
			sb.Append(" DEFAULT ").Append(R(dc.Expression));
			if (dc.ConstraintIdentifier != null) defaults.Add((dc.ConstraintIdentifier.Value, c.ColumnIdentifier.Value));
		}
		foreach (var k in c.Constraints)
		{
			if (k is NullableConstraintDefinition nc) sb.Append(nc.Nullable ? " NULL" : " NOT NULL");
			else sb.Append(' ').Append(Constraint(k, c.ColumnIdentifier.Value));
		}
		if (c.ColumnIdentifier.Value != Pg(c.ColumnIdentifier.Value))
			after.Add($"COMMENT ON COLUMN {table}.{Q(c.ColumnIdentifier.Value)} IS {Lit(c.ColumnIdentifier.Value)}");
		return sb.ToString();
	}

	public string Constraint(ConstraintDefinition k, string column = null)
	{
		string name = k.ConstraintIdentifier != null ? "CONSTRAINT " + Q(k.ConstraintIdentifier.Value) + " " : "";
		string Cols(IEnumerable<Identifier> ids) => "(" + string.Join(", ", ids.Select(i => Q(i.Value))) + ")";
		switch (k)
		{
			case UniqueConstraintDefinition u:
				return name + (u.IsPrimaryKey ? "PRIMARY KEY" : "UNIQUE") + (u.Columns.Count > 0 ? " (" + string.Join(", ", u.Columns.Select(c => Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "");
			case ForeignKeyConstraintDefinition f:
				string Act(DeleteUpdateAction a) => a switch
				{
					DeleteUpdateAction.Cascade => "CASCADE", DeleteUpdateAction.SetNull => "SET NULL", DeleteUpdateAction.SetDefault => "SET DEFAULT", _ => "NO ACTION"
				};
				return name + (f.Columns.Count > 0 ? "FOREIGN KEY " + Cols(f.Columns) + " " : "") + "REFERENCES " + Obj(f.ReferenceTableName)
					+ (f.ReferencedTableColumns.Count > 0 ? " " + Cols(f.ReferencedTableColumns) : "")
					+ " ON DELETE " + Act(f.DeleteAction) + " ON UPDATE " + Act(f.UpdateAction);
			case CheckConstraintDefinition ch: return name + "CHECK (" + R(ch.CheckCondition) + ")";
			default: throw new TsqlError(40000, "The SQL Server stand-in does not support the constraint " + k.GetType().Name);
		}
	}
}
