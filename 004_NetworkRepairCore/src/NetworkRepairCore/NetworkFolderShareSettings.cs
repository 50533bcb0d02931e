using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Utilities;

namespace NetworkRepairCore
{
    /// <summary>
    /// Sharing of the company-file folder over the network. On this system a shared folder is a
    /// Samba user share, read and made with "net usershare"; where that tool is missing or refuses,
    /// folders read as not shared and sharing fails.
    /// </summary>
    public static class NetworkFolderShareSettings
    {
        public enum SharingFolderErr
        {
            Success,
            Failure
        }

        // Everyone by its SID: net usershare converts a name only through a running Samba server.
        private const string EVERYONE_FULL = "S-1-1-0:F";
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Whether the share found by the last IsFolderSharedOverNetwork grants Everyone full access.
        /// </summary>
        public static bool IsEveryOneShareAccess { get; private set; }

        /// <summary>
        /// True when the folder of the given file, or a folder above it, is shared.
        /// </summary>
        public static bool IsFolderSharedOverNetwork(string path)
        {
            Dictionary<string, string> share = FindShare(Path.GetDirectoryName(Local(path)));
            IsEveryOneShareAccess = share != null && share.ContainsKey("usershare_acl") && share["usershare_acl"].Contains(EVERYONE_FULL);
            return share != null;
        }

        /// <summary>
        /// Shares the folder under the given name, with full access for Everyone when everyoneFull
        /// is set, read access otherwise.
        /// </summary>
        public static SharingFolderErr ShareFolder(string dirPath, string shareName, string description, bool isOSVista, bool everyoneFull)
        {
            string output;
            int exit = Net(out output, "usershare", "add", shareName, Local(dirPath), description, everyoneFull ? EVERYONE_FULL : "S-1-1-0:R");
            return exit == 0 ? SharingFolderErr.Success : SharingFolderErr.Failure;
        }

        /// <summary>
        /// Gives Everyone full access to the share that holds the folder.
        /// </summary>
        public static void SetAccessControl4Fodler(string dirPath)
        {
            Dictionary<string, string> share = FindShare(Local(dirPath));
            if (share != null)
            {
                string output, comment;
                share.TryGetValue("comment", out comment);
                Net(out output, "usershare", "add", share["name"], share["path"], comment ?? "", EVERYONE_FULL);
            }
        }

        /// <summary>
        /// The advanced sharing permissions of Vista and later: the folder shared with full access
        /// for Everyone.
        /// </summary>
        public static bool SpecialPermissionsForVistaAndHigherVersions(string dirPath, string shareName, string description)
        {
            return ShareFolder(dirPath, shareName, description, true, true) == SharingFolderErr.Success;
        }

        private static string Local(string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// The share (its name and "key=value" settings) whose folder is dir or holds it, or null.
        /// </summary>
        private static Dictionary<string, string> FindShare(string dir)
        {
            string output;
            Dictionary<string, string> share = null, found = null;
            if (Net(out output, "usershare", "info") != 0)
                return null;
            foreach (string line in output.Split('\n'))
            {
                string l = line.Trim();
                int eq = l.IndexOf('=');
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    share = new Dictionary<string, string>();
                    share["name"] = l.Substring(1, l.Length - 2);
                }
                else if (share != null && eq > 0)
                {
                    string key = l.Substring(0, eq), value = l.Substring(eq + 1);
                    share[key] = value;
                    if (key == "path" && (dir == value || dir.StartsWith(value.TrimEnd('/') + "/")))
                        found = share;
                }
            }
            return found;
        }

        private static int Net(out string output, params string[] args)
        {
            output = "";
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("net", "\"" + string.Join("\" \"", args) + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                using (Process p = Process.Start(info))
                {
                    output = p.StandardOutput.ReadToEnd();
                    string error = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        log.Info("net " + args[0] + " " + args[1] + ": " + error.Trim());
                    return p.ExitCode;
                }
            }
            catch (Exception ex)
            {
                log.Info("Folder sharing is not available: " + ex.Message);
                return -1;
            }
        }
    }
}
