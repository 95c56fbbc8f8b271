// A stand-in for SQL Server written for this project: a small TDS server that answers the
// program's System.Data.SqlClient and keeps each database in a SQLite file (Database.cs).
// Usage: SqlServer <port> <dataFolder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = int.Parse(args[0]);
        Database.Folder = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(Database.Folder);
        if (Database.FileOf("master") == null) new Database(Path.Combine(Database.Folder, "master.db")).Dispose();
        // Connections are accepted only on the loopback address, unlike a SQL Server instance,
        // which can listen on other interfaces.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        Console.Out.Flush();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>Writes TDS tokens (little-endian) into a buffer that Session sends as one reply.</summary>
class Tokens : BinaryWriter
{
    public Tokens() : base(new MemoryStream(), Encoding.Unicode) { }
    public byte[] Bytes => ((MemoryStream)BaseStream).ToArray();
    public void BVarChar(string s) { Write((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { Write((ushort)s.Length); Write(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, int status, int curCmd, long count)
    {
        Write(token); Write((ushort)status); Write((ushort)curCmd); Write(count);
    }

    public void Error(int number, byte cls, string message)
    {
        var t = new Tokens();
        t.Write(number); t.Write((byte)1); t.Write(cls); t.UsVarChar(message);
        t.BVarChar("SqlServer"); t.BVarChar(""); t.Write(1);
        Write((byte)0xAA); Write((ushort)t.Bytes.Length); Write(t.Bytes);
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        Write((byte)0xE3); Write((ushort)(3 + newValue.Length + oldValue.Length)); Write(type);
        Write((byte)newValue.Length); Write(newValue); Write((byte)oldValue.Length); Write(oldValue);
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        var t = new Tokens(); t.BVarChar(newValue); t.BVarChar(oldValue);
        Write((byte)0xE3); Write((ushort)(1 + t.Bytes.Length)); Write(type); Write(t.Bytes);
    }
}

/// <summary>One client connection: reads TDS messages and answers them.</summary>
class Session
{
    // Thai_CI_AS: LCID 0x041E with ignore-case, ignore-kana and ignore-width, sort id 0.
    public static readonly byte[] Collation = { 0x1E, 0x04, 0xD0, 0x00, 0x00 };
    readonly TcpClient client;
    readonly Stream net;
    Database db;
    int packetSize = 4096;
    long transactionId;

    public Session(TcpClient c) { client = c; net = c.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = Receive();
                if (type == 0x12) Send(PreLoginReply());
                else if (type == 0x10) { if (!Login(data)) break; }
                else if (type == 0x06) { var t = new Tokens(); t.Done(0xFD, 0x20, 0, 0); Send(t.Bytes); }
                else Send(Request(type, data));
            }
        }
        catch (EndOfStreamException) { }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { db?.Dispose(); client.Close(); }
    }

    (byte, byte[]) Receive()
    {
        var body = new MemoryStream();
        byte type, status;
        do
        {
            byte[] h = ReadExactly(8);
            type = h[0]; status = h[1];
            body.Write(ReadExactly(((h[2] << 8) | h[3]) - 8));
        } while ((status & 1) == 0);
        return (type, body.ToArray());
    }

    byte[] ReadExactly(int n)
    {
        var b = new byte[n];
        net.ReadExactly(b, 0, n);
        return b;
    }

    void Send(byte[] data)
    {
        int max = packetSize - 8, pos = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - pos);
            bool last = pos + n == data.Length;
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
            Array.Copy(data, pos, p, 8, n);
            net.Write(p, 0, p.Length);
            pos += n;
        } while (pos < data.Length);
        net.Flush();
    }

    static byte[] PreLoginReply()
    {
        // VERSION (6 bytes), ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, MARS off.
        return new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                            15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 };
    }

    string LoginString(byte[] d, int at)
    {
        int offset = BitConverter.ToUInt16(d, at), length = BitConverter.ToUInt16(d, at + 2);
        return Encoding.Unicode.GetString(d, offset, length * 2);
    }

    bool Login(byte[] d)
    {
        int size = BitConverter.ToInt32(d, 8);
        string name = LoginString(d, 68);
        if (name == "") name = "master";
        var t = new Tokens();
        string file = Database.FileOf(name);
        if (file == null)
        {
            t.Error(4060, 11, "Cannot open database \"" + name + "\" requested by the login. The login failed.");
            t.Done(0xFD, 2, 0, 0);
            Send(t.Bytes);
            return false;
        }
        db = new Database(file);
        t.EnvChange(1, name, "master");
        t.EnvChange(7, Collation, new byte[0]);
        if (size < 512 || size > 32767) size = packetSize;
        t.EnvChange(4, size.ToString(), packetSize.ToString());
        var ack = new Tokens();
        // The LOGINACK carries fixed TDS and server version bytes and this product name, whatever
        // the client requested.
        ack.Write((byte)1); ack.Write(new byte[] { 0x74, 0, 0, 4 }); ack.BVarChar("Microsoft SQL Server");
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        t.Write((byte)0xAD); t.Write((ushort)ack.Bytes.Length); t.Write(ack.Bytes);
        t.Done(0xFD, 0, 0, 0);
        Send(t.Bytes);
        packetSize = size;
        return true;
    }

    byte[] Request(byte type, byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
        r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS (transaction descriptor): one connection is one SQLite connection
        var t = new Tokens();
        bool rpc = type == 3;
        try
        {
            if (type == 1) db.Execute(Encoding.Unicode.GetString(r.ReadBytes(data.Length - (int)r.BaseStream.Position)), null, t, false);
            else if (rpc) Rpc(r, t);
            else if (type == 0x0E) Transaction(r, t);
            else throw new SqlError(0, "Unsupported TDS request type " + type);
            // Every successful RPC gets return status 0, since no stored procedure actually runs.
            if (rpc) { t.Write((byte)0x79); t.Write(0); t.Done(0xFE, 0, 0xE0, 0); }
            else t.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            t.Error(e is SqlError s ? s.Number : 50000, 16, e.Message);
            t.Done(rpc ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
        }
        return t.Bytes;
    }

    void Rpc(BinaryReader r, Tokens t)
    {
        int nameLength = r.ReadUInt16();
        string proc = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
        r.ReadUInt16(); // option flags
        // Only sp_executesql, by name or by its procedure id 10, is run. Any other procedure fails
        // with 2812, even system procedures that SQL Server has.
        if (proc != "#10" && !proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
            throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
        var values = new List<(string, object, bool)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string pname = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            byte status = r.ReadByte();
            values.Add((pname, Params.Read(r), (status & 2) != 0));
        }
        string sql = (string)values[0].Item2;
        string decl = values.Count > 1 ? (string)values[1].Item2 : "";
        var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        for (int i = 2; i < values.Count; i++)
        {
            if (values[i].Item3)
                throw new SqlError(8178, "The parameterized query '(" + decl + ")' expects the parameter '" + values[i].Item1 + "', which was not supplied.");
            args[values[i].Item1] = values[i].Item2;
        }
        db.Execute(sql, args, t, true);
    }

    void Transaction(BinaryReader r, Tokens t)
    {
        int request = r.ReadUInt16();
        byte[] none = new byte[0];
        if (request == 5) // begin
        {
            db.Run("BEGIN");
            t.EnvChange(8, BitConverter.GetBytes(++transactionId), none);
        }
        else if (request == 7 || request == 8) // commit, rollback
        {
            db.Run(request == 7 ? "COMMIT" : "ROLLBACK");
            t.EnvChange((byte)(request == 7 ? 9 : 10), none, BitConverter.GetBytes(transactionId));
        }
        else if (request != 6) throw new SqlError(0, "Unsupported transaction request " + request);
    }
}

class SqlError : Exception
{
    public int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

/// <summary>Reads one RPC parameter (TYPE_INFO and value) into a value for SQLite binding.</summary>
static class Params
{
    public static object Read(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: // INTN, BITN, FLTN, DATETIMN
                {
                    r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    return Fixed(type, n, r.ReadBytes(n));
                }
            case 0x38: return (long)r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x32: return (long)r.ReadByte();
            case 0x3E: return r.ReadDouble();
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                {
                    r.ReadByte(); r.ReadByte();
                    byte scale = r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    bool positive = r.ReadByte() == 1;
                    byte[] m = new byte[16];
                    r.ReadBytes(n - 1).CopyTo(m, 0);
                    var d = new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), !positive, scale);
                    // DECIMAL and NUMERIC parameters become a long when whole and a double
                    // otherwise, so fractional values can lose precision that SQL Server keeps.
                    if (d == decimal.Truncate(d) && Math.Abs(d) < long.MaxValue) return (long)d;
                    return (double)d;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0x23: case 0x63: // (n)varchar, (n)char, (n)text
                {
                    bool text = type == 0x23 || type == 0x63;
                    int max = text ? r.ReadInt32() : r.ReadUInt16();
                    byte[] coll = r.ReadBytes(5);
                    byte[] bytes;
                    if (max == 0xFFFF && !text)
                    {
                        if (r.ReadUInt64() == ulong.MaxValue) return null;
                        var ms = new MemoryStream();
                        for (int n; (n = r.ReadInt32()) != 0;) ms.Write(r.ReadBytes(n));
                        bytes = ms.ToArray();
                    }
                    else
                    {
                        int n = text ? r.ReadInt32() : r.ReadUInt16();
                        if (n == -1 || (n == 0xFFFF && !text)) return null;
                        bytes = r.ReadBytes(n);
                    }
                    if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(bytes);
                    int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
                    // Non-Unicode text is decoded with code page 874 for a Thai LCID and with 1252
                    // for every other LCID, where SQL Server uses the code page of whatever
                    // collation was sent.
                    return Encoding.GetEncoding(lcid == 0x041E ? 874 : 1252).GetString(bytes);
                }
            default:
                throw new SqlError(0, "Unsupported parameter type 0x" + type.ToString("X2"));
        }
    }

    static object Fixed(byte type, int n, byte[] b)
    {
        if (type == 0x6D) return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
        if (type == 0x6F)
        {
            if (n == 4) return Database.DateText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)));
            return Database.DateText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0))
                .AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0)));
        }
        return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
    }
}
