using System;
using System.IO;
using NetworkRepairCore;

namespace DBRepairTool
{
    /// <summary>
    /// The network diagnosis of this computer for the chosen company file, and the connectivity
    /// check of a remote host.
    /// </summary>
    public partial class Controller
    {
        /// <summary>
        /// The settings the connectivity layer reads on every check (help links, log lists), beside
        /// the program. Without the file the defaults apply.
        /// </summary>
        private static readonly string NetworkIniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QBConnectivityTool.ini");

        /// <summary>
        /// After the server/workstation question: checks and repairs network access to the file on
        /// a worker. A server whose company-file folder is not shared is asked to share it first.
        /// </summary>
        private void DoNetworkDiagnosis()
        {
            string file = NetworkPath(CompanyFileFullPath);
            RaiseScreen(Screen.DiagnoseRepair);
            RunWorker("NetworkDiagnosis", delegate
            {
                RaiseStatus(UpdateState.DiagnoseRepair, "Checking network access to your company file...");
                m_NWCore.iniFile = NetworkIniFile;
                m_NWCore.FileFullName = file;
                m_NWCore.RemoteHosting = false;
                m_NWCore.QBConnectionInfo(file);
                NetworkCheckStatus = m_NWCore.CheckNetworkAccessToFile();
                RaiseStatus(UpdateState.DiagnoseRepair, "Repairing network access to your company file...");
                NetworkConnectivityStatus repaired = m_NWCore.RepairNetworkAccessToFile();
                if (repaired != null)
                    NetworkCheckStatus = repaired;
                if (m_cancelled)
                    return;
                if (!m_NWCore.IsWorkStation() && IsFileLocal() && !NetworkCheckStatus.IsCompanyFileFolderShared)
                    OnUiThread(delegate { RaiseScreen(Screen.SharingFolders); });
                else
                    RaiseTrackData();
            });
        }

        /// <summary>
        /// Checks the reachability and ports of a server; an empty name means this computer.
        /// </summary>
        public void HostSelected(string hostName)
        {
            m_NWCore.iniFile = NetworkIniFile;
            m_NWCore.RemoteHosting = true;
            m_NWCore.HostName = hostName;
            m_NWCore.FileFullName = "";
            m_bNDTResultOnly = true;
            m_bOptionFileAndNetwork = false;
            RunNDT = true;
            FileDiagnosis = false;
            RaiseScreen(Screen.DiagnoseRepair);
            RunWorker("HostCheck", delegate
            {
                RaiseStatus(UpdateState.DiagnoseRepair, "Checking the connection to " + (hostName.Length > 0 ? hostName : "this computer") + "...");
                NetworkCheckStatus = m_NWCore.CheckNetworkAccessToFile();
                if (!m_cancelled)
                    RaiseTrackData();
            });
        }

        private void ShareCompanyFileFolder()
        {
            bool shared = m_NWCore.ShareFolder(NetworkPath(CompanyFileFullPath)) != (int)NetworkFolderShareSettings.SharingFolderErr.Failure;
            m_tracker.AddToSplunkDictionary("FolderShared", shared ? "1" : "0");
            if (NetworkCheckStatus != null)
                NetworkCheckStatus.IsCompanyFileFolderShared = shared;
            RaiseTrackData();
        }

        /// <summary>
        /// The file as the network core takes it apart, at '\'. Under Mono the path has '/' (and
        /// MONO_IOMAP maps '\' back); its leading root is kept so it is not read as a UNC path. On
        /// Windows the path is unchanged.
        /// </summary>
        private static string NetworkPath(string file)
        {
            return file.Substring(0, 1) + file.Substring(1).Replace(Path.DirectorySeparatorChar, '\\');
        }
    }
}
