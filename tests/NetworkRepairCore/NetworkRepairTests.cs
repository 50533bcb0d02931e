using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Intuit.SYBEVAN.DataHelper.CFScan;
using Microsoft.Win32;
using NetworkRepairCore;
using Tests.Utilities;
using Xunit;

namespace Tests.NetworkRepairCore
{
    /// <summary>
    /// Network check and repair under Mono with the stand-ins: an installed version seeded in the
    /// registry (an empty program file in a temporary folder) and a company file beside it, named
    /// with '\' as the code joins paths.
    /// </summary>
    public class NetworkRepairTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string cwd = Directory.GetCurrentDirectory();
        private readonly string path = Environment.GetEnvironmentVariable("PATH");
        private readonly string tmp = Environment.GetEnvironmentVariable("TMPDIR");
        private string CompanyFile { get { return dir + "\\co.qbw"; } }

        public NetworkRepairTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "/co.qbw", "company");
            File.WriteAllText(dir + "/qbw.exe", "");
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(cwd);
            Environment.SetEnvironmentVariable("PATH", path);
            Environment.SetEnvironmentVariable("TMPDIR", tmp);
            foreach (string pid in Directory.GetFiles(dir, "sc-*.pid"))
                Process.GetProcessById(int.Parse(File.ReadAllText(pid))).Kill();
            QBConnectivity.m_QBInstances.Clear();
            foreach (string key in new[] { QBProductsTests.ProductsKey, DbMgrKey(28), DbMgrKey(34), ServiceKey(34) })
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Directory.Delete(dir, true);
        }

        private static string Const(Type type, string name)
        {
            return (string)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static string DbMgrKey(int major) { return Const(typeof(CFFinder), "QB_DBMGR_REGISTRY_LOCATION") + major; }

        internal static string ServiceKey(int major) { return Const(typeof(QBConnectivity), "REGISTRY_PATH_STRING") + major; }

        /// <summary>
        /// Seeds an installed "pro" version; hosting mode and the database port of the service
        /// parameters (read for versions 29 and up) when given.
        /// </summary>
        private void Install(int major, string hostingMode, int dbPort)
        {
            using (RegistryKey pro = Registry.LocalMachine.CreateSubKey(QBProductsTests.ProductsKey + "\\" + major + ".0\\pro"))
            {
                pro.SetValue("Product", "Pro");
                pro.SetValue("Path", dir + "/qbw.exe");
            }
            if (hostingMode != null)
                using (RegistryKey mgr = Registry.LocalMachine.CreateSubKey(DbMgrKey(major)))
                    mgr.SetValue("HostingMode", hostingMode);
            if (dbPort > 0)
                using (RegistryKey svc = Registry.LocalMachine.CreateSubKey(ServiceKey(major) + "\\Parameters"))
                    svc.SetValue("Parameters", "-n host -x tcpip(port=" + dbPort + ")");
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void CheckReportsHostingFileOpenAndPortFinder()
        {
            Install(28, "hostingservice", 0);
            NetworkRepair repair = new NetworkRepair();
            Assert.True(repair.QBInstallationFound);
            repair.FileFullName = CompanyFile;
            NetworkConnectivityStatus status = repair.CheckNetworkAccessToFile();

            Assert.True(status.HostingMode);
            Assert.Equal("hostingservice", status.HostingModeType);
            Assert.Equal(ConnectivityStatus.Green, status.FileOpenStatus);
            Assert.True(status.FileDirWritable);
            // Nothing answers on the port finder's port of this machine.
            Assert.Equal(ConnectivityStatus.Red, status.PortFinderService);
            Assert.Equal(FirewallStatus.DisabledExceptionNotDefined, status.WindowsFirewall);
            // No port-finder INI: its default start 32 plus (28 - 19) times its default range 32.
            Assert.Equal(320, status.OldportNumber);
            Assert.False(status.DBServiceReachable);

            // Not a regular file: the engine cannot open it as a company file.
            repair = new NetworkRepair();
            repair.FileFullName = "/dev/null";
            Assert.Equal(ConnectivityStatus.Red, repair.CheckNetworkAccessToFile().FileOpenStatus);
        }

        /// <summary>
        /// The repair on the server while its database service runs: the configured port is in
        /// use, so a free port goes into the service parameters, the service commands (through the
        /// "cmd" and "sc" stand-ins beside the tests) start the database service there, and it is
        /// reachable.
        /// </summary>
        [Fact]
        public void RepairStartsTheDatabaseServiceOnTheNewPort()
        {
            int dbPort = FreePort();
            Install(34, "hostingservice", dbPort);
            NetworkRepair repair = new NetworkRepair();
            repair.FileFullName = CompanyFile;
            repair.QBConnectionInfo(CompanyFile);
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + ":" + path);
            // The services "sc" starts keep their pid files here, to be ended with the test.
            Environment.SetEnvironmentVariable("TMPDIR", dir);
            TcpListener db = new TcpListener(IPAddress.Loopback, dbPort);
            db.Start();
            try
            {
                Assert.True(repair.CheckNetworkAccessToFile().DBServiceReachable);
                NetworkConnectivityStatus status = repair.RepairNetworkAccessToFile();
                int newPort = new QBConnectivity().GetDBPort(34);
                Assert.NotEqual(dbPort, newPort);
                Assert.True(status.DBServiceReachable);
                Assert.Equal(newPort, status.NewportNumber);
            }
            finally
            {
                db.Stop();
            }
        }

        [Fact]
        public void RemoteHostPortsAreReportedOpenOrClosed()
        {
            TcpListener db = new TcpListener(IPAddress.Loopback, 0);
            db.Start();
            int dbPort = ((IPEndPoint)db.LocalEndpoint).Port;
            Install(34, null, dbPort);
            NetworkRepair repair = new NetworkRepair();
            repair.RemoteHosting = true;
            repair.HostName = "localhost";
            NetworkConnectivityStatus status = repair.CheckNetworkAccessToFile();
            Assert.Equal(dbPort, status.OldportNumber);
            // The database port answers; only the port finder's is reported closed.
            Assert.DoesNotContain(status.PortsStatus, s => s.Contains(dbPort.ToString()));
            Assert.Single(status.PortsStatus);
            Assert.Equal(ConnectivityStatus.Red, status.PortFinderService);

            db.Stop();
            repair = new NetworkRepair();
            repair.RemoteHosting = true;
            repair.HostName = "localhost";
            status = repair.CheckNetworkAccessToFile();
            Assert.Equal(2, status.PortsStatus.Length);
            Assert.Contains(dbPort.ToString(), status.PortsStatus[0]);

            // Only the host's address known: its ports are checked all the same.
            repair.HostName = "";
            repair.IPAddress = "127.0.0.1";
            Assert.Equal(2, repair.GetPortStatusForQuickBooks().Length);
        }

        [Fact]
        public void RepairTakesAHostWhoseNameIsPartOfThisOnesAsRemote()
        {
            NetworkRepair repair = new NetworkRepair();
            repair.FileFullName = CompanyFile;
            repair.HostName = Dns.GetHostName().Substring(1);
            repair.RepairNetworkAccessToFile();
            Assert.False(repair.m_isIpAddressLocal);
        }

        [Fact]
        public void NdFileIsCreatedAndItsPathRewrittenKeepingTheRest()
        {
            CFFinder finder = new CFFinder();
            Assert.Equal(CFFinder.cfReturnCodes.Success, finder.CreateNdFile(CompanyFile, true, 28));
            string nd = dir + "/co.qbw.ND";
            string[] created = File.ReadAllLines(nd);
            Assert.Contains("[NetConnect]", created);
            Assert.Contains("FilePath=" + CompanyFile, created);

            // The application's reader of the .ND file finds what was written.
            string ip, engine, port, guid;
            int mode;
            Assert.Equal(1, new QBConnectivity().GetQBServerInfoFromNDFile(CompanyFile, out ip, out engine, out port, out mode, out guid));
            Assert.Equal("QB_" + Dns.GetHostName() + "_28", engine);
            Assert.Equal(1, mode);
            Assert.Contains("ServerPort=" + port, created);

            // A stale path is reported and fixed; every other line stays.
            File.WriteAllLines(nd, created.Select(l => l.StartsWith("FilePath=") ? "FilePath=" + dir + "\\moved.qbw" : l));
            Assert.Equal(CFFinder.cfReturnCodes.NdFileHasProblem, finder.CreateNdFile(CompanyFile, true, 28));
            Assert.Equal(created, File.ReadAllLines(nd));
            Assert.Equal(CFFinder.cfReturnCodes.Success, finder.ReWriteNDFileWithNotification(CompanyFile, false));
            Assert.Equal(created, File.ReadAllLines(nd));
        }

        [Fact]
        public void ScanRecordsTheNdFilesItCreatesAndReportsAMissingFolder()
        {
            CFFinder finder = new CFFinder();
            finder.FindFiles(dir, CFFinder.qbFileTypes, false);
            Assert.Equal(dir + "/co.qbw.nd", Assert.Single(finder._ndFileList));
            Assert.Equal(CFFinder.cfReturnCodes.InvalidDirectory, finder.FindFiles(dir + "/missing", CFFinder.qbFileTypes, false));
        }
    }
}
