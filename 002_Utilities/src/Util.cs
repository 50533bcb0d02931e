using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Utilities
{
    /// <summary>
    /// Helpers shared by every part: processes of the application and its database manager, file
    /// housekeeping, checks of the user, the OS and input, and opening links and folders.
    /// </summary>
    public static class Util
    {
        private const string QB_PROCESS_NAME = "QBW32";
        private const string QB_DBMGR_PROCESS_PREFIX = "QBDBMgr";
        private static readonly string[] DB_PROCESS_PREFIXES = { "dbsrv", "dbeng" };
        private const string BACKUP_FOLDER = @"\BackupFile";

        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetDbFileStatus(string qbwFile, StringBuilder startOffset);
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void GetCompanyFileInfo(StringBuilder version, StringBuilder release);
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void GetQBFlavour(StringBuilder flavour);

        #region processes
        private static Process[] ProcessesStartingWith(string prefix)
        {
            return Process.GetProcesses().Where(p =>
            {
                try { return p.ProcessName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase); }
                catch (Exception) { return false; }
            }).ToArray();
        }

        private static void Kill(Process[] procs)
        {
            foreach (Process p in procs)
            {
                try
                {
                    log.Info("Stopping process " + p.ProcessName + " (" + p.Id + ")");
                    p.Kill();
                    p.WaitForExit(5000);
                }
                catch (Exception ex)
                {
                    log.Error("Could not stop process " + p.ProcessName + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Stops the database engine processes that the diagnosis engine leaves running.
        /// </summary>
        public static void KillDbProc()
        {
            foreach (string prefix in DB_PROCESS_PREFIXES)
                Kill(ProcessesStartingWith(prefix));
        }

        /// <summary>
        /// Stops the database manager processes; qbdtPath, when given, is the program whose
        /// manager is meant, but every manager is stopped.
        /// </summary>
        public static void DeleteRunningQBDBMgrProcs(string qbdtPath)
        {
            Kill(ProcessesStartingWith(QB_DBMGR_PROCESS_PREFIX));
        }

        /// <summary>
        /// Looks for running instances of the application (the program in qbdtPath, or any
        /// version). With checkOnly it returns false when one is running and leaves it alone;
        /// otherwise it stops them. Returns true when none is left running.
        /// </summary>
        public static bool DeleteRunningQBProcs(bool checkOnly, string qbdtPath)
        {
            string name = string.IsNullOrEmpty(qbdtPath) ? QB_PROCESS_NAME : Path.GetFileNameWithoutExtension(qbdtPath.Replace('\\', Path.DirectorySeparatorChar));
            Process[] procs = Process.GetProcesses().Where(p =>
            {
                try { return p.ProcessName.Equals(name, StringComparison.OrdinalIgnoreCase); }
                catch (Exception) { return false; }
            }).ToArray();
            if (procs.Length == 0)
                return true;
            if (checkOnly)
            {
                log.Info(name + " is running");
                return false;
            }
            Kill(procs);
            return procs.All(p => { try { return p.HasExited; } catch (Exception) { return true; } });
        }

        public static bool IsQBRunning()
        {
            return ProcessesStartingWith(QB_PROCESS_NAME).Length > 0;
        }
        #endregion

        #region files
        /// <summary>
        /// Copies the file and its transaction log, if any, into a BackupFile folder beside it.
        /// </summary>
        public static bool CreateCompanyFileBackup(string sourceFile, out string workFile, out string logFile)
        {
            workFile = "";
            logFile = "";
            try
            {
                if (!File.Exists(sourceFile))
                {
                    log.Error("Backup: file not found " + sourceFile);
                    return false;
                }
                FileInfo fi = new FileInfo(sourceFile);
                string backupDir = fi.DirectoryName + BACKUP_FOLDER;
                Directory.CreateDirectory(backupDir);
                workFile = backupDir + @"\" + fi.Name;
                DeleteFile(workFile);
                File.Copy(sourceFile, workFile, true);
                if (File.Exists(sourceFile + ".TLG"))
                {
                    logFile = workFile + ".TLG";
                    DeleteFile(logFile);
                    File.Copy(sourceFile + ".TLG", logFile, true);
                }
                log.Info("Backup created : " + workFile);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Backup failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Asks the diagnosis engine for the version of a company file; false when it is no valid
        /// company file.
        /// </summary>
        public static bool GetDataFileVersionInfo(string file, ref QBFileVersionInfo info)
        {
            try
            {
                StringBuilder offset = new StringBuilder(260);
                if (GetDbFileStatus(file, offset) != 1)
                    return false;
                StringBuilder version = new StringBuilder(256), release = new StringBuilder(256), flavour = new StringBuilder(256);
                GetCompanyFileInfo(version, release);
                GetQBFlavour(flavour);
                info.majorVer = Int16.Parse(version.ToString());
                info.releaseNum = Int16.Parse(release.ToString());
                info.flavour = flavour.ToString();
                info.stratum = flavour.ToString();
                return true;
            }
            catch (Exception ex)
            {
                log.Error("GetDataFileVersionInfo: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Finds the installed version that opens the file (the newest installed one when
        /// anyVersion is set) and returns its program in exePath.
        /// </summary>
        public static bool IsMatchingInstallationFound(string file, bool anyVersion, ref string exePath)
        {
            try
            {
                QBFileVersionInfo info = new QBFileVersionInfo();
                if (!anyVersion && !GetDataFileVersionInfo(file, ref info))
                    return false;
                foreach (QBProducts.InstalledProductElement product in new QBProducts().InstalledQBProducts.Reverse())
                {
                    int major;
                    string version = product.Version ?? "";
                    int dot = version.IndexOf('.');
                    if (anyVersion || (int.TryParse(dot < 0 ? version : version.Substring(0, dot), out major) && major == info.majorVer))
                    {
                        exePath = product.Path;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("IsMatchingInstallationFound: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// True when another handle holds the file.
        /// </summary>
        public static bool FileIsInUse(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void RemoveReadOnyFileAttribute(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                log.Error("RemoveReadOnyFileAttribute: " + ex.Message);
            }
        }

        public static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    RemoveReadOnyFileAttribute(path);
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                log.Error("DeleteFile " + path + ": " + ex.Message);
            }
        }

        public static void DeleteDirectory(string path, bool recursive)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, recursive);
            }
            catch (Exception ex)
            {
                log.Error("DeleteDirectory " + path + ": " + ex.Message);
            }
        }
        #endregion

        #region user and OS
        public static bool IsUserAnAdmin()
        {
            try
            {
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsOSVistaOrHighierVersion()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static bool isUacTurnedOn()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
                {
                    return key != null && Convert.ToInt32(key.GetValue("EnableLUA", 0)) == 1;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Before Vista only admin or not counts; later an elevated admin (or UAC off) may do
        /// everything, a user without UAC may not, and anyone else must restart elevated.
        /// </summary>
        public static PREVILIAGE_TYPE CheckForAdminPrivileges(bool isVistaOrHigher)
        {
            try
            {
                bool admin = IsUserAnAdmin();
                if (!isVistaOrHigher)
                    return admin ? PREVILIAGE_TYPE.XP_ADMIN : PREVILIAGE_TYPE.XP_NON_ADMIN;
                if (admin)
                    return PREVILIAGE_TYPE.ADMIN_UAC_OFF;
                return isUacTurnedOn() ? PREVILIAGE_TYPE.NOT_ANADMIN : PREVILIAGE_TYPE.NORMAL_USER;
            }
            catch (Exception)
            {
                return PREVILIAGE_TYPE.CANT_DETERMINE;
            }
        }

        /// <summary>
        /// "Win10", "Win8", "Win7", "Vista" or "XP" on Windows; the platform's name elsewhere.
        /// </summary>
        public static string GetWinOSFlavour()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
                return os.Platform.ToString();
            Version v = os.Version;
            if (v.Major >= 10)
                return "Win10";
            if (v.Major == 6 && v.Minor >= 2)
                return "Win8";
            if (v.Major == 6 && v.Minor == 1)
                return "Win7";
            return v.Major == 6 ? "Vista" : "XP";
        }
        #endregion

        #region input and network
        public static bool IsValidEmailAddress(string email)
        {
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }

        public static bool IsValidHostName(string host)
        {
            return !string.IsNullOrEmpty(host) && Uri.CheckHostName(host.Trim()) != UriHostNameType.Unknown;
        }

        public static bool PingHost(string host)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(host, 3000).Status == IPStatus.Success;
                }
            }
            catch (Exception ex)
            {
                log.Error("PingHost " + host + ": " + ex.Message);
                return false;
            }
        }
        #endregion

        #region shell
        /// <summary>
        /// Hands a link, file or folder to the desktop: through its association on Windows, through
        /// xdg-open elsewhere (Mono's shell execute does not start the opener itself).
        /// </summary>
        public static void StartWithDesktopOpener(string target)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + target.Replace("\"", "\\\"") + "\"");
            else
                Process.Start(target);
        }

        /// <summary>
        /// Opens the link with the desktop's default program.
        /// </summary>
        public static void OpenURL(string url)
        {
            try
            {
                StartWithDesktopOpener(url);
            }
            catch (Exception ex)
            {
                log.Error("OpenURL " + url + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the folder in the desktop's file manager.
        /// </summary>
        public static void ViewFolder(string path)
        {
            try
            {
                StartWithDesktopOpener(path);
            }
            catch (Exception ex)
            {
                log.Error("ViewFolder " + path + ": " + ex.Message);
            }
        }
        #endregion
    }
}
