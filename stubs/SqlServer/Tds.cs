// Part of the stand-in for Microsoft SQL Server (see Program.cs); not SQL Server.
// TDS 7.4 as System.Data.SqlClient speaks it: PRELOGIN (no encryption), LOGIN7, SQL batches, RPC
// (sp_executesql and procedures by name, with OUTPUT parameters), transaction manager requests and
// attention. Responses are built as a token stream in memory and sent in packets of the negotiated size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>The token stream of one response.</summary>
    sealed class TdsOut
    {
        public const byte DoneToken = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        /// <summary>Chinese_PRC_CI_AS: LCID 0x0804 (so code page 936), ignore case, kana and width; sort id 0.</summary>
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        long lastDone = -1;
        public bool HadError;

        public TdsOut() { w = new BinaryWriter(ms, Encoding.Unicode); }

        void Token(byte t)
        {
            if (lastDone >= 0) { ms.GetBuffer()[lastDone + 1] |= (byte)DoneMore; lastDone = -1; }
            w.Write(t);
        }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            Token(token);
            lastDone = ms.Position - 1;
            w.Write(status); w.Write(curCmd); w.Write(count);
        }

        /// <summary>Ends the response with a final DONE (DONEPROC for RPC) unless a clean DONE already ends it.</summary>
        public byte[] Finish(bool rpc)
        {
            if (rpc || lastDone < 0 || HadError)
            {
                Token(rpc ? DoneProc : DoneToken);
                w.Write((ushort)(HadError ? DoneError : 0)); w.Write((ushort)0); w.Write(0L);
            }
            return ms.ToArray();
        }

        public void Error(SqlError e)
        {
            HadError = true;
            Message(0xAA, e.Number, e.Class, e.Message, e.Proc, e.Line);
        }

        void Message(byte token, int number, byte cls, string msg, string proc, int line)
        {
            Token(token);
            var body = new TdsOut();
            body.w.Write(number); body.w.Write((byte)1); body.w.Write(cls);
            body.UsVarChar(msg.Length > 4000 ? msg.Substring(0, 4000) : msg);
            body.BVarChar("localhost"); body.BVarChar(proc ?? ""); body.w.Write(line);
            var bytes = body.ms.ToArray();
            w.Write((ushort)bytes.Length); w.Write(bytes);
        }

        public void EnvChange(byte type, string now, string old)
        {
            Token(0xE3);
            w.Write((ushort)(3 + 2 * (now.Length + old.Length)));
            w.Write(type); BVarChar(now); BVarChar(old);
        }

        public void EnvTran(byte type, long id)
        {
            Token(0xE3);
            w.Write((ushort)11); w.Write(type);
            if (type == 8) { w.Write((byte)8); w.Write(id); w.Write((byte)0); }
            else { w.Write((byte)0); w.Write((byte)8); w.Write(id); }
        }

        /// <summary>
        /// The login response carries only the database, collation and packet size changes and one
        /// info message. SQL Server also sends a language change with its own info message.
        /// </summary>
        public void Login(string db, int packetSize)
        {
            EnvChange(1, db, "master");
            Token(0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
            Message(0xAB, 5701, 0, $"Changed database context to '{db}'.", "", 1);
            Token(0xAD);
            const string prog = "Microsoft SQL Server";
            w.Write((ushort)(1 + 4 + 1 + 2 * prog.Length + 4));
            w.Write((byte)1); w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(prog); w.Write(new byte[] { 10, 50, 0x06, 0x40 });
            EnvChange(4, packetSize.ToString(), "4096");
        }

        public void ReturnStatus(int status) { Token(0x79); w.Write(status); }

        public void ReturnValue(int ordinal, string name, SqlType type, object value)
        {
            var col = new TdsType(type, new[] { value });
            Token(0xAC);
            w.Write((ushort)ordinal); BVarChar(name); w.Write((byte)1);
            w.Write(0); w.Write((ushort)0x0001);
            col.WriteInfo(w);
            col.WriteValue(w, value);
        }

        public void Result(Result r)
        {
            var cols = r.Types.Select((t, i) => new TdsType(t, r.Rows.Select(x => x[i]))).ToArray();
            Token(0x81);
            w.Write((ushort)cols.Length);
            for (int i = 0; i < cols.Length; i++)
            {
                // Every column goes out with user type 0 and flags that say only "nullable",
                // whatever the column is. SQL Server sends each column's own nullability, identity
                // and updatability flags.
                w.Write(0); w.Write((ushort)0x0001);
                cols[i].WriteInfo(w);
                BVarChar(r.Names[i]);
            }
            foreach (var row in r.Rows)
            {
                Token(0xD1);
                for (int i = 0; i < cols.Length; i++) cols[i].WriteValue(w, row[i]);
            }
        }
    }

    /// <summary>How a column or parameter of a T-SQL type goes over TDS.</summary>
    sealed class TdsType
    {
        readonly SqlType sql;
        readonly byte type, len;
        readonly bool plp;

        public TdsType(SqlType t, IEnumerable<object> values)
        {
            sql = t;
            if (t.IsInteger)
            {
                type = 0x26;
                len = t.Name switch { "tinyint" => 1, "smallint" => 2, "bigint" => 8, _ => 4 };
                // An integer column is widened to 8 bytes when any of its values overflows the
                // declared width, so the client sees a bigint. SQL Server always sends the
                // column's declared type.
                if (len < 8 && values.Any(v => v != null && Math.Abs((double)Conv.ToLong(v)) > (len == 4 ? int.MaxValue : len == 2 ? short.MaxValue : byte.MaxValue))) len = 8;
            }
            else if (t.Name == "bit") { type = 0x68; len = 1; }
            else if (t.IsFloat) { type = 0x6D; len = 8; }
            else if (t.IsExact) { type = 0x6A; len = 17; }
            else if (t.IsDate) { type = 0x6F; len = 8; }
            else if (t.IsBinary) { type = 0xA5; plp = values.Any(v => v != null && Bytes(v).Length > 8000); }
            else
            {
                type = t.IsAnsi ? (byte)0xA7 : (byte)0xE7;
                plp = values.Any(v => v != null && Bytes(v).Length > 8000);
            }
        }

        byte[] Bytes(object v) =>
            type == 0xA5 ? (byte[])Conv.To(SqlType.VarBinary, v) :
            (type == 0xA7 ? Conv.Ansi : Encoding.Unicode).GetBytes(Conv.ToStr(v));

        public void WriteInfo(BinaryWriter w)
        {
            w.Write(type);
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: w.Write(len); break;
                // Precision is always sent as 38, where SQL Server sends the column's declared
                // precision.
                case 0x6A: w.Write(len); w.Write((byte)38); w.Write((byte)sql.EffectiveScale); break;
                // The maximum length is 8000 bytes, or the MAX marker, chosen from the data alone.
                // SQL Server sends the declared length of the column instead.
                case 0xA5: w.Write((ushort)(plp ? 0xFFFF : 8000)); break;
                default: w.Write((ushort)(plp ? 0xFFFF : 8000)); w.Write(TdsOut.Collation); break;
            }
        }

        public void WriteValue(BinaryWriter w, object v)
        {
            v = Conv.Norm(v);
            if (type is 0xA5 or 0xA7 or 0xE7)
            {
                if (plp)
                {
                    if (v == null) { w.Write(ulong.MaxValue); return; }
                    var b = Bytes(v);
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                    w.Write(0);
                }
                else if (v == null) w.Write((ushort)0xFFFF);
                else { var b = Bytes(v); w.Write((ushort)b.Length); w.Write(b); }
                return;
            }
            if (v == null) { w.Write((byte)0); return; }
            w.Write(len);
            switch (type)
            {
                case 0x26:
                    long l = Conv.ToLong(v, sql.Name);
                    if (len == 1) w.Write((byte)l); else if (len == 2) w.Write((short)l); else if (len == 4) w.Write((int)l); else w.Write(l);
                    break;
                case 0x68: w.Write((byte)Conv.ToBit(v)); break;
                case 0x6D: w.Write(Conv.ToDouble(v)); break;
                case 0x6F:
                    var d = Conv.ToDate(v);
                    int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                    if (ticks >= 25920000) { days++; ticks = 0; }
                    w.Write(days); w.Write((uint)ticks);
                    break;
                case 0x6A:
                    // The value passes through double, so any digits a double cannot hold are
                    // lost. SQL Server keeps decimal values exact.
                    decimal m = Math.Round((decimal)Conv.ToDouble(v), sql.EffectiveScale, MidpointRounding.AwayFromZero);
                    for (int i = 0; i < sql.EffectiveScale; i++) m *= 10;
                    int[] bits = decimal.GetBits(decimal.Truncate(m));
                    w.Write((byte)(m < 0 ? 0 : 1)); w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                    break;
            }
        }
    }

    /// <summary>Reads a request's payload.</summary>
    sealed class TdsIn
    {
        readonly byte[] b;
        public int P;
        public TdsIn(byte[] data) { b = data; }
        public bool More => P < b.Length;
        public byte U8() => b[P++];
        public ushort U16() { P += 2; return BitConverter.ToUInt16(b, P - 2); }
        public int I32() { P += 4; return BitConverter.ToInt32(b, P - 4); }
        public long I64() { P += 8; return BitConverter.ToInt64(b, P - 8); }
        public byte[] Bytes(int n) { P += n; return b.Skip(P - n).Take(n).ToArray(); }
        public string Chars(int n) => Encoding.Unicode.GetString(Bytes(2 * n));
        public string BVarChar() => Chars(U8());
        public void SkipHeaders() { int total = I32(); P += total - 4; }

        /// <summary>TYPE_INFO and value of an RPC parameter.</summary>
        public (SqlType, object) Typed()
        {
            byte t = U8();
            switch (t)
            {
                case 0x30: return (new SqlType("tinyint"), (long)U8());
                case 0x34: return (new SqlType("smallint"), (long)(short)U16());
                case 0x38: return (SqlType.Int, (long)I32());
                case 0x7F: return (SqlType.BigInt, I64());
                case 0x32: return (SqlType.Bit, (long)U8());
                case 0x3B: return (SqlType.Float, (double)BitConverter.Int32BitsToSingle(I32()));
                case 0x3E: return (SqlType.Float, BitConverter.Int64BitsToDouble(I64()));
                case 0x3D: return (SqlType.DateTime, Date(8));
                case 0x3C: case 0x7A: return (new SqlType("money"), Money(t == 0x3C ? 8 : 4));
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                {
                    int max = U8(), n = U8();
                    var type = t switch
                    {
                        0x26 => max switch { 1 => new SqlType("tinyint"), 2 => new SqlType("smallint"), 8 => SqlType.BigInt, _ => SqlType.Int },
                        0x68 => SqlType.Bit, 0x6D => SqlType.Float, 0x6E => new SqlType("money"), _ => SqlType.DateTime
                    };
                    if (n == 0) return (type, null);
                    object v = t switch
                    {
                        0x26 => n switch { 1 => U8(), 2 => (long)(short)U16(), 4 => I32(), _ => I64() },
                        0x68 => (long)U8(),
                        0x6D => n == 4 ? BitConverter.Int32BitsToSingle(I32()) : BitConverter.Int64BitsToDouble(I64()),
                        0x6E => Money(n),
                        _ => Date(n)
                    };
                    return (type, v is long or double or string ? v : v is float f ? (double)f : Convert.ToInt64(v));
                }
                case 0x6A: case 0x6C:
                {
                    U8(); int prec = U8(), scale = U8(), n = U8();
                    var type = new SqlType("decimal", 0, prec, scale);
                    if (n == 0) return (type, null);
                    int sign = U8();
                    var mag = Bytes(n - 1).Concat(new byte[16]).Take(16).ToArray();
                    decimal m = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), sign == 0, 0);
                    for (int i = 0; i < scale; i++) m /= 10;
                    return (type, (double)m);
                }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = U16();
                    bool binary = t is 0xA5 or 0xAD, ansi = t is 0xA7 or 0xAF;
                    if (!binary) Bytes(5);
                    var type = new SqlType(binary ? "varbinary" : ansi ? "varchar" : "nvarchar", max == 0xFFFF ? -1 : ansi || binary ? max : max / 2);
                    byte[] data;
                    if (max == 0xFFFF) data = Plp();
                    else { int n = U16(); data = n == 0xFFFF ? null : Bytes(n); }
                    return (type, data == null ? null : binary ? data : (ansi ? Conv.Ansi : Encoding.Unicode).GetString(data));
                }
                case 0x23: case 0x63: case 0x22:
                {
                    I32();
                    if (t != 0x22) Bytes(5);
                    int n = I32();
                    byte[] data = n < 0 ? null : Bytes(n);
                    var type = new SqlType(t == 0x23 ? "text" : t == 0x63 ? "ntext" : "image");
                    return (type, data == null ? null : t == 0x22 ? data : (t == 0x23 ? Conv.Ansi : Encoding.Unicode).GetString(data));
                }
                case 0x24:
                {
                    U8(); int n = U8();
                    return (new SqlType("nvarchar", 36), n == 0 ? null : new Guid(Bytes(16)).ToString().ToUpperInvariant());
                }
            }
            throw SqlError.NotSupported($"The parameter type 0x{t:X2}");
        }

        byte[] Plp()
        {
            long total = I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n = I32(); n != 0; n = I32()) ms.Write(Bytes(n));
            return ms.ToArray();
        }

        object Date(int n)
        {
            var baseDate = new DateTime(1900, 1, 1);
            if (n == 4) { int days = U16(), minutes = U16(); return Conv.DateText(baseDate.AddDays(days).AddMinutes(minutes)); }
            int d = I32(); uint ticks = (uint)I32();
            return Conv.DateText(baseDate.AddDays(d).AddMilliseconds(Math.Round(ticks / 0.3)));
        }

        object Money(int n)
        {
            long v = n == 4 ? I32() : ((long)I32() << 32) | (uint)I32();
            return v / 10000.0;
        }
    }

    /// <summary>One client connection: packets in and out, the login, then requests until the client leaves.</summary>
    sealed class Connection
    {
        readonly NetworkStream net;
        readonly Catalog cat;
        int packetSize = 4096;
        byte lastStatus;

        Connection(NetworkStream s, Catalog c) { net = s; cat = c; }

        public static void Serve(TcpClient client, Catalog cat)
        {
            using (client)
            {
                client.NoDelay = true;
                var conn = new Connection(client.GetStream(), cat);
                try { conn.Run(); }
                catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
                catch (Exception e) { Console.Error.WriteLine("connection ended: " + e); }
            }
        }

        void Run()
        {
            var msg = Read();
            if (msg == null) return;
            if (msg.Value.Type == 0x12)
            {
                Send(0x04, PreloginResponse());
                msg = Read();
                if (msg == null) return;
            }
            if (msg.Value.Type != 0x10) return;
            var login = new TdsIn(msg.Value.Data);
            login.P = 8;
            packetSize = Math.Clamp(login.I32(), 512, 32767);
            // Only the packet size and the database name are taken from LOGIN7. The user name and
            // password are skipped and never checked, unlike SQL Server, which rejects a login
            // whose credentials fail.
            login.P = 68;
            int dbOffset = login.U16(), dbLength = login.U16();
            login.P = dbOffset;
            string db = login.Chars(dbLength);
            Session session;
            try { session = new Session(cat, db); }
            catch (SqlError e)
            {
                var o = new TdsOut();
                o.Error(e);
                Send(0x04, o.Finish(false));
                return;
            }
            using (session)
            {
                session.Out.Login(session.Db, packetSize);
                Send(0x04, session.Out.Finish(false));
                while ((msg = Read()) != null) Handle(session, msg.Value.Type, msg.Value.Data);
            }
        }

        void Handle(Session s, byte type, byte[] data)
        {
            s.Out = new TdsOut();
            bool rpc = false;
            string what = "";
            try
            {
                if ((lastStatus & 0x18) != 0) s.Reset((lastStatus & 0x10) != 0);
                var r = new TdsIn(data);
                switch (type)
                {
                    case 0x01:
                        r.SkipHeaders();
                        what = Encoding.Unicode.GetString(data, r.P, data.Length - r.P);
                        s.Batch(what);
                        break;
                    case 0x03:
                        rpc = true;
                        r.SkipHeaders();
                        var (proc, args) = ReadRpc(r);
                        what = proc + " " + string.Join(", ", args.Select(a => a.Name + "=" + Conv.ToStr(a.Value)));
                        Rpc(s, proc, args);
                        break;
                    case 0x0E:
                        r.SkipHeaders();
                        switch (r.U16())
                        {
                            case 5: s.BeginTran(); break;
                            case 7: s.Commit(); break;
                            case 8: s.Rollback(); break;
                            default: throw SqlError.NotSupported("This transaction manager request");
                        }
                        break;
                    case 0x06:
                        // Each request runs to its end before the next message is read, so an
                        // attention here only gets a DONE with the attention bit and cancels
                        // nothing. SQL Server cancels the batch that is running.
                        s.Out.Done(TdsOut.DoneToken, TdsOut.DoneAttn, 0, 0);
                        break;
                    default: throw SqlError.NotSupported($"The TDS message type {type}");
                }
            }
            catch (SqlError e)
            {
                Console.Error.WriteLine($"error {e.Number}: {e.Message}\n  in: {what.Trim().Replace('\n', ' ')}");
                s.Out.Error(e);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("internal error: " + e + "\n  in: " + what);
                s.Out.Error(new SqlError(50000, "SQL Server stand-in internal error: " + e.Message));
            }
            Send(0x04, s.Out.Finish(rpc));
        }

        /// <summary>An RPC: procedure name (or id 10 = sp_executesql) and parameters.</summary>
        static (string, List<Arg>) ReadRpc(TdsIn r)
        {
            int nameLength = r.U16();
            // Of the procedure ids, only 10 is accepted. SQL Server also accepts the other system
            // procedure ids, which fail here with a SQL error.
            string proc = nameLength == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : throw SqlError.NotSupported("This system procedure")) : r.Chars(nameLength);
            r.U16();
            var args = new List<Arg>();
            while (r.More)
            {
                string name = r.BVarChar();
                byte status = r.U8();
                var (type, value) = r.Typed();
                args.Add(new Arg { Name = name.Length == 0 ? null : name, Output = (status & 1) != 0, Type = type, Value = value, Default = (status & 2) != 0 });
            }
            return (proc, args);
        }

        /// <summary>Runs an RPC; its OUTPUT values go back as RETURNVALUE tokens.</summary>
        static void Rpc(Session s, string proc, List<Arg> args)
        {
            var (ret, outs) = s.Rpc(proc, args);
            s.Out.ReturnStatus(ret);
            for (int i = 0; i < outs.Count; i++)
                if (outs[i].Output) s.Out.ReturnValue(i, outs[i].Name ?? "", outs[i].Type, outs[i].Value);
        }

        static byte[] PreloginResponse()
        {
            // VERSION 10.50.1600, ENCRYPTION = NOT_SUP, INSTOPT = 0, THREADID (empty), MARS = off
            var opts = new (byte Token, byte[] Data)[]
            {
                (0, new byte[] { 10, 50, 0x06, 0x40, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 })
            };
            var ms = new MemoryStream();
            int offset = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                ms.WriteByte(o.Token);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(o.Data.Length >> 8)); ms.WriteByte((byte)o.Data.Length);
                offset += o.Data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o.Data);
            return ms.ToArray();
        }

        (byte Type, byte[] Data)? Read()
        {
            var data = new MemoryStream();
            byte type = 0;
            bool first = true;
            while (true)
            {
                var head = ReadExact(8);
                if (head == null) return null;
                type = head[0];
                if (first) lastStatus = head[1];
                first = false;
                var body = ReadExact(((head[2] << 8) | head[3]) - 8);
                if (body == null) return null;
                data.Write(body);
                if ((head[1] & 0x01) != 0) return (type, data.ToArray());
            }
        }

        byte[] ReadExact(int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;)
            {
                int k = net.Read(b, got, n - got);
                if (k <= 0) return null;
                got += k;
            }
            return b;
        }

        void Send(byte type, byte[] payload)
        {
            int max = packetSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                int length = n + 8;
                // Every packet header carries 0 as the SPID, where SQL Server puts the session's
                // id.
                net.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, id++, 0 });
                net.Write(payload, offset, n);
                offset += n;
            } while (offset < payload.Length);
            net.Flush();
        }
    }
}
