// Stands in for Microsoft SQL Server: the T-SQL built-ins and catalog views the project's SQL calls, made in each PostgreSQL database.
namespace SqlServer
{
    /// <summary>
    /// Text compared with an integer gives false for = and null for &lt;, &lt;=, &gt; and &gt;=
    /// when the text is not a whole number, whereas SQL Server raises a conversion error; REPLICATE
    /// with a negative count gives an empty string from repeat rather than SQL Server's NULL; the
    /// datediff here counts any unit it does not list, quarter included, as milliseconds.
    /// </summary>
    static class Prelude
    {
        /// <summary>
        /// OBJECT_ID's type argument is ignored, so an id comes back whatever the object's type,
        /// unlike SQL Server; sys.objects lists only tables and views, with schema_id always 1;
        /// sys.foreign_key_columns has one row per constraint and no column ids, where SQL Server
        /// has one per column pair; last_user_update is always NULL; SCOPE_IDENTITY returns
        /// lastval(), the session's latest sequence value from any scope, not the last identity
        /// inserted in the current scope.
        /// </summary>
        public const string Sql = @"
CREATE SCHEMA IF NOT EXISTS sys;
CREATE SCHEMA IF NOT EXISTS tsql_info;
DO $$ BEGIN CREATE COLLATION public.ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false); EXCEPTION WHEN duplicate_object THEN NULL; END $$;
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
CREATE OR REPLACE FUNCTION public.tsql_bool_eq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION public.tsql_bool_ne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
DO $$ BEGIN CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.tsql_bool_eq); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.tsql_bool_ne); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_text_eq_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN $1 COLLATE ""default"" ~ ''^\s*[-+]?[0-9]+\s*$'' THEN $1::numeric = $2 ELSE false END';
DO $$ BEGIN CREATE OPERATOR public.= (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.tsql_text_eq_int); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_int_eq_text(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_text_eq_int($2, $1)';
DO $$ BEGIN CREATE OPERATOR public.= (LEFTARG = integer, RIGHTARG = text, FUNCTION = public.tsql_int_eq_text); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_text_num(text) RETURNS numeric LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN $1 COLLATE ""default"" ~ ''^\s*[-+]?[0-9]+\s*$'' THEN $1::numeric END';
CREATE OR REPLACE FUNCTION public.tsql_text_lt_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_text_num($1) < $2';
CREATE OR REPLACE FUNCTION public.tsql_text_le_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_text_num($1) <= $2';
CREATE OR REPLACE FUNCTION public.tsql_text_gt_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_text_num($1) > $2';
CREATE OR REPLACE FUNCTION public.tsql_text_ge_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_text_num($1) >= $2';
DO $$ BEGIN CREATE OPERATOR public.< (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.tsql_text_lt_int); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.<= (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.tsql_text_le_int); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.> (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.tsql_text_gt_int); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.>= (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.tsql_text_ge_int); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_time_ts(time) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT timestamp ''1900-01-01'' + $1';
DO $$ BEGIN CREATE CAST (time AS timestamp) WITH FUNCTION public.tsql_time_ts(time) AS ASSIGNMENT; EXCEPTION WHEN duplicate_object THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_ts_add(timestamp, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 + ($2 - timestamp ''1900-01-01'')';
CREATE OR REPLACE FUNCTION public.tsql_text_eq_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN $1 COLLATE ""default"" ~ ''^\s*[-+]?[0-9]+\s*$'' THEN $1::numeric = $2 ELSE false END';
DO $$ BEGIN CREATE OPERATOR public.= (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.tsql_text_eq_int); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_ts_addn(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * interval ''1 day''';
CREATE OR REPLACE FUNCTION public.tsql_ts_subn(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 - $2 * interval ''1 day''';
DO $$ BEGIN CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.+ (LEFTARG = timestamp, RIGHTARG = timestamp, FUNCTION = public.tsql_ts_add); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.+ (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = public.tsql_ts_addn); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN CREATE OPERATOR public.- (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = public.tsql_ts_subn); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE OR REPLACE FUNCTION public.tsql_num(anyelement) RETURNS anyelement LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION public.tsql_num(text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE(NULLIF(trim($1), ''''), ''0'')::int';
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION public.isnull(text, anynonarray) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2::text)';
CREATE OR REPLACE FUNCTION public.isnull(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION public.newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';
CREATE OR REPLACE FUNCTION public.tsql_replace(text, text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT replace($1 COLLATE ""default"", $2, $3)';
CREATE OR REPLACE FUNCTION public.replicate(text, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)::timestamp';
CREATE OR REPLACE FUNCTION public.sysdatetime() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';
CREATE OR REPLACE FUNCTION public.dateadd(u text, n double precision, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN u IN (''quarter'') THEN d + (trunc(n)::int * 3) * interval ''1 month'' ELSE d + (trunc(n)::int || '' '' || u)::interval END';
CREATE OR REPLACE FUNCTION public.datediff(u text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $f$
 SELECT CASE u
  WHEN 'year' THEN (extract(year FROM b) - extract(year FROM a))::int
  WHEN 'month' THEN ((extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a))::int
  WHEN 'week' THEN ((date_trunc('day', b)::date - extract(dow FROM b)::int) - (date_trunc('day', a)::date - extract(dow FROM a)::int)) / 7
  WHEN 'day' THEN b::date - a::date
  WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::int
  WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)::int
  WHEN 'second' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))::int
  ELSE (extract(epoch FROM b - a) * 1000)::int END $f$;
CREATE OR REPLACE FUNCTION public.datepart(u text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN u = ''weekday'' THEN extract(dow FROM d)::int + 1 ELSE date_part(u, d)::int END';
CREATE OR REPLACE FUNCTION public.year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM $1)::int';
CREATE OR REPLACE FUNCTION public.month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM $1)::int';
CREATE OR REPLACE FUNCTION public.day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM $1)::int';
CREATE OR REPLACE FUNCTION public.tsql_name(n text) RETURNS text LANGUAGE sql IMMUTABLE AS
 'SELECT lower(regexp_replace(replace(replace(n COLLATE ""default"", ''['', ''''), '']'', ''''), ''^.*\.'', ''''))';
CREATE TABLE IF NOT EXISTS tsql_info.procedures (id serial, name text PRIMARY KEY, params text, body text);
CREATE OR REPLACE FUNCTION public.object_id(n text) RETURNS integer LANGUAGE sql STABLE AS
 'SELECT COALESCE((SELECT c.oid::int FROM pg_class c WHERE c.relnamespace = ''public''::regnamespace AND c.relkind IN (''r'', ''v'') AND lower(c.relname) = public.tsql_name(n) LIMIT 1),
  (SELECT -id FROM tsql_info.procedures WHERE name = public.tsql_name(n)))';
CREATE OR REPLACE FUNCTION public.tsql_identity_seq(n text) RETURNS text LANGUAGE sql STABLE AS
 'SELECT pg_get_serial_sequence(quote_ident(c.relname), a.attname) FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
  WHERE c.relnamespace = ''public''::regnamespace AND lower(c.relname) = public.tsql_name(n) AND a.attidentity <> '''' LIMIT 1';
CREATE OR REPLACE FUNCTION public.ident_current(n text) RETURNS numeric LANGUAGE plpgsql AS $f$
DECLARE s text; v numeric;
BEGIN
 s := public.tsql_identity_seq(n);
 IF s IS NULL THEN RETURN NULL; END IF;
 EXECUTE 'SELECT CASE WHEN is_called THEN last_value ELSE (SELECT seqstart FROM pg_sequence WHERE seqrelid = ' || quote_literal(s) || '::regclass) END FROM ' || s INTO v;
 RETURN v;
END $f$;
CREATE OR REPLACE FUNCTION public.ident_incr(n text) RETURNS numeric LANGUAGE sql STABLE AS
 'SELECT seqincrement::numeric FROM pg_sequence WHERE seqrelid = public.tsql_identity_seq(n)::regclass';
CREATE OR REPLACE FUNCTION public.scope_identity() RETURNS numeric LANGUAGE plpgsql AS $f$
BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END $f$;
CREATE OR REPLACE VIEW sys.objects AS SELECT c.relname::text COLLATE public.ci AS name, c.oid::int AS object_id,
 (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::text AS type, 1 AS schema_id FROM pg_class c
 WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v', 'p');
CREATE OR REPLACE VIEW sys.tables AS SELECT name, object_id, type, schema_id FROM sys.objects WHERE type = 'U';
CREATE OR REPLACE VIEW sys.views AS SELECT name, object_id, type, schema_id FROM sys.objects WHERE type = 'V';
CREATE OR REPLACE VIEW sys.columns AS SELECT a.attname::text COLLATE public.ci AS name, a.attrelid::int AS object_id, a.attnum::int AS column_id,
 (a.attidentity <> '') AS is_identity, (NOT a.attnotnull) AS is_nullable FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
 WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relnamespace = 'public'::regnamespace;
CREATE OR REPLACE VIEW sys.foreign_keys AS SELECT k.conname::text COLLATE public.ci AS name, k.oid::int AS object_id, k.conrelid::int AS parent_object_id,
 k.confrelid::int AS referenced_object_id FROM pg_constraint k WHERE k.contype = 'f' AND k.connamespace = 'public'::regnamespace;
CREATE OR REPLACE VIEW sys.foreign_key_columns AS SELECT k.oid::int AS constraint_object_id, k.conrelid::int AS parent_object_id, k.confrelid::int AS referenced_object_id
 FROM pg_constraint k WHERE k.contype = 'f' AND k.connamespace = 'public'::regnamespace;
CREATE OR REPLACE VIEW sys.key_constraints AS SELECT k.conname::text COLLATE public.ci AS name, k.oid::int AS object_id, k.conrelid::int AS parent_object_id,
 (CASE k.contype WHEN 'p' THEN 'PK' ELSE 'UQ' END)::text AS type FROM pg_constraint k WHERE k.contype IN ('p', 'u') AND k.connamespace = 'public'::regnamespace;
CREATE OR REPLACE VIEW sys.databases AS SELECT datname::text COLLATE public.ci AS name, oid::int AS database_id FROM pg_database WHERE NOT datistemplate;
CREATE OR REPLACE FUNCTION public.object_id(n text, t text) RETURNS integer LANGUAGE sql STABLE AS 'SELECT public.object_id(n)';
CREATE OR REPLACE FUNCTION public.object_name(i integer) RETURNS text LANGUAGE sql STABLE AS 'SELECT relname::text FROM pg_class WHERE oid = i::oid';
CREATE OR REPLACE FUNCTION public.db_id() RETURNS integer LANGUAGE sql STABLE AS 'SELECT oid::int FROM pg_database WHERE datname = current_database()';
CREATE OR REPLACE VIEW sys.dm_db_index_usage_stats AS SELECT public.db_id() AS database_id, relid::int AS object_id, NULL::timestamp AS last_user_update
 FROM pg_stat_user_tables WHERE n_tup_ins + n_tup_upd + n_tup_del > 0;
CREATE TABLE IF NOT EXISTS sys.configurations (configuration_id int, name text, value int, minimum int, maximum int,
 value_in_use int, description text, is_dynamic boolean, is_advanced boolean);
INSERT INTO sys.configurations SELECT 518, 'show advanced options', 0, 0, 1, 0, 'show advanced options', true, false
 WHERE NOT EXISTS (SELECT 1 FROM sys.configurations WHERE configuration_id = 518);
INSERT INTO sys.configurations SELECT 1544, 'max server memory (MB)', 2147483647, 128, 2147483647, 2147483647, 'Maximum size of server memory (MB)', true, true
 WHERE NOT EXISTS (SELECT 1 FROM sys.configurations WHERE configuration_id = 1544);
CREATE OR REPLACE VIEW tsql_info.tables AS SELECT current_database()::text COLLATE public.ci AS table_catalog, 'dbo'::text AS table_schema,
 table_name::text COLLATE public.ci AS table_name, (CASE table_type WHEN 'VIEW' THEN 'VIEW' ELSE 'BASE TABLE' END)::text AS table_type
 FROM information_schema.tables WHERE table_schema = 'public';
CREATE OR REPLACE VIEW tsql_info.columns AS SELECT current_database()::text COLLATE public.ci AS table_catalog, 'dbo'::text AS table_schema,
 table_name::text COLLATE public.ci AS table_name, column_name::text COLLATE public.ci AS column_name, ordinal_position::int AS ordinal_position,
 is_nullable::text AS is_nullable, data_type::text AS data_type, character_maximum_length::int AS character_maximum_length
 FROM information_schema.columns WHERE table_schema = 'public';
";
    }
}
