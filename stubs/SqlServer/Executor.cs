// Stands in for Microsoft SQL Server: runs a T-SQL batch (IF/BEGIN/END, DECLARE/SET variables, EXEC) statement by statement on PostgreSQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;

namespace SqlServer
{
    sealed class Executor
    {
        readonly Session s;
        readonly Dictionary<string, object> env;
        int rowCount;

        public Executor(Session session, Dictionary<string, object> vars) { s = session; env = vars; }

        public void RunBatch(string sql)
        {
            foreach (var node in TSql.Parse(TSql.Tokenize(sql))) Run(node);
        }

        void Run(Node n)
        {
            if (n.Block != null) { foreach (var b in n.Block) Run(b); return; }
            if (n.Cond != null)
            {
                var t = new List<Tok> { W("SELECT"), W("CASE"), W("WHEN") };
                t.AddRange(n.Cond);
                t.AddRange(new[] { W("THEN"), new Tok(TK.Num, "1"), W("ELSE"), new Tok(TK.Num, "0"), W("END") });
                if (Convert.ToInt32(Scalar(t)) == 1) Run(n.Then);
                else if (n.Else != null) Run(n.Else);
                return;
            }
            Simple(n.Tokens);
        }

        static Tok W(string w) { return new Tok(TK.Word, w); }

        void Simple(List<Tok> t)
        {
            if (t.Count == 0) return;
            string u = t[0].U;
            if (u == "DECLARE") { Declare(t); return; }
            if (u == "SET")
            {
                if (t.Count > 2 && t[1].K == TK.Var && t[2].IsSym("=")) env[t[1].T.ToLowerInvariant()] = Scalar(Prefix(t.Skip(3)));
                return;
            }
            if (u == "SELECT" && t.Count > 2 && t[1].K == TK.Var && !t[1].T.StartsWith("@@") && t[2].IsSym("="))
            {
                var q = Prefix(t.Skip(3));
                env[t[1].T.ToLowerInvariant()] = Scalar(q);
                return;
            }
            if ((u == "CREATE" || u == "ALTER") && t.Count > 2 && (t[1].Is("PROC") || t[1].Is("PROCEDURE"))) { CreateProcedure(t, u == "ALTER"); return; }
            if (u == "EXEC" || u == "EXECUTE" || u.StartsWith("SP_")) { Exec(t); return; }
            if (u == "RECONFIGURE" || u == "PRINT" || u == "GO" || u == "RETURN") return;
            if (u == "USE") { s.Use(t[1].T); return; }
            if (u == "BEGIN") { s.Begin(); return; }
            if (u == "COMMIT") { s.Commit(); return; }
            if (u == "ROLLBACK") { s.Rollback(); return; }
            Query(t, true);
        }

        static List<Tok> Prefix(IEnumerable<Tok> rest)
        {
            var q = new List<Tok> { new Tok(TK.Word, "SELECT") };
            q.AddRange(rest);
            return q;
        }

        void Declare(List<Tok> t)
        {
            int i = 1;
            while (i < t.Count && t[i].K == TK.Var)
            {
                string name = t[i].T.ToLowerInvariant();
                env[name] = null;
                i++;
                int depth = 0;
                while (i < t.Count && !(depth == 0 && (t[i].IsSym(",") || t[i].IsSym("=")))) { if (t[i].IsSym("(")) depth++; if (t[i].IsSym(")")) depth--; i++; }
                if (i < t.Count && t[i].IsSym("="))
                {
                    int st = ++i;
                    depth = 0;
                    while (i < t.Count && !(depth == 0 && t[i].IsSym(","))) { if (t[i].IsSym("(")) depth++; if (t[i].IsSym(")")) depth--; i++; }
                    env[name] = Scalar(Prefix(t.Skip(st).Take(i - st)));
                }
                if (i < t.Count && t[i].IsSym(",")) i++;
            }
        }

        /// <summary>CREATE/ALTER PROCEDURE name @a type, ... AS body: the parameter names and the T-SQL body are kept in tsql_info.procedures, where EXEC finds them.</summary>
        void CreateProcedure(List<Tok> t, bool alter)
        {
            int i = 2;
            while (i + 2 < t.Count && t[i + 1].IsSym(".")) i += 2;
            string name = t[i].T.ToLowerInvariant();
            var pars = new List<string>();
            int depth = 0;
            for (i++; i < t.Count && !(depth == 0 && t[i].Is("AS")); i++)
            {
                if (t[i].IsSym("(")) depth++;
                if (t[i].IsSym(")")) depth--;
                if (t[i].K == TK.Var && (pars.Count == 0 || t[i - 1].IsSym(",") || t[i - 1].IsSym("("))) pars.Add(t[i].T.ToLowerInvariant());
            }
            string body = string.Join(" ", t.Skip(i + 1).Select(k => k.K == TK.Str ? "'" + k.T.Replace("'", "''") + "'" : k.K == TK.Ident ? "[" + k.T.Replace("]", "]]") + "]" : k.T));
            var cmd = new NpgsqlCommand(alter ? "UPDATE tsql_info.procedures SET params = $2, body = $3 WHERE name = $1"
                : "INSERT INTO tsql_info.procedures (name, params, body) VALUES ($1, $2, $3)", s.Pg, s.Tx);
            foreach (var v in new[] { name, string.Join(",", pars), body }) cmd.Parameters.Add(new NpgsqlParameter { Value = v });
            cmd.ExecuteNonQuery();
        }

        void Exec(List<Tok> t)
        {
            int i = t[0].Is("EXEC") || t[0].Is("EXECUTE") ? 1 : 0;
            if (i < t.Count && t[i].IsSym("("))
            {
                var text = Scalar(Prefix(t.Skip(i + 1).Take(t.Count - i - 2))) as string;
                new Executor(s, new Dictionary<string, object>()).RunBatch(text ?? "");
                return;
            }
            int j = i;
            while (j + 2 < t.Count && t[j + 1].IsSym(".")) j += 2;
            string proc = t[j].T;
            var names = new List<string>();
            var values = new List<object>();
            j++;
            while (j < t.Count)
            {
                string name = "";
                if (j + 1 < t.Count && t[j].K == TK.Var && t[j + 1].IsSym("=")) { name = t[j].T; j += 2; }
                int st = j, depth = 0;
                while (j < t.Count && !(depth == 0 && t[j].IsSym(","))) { if (t[j].IsSym("(")) depth++; if (t[j].IsSym(")")) depth--; j++; }
                var arg = t.Skip(st).Take(j - st).Where(x => !x.Is("OUTPUT") && !x.Is("OUT")).ToList();
                names.Add(name);
                values.Add(arg.Count == 1 && arg[0].K == TK.Str ? arg[0].T : Scalar(Prefix(arg)));
                j++;
            }
            Call(proc, names, values);
        }

        /// <summary>Runs a stored procedure by name: sp_executesql and sp_configure, or one made by CREATE PROCEDURE.</summary>
        public void Call(string proc, List<string> names, List<object> values)
        {
            string p = proc.Substring(proc.LastIndexOf('.') + 1).Trim('[', ']').ToLowerInvariant();
            if (p == "sp_executesql")
            {
                var vars = new Dictionary<string, object>();
                for (int i = 2; i < names.Count; i++) vars[names[i].ToLowerInvariant()] = values[i];
                new Executor(s, vars).RunBatch(values.Count > 0 ? values[0] as string ?? "" : "");
                return;
            }
            if (p == "sp_configure")
            {
                var cmd = new NpgsqlCommand("", s.Pg, s.Tx);
                if (values.Count >= 2)
                {
                    cmd.CommandText = "UPDATE sys.configurations SET value = $2::int WHERE lower(name) LIKE lower($1) || '%'";
                    cmd.Parameters.Add(TdsValue.Param(values[0]));
                    cmd.Parameters.Add(TdsValue.Param(Convert.ToString(values[1], CultureInfo.InvariantCulture)));
                    s.Count(cmd.ExecuteNonQuery());
                    return;
                }
                cmd.CommandText = "SELECT name, minimum, maximum, value AS config_value, value_in_use AS run_value FROM sys.configurations"
                    + (values.Count == 1 ? " WHERE lower(name) LIKE lower($1) || '%'" : "") + " ORDER BY name";
                if (values.Count == 1) cmd.Parameters.Add(TdsValue.Param(values[0]));
                using (var rd = cmd.ExecuteReader()) s.Result(rd, (x, any) => null);
                return;
            }
            var find = new NpgsqlCommand("SELECT params, body FROM tsql_info.procedures WHERE name = $1", s.Pg, s.Tx);
            find.Parameters.Add(new NpgsqlParameter { Value = p });
            string[] pars = null;
            string body = null;
            using (var rd = find.ExecuteReader()) if (rd.Read()) { pars = rd.GetString(0).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); body = rd.GetString(1); }
            if (body == null) throw new TSqlException(2812, "Could not find stored procedure '" + proc + "'.");
            // A user procedure: its body runs here with its parameters as variables, given by name or in order.
            var args = pars.ToDictionary(x => x, x => (object)null);
            for (int i = 0; i < names.Count && i < values.Count; i++) args[names[i] != "" ? names[i].ToLowerInvariant() : pars[i]] = values[i];
            new Executor(s, args).RunBatch(body);
        }

        object Scalar(List<Tok> t)
        {
            object v = null;
            Query(t, false, rd => { while (rd.Read()) v = rd.IsDBNull(0) ? null : rd.GetValue(0); });
            return v;
        }

        /// <summary>Keeps the spelling of the columns a CREATE/ALTER TABLE names as their comments, so results give names back as written.</summary>
        void KeepSpelling(List<Tok> t)
        {
            int i = 2;
            while (i + 1 < t.Count && t[i + 1].IsSym(".")) i += t[i + 2].IsSym(".") ? 3 : 2;
            if (i >= t.Count || !(t[i].K == TK.Word || t[i].K == TK.Ident) || t[i].Is("dbo") && i + 1 < t.Count && t[i + 1].IsSym(".")) return;
            string table = t[i].T.ToLowerInvariant();
            var cols = new List<string>();
            var cmd = new NpgsqlCommand("SELECT attname::text FROM pg_attribute WHERE attrelid = to_regclass(quote_ident($1)) AND attnum > 0 AND NOT attisdropped", s.Pg, s.Tx);
            cmd.Parameters.Add(new NpgsqlParameter { Value = table });
            using (var rd = cmd.ExecuteReader()) while (rd.Read()) cols.Add(rd.GetString(0));
            foreach (var c in cols)
            {
                var k = t.FirstOrDefault(x => (x.K == TK.Word || x.K == TK.Ident) && x.T.ToLowerInvariant() == c);
                if (k == null) continue;
                new NpgsqlCommand("COMMENT ON COLUMN \"" + table.Replace("\"", "\"\"") + "\".\"" + c.Replace("\"", "\"\"") + "\" IS '" + k.T.Replace("'", "''") + "'", s.Pg, s.Tx).ExecuteNonQuery();
            }
        }

        static bool IsBareTime(Tok k)
        {
            return k.K == TK.Str && System.Text.RegularExpressions.Regex.IsMatch(k.T, @"^\s*\d{1,2}:\d{2}(:\d{2}(\.\d+)?)?\s*$");
        }

        void Query(List<Tok> t, bool send, Action<NpgsqlDataReader> read = null, bool relinked = false)
        {
            env["@@rowcount"] = rowCount;
            env["@@trancount"] = s.Tx != null ? 1 : 0;
            env["@@error"] = 0;
            env["@@spid"] = 51;
            env["@@version"] = "Microsoft SQL Server 2012 (stand-in on PostgreSQL)";
            var vars = new List<string>();
            var others = new HashSet<string>();
            string sql = TSql.Translate(t, vars, env.ContainsKey, s.Database, others);
            foreach (var o in others) Program.Link(s.Pg, o, false);
            var local = new Dictionary<string, string>();
            // A name written in a WHERE/ON/GROUP BY/HAVING/ORDER BY clause names no result column (SELECT * keeps the declared names).
            bool clause = false;
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Is("WHERE") || k.Is("ON") || k.Is("GROUP") || k.Is("HAVING") || k.Is("ORDER")) clause = true;
                else if (k.Is("SELECT")) clause = false;
                if ((k.K == TK.Word || k.K == TK.Ident || k.K == TK.Str) && !(i + 1 < t.Count && t[i + 1].IsSym("(")))
                {
                    if (!clause && (i == 0 || !t[i - 1].Is("AS") || !local.ContainsKey(k.T.ToLowerInvariant() + " as"))) local[k.T.ToLowerInvariant()] = k.T;
                    if (i > 0 && t[i - 1].Is("AS")) local[k.T.ToLowerInvariant() + " as"] = k.T;
                    if (k.K != TK.Str) Program.Spelling.TryAdd(k.T.ToLowerInvariant(), k.T);
                }
            }
            Func<string, bool, string> spell = (n, any) => local.TryGetValue(n.ToLowerInvariant() + " as", out var sp) || local.TryGetValue(n.ToLowerInvariant(), out sp) || any && Program.Spelling.TryGetValue(n.ToLowerInvariant(), out sp) ? sp : null;
            var cmd = new NpgsqlCommand(sql, s.Pg, s.Tx);
            foreach (var v in vars) cmd.Parameters.Add(TdsValue.Param(env[v]));
            if (s.Tx != null) new NpgsqlCommand("SAVEPOINT tsql", s.Pg, s.Tx).ExecuteNonQuery();
            try
            {
                using (var rd = cmd.ExecuteReader())
                {
                    if (read != null) read(rd);
                    else if (rd.FieldCount > 0) { s.Result(rd, spell); rowCount = 0; }
                    else { rowCount = rd.RecordsAffected; if (send) s.Count(rd.RecordsAffected); }
                }
                if (t.Count > 2 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && t[1].Is("TABLE")) KeepSpelling(t);
                if (s.Tx != null) new NpgsqlCommand("RELEASE SAVEPOINT tsql", s.Pg, s.Tx).ExecuteNonQuery();
            }
            catch (PostgresException pe)
            {
                if (s.Tx != null) new NpgsqlCommand("ROLLBACK TO SAVEPOINT tsql", s.Pg, s.Tx).ExecuteNonQuery();
                // SQL Server reads a bare time literal ('09:45:00.000') as that time on 1900-01-01; PostgreSQL only
                // takes it as a time, so where a datetime refused one the statement runs again with the date added.
                // A table or column made in the other database since its tables were linked: link them afresh and run again.
                if ((pe.SqlState == "42P01" || pe.SqlState == "42703") && others.Count > 0 && !relinked)
                {
                    foreach (var o in others) Program.Link(s.Pg, o, true);
                    Query(t, send, read, true);
                    return;
                }
                if (pe.SqlState == "22007" && t.Any(IsBareTime))
                {
                    Query(t.Select(k => IsBareTime(k) ? new Tok(TK.Str, "1900-01-01 " + k.T) : k).ToList(), send, read, relinked);
                    return;
                }
                var timed = vars.Distinct().Where(v => env[v] is string x && IsBareTime(new Tok(TK.Str, x))).ToList();
                if (pe.SqlState == "22007" && timed.Count > 0)
                {
                    foreach (var v in timed) env[v] = "1900-01-01 " + env[v];
                    try { Query(t, send, read, relinked); } finally { foreach (var v in timed) env[v] = ((string)env[v]).Substring(11); }
                    return;
                }
                // SQL Server reads a blank string as 1900-01-01 for a datetime and 0 for an integer (a UNION of '' with a
                // datetime column, ISNULL(int column, ' ')): where PostgreSQL refused one, the statement runs again so.
                bool ints = pe.SqlState == "22P02" && System.Text.RegularExpressions.Regex.IsMatch(pe.MessageText, "type (integer|smallint|bigint):");
                if ((pe.SqlState == "22007" || ints) && System.Text.RegularExpressions.Regex.IsMatch(pe.MessageText, ": \"\\s*\"$") && t.Any(k => k.K == TK.Str && k.T.Trim() == ""))
                {
                    Query(t.Select(k => k.K == TK.Str && k.T.Trim() == "" ? new Tok(TK.Str, ints ? "0" : "1900-01-01") : k).ToList(), send, read, relinked);
                    return;
                }
                Console.Error.WriteLine("[SqlServer] failed: " + sql);
                throw;
            }
        }
    }
}
