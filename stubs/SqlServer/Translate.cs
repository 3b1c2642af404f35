// Part of the stand-in for Microsoft SQL Server (see Program.cs); not SQL Server.
// Writes SQLite SQL for the T-SQL queries, DML and DDL that ScriptDom parsed. String comparisons get
// COLLATE NOCASE (the databases are case-insensitive like Chinese_PRC_CI_AS), "+" becomes tsql_add,
// TOP becomes LIMIT, variables become SQLite parameters named @v_<name>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    sealed class Gen
    {
        public const string NoName = "__noname_";
        readonly Session session;
        /// <summary>Types known from the text of top-level select expressions (getdate, CAST, CONVERT).</summary>
        public readonly Dictionary<string, SqlType> StaticTypes = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Variables read through tsql_var() because a SELECT assigns them row by row.</summary>
        public HashSet<string> LiveVars;

        public Gen(Session s) { session = s; }

        public static string Key(string variable)
        {
            var sb = new StringBuilder();
            foreach (char c in variable.TrimStart('@').ToLowerInvariant())
                if (c < 128 && (char.IsLetterOrDigit(c) || c == '_')) sb.Append(c);
                else sb.Append("_x").Append(((int)c).ToString("x4"));
            return sb.ToString();
        }
        public static string Id(string name) => "`" + name.Replace("`", "``") + "`";
        public static string Str(string s) => "'" + s.Replace("'", "''") + "'";

        public string Object(SchemaObjectName n)
        {
            var db = n.DatabaseIdentifier?.Value;
            // References to another database or a linked server are refused here, while SQL Server
            // resolves three- and four-part names across databases and servers.
            if (n.ServerIdentifier != null || db != null && !db.Equals(session.Db, StringComparison.OrdinalIgnoreCase))
                throw SqlError.NotSupported("A reference to another database or server");
            string name = n.BaseIdentifier.Value;
            // Temporary tables named with # are refused here, while SQL Server creates and reads
            // them in tempdb.
            if (name.StartsWith("#")) throw SqlError.NotSupported("A temporary table");
            return Id(name);
        }

        // ---- queries ----

        public string Query(QueryExpression q, bool top = false)
        {
            switch (q)
            {
                case QuerySpecification s: return Spec(s, top);
                case QueryParenthesisExpression p when p.OrderByClause == null: return Query(p.QueryExpression, top);
                case BinaryQueryExpression b:
                    string op = b.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => "UNION", BinaryQueryExpressionType.Except => "EXCEPT",
                        _ => "INTERSECT"
                    };
                    return Member(b.FirstQueryExpression, top) + " " + op + (b.All ? " ALL " : " ") +
                        Member(b.SecondQueryExpression, false) + OrderBy(b.OrderByClause) + Offset(b);
            }
            throw SqlError.NotSupported("This query form");
        }

        string Member(QueryExpression q, bool top) =>
            q is QuerySpecification s && s.TopRowFilter == null && s.OrderByClause == null ? Spec(s, top)
            : "SELECT * FROM (" + Query(q, top) + ")";

        /// <summary>
        /// OFFSET ... FETCH paging and FOR XML/JSON are refused here, while SQL Server accepts
        /// both.
        /// </summary>
        static string Offset(QueryExpression q) =>
            q.OffsetClause != null || q.ForClause != null ? throw SqlError.NotSupported("OFFSET/FOR") : "";

        /// <summary>A SELECT; with exprs given, those replace the select list (used for SELECT @v = ...).</summary>
        public string Spec(QuerySpecification s, bool top, IList<ScalarExpression> exprs = null)
        {
            var sb = new StringBuilder("SELECT ");
            if (s.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            if (exprs != null) sb.Append(string.Join(", ", exprs.Select(Expr)));
            else sb.Append(string.Join(", ", s.SelectElements.Select((e, i) => Element(e, i, top))));
            if (s.FromClause != null) sb.Append(" FROM ").Append(string.Join(", ", s.FromClause.TableReferences.Select(Table)));
            if (s.WhereClause != null)
            {
                if (s.WhereClause.Cursor != null) throw SqlError.NotSupported("WHERE CURRENT OF");
                sb.Append(" WHERE ").Append(Bool(s.WhereClause.SearchCondition));
            }
            if (s.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification e ? Expr(e.Expression) : throw SqlError.NotSupported("This GROUP BY form"))));
            if (s.HavingClause != null) sb.Append(" HAVING ").Append(Bool(s.HavingClause.SearchCondition));
            sb.Append(OrderBy(s.OrderByClause)).Append(Offset(s));
            if (s.TopRowFilter != null)
            {
                if (s.TopRowFilter.Percent || s.TopRowFilter.WithTies) throw SqlError.NotSupported("TOP PERCENT/WITH TIES");
                sb.Append(" LIMIT ").Append(Expr(s.TopRowFilter.Expression));
            }
            return sb.ToString();
        }

        string Element(SelectElement e, int i, bool top)
        {
            switch (e)
            {
                case SelectStarExpression star:
                    return star.Qualifier == null ? "*" : string.Join(".", star.Qualifier.Identifiers.Select(x => Id(x.Value))) + ".*";
                case SelectScalarExpression sc:
                    string alias = sc.ColumnName?.Value;
                    string text = Expr(sc.Expression);
                    if (alias == null && sc.Expression is ColumnReferenceExpression) return text;
                    // An unnamed expression in the outer select list is given the name __noname_
                    // plus its position, for example __noname_2, while SQL Server returns such a
                    // column with an empty name.
                    alias ??= top ? NoName + i : null;
                    var st = StaticType(sc.Expression);
                    if (top && st != null) StaticTypes[alias] = st;
                    return alias == null ? text : text + " AS " + Id(alias);
                case SelectSetVariable:
                    throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            }
            throw SqlError.NotSupported("This select element");
        }

        static SqlType StaticType(ScalarExpression e) => e switch
        {
            ParenthesisExpression p => StaticType(p.Expression),
            FunctionCall f when f.FunctionName.Value.ToLowerInvariant() is "getdate" or "getutcdate" => SqlType.DateTime,
            ParameterlessCall { ParameterlessCallType: ParameterlessCallType.CurrentTimestamp } => SqlType.DateTime,
            CastCall c => SqlType.From(c.DataType, 30),
            ConvertCall c => SqlType.From(c.DataType, 30),
            _ => null
        };

        string OrderBy(OrderByClause o) => o == null ? "" : " ORDER BY " + string.Join(", ", o.OrderByElements.Select(x =>
            Expr(x.Expression) + " COLLATE NOCASE" + (x.SortOrder == SortOrder.Descending ? " DESC" : "")));

        string Table(TableReference t)
        {
            switch (t)
            {
                case NamedTableReference n:
                    return Object(n.SchemaObject) + (n.Alias != null ? " AS " + Id(n.Alias.Value) : "");
                case QueryDerivedTable d:
                    // A column list after a derived table's alias is refused here, while SQL
                    // Server accepts it to rename the columns.
                    if (d.Columns.Count > 0) throw SqlError.NotSupported("A column list on a derived table");
                    return "(" + Query(d.QueryExpression) + ")" + (d.Alias != null ? " AS " + Id(d.Alias.Value) : "");
                case QualifiedJoin j:
                    string kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => "INNER", QualifiedJoinType.LeftOuter => "LEFT OUTER",
                        QualifiedJoinType.RightOuter => "RIGHT OUTER", _ => "FULL OUTER"
                    };
                    return Table(j.FirstTableReference) + " " + kind + " JOIN " + Table(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
                case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return Table(u.FirstTableReference) + " CROSS JOIN " + Table(u.SecondTableReference);
                case JoinParenthesisTableReference p:
                    return "(" + Table(p.Join) + ")";
            }
            throw SqlError.NotSupported("This table source");
        }

        // ---- expressions ----

        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case ColumnReferenceExpression c:
                    if (c.ColumnType == ColumnType.Wildcard) return "*";
                    if (c.ColumnType != ColumnType.Regular) throw SqlError.NotSupported("This column reference");
                    return string.Join(".", c.MultiPartIdentifier.Identifiers.Skip(Math.Max(0, c.MultiPartIdentifier.Count - 2)).Select(x => Id(x.Value)));
                case StringLiteral s: return Str(s.Value);
                case NullLiteral: return "NULL";
                case MoneyLiteral m: return m.Value.TrimStart('$');
                case BinaryLiteral b: return "X'" + (b.Value.Length > 2 ? b.Value.Substring(2) : "") + "'";
                case IntegerLiteral or NumericLiteral or RealLiteral: return ((Literal)e).Value;
                case VariableReference v:
                    string key = Key(v.Name);
                    return LiveVars != null && LiveVars.Contains(key) ? "tsql_var('" + key + "')" : "@v_" + key;
                case GlobalVariableExpression g: return "@g_" + Key(g.Name);
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    return u.UnaryExpressionType switch
                    {
                        UnaryExpressionType.Negative => "(-" + Expr(u.Expression) + ")",
                        UnaryExpressionType.BitwiseNot => "(~" + Expr(u.Expression) + ")",
                        _ => Expr(u.Expression)
                    };
                case BinaryExpression b:
                    string l = Expr(b.FirstExpression), r = Expr(b.SecondExpression);
                    return b.BinaryExpressionType switch
                    {
                        BinaryExpressionType.Add => "tsql_add(" + l + ", " + r + ")",
                        BinaryExpressionType.Subtract => "(" + l + " - " + r + ")",
                        BinaryExpressionType.Multiply => "(" + l + " * " + r + ")",
                        BinaryExpressionType.Divide => "(" + l + " / " + r + ")",
                        BinaryExpressionType.Modulo => "(" + l + " % " + r + ")",
                        BinaryExpressionType.BitwiseAnd => "(" + l + " & " + r + ")",
                        BinaryExpressionType.BitwiseOr => "(" + l + " | " + r + ")",
                        _ => throw SqlError.NotSupported("The operator " + b.BinaryExpressionType)
                    };
                case FunctionCall f: return Function(f);
                case LeftFunctionCall lf: return "tsql_left(" + string.Join(", ", lf.Parameters.Select(Expr)) + ")";
                case RightFunctionCall rf: return "tsql_right(" + string.Join(", ", rf.Parameters.Select(Expr)) + ")";
                case CastCall c: return "tsql_convert(" + Str(SqlType.From(c.DataType, 30).Decl) + ", " + Expr(c.Parameter) + ")";
                case ConvertCall c:
                    return "tsql_convert(" + Str(SqlType.From(c.DataType, 30).Decl) + ", " + Expr(c.Parameter) +
                        (c.Style != null ? ", " + Expr(c.Style) : "") + ")";
                case SearchedCaseExpression sc:
                    return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case SimpleCaseExpression sc:
                    string input = Expr(sc.InputExpression);
                    return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN (" + input + " = " + Expr(w.WhenExpression) +
                        " COLLATE NOCASE) THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case CoalesceExpression co: return "coalesce(" + string.Join(", ", co.Expressions.Select(Expr)) + ")";
                case NullIfExpression n: return "nullif(" + Expr(n.FirstExpression) + ", " + Expr(n.SecondExpression) + ")";
                case IIfCall i: return "CASE WHEN " + Bool(i.Predicate) + " THEN " + Expr(i.ThenExpression) + " ELSE " + Expr(i.ElseExpression) + " END";
                case ScalarSubquery q: return "(" + Query(q.QueryExpression) + ")";
                case ParameterlessCall pc:
                    // Any niladic call other than CURRENT_TIMESTAMP gives the fixed text 'dbo'
                    // here, while SQL Server's CURRENT_USER, SESSION_USER, SYSTEM_USER and USER
                    // return the name of the caller.
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "tsql_getdate()" : "'dbo'";
            }
            throw SqlError.NotSupported("The expression " + e.GetType().Name);
        }

        /// <summary>
        /// Only the built-in functions listed here are known; any other, such as DATEADD or
        /// DATEDIFF, raises error 195 here, while SQL Server recognizes them.
        /// </summary>
        static readonly Dictionary<string, string> Functions = new Dictionary<string, string>
        {
            ["isnull"] = "ifnull", ["len"] = "tsql_len", ["charindex"] = "tsql_charindex", ["substring"] = "tsql_substring",
            ["replace"] = "tsql_replace", ["getdate"] = "tsql_getdate", ["getutcdate"] = "tsql_getdate",
            ["count"] = "count", ["sum"] = "sum", ["max"] = "max", ["min"] = "min", ["avg"] = "avg", ["abs"] = "abs",
            ["upper"] = "upper", ["lower"] = "lower", ["ltrim"] = "ltrim", ["rtrim"] = "rtrim", ["round"] = "round",
        };

        string Function(FunctionCall f)
        {
            string name = f.FunctionName.Value.ToLowerInvariant();
            // Window functions with OVER and calls on a target are refused here, while SQL Server
            // accepts both.
            if (f.CallTarget != null || f.OverClause != null) throw SqlError.NotSupported("The call " + name);
            if (name == "scope_identity") return "@g_identity";
            if (!Functions.TryGetValue(name, out string target))
                throw new SqlError(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name.");
            return target + "(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") +
                string.Join(", ", f.Parameters.Select(Expr)) + ")";
        }

        // ---- conditions ----

        public string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    string op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">",
                        BooleanComparisonType.LessThan => "<", BooleanComparisonType.GreaterThanOrEqualTo => ">=",
                        BooleanComparisonType.LessThanOrEqualTo => "<=", BooleanComparisonType.NotEqualToBrackets => "<>",
                        BooleanComparisonType.NotEqualToExclamation => "<>", BooleanComparisonType.NotLessThan => ">=",
                        BooleanComparisonType.NotGreaterThan => "<=",
                        _ => throw SqlError.NotSupported("The comparison " + c.ComparisonType)
                    };
                    // SQLite compares text with trailing spaces kept, so 'a' = 'a ' is false here
                    // and true in SQL Server, and NOCASE folds only ASCII letters, while a
                    // case-insensitive SQL Server collation also folds other letters.
                    return "(" + Expr(c.FirstExpression) + " " + op + " " + Expr(c.SecondExpression) + " COLLATE NOCASE)";
                case BooleanBinaryExpression bb:
                    return "(" + Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression) + ")";
                case BooleanNotExpression n: return "(NOT " + Bool(n.Expression) + ")";
                case BooleanParenthesisExpression p: return "(" + Bool(p.Expression) + ")";
                case BooleanIsNullExpression n: return "(" + Expr(n.Expression) + (n.IsNot ? " IS NOT NULL)" : " IS NULL)");
                case LikePredicate l:
                    return "(" + Expr(l.FirstExpression) + (l.NotDefined ? " NOT LIKE " : " LIKE ") + Expr(l.SecondExpression) +
                        (l.EscapeExpression != null ? " ESCAPE " + Expr(l.EscapeExpression) : "") + ")";
                case InPredicate i:
                    return "(" + Expr(i.Expression) + " COLLATE NOCASE" + (i.NotDefined ? " NOT IN (" : " IN (") +
                        (i.Subquery != null ? Query(i.Subquery.QueryExpression) : string.Join(", ", i.Values.Select(Expr))) + "))";
                case ExistsPredicate x: return "EXISTS (" + Query(x.Subquery.QueryExpression) + ")";
                case BooleanTernaryExpression t:
                    return "(" + Expr(t.FirstExpression) + " COLLATE NOCASE" + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT" : "") +
                        " BETWEEN " + Expr(t.SecondExpression) + " AND " + Expr(t.ThirdExpression) + ")";
            }
            throw SqlError.NotSupported("The condition " + b.GetType().Name);
        }

        // ---- data modification ----

        string Target(TableReference t) =>
            t is NamedTableReference n ? Object(n.SchemaObject) : throw SqlError.NotSupported("This target table");

        static string TargetName(TableReference t) => ((NamedTableReference)t).SchemaObject.BaseIdentifier.Value;

        /// <summary>Dates and bits are stored in one form whatever text the caller sent.</summary>
        string Store(List<Session.Column> cols, string column, string value)
        {
            var c = cols.FirstOrDefault(x => x.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
            return c != null && (c.Type.IsDate || c.Type.Name == "bit") ? "tsql_convert(" + Str(c.Type.Decl) + ", " + value + ")" : value;
        }

        public string Insert(InsertSpecification s)
        {
            if (s.TopRowFilter != null || s.OutputClause != null || s.OutputIntoClause != null) throw SqlError.NotSupported("This INSERT form");
            string table = Target(s.Target);
            var cols = session.Columns(TargetName(s.Target));
            var names = s.Columns.Count > 0 ? s.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList()
                : cols.Where(c => !c.Identity).Select(c => c.Name).ToList();
            string head = "INSERT INTO " + table + " (" + string.Join(", ", names.Select(Id)) + ") ";
            switch (s.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues: return "INSERT INTO " + table + " DEFAULT VALUES";
                case ValuesInsertSource v:
                    return head + "VALUES " + string.Join(", ", v.RowValues.Select(row =>
                    {
                        if (row.ColumnValues.Count != names.Count)
                            throw new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause, or the reverse.");
                        return "(" + string.Join(", ", row.ColumnValues.Select((x, i) =>
                            x is DefaultLiteral ? throw SqlError.NotSupported("DEFAULT in VALUES") : Store(cols, names[i], Expr(x)))) + ")";
                    }));
                case SelectInsertSource q: return head + Query(q.Select);
            }
            throw SqlError.NotSupported("This INSERT source");
        }

        public string Update(UpdateSpecification s)
        {
            if (s.TopRowFilter != null || s.OutputClause != null || s.OutputIntoClause != null) throw SqlError.NotSupported("This UPDATE form");
            var cols = session.Columns(TargetName(s.Target));
            var sets = s.SetClauses.Select(c =>
            {
                // SET @v = column in an UPDATE is refused here, as is every compound assignment
                // except +=; SQL Server accepts both.
                if (c is not AssignmentSetClause a || a.Column == null || a.Variable != null) throw SqlError.NotSupported("This SET clause");
                string col = a.Column.MultiPartIdentifier.Identifiers.Last().Value, value = Expr(a.NewValue);
                if (a.AssignmentKind == AssignmentKind.AddEquals) value = "tsql_add(" + Id(col) + ", " + value + ")";
                else if (a.AssignmentKind != AssignmentKind.Equals) throw SqlError.NotSupported("This SET clause");
                return Id(col) + " = " + Store(cols, col, value);
            });
            return "UPDATE " + Target(s.Target) + " SET " + string.Join(", ", sets) +
                (s.FromClause != null ? " FROM " + string.Join(", ", s.FromClause.TableReferences.Select(Table)) : "") +
                (s.WhereClause != null ? " WHERE " + Bool(s.WhereClause.SearchCondition) : "");
        }

        public string Delete(DeleteSpecification s)
        {
            // DELETE with a FROM join is refused here, while SQL Server accepts it.
            if (s.TopRowFilter != null || s.OutputClause != null || s.FromClause != null) throw SqlError.NotSupported("This DELETE form");
            return "DELETE FROM " + Target(s.Target) + (s.WhereClause != null ? " WHERE " + Bool(s.WhereClause.SearchCondition) : "");
        }

        // ---- definitions ----

        /// <summary>CREATE TABLE keeping each column's T-SQL type as its SQLite declared type; an identity
        /// column becomes INTEGER PRIMARY KEY AUTOINCREMENT (and a different primary key becomes UNIQUE).</summary>
        public string CreateTable(CreateTableStatement c)
        {
            if (c.Definition == null || c.SelectStatement != null) throw SqlError.NotSupported("This CREATE TABLE form");
            var parts = new List<string>();
            var pk = new List<string>();
            string identity = null;
            foreach (var cd in c.Definition.ColumnDefinitions)
            {
                if (cd.ComputedColumnExpression != null) throw SqlError.NotSupported("A computed column");
                string name = cd.ColumnIdentifier.Value;
                var type = SqlType.From(cd.DataType, 1);
                var sb = new StringBuilder(Id(name));
                // IDENTITY seed and increment are dropped, so numbering follows SQLite's
                // AUTOINCREMENT, while SQL Server starts at the seed and steps by the increment.
                if (cd.IdentityOptions != null) { identity = name; sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT"); }
                else sb.Append(' ').Append(type.Decl);
                if (type.IsString) sb.Append(" COLLATE NOCASE");
                // Constraints other than NULL/NOT NULL, UNIQUE, PRIMARY KEY and CHECK, such as
                // FOREIGN KEY, are skipped without error, so they are not enforced, while SQL
                // Server enforces them.
                foreach (var k in cd.Constraints)
                    switch (k)
                    {
                        case NullableConstraintDefinition n: if (!n.Nullable) sb.Append(" NOT NULL"); break;
                        case UniqueConstraintDefinition u: if (u.IsPrimaryKey) pk.Add(name); else sb.Append(" UNIQUE"); break;
                        case CheckConstraintDefinition ch: sb.Append(" CHECK (").Append(Bool(ch.CheckCondition)).Append(')'); break;
                    }
                if (cd.DefaultConstraint != null) sb.Append(" DEFAULT (").Append(Expr(cd.DefaultConstraint.Expression)).Append(')');
                parts.Add(sb.ToString());
            }
            foreach (var k in c.Definition.TableConstraints)
                switch (k)
                {
                    case UniqueConstraintDefinition u when u.IsPrimaryKey: pk.AddRange(u.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value)); break;
                    case UniqueConstraintDefinition u:
                        parts.Add("UNIQUE (" + string.Join(", ", u.Columns.Select(x => Id(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")"); break;
                    case CheckConstraintDefinition ch: parts.Add("CHECK (" + Bool(ch.CheckCondition) + ")"); break;
                }
            if (pk.Count > 0 && !(pk.Count == 1 && pk[0].Equals(identity, StringComparison.OrdinalIgnoreCase)))
                parts.Add((identity == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", pk.Select(Id)) + ")");
            return "CREATE TABLE " + Object(c.SchemaObjectName) + " (" + string.Join(", ", parts) + ")";
        }

        public string CreateView(ViewStatementBody v) =>
            "CREATE VIEW " + Object(v.SchemaObjectName) +
            (v.Columns.Count > 0 ? "(" + string.Join(", ", v.Columns.Select(x => Id(x.Value))) + ")" : "") +
            " AS " + Query(v.SelectStatement.QueryExpression);

        /// <summary>
        /// INCLUDE columns and a WHERE filter on the index are dropped, so a filtered unique index
        /// here enforces uniqueness over all rows, while SQL Server enforces it only over the rows
        /// that match the filter.
        /// </summary>
        public string CreateIndex(CreateIndexStatement i) =>
            "CREATE " + (i.Unique ? "UNIQUE " : "") + "INDEX " + Id(i.Name.Value) + " ON " + Object(i.OnName) + " (" +
            string.Join(", ", i.Columns.Select(x => Id(x.Column.MultiPartIdentifier.Identifiers.Last().Value) +
                (x.SortOrder == SortOrder.Descending ? " DESC" : ""))) + ")";
    }
}
