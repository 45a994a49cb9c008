// Stands in for Microsoft SQL Server: reads T-SQL batches and rewrites each statement so PostgreSQL runs it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServer
{
    enum TK { Word, Ident, Str, Num, Var, Sym }

    sealed class Tok
    {
        public TK K;
        public string T;
        public Tok(TK k, string t) { K = k; T = t; }
        public string U { get { return T.ToUpperInvariant(); } }
        public bool Is(string w) { return K == TK.Word && string.Equals(T, w, StringComparison.OrdinalIgnoreCase); }
        public bool IsSym(string s) { return K == TK.Sym && T == s; }
        public override string ToString() { return T; }
    }

    /// <summary>A parsed statement: a plain one, an IF with its branches, or a BEGIN ... END block.</summary>
    sealed class Node
    {
        public List<Tok> Tokens;
        public List<Tok> Cond;
        public Node Then, Else;
        public List<Node> Block;
    }

    static class TSql
    {
        static readonly HashSet<string> StmtStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "IF", "BEGIN", "DECLARE", "SET", "EXEC", "EXECUTE",
          "TRUNCATE", "PRINT", "RECONFIGURE", "COMMIT", "ROLLBACK", "USE", "GO", "RETURN", "WHILE" };

        // Words PostgreSQL reserves that T-SQL lets stand as plain names.
        static readonly HashSet<string> PgReserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "LIMIT", "OFFSET", "DO", "ONLY", "ANALYSE", "ANALYZE", "VERBOSE", "RETURNING", "WINDOW", "LATERAL", "VARIADIC",
          "SYMMETRIC", "ASYMMETRIC", "PLACING", "ARRAY", "ILIKE", "NOTNULL", "SIMILAR", "OVERLAPS", "FREEZE" };

        static readonly Dictionary<string, string> DateUnits = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"year","year"},{"yy","year"},{"yyyy","year"},{"quarter","quarter"},{"qq","quarter"},{"q","quarter"},
            {"month","month"},{"mm","month"},{"m","month"},{"dayofyear","doy"},{"dy","doy"},{"y","doy"},
            {"day","day"},{"dd","day"},{"d","day"},{"week","week"},{"wk","week"},{"ww","week"},{"weekday","weekday"},{"dw","weekday"},
            {"hour","hour"},{"hh","hour"},{"minute","minute"},{"mi","minute"},{"n","minute"},
            {"second","second"},{"ss","second"},{"s","second"},{"millisecond","millisecond"},{"ms","millisecond"}
        };

        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                // The N prefix is dropped, so N'...' reads as a plain string. In SQL Server it
                // makes an nvarchar literal, while a string without it is varchar in the
                // database's code page.
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                    r.Add(new Tok(TK.Str, sb.ToString())); continue;
                }
                // Double-quoted text is always read as a quoted name. SQL Server reads it so only
                // while QUOTED_IDENTIFIER is ON, and as a string literal when it is OFF.
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                    r.Add(new Tok(TK.Ident, sb.ToString())); continue;
                }
                if (c == '@')
                {
                    int st = i; i++;
                    if (i < n && s[i] == '@') i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(TK.Var, s.Substring(st, i - st))); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int st = i;
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    r.Add(new Tok(TK.Num, s.Substring(st, i - st))); continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int st = i;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(TK.Word, s.Substring(st, i - st))); continue;
                }
                if (i + 1 < n)
                {
                    string two = s.Substring(i, 2);
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "::" || two == "||" || two == "!<" || two == "!>")
                    { r.Add(new Tok(TK.Sym, two)); i += 2; continue; }
                }
                r.Add(new Tok(TK.Sym, c.ToString())); i++;
            }
            return r;
        }

        // ---------- splitting a batch into statements ----------

        public static List<Node> Parse(List<Tok> t)
        {
            var list = new List<Node>();
            int i = 0;
            while (true)
            {
                while (i < t.Count && t[i].IsSym(";")) i++;
                if (i >= t.Count) break;
                list.Add(ParseStatement(t, ref i));
            }
            return list;
        }

        static Node ParseStatement(List<Tok> t, ref int i)
        {
            while (i < t.Count && t[i].IsSym(";")) i++;
            if (i >= t.Count) return new Node { Tokens = new List<Tok>() };
            if (t[i].Is("IF"))
            {
                i++;
                var node = new Node { Cond = ReadUntil(t, ref i, true) };
                node.Then = ParseStatement(t, ref i);
                while (i < t.Count && t[i].IsSym(";")) i++;
                if (i < t.Count && t[i].Is("ELSE")) { i++; node.Else = ParseStatement(t, ref i); }
                return node;
            }
            if (t[i].Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION"))))
            {
                i++;
                var node = new Node { Block = new List<Node>() };
                while (true)
                {
                    while (i < t.Count && t[i].IsSym(";")) i++;
                    if (i >= t.Count) break;
                    if (t[i].Is("END")) { i++; break; }
                    node.Block.Add(ParseStatement(t, ref i));
                }
                return node;
            }
            if ((t[i].Is("CREATE") || t[i].Is("ALTER")) && i + 1 < t.Count && (t[i + 1].Is("PROC") || t[i + 1].Is("PROCEDURE")))
            {
                // As in SQL Server, a procedure's body runs to the end of the batch.
                var body = t.Skip(i).TakeWhile(k => !k.Is("GO")).ToList();
                i += body.Count;
                return new Node { Tokens = body };
            }
            return new Node { Tokens = ReadUntil(t, ref i, false) };
        }

        static List<Tok> ReadUntil(List<Tok> t, ref int i, bool cond)
        {
            var r = new List<Tok>();
            int depth = 0, cases = 0;
            bool seenSet = false, seenSelect = false;
            string first = cond ? "" : t[i].U;
            while (i < t.Count)
            {
                var k = t[i];
                if (depth == 0 && r.Count > 0 || depth == 0 && cond)
                {
                    if (k.IsSym(";")) { i++; break; }
                    if (cases == 0 && (k.Is("ELSE") || k.Is("END"))) break;
                    if (cases == 0 && r.Count > 0 && k.K == TK.Word && StmtStart.Contains(k.T) && Stops(t, i, r, first, seenSet, seenSelect)) break;
                    if (cond && r.Count == 0 && k.K == TK.Word && StmtStart.Contains(k.T)) break;
                }
                if (k.IsSym("(")) depth++;
                else if (k.IsSym(")")) depth--;
                else if (k.Is("CASE")) cases++;
                else if (k.Is("END") && cases > 0) cases--;
                if (depth == 0 && k.Is("SET")) seenSet = true;
                if (depth == 0 && (k.Is("SELECT") || k.Is("VALUES")) && r.Count > 0) seenSelect = true;
                r.Add(k); i++;
            }
            return r;
        }

        static bool Stops(List<Tok> t, int i, List<Tok> r, string first, bool seenSet, bool seenSelect)
        {
            var k = t[i];
            var prev = r[r.Count - 1];
            var next = i + 1 < t.Count ? t[i + 1] : null;
            switch (k.U)
            {
                case "SELECT":
                    if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS")) return false;
                    if (first == "INSERT" && !seenSelect) return false;
                    return true;
                case "SET":
                    if (first == "UPDATE" && !seenSet) return false;
                    return first != "ALTER";
                case "INSERT": case "UPDATE": case "DELETE":
                    return !prev.Is("ON");
                case "ALTER":
                    return !(next != null && next.Is("COLUMN"));
                case "DROP":
                    return !(first == "ALTER" && next != null && (next.Is("COLUMN") || next.Is("CONSTRAINT")));
                default:
                    return true;
            }
        }

        // ---------- rewriting one statement for PostgreSQL ----------

        sealed class Frame { public string Kind; public string Limit; }

        /// <summary>Rewrites a T-SQL statement; variables become $n parameters, their names listed in order.</summary>
        public static string Translate(List<Tok> src, List<string> vars, Func<string, bool> knownVar, string db = null, HashSet<string> otherDbs = null)
        {
            var t = Cases(Converts(UpdateFrom(StripNames(src, db, otherDbs))));
            var o = new List<string>();
            var stack = new List<Frame> { new Frame { Kind = "top" } };
            bool ddl = t.Count > 1 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && t[1].Is("TABLE");
            bool alter = ddl && t[0].Is("ALTER");
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                var next = i + 1 < t.Count ? t[i + 1] : null;
                var prev = i > 0 ? t[i - 1] : null;
                var frame = stack[stack.Count - 1];
                if (k.K == TK.Sym && k.T == "(")
                {
                    string kind = "paren";
                    if (prev != null && (prev.Is("KEY") || prev.Is("UNIQUE")) && ddl) kind = "key";
                    stack.Add(new Frame { Kind = kind });
                    o.Add("("); continue;
                }
                if (k.K == TK.Sym && k.T == ")")
                {
                    if (frame.Limit != null) o.Add(frame.Limit);
                    if (stack.Count > 1) stack.RemoveAt(stack.Count - 1);
                    o.Add(")");
                    if (frame.Kind == "count") o.Add(")::int");
                    continue;
                }
                if (k.K == TK.Var)
                {
                    // @@IDENTITY is written as scope_identity(), but in SQL Server the two differ:
                    // @@IDENTITY also returns identity values that triggers made in another scope.
                    if (k.T.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { o.Add("scope_identity()"); continue; }
                    string name = k.T.ToLowerInvariant();
                    if (!knownVar(name)) throw new TSqlException(137, "Must declare the scalar variable \"" + k.T + "\".");
                    int idx = vars.IndexOf(name);
                    if (idx < 0) { vars.Add(name); idx = vars.Count - 1; }
                    o.Add("$" + (idx + 1)); continue;
                }
                if (k.K == TK.Str)
                {
                    if (prev != null && prev.Is("AS") && !frame.Kind.Equals("cast")) { o.Add(QuoteIdent(k.T, false)); continue; }
                    o.Add("'" + k.T.Replace("'", "''") + "'"); continue;
                }
                if (k.K == TK.Ident) { o.Add(QuoteIdent(k.T, true)); continue; }
                if (k.K != TK.Word) { o.Add(k.T); continue; }

                bool call = next != null && next.IsSym("(");
                string u = k.U;
                if (u == "SELECT")
                {
                    o.Add(k.T);
                    int j = i + 1;
                    if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) { o.Add(t[j].T); j++; }
                    if (j < t.Count && t[j].Is("TOP"))
                    {
                        string n;
                        if (j + 1 < t.Count && t[j + 1].IsSym("("))
                        {
                            int e = Match(t, j + 1);
                            n = string.Join(" ", t.Skip(j + 2).Take(e - j - 2).Select(x => x.K == TK.Var ? Translate(new List<Tok> { x }, vars, knownVar, db, otherDbs) : x.T));
                            j = e + 1;
                        }
                        else { n = t[j + 1].T; j += 2; }
                        frame.Limit = "LIMIT " + n;
                    }
                    i = j - 1; continue;
                }
                if (call && u == "ISNULL") { o.Add("public.isnull"); continue; }
                // LIKE becomes ILIKE, which matches without case whatever the column's collation.
                // SQL Server's LIKE follows the collation and also reads [abc] and [^abc] as
                // character sets, which ILIKE takes literally.
                if (k.Is("LIKE")) { o.Insert(o.Count > 0 && o[o.Count - 1].ToUpperInvariant() == "NOT" ? o.Count - 1 : o.Count, "::text COLLATE \"default\""); o.Add("ILIKE"); continue; }
                if (call && u == "LEN") { o.Add("length"); continue; }
                if (call && u == "REPLACE") { o.Add("public.tsql_replace"); continue; }
                if (call && u == "COUNT") { o.Add("(count"); o.Add("("); stack.Add(new Frame { Kind = "count" }); i++; continue; }
                if (call && u == "CAST") { o.Add("CAST"); o.Add("("); stack.Add(new Frame { Kind = "cast" }); i++; continue; }
                if (call && (u == "DATEADD" || u == "DATEDIFF" || u == "DATEPART") && i + 3 < t.Count && t[i + 3].IsSym(","))
                {
                    string unit;
                    if (!DateUnits.TryGetValue(t[i + 2].T, out unit)) unit = t[i + 2].T.ToLowerInvariant();
                    o.Add(u.ToLowerInvariant()); o.Add("("); o.Add("'" + unit + "'"); o.Add(",");
                    stack.Add(new Frame { Kind = "paren" }); i += 3; continue;
                }
                // A top-level OPTION (...) clause is dropped whole. In SQL Server some hints
                // change the outcome; MAXRECURSION, for one, raises an error when a recursive
                // query goes deeper than allowed.
                if (u == "OPTION" && call && stack.Count == 1) { i = Match(t, i + 1); continue; }
                if (u == "AS" && frame.Kind == "cast" && next != null && next.K == TK.Word)
                {
                    o.Add("AS"); i = MapType(t, i + 1, o) - 1; continue;
                }
                if (ddl)
                {
                    if (u == "CLUSTERED" || u == "NONCLUSTERED") continue;
                    // ASC and DESC inside a key column list are dropped, so the key is always
                    // ascending; in SQL Server they set that column's sort order.
                    if (frame.Kind == "key" && (u == "ASC" || u == "DESC")) continue;
                    if (u == "IDENTITY")
                    {
                        // GENERATED BY DEFAULT accepts explicit values for the column on insert.
                        // SQL Server's IDENTITY refuses them unless IDENTITY_INSERT is ON for the
                        // table.
                        o.Add("GENERATED BY DEFAULT AS IDENTITY");
                        if (call && i + 5 < t.Count && t[i + 3].IsSym(",") && t[i + 5].IsSym(")"))
                        { o.Add("(START WITH " + t[i + 2].T + " INCREMENT BY " + t[i + 4].T + ")"); i += 5; }
                        continue;
                    }
                    var p2 = i > 1 ? t[i - 2] : null;
                    if (prev != null && (prev.K == TK.Word || prev.K == TK.Ident) && p2 != null
                        && (p2.IsSym("(") && stack.Count == 2 || p2.IsSym(",") || p2.Is("ADD") || p2.Is("COLUMN")) && IsType(k))
                    {
                        if (p2.Is("COLUMN")) o.Add("TYPE");
                        i = MapType(t, i, o) - 1;
                        // SQL Server's default collation compares text without case (Latin1_General_CI_AS).
                        if (o[o.Count - 1] == "text" || o[o.Count - 1].StartsWith("varchar") || o[o.Count - 1].StartsWith("char")) o.Add("COLLATE public.ci");
                        continue;
                    }
                    if (alter && stack.Count == 1 && prev != null && prev.IsSym(",") && !(u == "CONSTRAINT" || u == "ADD"))
                    { o.Add("ADD"); }
                }
                if (PgReserved.Contains(u) && !call) { o.Add(QuoteIdent(k.T, true)); continue; }
                o.Add(k.T);
            }
            if (stack[0].Limit != null) o.Add(stack[0].Limit);
            return Join(o);
        }

        static readonly Dictionary<string, string> Styles = new Dictionary<string, string>
        {
            {"101","MM/DD/YYYY"},{"102","YYYY.MM.DD"},{"103","DD/MM/YYYY"},{"104","DD.MM.YYYY"},{"105","DD-MM-YYYY"},{"112","YYYYMMDD"},
            {"8","HH24:MI:SS"},{"108","HH24:MI:SS"},{"114","HH24:MI:SS:MS"},{"120","YYYY-MM-DD HH24:MI:SS"},{"121","YYYY-MM-DD HH24:MI:SS.MS"},{"23","YYYY-MM-DD"}
        };

        /// <summary>CONVERT(type, expr) becomes CAST(expr AS type); with a date style, to_char in that style.</summary>
        static List<Tok> Converts(List<Tok> t)
        {
            for (int i = t.Count - 2; i >= 0; i--)
            {
                if (!t[i].Is("CONVERT") || !t[i + 1].IsSym("(")) continue;
                int end = Match(t, i + 1);
                var parts = new List<List<Tok>> { new List<Tok>() };
                int depth = 0;
                for (int j = i + 2; j < end; j++)
                {
                    if (t[j].IsSym("(")) depth++;
                    if (t[j].IsSym(")")) depth--;
                    if (depth == 0 && t[j].IsSym(",")) { parts.Add(new List<Tok>()); continue; }
                    parts[parts.Count - 1].Add(t[j]);
                }
                if (parts.Count < 2) continue;
                var r = new List<Tok>();
                string fmt;
                // A style missing from Styles, or a third argument of more than one token, is
                // ignored and gives a plain CAST. SQL Server applies every style it defines and
                // raises an error on an invalid one.
                bool styled = parts.Count > 2 && parts[2].Count == 1 && Styles.TryGetValue(parts[2][0].T, out fmt);
                if (styled) r.AddRange(new[] { new Tok(TK.Word, "to_char"), new Tok(TK.Sym, "(") });
                r.AddRange(new[] { new Tok(TK.Word, "CAST"), new Tok(TK.Sym, "("), new Tok(TK.Sym, "(") });
                r.AddRange(parts[1]);
                r.AddRange(new[] { new Tok(TK.Sym, ")"), new Tok(TK.Word, "AS") });
                // With a listed style, the target type in parts[0] is replaced by DATETIME. So
                // CONVERT(varchar(10), d, 120) gives the full date-and-time text where SQL Server
                // cuts it to 10 characters. A style meant for parsing text into a date also yields
                // text here.
                if (styled) r.Add(new Tok(TK.Word, "DATETIME")); else r.AddRange(parts[0]);
                r.Add(new Tok(TK.Sym, ")"));
                if (styled) { r.Add(new Tok(TK.Sym, ",")); r.Add(new Tok(TK.Str, Styles[parts[2][0].T])); r.Add(new Tok(TK.Sym, ")")); }
                t = t.Take(i).Concat(r).Concat(t.Skip(end + 1)).ToList();
            }
            return t;
        }

        /// <summary>
        /// UPDATE a SET a.c = v FROM T AS a [INNER] JOIN U b ON x ... [WHERE w]: PostgreSQL names the target table
        /// after UPDATE and takes the other tables in FROM, their join conditions in WHERE
        /// (UPDATE T AS a SET c = v FROM U b WHERE x AND (w)). Other forms stay as written.
        /// DELETE T WHERE w (FROM left out, as T-SQL allows) becomes DELETE FROM T WHERE w.
        /// </summary>
        static List<Tok> UpdateFrom(List<Tok> t)
        {
            if (t.Count > 2 && t[0].Is("DELETE") && t[1].K == TK.Word && !t[1].Is("FROM") && !t[2].Is("FROM"))
                t.Insert(1, new Tok(TK.Word, "FROM"));
            if (t.Count < 4 || !t[0].Is("UPDATE") || t[1].K != TK.Word || !t[2].Is("SET")) return t;
            int from = -1, where = t.Count, depth = 0;
            for (int j = 3; j < t.Count; j++)
            {
                if (t[j].IsSym("(")) depth++;
                else if (t[j].IsSym(")")) depth--;
                else if (depth == 0 && from < 0 && t[j].Is("FROM")) from = j;
                else if (depth == 0 && from >= 0 && t[j].Is("WHERE")) { where = j; break; }
            }
            if (from < 0 || from + 2 >= where) return t;
            int k = from + 2;
            if (t[k].Is("AS")) k++;
            if (k >= where || !t[k].Is(t[1].T)) return t;
            var tables = new List<Tok>();
            var conds = new List<Tok>();
            for (k++; k < where; )
            {
                if (t[k].Is("INNER")) k++;
                if (k >= where || !t[k].Is("JOIN")) return t;
                int on = ++k;
                while (on < where && !t[on].Is("ON")) on++;
                int end = on + 1;
                for (depth = 0; end < where && !(depth == 0 && (t[end].Is("INNER") || t[end].Is("JOIN") || t[end].Is("LEFT") || t[end].Is("RIGHT") || t[end].Is("FULL") || t[end].Is("CROSS"))); end++)
                    depth += t[end].IsSym("(") ? 1 : t[end].IsSym(")") ? -1 : 0;
                if (on >= where || end < where && !(t[end].Is("INNER") || t[end].Is("JOIN"))) return t;
                if (tables.Count > 0) { tables.Add(new Tok(TK.Sym, ",")); conds.Add(new Tok(TK.Word, "AND")); }
                tables.AddRange(t.Skip(k).Take(on - k));
                conds.Add(new Tok(TK.Sym, "(")); conds.AddRange(t.Skip(on + 1).Take(end - on - 1)); conds.Add(new Tok(TK.Sym, ")"));
                k = end;
            }
            var r = new List<Tok> { t[0], t[from + 1], new Tok(TK.Word, "AS"), t[1], t[2] };
            for (int j = 3; j < from; j++)
            {
                if (t[j].Is(t[1].T) && j + 1 < from && t[j + 1].IsSym(".") && (t[j - 1].Is("SET") || t[j - 1].IsSym(","))) { j++; continue; }
                r.Add(t[j]);
            }
            if (tables.Count > 0) { r.Add(new Tok(TK.Word, "FROM")); r.AddRange(tables); }
            if (conds.Count > 0 || where < t.Count) r.Add(new Tok(TK.Word, "WHERE"));
            r.AddRange(conds);
            if (where < t.Count)
            {
                if (conds.Count > 0) { r.Add(new Tok(TK.Word, "AND")); r.Add(new Tok(TK.Sym, "(")); }
                r.AddRange(t.Skip(where + 1));
                if (conds.Count > 0) r.Add(new Tok(TK.Sym, ")"));
            }
            return r;
        }

        /// <summary>T-SQL types a CASE by precedence: where one branch is a number, text branches turn into numbers (tsql_num).</summary>
        static List<Tok> Cases(List<Tok> t)
        {
            for (int c = t.Count - 1; c >= 0; c--)
            {
                if (!t[c].Is("CASE")) continue;
                var vals = Branches(t, c);
                if (!vals.Any(v => Numeric(t, v[0], v[1])) || vals.All(v => Numeric(t, v[0], v[1]))) continue;
                for (int v = vals.Count - 1; v >= 0; v--)
                {
                    if (Numeric(t, vals[v][0], vals[v][1])) continue;
                    t.Insert(vals[v][1], new Tok(TK.Sym, ")"));
                    t.InsertRange(vals[v][0], new[] { new Tok(TK.Word, "tsql_num"), new Tok(TK.Sym, "(") });
                }
            }
            return t;
        }

        /// <summary>The [start, end) token ranges of the THEN and ELSE values of the CASE at t[c].</summary>
        static List<int[]> Branches(List<Tok> t, int c)
        {
            var vals = new List<int[]>();
            int depth = 0, st = -1;
            for (int j = c + 1; j < t.Count; j++)
            {
                var k = t[j];
                bool top = depth == 0;
                if (k.IsSym("(") || k.Is("CASE")) depth++;
                else if (k.IsSym(")") || k.Is("END")) depth--;
                if (!top) continue;
                if (st >= 0 && (k.Is("WHEN") || k.Is("ELSE") || k.Is("END"))) { vals.Add(new[] { st, j }); st = -1; }
                if (k.Is("THEN") || k.Is("ELSE")) st = j + 1;
                if (k.Is("END")) break;
            }
            return vals;
        }

        /// <summary>A number, a tsql_num(...), or a (parenthesised) CASE with such a branch.</summary>
        static bool Numeric(List<Tok> t, int a, int b)
        {
            while (b - a > 2 && t[a].IsSym("(") && Match(t, a) == b - 1) { a++; b--; }
            if (b - a == 1 && t[a].K == TK.Num || b - a == 2 && t[a].IsSym("-") && t[a + 1].K == TK.Num) return true;
            if (t[a].Is("tsql_num") && Match(t, a + 1) == b - 1) return true;
            return t[a].Is("CASE") && Branches(t, a).Any(v => Numeric(t, v[0], v[1]));
        }

        static string Join(List<string> o)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < o.Count; i++)
            {
                if (i > 0 && o[i] != "." && o[i - 1] != "." && o[i] != ")::int") sb.Append(' ');
                sb.Append(o[i]);
            }
            return sb.ToString();
        }

        static string QuoteIdent(string s, bool lower)
        {
            return "\"" + (lower ? s.ToLowerInvariant() : s).Replace("\"", "\"\"") + "\"";
        }

        static int Match(List<Tok> t, int open)
        {
            int d = 0;
            for (int j = open; j < t.Count; j++)
            {
                if (t[j].IsSym("(")) d++;
                else if (t[j].IsSym(")") && --d == 0) return j;
            }
            return t.Count - 1;
        }

        /// <summary>Drops database and dbo parts of names (db..t, db.dbo.t, dbo.t); INFORMATION_SCHEMA goes to its T-SQL views.</summary>
        static List<Tok> StripNames(List<Tok> s, string db, HashSet<string> otherDbs)
        {
            var r = new List<Tok>();
            for (int i = 0; i < s.Count; i++)
            {
                var k = s[i];
                bool name = k.K == TK.Word || k.K == TK.Ident;
                bool other = db != null && otherDbs != null && !k.T.Equals(db, StringComparison.OrdinalIgnoreCase);
                if (name && i + 2 < s.Count && s[i + 1].IsSym(".") && s[i + 2].IsSym("."))
                {
                    // db..table: a table of another database is reached through that database's schema of foreign tables.
                    if (other) { otherDbs.Add(k.T.ToLowerInvariant()); r.Add(new Tok(TK.Ident, k.T)); r.Add(s[i + 1]); }
                    i += 2; continue;
                }
                if (name && i + 3 < s.Count && s[i + 1].IsSym(".") && s[i + 2].T.Equals("dbo", StringComparison.OrdinalIgnoreCase) && s[i + 3].IsSym(".")
                    && !k.T.Equals("dbo", StringComparison.OrdinalIgnoreCase))
                {
                    if (other) { otherDbs.Add(k.T.ToLowerInvariant()); r.Add(new Tok(TK.Ident, k.T)); r.Add(s[i + 1]); }
                    i += 3; continue;
                }
                if (name && db != null && i + 3 < s.Count && s[i + 1].IsSym(".") && s[i + 2].T.Equals("sys", StringComparison.OrdinalIgnoreCase) && s[i + 3].IsSym("."))
                {
                    // db.sys.view: the catalog views of another database through its schema "db.sys"; of this one, sys.view.
                    if (other) { otherDbs.Add(k.T.ToLowerInvariant() + ".sys"); r.Add(new Tok(TK.Ident, k.T + ".sys")); r.Add(s[i + 3]); i += 3; }
                    else i++;
                    continue;
                }
                if (name && i + 3 < s.Count && s[i + 1].IsSym(".") && s[i + 2].T.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) && s[i + 3].IsSym("."))
                { i++; continue; }
                if (name && k.T.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < s.Count && s[i + 1].IsSym(".") && (i == 0 || !s[i - 1].IsSym("."))) { i++; continue; }
                if (name && k.T.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)) { r.Add(new Tok(TK.Word, "tsql_info")); continue; }
                r.Add(k);
            }
            return r;
        }

        static readonly HashSet<string> Types = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "INT", "INTEGER", "BIGINT", "SMALLINT", "TINYINT", "BIT", "DECIMAL", "NUMERIC", "MONEY", "SMALLMONEY", "FLOAT", "REAL",
          "DATETIME", "DATETIME2", "SMALLDATETIME", "DATE", "TIME", "DATETIMEOFFSET", "CHAR", "VARCHAR", "NCHAR", "NVARCHAR",
          "TEXT", "NTEXT", "IMAGE", "BINARY", "VARBINARY", "UNIQUEIDENTIFIER", "SQL_VARIANT", "XML", "TIMESTAMP" };

        static bool IsType(Tok k) { return k.K == TK.Word && Types.Contains(k.T); }

        /// <summary>Writes the PostgreSQL form of the T-SQL type at t[i]; returns the index after it.</summary>
        static int MapType(List<Tok> t, int i, List<string> o)
        {
            string u = t[i].U;
            string arg = null;
            int end = i + 1;
            if (end < t.Count && t[end].IsSym("("))
            {
                int e = Match(t, end);
                arg = string.Join("", t.Skip(end + 1).Take(e - end - 1).Select(x => x.T));
                end = e + 1;
            }
            bool max = arg != null && arg.Equals("MAX", StringComparison.OrdinalIgnoreCase);
            switch (u)
            {
                // All three become timestamp with microsecond steps. SQL Server rounds datetime to
                // .000, .003 or .007 seconds and smalldatetime to whole minutes.
                case "DATETIME": case "DATETIME2": case "SMALLDATETIME": o.Add("timestamp"); break;
                case "DATETIMEOFFSET": o.Add("timestamptz"); break;
                // SQL Server's tinyint holds only 0 to 255, while smallint also takes negative
                // values and values above 255.
                case "TINYINT": o.Add("smallint"); break;
                case "BIT": o.Add("boolean"); break;
                case "MONEY": case "SMALLMONEY": o.Add("numeric(19,4)"); break;
                case "FLOAT": o.Add("double precision"); break;
                // VARCHAR or NVARCHAR with no length becomes unbounded text. In SQL Server a
                // missing length means 1 in a declaration and 30 in CAST or CONVERT.
                case "NVARCHAR": case "VARCHAR": o.Add(max || arg == null ? "text" : "varchar(" + arg + ")"); break;
                case "NCHAR": case "CHAR": o.Add(arg == null ? "char" : "char(" + arg + ")"); break;
                case "NTEXT": case "TEXT": case "SQL_VARIANT": o.Add("text"); break;
                // SQL Server's timestamp is rowversion, set by the server on every insert and
                // update. Here it becomes a plain bytea column that nothing fills.
                case "IMAGE": case "BINARY": case "VARBINARY": case "TIMESTAMP": o.Add("bytea"); break;
                case "UNIQUEIDENTIFIER": o.Add("uuid"); break;
                default: o.Add(t[i].T + (arg != null ? "(" + arg + ")" : "")); break;
            }
            return end;
        }
    }

    sealed class TSqlException : Exception
    {
        public int Number;
        public TSqlException(int number, string message) : base(message) { Number = number; }
    }
}
