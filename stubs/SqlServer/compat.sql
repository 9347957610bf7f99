-- Stand-in for SQL Server used only on this Linux machine; not part of the product.
-- Run by the stand-in at start: its catalog (databases, logins, procedures) and the T-SQL functions,
-- operators and system views that translated statements call, all in the schema _tsql.
CREATE SCHEMA IF NOT EXISTS _tsql;
CREATE EXTENSION IF NOT EXISTS citext SCHEMA _tsql;
SET search_path TO _tsql, public;
DO $$ BEGIN
  CREATE DOMAIN _tsql.tbit AS smallint;
  CREATE DOMAIN _tsql.ttinyint AS smallint;
EXCEPTION WHEN duplicate_object THEN NULL; END $$;

CREATE TABLE IF NOT EXISTS _tsql.databases (name text PRIMARY KEY, display_name text NOT NULL, id serial, created timestamp DEFAULT localtimestamp);
CREATE TABLE IF NOT EXISTS _tsql.logins (name citext PRIMARY KEY, password text, default_db text, id serial, created timestamp DEFAULT localtimestamp);
CREATE TABLE IF NOT EXISTS _tsql.procs (db text, name text, definition text NOT NULL, id serial, created timestamp DEFAULT localtimestamp, PRIMARY KEY (db, name));
CREATE TABLE IF NOT EXISTS _tsql.defaults (db text, tbl text, col text, name text, PRIMARY KEY (db, name));
CREATE TABLE IF NOT EXISTS _tsql.users (db text, name citext, login citext, PRIMARY KEY (db, name));

-- operators: string + string, datetime +/- days
CREATE OR REPLACE FUNCTION _tsql.tplus(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
CREATE OR REPLACE FUNCTION _tsql.tsadd(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * interval ''1 day''';
CREATE OR REPLACE FUNCTION _tsql.tssub(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 - $2 * interval ''1 day''';
DO $$ BEGIN
  CREATE OPERATOR _tsql.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = _tsql.tplus);
  CREATE OPERATOR _tsql.+ (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = _tsql.tsadd);
  CREATE OPERATOR _tsql.- (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = _tsql.tssub);
EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END $$;

-- SUM typed as SQL Server types it: int for int, smallint and tinyint (PostgreSQL's sum gives bigint for them), bigint
-- for bigint, and the argument's type for the others
CREATE OR REPLACE FUNCTION _tsql.sum_int2(integer, smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE coalesce($1, 0) + $2 END';
CREATE OR REPLACE AGGREGATE _tsql.sum(smallint) (SFUNC = _tsql.sum_int2, STYPE = integer);
CREATE OR REPLACE AGGREGATE _tsql.sum(integer) (SFUNC = int4pl, STYPE = integer);
CREATE OR REPLACE AGGREGATE _tsql.sum(bigint) (SFUNC = int8pl, STYPE = bigint);
CREATE OR REPLACE AGGREGATE _tsql.sum(numeric) (SFUNC = numeric_add, STYPE = numeric);
CREATE OR REPLACE AGGREGATE _tsql.sum(real) (SFUNC = float4pl, STYPE = real);
CREATE OR REPLACE AGGREGATE _tsql.sum(double precision) (SFUNC = float8pl, STYPE = double precision);

-- a number compared with a string: the string converts to the number's type, as SQL Server's data type precedence has it
-- (an empty string is 0, but for decimal); a string that is no number fails to convert. ISNULL of a number and a string
-- converts the string only where the number is NULL (plpgsql, which PostgreSQL does not fold into a constant when it plans)
DO $$ DECLARE n text; f text; s text; o text[]; BEGIN
  FOREACH n IN ARRAY ARRAY['smallint', 'integer', 'bigint', 'numeric', 'double precision'] LOOP
    f := '_tsql.str_to_' || replace(n, ' ', '_');
    EXECUTE format('CREATE OR REPLACE FUNCTION %s(s text) RETURNS %s LANGUAGE sql IMMUTABLE AS %L', f, n,
      CASE n WHEN 'numeric' THEN 'SELECT s::numeric' ELSE format('SELECT CASE WHEN btrim(s) = '''' THEN 0 ELSE s::%s END', n) END);
    EXECUTE format('CREATE OR REPLACE FUNCTION _tsql.isnull(a %s, b text) RETURNS %s LANGUAGE plpgsql IMMUTABLE AS %L', n, n,
      format('BEGIN IF a IS NULL THEN RETURN %s(b); END IF; RETURN a; END', f));
    FOREACH s IN ARRAY ARRAY['_tsql.citext', 'text'] LOOP
      FOREACH o SLICE 1 IN ARRAY ARRAY[['=', 'eq'], ['<>', 'ne'], ['<', 'lt'], ['>', 'gt'], ['<=', 'le'], ['>=', 'ge']] LOOP
        EXECUTE format('CREATE OR REPLACE FUNCTION _tsql.num_%s(a %s, b %s) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L', o[2], n, s, format('SELECT a %s %s(b)', o[1], f));
        EXECUTE format('CREATE OR REPLACE FUNCTION _tsql.num_%s(a %s, b %s) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L', o[2], s, n, format('SELECT %s(a) %s b', f, o[1]));
        BEGIN EXECUTE format('CREATE OPERATOR _tsql.%s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = _tsql.num_%s)', o[1], n, s, o[2]); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
        BEGIN EXECUTE format('CREATE OPERATOR _tsql.%s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = _tsql.num_%s)', o[1], s, n, o[2]); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
      END LOOP;
    END LOOP;
  END LOOP;
END $$;

-- a number or datetime matched with LIKE converts to a string, as SQL Server converts it implicitly: a datetime in its default
-- style 'Mon dd yyyy hh:miAM' (day and hour padded with a blank)
DO $$ DECLARE t text; BEGIN
  FOREACH t IN ARRAY ARRAY['smallint', 'integer', 'bigint', 'numeric', 'timestamp'] LOOP
    EXECUTE format('CREATE OR REPLACE FUNCTION _tsql.like_str(a %s, b text) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L', t,
      CASE t WHEN 'timestamp' THEN $s$SELECT regexp_replace(to_char(a, 'Mon DD YYYY HH12:MIAM'), ' 0(\d)', '  \1', 'g') ILIKE b$s$ ELSE 'SELECT a::text ILIKE b' END);
    BEGIN EXECUTE format('CREATE OPERATOR _tsql.~~ (LEFTARG = %s, RIGHTARG = text, FUNCTION = _tsql.like_str)', t); EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
  END LOOP;
END $$;

-- strings compare as SQL Server compares them: trailing blanks are not counted (= 'a' finds a char(n) value 'a   ');
-- these operators on citext, in the schema _tsqlstr, stand before the citext extension's in the search path (LIKE keeps its
-- own); their btree operator class lets rows of strings compare
CREATE SCHEMA IF NOT EXISTS _tsqlstr;
CREATE OR REPLACE FUNCTION _tsqlstr.str_cmp(a _tsql.citext, b _tsql.citext) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT _tsql.citext_cmp(rtrim(a)::_tsql.citext, rtrim(b)::_tsql.citext)';
DO $$ DECLARE o text[]; BEGIN
  FOREACH o SLICE 1 IN ARRAY ARRAY[['=', 'eq', 'eqsel', 'eqjoinsel', '=', '<>'], ['<>', 'ne', 'neqsel', 'neqjoinsel', '<>', '='], ['<', 'lt', 'scalarltsel', 'scalarltjoinsel', '>', '>='],
      ['>', 'gt', 'scalargtsel', 'scalargtjoinsel', '<', '<='], ['<=', 'le', 'scalarlesel', 'scalarlejoinsel', '>=', '>'], ['>=', 'ge', 'scalargesel', 'scalargejoinsel', '<=', '<']] LOOP
    EXECUTE format('CREATE OR REPLACE FUNCTION _tsqlstr.str_%s(a _tsql.citext, b _tsql.citext) RETURNS boolean LANGUAGE sql IMMUTABLE AS %L', o[2],
      format('SELECT rtrim(a)::_tsql.citext OPERATOR(_tsql.%s) rtrim(b)::_tsql.citext', o[1]));
    BEGIN EXECUTE format('CREATE OPERATOR _tsqlstr.%s (LEFTARG = _tsql.citext, RIGHTARG = _tsql.citext, FUNCTION = _tsqlstr.str_%s, RESTRICT = %s, JOIN = %s, COMMUTATOR = OPERATOR(_tsqlstr.%s), NEGATOR = OPERATOR(_tsqlstr.%s))', o[1], o[2], o[3], o[4], o[5], o[6]);
    EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
  END LOOP;
  CREATE OPERATOR CLASS _tsqlstr.citext_ops FOR TYPE _tsql.citext USING btree AS OPERATOR 1 _tsqlstr.<, OPERATOR 2 _tsqlstr.<=, OPERATOR 3 _tsqlstr.=,
    OPERATOR 4 _tsqlstr.>=, OPERATOR 5 _tsqlstr.>, FUNCTION 1 _tsqlstr.str_cmp(_tsql.citext, _tsql.citext);
EXCEPTION WHEN duplicate_object THEN NULL; END $$;

-- date and time
CREATE OR REPLACE FUNCTION _tsql.getdate() RETURNS timestamp LANGUAGE sql VOLATILE AS 'SELECT date_trunc(''milliseconds'', clock_timestamp()::timestamp)';
CREATE OR REPLACE FUNCTION _tsql.getutcdate() RETURNS timestamp LANGUAGE sql VOLATILE AS 'SELECT date_trunc(''milliseconds'', clock_timestamp() AT TIME ZONE ''utc'')';
CREATE OR REPLACE FUNCTION _tsql.datepart_name(p text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower(p) WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
    WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear'
    WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week' WHEN 'dw' THEN 'weekday' WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute'
    WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'ms' THEN 'millisecond' ELSE lower(p) END $$;
CREATE OR REPLACE FUNCTION _tsql.dateadd(p text, n numeric, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE _tsql.datepart_name(p)
    WHEN 'year' THEN d + trunc(n)::int * interval '1 year' WHEN 'quarter' THEN d + trunc(n)::int * interval '3 month'
    WHEN 'month' THEN d + trunc(n)::int * interval '1 month' WHEN 'week' THEN d + trunc(n)::int * interval '7 day'
    WHEN 'hour' THEN d + trunc(n)::int * interval '1 hour' WHEN 'minute' THEN d + trunc(n)::int * interval '1 minute'
    WHEN 'second' THEN d + trunc(n)::int * interval '1 second' WHEN 'millisecond' THEN d + trunc(n)::int * interval '1 millisecond'
    ELSE d + trunc(n)::int * interval '1 day' END $$;
CREATE OR REPLACE FUNCTION _tsql.dateadd(p text, n double precision, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT _tsql.dateadd(p, n::numeric, d)';
CREATE OR REPLACE FUNCTION _tsql.datediff(p text, a timestamp, b timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE _tsql.datepart_name(p)
    WHEN 'year' THEN extract(year FROM b)::int - extract(year FROM a)::int
    WHEN 'quarter' THEN (extract(year FROM b)::int * 4 + extract(quarter FROM b)::int) - (extract(year FROM a)::int * 4 + extract(quarter FROM a)::int)
    WHEN 'month' THEN (extract(year FROM b)::int * 12 + extract(month FROM b)::int) - (extract(year FROM a)::int * 12 + extract(month FROM a)::int)
    WHEN 'week' THEN ((b::date - extract(dow FROM b)::int) - (a::date - extract(dow FROM a)::int)) / 7
    WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::int
    WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)::int
    WHEN 'second' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))::int
    WHEN 'millisecond' THEN (extract(epoch FROM b - a) * 1000)::int
    ELSE b::date - a::date END $$;
CREATE OR REPLACE FUNCTION _tsql.datepart(p text, d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE _tsql.datepart_name(p) WHEN 'weekday' THEN extract(dow FROM d)::int + 1 WHEN 'dayofyear' THEN extract(doy FROM d)::int
    WHEN 'millisecond' THEN (extract(milliseconds FROM d)::int % 1000) WHEN 'second' THEN floor(extract(second FROM d))::int
    WHEN 'week' THEN ((extract(doy FROM d)::int + extract(dow FROM date_trunc('year', d))::int - 1) / 7) + 1
    ELSE date_part(_tsql.datepart_name(p), d)::int END $$;
CREATE OR REPLACE FUNCTION _tsql.datename(p text, d timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE _tsql.datepart_name(p) WHEN 'month' THEN trim(to_char(d, 'Month')) WHEN 'weekday' THEN trim(to_char(d, 'Day'))
    ELSE _tsql.datepart(p, d)::text END $$;
CREATE OR REPLACE FUNCTION _tsql.year(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM d)::int';
CREATE OR REPLACE FUNCTION _tsql.month(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM d)::int';
CREATE OR REPLACE FUNCTION _tsql.day(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM d)::int';
CREATE OR REPLACE FUNCTION _tsql.isdate(s text) RETURNS int LANGUAGE plpgsql IMMUTABLE AS $$
  BEGIN PERFORM s::timestamp; RETURN 1; EXCEPTION WHEN others THEN RETURN 0; END $$;
CREATE OR REPLACE FUNCTION _tsql.isnumeric(s text) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN s ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;
-- CONVERT with a style
CREATE OR REPLACE FUNCTION _tsql.convert_style(d timestamp, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT to_char(d, CASE style WHEN 101 THEN 'MM/DD/YYYY' WHEN 1 THEN 'MM/DD/YY' WHEN 103 THEN 'DD/MM/YYYY' WHEN 3 THEN 'DD/MM/YY'
    WHEN 104 THEN 'DD.MM.YYYY' WHEN 4 THEN 'DD.MM.YY' WHEN 102 THEN 'YYYY.MM.DD' WHEN 105 THEN 'DD-MM-YYYY' WHEN 110 THEN 'MM-DD-YYYY'
    WHEN 111 THEN 'YYYY/MM/DD' WHEN 112 THEN 'YYYYMMDD' WHEN 108 THEN 'HH24:MI:SS' WHEN 8 THEN 'HH24:MI:SS' WHEN 114 THEN 'HH24:MI:SS:MS'
    WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 20 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS'
    WHEN 126 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS' WHEN 127 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS' WHEN 106 THEN 'DD Mon YYYY' WHEN 107 THEN 'Mon DD, YYYY'
    WHEN 113 THEN 'DD Mon YYYY HH24:MI:SS:MS' ELSE 'Mon DD YYYY HH12:MIAM' END) $$;
CREATE OR REPLACE FUNCTION _tsql.convert_style(v numeric, style int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT v::text';
CREATE OR REPLACE FUNCTION _tsql.convert_style(v text, style int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT v';
CREATE OR REPLACE FUNCTION _tsql.to_datetime(s text, style int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN style IN (103, 3) THEN to_timestamp(s, 'DD/MM/YYYY HH24:MI:SS')::timestamp WHEN style IN (104, 4) THEN to_timestamp(s, 'DD.MM.YYYY HH24:MI:SS')::timestamp
    WHEN style IN (105, 5) THEN to_timestamp(s, 'DD-MM-YYYY HH24:MI:SS')::timestamp WHEN style IN (101, 1) THEN to_timestamp(s, 'MM/DD/YYYY HH24:MI:SS')::timestamp
    ELSE s::timestamp END $$;
CREATE OR REPLACE FUNCTION _tsql.to_datetime(d timestamp, style int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT d';
CREATE OR REPLACE FUNCTION _tsql.tobit(v numeric) RETURNS _tsql.tbit LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN v IS NULL THEN NULL WHEN v <> 0 THEN 1 ELSE 0 END::smallint';
CREATE OR REPLACE FUNCTION _tsql.tobit(v text) RETURNS _tsql.tbit LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN v IS NULL THEN NULL WHEN lower(v) IN ('true', '1') THEN 1 WHEN lower(v) IN ('false', '0') THEN 0 ELSE v::numeric::int END::smallint $$;
CREATE OR REPLACE FUNCTION _tsql.tobit(v boolean) RETURNS _tsql.tbit LANGUAGE sql IMMUTABLE AS 'SELECT v::int::smallint';

-- strings (the default collation of SQL Server compares without regard to case)
CREATE OR REPLACE FUNCTION _tsql.len(s text) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim(s, ' ')) $$;
CREATE OR REPLACE FUNCTION _tsql.datalength(s text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT octet_length(s)';
CREATE OR REPLACE FUNCTION _tsql.datalength(s bytea) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT octet_length(s)';
CREATE OR REPLACE FUNCTION _tsql.charindex(f text, s text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT strpos(lower(s), lower(f))';
CREATE OR REPLACE FUNCTION _tsql.charindex(f text, s text, st int) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN strpos(lower(substr(s, greatest(st, 1))), lower(f)) = 0 THEN 0 ELSE strpos(lower(substr(s, greatest(st, 1))), lower(f)) + greatest(st, 1) - 1 END $$;
CREATE OR REPLACE FUNCTION _tsql.patindex(p text, s text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT coalesce((SELECT i FROM generate_series(1, greatest(length(s), 1)) i WHERE substr(s, i) ILIKE ltrim(p, '%') || CASE WHEN right(p, 1) = '%' THEN '' ELSE '' END LIMIT 1), 0) $$;
CREATE OR REPLACE FUNCTION _tsql.space(n int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT repeat(' ', n) $$;
CREATE OR REPLACE FUNCTION _tsql.stuff(s text, st int, n int, r text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT overlay(s placing r from st for n)';
CREATE OR REPLACE FUNCTION _tsql.str(v double precision, l int DEFAULT 10, d int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT lpad(round(v::numeric, d)::text, l)';
CREATE OR REPLACE FUNCTION _tsql.quotename(s text, q text DEFAULT '[') RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE q WHEN '[' THEN '[' || replace(s, ']', ']]') || ']' WHEN '''' THEN '''' || replace(s, '''', '''''') || '''' ELSE '"' || replace(s, '"', '""') || '"' END $$;
CREATE OR REPLACE FUNCTION _tsql.square(v double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT v * v';
CREATE OR REPLACE FUNCTION _tsql.round(v double precision, n int) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT round(v::numeric, n)::double precision';
CREATE OR REPLACE FUNCTION _tsql.round(v numeric, n int, f int) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN f = 0 THEN round(v, n) ELSE trunc(v, n) END';

-- session and catalog functions; the session's facts stand in custom settings tsql.*
CREATE OR REPLACE FUNCTION _tsql.setting(n text, d text DEFAULT '') RETURNS text LANGUAGE sql STABLE AS 'SELECT coalesce(nullif(current_setting(n, true), ''''), d)';
CREATE OR REPLACE FUNCTION _tsql.suser_sname() RETURNS text LANGUAGE sql STABLE AS $$ SELECT _tsql.setting('tsql.login', 'sa') $$;
CREATE OR REPLACE FUNCTION _tsql.suser_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT _tsql.setting('tsql.login', 'sa') $$;
CREATE OR REPLACE FUNCTION _tsql.user_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT CASE WHEN _tsql.setting('tsql.sysadmin') = '1' THEN 'dbo' ELSE _tsql.setting('tsql.login') END $$;
CREATE OR REPLACE FUNCTION _tsql.host_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT _tsql.setting('tsql.host') $$;
CREATE OR REPLACE FUNCTION _tsql.app_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT _tsql.setting('tsql.app') $$;
CREATE OR REPLACE FUNCTION _tsql.is_srvrolemember(r text, l text DEFAULT NULL) RETURNS int LANGUAGE sql STABLE AS $$ SELECT CASE WHEN _tsql.setting('tsql.sysadmin') = '1' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION _tsql.is_member(r text) RETURNS int LANGUAGE sql STABLE AS $$ SELECT CASE WHEN _tsql.setting('tsql.sysadmin') = '1' OR lower(r) = 'public' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION _tsql.has_dbaccess(d text) RETURNS int LANGUAGE sql STABLE AS 'SELECT CASE WHEN EXISTS (SELECT 1 FROM _tsql.databases WHERE name = lower(d)) THEN 1 ELSE 0 END';
CREATE OR REPLACE FUNCTION _tsql.db_name() RETURNS text LANGUAGE sql STABLE AS 'SELECT display_name FROM _tsql.databases WHERE name = current_schema()';
CREATE OR REPLACE FUNCTION _tsql.db_name(i int) RETURNS text LANGUAGE sql STABLE AS 'SELECT display_name FROM _tsql.databases WHERE id = i';
CREATE OR REPLACE FUNCTION _tsql.db_id(n text DEFAULT NULL) RETURNS int LANGUAGE sql STABLE AS 'SELECT id FROM _tsql.databases WHERE name = lower(coalesce(n, current_schema()))';
CREATE OR REPLACE FUNCTION _tsql.serverproperty(p text) RETURNS text LANGUAGE sql STABLE AS $$
  SELECT CASE lower(p) WHEN 'productversion' THEN '10.50.1600.1' WHEN 'edition' THEN 'Stand-in (PostgreSQL ' || current_setting('server_version') || ')'
    WHEN 'servername' THEN 'STANDIN' WHEN 'machinename' THEN 'STANDIN' WHEN 'isintegratedsecurityonly' THEN '0' WHEN 'productlevel' THEN 'RTM'
    WHEN 'collation' THEN 'SQL_Latin1_General_CP1_CI_AS' WHEN 'isfulltextinstalled' THEN '1' ELSE NULL END $$;
-- a server with full-text search installed (tables have no active full-text index: CREATE FULLTEXT INDEX has no effect here)
CREATE OR REPLACE FUNCTION _tsql.fulltextserviceproperty(p text) RETURNS int LANGUAGE sql STABLE AS $$ SELECT CASE lower(p) WHEN 'isfulltextinstalled' THEN 1 END $$;
-- a name as the T-SQL text gives it ('[db].[dbo].[name]'): its schema (database) and object name
CREATE OR REPLACE FUNCTION _tsql.split_name(n text, OUT sch text, OUT obj text) LANGUAGE plpgsql STABLE AS $$
DECLARE parts text[]; BEGIN
  parts := string_to_array(lower(replace(replace(replace(n, '[', ''), ']', ''), '"', '')), '.');
  obj := parts[array_length(parts, 1)];
  sch := CASE WHEN array_length(parts, 1) >= 3 AND parts[array_length(parts, 1) - 2] <> '' THEN parts[array_length(parts, 1) - 2] ELSE current_schema() END;
  IF left(obj, 1) = '#' THEN sch := (SELECT nspname FROM pg_namespace WHERE oid = pg_my_temp_schema()); END IF;
END $$;
CREATE OR REPLACE FUNCTION _tsql.object_id(n text, t text DEFAULT NULL) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT coalesce(
    (SELECT c.oid::int FROM pg_class c JOIN pg_namespace s ON s.oid = c.relnamespace, _tsql.split_name(n) x
      WHERE s.nspname = x.sch AND c.relname = x.obj AND c.relkind IN ('r', 'v', 'p')
        AND (t IS NULL OR upper(trim(t)) = CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)),
    (SELECT c.oid::int FROM pg_constraint c JOIN pg_namespace s ON s.oid = c.connamespace, _tsql.split_name(n) x
      WHERE s.nspname = x.sch AND c.conname = x.obj
        AND (t IS NULL OR upper(trim(t)) = CASE c.contype WHEN 'f' THEN 'F' WHEN 'p' THEN 'PK' WHEN 'u' THEN 'UQ' ELSE 'C' END) LIMIT 1),
    (SELECT d.oid::int FROM pg_attrdef d JOIN _tsql.defaults f ON (f.db, f.name) = ((SELECT sch FROM _tsql.split_name(n)), (SELECT obj FROM _tsql.split_name(n)))
      JOIN pg_class c ON c.oid = d.adrelid AND c.relname = f.tbl JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum = d.adnum AND a.attname = f.col
      WHERE (t IS NULL OR upper(trim(t)) = 'D') LIMIT 1),
    (SELECT 1000000000 + p.id FROM _tsql.procs p, _tsql.split_name(n) x WHERE p.db = x.sch AND p.name = x.obj
      AND (t IS NULL OR upper(trim(t)) IN ('P', 'FN', 'IF', 'TF', 'TR'))))
$$;
CREATE OR REPLACE FUNCTION _tsql.object_name(i int) RETURNS text LANGUAGE sql STABLE AS $$
  SELECT coalesce((SELECT relname::text FROM pg_class WHERE oid = i::oid), (SELECT name FROM _tsql.procs WHERE id = i - 1000000000)) $$;
CREATE OR REPLACE FUNCTION _tsql.objectproperty(i int, p text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE lower(p)
    WHEN 'isusertable' THEN (SELECT CASE WHEN relkind IN ('r', 'p') THEN 1 ELSE 0 END FROM pg_class WHERE oid = i::oid)
    WHEN 'istable' THEN (SELECT CASE WHEN relkind IN ('r', 'p') THEN 1 ELSE 0 END FROM pg_class WHERE oid = i::oid)
    WHEN 'isview' THEN (SELECT CASE WHEN relkind = 'v' THEN 1 ELSE 0 END FROM pg_class WHERE oid = i::oid)
    WHEN 'isprocedure' THEN CASE WHEN i > 1000000000 THEN 1 ELSE 0 END
    WHEN 'isforeignkey' THEN (SELECT CASE WHEN contype = 'f' THEN 1 ELSE 0 END FROM pg_constraint WHERE oid = i::oid)
    WHEN 'isprimarykey' THEN (SELECT CASE WHEN contype = 'p' THEN 1 ELSE 0 END FROM pg_constraint WHERE oid = i::oid)
    WHEN 'isconstraint' THEN (SELECT 1 FROM pg_constraint WHERE oid = i::oid)
    ELSE 0 END $$;
CREATE OR REPLACE FUNCTION _tsql.col_length(t text, c text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN a.atttypmod > 4 THEN a.atttypmod - 4 WHEN a.attlen > 0 THEN a.attlen ELSE -1 END FROM pg_attribute a
  WHERE a.attrelid = _tsql.object_id(t)::oid AND a.attname = lower(c) AND NOT a.attisdropped $$;
CREATE OR REPLACE FUNCTION _tsql.ident_current(t text) RETURNS numeric LANGUAGE sql STABLE AS $$
  SELECT s.last_value FROM pg_sequences s JOIN pg_depend d ON d.objid = (quote_ident(s.schemaname) || '.' || quote_ident(s.sequencename))::regclass
  WHERE d.refobjid = _tsql.object_id(t)::oid AND d.deptype = 'i' LIMIT 1 $$;

-- system views (the schema of the current database is the first of the search path: current_schema())
CREATE OR REPLACE VIEW _tsql.sys_databases AS SELECT display_name::citext AS name, id AS database_id, 100 AS compatibility_level,
  'SQL_Latin1_General_CP1_CI_AS'::citext AS collation_name, 0 AS state, 'ONLINE'::citext AS state_desc, created AS create_date FROM _tsql.databases;
CREATE OR REPLACE VIEW _tsql.sysdatabases AS SELECT display_name::citext AS name, id AS dbid, created AS crdate, 100 AS cmptlevel FROM _tsql.databases;
CREATE OR REPLACE VIEW _tsql.sys_objects AS
  SELECT c.oid::int AS object_id, c.relname::citext AS name, (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::citext AS type,
    (CASE c.relkind WHEN 'v' THEN 'VIEW' ELSE 'USER_TABLE' END)::citext AS type_desc, 1 AS schema_id, 0 AS parent_object_id, localtimestamp AS create_date, localtimestamp AS modify_date
    FROM pg_class c WHERE c.relnamespace = current_schema()::regnamespace AND c.relkind IN ('r', 'v', 'p')
  UNION ALL SELECT 1000000000 + id, name::citext, f.t::citext, (CASE f.t WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'IF' THEN 'SQL_INLINE_TABLE_VALUED_FUNCTION' ELSE 'SQL_SCALAR_FUNCTION' END)::citext,
    1, 0, created, created FROM _tsql.procs, LATERAL (SELECT CASE WHEN definition !~* '^\s*(create|alter)\s+function' THEN 'P' WHEN definition ~* '\mreturns\s+table\M' THEN 'IF' ELSE 'FN' END AS t) f
    WHERE db = current_schema()
  UNION ALL SELECT k.oid::int, k.conname::citext, (CASE k.contype WHEN 'f' THEN 'F' WHEN 'p' THEN 'PK' WHEN 'u' THEN 'UQ' ELSE 'C' END)::citext,
    (CASE k.contype WHEN 'f' THEN 'FOREIGN_KEY_CONSTRAINT' WHEN 'p' THEN 'PRIMARY_KEY_CONSTRAINT' WHEN 'u' THEN 'UNIQUE_CONSTRAINT' ELSE 'CHECK_CONSTRAINT' END)::citext,
    1, k.conrelid::int, localtimestamp, localtimestamp FROM pg_constraint k WHERE k.connamespace = current_schema()::regnamespace;
CREATE OR REPLACE VIEW _tsql.sysobjects AS SELECT name, object_id AS id, type AS xtype, type, 1 AS uid, parent_object_id AS parent_obj, create_date AS crdate FROM _tsql.sys_objects;
CREATE OR REPLACE VIEW _tsql.sys_tables AS SELECT * FROM _tsql.sys_objects WHERE type = 'U';
CREATE OR REPLACE VIEW _tsql.sys_views AS SELECT * FROM _tsql.sys_objects WHERE type = 'V';
CREATE OR REPLACE VIEW _tsql.sys_procedures AS SELECT * FROM _tsql.sys_objects WHERE type = 'P';
CREATE OR REPLACE VIEW _tsql.sys_foreign_keys AS SELECT * FROM _tsql.sys_objects WHERE type = 'F';
CREATE OR REPLACE VIEW _tsql.sys_columns AS SELECT a.attrelid::int AS object_id, a.attname::citext AS name, a.attnum::int AS column_id,
  (NOT a.attnotnull) AS is_nullable, (a.attidentity <> '') AS is_identity, CASE WHEN a.atttypmod > 4 THEN a.atttypmod - 4 ELSE a.attlen END AS max_length
  FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid WHERE c.relnamespace = current_schema()::regnamespace AND a.attnum > 0 AND NOT a.attisdropped;
CREATE OR REPLACE VIEW _tsql.syscolumns AS SELECT object_id AS id, name, column_id AS colid, max_length AS length FROM _tsql.sys_columns;
CREATE OR REPLACE VIEW _tsql.sys_indexes AS SELECT i.indrelid::int AS object_id, c.relname::citext AS name, i.indisunique AS is_unique, i.indisprimary AS is_primary_key
  FROM pg_index i JOIN pg_class c ON c.oid = i.indexrelid WHERE c.relnamespace = current_schema()::regnamespace;
CREATE OR REPLACE VIEW _tsql.sysindexes AS SELECT object_id AS id, name FROM _tsql.sys_indexes;
CREATE OR REPLACE VIEW _tsql.information_schema_tables AS SELECT table_catalog::citext AS table_catalog, 'dbo'::citext AS table_schema, table_name::citext AS table_name,
  (CASE table_type WHEN 'VIEW' THEN 'VIEW' ELSE 'BASE TABLE' END)::citext AS table_type FROM information_schema.tables WHERE table_schema = current_schema();
-- the columns of the current database's tables and views, with SQL Server's type names (strings are kept as citext)
CREATE OR REPLACE VIEW _tsql.information_schema_columns AS SELECT table_catalog::citext AS table_catalog, 'dbo'::citext AS table_schema, table_name::citext AS table_name,
  coalesce(col_description(to_regclass(quote_ident(table_schema) || '.' || quote_ident(table_name)), ordinal_position::int), column_name)::citext AS column_name, ordinal_position, is_nullable::citext AS is_nullable,
  (CASE WHEN domain_name = 'tbit' THEN 'bit' WHEN domain_name = 'ttinyint' THEN 'tinyint' WHEN udt_name = 'citext' OR data_type IN ('text', 'character varying') THEN 'nvarchar'
    ELSE CASE data_type WHEN 'integer' THEN 'int' WHEN 'timestamp without time zone' THEN 'datetime' WHEN 'timestamp with time zone' THEN 'datetimeoffset' WHEN 'numeric' THEN 'decimal'
      WHEN 'double precision' THEN 'float' WHEN 'bytea' THEN 'varbinary' WHEN 'uuid' THEN 'uniqueidentifier' WHEN 'boolean' THEN 'bit' WHEN 'character' THEN 'nchar' ELSE data_type END END)::citext AS data_type,
  character_maximum_length, numeric_precision, numeric_scale FROM information_schema.columns WHERE table_schema = current_schema();
CREATE OR REPLACE VIEW _tsql.sys_server_principals AS SELECT name, id AS principal_id, 'S'::citext AS type, 'SQL_LOGIN'::citext AS type_desc, default_db::citext AS default_database_name, created AS create_date FROM _tsql.logins;
CREATE OR REPLACE VIEW _tsql.sys_sql_logins AS SELECT * FROM _tsql.sys_server_principals;
CREATE OR REPLACE VIEW _tsql.syslogins AS SELECT name, name AS loginname, default_db::citext AS dbname, created AS createdate FROM _tsql.logins;
CREATE OR REPLACE VIEW _tsql.sys_database_principals AS SELECT name, 1 AS principal_id, 'S'::citext AS type, login AS login_name FROM _tsql.users WHERE db = current_schema() UNION ALL SELECT 'dbo', 1, 'S', 'sa';
CREATE OR REPLACE VIEW _tsql.sysusers AS SELECT name, principal_id AS uid FROM _tsql.sys_database_principals;

-- database users of logins, and extended properties
CREATE TABLE IF NOT EXISTS _tsql.extprops (db text, name citext, l0t citext, l0n citext, l1t citext, l1n citext, l2t citext, l2n citext, value text);
CREATE OR REPLACE FUNCTION _tsql.fn_listextendedproperty(pname text, t0 text, n0 text, t1 text, n1 text, t2 text, n2 text)
RETURNS TABLE (objtype citext, objname citext, name citext, value citext) LANGUAGE sql STABLE AS $$
  SELECT upper(CASE WHEN t2 IS NOT NULL THEN e.l2t WHEN t1 IS NOT NULL THEN e.l1t ELSE e.l0t END)::citext,
    (CASE WHEN t2 IS NOT NULL THEN e.l2n WHEN t1 IS NOT NULL THEN e.l1n ELSE e.l0n END)::citext, e.name, e.value::citext
  FROM _tsql.extprops e WHERE e.db = current_schema() AND (pname IS NULL OR e.name = pname::citext)
    AND e.l0t = coalesce(t0, '')::citext AND (n0 IS NULL OR e.l0n = n0::citext)
    AND e.l1t = coalesce(t1, '')::citext AND (n1 IS NULL OR e.l1n = n1::citext)
    AND e.l2t = coalesce(t2, '')::citext AND (n2 IS NULL OR e.l2n = n2::citext) $$;
CREATE OR REPLACE VIEW _tsql.sys_extended_properties AS SELECT name, value::citext AS value, 1 AS class FROM _tsql.extprops WHERE db = current_schema();

-- datetime as a number of days since 1900-01-01, as CAST(datetime AS float) and back, and 0 as a date
CREATE OR REPLACE FUNCTION _tsql.ts2float(d timestamp) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT extract(epoch FROM d - timestamp '1900-01-01') / 86400.0 $$;
CREATE OR REPLACE FUNCTION _tsql.float2ts(f double precision) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT timestamp '1900-01-01' + f * interval '1 day' $$;
CREATE OR REPLACE FUNCTION _tsql.int2ts(i int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT timestamp '1900-01-01' + i * interval '1 day' $$;
DO $$ BEGIN
  CREATE CAST (timestamp AS double precision) WITH FUNCTION _tsql.ts2float(timestamp);
  CREATE CAST (double precision AS timestamp) WITH FUNCTION _tsql.float2ts(double precision);
  CREATE CAST (integer AS timestamp) WITH FUNCTION _tsql.int2ts(integer);
EXCEPTION WHEN duplicate_object THEN NULL; END $$;

-- a string assigned to a number, date or uniqueidentifier column converts, as SQL Server converts it implicitly
DO $$ DECLARE t text; BEGIN
  FOREACH t IN ARRAY ARRAY['integer', 'bigint', 'smallint', 'numeric', 'double precision', 'real', 'timestamp', 'date', 'uuid'] LOOP
    BEGIN EXECUTE format('CREATE CAST (_tsql.citext AS %s) WITH INOUT AS ASSIGNMENT', t); EXCEPTION WHEN duplicate_object THEN NULL; END;
  END LOOP;
END $$;
