using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBRepairTool;
using Microsoft.Win32;
using NetworkRepairCore;
using Tests.NetworkRepairCore;
using Tests.Utilities;
using Xunit;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// The network diagnosis of this computer and the remote-host check, driven through the main
    /// window, with an installed version seeded in the registry and a company file in a temporary
    /// folder.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "fdtnet-" + Guid.NewGuid().ToString("N"));
        private readonly string m_cwd = Directory.GetCurrentDirectory();

        public NetworkTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(Path.Combine(m_dir, "qbw.exe"), "");
            File.WriteAllText(Path.Combine(m_dir, "Company.qbw"), "company data");
            using (RegistryKey pro = Registry.LocalMachine.CreateSubKey(QBProductsTests.ProductsKey + "\\34.0\\pro"))
            {
                pro.SetValue("Product", "Pro");
                pro.SetValue("Path", Path.Combine(m_dir, "qbw.exe"));
            }
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(m_cwd);
            // Filled once per process by the check; the next test reads its own registry.
            QBConnectivity.m_QBInstances.Clear();
            Registry.LocalMachine.DeleteSubKeyTree(QBProductsTests.ProductsKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(NetworkRepairTests.ServiceKey(34), false);
            // A share left for a folder gone makes "net usershare info" fail for every share.
            if (NetworkFolderShareSettings.IsFolderSharedOverNetwork(Path.Combine(m_dir, "Company.qbw")))
                Process.Start("net", "usershare delete " + Path.GetFileName(m_dir)).WaitForExit();
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// The network option (after the file option was picked first) on a file of this
        /// computer, from a workstation: the check runs and its problems are listed.
        /// </summary>
        [Fact]
        public void NetworkOnlyListsTheProblemsFound()
        {
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                FDTScreenTests.Get<RadioButton>(form, "FileDiagnosisOnly").Checked = true;
                FDTScreenTests.Get<RadioButton>(form, "LocalHostNDTButton").Checked = true;
                controller.FileSelected(Path.Combine(m_dir, "Company.qbw"));
                FDTScreenTests.WaitFor(controller, Screen.QueryUserToShowNetworkResults);
                FDTScreenTests.Get<RadioButton>(form, "NDTQueryRadioBtnYes").Checked = true;
                FDTScreenTests.Click(form, "CancelBtn");
                FDTScreenTests.WaitFor(controller, Screen.NDTOnlyResult);

                Assert.Equal(ConnectivityStatus.Green, controller.NetworkCheckStatus.FileOpenStatus);
                Assert.True(controller.NetworkCheckStatus.FileDirWritable);
                Assert.True(FDTScreenTests.Get<Panel>(form, "fileDiagFinalRessultScreenTopPanel").Visible);
                // Nothing answers for the database service: a workstation is told where to look.
                string shown = FDTScreenTests.Get<RichTextBox>(form, "NetworkResultDetail").Text;
                Assert.Contains(controller.NetworkCheckStatus.HostIsReachable ? "QBDBServer unreachable" : "Server/Host machine is down", shown);
            }
        }

        /// <summary>
        /// A server whose company-file folder is not shared is asked to share it; after "Yes" the
        /// result reports the folder as the system has it.
        /// </summary>
        [Fact]
        public void ServerIsAskedToShareTheFolder()
        {
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                FDTScreenTests.Get<RadioButton>(form, "LocalHostNDTButton").Checked = true;
                string file = Path.Combine(m_dir, "Company.qbw");
                controller.FileSelected(file);
                FDTScreenTests.WaitFor(controller, Screen.QueryUserToShowNetworkResults);
                FDTScreenTests.Click(form, "CancelBtn");
                FDTScreenTests.WaitFor(controller, Screen.SharingFolders);
                Assert.False(controller.NetworkCheckStatus.IsCompanyFileFolderShared);

                FDTScreenTests.Get<RadioButton>(form, "ShareFoldersRadioBtnYes").Checked = true;
                FDTScreenTests.Click(form, "CancelBtn");
                FDTScreenTests.WaitFor(controller, Screen.NDTOnlyResult);
                bool shared = NetworkFolderShareSettings.IsFolderSharedOverNetwork(file);
                Assert.Equal(shared, controller.NetworkCheckStatus.IsCompanyFileFolderShared);
                Assert.Equal(shared ? "1" : "0", controller.m_tracker.GetKeyValueFromSplunkDictionary("FolderShared"));
                Assert.Equal(!shared, FDTScreenTests.Get<List<string>>(form, "m_NetworkResultDispParams").Contains("* Folder containing company file is not shared."));
            }
        }

        /// <summary>
        /// Next on the sharing question before any check has given a status goes on to the result.
        /// </summary>
        [Fact]
        public void SharingQuestionWithoutAStatusGoesOnToTheResult()
        {
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                controller.m_bNDTResultOnly = true;
                typeof(FDTScreen).GetMethod("SetScreen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Screen.SharingFolders });
                Assert.Null(controller.NetworkCheckStatus);
                FDTScreenTests.Click(form, "CancelBtn");
                FDTScreenTests.WaitFor(controller, Screen.NDTOnlyResult);
            }
        }

        /// <summary>
        /// The network part of a file-and-network result after a file repair that failed notes
        /// that the tool is run again after restoring the backup.
        /// </summary>
        [Fact]
        public void FileAndNetworkResultAfterAFailedRepairNotesTheBackup()
        {
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                Assert.True(controller.m_bOptionFileAndNetwork);
                FDTScreenTests.Get<Label>(form, "TopLabel").Text = "Diagnosis";
                typeof(FDTScreen).GetMethod("ResizeAndSetNetworkResultWidgest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { 0 });
                Label title = FDTScreenTests.Get<Label>(form, "NetworkResultSummaryTitle");
                Assert.Equal("Note: Be sure to run File Doctor again after restoring your backup", title.Text);
                Assert.Contains(title, FDTScreenTests.Get<FlowLayoutPanel>(form, "networkResultPanelflowLayoutPanel").Controls.Cast<Control>());
            }
        }

        /// <summary>
        /// Advanced, the remote-host option, and a host whose database port listens: only the
        /// closed ports are reported, for that host.
        /// </summary>
        [Fact]
        public void RemoteHostCheckReportsThatHostsPorts()
        {
            TcpListener db = new TcpListener(IPAddress.Loopback, 0);
            db.Start();
            int dbPort = ((IPEndPoint)db.LocalEndpoint).Port;
            using (RegistryKey svc = Registry.LocalMachine.CreateSubKey(NetworkRepairTests.ServiceKey(34) + "\\Parameters"))
                svc.SetValue("Parameters", "-n host -x tcpip(port=" + dbPort + ")");
            try
            {
                using (FDTScreen form = FDTScreenTests.ShowScreen())
                {
                    Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                    controller.NotifyUserAction(UserAction.AdvancedFix);
                    FDTScreenTests.WaitFor(controller, Screen.Advanced);
                    FDTScreenTests.Get<RadioButton>(form, "RemoteHostNDTButton").Checked = true;
                    FDTScreenTests.Click(form, "DiagnoseButton");
                    FDTScreenTests.WaitFor(controller, Screen.HostingServer);
                    FDTScreenTests.Get<TextBox>(form, "HostNameTextBox").Text = "127.0.0.1";
                    FDTScreenTests.Click(form, "DiagnoseButton");
                    FDTScreenTests.WaitFor(controller, Screen.NDTOnlyResult);

                    Assert.True(controller.NetworkCheckStatus.RemoteHostingServer);
                    Assert.True(controller.NetworkCheckStatus.HostIsReachable);
                    List<string> shown = FDTScreenTests.Get<List<string>>(form, "m_NetworkResultDispParams");
                    Assert.Contains(shown, s => s.EndsWith("on 'localhost'."));
                    Assert.DoesNotContain(shown, s => s.Contains("Port number " + dbPort));
                }
            }
            finally
            {
                db.Stop();
            }
        }
    }
}
