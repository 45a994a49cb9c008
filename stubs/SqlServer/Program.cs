// Stands in for Microsoft SQL Server: listens on 127.0.0.1:1433 for TDS 7.4 and hands each statement to PostgreSQL.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer
{
    /// <summary>
    /// Accepts TDS clients on loopback and gives each connection its own thread and Session. The
    /// Session joins request packets into one message, dispatches on the message type, and answers
    /// with tokens. Those tokens are buffered in one writer and split into packets by Flush.
    /// Statements run through Executor on a PostgreSQL database named after the SQL Server database
    /// in lower case. Ensure creates that database and runs Prelude.Sql on it once per process,
    /// under the Ready lock.
    /// </summary>
    static class Program
    {
        public static string PgBase = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;";
        static readonly ConcurrentDictionary<string, bool> Ready = new ConcurrentDictionary<string, bool>();
        static readonly ConcurrentDictionary<string, bool> Linked = new ConcurrentDictionary<string, bool>();
        public static readonly ConcurrentDictionary<string, string> Spelling = new ConcurrentDictionary<string, string>();

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Makes the tables of database <paramref name="other"/> reachable from <paramref name="pg"/> as schema "other"
        /// (postgres_fdw foreign tables, imported afresh so new tables and columns show).
        /// </summary>
        public static void Link(NpgsqlConnection pg, string other, bool again)
        {
            if (!again && Linked.ContainsKey(pg.Database + "/" + other)) return;
            // "db.sys" names the catalog views (schema sys) of database db, reached through schema "db.sys".
            string remote = other.EndsWith(".sys") ? other.Substring(0, other.Length - 4) : other;
            Ensure(remote);
            string q = "\"" + other.Replace("\"", "\"\"") + "\"";
            string srv = "\"srv_" + remote.Replace("\"", "\"\"") + "\"";
            string lit = remote.Replace("'", "''");
            // The connections kept to the databases linked before are closed, so a statement run over many databases
            // (a search of sys.databases) leaves few connections open.
            lock (Ready)
                new NpgsqlCommand("CREATE EXTENSION IF NOT EXISTS postgres_fdw; SELECT postgres_fdw_disconnect_all();"
                    + "CREATE SERVER IF NOT EXISTS " + srv + " FOREIGN DATA WRAPPER postgres_fdw OPTIONS (host '127.0.0.1', port '5432', dbname '" + lit + "');"
                    + "CREATE USER MAPPING IF NOT EXISTS FOR postgres SERVER " + srv + " OPTIONS (user 'postgres', password 'postgres');"
                    + "DROP SCHEMA IF EXISTS " + q + " CASCADE; CREATE SCHEMA " + q + ";"
                    + "IMPORT FOREIGN SCHEMA " + (remote == other ? "public" : "sys") + " FROM SERVER " + srv + " INTO " + q, pg).ExecuteNonQuery();
            Linked[pg.Database + "/" + other] = true;
        }

        /// <summary>Opens the PostgreSQL database standing for a SQL Server database, creating it on first use.</summary>
        public static NpgsqlConnection Open(string database)
        {
            // A database that does not exist is created here, so a login naming any database
            // succeeds; SQL Server refuses it with error 4060. Ensure also folds names to lower
            // case, so "Sales" and "sales" reach one database.
            string name = Ensure(database);
            var con = new NpgsqlConnection(PgBase + "Database=" + name);
            con.Open();
            new NpgsqlCommand("SET DateStyle = 'ISO, DMY'", con).ExecuteNonQuery();
            return con;
        }

        /// <summary>Creates the PostgreSQL database standing for a SQL Server database on first use; gives its name.</summary>
        static string Ensure(string database)
        {
            string name = database.ToLowerInvariant();
            if (!Ready.ContainsKey(name))
            {
                lock (Ready)
                {
                    if (!Ready.ContainsKey(name))
                    {
                        using (var c = new NpgsqlConnection(PgBase + "Database=postgres"))
                        {
                            c.Open();
                            var cmd = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = $1", c);
                            cmd.Parameters.Add(new NpgsqlParameter { Value = name });
                            if (cmd.ExecuteScalar() == null)
                                new NpgsqlCommand("CREATE DATABASE \"" + name.Replace("\"", "\"\"") + "\"", c).ExecuteNonQuery();
                        }
                        using (var c = new NpgsqlConnection(PgBase + "Database=" + name + ";Pooling=false"))
                        {
                            c.Open();
                            new NpgsqlCommand(Prelude.Sql, c).ExecuteNonQuery();
                        }
                        Ready[name] = true;
                    }
                }
            }
            return name;
        }
    }

    /// <summary>One client connection: TDS packets in, PostgreSQL work, TDS tokens out.</summary>
    sealed class Session
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static int nextTx;
        readonly TcpClient client;
        readonly NetworkStream ns;
        int packetSize = 4096;
        public NpgsqlConnection Pg;
        public NpgsqlTransaction Tx;
        public string Database = "master";
        long txId;
        MemoryStream buf = new MemoryStream();
        BinaryWriter w;
        public bool InProc;
        readonly Dictionary<int, string> prepared = new Dictionary<int, string>();

        public Session(TcpClient c) { client = c; ns = c.GetStream(); w = new BinaryWriter(buf); }

        public void Run()
        {
            try
            {
                while (true)
                {
                    int status;
                    int type = ReadMessage(out byte[] msg, out status);
                    if (type < 0) break;
                    // Status bit 0x08 of a request asks for the connection to be reset. This stub
                    // only rolls back an open transaction, while SQL Server also resets the rest
                    // of the session's state before running the request.
                    if ((status & 0x08) != 0 && Tx != null) { try { Tx.Rollback(); } catch { } Tx = null; }
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(msg); break;
                        case 0x01: Batch(msg); break;
                        case 0x03: Rpc(msg); break;
                        case 0x0E: Transaction(msg); break;
                        // An attention is only acknowledged with a DONE carrying the attention
                        // bit. Each request has already run to its end on this thread, so nothing
                        // is cancelled, whereas SQL Server stops the running request.
                        case 0x06: Done(0xFD, 0x0020, 0, 0); Flush(); break;
                    }
                }
            }
            catch (IOException) { }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
            finally { try { Pg?.Dispose(); } catch { } client.Close(); }
        }

        int ReadMessage(out byte[] msg, out int status)
        {
            var ms = new MemoryStream();
            var head = new byte[8];
            int type = -1; status = 0;
            while (true)
            {
                if (!ReadFull(head, 8)) { msg = null; return -1; }
                type = head[0];
                if (ms.Length == 0) status = head[1];
                int len = (head[2] << 8) | head[3];
                var body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) { msg = null; return -1; }
                ms.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0) break;
            }
            msg = ms.ToArray();
            return type;
        }

        bool ReadFull(byte[] b, int n)
        {
            int o = 0;
            while (o < n) { int r = ns.Read(b, o, n - o); if (r <= 0) return false; o += r; }
            return true;
        }

        void Flush()
        {
            var data = buf.ToArray();
            buf.SetLength(0);
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var p = new byte[n + 8];
                // Bytes 4 and 5 of every packet header stay zero, so no SPID is sent, where SQL
                // Server puts the session's id. The packet id counts up from 1 and wraps after
                // 255.
                p[0] = 0x04; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
                Array.Copy(data, off, p, 8, n);
                ns.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
        }

        // ---------- login ----------

        void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            byte[][] opts = { new byte[] { 11, 0, 0x08, 0x34, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.Write((byte)i); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)opts[i].Length);
                off += opts[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var o in opts) w.Write(o);
            Flush();
        }

        static string Ucs(byte[] m, int offPos)
        {
            int off = BitConverter.ToUInt16(m, offPos), len = BitConverter.ToUInt16(m, offPos + 2);
            return Encoding.Unicode.GetString(m, off, len * 2);
        }

        void Login(byte[] m)
        {
            // Only the packet size and the database are read from the login. User name and
            // password are ignored, so any credentials get in, unlike SQL Server, which fails a
            // bad login with error 18456.
            int size = BitConverter.ToInt32(m, 8);
            if (size >= 512 && size <= 32767) packetSize = size;
            string db = Ucs(m, 68);
            if (db.Length == 0) db = "master";
            try
            {
                Pg = Program.Open(db);
                Database = db;
            }
            catch (Exception ex)
            {
                Error(4060, "Cannot open database \"" + db + "\" requested by the login. " + ex.Message);
                Done(0xFD, 0x0002, 0, 0); Flush(); return;
            }
            EnvChange(1, db, "master");
            EnvChange(2, "us_english", "");
            EnvChange(4, packetSize.ToString(), "4096");
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 5 + 1)); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
            var prog = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 0x04 });
            BVarChar(prog); w.Write(new byte[] { 11, 0, 0x08, 0x34 });
            Done(0xFD, 0, 0, 0);
            Flush();
        }

        public void EnvChange(byte type, string nv, string ov)
        {
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2));
            w.Write(type); BVarChar(nv); BVarChar(ov);
        }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        // ---------- requests ----------

        static int SkipHeaders(byte[] m) { return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0; }

        void Batch(byte[] m)
        {
            int off = SkipHeaders(m);
            string sql = Encoding.Unicode.GetString(m, off, m.Length - off);
            InProc = false;
            Execute(() => new Executor(this, new Dictionary<string, object>()).RunBatch(sql), 0xFD);
        }

        void Rpc(byte[] m)
        {
            var r = new BinaryReader(new MemoryStream(m));
            r.BaseStream.Position = SkipHeaders(m);
            int nameLen = r.ReadUInt16();
            string proc;
            if (nameLen == 0xFFFF) { int id = r.ReadUInt16(); proc = id == 10 ? "sp_executesql" : "sp_" + id; }
            else proc = Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
            r.ReadUInt16();
            var names = new List<string>();
            var values = new List<object>();
            var outputs = new List<int>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                int b = r.ReadByte();
                if (b == 0x80 || b == 0xFF) break;
                names.Add(Encoding.Unicode.GetString(r.ReadBytes(b * 2)));
                if ((r.ReadByte() & 0x01) != 0) outputs.Add(names.Count - 1);
                values.Add(TdsValue.Read(r));
            }
            InProc = true;
            Execute(() =>
            {
                var ex = new Executor(this, new Dictionary<string, object>());
                if (proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    var env = new Dictionary<string, object>();
                    for (int i = 2; i < names.Count; i++) env[names[i].ToLowerInvariant()] = values[i];
                    new Executor(this, env).RunBatch(values[0] as string ?? "");
                    // Output parameters go back as RETURNVALUE tokens with the batch's final value.
                    foreach (int i in outputs.Where(i => i >= 2))
                    {
                        object v = env[names[i].ToLowerInvariant()];
                        Type t = v?.GetType() ?? typeof(int);
                        int scale = v is decimal d ? (decimal.GetBits(d)[3] >> 16) & 0xFF : 0;
                        w.Write((byte)0xAC); w.Write((ushort)i); BVarChar(names[i]); w.Write((byte)1); w.Write(0); w.Write((ushort)0);
                        TdsValue.WriteType(w, t, scale, Collation);
                        TdsValue.Write(w, t, scale, v);
                    }
                }
                else if (proc == "sp_13" || proc == "sp_12")
                {
                    // sp_prepexec (handle, declarations, statement, values...) and sp_execute (handle, values...): a prepared command.
                    int first = proc == "sp_13" ? 3 : 1;
                    int handle;
                    // Handles count up from prepared.Count + 1. sp_unprepare (id 15) is ignored
                    // below, so every statement stays in prepared until the session ends, while
                    // SQL Server frees the handle.
                    if (proc == "sp_13") { handle = prepared.Count + 1; prepared[handle] = values[2] as string ?? ""; }
                    else handle = Convert.ToInt32(values[0]);
                    var env = new Dictionary<string, object>();
                    for (int i = first; i < names.Count; i++) env[names[i].ToLowerInvariant()] = values[i];
                    new Executor(this, env).RunBatch(prepared[handle]);
                    if (proc == "sp_13")
                    {
                        w.Write((byte)0xAC); w.Write((ushort)0); BVarChar(""); w.Write((byte)1); w.Write(0); w.Write((ushort)0);
                        w.Write((byte)0x26); w.Write((byte)4); w.Write((byte)4); w.Write(handle);
                    }
                }
                else if (proc == "sp_15") { }
                else ex.Call(proc, names, values);
            }, 0xFE);
        }

        void Execute(Action a, byte doneToken)
        {
            try
            {
                a();
                Done(doneToken, 0, 0, 0);
            }
            catch (Exception ex)
            {
                int number = 50000;
                // Only five SQLSTATEs map to SQL Server error numbers; for example, 23505 becomes
                // 2627. Every other failure reports 50000, where SQL Server would give the
                // specific number.
                if (ex is TSqlException te) number = te.Number;
                else if (ex is PostgresException pe)
                    number = pe.SqlState == "23505" ? 2627 : pe.SqlState == "42P01" ? 208 : pe.SqlState == "42703" ? 207 : pe.SqlState == "23503" ? 547 : pe.SqlState == "42P07" ? 2714 : 50000;
                Error(number, ex is PostgresException p2 ? p2.MessageText : ex.Message);
                Done(doneToken, 0x0002, 0, 0);
            }
            Flush();
        }

        void Transaction(byte[] m)
        {
            int off = SkipHeaders(m);
            int type = BitConverter.ToUInt16(m, off);
            // Only begin (5), commit (7) and rollback (8) act. Any other transaction-manager
            // request, such as a savepoint, still gets a success DONE without anything being done,
            // where SQL Server would carry it out.
            if (type == 5) Begin();
            else if (type == 7) Commit();
            else if (type == 8) Rollback();
            Done(0xFD, 0, 0, 0);
            Flush();
        }

        public void Begin()
        {
            if (Tx != null) return;
            Tx = Pg.BeginTransaction();
            txId = Interlocked.Increment(ref nextTx);
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 8 + 1)); w.Write((byte)8); w.Write((byte)8); w.Write(txId); w.Write((byte)0);
        }

        public void Commit() { if (Tx != null) { Tx.Commit(); Tx = null; } EndTx(9); }
        public void Rollback() { if (Tx != null) { Tx.Rollback(); Tx = null; } EndTx(10); }

        void EndTx(byte type)
        {
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 1 + 8)); w.Write(type); w.Write((byte)0); w.Write((byte)8); w.Write(txId);
        }

        public void Use(string db)
        {
            var c = Program.Open(db);
            // Changing database rolls back an open transaction, while SQL Server keeps a
            // transaction open across USE. The new PostgreSQL connection belongs to another
            // database, so the old transaction cannot continue on it.
            if (Tx != null) { Tx.Rollback(); Tx = null; }
            Pg.Dispose(); Pg = c;
            EnvChange(1, db, Database);
            Database = db;
        }

        // ---------- tokens ----------

        public void Done(byte token, int status, int curCmd, long count)
        {
            w.Write(token); w.Write((ushort)status); w.Write((ushort)curCmd); w.Write(count);
        }

        /// <summary>Rows affected by a statement that returned no rows.</summary>
        public void Count(int n)
        {
            if (n >= 0) Done(InProc ? (byte)0xFF : (byte)0xFD, 0x0011, 0xC3, n);
            else Done(InProc ? (byte)0xFF : (byte)0xFD, 0x0001, 0, 0);
        }

        public void Error(int number, string msg)
        {
            if (msg.Length > 4000) msg = msg.Substring(0, 4000);
            var srv = "SQLSERVER";
            w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + srv.Length * 2 + 1 + 4));
            w.Write(number); w.Write((byte)1); w.Write((byte)16); UsVarChar(msg); BVarChar(srv); BVarChar(""); w.Write(1);
        }

        /// <summary>Sends one result set: COLMETADATA, its rows, and a DONE carrying the row count.</summary>
        public void Result(NpgsqlDataReader rd, Func<string, bool, string> spell)
        {
            int n = rd.FieldCount;
            var types = new Type[n];
            var scales = new int[n];
            var schema = rd.GetColumnSchema();
            for (int i = 0; i < n; i++)
            {
                types[i] = rd.GetFieldType(i);
                if (types[i] == typeof(TimeOnly)) types[i] = typeof(TimeSpan);
                scales[i] = types[i] == typeof(decimal) && schema[i].NumericScale.HasValue && schema[i].NumericScale.Value < 39 ? schema[i].NumericScale.Value : 0;
            }
            var rows = new List<object[]>();
            while (rd.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                    if (row[i] is TimeOnly to) row[i] = to.ToTimeSpan();
                    if (row[i] is decimal d) scales[i] = Math.Max(scales[i], (decimal.GetBits(d)[3] >> 16) & 0xFF);
                }
                rows.Add(row);
            }
            var names = new string[n];
            for (int i = 0; i < n; i++) names[i] = rd.GetName(i);
            rd.Close();
            // A table's own column keeps the spelling it was created with (the stand-in keeps it as the column's comment).
            var created = new Dictionary<string, string>();
            var oids = schema.Where(c => c.TableOID != 0).Select(c => (long)c.TableOID).Distinct().ToArray();
            if (oids.Length > 0)
            {
                var cmd = new NpgsqlCommand("SELECT attrelid::int8, attname::text, col_description(attrelid, attnum), attnum FROM pg_attribute WHERE attrelid::int8 = ANY($1) AND attnum > 0", Pg, Tx);
                cmd.Parameters.Add(new NpgsqlParameter { Value = oids });
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) if (!r.IsDBNull(2)) created[r.GetInt64(0) + "/" + r.GetInt16(3) + "/" + r.GetString(1)] = r.GetString(2);
            }
            w.Write((byte)0x81); w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                // Every column goes out with user type 0 and flags 0x0009, which include nullable.
                // WriteType also sends decimals as precision 38 and text as nvarchar(max), where
                // SQL Server describes each column as it was declared.
                w.Write(0); w.Write((ushort)0x0009);
                TdsValue.WriteType(w, types[i], scales[i], Collation);
                string name = names[i];
                // As written in the statement; else (SELECT *) as its table declared it; else as spelled elsewhere.
                string sp = spell(name, false);
                if (sp == null && schema[i].TableOID != 0 && created.TryGetValue(schema[i].TableOID + "/" + schema[i].ColumnAttributeNumber + "/" + name, out var c)) sp = c;
                name = sp ?? spell(name, true) ?? (schema[i].TableOID != 0 ? name : "");
                if (name.Length > 128) name = name.Substring(0, 128);
                BVarChar(name);
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < n; i++) TdsValue.Write(w, types[i], scales[i], row[i]);
            }
            Done(InProc ? (byte)0xFF : (byte)0xFD, 0x0011, 0xC1, rows.Count);
        }
    }

    /// <summary>TDS type info and values, both ways.</summary>
    static class TdsValue
    {
        static readonly DateTime Base = new DateTime(1900, 1, 1);

        public static void WriteType(BinaryWriter w, Type t, int scale, byte[] collation)
        {
            if (t == typeof(int)) { w.Write((byte)0x26); w.Write((byte)4); }
            else if (t == typeof(long)) { w.Write((byte)0x26); w.Write((byte)8); }
            else if (t == typeof(short)) { w.Write((byte)0x26); w.Write((byte)2); }
            else if (t == typeof(byte)) { w.Write((byte)0x26); w.Write((byte)1); }
            else if (t == typeof(bool)) { w.Write((byte)0x68); w.Write((byte)1); }
            else if (t == typeof(double)) { w.Write((byte)0x6D); w.Write((byte)8); }
            else if (t == typeof(float)) { w.Write((byte)0x6D); w.Write((byte)4); }
            else if (t == typeof(decimal)) { w.Write((byte)0x6C); w.Write((byte)17); w.Write((byte)38); w.Write((byte)scale); }
            else if (t == typeof(DateTime) || t == typeof(DateOnly)) { w.Write((byte)0x6F); w.Write((byte)8); }
            else if (t == typeof(TimeSpan)) { w.Write((byte)0x29); w.Write((byte)7); }
            else if (t == typeof(Guid)) { w.Write((byte)0x24); w.Write((byte)16); }
            else if (t == typeof(byte[])) { w.Write((byte)0xA5); w.Write((ushort)0xFFFF); }
            else { w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(collation); }
        }

        public static void Write(BinaryWriter w, Type t, int scale, object v)
        {
            bool plp = !(t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(bool) || t == typeof(double)
                || t == typeof(float) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(DateOnly) || t == typeof(TimeSpan) || t == typeof(Guid));
            if (v == null)
            {
                if (plp) w.Write(ulong.MaxValue); else w.Write((byte)0);
                return;
            }
            if (t == typeof(int)) { w.Write((byte)4); w.Write((int)v); }
            else if (t == typeof(long)) { w.Write((byte)8); w.Write((long)v); }
            else if (t == typeof(short)) { w.Write((byte)2); w.Write((short)v); }
            else if (t == typeof(byte)) { w.Write((byte)1); w.Write((byte)v); }
            else if (t == typeof(bool)) { w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); }
            else if (t == typeof(double)) { w.Write((byte)8); w.Write((double)v); }
            else if (t == typeof(float)) { w.Write((byte)4); w.Write((float)v); }
            else if (t == typeof(decimal))
            {
                decimal d = Math.Round((decimal)v, Math.Min(scale, 28));
                int[] b = decimal.GetBits(d);
                var mant = new BigInteger((uint)b[0]) | (new BigInteger((uint)b[1]) << 32) | (new BigInteger((uint)b[2]) << 64);
                mant *= BigInteger.Pow(10, scale - ((b[3] >> 16) & 0xFF));
                var bytes = new byte[16];
                var mb = mant.ToByteArray();
                Array.Copy(mb, bytes, Math.Min(16, mb.Length));
                w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(bytes);
            }
            else if (t == typeof(DateTime) || t == typeof(DateOnly))
            {
                // A date-only value is sent as a datetime at midnight rather than as the date type
                // SQL Server would use for such a column.
                DateTime dt = v is DateOnly od ? od.ToDateTime(TimeOnly.MinValue) : (DateTime)v;
                // A value before 1753 is sent as 1753-01-01, the least datetime value. SQL Server
                // never holds a datetime this early, so it would not send one.
                if (dt.Year < 1753) dt = new DateTime(1753, 1, 1);
                int days = (dt.Date - Base).Days;
                long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
            }
            else if (t == typeof(TimeSpan))
            {
                long ticks = ((TimeSpan)v).Ticks;
                w.Write((byte)5); for (int i = 0; i < 5; i++) w.Write((byte)(ticks >> (8 * i)));
            }
            else if (t == typeof(Guid)) { w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); }
            else
            {
                byte[] data = v is byte[] bb ? bb : Encoding.Unicode.GetBytes(v is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : v.ToString());
                w.Write((ulong)data.Length);
                if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                w.Write(0);
            }
        }

        /// <summary>Reads a TYPE_INFO and its value (an RPC parameter).</summary>
        public static object Read(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: // INTN BITN FLTN DATETIMN MONEYN GUID
                    {
                        r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        var b = r.ReadBytes(len);
                        switch (type)
                        {
                            case 0x26: return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                            case 0x68: return b[0] != 0;
                            case 0x6D: return len == 4 ? (object)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                            case 0x24: return new Guid(b);
                            case 0x6E:
                                long money = len == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                                return money / 10000m;
                            default:
                                if (len == 4) return Base.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                                return Base.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                        }
                    }
                case 0x30: return r.ReadByte();
                case 0x34: return r.ReadInt16();
                case 0x38: return r.ReadInt32();
                case 0x7F: return r.ReadInt64();
                case 0x32: return r.ReadByte() != 0;
                case 0x3E: return r.ReadDouble();
                case 0x6A: case 0x6C:
                    {
                        r.ReadByte(); r.ReadByte(); int scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        int sign = r.ReadByte();
                        var mag = new BigInteger(r.ReadBytes(len - 1), true);
                        decimal d = (decimal)mag;
                        for (int i = 0; i < scale; i++) d /= 10;
                        return sign == 0 ? -d : d;
                    }
                case 0x28:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        var b = r.ReadBytes(3);
                        return new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
                    }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        var b = r.ReadBytes(len);
                        int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long t = 0;
                        for (int i = tl - 1; i >= 0; i--) t = (t << 8) | b[i];
                        for (int i = scale; i < 7; i++) t *= 10;
                        if (type == 0x29) return new TimeSpan(t);
                        int days = b[tl] | (b[tl + 1] << 8) | (b[tl + 2] << 16);
                        return new DateTime(1, 1, 1).AddDays(days).AddTicks(t);
                    }
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = r.ReadUInt16();
                        bool text = type != 0xA5 && type != 0xAD;
                        bool uni = type == 0xE7 || type == 0xEF;
                        if (text) r.ReadBytes(5);
                        byte[] data;
                        if (max == 0xFFFF)
                        {
                            ulong total = r.ReadUInt64();
                            if (total == ulong.MaxValue) return null;
                            var ms = new MemoryStream();
                            while (true) { int c = r.ReadInt32(); if (c == 0) break; ms.Write(r.ReadBytes(c)); }
                            data = ms.ToArray();
                        }
                        else
                        {
                            int len = r.ReadUInt16();
                            if (len == 0xFFFF) return null;
                            data = r.ReadBytes(len);
                        }
                        if (!text) return data;
                        return uni ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                    }
                case 0x63: case 0x23: case 0x22: // NTEXT TEXT IMAGE
                    {
                        r.ReadInt32();
                        if (type != 0x22) r.ReadBytes(5);
                        int parts = r.ReadByte();
                        for (int i = 0; i < parts; i++) r.ReadBytes(r.ReadUInt16() * 2);
                        int tp = r.ReadByte();
                        if (tp == 0) return null;
                        r.ReadBytes(tp); r.ReadBytes(8);
                        int len = r.ReadInt32();
                        var data = r.ReadBytes(len);
                        return type == 0x22 ? data : type == 0x63 ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                    }
                default:
                    throw new TSqlException(8016, "Unsupported parameter type 0x" + type.ToString("X2"));
            }
        }

        /// <summary>An Npgsql parameter for a T-SQL value; strings go untyped so PostgreSQL reads them as it would a literal.</summary>
        /// <summary>A variable still NULL takes the type it was declared with (DECLARE @id AS int), as SQL Server types it.</summary>
        public static NpgsqlParameter Param(object v, string declared = null)
        {
            var p = new NpgsqlParameter();
            switch (v)
            {
                case null:
                    p.Value = DBNull.Value;
                    p.NpgsqlDbType = declared == "int" || declared == "integer" || declared == "smallint" || declared == "tinyint" ? NpgsqlDbType.Integer
                        : declared == "bigint" ? NpgsqlDbType.Bigint : declared == "decimal" || declared == "numeric" || declared == "money" ? NpgsqlDbType.Numeric
                        : declared == "datetime" || declared == "datetime2" || declared == "smalldatetime" ? NpgsqlDbType.Timestamp : NpgsqlDbType.Unknown;
                    break;
                case string s: p.Value = s; p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
                case char c: p.Value = c.ToString(); p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
                case byte b: p.Value = (short)b; p.NpgsqlDbType = NpgsqlDbType.Smallint; break;
                case DateTime d: p.Value = DateTime.SpecifyKind(d, DateTimeKind.Unspecified); p.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                case TimeSpan ts: p.Value = ts; p.NpgsqlDbType = NpgsqlDbType.Time; break;
                default: p.Value = v; break;
            }
            return p;
        }
    }
}
