// A stand-in for Microsoft SQL Server for this project's tests and runs; not SQL Server.
// It listens on 127.0.0.1, speaks the TDS protocol to System.Data.SqlClient (Mono's) and runs the
// T-SQL that the program sends on SQLite, one SQLite file per database, with the collation
// Chinese_PRC_CI_AS (case-insensitive, code page 936). It does what this project's code and
// database script need and nothing more; anything else fails with a SQL error.
//
// Usage: SqlServerStandIn [port (default 1433)] [data folder (default <temp>/fm-sqldata)]
// The data folder holds master.sqlite, whose table sysdatabases lists the databases and their files.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string dataDir = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "fm-sqldata");
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var catalog = new Catalog(dataDir);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, data folder {catalog.DataDir}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Connection.Serve(client, catalog)) { IsBackground = true }.Start();
            }
        }
    }
}
