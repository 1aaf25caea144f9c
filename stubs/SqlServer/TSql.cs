// Stand-in for Microsoft SQL Server: rewrites the T-SQL the code sends into PostgreSQL, only as far as
// the project's SQL needs. A batch is split at ';' and where T-SQL starts a statement without one
// (INSERT, UPDATE, DELETE, DECLARE, SET outside an UPDATE, or a SELECT after a whole statement). Token by token:
//   [x] and "x"                     -> "x" in lower case (names ignore case, as in SQL Server)
//   srv.db.dbo.x, db.dbo.x, db..x   -> db.x (a database is a schema); dbo.x -> x (the search path)
//   SELECT [DISTINCT] TOP n ...     -> SELECT ... LIMIT n (at the end of that query or subquery)
//   ISNULL(                         -> coalesce(
//   DATEADD(part, n, d)             -> dateadd('part', n, d) (tsql.sql)
//   WITH (NOLOCK), (NOLOCK)         -> dropped
//   SCOPE_IDENTITY(), @@IDENTITY    -> lastval() as numeric(38,0)
//   CONVERT(type, x[, style])       -> CAST(x AS type), CAST(x AS type) with the type mapped;
//                                      CONVERT(varbinary, '0x..', 1) decodes the hex text
//   0x1234                          -> '\x1234'::bytea
//   UPDATE a SET a.c = v FROM T a [INNER] JOIN U b ON x [WHERE w]
//                                   -> UPDATE T a SET c = v FROM U b WHERE x AND (w)
//   EXEC p @a, @x = b               -> SELECT * FROM p(@a, "x" => b)
//   {call p(?, ?)} (ODBC escape)    -> SELECT * FROM p($1, $2)
//   BEGIN/COMMIT/ROLLBACK TRAN      -> BEGIN/COMMIT/ROLLBACK
//   OUTER APPLY (q) x               -> LEFT JOIN LATERAL (q) x ON true; CROSS APPLY -> CROSS JOIN LATERAL
//   COUNT(x)                        -> CAST(COUNT(x) AS int) (int, as in SQL Server; COUNT_BIG stays bigint)
//   SET NOCOUNT ON and other SET x ON|OFF -> dropped
//   @name (a parameter)             -> $n
// GETDATE(), LEN(), string + string and the like are PostgreSQL functions and operators in the public
// schema (stubs/SqlServer/tsql.sql), so they need no rewriting.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class TSql
{
    enum K { Ws, Word, Ident, Str, Num, Var, Punct }
    record Tok(K K, string S)
    {
        public string L => S.ToLowerInvariant();
        public bool Is(string s) => (K == K.Word || K == K.Punct) && string.Equals(S, s, StringComparison.OrdinalIgnoreCase);
        public bool Name => K is K.Word or K.Ident;
    }

    static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        for (int i = 0; i < s.Length;)
        {
            int j = i + 1;
            char c = s[i];
            K k;
            if (char.IsWhiteSpace(c)) { while (j < s.Length && char.IsWhiteSpace(s[j])) j++; k = K.Ws; }
            else if (c == '-' && At(s, i, "--")) { while (j < s.Length && s[j] != '\n') j++; k = K.Ws; }
            else if (c == '/' && At(s, i, "/*")) { j = s.IndexOf("*/", i + 2); j = j < 0 ? s.Length : j + 2; k = K.Ws; }
            else if (c == '\'' || (c is 'N' or 'n' && At(s, i + 1, "'")))
            {
                j = s.IndexOf('\'', i) + 1;
                while (true) { j = s.IndexOf('\'', j); if (j < 0) { j = s.Length; break; } j++; if (!At(s, j, "'")) break; j++; }
                k = K.Str;
            }
            else if (c == '[' || c == '"')
            {
                char end = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                for (; j < s.Length; j++)
                {
                    if (s[j] == end) { if (At(s, j + 1, end.ToString())) { sb.Append(end); j++; continue; } j++; break; }
                    sb.Append(s[j]);
                }
                r.Add(new Tok(K.Ident, "\"" + sb.ToString().ToLowerInvariant().Replace("\"", "\"\"") + "\""));
                i = j;
                continue;
            }
            else if (char.IsLetter(c) || c == '_' || c == '#') { while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '#' or '$')) j++; k = K.Word; }
            else if (char.IsDigit(c)) { while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '.')) j++; k = K.Num; }
            else if (c == '@') { while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '@' or '#' or '$')) j++; k = K.Var; }
            else k = K.Punct;
            r.Add(new Tok(k, s[i..j]));
            i = j;
        }
        return r;
    }

    static bool At(string s, int i, string what) => i + what.Length <= s.Length && string.CompareOrdinal(s, i, what, 0, what.Length) == 0;

    /// <summary>The index of the next token that is not white space, from i on.</summary>
    static int Nx(List<Tok> t, int i) { while (i < t.Count && t[i].K == K.Ws) i++; return i; }
    static bool IsAt(List<Tok> t, int i, params string[] words)
    {
        foreach (var w in words) { i = Nx(t, i); if (i >= t.Count || !t[i].Is(w)) return false; i++; }
        return true;
    }

    /// <summary>The index just past the ')' that closes the '(' at i.</summary>
    static int Close(List<Tok> t, int i)
    {
        for (int depth = 0; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")") && --depth == 0) return i + 1;
        }
        return t.Count;
    }

    /// <summary>The parameter names of a request and, per statement, which of them it uses.</summary>
    sealed class Args { public IList<string> Names; public List<int> Used = new(); public int Marks; }

    /// <summary>Splits a batch into PostgreSQL statements. The request's parameters (named as @name, any case,
    /// or ODBC's ? in order) become $1, $2, ... in each statement; Args gives their indexes in the request.</summary>
    public static List<(string Sql, List<int> Args)> Rewrite(string tsql, IList<string> parameters = null)
    {
        var result = new List<(string, List<int>)>();
        var args = new Args { Names = parameters };
        var t = Lex(tsql);
        int start = 0;
        for (int i = 0, depth = 0; i <= t.Count; i++)
        {
            if (i < t.Count && t[i].Is("(")) depth++;
            if (i < t.Count && t[i].Is(")")) depth--;
            bool semicolon = i < t.Count && t[i].Is(";") && depth == 0;
            if (i < t.Count && !semicolon && !(depth == 0 && Starts(t, start, i))) continue;
            args.Used = new();
            var st = Statement(t.GetRange(start, i - start), args);
            if (st.Trim().Length > 0) result.Add((st, args.Used));
            start = semicolon ? i + 1 : i;
        }
        return result;
    }

    /// <summary>Whether the word at i starts a new statement, T-SQL needing no ';' between statements.</summary>
    static bool Starts(List<Tok> t, int start, int i)
    {
        int f = Nx(t, start);
        if (f >= i || t[i].K != K.Word) return false;
        if (t[i].Is("insert") || t[i].Is("update") || t[i].Is("delete") || t[i].Is("declare")) return true;
        if (t[i].Is("set")) return !t[f].Is("update");
        if (!t[i].Is("select") || PrevIs(t, i, "union") || PrevIs(t, i, "all") || PrevIs(t, i, "except") || PrevIs(t, i, "intersect")) return false;
        // INSERT ... SELECT is one statement; INSERT ... VALUES (...) SELECT is two.
        return !t[f].Is("insert") || t.GetRange(f, i - f).Any(x => x.Is("values"));
    }

    /// <summary>A procedure's name as PostgreSQL calls its function.</summary>
    public static string Name(string name) => Join(Chains(Lex(name)));

    static string Join(List<Tok> t) => string.Concat(t.Select(x => x.S));

    static string Statement(List<Tok> t, Args parameters)
    {
        int f = Nx(t, 0);
        if (f >= t.Count) return "";
        var words = t.Where(x => x.K != K.Ws).ToList();
        if (t[f].Is("set") && words.Count == 3 && (words[2].Is("on") || words[2].Is("off"))) return "";
        if ((t[f].Is("begin") || t[f].Is("commit") || t[f].Is("rollback")) && (IsAt(t, f + 1, "tran") || IsAt(t, f + 1, "transaction")))
            return t[f].S;
        t = Chains(t);
        if (t[f].Is("update")) t = UpdateFrom(t, f);
        if (t[f].Is("{") && IsAt(t, f + 1, "call"))
        {
            t[Nx(t, f + 1)] = new Tok(K.Word, "select * from");
            t.RemoveAt(f);
            t.RemoveAll(x => x.Is("}"));
        }
        if (t[f].Is("exec") || t[f].Is("execute"))
        {
            int name = Nx(t, f + 1);
            while (name + 2 < t.Count && t[name + 1].Is(".")) name += 2;  // db.p
            int args = Nx(t, name + 1);
            for (int i = args; i < t.Count; i++)
                if (t[i].K == K.Var && IsAt(t, i + 1, "=") && (i == args || PrevIs(t, i, ",")))
                {
                    int eq = Nx(t, i + 1);
                    t[i] = new Tok(K.Ident, "\"" + t[i].L.TrimStart('@') + "\"");
                    t[eq] = new Tok(K.Punct, "=>");
                }
            t[f] = new Tok(K.Word, "select * from");
            t.Insert(name + 1, new Tok(K.Punct, "("));
            t.Add(new Tok(K.Punct, ")"));
        }
        var o = new List<Tok>();
        var limits = new Stack<(int Depth, string N)>();
        var onTrue = new HashSet<int>();
        var asInt = new HashSet<int>();
        int depth = 0;
        void Flush(int d) { while (limits.Count > 0 && limits.Peek().Depth >= d) o.Add(new Tok(K.Word, " limit " + limits.Pop().N)); }
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Is("(")) depth++;
            if (x.Is(")")) { Flush(depth); depth--; }
            if (x.Is("select"))
            {
                o.Add(x);
                int n = Nx(t, i + 1);
                if (n < t.Count && t[n].Is("distinct")) { o.Add(new Tok(K.Word, " distinct")); n = Nx(t, n + 1); }
                if (n < t.Count && t[n].Is("top"))
                {
                    int v = Nx(t, n + 1), e = t[v].Is("(") ? Close(t, v) : v + 1;
                    limits.Push((depth, Statement(t.GetRange(v, e - v), parameters)));
                    i = e - 1;
                }
                else i = n - 1;
                o.Add(new Tok(K.Ws, " "));
                continue;
            }
            if ((x.Is("with") && IsAt(t, i + 1, "(", "nolock", ")")) || (x.Is("(") && IsAt(t, i + 1, "nolock", ")")))
            {
                if (x.Is("(")) { depth--; i = Nx(t, Nx(t, i + 1) + 1); }
                else i = Nx(t, Nx(t, Nx(t, i + 1) + 1) + 1);
                continue;
            }
            if ((x.Is("outer") || x.Is("cross")) && IsAt(t, i + 1, "apply"))
            {
                o.Add(new Tok(K.Word, x.Is("outer") ? "left join lateral" : "cross join lateral"));
                i = Nx(t, i + 1);
                int alias = Nx(t, Close(t, Nx(t, i + 1)));
                if (alias < t.Count && t[alias].Is("as")) alias = Nx(t, alias + 1);
                if (x.Is("outer")) onTrue.Add(alias);
                continue;
            }
            if (x.Is("count") && IsAt(t, i + 1, "(")) { o.Add(new Tok(K.Word, "cast(")); asInt.Add(Close(t, Nx(t, i + 1)) - 1); }
            if (x.Is("isnull") && IsAt(t, i + 1, "(")) { o.Add(new Tok(K.Word, "coalesce")); continue; }
            if (x.Is("dateadd") && IsAt(t, i + 1, "("))
            {
                int part = Nx(t, Nx(t, i + 1) + 1);
                o.Add(new Tok(K.Word, $"dateadd('{t[part].L}'"));
                i = part;
                continue;
            }
            if (x.Is("scope_identity") && IsAt(t, i + 1, "(", ")") || x.K == K.Var && x.L == "@@identity")
            {
                o.Add(new Tok(K.Word, "lastval()::numeric(38,0)"));
                if (x.K == K.Word) i = Nx(t, Nx(t, i + 1) + 1);
                continue;
            }
            if ((x.Is("convert") || x.Is("cast")) && IsAt(t, i + 1, "("))
            {
                int open = Nx(t, i + 1), end = Close(t, open);
                var args = Split(t.GetRange(open + 1, end - open - 2), x.Is("convert") ? "," : "as");
                if (x.Is("cast")) args.Reverse();
                var type = MapType(Join(args[0]));
                var value = Statement(args[1], parameters);
                o.Add(new Tok(K.Word, type == "bytea" && args.Count > 2 && args[1].Any(a => a.K == K.Str)
                    ? $"decode(substr({value}, 3), 'hex')"
                    : $"cast({value} as {type})"));
                i = end - 1;
                continue;
            }
            if (x.K == K.Num && x.L.StartsWith("0x")) { o.Add(new Tok(K.Str, $"'\\x{x.S[2..]}'::bytea")); continue; }
            int p = parameters?.Names == null ? -1 : x.Is("?") ? parameters.Marks++
                : x.K == K.Var ? parameters.Names.Select(s => s.TrimStart('@')).ToList().FindIndex(s => string.Equals(s, x.S.TrimStart('@'), StringComparison.OrdinalIgnoreCase)) : -1;
            if (p >= 0)
            {
                if (!parameters.Used.Contains(p)) parameters.Used.Add(p);
                o.Add(new Tok(K.Var, "$" + (parameters.Used.IndexOf(p) + 1)));
                continue;
            }
            o.Add(x);
            if (onTrue.Contains(i)) o.Add(new Tok(K.Word, " on true"));
            if (asInt.Contains(i)) o.Add(new Tok(K.Word, " as int)"));
        }
        Flush(0);
        return Join(o);
    }

    /// <summary>The index of the word at depth 0 from i on, or -1.</summary>
    static int Top(List<Tok> t, int i, string word)
    {
        for (int depth = 0; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            if (t[i].Is(")")) depth--;
            if (depth == 0 && t[i].Is(word)) return i;
        }
        return -1;
    }

    /// <summary>T-SQL's UPDATE of a table named or aliased in its FROM clause of inner joins, as PostgreSQL's
    /// UPDATE of that table FROM the other tables, the join conditions joining the WHERE clause.</summary>
    static List<Tok> UpdateFrom(List<Tok> t, int f)
    {
        int target = Nx(t, f + 1), from = Top(t, target, "from"), where = from < 0 ? -1 : Top(t, from, "where");
        if (from < 0) return t;
        if (where < 0) where = t.Count;
        var tables = new List<List<Tok>> { new() };
        var on = new List<List<Tok>>();
        bool inOn = false;
        for (int i = from + 1, depth = 0; i < where; i++)
        {
            if (t[i].Is("(")) depth++;
            if (t[i].Is(")")) depth--;
            if (depth == 0 && t[i].Is("inner") && IsAt(t, i + 1, "join")) continue;
            if (depth == 0 && t[i].Is("join")) { tables.Add(new()); inOn = false; continue; }
            if (depth == 0 && t[i].Is("on")) { on.Add(new()); inOn = true; continue; }
            (inOn ? on[^1] : tables[^1]).Add(t[i]);
        }
        int own = tables.FindIndex(x => x.Any(y => y.Name && y.L == t[target].L));
        if (own < 0) return t;
        var o = new List<Tok>(t.GetRange(0, f + 1)) { new(K.Ws, " ") };
        o.AddRange(tables[own]);
        for (int i = target + 1; i < from; i++)
            if (t[i].L == t[target].L && IsAt(t, i + 1, ".") && IsAt(t, Nx(t, Nx(t, i + 1) + 1) + 1, "=")) i = Nx(t, i + 1);
            else o.Add(t[i]);
        tables.RemoveAt(own);
        if (where < t.Count) on.Add(t.GetRange(where, t.Count - where).Skip(1).Prepend(new(K.Punct, "(")).Append(new(K.Punct, ")")).ToList());
        for (int k = 0; k < tables.Count + on.Count; k++)
        {
            o.Add(new Tok(K.Word, k < tables.Count ? (k == 0 ? " from " : ", ") : k == tables.Count ? " where " : " and "));
            o.AddRange(k < tables.Count ? tables[k] : on[k - tables.Count]);
        }
        return o;
    }

    static bool PrevIs(List<Tok> t, int i, string s)
    {
        for (i--; i >= 0 && t[i].K == K.Ws; i--) { }
        return i >= 0 && t[i].Is(s);
    }

    /// <summary>Splits tokens at the top-level separator (a comma, or the word AS of a CAST).</summary>
    static List<List<Tok>> Split(List<Tok> t, string sep)
    {
        var r = new List<List<Tok>> { new() };
        int depth = 0;
        foreach (var x in t)
        {
            if (x.Is("(")) depth++;
            if (x.Is(")")) depth--;
            if (depth == 0 && x.Is(sep) && (sep == "," || r.Count == 1)) { r.Add(new()); continue; }
            r[^1].Add(x);
        }
        return r;
    }

    /// <summary>A T-SQL type name as PostgreSQL spells it.</summary>
    static string MapType(string type)
    {
        var s = Regex.Replace(type.Trim().ToLowerInvariant(), "\\s+", "");
        var m = Regex.Match(s, @"^(\w+)(\(.*\))?$");
        string name = m.Groups[1].Value, size = m.Groups[2].Value;
        return name switch
        {
            "varchar" or "nvarchar" or "char" or "nchar" or "sysname" => size is "" or "(max)" ? "text" : "varchar" + size,
            "text" or "ntext" => "text",
            "datetime" or "smalldatetime" or "datetime2" => "timestamp",
            "tinyint" => "smallint",
            "bit" => "boolean",
            "money" or "smallmoney" => "numeric(19,4)",
            "float" => "float8",
            "uniqueidentifier" => "uuid",
            "varbinary" or "binary" or "image" or "rowversion" or "timestamp" => "bytea",
            _ => s,
        };
    }

    /// <summary>Name chains: srv.db.schema.x -> db.x, db.schema.x and db..x -> db.x, dbo.x -> x.</summary>
    static List<Tok> Chains(List<Tok> t)
    {
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Name || (o.Count > 0 && o[^1].Is("."))) { o.Add(t[i]); continue; }
            var parts = new List<Tok> { t[i] };
            int j = i + 1;
            while (j < t.Count && t[j].Is("."))
            {
                if (j + 1 < t.Count && (t[j + 1].Name || t[j + 1].Is("*"))) { parts.Add(t[j + 1]); j += 2; }
                else if (j + 1 < t.Count && t[j + 1].Is(".")) { parts.Add(null); j++; }
                else break;
            }
            if (parts.Count == 4) parts = new() { parts[1], parts[3] };
            else if (parts.Count == 3) parts = new() { parts[0], parts[2] };
            else if (parts.Count == 2 && parts[0].L.Trim('"') == "dbo") parts = new() { parts[1] };
            for (int p = 0; p < parts.Count; p++)
            {
                if (p > 0) o.Add(new Tok(K.Punct, "."));
                o.Add(parts[p]);
            }
            i = j - 1;
        }
        return o;
    }
}
