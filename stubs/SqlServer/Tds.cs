// Stand-in for Microsoft SQL Server: the TDS wire ([MS-TDS] packets, [MC-SMP] for MARS), the
// token writer and the reader of RPC parameter values.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>TDS messages over TCP; after a MARS login each TDS packet rides in an SMP DATA packet.</summary>
sealed class Wire
{
    /// <summary>
    /// Responses are always cut into packets of this size, whereas SQL Server uses the packet size
    /// agreed at login.
    /// </summary>
    public const int PacketSize = 4096;
    readonly Stream _s;
    public bool Mars;
    byte _packetId;
    sealed class Smp { public uint SeqIn, SeqOut; public MemoryStream Msg = new(); public byte Type, Status; }
    readonly Dictionary<ushort, Smp> _sessions = new() { [0] = new Smp() };

    public Wire(Stream s) { _s = s; }

    byte[] ReadExact(int n)
    {
        var b = new byte[n];
        for (int got = 0; got < n;)
        {
            int r = _s.Read(b, got, n - got);
            if (r <= 0) throw new EndOfStreamException();
            got += r;
        }
        return b;
    }

    /// <summary>Reads one whole message: (SMP session, packet type, status of its first packet, payload).</summary>
    public (ushort Sid, byte Type, byte Status, byte[] Data) Read()
    {
        for (;;)
        {
            ushort sid = 0;
            byte[] packet;
            if (Mars)
            {
                var h = ReadExact(16);
                sid = BinaryPrimitives.ReadUInt16LittleEndian(h.AsSpan(2));
                int len = (int)BinaryPrimitives.ReadUInt32LittleEndian(h.AsSpan(4));
                packet = ReadExact(len - 16);
                if (h[1] == 1) { _sessions[sid] = new Smp(); continue; }      // SYN
                if (h[1] != 8) { if (h[1] == 4) _sessions.Remove(sid); continue; } // ACK, FIN
                var st = _sessions[sid];
                st.SeqIn = BinaryPrimitives.ReadUInt32LittleEndian(h.AsSpan(8));
                SendSmp(sid, 2, st, Array.Empty<byte>(), 0, 0);                 // ACK: widen the window
            }
            else
            {
                var h = ReadExact(8);
                packet = h.Concat(ReadExact(BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)) - 8)).ToArray();
            }
            var s = _sessions[sid];
            if (s.Msg.Length == 0) { s.Type = packet[0]; s.Status = packet[1]; }
            s.Msg.Write(packet, 8, packet.Length - 8);
            if ((packet[1] & 1) == 0) continue;
            var data = s.Msg.ToArray();
            s.Msg.SetLength(0);
            return (sid, s.Type, s.Status, data);
        }
    }

    void SendSmp(ushort sid, byte flags, Smp st, byte[] b, int off, int n)
    {
        var h = new byte[16];
        h[0] = 0x53; h[1] = flags;
        BinaryPrimitives.WriteUInt16LittleEndian(h.AsSpan(2), sid);
        BinaryPrimitives.WriteUInt32LittleEndian(h.AsSpan(4), (uint)(16 + n));
        BinaryPrimitives.WriteUInt32LittleEndian(h.AsSpan(8), flags == 8 ? ++st.SeqOut : st.SeqOut);
        BinaryPrimitives.WriteUInt32LittleEndian(h.AsSpan(12), st.SeqIn + 4);
        _s.Write(h);
        _s.Write(b, off, n);
    }

    /// <summary>Writes a server response (type 4) split into packets.</summary>
    public void Write(ushort sid, byte[] data)
    {
        for (int off = 0; ;)
        {
            int n = Math.Min(PacketSize - 8, data.Length - off);
            bool last = off + n == data.Length;
            var p = new byte[8 + n];
            // Header bytes 4 and 5 (the SPID) stay zero here, whereas SQL Server puts the
            // session's process id there.
            p[0] = 4; p[1] = (byte)(last ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)p.Length);
            p[6] = ++_packetId;
            Array.Copy(data, off, p, 8, n);
            if (Mars && _sessions.TryGetValue(sid, out var st)) SendSmp(sid, 8, st, p, 0, p.Length);
            else _s.Write(p);
            off += n;
            if (last) break;
        }
        _s.Flush();
    }
}

/// <summary>Builds a token stream.</summary>
sealed class Out
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream _m = new();
    int _lastDone = -1;
    public byte[] ToArray() => _m.ToArray();
    public Out U8(int v) { _m.WriteByte((byte)v); return this; }
    public Out U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); _m.Write(b); return this; }
    public Out U32(long v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, (uint)v); _m.Write(b); return this; }
    public Out U64(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); _m.Write(b); return this; }
    public Out Bytes(byte[] b) { _m.Write(b); return this; }
    public Out BVarchar(string s) => U8(s.Length).Bytes(Encoding.Unicode.GetBytes(s));
    public Out UsVarchar(string s) => U16(s.Length).Bytes(Encoding.Unicode.GetBytes(s));

    /// <summary>A token with a 2-byte length before its body.</summary>
    public Out Sized(int token, Action<Out> body)
    {
        var o = new Out(); body(o); var b = o.ToArray();
        return U8(token).U16(b.Length).Bytes(b);
    }

    public Out EnvChange(int type, string now, string was) => Sized(0xE3, o => o.U8(type).BVarchar(now).BVarchar(was));
    public Out EnvChange(int type, byte[] now, byte[] was) => Sized(0xE3, o => o.U8(type).U8(now.Length).Bytes(now).U8(was.Length).Bytes(was));

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); status 1 more, 2 error, 0x10 count, 0x20 attention.</summary>
    public Out Done(int token, int status, int curCmd, long count)
    {
        _lastDone = (int)_m.Length + 1;
        return U8(token).U16(status).U16(curCmd).U64((ulong)Math.Max(count, 0));
    }

    /// <summary>Marks the last DONE as the final one, or adds one.</summary>
    public void Finish(int token)
    {
        if (_lastDone < 0) Done(token, 0, 0, 0);
        else _m.GetBuffer()[_lastDone] &= 0xFE;
    }

    public Out Error(int number, int cls, string msg) =>
        Sized(0xAA, o => o.U32(number).U8(1).U8(cls).UsVarchar(msg).BVarchar("SQLSTANDIN").BVarchar("").U32(1));
}

/// <summary>The SQL Server types results are sent in.</summary>
enum Kind { Int1, Int2, Int4, Int8, Bit, Dec, Flt4, Flt8, DateTime, NVarChar, VarBinary, Guid }

sealed class Col
{
    public string Name; public Kind Kind; public int Precision = 38, Scale;

    public void WriteInfo(Out o)
    {
        // Every column is declared nullable with user type 0, whatever the source allows, whereas
        // SQL Server reports each column's real nullability.
        o.U32(0).U16(1); // user type, flags: nullable
        switch (Kind)
        {
            case Kind.Int1: o.U8(0x26).U8(1); break;
            case Kind.Int2: o.U8(0x26).U8(2); break;
            case Kind.Int4: o.U8(0x26).U8(4); break;
            case Kind.Int8: o.U8(0x26).U8(8); break;
            case Kind.Bit: o.U8(0x68).U8(1); break;
            case Kind.Dec: o.U8(0x6A).U8(17).U8(Precision).U8(Scale); break;
            case Kind.Flt4: o.U8(0x6D).U8(4); break;
            case Kind.Flt8: o.U8(0x6D).U8(8); break;
            case Kind.DateTime: o.U8(0x6F).U8(8); break;
            // Every string column goes out as nvarchar(max) with a fixed collation, and every
            // binary column as varbinary(max), both as PLP. SQL Server instead sends each column's
            // declared type, length and collation.
            case Kind.NVarChar: o.U8(0xE7).U16(0xFFFF).Bytes(Out.Collation); break;
            case Kind.VarBinary: o.U8(0xA5).U16(0xFFFF); break;
            case Kind.Guid: o.U8(0x24).U8(16); break;
        }
    }

    public void WriteValue(Out o, object v)
    {
        bool plp = Kind is Kind.NVarChar or Kind.VarBinary;
        if (v == null || v is DBNull) { if (plp) o.U64(ulong.MaxValue); else o.U8(0); return; }
        switch (Kind)
        {
            case Kind.Int1: o.U8(1).U8(Convert.ToByte(v)); break;
            case Kind.Int2: o.U8(2).U16(Convert.ToInt16(v)); break;
            case Kind.Int4: o.U8(4).U32(Convert.ToInt32(v)); break;
            case Kind.Int8: o.U8(8).U64((ulong)Convert.ToInt64(v)); break;
            case Kind.Bit: o.U8(1).U8(Convert.ToBoolean(v) ? 1 : 0); break;
            case Kind.Flt4: o.U8(4).U32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v))); break;
            case Kind.Flt8: o.U8(8).U64((ulong)BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); break;
            case Kind.Guid: o.U8(16).Bytes(((Guid)v).ToByteArray()); break;
            case Kind.DateTime:
                var d = Convert.ToDateTime(v);
                o.U8(8).U32((d.Date - new DateTime(1900, 1, 1)).Days).U32((long)Math.Round(d.TimeOfDay.Ticks / 1e7 * 300));
                break;
            case Kind.Dec:
                var m = Mantissa(Convert.ToDecimal(v), Scale);
                var mb = BigInteger.Abs(m).ToByteArray(true, false);
                o.U8(17).U8(m.Sign < 0 ? 0 : 1).Bytes(mb).Bytes(new byte[16 - mb.Length]);
                break;
            default:
                var b = v as byte[] ?? (Kind == Kind.NVarChar ? Encoding.Unicode.GetBytes(Text(v)) : Encoding.UTF8.GetBytes(Text(v)));
                o.U64((ulong)b.Length);
                if (b.Length > 0) o.U32(b.Length).Bytes(b);
                o.U32(0);
                break;
        }
    }

    static string Text(object v) => v is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : v.ToString();

    /// <summary>The value times 10^scale, as an integer.</summary>
    public static BigInteger Mantissa(decimal d, int scale)
    {
        var bits = decimal.GetBits(d);
        var m = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
        int s = (bits[3] >> 16) & 0xFF;
        m = scale >= s ? m * BigInteger.Pow(10, scale - s) : m / BigInteger.Pow(10, s - scale);
        return bits[3] < 0 ? -m : m;
    }
}

/// <summary>Reads an RPC request: names, flags, TYPE_INFO and values of its parameters.</summary>
sealed class In
{
    readonly byte[] _b;
    public int Pos;
    public In(byte[] b, int pos = 0) { _b = b; Pos = pos; }
    public bool End => Pos >= _b.Length;
    public byte U8() => _b[Pos++];
    public int U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(_b.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(_b.AsSpan(Pos)); Pos += 4; return v; }
    public long I64() { var v = BinaryPrimitives.ReadInt64LittleEndian(_b.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Take(int n) { var r = _b.AsSpan(Pos, n).ToArray(); Pos += n; return r; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
    public string BVarchar() => Ucs2(U8());
    public void SkipAllHeaders() => Pos += BinaryPrimitives.ReadInt32LittleEndian(_b.AsSpan(Pos));

    record struct Ti(byte T, int Max, int Scale);

    Ti TypeInfo()
    {
        byte t = U8();
        if (t is 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24) return new Ti(t, U8(), 0);
        if (t is 0x6A or 0x6C) { int max = U8(); U8(); return new Ti(t, max, U8()); }
        if (t is 0x29 or 0x2A or 0x2B) return new Ti(t, 0, U8());
        if (t is 0xA5 or 0xAD) return new Ti(t, U16(), 0);
        if (t is 0xA7 or 0xAF or 0xE7 or 0xEF) { var ti = new Ti(t, U16(), 0); Pos += 5; return ti; }
        if (t is 0x22) return new Ti(t, I32(), 0);
        if (t is 0x23 or 0x63) { var ti = new Ti(t, I32(), 0); Pos += 5; return ti; }
        if (t is 0xF1) U8();
        return new Ti(t, 0, 0);
    }

    /// <summary>One TYPE_INFO and its value, as a .NET value (DBNull for NULL; a list of rows for a TVP).</summary>
    public object Value()
    {
        var ti = TypeInfo();
        return ti.T == 0xF3 ? Tvp() : Value(ti);
    }

    object Value(Ti ti)
    {
        byte t = ti.T;
        switch (t)
        {
            case 0x30: return U8();
            case 0x32: return U8() != 0;
            case 0x34: return (short)U16();
            case 0x38: return I32();
            case 0x7F: return I64();
            case 0x3E: return BitConverter.Int64BitsToDouble(I64());
            case 0x3D: return DateTimeOf(Take(8));
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
            {
                int n = U8();
                if (n == 0) return DBNull.Value;
                var raw = Take(n);
                long i = n switch { 1 => raw[0], 2 => BitConverter.ToInt16(raw), 4 => BitConverter.ToInt32(raw), _ => n == 8 ? BitConverter.ToInt64(raw) : 0 };
                return t switch
                {
                    0x68 => raw[0] != 0,
                    0x6D => n == 4 ? BitConverter.ToSingle(raw) : BitConverter.ToDouble(raw),
                    0x6E => (n == 4 ? i : (long)BitConverter.ToUInt32(raw, 4) | (long)BitConverter.ToInt32(raw, 0) << 32) / 10000m,
                    0x6F => DateTimeOf(raw),
                    0x24 => new Guid(raw),
                    _ => n == 1 ? (object)raw[0] : n == 2 ? (short)i : n == 4 ? (int)i : i,
                };
            }
            case 0x6A: case 0x6C:
            {
                int n = U8();
                if (n == 0) return DBNull.Value;
                bool pos = U8() == 1;
                var m = new BigInteger(Take(n - 1), true, false);
                return (decimal)(pos ? m : -m) / (decimal)BigInteger.Pow(10, ti.Scale);
            }
            case 0x28: { int n = U8(); return n == 0 ? DBNull.Value : DateOf(Take(3)); }
            case 0x29: case 0x2A: case 0x2B:
            {
                int n = U8();
                if (n == 0) return DBNull.Value;
                var raw = Take(n);
                int tl = ti.Scale <= 2 ? 3 : ti.Scale <= 4 ? 4 : 5;
                long ticks = 0;
                for (int k = tl - 1; k >= 0; k--) ticks = ticks * 256 + raw[k];
                var time = TimeSpan.FromTicks(ticks * (long)Math.Pow(10, 7 - ti.Scale));
                // A datetimeoffset gives its date and time as sent and ignores the two trailing
                // offset bytes, whereas SQL Server keeps the offset as part of the value.
                return t == 0x29 ? time : DateOf(raw.AsSpan(tl, 3).ToArray()) + time;
            }
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0x22: case 0x23: case 0x63: case 0xF1:
            {
                byte[] raw;
                if (t is 0x22 or 0x23 or 0x63) { int n = I32(); raw = n < 0 ? null : Take(n); }
                else if (ti.Max == 0xFFFF || t == 0xF1) raw = Plp();
                else { int n = U16(); raw = n == 0xFFFF ? null : Take(n); }
                if (raw == null) return DBNull.Value;
                if (t is 0xA5 or 0xAD or 0x22) return raw;
                // Non-Unicode strings are decoded as Latin-1, whatever collation their TYPE_INFO
                // gave, since that collation is skipped, whereas SQL Server uses the collation's
                // code page.
                return t is 0xA7 or 0xAF or 0x23 ? Encoding.Latin1.GetString(raw) : Encoding.Unicode.GetString(raw);
            }
        }
        throw new NotSupportedException($"parameter type 0x{t:X2}");
    }

    byte[] Plp()
    {
        long total = I64();
        if (total == -1) return null;
        var m = new MemoryStream();
        for (int n; (n = I32()) != 0;) m.Write(Take(n));
        return m.ToArray();
    }

    /// <summary>A table-valued parameter: its column types, then rows of values in those types.</summary>
    List<object[]> Tvp()
    {
        BVarchar(); BVarchar(); BVarchar();
        int cols = U16();
        var types = new List<Ti>();
        for (int c = 0; c < (cols == 0xFFFF ? 0 : cols); c++) { Pos += 6; types.Add(TypeInfo()); BVarchar(); }
        for (byte opt; (opt = U8()) != 0;) Pos += opt == 0x10 ? U16() * 2 : U16() * 3; // ORDER_UNIQUE, COLUMN_ORDERING
        var rows = new List<object[]>();
        while (U8() == 1) rows.Add(types.Select(Value).ToArray());
        return rows;
    }

    static DateTime DateTimeOf(byte[] r) => r.Length == 4
        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(r, 0)).AddMinutes(BitConverter.ToUInt16(r, 2))
        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(r, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(r, 4) * 1e7 / 300));
    static DateTime DateOf(byte[] r) => new DateTime(1, 1, 1).AddDays(r[0] | r[1] << 8 | r[2] << 16);
}
