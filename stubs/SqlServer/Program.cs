// Stand-in for SQL Server: a TDS listener on this machine that runs the statements on MariaDB. Not
// SQL Server: it speaks enough TDS 7.2 for Mono's SqlClient with SQL Server authentication (PRELOGIN
// with no encryption, LOGIN7, SQL batches, sp_executesql RPC calls, attention) and reports itself as
// version 9.0. Each SQL Server database is the MariaDB database of the same name, and the login's
// user and password are MariaDB's. Statements run as written; only master..sysdatabases and
// sys.all_objects are mapped to MariaDB's catalog.
// Settings (environment): SQLSERVER_PORT (default 1433) and MARIADB, the MySqlConnector connection
// string without user, password and database (default Server=127.0.0.1;Port=3306).
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using MySqlConnector;

var port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
var mariadb = Environment.GetEnvironmentVariable("MARIADB") ?? "Server=127.0.0.1;Port=3306";
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, on MariaDB at {mariadb}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, mariadb).Run());
}

/// <summary>One client connection, with its MariaDB connection once logged in.</summary>
class Session(TcpClient client, string mariadb)
{
    const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, Prelogin = 0x12;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // SQL_Latin1_General_CP1_CI_AS

    readonly Stream stream = client.GetStream();
    MySqlConnection? db;
    int packetSize = 4096;
    byte packetId;

    public void Run()
    {
        try
        {
            for (var (type, data) = Read(); data != null; (type, data) = Read())
                Handle(type, data);
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    /// <summary>One whole message: the payloads of its packets up to the one marked end of message.</summary>
    (byte, byte[]?) Read()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            if (!Fill(header)) return (0, null);
            var payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!Fill(payload)) return (0, null);
            message.Write(payload);
            if ((header[1] & 0x01) != 0) return (header[0], message.ToArray());
        }
    }

    bool Fill(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Send(Tds reply)
    {
        var payload = reply.ToArray();
        int chunk = packetSize - 8, offset = 0;
        do
        {
            int length = Math.Min(chunk, payload.Length - offset);
            bool last = offset + length == payload.Length;
            // The SPID bytes are always zero in this stub; SQL Server puts the session's id there.
            stream.Write([Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, ++packetId, 0]);
            stream.Write(payload, offset, length);
            offset += length;
        } while (offset < payload.Length);
        stream.Flush();
    }

    void Handle(byte type, byte[] data)
    {
        var reply = new Tds();
        switch (type)
        {
            case Prelogin:
                // VERSION 9.0, ENCRYPTION not supported, INSTOPT, MARS off.
                reply.Bytes([0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF, 9, 0, 0, 0, 0, 0, 2, 0, 0]);
                break;
            case Login7:
                Login(data, reply);
                break;
            case SqlBatch:
                Execute(Encoding.Unicode.GetString(data, AllHeaders(data), data.Length - AllHeaders(data)), [], reply, false);
                break;
            case Rpc:
                ExecuteRpc(data, reply);
                break;
            case Attention:
                reply.Done(0xFD, DoneAttn, 0);
                break;
            default:
                reply.Error(0, 16, $"TDS message type {type} is not supported by this stand-in.").Done(0xFD, DoneError, 0);
                break;
        }
        if (reply.Length > 0) Send(reply);
    }

    static int AllHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    void Login(byte[] data, Tds reply)
    {
        // Only the user, password, database and packet size of the login are used here; SQL Server
        // also applies its language, option flags and other fields.
        string Field(int at) => Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, at), BitConverter.ToUInt16(data, at + 2) * 2);
        var user = Field(40);
        var database = Field(68);
        // The password is sent with each byte's nibbles swapped and then XORed with 0xA5.
        var password = new byte[BitConverter.ToUInt16(data, 46) * 2];
        for (int i = 0; i < password.Length; i++)
        {
            int b = data[BitConverter.ToUInt16(data, 44) + i] ^ 0xA5;
            password[i] = (byte)((b << 4 | b >> 4) & 0xFF);
        }
        var settings = new MySqlConnectionStringBuilder(mariadb)
        {
            UserID = user,
            Password = Encoding.Unicode.GetString(password),
            Database = database,
            AllowUserVariables = true,
        };
        try
        {
            db = new MySqlConnection(settings.ConnectionString);
            db.Open();
        }
        catch (MySqlException ex)
        {
            db = null;
            reply.Error(SqlNumber(ex), 14, ex.Number == 1049 ? $"Cannot open database \"{database}\" requested by the login. The login failed."
                                                          : $"Login failed for user '{user}'.").Done(0xFD, DoneError, 0);
            return;
        }
        reply.Token(0xE3, t => t.Byte(1).BVarchar(database).BVarchar(""));
        reply.Token(0xE3, t => t.Byte(7).Byte(5).Bytes(Collation).Byte(0));
        reply.Token(0xAD, t => t.Byte(1).Bytes([0x72, 0x09, 0x00, 0x02]).BVarchar("Microsoft SQL Server").Bytes([9, 0, 0x05, 0xDC]));
        int requested = BitConverter.ToInt32(data, 8);
        reply.Token(0xE3, t => t.Byte(4).BVarchar(requested.ToString()).BVarchar(packetSize.ToString()));
        reply.Done(0xFD, 0, 0);
        Send(reply);
        reply.Clear();
        // The requested size is taken as sent; SQL Server keeps a packet size within 512 to 32767
        // bytes.
        packetSize = requested;
    }

    /// <summary>A refused login is SQL Server's 18456 and an unknown database its 4060; other errors keep MariaDB's number.</summary>
    static int SqlNumber(MySqlException ex) => ex.Number switch { 1045 => 18456, 1049 => 4060, _ => ex.Number };

    void ExecuteRpc(byte[] data, Tds reply)
    {
        var reader = new RpcReader(data, AllHeaders(data));
        int nameLength = reader.UShort();
        bool executeSql = nameLength == 0xFFFF ? reader.UShort() == 10 : reader.Text(nameLength * 2).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
        reader.UShort();
        if (!executeSql)
        {
            // Every other procedure, by name or by id, is refused in this stub, while SQL Server
            // runs it.
            reply.Error(2812, 16, "Only sp_executesql is supported by this stand-in.").Done(0xFE, DoneError, 0);
            return;
        }
        var parameters = new List<(string Name, object? Value)>();
        try
        {
            while (!reader.End) parameters.Add(reader.Parameter());
        }
        catch (NotSupportedException ex)
        {
            reply.Error(8009, 16, ex.Message).Done(0xFE, DoneError, 0);
            return;
        }
        // The declaration string is skipped, so values are bound by the names they arrive with and
        // are not converted to the declared types as SQL Server converts them.
        Execute((string)parameters[0].Value!, parameters.Skip(2), reply, true);
    }

    /// <summary>Runs the statements, one result set after another; an RPC ends with its return status and DONEPROC.</summary>
    void Execute(string sql, IEnumerable<(string Name, object? Value)> parameters, Tds reply, bool rpc)
    {
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        ushort final = 0;
        long affected = 0;
        try
        {
            if (db == null) throw new InvalidOperationException("Not logged in.");
            using var command = new MySqlCommand(Translate(sql), db);
            foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            using var results = command.ExecuteReader();
            do
            {
                if (results.FieldCount > 0) reply.Done(done, DoneMore | DoneCount, ResultSet(results, reply));
            } while (results.NextResult());
            // One total count is sent for the whole batch, and a statement without rows gets no
            // DONE of its own, whereas SQL Server sends one after each statement.
            affected = Math.Max(results.RecordsAffected, 0);
            final = DoneCount;
        }
        catch (Exception ex) when (ex is MySqlException or InvalidOperationException or InvalidCastException or OverflowException)
        {
            reply.Error(ex is MySqlException my ? SqlNumber(my) : 50000, 16, ex.Message);
            final = DoneError;
        }
        if (rpc) reply.Byte(0x79).Int(0).Done(0xFE, final, affected);
        else reply.Done(0xFD, final, affected);
    }

    /// <summary>The catalog names that SQL Server has and MariaDB lacks, mapped to MariaDB's own.</summary>
    static string Translate(string sql) => sql
        .Replace("master..sysdatabases", "(SELECT SCHEMA_NAME AS name, ROW_NUMBER() OVER (ORDER BY SCHEMA_NAME) AS dbid, CAST(NULL AS DATETIME) AS crdate " +
                 "FROM information_schema.SCHEMATA WHERE SCHEMA_NAME NOT IN ('mysql', 'information_schema', 'performance_schema', 'sys')) AS sysdatabases", StringComparison.OrdinalIgnoreCase)
        .Replace("sys.all_objects", "(SELECT TABLE_NAME AS name, CASE TABLE_TYPE WHEN 'BASE TABLE' THEN 'U' ELSE 'V' END AS type " +
                 "FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()) AS all_objects", StringComparison.OrdinalIgnoreCase);

    /// <summary>COLMETADATA and a ROW for each row; returns the row count.</summary>
    static long ResultSet(MySqlDataReader results, Tds reply)
    {
        var schema = results.GetColumnSchema();
        var kinds = schema.Select(c => Type.GetTypeCode(c.DataType)).ToArray();
        var scales = schema.Select(c => Math.Clamp(c.NumericScale ?? 4, 0, 28)).ToArray();
        reply.Byte(0x81).UShort((ushort)kinds.Length);
        for (int i = 0; i < kinds.Length; i++)
        {
            // Every column is flagged nullable here, whatever its own nullability.
            reply.Int(0).UShort(0x0001);
            switch (kinds[i])
            {
                // Each small integer, bytes included, goes out as a 4-byte int and unsigned 32-bit
                // ones as bigint; a UInt64 past long's range throws OverflowException in
                // Convert.ToInt64, which Execute reports as an error.
                case TypeCode.Int32 or TypeCode.Int16 or TypeCode.SByte or TypeCode.Byte or TypeCode.UInt16: reply.Byte(0x26).Byte(4); break;
                case TypeCode.Int64 or TypeCode.UInt32 or TypeCode.UInt64: reply.Byte(0x26).Byte(8); break;
                // Precision is always 38 here rather than the column's own, and the scale is 4
                // when MariaDB gives none.
                case TypeCode.Decimal: reply.Byte(0x6A).Byte(17).Byte(38).Byte((byte)scales[i]); break;
                case TypeCode.DateTime: reply.Byte(0x6F).Byte(8); break;
                case TypeCode.Boolean: reply.Byte(0x68).Byte(1); break;
                case TypeCode.Double or TypeCode.Single: reply.Byte(0x6D).Byte(8); break;
                // Any other type, binary and GUID ones among them, is sent as nvarchar text made
                // by Convert.ToString and cut at 4000 characters.
                default: reply.Byte(0xE7).UShort(8000).Bytes(Collation); break;
            }
            reply.BVarchar(results.GetName(i));
        }
        long rows = 0;
        for (; results.Read(); rows++)
        {
            reply.Byte(0xD1);
            for (int i = 0; i < kinds.Length; i++)
            {
                object value = results.GetValue(i);
                bool isNull = value is DBNull;
                switch (kinds[i])
                {
                    case TypeCode.Int32 or TypeCode.Int16 or TypeCode.SByte or TypeCode.Byte or TypeCode.UInt16:
                        if (isNull) reply.Byte(0); else reply.Byte(4).Int(Convert.ToInt32(value));
                        break;
                    case TypeCode.Int64 or TypeCode.UInt32 or TypeCode.UInt64:
                        if (isNull) reply.Byte(0); else reply.Byte(8).Bytes(BitConverter.GetBytes(Convert.ToInt64(value)));
                        break;
                    case TypeCode.Decimal:
                        if (isNull) reply.Byte(0); else reply.Byte(17).Decimal((decimal)value, scales[i]);
                        break;
                    case TypeCode.DateTime:
                        if (isNull) reply.Byte(0); else reply.Byte(8).DateTime((DateTime)value);
                        break;
                    case TypeCode.Boolean:
                        if (isNull) reply.Byte(0); else reply.Byte(1).Byte((bool)value ? (byte)1 : (byte)0);
                        break;
                    case TypeCode.Double or TypeCode.Single:
                        if (isNull) reply.Byte(0); else reply.Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
                        break;
                    default:
                        if (isNull) reply.UShort(0xFFFF);
                        else
                        {
                            var text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)!;
                            var bytes = Encoding.Unicode.GetBytes(text.Length > 4000 ? text[..4000] : text);
                            reply.UShort((ushort)bytes.Length).Bytes(bytes);
                        }
                        break;
                }
            }
        }
        return rows;
    }
}

/// <summary>Writes a TDS token stream, little-endian.</summary>
class Tds : MemoryStream
{
    public Tds Byte(byte value) { WriteByte(value); return this; }
    public Tds Bytes(ReadOnlySpan<byte> value) { Write(value); return this; }
    public Tds UShort(ushort value) => Bytes(BitConverter.GetBytes(value));
    public Tds Int(int value) => Bytes(BitConverter.GetBytes(value));
    public Tds BVarchar(string value) => Byte((byte)value.Length).Bytes(Encoding.Unicode.GetBytes(value));
    public Tds UsVarchar(string value) => UShort((ushort)value.Length).Bytes(Encoding.Unicode.GetBytes(value));
    public void Clear() => SetLength(0);

    /// <summary>A token with a USHORT length before its body.</summary>
    public Tds Token(byte type, Action<Tds> body)
    {
        var inner = new Tds();
        body(inner);
        return Byte(type).UShort((ushort)inner.Length).Bytes(inner.ToArray());
    }

    public Tds Done(byte type, ushort status, long count) => Byte(type).UShort(status).UShort(0).Bytes(BitConverter.GetBytes(count));

    public Tds Error(int number, byte severity, string message) =>
        Token(0xAA, t => t.Int(number).Byte(1).Byte(severity).UsVarchar(message).BVarchar("SqlServerStandIn").BVarchar("").Int(1));

    /// <summary>DECIMALN at the column's scale: a sign byte, then the 128-bit magnitude.</summary>
    public Tds Decimal(decimal value, int scale)
    {
        var bits = decimal.GetBits(Math.Round(value, scale));
        var magnitude = ((new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | (uint)bits[0])
                        * BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
        var bytes = new byte[16];
        magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
        return Byte(bits[3] < 0 ? (byte)0 : (byte)1).Bytes(bytes);
    }

    /// <summary>DATETIME: days since 1900-01-01, then three-hundredths of a second since midnight.</summary>
    public Tds DateTime(DateTime value) =>
        Int((value.Date - new DateTime(1900, 1, 1)).Days).Int((int)Math.Round(value.TimeOfDay.TotalMilliseconds * 0.3));
}

/// <summary>Reads an RPC request: the procedure, then each parameter's name, status, TYPE_INFO and value.</summary>
class RpcReader(byte[] data, int position)
{
    public bool End => position >= data.Length;
    public byte Byte() => data[position++];
    public ushort UShort() { position += 2; return BitConverter.ToUInt16(data, position - 2); }
    byte[] Take(int count) { position += count; return data[(position - count)..position]; }
    public string Text(int bytes) => Encoding.Unicode.GetString(Take(bytes));

    public (string, object?) Parameter()
    {
        var name = Text(Byte() * 2);
        Byte();
        byte type = Byte();
        switch (type)
        {
            case 0xE7 or 0xEF or 0xA7 or 0xAF:
                int max = UShort();
                Take(5);
                byte[]? bytes = max == 0xFFFF ? Plp() : VarLength(UShort(), 0xFFFF);
                // Non-Unicode text is read as Latin-1 in this stub, not with the code page of the
                // collation skipped just before, as SQL Server reads it.
                return (name, bytes == null ? null : type is 0xE7 or 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes));
            case 0x26 or 0x68 or 0x6D or 0x6F:
                Byte();
                var raw = VarLength(Byte(), -1);
                return (name, raw == null || raw.Length == 0 ? null : type switch
                {
                    0x68 => raw[0] != 0,
                    0x6D => raw.Length == 8 ? BitConverter.ToDouble(raw) : BitConverter.ToSingle(raw),
                    0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(raw)).AddMilliseconds(BitConverter.ToUInt32(raw, 4) / 0.3),
                    _ => raw.Length switch { 1 => raw[0], 2 => BitConverter.ToInt16(raw), 4 => BitConverter.ToInt32(raw), _ => BitConverter.ToInt64(raw) },
                });
            case 0x6A or 0x6C:
                Byte(); Byte();
                byte scale = Byte();
                var dec = VarLength(Byte(), -1);
                if (dec == null || dec.Length == 0) return (name, null);
                var magnitude = new BigInteger(dec.AsSpan(1), isUnsigned: true);
                return (name, (decimal)magnitude / (decimal)Math.Pow(10, scale) * (dec[0] == 1 ? 1 : -1));
            // Any other type, fixed-length integers and binary among them, makes ExecuteRpc answer
            // with an error, while SQL Server accepts them.
            default:
                throw new NotSupportedException($"Parameter type 0x{type:X2} of {name} is not supported by this stand-in.");
        }
    }

    byte[]? VarLength(int length, int nullLength) => length == nullLength ? null : Take(length);

    /// <summary>PLP: the total length (all ones for NULL), then chunks until one of length 0.</summary>
    byte[]? Plp()
    {
        if (BitConverter.ToUInt64(Take(8)) == ulong.MaxValue) return null;
        var value = new MemoryStream();
        for (int chunk = BitConverter.ToInt32(Take(4)); chunk != 0; chunk = BitConverter.ToInt32(Take(4)))
            value.Write(Take(chunk));
        return value.ToArray();
    }
}
