// Part of the stand-in for Microsoft SQL Server (see Program.cs); not SQL Server.
// The catalog of databases (master.sqlite in the data folder lists them in its table sysdatabases),
// and a session: one client connection with its current database, variables, transaction state and
// the interpreter of T-SQL statements (procedural ones here, queries and DML translated by Gen).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SQLitePCL;

namespace SqlServerStandIn
{
    sealed class Catalog
    {
        public readonly string DataDir, MasterPath;

        public Catalog(string dataDir)
        {
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            MasterPath = Path.Combine(DataDir, "master.sqlite");
            using var c = Open(MasterPath);
            Run(c, "CREATE TABLE IF NOT EXISTS sysdatabases (name nvarchar(128) COLLATE NOCASE PRIMARY KEY, filename nvarchar(260) NOT NULL)");
            Run(c, "INSERT OR REPLACE INTO sysdatabases VALUES ('master', $p)", MasterPath);
            var gone = new List<string>();
            using (var cmd = new SqliteCommand("SELECT name, filename FROM sysdatabases", c))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) if (!File.Exists(r.GetString(1))) gone.Add(r.GetString(0));
            foreach (var name in gone) Run(c, "DELETE FROM sysdatabases WHERE name = $p", name);
        }

        public static SqliteConnection Open(string path)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder
            { DataSource = path, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false }.ToString());
            c.Open();
            Run(c, "PRAGMA busy_timeout = 30000");
            Run(c, "PRAGMA journal_mode = WAL");
            Run(c, "PRAGMA trusted_schema = ON");
            Conv.Register(c);
            return c;
        }

        static void Run(SqliteConnection c, string sql, string p = null)
        {
            using var cmd = new SqliteCommand(sql, c);
            if (p != null) cmd.Parameters.AddWithValue("$p", p);
            cmd.ExecuteNonQuery();
        }

        /// <summary>The registered name and SQLite file of a database, or null.</summary>
        public (string Name, string Path)? Find(string name)
        {
            using var c = Open(MasterPath);
            using var cmd = new SqliteCommand("SELECT name, filename FROM sysdatabases WHERE name = $p", c);
            cmd.Parameters.AddWithValue("$p", name);
            using var r = cmd.ExecuteReader();
            return r.Read() ? (r.GetString(0), r.GetString(1)) : null;
        }

        public void Register(string name, string path)
        {
            using var c = Open(MasterPath);
            using var cmd = new SqliteCommand("INSERT OR REPLACE INTO sysdatabases VALUES ($n, $p)", c);
            cmd.Parameters.AddWithValue("$n", name);
            cmd.Parameters.AddWithValue("$p", path);
            cmd.ExecuteNonQuery();
        }
    }

    sealed class Var { public SqlType Type; public object Value; }

    sealed class Frame
    {
        public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>();
        public string Proc = "", Text = "";
        public int Depth, ReturnStatus;
    }

    sealed class Result
    {
        public string[] Names;
        public SqlType[] Types;
        public readonly List<object[]> Rows = new List<object[]>();
    }

    /// <summary>An argument of a procedure call: by name or position, maybe OUTPUT.</summary>
    sealed class Arg
    {
        public string Name;
        public object Value;
        public SqlType Type;
        public bool Output, Default;
    }

    enum Flow { Next, Break, Continue, Return }

    sealed class Session : IDisposable
    {
        public sealed class Column { public string Name; public SqlType Type; public bool Identity; }

        static readonly ConcurrentDictionary<string, ProcedureStatementBody> ProcCache = new ConcurrentDictionary<string, ProcedureStatementBody>();
        static int lastSpid = 50;

        public readonly Catalog Cat;
        public readonly int Spid = System.Threading.Interlocked.Increment(ref lastSpid);
        public string Db, LoginDb;
        public SqliteConnection Conn;
        public TdsOut Out = new TdsOut();
        public int TranCount;
        public bool NoCount;
        long rowCount, identity, tranId;
        Frame liveFrame;

        public Session(Catalog cat, string db)
        {
            Cat = cat;
            var found = cat.Find(string.IsNullOrEmpty(db) ? "master" : db)
                ?? throw new SqlError(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.") { Class = 11 };
            Attach(found.Name, found.Path);
            LoginDb = Db;
        }

        /// <summary>A session on a database file that is being created (RESTORE runs its script there).</summary>
        Session(Catalog cat, string name, string path) { Cat = cat; Attach(name, path); LoginDb = name; }

        void Attach(string name, string path)
        {
            Conn?.Dispose();
            Conn = Catalog.Open(path);
            Db = name;
            Conn.CreateFunction("tsql_var", (string key) =>
                liveFrame != null && liveFrame.Vars.TryGetValue(key, out Var v) ? v.Value : null, false);
        }

        public void Dispose()
        {
            if (TranCount > 0) try { Rollback(); } catch (SqlError) { }
            Conn?.Dispose();
        }

        // ---- entry points used by the TDS layer ----

        public void Batch(string text)
        {
            var f = new Frame { Text = text };
            foreach (var batch in Parse(text).Batches) Run(batch.Statements, f);
        }

        public (int Status, List<Arg> Args) Rpc(string proc, List<Arg> args)
        {
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                return (0, ExecuteSql(args, 0));
            return CallProc(proc, args, 0);
        }

        /// <summary>A pooled connection is reused: roll back (unless told to keep the transaction), back to the login database.</summary>
        public void Reset(bool keepTransaction)
        {
            // Only the transaction, NOCOUNT and the current database are reset here, while SQL
            // Server's connection reset also restores the other SET options and drops the
            // session's temporary tables.
            if (TranCount > 0 && !keepTransaction) Rollback();
            NoCount = false;
            if (TranCount == 0 && !Db.Equals(LoginDb, StringComparison.OrdinalIgnoreCase)) Use(LoginDb, false);
        }

        public void Use(string name, bool announce = true)
        {
            // SQL Server allows USE inside an open transaction; this stub refuses it, because
            // switching databases replaces the SQLite connection that holds the transaction.
            if (TranCount > 0) throw SqlError.NotSupported("USE inside a transaction");
            var found = Cat.Find(name) ?? throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
            string old = Db;
            Attach(found.Name, found.Path);
            if (announce) Out.EnvChange(1, Db, old);
        }

        public void BeginTran()
        {
            if (TranCount == 0)
            {
                // BEGIN IMMEDIATE takes SQLite's write lock on the whole database file at BEGIN
                // TRANSACTION. A second session's writes then wait up to the 30-second busy
                // timeout or fail as error 1222, whereas SQL Server locks only the rows or pages a
                // statement touches.
                Exec("BEGIN IMMEDIATE", null);
                Out.EnvTran(8, ++tranId);
            }
            TranCount++;
        }

        public void Commit()
        {
            if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--TranCount > 0) return;
            Exec("COMMIT", null);
            Out.EnvTran(9, tranId);
        }

        public void Rollback()
        {
            if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0;
            if (raw.sqlite3_get_autocommit(Conn.Handle) == 0) Exec("ROLLBACK", null);
            Out.EnvTran(10, tranId);
        }

        // ---- statements ----

        static TSqlScript Parse(string text)
        {
            var script = new TSql160Parser(true).Parse(new StringReader(text), out IList<ParseError> errors);
            if (errors.Count > 0) throw new SqlError(102, errors[0].Message) { Line = errors[0].Line };
            return (TSqlScript)script;
        }

        Flow Run(IList<TSqlStatement> list, Frame f)
        {
            foreach (var st in list)
            {
                Flow r;
                try { r = Stmt(st, f); }
                catch (SqlError e) when (e.Line == 0) { e.Line = st.StartLine; e.Proc = f.Proc; throw; }
                if (r != Flow.Next) return r;
            }
            return Flow.Next;
        }

        void Done(Frame f, ushort curCmd, long count, bool counted)
        {
            Out.Done(f.Depth > 0 ? TdsOut.DoneInProc : TdsOut.DoneToken, (ushort)(counted && !NoCount ? TdsOut.DoneCount : 0), curCmd, count);
        }

        Flow Stmt(TSqlStatement st, Frame f)
        {
            var g = new Gen(this);
            switch (st)
            {
                case SelectStatement s:
                    // SELECT ... INTO is rejected here, while SQL Server creates the target table
                    // from the query.
                    if (s.Into != null) throw SqlError.NotSupported("SELECT INTO");
                    if (s.QueryExpression is QuerySpecification qs && qs.SelectElements.Any(e => e is SelectSetVariable))
                    {
                        AssignSelect(qs, f);
                        return Flow.Next;
                    }
                    string sql = g.Query(s.QueryExpression, true);
                    var result = Query(sql, f, g.StaticTypes);
                    rowCount = result.Rows.Count;
                    Out.Result(result);
                    Done(f, 0xC1, rowCount, true);
                    return Flow.Next;
                case InsertStatement i:
                    long before = raw.sqlite3_last_insert_rowid(Conn.Handle);
                    rowCount = Exec(g.Insert(i.InsertSpecification), f);
                    long after = raw.sqlite3_last_insert_rowid(Conn.Handle);
                    // Here @@IDENTITY takes any new SQLite rowid, so an insert into a table
                    // without an identity column also sets it, while SQL Server returns NULL when
                    // the statement affected no table with an identity column.
                    if (rowCount > 0 && after != before) identity = after;
                    Done(f, 0xC3, rowCount, true);
                    return Flow.Next;
                case UpdateStatement u:
                    rowCount = Exec(g.Update(u.UpdateSpecification), f);
                    Done(f, 0xC5, rowCount, true);
                    return Flow.Next;
                case DeleteStatement d:
                    rowCount = Exec(g.Delete(d.DeleteSpecification), f);
                    Done(f, 0xC4, rowCount, true);
                    return Flow.Next;
                case CreateTableStatement ct: Exec(g.CreateTable(ct), f); return Flow.Next;
                case CreateViewStatement cv: Exec(g.CreateView(cv), f); return Flow.Next;
                case AlterViewStatement or CreateOrAlterViewStatement:
                    var v = (ViewStatementBody)st;
                    Exec("DROP VIEW IF EXISTS " + g.Object(v.SchemaObjectName), f);
                    Exec(g.CreateView(v), f);
                    return Flow.Next;
                case CreateIndexStatement ci: Exec(g.CreateIndex(ci), f); return Flow.Next;
                case DropTableStatement or DropViewStatement:
                    var drop = (DropObjectsStatement)st;
                    foreach (var o in drop.Objects)
                        Exec("DROP " + (st is DropTableStatement ? "TABLE " : "VIEW ") + (drop.IsIfExists ? "IF EXISTS " : "") + g.Object(o), f);
                    return Flow.Next;
                case ProcedureStatementBody p:
                    // Procedures are kept as source text in an ordinary table __procs of the
                    // current database and parsed again when called, so a DROP TABLE or DELETE on
                    // __procs removes them, unlike SQL Server's catalog.
                    SaveProc(p, f.Text.Substring(p.StartOffset, p.FragmentLength), st is CreateProcedureStatement);
                    return Flow.Next;
                case DropProcedureStatement dp:
                    foreach (var o in dp.Objects)
                    {
                        string name = o.BaseIdentifier.Value;
                        if (LoadProc(name) == null && !dp.IsIfExists)
                            throw new SqlError(3701, $"Cannot drop the procedure '{name}', because it does not exist or you do not have permission.");
                        if (ProcTableExists()) Exec("DELETE FROM __procs WHERE name = " + Gen.Str(name), f);
                    }
                    return Flow.Next;
                case DeclareVariableStatement dv:
                    foreach (var e in dv.Declarations)
                    {
                        var type = SqlType.From(e.DataType, 1);
                        f.Vars[Gen.Key(e.VariableName.Value)] = new Var { Type = type, Value = e.Value == null ? null : Conv.To(type, Eval(e.Value, f)) };
                    }
                    return Flow.Next;
                case SetVariableStatement sv:
                    if (sv.CursorDefinition != null || sv.Identifier != null || sv.FunctionCallExists) throw SqlError.NotSupported("This SET form");
                    Assign(Lookup(sv.Variable.Name, f), sv.AssignmentKind, Eval(sv.Expression, f));
                    rowCount = 1;
                    return Flow.Next;
                case PredicateSetStatement ps:
                    // Only NOCOUNT is acted on; other options, such as ANSI_NULLS, are accepted
                    // and have no effect here, unlike SQL Server.
                    if ((ps.Options & SetOptions.NoCount) != 0) NoCount = ps.IsOn;
                    return Flow.Next;
                // Both are ignored here. SQL Server sends PRINT text to the client as a message
                // and rejects explicit values for an identity column unless IDENTITY_INSERT is ON.
                case SetIdentityInsertStatement or PrintStatement:
                    return Flow.Next;
                case IfStatement ifs:
                    if (Test(ifs.Predicate, f)) return Stmt(ifs.ThenStatement, f);
                    return ifs.ElseStatement != null ? Stmt(ifs.ElseStatement, f) : Flow.Next;
                case WhileStatement w:
                    while (Test(w.Predicate, f))
                    {
                        var r = Stmt(w.Statement, f);
                        if (r == Flow.Break) break;
                        if (r == Flow.Return) return r;
                    }
                    return Flow.Next;
                case BeginEndBlockStatement b: return Run(b.StatementList.Statements, f);
                case BreakStatement: return Flow.Break;
                case ContinueStatement: return Flow.Continue;
                case ReturnStatement ret:
                    f.ReturnStatus = ret.Expression == null ? 0 : (int)Conv.ToLong(Eval(ret.Expression, f));
                    return Flow.Return;
                case ExecuteStatement ex: Execute(ex, f); return Flow.Next;
                case UseStatement use: Use(use.DatabaseName.Value); return Flow.Next;
                case RestoreStatement rs: Restore(rs, f); return Flow.Next;
                case BeginTransactionStatement: BeginTran(); return Flow.Next;
                case CommitTransactionStatement: Commit(); return Flow.Next;
                case RollbackTransactionStatement: Rollback(); return Flow.Next;
                case RaiseErrorStatement re:
                    // Severity 10 or lower is dropped without output here, while SQL Server
                    // returns such a RAISERROR as an informational message. Higher severities
                    // become error 50000 with the class capped at 16, whereas SQL Server keeps the
                    // given severity.
                    long severity = Conv.ToLong(Eval(re.SecondParameter, f));
                    if (severity > 10)
                        throw new SqlError(50000, Conv.ToStr(Eval(re.FirstParameter, f))) { Class = (byte)Math.Min(severity, 16) };
                    return Flow.Next;
            }
            throw SqlError.NotSupported("The statement " + st.GetType().Name.Replace("Statement", "").ToUpperInvariant());
        }

        Var Lookup(string name, Frame f) =>
            f.Vars.TryGetValue(Gen.Key(name), out Var v) ? v : throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");

        static void Assign(Var v, AssignmentKind kind, object value)
        {
            value = kind switch
            {
                AssignmentKind.Equals => value,
                AssignmentKind.AddEquals => Conv.Add(v.Value, value),
                _ => throw SqlError.NotSupported("The assignment " + kind)
            };
            v.Value = Conv.To(v.Type, value);
        }

        /// <summary>SELECT @a = x, @b = y FROM ...: assigns row by row, so @s = @s + x accumulates.</summary>
        void AssignSelect(QuerySpecification qs, Frame f)
        {
            if (!qs.SelectElements.All(e => e is SelectSetVariable))
                throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            var sets = qs.SelectElements.Cast<SelectSetVariable>().ToList();
            var vars = sets.Select(s => Lookup(s.Variable.Name, f)).ToList();
            var g = new Gen(this) { LiveVars = new HashSet<string>(sets.Select(s => Gen.Key(s.Variable.Name))) };
            string sql = g.Spec(qs, false, sets.Select(s => s.Expression).ToList());
            long n = 0;
            var saved = liveFrame;
            liveFrame = f;
            try
            {
                Step(sql, f, (stmt, cols) =>
                {
                    for (int i = 0; i < sets.Count; i++) Assign(vars[i], sets[i].AssignmentKind, Value(stmt, i));
                    n++;
                });
            }
            finally { liveFrame = saved; }
            rowCount = n;
        }

        object Eval(ScalarExpression e, Frame f)
        {
            switch (e)
            {
                case StringLiteral s: return s.Value;
                case NullLiteral: return null;
                // Integer literals beyond the range of long become double here, while SQL Server
                // types such constants as decimal, so large values may lose precision.
                case IntegerLiteral i: return long.TryParse(i.Value, out long l) ? l : double.Parse(i.Value, Conv.Inv);
                case VariableReference v: return Lookup(v.Name, f).Value;
            }
            var r = Query("SELECT " + new Gen(this).Expr(e), f, null);
            return r.Rows[0][0];
        }

        bool Test(BooleanExpression b, Frame f) =>
            Conv.ToLong(Query("SELECT CASE WHEN " + new Gen(this).Bool(b) + " THEN 1 ELSE 0 END", f, null).Rows[0][0]) == 1;

        // ---- EXEC, procedures, dynamic SQL ----

        void Execute(ExecuteStatement ex, Frame f)
        {
            var spec = ex.ExecuteSpecification;
            if (spec.LinkedServer != null || spec.ExecuteContext != null) throw SqlError.NotSupported("This EXEC form");
            if (spec.ExecutableEntity is ExecutableStringList list)
            {
                string sql = string.Concat(list.Strings.Select(s => Conv.ToStr(Eval(s, f))));
                var df = new Frame { Text = sql, Depth = f.Depth, Proc = f.Proc };
                foreach (var batch in Parse(sql).Batches) Run(batch.Statements, df);
                return;
            }
            var pr = (ExecutableProcedureReference)spec.ExecutableEntity;
            if (pr.ProcedureReference.ProcedureReference == null) throw SqlError.NotSupported("EXEC of a procedure variable");
            string name = pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value;
            var args = pr.Parameters.Select(p => new Arg
            {
                Name = p.Variable?.Name,
                Output = p.IsOutput,
                Default = p.ParameterValue is DefaultLiteral,
                Value = p.ParameterValue is DefaultLiteral ? null : Eval(p.ParameterValue, f),
            }).ToList();
            int status = 0;
            List<Arg> outs;
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) outs = ExecuteSql(args, f.Depth);
            else (status, outs) = CallProc(name, args, f.Depth);
            for (int i = 0; i < args.Count; i++)
                if (args[i].Output && pr.Parameters[i].ParameterValue is VariableReference target)
                    Assign(Lookup(target.Name, f), AssignmentKind.Equals, outs[i].Value);
            if (spec.Variable != null) Assign(Lookup(spec.Variable.Name, f), AssignmentKind.Equals, (long)status);
        }

        /// <summary>sp_executesql: statement, parameter declarations, then the parameters by name.</summary>
        List<Arg> ExecuteSql(List<Arg> args, int depth)
        {
            if (args.Count == 0) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string sql = Conv.ToStr(args[0].Value) ?? "";
            var f = new Frame { Text = sql, Depth = depth + 1, Proc = "sp_executesql" };
            var named = args.Skip(2).ToList();
            if (args.Count > 1 && !string.IsNullOrWhiteSpace(Conv.ToStr(args[1].Value)))
            {
                var decl = (DeclareVariableStatement)Parse("DECLARE " + Conv.ToStr(args[1].Value)).Batches[0].Statements[0];
                for (int i = 0; i < decl.Declarations.Count; i++)
                {
                    var d = decl.Declarations[i];
                    var a = named.FirstOrDefault(x => x.Name != null && Gen.Key(x.Name) == Gen.Key(d.VariableName.Value))
                        ?? (i < named.Count && named[i].Name == null ? named[i] : null);
                    var type = SqlType.From(d.DataType, 1);
                    f.Vars[Gen.Key(d.VariableName.Value)] = new Var { Type = type, Value = a == null ? null : Conv.To(type, a.Value) };
                }
            }
            foreach (var batch in Parse(sql).Batches) Run(batch.Statements, f);
            foreach (var a in args.Skip(2))
                if (a.Output && a.Name != null && f.Vars.TryGetValue(Gen.Key(a.Name), out Var v)) a.Value = v.Value;
            return args;
        }

        (int, List<Arg>) CallProc(string name, List<Arg> args, int depth)
        {
            var proc = LoadProc(name) ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
            var pf = new Frame { Depth = depth + 1, Proc = name, Text = "" };
            var given = new Dictionary<ProcedureParameter, Arg>();
            int pos = 0;
            foreach (var a in args)
            {
                var p = a.Name == null
                    ? (pos < proc.Parameters.Count ? proc.Parameters[pos++] : throw new SqlError(8144, $"Procedure or function {name} has too many arguments specified."))
                    : proc.Parameters.FirstOrDefault(x => Gen.Key(x.VariableName.Value) == Gen.Key(a.Name))
                        ?? throw new SqlError(8145, $"{a.Name} is not a parameter for procedure {name}.");
                if (a.Output && p.Modifier != ParameterModifier.Output)
                    throw new SqlError(8162, $"The formal parameter \"{p.VariableName.Value}\" was not declared as an OUTPUT parameter, but the actual parameter passed in requested output.");
                given[p] = a;
            }
            foreach (var p in proc.Parameters)
            {
                var type = SqlType.From(p.DataType, 1);
                object value;
                if (given.TryGetValue(p, out Arg a) && !a.Default) value = a.Value;
                else if (p.Value != null) value = Eval(p.Value, pf);
                else if (a != null && a.Output) value = null;
                else throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{p.VariableName.Value}', which was not supplied.");
                pf.Vars[Gen.Key(p.VariableName.Value)] = new Var { Type = type, Value = Conv.To(type, value) };
            }
            bool noCount = NoCount;
            try { if (proc.StatementList != null) Run(proc.StatementList.Statements, pf); }
            finally { NoCount = noCount; }
            foreach (var kv in given)
                if (kv.Value.Output) kv.Value.Value = pf.Vars[Gen.Key(kv.Key.VariableName.Value)].Value;
            return (pf.ReturnStatus, args);
        }

        bool ProcTableExists() =>
            Query("SELECT count(*) FROM sqlite_master WHERE name = '__procs'", null, null).Rows[0][0] is long n && n > 0;

        void SaveProc(ProcedureStatementBody p, string text, bool create)
        {
            string name = p.ProcedureReference.Name.BaseIdentifier.Value;
            if (create && LoadProc(name) != null)
                throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
            Exec("CREATE TABLE IF NOT EXISTS __procs (name TEXT COLLATE NOCASE PRIMARY KEY, src TEXT NOT NULL)", null);
            Exec("INSERT OR REPLACE INTO __procs VALUES (" + Gen.Str(name) + ", " + Gen.Str(text) + ")", null);
        }

        ProcedureStatementBody LoadProc(string name)
        {
            if (!ProcTableExists()) return null;
            var rows = Query("SELECT src FROM __procs WHERE name = " + Gen.Str(name), null, null).Rows;
            if (rows.Count == 0) return null;
            return ProcCache.GetOrAdd((string)rows[0][0], src => (ProcedureStatementBody)Parse(src).Batches[0].Statements[0]);
        }

        // ---- RESTORE: the "backup" is a T-SQL script; the database file goes to the MOVE path of the data file ----

        void Restore(RestoreStatement r, Frame f)
        {
            if (r.Kind != RestoreStatementKind.Database || r.Devices.Count != 1) throw SqlError.NotSupported("This RESTORE form");
            string name = r.DatabaseName.Identifier?.Value ?? Conv.ToStr(Eval(r.DatabaseName.ValueExpression, f));
            string script = FilePath(Conv.ToStr(Eval(r.Devices[0].PhysicalDevice, f)));
            bool replace = r.Options.Any(o => o.OptionKind == RestoreOptionKind.Replace);
            var moves = r.Options.OfType<MoveRestoreOption>().Select(m => FilePath(Conv.ToStr(Eval(m.OSFileName, f)))).ToList();
            string path = moves.FirstOrDefault(m => !m.EndsWith(".ldf", StringComparison.OrdinalIgnoreCase))
                ?? Path.Combine(Cat.DataDir, name + ".sqlite");
            if (Cat.Find(name) != null && !replace) throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
            if (!File.Exists(script)) throw new SqlError(3201, $"Cannot open backup device '{script}'. Operating system error 2(The system cannot find the file specified.).");
            string text = File.ReadAllText(script);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            foreach (var suffix in new[] { "", "-wal", "-shm", "-journal" }) File.Delete(path + suffix);
            try
            {
                using var s = new Session(Cat, name, path);
                s.Out = new TdsOut();
                s.Batch(text);
            }
            catch (SqlError e)
            {
                foreach (var suffix in new[] { "", "-wal", "-shm", "-journal" }) File.Delete(path + suffix);
                throw new SqlError(3013, $"RESTORE DATABASE is terminating abnormally. Script {script}, line {e.Line}: {e.Message}");
            }
            Cat.Register(name, path);
        }

        static string FilePath(string p) => Path.GetFullPath((p ?? "").Replace('\\', '/'));

        // ---- running SQLite ----

        public List<Column> Columns(string table)
        {
            var r = Query("PRAGMA table_info(" + Gen.Id(table) + ")", null, null);
            if (r.Rows.Count == 0) throw new SqlError(208, $"Invalid object name '{table}'.");
            return r.Rows.Select(x => new Column
            {
                Name = (string)x[1],
                Type = SqlType.Parse(x[2] as string ?? ""),
                Identity = "INTEGER".Equals(x[2] as string, StringComparison.OrdinalIgnoreCase) && Conv.ToLong(x[5]) == 1
            }).ToList();
        }

        long Exec(string sql, Frame f)
        {
            Step(sql, f, (s, c) => { });
            return raw.sqlite3_changes(Conn.Handle);
        }

        Result Query(string sql, Frame f, Dictionary<string, SqlType> staticTypes)
        {
            var res = new Result();
            string[] decl = null;
            Step(sql, f, (stmt, n) =>
            {
                if (decl == null) decl = Header(res, stmt, n);
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = Value(stmt, i);
                res.Rows.Add(row);
            }, (stmt, n) => decl ??= Header(res, stmt, n));
            res.Types = res.Names.Select((name, i) =>
                decl[i] != null ? SqlType.Parse(decl[i]) :
                staticTypes != null && staticTypes.TryGetValue(name, out SqlType t) ? t : Infer(res.Rows, i)).ToArray();
            res.Names = res.Names.Select(x => x.StartsWith(Gen.NoName) ? "" : x).ToArray();
            return res;
        }

        static string[] Header(Result res, sqlite3_stmt stmt, int n)
        {
            res.Names = Enumerable.Range(0, n).Select(i => raw.sqlite3_column_name(stmt, i).utf8_to_string()).ToArray();
            return Enumerable.Range(0, n).Select(i => raw.sqlite3_column_decltype(stmt, i).utf8_to_string()).ToArray();
        }

        /// <summary>
        /// Result columns without a declared SQLite type get their type from the returned values:
        /// no non-NULL values give int, all longs give int or bigint by range, mixed numbers give
        /// float, all blobs give varbinary, and anything else gives nvarchar. SQL Server types a
        /// column from the query, not from the rows it returns.
        /// </summary>
        static SqlType Infer(List<object[]> rows, int i)
        {
            var kinds = rows.Select(r => r[i]).Where(v => v != null).Select(v => v.GetType()).Distinct().ToList();
            if (kinds.Count == 0) return SqlType.Int;
            if (kinds.All(k => k == typeof(long)))
                return rows.All(r => r[i] == null || (long)r[i] >= int.MinValue && (long)r[i] <= int.MaxValue) ? SqlType.Int : SqlType.BigInt;
            if (kinds.All(k => k == typeof(long) || k == typeof(double))) return SqlType.Float;
            if (kinds.All(k => k == typeof(byte[]))) return SqlType.VarBinary;
            return SqlType.NVarChar;
        }

        static object Value(sqlite3_stmt stmt, int i) => raw.sqlite3_column_type(stmt, i) switch
        {
            raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
            raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
            raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
            raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, i).ToArray(),
            _ => null
        };

        /// <summary>Prepares one SQLite statement, binds @v_ (variables) and @g_ (@@globals), steps through its rows.</summary>
        void Step(string sql, Frame f, Action<sqlite3_stmt, int> onRow, Action<sqlite3_stmt, int> onHeader = null)
        {
            var db = Conn.Handle;
            int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt);
            if (rc != raw.SQLITE_OK) throw Fail(raw.sqlite3_errmsg(db).utf8_to_string(), sql);
            using (stmt)
            {
                for (int i = 1; i <= raw.sqlite3_bind_parameter_count(stmt); i++)
                {
                    string p = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                    object v = p.StartsWith("@v_") ? (f != null && f.Vars.TryGetValue(p.Substring(3), out Var x) ? x.Value
                            : throw new SqlError(137, $"Must declare the scalar variable \"@{p.Substring(3)}\"."))
                        : Global(p.Substring(3));
                    _ = v switch
                    {
                        null => raw.sqlite3_bind_null(stmt, i),
                        long l => raw.sqlite3_bind_int64(stmt, i, l),
                        double d => raw.sqlite3_bind_double(stmt, i, d),
                        byte[] b => raw.sqlite3_bind_blob(stmt, i, b),
                        _ => raw.sqlite3_bind_text(stmt, i, Conv.ToStr(v)),
                    };
                }
                int n = raw.sqlite3_column_count(stmt);
                onHeader?.Invoke(stmt, n);
                while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW) onRow(stmt, n);
                if (rc != raw.SQLITE_DONE) throw Fail(raw.sqlite3_errmsg(db).utf8_to_string(), sql);
            }
        }

        object Global(string name) => name switch
        {
            "rowcount" => rowCount,
            "identity" => identity == 0 ? null : (object)identity,
            "trancount" => (long)TranCount,
            "error" => 0L,
            "spid" => (long)Spid,
            "servername" => "localhost",
            "version" => "Microsoft SQL Server stand-in (SQLite) 10.50.1600",
            _ => throw SqlError.NotSupported("@@" + name.ToUpperInvariant())
        };

        /// <summary>An SQLite error as the SQL Server error a caller would see.</summary>
        static SqlError Fail(string msg, string sql)
        {
            if (SqlError.Last != null && msg == SqlError.Last.Message) return SqlError.Last;
            string Tail(string prefix) => msg.Substring(msg.IndexOf(prefix) + prefix.Length).Trim();
            if (msg.Contains("no such table:")) return new SqlError(208, $"Invalid object name '{Tail("no such table:")}'.");
            if (msg.Contains("no such column:")) return new SqlError(207, $"Invalid column name '{Tail("no such column:")}'.");
            if (msg.Contains("UNIQUE constraint failed"))
                return new SqlError(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key ({Tail("failed:")}).");
            if (msg.Contains("NOT NULL constraint failed"))
                return new SqlError(515, $"Cannot insert the value NULL into column '{Tail("failed:")}'; column does not allow nulls. INSERT fails.");
            if (msg.Contains("already exists")) return new SqlError(2714, "There is already an object with that name in the database: " + msg);
            if (msg.Contains("database is locked")) return new SqlError(1222, "Lock request time out period exceeded.");
            if (msg.Contains("syntax error")) return new SqlError(102, "Incorrect syntax: " + msg);
            return new SqlError(50000, msg);
        }
    }
}
