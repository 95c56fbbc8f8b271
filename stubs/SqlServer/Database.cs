// A stand-in for SQL Server written for this project: one SQLite file per database. Rewrites the
// T-SQL the program sends into SQLite, runs it and writes the results as typed TDS tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

class Database : IDisposable
{
    public static string Folder;
    const RegexOptions I = RegexOptions.IgnoreCase;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly SqliteConnection conn;

    public Database(string file)
    {
        conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        conn.Open();
        conn.CreateFunction<double?, double?>("FLOOR", x => x == null ? null : Math.Floor(x.Value), true);
        raw.sqlite3_busy_timeout(conn.Handle, 15000);
        Run("PRAGMA journal_mode=WAL");
    }

    public void Dispose() => conn.Dispose();

    public static string FileOf(string name)
    {
        foreach (string f in Directory.GetFiles(Folder, "*.db"))
            if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) return f;
        return null;
    }

    public static string DateText(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    SqlError Failure()
    {
        string m = raw.sqlite3_errmsg(conn.Handle).utf8_to_string();
        // Only a missing table, a missing column and an already existing object get SQL Server's
        // numbers (208, 207, 2714). Every other SQLite failure becomes 50000 and keeps SQLite's
        // message text, whereas SQL Server raises its own specific number and wording.
        int n = m.StartsWith("no such table") ? 208 : m.StartsWith("no such column") ? 207 : m.Contains("already exists") ? 2714 : 50000;
        return new SqlError(n, m);
    }

    public void Run(string sql)
    {
        if (raw.sqlite3_exec(conn.Handle, sql) != 0) throw Failure();
    }

    /// <summary>Runs one request's SQL; writes each statement's result set and a DONE (or DONEINPROC) token.</summary>
    public void Execute(string sql, Dictionary<string, object> args, Tokens t, bool inProc)
    {
        byte done = inProc ? (byte)0xFF : (byte)0xFD;
        string q = sql.Trim().TrimEnd(';').Trim();
        Match m = Regex.Match(q, @"^create\s+database\s+\[?([^\]\s]+)\]?$", I);
        if (m.Success)
        {
            string name = m.Groups[1].Value;
            if (FileOf(name) != null)
                throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
            if (Path.GetFileName(name) != name || name.StartsWith(".")) throw new SqlError(50000, "Invalid database name '" + name + "'.");
            new Database(Path.Combine(Folder, name + ".db")).Dispose();
            t.Done(done, 1, 0, 0);
            return;
        }
        // Accepted and ignored: logins, owners, roles, collation and switching database.
        if (Regex.IsMatch(q, @"^(use\s|alter\s+database\s|create\s+login\s|set\s|(exec(ute)?\s+)?(master\.\.)?sp_(changedbowner|addsrvrolemember)\b)", I))
        {
            // Nothing changes here, so USE does not switch the database and no ENVCHANGE is sent,
            // unlike SQL Server, which moves the session to the named database and reports it.
            t.Done(done, 1, 0, 0);
            return;
        }
        string tail = Translate(q);
        while (tail.Trim().Length > 0)
        {
            if (raw.sqlite3_prepare_v2(conn.Handle, tail, out sqlite3_stmt st, out tail) != 0) throw Failure();
            using (st)
            {
                if (st == null || st.IsInvalid) continue;
                Bind(st, args);
                int n = raw.sqlite3_column_count(st);
                var rows = new List<object[]>();
                int rc;
                while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
                {
                    var row = new object[n];
                    for (int i = 0; i < n; i++) row[i] = Value(st, i);
                    rows.Add(row);
                }
                if (rc != raw.SQLITE_DONE) throw Failure();
                if (n > 0)
                {
                    WriteResult(st, q, rows, t);
                    t.Done(done, 0x11, 0xC1, rows.Count);
                }
                else if (Regex.IsMatch(raw.sqlite3_sql(st).utf8_to_string(), @"^\s*(insert|update|delete)\b", I))
                    t.Done(done, 0x11, 0xC3, raw.sqlite3_changes(conn.Handle));
                else t.Done(done, 1, 0, 0);
            }
        }
    }

    /// <summary>T-SQL to SQLite, for the shapes the program sends.</summary>
    public static string Translate(string q)
    {
        if (Regex.IsMatch(q, @"^create\s+table\b", I))
        {
            string t = Regex.Replace(q, @"(\[?\w+\]?)\s+\w+(\s*\([\d\s,]*\))?\s+identity\s*\([\d\s,]*\)(\s+not\s+null)?",
                "$1 INTEGER PRIMARY KEY AUTOINCREMENT", I);
            if (t != q) t = Regex.Replace(t, @",\s*primary\s+key\s*\([^)]*\)", "", I);
            // SQLite's NOCASE folds only the ASCII letters A to Z, whereas the Thai_CI_AS
            // collation reported to the client also ignores width and kana.
            q = Regex.Replace(t, @"\b(n?varchar|n?char|n?text)\b(\s*\(\s*(\d+|max)\s*\))?", "$0 COLLATE NOCASE", I);
        }
        q = Regex.Replace(q, @"^(\s*select\s+(distinct\s+)?)top\s*\(?\s*(\d+)\s*\)?(.*)$", "$1$4 LIMIT $3", I | RegexOptions.Singleline);
        q = Regex.Replace(q, @"\bISNULL\s*\(", "IFNULL(", I);
        q = Regex.Replace(q, @"\bSUBSTRING\s*\(", "substr(", I);
        q = Regex.Replace(q, @"\bAS\s+INT\s*\)", "AS INTEGER)", I);
        q = Regex.Replace(q, @"\bCONVERT\s*\(\s*n?varchar\s*\(\s*\d+\s*\)\s*,\s*([^,()]+?)\s*,\s*105\s*\)", "strftime('%d-%m-%Y', $1)", I);
        q = Regex.Replace(q, @"\bINFORMATION_SCHEMA\.(TABLES|VIEWS)\b", v =>
            "(SELECT 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME, " + (v.Groups[1].Value.ToUpperInvariant() == "TABLES"
                ? "CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM sqlite_master"
                  + " WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%')"
                : "sql AS VIEW_DEFINITION FROM sqlite_master WHERE type = 'view')"), I);
        return Regex.Replace(q, @"\bN'", "'");
    }

    static void Bind(sqlite3_stmt st, Dictionary<string, object> args)
    {
        for (int i = 1; i <= raw.sqlite3_bind_parameter_count(st); i++)
        {
            object v = null;
            string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
            if (args != null && name != null) args.TryGetValue(name, out v);
            if (v == null) raw.sqlite3_bind_null(st, i);
            else if (v is string s) raw.sqlite3_bind_text(st, i, s);
            else if (v is double || v is float) raw.sqlite3_bind_double(st, i, Convert.ToDouble(v));
            else raw.sqlite3_bind_int64(st, i, Convert.ToInt64(v));
        }
    }

    static object Value(sqlite3_stmt st, int i)
    {
        switch (raw.sqlite3_column_type(st, i))
        {
            case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(st, i);
            case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(st, i);
            case raw.SQLITE_NULL: return null;
            default: return raw.sqlite3_column_text(st, i).utf8_to_string();
        }
    }

    /// <summary>A result column's SQL Server type: N nvarchar, I int, L bigint, D decimal, F float, B bit, T datetime.</summary>
    record struct Col(char Kind, byte P = 0, byte S = 0);

    static Col TypeOf(string decl, List<object[]> rows, int i)
    {
        string d = (decl ?? "").ToLowerInvariant();
        // Whatever type an identity column was declared with in T-SQL, it comes back as
        // decimal(18,0) here, where SQL Server reports the declared type.
        if (d == "integer") return new Col('D', 18, 0); // identity columns
        if (d.Contains("char") || d.Contains("text")) return new Col('N');
        if (d.StartsWith("bigint")) return new Col('L');
        if (d.Contains("int")) return new Col('I');
        if (d.StartsWith("bit")) return new Col('B');
        if (d.StartsWith("decimal") || d.StartsWith("numeric"))
        {
            Match m = Regex.Match(d, @"\((\d+)\s*(,\s*(\d+))?");
            return new Col('D', m.Success ? byte.Parse(m.Groups[1].Value) : (byte)18, m.Groups[3].Success ? byte.Parse(m.Groups[3].Value) : (byte)0);
        }
        if (d.Contains("float") || d.Contains("real") || d.Contains("double")) return new Col('F');
        if (d.Contains("date") || d.Contains("time")) return new Col('T');
        bool text = false, real = false;
        long max = 0;
        foreach (object[] r in rows)
        {
            if (r[i] is string) text = true;
            else if (r[i] is double) real = true;
            else if (r[i] is long l) max = Math.Max(max, Math.Abs(l));
        }
        return new Col(text ? 'N' : real ? 'F' : max > int.MaxValue ? 'L' : 'I');
    }

    static void WriteResult(sqlite3_stmt st, string sql, List<object[]> rows, Tokens t)
    {
        int n = rows.Count > 0 ? rows[0].Length : raw.sqlite3_column_count(st);
        var cols = new Col[n];
        t.Write((byte)0x81);
        t.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            string decl = raw.sqlite3_column_decltype(st, i).utf8_to_string();
            string name = raw.sqlite3_column_name(st, i).utf8_to_string();
            // SQL Server leaves an expression without an alias unnamed.
            if (decl == null && !sql.Contains("[" + name + "]") && !Regex.IsMatch(sql, @"\bAS\s+" + Regex.Escape(name) + @"\b", I)) name = "";
            Col c = cols[i] = TypeOf(decl, rows, i);
            t.Write(0); t.Write((ushort)1);
            switch (c.Kind)
            {
                // Every text column is described as nvarchar of 8000 bytes with the fixed Thai
                // collation, whatever length, type or collation the table declared, unlike SQL
                // Server.
                case 'N': t.Write((byte)0xE7); t.Write((ushort)8000); t.Write(Session.Collation); break;
                case 'I': t.Write((byte)0x26); t.Write((byte)4); break;
                case 'L': t.Write((byte)0x26); t.Write((byte)8); break;
                case 'F': t.Write((byte)0x6D); t.Write((byte)8); break;
                case 'B': t.Write((byte)0x68); t.Write((byte)1); break;
                case 'T': t.Write((byte)0x6F); t.Write((byte)8); break;
                case 'D': t.Write((byte)0x6A); t.Write(DecimalLength(c.P)); t.Write(c.P); t.Write(c.S); break;
            }
            t.BVarChar(name);
        }
        foreach (object[] r in rows)
        {
            t.Write((byte)0xD1);
            for (int i = 0; i < n; i++) WriteValue(t, cols[i], r[i]);
        }
    }

    static byte DecimalLength(byte p) => (byte)(p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17);

    static double? Number(object v) =>
        v is long l ? l : v is double d ? d :
        v is string s && double.TryParse(s, NumberStyles.Float, Inv, out double x) ? x : null;

    static void WriteValue(Tokens t, Col c, object v)
    {
        double? num = Number(v);
        switch (c.Kind)
        {
            case 'N':
                if (v == null) { t.Write((ushort)0xFFFF); break; }
                string s = v is double dv ? dv.ToString("R", Inv) : Convert.ToString(v, Inv);
                // Values longer than 4000 characters are cut off here, whereas SQL Server returns
                // the whole value of an nvarchar(max) column.
                byte[] b = System.Text.Encoding.Unicode.GetBytes(s.Length > 4000 ? s.Substring(0, 4000) : s);
                t.Write((ushort)b.Length); t.Write(b);
                break;
            case 'I': case 'L': case 'F': case 'B':
                if (num == null) { t.Write((byte)0); break; }
                if (c.Kind == 'I') { t.Write((byte)4); t.Write((int)Math.Round(num.Value)); }
                else if (c.Kind == 'L') { t.Write((byte)8); t.Write(v is long lv ? lv : (long)Math.Round(num.Value)); }
                else if (c.Kind == 'F') { t.Write((byte)8); t.Write(num.Value); }
                else { t.Write((byte)1); t.Write((byte)(num.Value != 0 ? 1 : 0)); }
                break;
            case 'D':
                if (num == null) { t.Write((byte)0); break; }
                decimal m = v is long ml ? ml : v is string ms && decimal.TryParse(ms, NumberStyles.Float, Inv, out decimal md) ? md : (decimal)num.Value;
                m = decimal.Truncate(Math.Abs(Math.Round(m, c.S, MidpointRounding.AwayFromZero)) * (decimal)Math.Pow(10, c.S));
                int[] bits = decimal.GetBits(m);
                byte len = DecimalLength(c.P);
                t.Write(len); t.Write((byte)(num.Value < 0 ? 0 : 1));
                for (int k = 0; k < (len - 1) / 4; k++) t.Write(k < 3 ? bits[k] : 0);
                break;
            case 'T':
                if (!(v is string ds) || !DateTime.TryParse(ds, Inv, DateTimeStyles.None, out DateTime dt)) { t.Write((byte)0); break; }
                int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                t.Write((byte)8); t.Write(days); t.Write((uint)ticks);
                break;
        }
    }
}
