// Stand-in for Microsoft SQL Server: one client connection, its requests run on one PostgreSQL connection.
using System.Buffers.Binary;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed class Session
{
    readonly Wire _w;
    NpgsqlConnection _pg;
    string _db, _loginDb;
    bool _mars, _inTran;
    long _tranId;

    public Session(Stream s) { _w = new Wire(s); }

    public void Run()
    {
        try
        {
            for (;;)
            {
                var (sid, type, status, data) = _w.Read();
                if ((status & 0x08) != 0) Reset();
                var o = new Out();
                try
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(data); continue;
                        case 0x10: Login(data); continue;
                        case 0x01: Batch(o, data); break;
                        case 0x03: Rpc(o, data); break;
                        case 0x0E: TransactionRequest(o, data); break;
                        case 0x06: o.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new NotSupportedException($"TDS packet type {type}");
                    }
                }
                catch (Exception e) when (e is NpgsqlException or NotSupportedException or InvalidOperationException or FormatException or InvalidCastException or OverflowException)
                {
                    // Every failure comes back as error 50000, severity 16, with PostgreSQL's
                    // message text, unlike SQL Server, which gives each kind of error its own
                    // number and wording.
                    o.Error(50000, 16, (e as PostgresException)?.MessageText ?? e.Message).Done(type == 0x03 ? 0xFE : 0xFD, 2, 0, 0);
                }
                _w.Write(sid, o.ToArray());
            }
        }
        finally { _pg?.Dispose(); }
    }

    void PreLogin(byte[] d)
    {
        for (int i = 0; d[i] != 0xFF; i += 5)
            if (d[i] == 4) _mars = d[BinaryPrimitives.ReadUInt16BigEndian(d.AsSpan(i + 1))] == 1;
        // VERSION 11.0.3128, ENCRYPTION not supported, INSTOPT, MARS
        var opts = new (int Token, byte[] Value)[] { (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { (byte)(_mars ? 1 : 0) }) };
        var o = new Out();
        int off = opts.Length * 5 + 1;
        foreach (var (token, value) in opts)
        {
            o.U8(token).U8(off >> 8).U8(off & 0xFF).U8(0).U8(value.Length);
            off += value.Length;
        }
        o.U8(0xFF);
        foreach (var (_, value) in opts) o.Bytes(value);
        _w.Write(0, o.ToArray());
    }

    void Login(byte[] d)
    {
        string Field(int at) => Encoding.Unicode.GetString(d, BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(at)), BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(at + 2)) * 2);
        // The password, which LOGIN7 hides by swapping the halves of each byte and then XOR 0xA5.
        string Password(int at) => Encoding.Unicode.GetString(d.AsSpan(BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(at)), BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(at + 2)) * 2)
            .ToArray().Select(b => (byte)((b ^ 0xA5) << 4 | (b ^ 0xA5) >> 4)).ToArray());
        var db = Field(68);
        _loginDb = _db = db.Length > 0 ? db : "master";
        var o = new Out();
        try
        {
            _pg = new NpgsqlConnection(Program.PgConnection);
            _pg.Open();
            // A SQL login (not integrated security, OptionFlags2 0x80) must match its password in sql_logins.
            using (var login = new NpgsqlCommand("select password from sql_logins where lower(name) = lower($1)", _pg) { Parameters = { new() { Value = Field(40) } } })
                if ((d[25] & 0x80) == 0 && login.ExecuteScalar() as string != Password(44))
                {
                    _w.Write(0, o.Error(18456, 14, $"Login failed for user '{Field(40)}'.").Done(0xFD, 2, 0, 0).ToArray());
                    return;
                }
            // A login that asks to change its password (OptionFlags3 0x01) gives the new one at ibChangePassword.
            if ((d[27] & 0x01) != 0)
                SetPassword(Field(40), Password(86));
            UseDatabase(_db);
        }
        catch (Exception e) when (e is NpgsqlException or InvalidOperationException)
        {
            _w.Write(0, o.Error(4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed. {e.Message}").Done(0xFD, 2, 0, 0).ToArray());
            return;
        }
        var version = new[] { d[7], d[6], d[5], d[4] };
        o.EnvChange(1, _db, "master").EnvChange(7, Out.Collation, Array.Empty<byte>())
         .Sized(0xAD, a => a.U8(1).Bytes(version).BVarchar("Microsoft SQL Server").Bytes(new byte[] { 11, 0, 0x0C, 0x38 }))
         .EnvChange(4, Wire.PacketSize.ToString(), Wire.PacketSize.ToString())
         .Done(0xFD, 0, 0, 0);
        _w.Write(0, o.ToArray());
        _w.Mars = _mars;
    }

    void SetPassword(string login, string password)
    {
        using var c = new NpgsqlCommand("update sql_logins set password = $2 where lower(name) = lower($1)", _pg)
            { Parameters = { new() { Value = login }, new() { Value = password } } };
        c.ExecuteNonQuery();
    }

    void UseDatabase(string db)
    {
        var schema = db.Trim('[', ']', '"').ToLowerInvariant();
        using (var check = new NpgsqlCommand("select count(*) from pg_namespace where nspname = $1", _pg) { Parameters = { new() { Value = schema } } })
            if ((long)check.ExecuteScalar() == 0) throw new InvalidOperationException($"Database '{db}' does not exist.");
        Exec($"set search_path to \"{schema.Replace("\"", "\"\"")}\", public");
        _db = db.Trim('[', ']', '"');
    }

    /// <summary>
    /// Only rolls back an open transaction and returns to the login database, unlike SQL Server's
    /// connection reset, which also drops temporary objects and restores session settings.
    /// </summary>
    void Reset()
    {
        if (_inTran) Exec("rollback");
        _inTran = false;
        if (_pg != null && _db != _loginDb) UseDatabase(_loginDb);
    }

    void Exec(string sql) { using var c = new NpgsqlCommand(sql, _pg); c.ExecuteNonQuery(); }

    void Batch(Out o, byte[] d)
    {
        var i = new In(d);
        i.SkipAllHeaders();
        var text = Encoding.Unicode.GetString(d, i.Pos, d.Length - i.Pos);
        // USE is taken only when it is the whole batch; unlike SQL Server, a USE mixed with other
        // statements is not handled here and goes to TSql.Rewrite with the rest.
        var use = Regex.Match(text, @"^\s*use\s+(\S+?)\s*;?\s*$", RegexOptions.IgnoreCase);
        if (use.Success)
        {
            var was = _db;
            UseDatabase(use.Groups[1].Value);
            o.EnvChange(1, _db, was).Done(0xFD, 0, 0, 0);
            return;
        }
        // Only the login name and new password are read, and the rest of the batch never runs;
        // unlike SQL Server, no permission or old-password check is made.
        var alter = Regex.Match(text, @"^\s*alter\s+login\s+\[?([^\]\s]+)\]?\s+with\s+password\s*=\s*N?'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
        if (alter.Success)
        {
            SetPassword(alter.Groups[1].Value, alter.Groups[2].Value.Replace("''", "'"));
            o.Done(0xFD, 0, 0, 0);
            return;
        }
        foreach (var (sql, _) in TSql.Rewrite(text))
        {
            Run(o, sql, null, text, 0xFD);
            if (Regex.IsMatch(sql, "^(begin|commit|rollback)$", RegexOptions.IgnoreCase)) _inTran = sql.Equals("begin", StringComparison.OrdinalIgnoreCase);
        }
        o.Finish(0xFD);
    }

    /// <summary>Runs one statement: its result sets, each ended by a DONE of the given token, or one DONE with its row count.</summary>
    void Run(Out o, string sql, IList<object> args, string original, int doneToken)
    {
        using var cmd = new NpgsqlCommand(sql, _pg);
        foreach (var a in args ?? Array.Empty<object>()) cmd.Parameters.Add(Arg(a));
        using var r = cmd.ExecuteReader();
        bool any = false;
        do
        {
            var rs = Read(r, original);
            if (rs == null) continue;
            Send(o, rs);
            o.Done(doneToken, 0x11, 0xC1, rs.Rows.Count);
            any = true;
        } while (r.NextResult());
        if (!any) o.Done(doneToken, r.RecordsAffected >= 0 ? 0x11 : 0x01, 0, r.RecordsAffected);
    }

    static NpgsqlParameter Arg(object v) => v switch
    {
        byte[] b => new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Bytea, Value = b },
        DBNull or null => new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = DBNull.Value },
        _ => new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = Literal(v) },
    };

    /// <summary>A parameter value as PostgreSQL reads it in text; the statement decides its type, as SQL Server converts it.</summary>
    static string Literal(object v) => v switch
    {
        bool b => b ? "1" : "0",
        DateTime t => t.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
        List<object[]> rows => "{" + string.Join(",", rows.Select(row => Quote("(" + string.Join(",", row.Select(x => x is DBNull ? "" : Quote(Literal(x)))) + ")"))) + "}",
        byte[] b => "\\x" + Convert.ToHexString(b),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString(),
    };

    static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

    sealed class Result { public Col[] Cols; public List<object[]> Rows = new(); public string[] PgTypes; }

    /// <summary>The current result of the reader, or null when it has no columns (or only void ones).</summary>
    static Result Read(NpgsqlDataReader r, string original)
    {
        if (r.FieldCount == 0) return null;
        var rs = new Result { Cols = new Col[r.FieldCount], PgTypes = new string[r.FieldCount] };
        System.Collections.ObjectModel.ReadOnlyCollection<Npgsql.Schema.NpgsqlDbColumn> schema = null;
        for (int c = 0; c < r.FieldCount; c++)
        {
            rs.PgTypes[c] = r.GetDataTypeName(c);
            var t = r.GetFieldType(c);
            rs.Cols[c] = new Col
            {
                Name = Spelling(r.GetName(c), original),
                Kind = t == typeof(short) ? (TinyInt((schema ??= r.GetColumnSchema())[c]) ? Kind.Int1 : Kind.Int2) : t == typeof(int) ? Kind.Int4 : t == typeof(long) ? Kind.Int8
                    : t == typeof(bool) ? Kind.Bit : t == typeof(decimal) ? Kind.Dec : t == typeof(double) ? Kind.Flt8
                    : t == typeof(float) ? Kind.Flt4 : t == typeof(DateTime) ? Kind.DateTime : t == typeof(byte[]) ? Kind.VarBinary
                    : t == typeof(Guid) ? Kind.Guid : Kind.NVarChar,
            };
            var size = Regex.Match(rs.PgTypes[c], @"\((\d+), *(\d+)\)");
            if (size.Success) (rs.Cols[c].Precision, rs.Cols[c].Scale) = (int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value));
        }
        if (rs.PgTypes.All(t => t == "void")) { while (r.Read()) { } return null; }
        while (r.Read())
        {
            var row = new object[r.FieldCount];
            for (int c = 0; c < row.Length; c++)
                row[c] = r.IsDBNull(c) ? DBNull.Value : rs.Cols[c].Kind == Kind.NVarChar && r.GetFieldType(c) != typeof(string) ? Convert.ToString(r.GetValue(c), CultureInfo.InvariantCulture) : r.GetValue(c);
            rs.Rows.Add(row);
        }
        for (int c = 0; c < rs.Cols.Length; c++)
            if (rs.Cols[c].Kind == Kind.Dec && !rs.PgTypes[c].Contains('('))
                rs.Cols[c].Scale = rs.Rows.Select(row => row[c] is decimal m ? (decimal.GetBits(m)[3] >> 16) & 0xFF : 0).DefaultIfEmpty(0).Max();
        return rs;
    }

    static readonly System.Collections.Concurrent.ConcurrentDictionary<(uint, short), bool> TinyInts = new();

    /// <summary>Whether a smallint result column is a table or view column of the domain tinyint (PostgreSQL
    /// reports a domain's base type; the catalog, asked on a connection of its own, tells).</summary>
    static bool TinyInt(Npgsql.Schema.NpgsqlDbColumn col)
    {
        return col.TableOID != 0 && TinyInts.GetOrAdd((col.TableOID, (short)col.ColumnAttributeNumber), key =>
        {
            using var pg = new NpgsqlConnection(Program.PgConnection);
            pg.Open();
            using var q = new NpgsqlCommand("select format_type(atttypid, null) from pg_attribute where attrelid = $1 and attnum = $2", pg)
                { Parameters = { new() { Value = (long)key.Item1 }, new() { Value = key.Item2 } } };
            return q.ExecuteScalar() as string == "tinyint";
        });
    }

    /// <summary>The spelling of a column name in the statement, else in db/*.sql, else PostgreSQL's.</summary>
    static string Spelling(string name, string original)
    {
        var m = Regex.Match(original ?? "", $@"(?<![\w@$]){Regex.Escape(name)}(?![\w$])", RegexOptions.IgnoreCase);
        return m.Success ? m.Value : Program.Spellings.GetValueOrDefault(name, name);
    }

    static void Send(Out o, Result rs)
    {
        o.U8(0x81).U16(rs.Cols.Length);
        foreach (var c in rs.Cols) { c.WriteInfo(o); o.BVarchar(c.Name); }
        foreach (var row in rs.Rows)
        {
            o.U8(0xD1);
            for (int c = 0; c < row.Length; c++) rs.Cols[c].WriteValue(o, row[c]);
        }
    }

    void Rpc(Out o, byte[] d)
    {
        var i = new In(d);
        i.SkipAllHeaders();
        while (!i.End)
        {
            int len = i.U16();
            string proc = len == 0xFFFF ? (i.U16() == 10 ? "sp_executesql" : "") : i.Ucs2(len);
            i.U16();
            var pars = new List<(string Name, bool Output, object Value)>();
            while (!i.End && d[i.Pos] != 0x80 && d[i.Pos] != 0xFF)
            {
                var name = i.BVarchar();
                bool output = (i.U8() & 1) != 0;
                pars.Add((name, output, i.Value()));
            }
            if (!i.End) i.Pos++;
            if (proc.Length == 0) throw new NotSupportedException("RPC by procedure id other than sp_executesql");
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) ExecuteSql(o, pars);
            else Procedure(o, proc, pars);
        }
    }

    void ExecuteSql(Out o, List<(string Name, bool Output, object Value)> pars)
    {
        var text = (string)pars[0].Value;
        var values = pars.Skip(2).ToList();
        foreach (var (sql, args) in TSql.Rewrite(text, values.Select(p => p.Name).ToList()))
            Run(o, sql, args.Select(k => values[k].Value).ToList(), text, 0xFF);
        o.U8(0x79).U32(0).Done(0xFE, 0, 0, 0);
    }

    void Procedure(Out o, string proc, List<(string Name, bool Output, object Value)> pars)
    {
        var sql = $"select * from {TSql.Name(proc)}({string.Join(", ", pars.Select((p, k) => $"\"{p.Name.TrimStart('@').ToLowerInvariant()}\" => ${k + 1}"))})";
        bool own = !_inTran;
        if (own) Exec("begin");
        try
        {
            Result rs;
            using (var cmd = new NpgsqlCommand(sql, _pg))
            {
                foreach (var p in pars) cmd.Parameters.Add(Arg(p.Value));
                using var r = cmd.ExecuteReader();
                rs = Read(r, null);
            }
            var outputs = pars.Where(p => p.Output).Select(p => p.Name.TrimStart('@').ToLowerInvariant()).ToList();
            int status = 0;
            var returns = new Out();
            bool outStyle = rs != null && rs.Cols.Select((c, k) => (c.Name.ToLowerInvariant(), rs.PgTypes[k]))
                .Any(c => outputs.Contains(c.Item1) || c.Item1 == "return_value" || c.Item2 == "refcursor");
            if (outStyle && rs.Rows.Count > 0)
            {
                var row = rs.Rows[0];
                for (int c = 0; c < rs.Cols.Length; c++)
                {
                    var name = rs.Cols[c].Name.ToLowerInvariant();
                    if (name == "return_value") status = Convert.ToInt32(row[c] is DBNull ? 0 : row[c]);
                    else if (rs.PgTypes[c] == "refcursor") Run(o, $"fetch all from \"{row[c]}\"", null, null, 0xFF);
                    int k = pars.FindIndex(p => p.Output && p.Name.TrimStart('@').Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (k < 0) continue;
                    returns.U8(0xAC).U16(k).BVarchar(pars[k].Name).U8(1);
                    rs.Cols[c].WriteInfo(returns);
                    rs.Cols[c].WriteValue(returns, row[c]);
                }
            }
            else if (rs != null)
            {
                Send(o, rs);
                o.Done(0xFF, 0x11, 0xC1, rs.Rows.Count);
            }
            if (own) Exec("commit");
            o.U8(0x79).U32(status).Bytes(returns.ToArray()).Done(0xFE, 0, 0, 0);
        }
        catch when (own)
        {
            Exec("rollback");
            throw;
        }
    }

    void TransactionRequest(Out o, byte[] d)
    {
        var i = new In(d);
        i.SkipAllHeaders();
        int type = i.U16();
        var none = Array.Empty<byte>();
        byte[] Descriptor() => BitConverter.GetBytes(_tranId);
        // The isolation-level byte of a begin request is skipped, so the transaction runs at the
        // session's default level, unlike SQL Server, which applies the requested level.
        if (type == 5) i.U8();
        var name = i.End ? "" : i.BVarchar();
        bool again = !i.End && (i.U8() & 1) != 0;
        switch (type)
        {
            case 5: // begin
                Exec("begin");
                _inTran = true;
                _tranId++;
                o.EnvChange(8, Descriptor(), none);
                break;
            case 7: // commit
            case 8: // rollback
                if (type == 8 && name.Length > 0) { Exec($"rollback to savepoint \"{name}\""); break; }
                Exec(type == 7 ? "commit" : "rollback");
                _inTran = false;
                o.EnvChange(type == 7 ? 9 : 10, none, Descriptor());
                if (again) { Exec("begin"); _inTran = true; _tranId++; o.EnvChange(8, Descriptor(), none); }
                break;
            case 9: // save
                Exec($"savepoint \"{name}\"");
                break;
            // Other transaction manager requests, such as the distributed-transaction ones SQL
            // Server accepts, fail here with an error.
            default: throw new NotSupportedException($"transaction request {type}");
        }
        o.Done(0xFD, 0, 0, 0);
    }
}
