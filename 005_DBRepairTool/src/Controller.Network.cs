using System;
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
        /// After the server/workstation question: checks and repairs network access to the file on
        /// a worker. A server whose company-file folder is not shared is asked to share it first.
        /// </summary>
        private void DoNetworkDiagnosis()
        {
            RaiseScreen(Screen.DiagnoseRepair);
            RunWorker("NetworkDiagnosis", delegate
            {
                RaiseStatus(UpdateState.DiagnoseRepair, "Checking network access to your company file...");
                m_NWCore.FileFullName = CompanyFileFullPath;
                m_NWCore.RemoteHosting = false;
                m_NWCore.QBConnectionInfo(CompanyFileFullPath);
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
        /// Checks the connection to a server; an empty name means this computer.
        /// </summary>
        public void HostSelected(string hostName)
        {
            m_NWCore.RemoteHosting = true;
            m_NWCore.HostName = string.IsNullOrEmpty(hostName) ? Environment.MachineName : hostName;
            m_NWCore.FileFullName = "";
            m_bNDTResultOnly = true;
            RunNDT = true;
            FileDiagnosis = false;
            RaiseScreen(Screen.DiagnoseRepair);
            RunWorker("HostCheck", delegate
            {
                RaiseStatus(UpdateState.DiagnoseRepair, "Checking the connection to " + m_NWCore.HostName + "...");
                NetworkCheckStatus = m_NWCore.CheckNetworkAccessToFile();
                if (!m_cancelled)
                    RaiseTrackData();
            });
        }

        private void ShareCompanyFileFolder()
        {
            bool shared = m_NWCore.ShareFolder(CompanyFileFullPath) != (int)NetworkFolderShareSettings.SharingFolderErr.Failure;
            m_tracker.AddToSplunkDictionary("FolderShared", shared ? "1" : "0");
            if (NetworkCheckStatus != null)
                NetworkCheckStatus.IsCompanyFileFolderShared = shared;
            RaiseTrackData();
        }
    }
}
