// Stand-in for sqlcmd, SQL Server's command-line tool, which cannot be had here: what 004's password dialog
// (formChangeUserPassword) runs through cmd.exe to change a login's password,
//
//   sqlcmd -S <server> -U <login> -P <password> -Z <new password> -m-1
//
// (the script sqlcmd beside this file, on the PATH, runs this program). It logs in to the server as the login
// with its password and changes that login's password (ALTER LOGIN), printing nothing when that works; else it
// prints the server's messages (-m-1: all of them), as sqlcmd does, e.g. "Login failed for user '<login>'.".
using Microsoft.Data.SqlClient;

string Arg(string name) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? args[i + 1] : "";
string Quoted(string s, char quote, char end) => quote + s.Replace(end.ToString(), end + end.ToString()) + end;

var connection = new SqlConnectionStringBuilder { DataSource = Arg("-S"), UserID = Arg("-U"), Password = Arg("-P"), Encrypt = SqlConnectionEncryptOption.Optional };
try
{
    using var conn = new SqlConnection(connection.ConnectionString);
    conn.InfoMessage += (_, e) => Console.WriteLine(e.Message);
    conn.Open();
    new SqlCommand($"ALTER LOGIN {Quoted(Arg("-U"), '[', ']')} WITH PASSWORD = N{Quoted(Arg("-Z"), '\'', '\'')} OLD_PASSWORD = N{Quoted(Arg("-P"), '\'', '\'')}", conn).ExecuteNonQuery();
}
catch (SqlException e)
{
    foreach (SqlError error in e.Errors)
        Console.WriteLine("Msg {0}, Level {1}, State {2}, Server {3}, Line {4}\n{5}", error.Number, error.Class, error.State, error.Server, error.LineNumber, error.Message);
    return 1;
}
return 0;
