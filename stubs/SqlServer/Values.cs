// Part of the stand-in for Microsoft SQL Server (see Program.cs); not SQL Server.
// T-SQL types, T-SQL value conversions, and the T-SQL functions registered in every SQLite connection.
// Values live as SQLite keeps them: long, double, string, byte[] or null; datetime is the text
// "yyyy-MM-dd HH:mm:ss.fff" and bit is the long 0 or 1.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    sealed class SqlError : Exception
    {
        public readonly int Number;
        public byte Class = 16;
        public int Line;
        public string Proc = "";
        /// <summary>The last error raised on this thread, so one thrown inside an SQLite function keeps its number.</summary>
        [ThreadStatic] public static SqlError Last;
        public SqlError(int number, string message) : base(message) { Number = number; Last = this; }
        public static SqlError NotSupported(string what) =>
            new SqlError(40000, what + " is not supported by the SQL Server stand-in.");
    }

    /// <summary>A T-SQL data type: name in lower case, length (-1 = max, 0 = none), precision and scale.</summary>
    sealed class SqlType
    {
        public readonly string Name;
        public readonly int Length, Precision, Scale;
        public SqlType(string name, int length = 0, int precision = 0, int scale = 0)
        {
            Name = name; Length = length; Precision = precision; Scale = scale;
        }
        public static readonly SqlType Int = new SqlType("int"), BigInt = new SqlType("bigint"),
            Float = new SqlType("float"), Bit = new SqlType("bit"), DateTime = new SqlType("datetime"),
            NVarChar = new SqlType("nvarchar", -1), VarBinary = new SqlType("varbinary", -1);

        public bool IsString => Name is "char" or "varchar" or "text" or "nchar" or "nvarchar" or "ntext" or "sysname";
        public bool IsAnsi => Name is "char" or "varchar" or "text";
        public bool IsInteger => Name is "int" or "bigint" or "smallint" or "tinyint";
        public bool IsExact => Name is "decimal" or "numeric" or "money" or "smallmoney";
        public bool IsFloat => Name is "float" or "real";
        public bool IsDate => Name is "datetime" or "smalldatetime" or "date" or "datetime2";
        public bool IsBinary => Name is "binary" or "varbinary" or "image" or "timestamp";
        public int EffectiveScale => Name.EndsWith("money") ? 4 : Scale;

        public string Decl =>
            IsExact && Precision > 0 ? $"{Name}({Precision},{Scale})" :
            (IsString || IsBinary) && Length != 0 && Name is not ("text" or "ntext" or "image") ?
                $"{Name}({(Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture))})" : Name;

        /// <summary>Reads a declared type as SQLite reports it ("varchar(20)", "INTEGER", ...).</summary>
        public static SqlType Parse(string decl)
        {
            string d = decl.Trim().ToLowerInvariant();
            int p = d.IndexOf('(');
            string name = (p < 0 ? d : d.Substring(0, p)).Trim();
            int[] args = p < 0 ? new int[0] : d.Substring(p + 1).TrimEnd(')').Split(',')
                .Select(a => a.Trim() == "max" ? -1 : int.TryParse(a.Trim(), out int n) ? n : 0).ToArray();
            switch (name)
            {
                case "integer": return Int;
                case "blob": return VarBinary;
                case "sysname": return new SqlType("nvarchar", 128);
                case "decimal": case "numeric":
                    return new SqlType(name, 0, args.Length > 0 ? args[0] : 18, args.Length > 1 ? args[1] : 0);
            }
            var t = new SqlType(name, args.Length > 0 ? args[0] : 0);
            return t.IsString || t.IsInteger || t.IsExact || t.IsFloat || t.IsDate || t.IsBinary || name == "bit" ? t : NVarChar;
        }

        /// <summary>A type written in T-SQL; defaultLength applies to char types without one (1, or 30 in CAST).</summary>
        public static SqlType From(DataTypeReference r, int defaultLength)
        {
            if (r is SqlDataTypeReference s)
            {
                string name = s.SqlDataTypeOption.ToString().ToLowerInvariant();
                var args = s.Parameters.Select(l => l is MaxLiteral ? -1 : int.Parse(l.Value, CultureInfo.InvariantCulture)).ToArray();
                if (name is "decimal" or "numeric")
                    return new SqlType(name, 0, args.Length > 0 ? args[0] : 18, args.Length > 1 ? args[1] : 0);
                if (name is "float" && args.Length > 0 && args[0] <= 24) name = "real";
                var t = new SqlType(name, args.Length > 0 ? args[0] : 0);
                if ((t.IsString || t.IsBinary) && args.Length == 0 && name is not ("text" or "ntext" or "image"))
                    t = new SqlType(name, defaultLength);
                if (t.IsString || t.IsInteger || t.IsExact || t.IsFloat || t.IsDate || t.IsBinary || name == "bit") return t;
            }
            else if (r?.Name?.BaseIdentifier?.Value?.ToLowerInvariant() == "sysname")
                return new SqlType("nvarchar", 128);
            throw SqlError.NotSupported("The data type " + (r?.Name?.BaseIdentifier?.Value ?? "?"));
        }
    }

    static class Conv
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static Encoding Ansi => Encoding.GetEncoding(936);
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static object Norm(object v) => v is DBNull ? null : v;

        /// <summary>Converts a value to a T-SQL type as SQL Server's implicit conversion and CAST do.</summary>
        public static object To(SqlType t, object v)
        {
            v = Norm(v);
            if (v == null) return null;
            // Integers are not range-checked here. Converting 3000000000 to int just gives that
            // long, where SQL Server raises an arithmetic overflow error, and smallint and tinyint
            // likewise keep any value.
            if (t.IsInteger) return ToLong(v, t.Name);
            if (t.Name == "bit") return ToBit(v);
            if (t.IsFloat) return ToDouble(v, t.Name);
            // Exact types are held as a double rounded to the scale (4 for money and smallmoney),
            // so they are not exact as in SQL Server. The precision is never checked, where SQL
            // Server raises an arithmetic overflow error once the digits before the point exceed
            // precision minus scale.
            if (t.IsExact) return Math.Round(ToDouble(v, t.Name), t.EffectiveScale, MidpointRounding.AwayFromZero);
            // datetime keeps whole milliseconds here, while SQL Server rounds datetime to steps of
            // .000, .003 or .007 seconds.
            if (t.IsDate) return DateText(ToDate(v));
            if (t.IsBinary) return v is byte[] ? v : v is string s ? Ansi.GetBytes(s) : Ansi.GetBytes(ToStr(v));
            string str = ToStr(v);
            // char and nchar are only cut to the length, never padded with trailing spaces as SQL
            // Server pads fixed-length strings.
            return t.Length > 0 && str.Length > t.Length ? str.Substring(0, t.Length) : str;
        }

        static SqlError ConvFailed(object v, string type) =>
            new SqlError(245, $"Conversion failed when converting the varchar value '{ToStr(v)}' to data type {type}.");

        public static long ToLong(object v, string type = "int")
        {
            switch (Norm(v))
            {
                case long l: return l;
                case double d: return (long)Math.Truncate(d);
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out long r)) return r;
                    throw ConvFailed(v, type);
                case null: return 0;
                default: throw ConvFailed(v, type);
            }
        }

        public static double ToDouble(object v, string type = "float")
        {
            switch (Norm(v))
            {
                case long l: return l;
                case double d: return d;
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    if (double.TryParse(s, NumberStyles.Float, Inv, out double r)) return r;
                    throw ConvFailed(v, type);
                case null: return 0;
                default: throw ConvFailed(v, type);
            }
        }

        public static long ToBit(object v)
        {
            if (Norm(v) is string s)
            {
                s = s.Trim();
                if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1;
                if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0;
            }
            return ToDouble(v, "bit") != 0 ? 1 : 0;
        }

        public static string ToStr(object v)
        {
            switch (Norm(v))
            {
                case null: return null;
                case string s: return s;
                case long l: return l.ToString(Inv);
                case double d: return d.ToString("0.###############", Inv);
                case byte[] b: return Ansi.GetString(b);
                case DateTime dt: return DateText(dt);
                default: return System.Convert.ToString(v, Inv);
            }
        }

        public static string DateText(DateTime d) => d.ToString(DateFormat, Inv);

        static readonly string[] DateFormats = { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy/M/d H:mm:ss", "yyyy/M/d" };

        public static DateTime ToDate(object v)
        {
            switch (Norm(v))
            {
                case DateTime dt: return dt;
                case long l: return new DateTime(1900, 1, 1).AddDays(l);
                case double d: return new DateTime(1900, 1, 1).AddDays(d);
                case string s:
                    s = s.Trim();
                    if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out DateTime r)) return r;
                    foreach (var c in new[] { Inv, CultureInfo.GetCultureInfo("en-US"), CultureInfo.GetCultureInfo("zh-CN") })
                        if (DateTime.TryParse(s, c, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
                    break;
            }
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        /// <summary>CONVERT(type, value, style) and CAST(value AS type); the style matters for dates as text.</summary>
        public static object Convert(string typeDecl, object value, object style)
        {
            var t = SqlType.Parse(typeDecl);
            value = Norm(value);
            if (value is string s && t.IsString && Norm(style) != null &&
                DateTime.TryParseExact(s.Trim(), DateFormat, Inv, DateTimeStyles.None, out DateTime d))
            {
                // Style 126 gives a space before the time here, where SQL Server writes a T. A
                // style not in this table, valid in SQL Server or not, falls back to the stored
                // format. With no style, datetime text stays in the stored format rather than SQL
                // Server's default month-name style.
                string f = ToLong(style) switch
                {
                    20 or 120 => "yyyy-MM-dd HH:mm:ss", 21 or 121 or 126 => "yyyy-MM-dd HH:mm:ss.fff", 23 => "yyyy-MM-dd",
                    102 => "yyyy.MM.dd", 111 => "yyyy/MM/dd", 112 => "yyyyMMdd", 8 or 108 => "HH:mm:ss",
                    101 => "MM/dd/yyyy", 103 => "dd/MM/yyyy", _ => DateFormat
                };
                value = d.ToString(f, Inv);
            }
            return To(t, value);
        }

        /// <summary>T-SQL "+": concatenates strings, adds numbers, converts a string operand to the other's number type.</summary>
        public static object Add(object a, object b)
        {
            a = Norm(a); b = Norm(b);
            if (a == null || b == null) return null;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
            if (a is string) a = b is long ? ToLong(a) : ToDouble(a);
            if (b is string) b = a is long ? ToLong(b) : ToDouble(b);
            if (a is long x && b is long y) return x + y;
            return ToDouble(a) + ToDouble(b);
        }

        static object Str1(object v, Func<string, object> f) { var s = ToStr(Norm(v)); return s == null ? null : f(s); }

        /// <summary>Registers the T-SQL functions that the translated statements call.</summary>
        public static void Register(SqliteConnection c)
        {
            c.CreateFunction("tsql_add", (object a, object b) => Add(a, b), true);
            c.CreateFunction("tsql_getdate", () => (object)DateText(System.DateTime.Now), false);
            c.CreateFunction("tsql_len", (object s) => Str1(s, x => (object)(long)x.TrimEnd(' ').Length), true);
            c.CreateFunction("tsql_left", (object s, object n) => Str1(s, x =>
                Norm(n) == null ? null : x.Substring(0, (int)Math.Min(x.Length, Len(n, "left")))), true);
            c.CreateFunction("tsql_right", (object s, object n) => Str1(s, x =>
                Norm(n) == null ? null : x.Substring(x.Length - (int)Math.Min(x.Length, Len(n, "right")))), true);
            c.CreateFunction("tsql_charindex", (object[] a) =>
            {
                string find = ToStr(a[0]), s = ToStr(a[1]);
                if (find == null || s == null) return null;
                int start = a.Length > 2 && Norm(a[2]) != null ? (int)Math.Max(1, ToLong(a[2])) : 1;
                if (find.Length == 0 || start > s.Length) return 0L;
                return (object)(long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            }, true);
            c.CreateFunction("tsql_substring", (object s, object start, object len) => Str1(s, x =>
            {
                if (Norm(start) == null || Norm(len) == null) return null;
                long from = ToLong(start), to = from + Len(len, "substring");
                from = Math.Max(from, 1); to = Math.Min(to, x.Length + 1);
                return to <= from ? "" : x.Substring((int)from - 1, (int)(to - from));
            }), true);
            c.CreateFunction("tsql_replace", (object s, object a, object b) => Str1(s, x =>
            {
                string find = ToStr(a), with = ToStr(b);
                if (find == null || with == null) return null;
                return find.Length == 0 ? x : x.Replace(find, with, StringComparison.OrdinalIgnoreCase);
            }), true);
            c.CreateFunction("tsql_convert", (object[] a) => Convert(ToStr(a[0]), a[1], a.Length > 2 ? a[2] : null), true);
        }

        static long Len(object n, string fn)
        {
            long l = ToLong(n);
            if (l < 0) throw new SqlError(537, $"Invalid length parameter passed to the {fn} function.");
            return l;
        }
    }
}
