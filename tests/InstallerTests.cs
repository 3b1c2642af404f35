/*
 * Runs the installer script twice against a SQL Server process of its own, started on a free local
 * port. The first run must create and seed the FileManage database and write its connection string
 * into web.config. The second run must leave existing data in place. The test copies the installer
 * assembly, web.config and the database backup into a temporary directory and runs the script
 * there through the csharp tool. It then kills the server and deletes the directory even when an
 * assertion fails.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FileManage.Tests
{
	/// <summary>
	/// SetupClass.InstallerDB as the start command drives it (host/install.csx), against a fresh
	/// stand-in SQL Server of its own.
	/// </summary>
	public class InstallerTests
	{
		static readonly string RepoRoot = FindRepoRoot();

		/// <summary>
		/// Walks up from the test binaries to the first directory holding FileManage.slnx, so the
		/// tests must run from inside that tree.
		/// </summary>
		static string FindRepoRoot()
		{
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "FileManage.slnx")))
				dir = dir.Parent;
			return dir.FullName;
		}

		static void Run(string file, string arguments, string workDir)
		{
			ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = workDir, RedirectStandardOutput = true, RedirectStandardError = true };
			using (Process process = Process.Start(start))
			{
				// Both streams go into the assertion message, so a failing run shows everything
				// the tool printed.
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				Assert.True(process.ExitCode == 0, output);
			}
		}

		[Fact]
		public void InstallCreatesTheDatabaseOnceAndRewritesTheConnectString()
		{
			string dir = Path.Combine(Path.GetTempPath(), "fm-install-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "bin"));
			string site = Path.Combine(RepoRoot, "web");
			File.Copy(Path.Combine(site, "SetupClass.dll"), Path.Combine(dir, "SetupClass.dll"));
			File.Copy(Path.Combine(site, "web.config"), Path.Combine(dir, "web.config"));
			File.Copy(Path.Combine(site, "bin", "DataBase.bak"), Path.Combine(dir, "bin", "DataBase.bak"));

			// Port 0 lets the system pick a free port; the listener stops at once so the server
			// can bind that port.
			TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Process server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(RepoRoot, "stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll") + "\" " + port + " \"" + Path.Combine(dir, "sql") + "\"") { UseShellExecute = false });
			try
			{
				// Polls every 200 ms until the server accepts a connection; once 101 attempts have
				// failed, the next SocketException fails the test.
				for (int i = 0; ; i++)
				{
					try { new TcpClient("127.0.0.1", port).Close(); break; }
					catch (SocketException) { if (i > 100) throw; Thread.Sleep(200); }
				}
				string install = "-r:\"" + Path.Combine(dir, "SetupClass.dll") + "\" -r:System.Configuration.Install \"" + Path.Combine(RepoRoot, "host/install.csx") + "\" -- server=127.0.0.1," + port + " user=sa pwd=";
				Run("csharp", install, dir);

				// Reads the value that the install wrote into the ConnectString setting of the
				// copied web.config.
				string connect = Regex.Match(File.ReadAllText(Path.Combine(dir, "web.config")), "key=\"ConnectString\" value=\"([^\"]*)\"").Groups[1].Value;
				Assert.Equal("user id=sa;pwd=;data source=127.0.0.1," + port + ";initial catalog=FileManage", connect);
				using (SqlConnection con = new SqlConnection(connect))
				{
					con.Open();
					Assert.Equal("admin", new SqlCommand("select PassWord from Pdm_UserID where UserID='ADMINSYS'", con).ExecuteScalar());
					Assert.Equal(0, new SqlCommand("select count(1) from Pdm_SysData", con).ExecuteScalar());
					// Marks a row so that the second run can show it keeps an existing database's
					// data.
					new SqlCommand("update Base_Department set Remarks='kept' where DeptID='01'", con).ExecuteNonQuery();
				}

				Run("csharp", install, dir);
				using (SqlConnection con = new SqlConnection(connect))
				{
					con.Open();
					Assert.Equal("kept", new SqlCommand("select Remarks from Base_Department where DeptID='01'", con).ExecuteScalar());
				}
			}
			finally
			{
				server.Kill();
				server.WaitForExit();
				Directory.Delete(dir, true);
			}
		}
	}
}
