// Stand-in for Microsoft SQL Server: a TDS 7.4 listener on 127.0.0.1 that takes the System.Data.SqlClient
// of Mono and hands each statement on to a local PostgreSQL through Npgsql.
//
//   dotnet SqlServer.dll <port> [<Npgsql connection string>] [<folder of db/*.sql>]
//
// What it takes: PRELOGIN (no encryption), LOGIN7 (a SQL login whose password matches the one kept in the table
// sql_logins (tsql.sql), else error 18456 "Login failed for user '<name>'."; one that asks to change its password
// (SqlConnection.ChangePassword) has the new one stored; a login with integrated security would be
// taken unchecked, but Mono's client fails before it sends one: its GSSAPI finds no Kerberos), SQL batches, RPC (sp_executesql and stored procedures), transaction manager
// requests, MARS (SMP), attention, reset of a pooled connection, USE and ChangeDatabase, ALTER LOGIN [x] WITH PASSWORD = '...'
// (the new password in sql_logins). Errors go back as ERROR tokens (number 50000, class 16) carrying PostgreSQL's message.
//
// Databases: every SQL Server database (prism, prism_security, master, msdb) is a PostgreSQL schema of
// the same name in lower case; the current database is the search path ("<db>", public). The T-SQL
// built-ins live in the public schema (tsql.sql beside this file). Names ignore case: PostgreSQL folds them
// to lower case, and a result column gets back the spelling that the statement, or else db/*.sql, gives it.
//
// Stored procedures are PostgreSQL functions: a procedure dbo.SP_X(@a int, @b int OUTPUT) is the function
// sp_x(a int, inout b int ...) in its database's schema, called as SELECT * FROM sp_x("a" => $1, "b" => $2)
// with every parameter the client sends, by name. What the function returns decides what the client gets:
//   - if one of its result columns is named after an OUTPUT parameter, is named return_value, or is a
//     refcursor, the first row is read as output: OUTPUT parameters by name, return_value as the return
//     status, and each refcursor is fetched and sent as a result set, in column order
//     (e.g. sp_x(a int, inout b int, out return_value int, out rows refcursor));
//   - otherwise its rows are the procedure's result set (RETURNS TABLE / SETOF / a scalar), and a void
//     function sends none. The return status is then 0.
// A table-valued parameter reaches the function as an array of the composite type of the same name.
//
// Results go out as int, bigint, smallint (tinyint for a table or view column of the domain tinyint), bit, decimal(38,s), float, real, datetime, uniqueidentifier,
// nvarchar(max) (text and every other type) and varbinary(max) (bytea, which also stands for binary and
// rowversion).
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class Program
{
    public static string PgConnection = "Host=127.0.0.1;Port=55432;Username=postgres;Database=postgres";
    /// <summary>Lower-case name to the spelling db/*.sql gives it.</summary>
    public static readonly Dictionary<string, string> Spellings = new();

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        if (args.Length > 1) PgConnection = args[1];
        if (args.Length > 2)
            foreach (var f in Directory.GetFiles(args[2], "*.sql"))
                foreach (Match m in Regex.Matches(File.ReadAllText(f), @"\b[A-Za-z_][A-Za-z0-9_]*\b"))
                    if (m.Value.Any(char.IsUpper)) Spellings.TryAdd(m.Value.ToLowerInvariant(), m.Value);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
        for (;;)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() =>
            {
                using (client)
                    try { new Session(client.GetStream()).Run(); }
                    catch (Exception e) when (e is EndOfStreamException or IOException) { }
                    catch (Exception e) { Console.Error.WriteLine(e); }
            }) { IsBackground = true }.Start();
        }
    }
}
