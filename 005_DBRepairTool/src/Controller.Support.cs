/*
 * Handles the support actions: hot keys open the log or read-me when the file exists, show the
 * backup folders in a file browser, and open help pages looked up by id through QBUrlBundle.
 * AcceptFixed and SwitchToQB start the application on the company file and then close the tool.
 * Like the other partial action handlers, OnSupportAction sets handled only for the actions it
 * knows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Utilities;

namespace DBRepairTool
{
    /// <summary>
    /// The hot keys (log, feedback, backup folder, read-me), the help links of the result and
    /// upload screens, and opening the repaired file in the application.
    /// </summary>
    public partial class Controller
    {
        /// <summary>
        /// Used only on SwitchToQB, to bring the running application's window forward before the
        /// file is opened.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private const string README_FILE = "ReadMe.txt";
        private const string BACKUP_FOLDER = "BackupFile";

        /// <summary>
        /// Ids of the help pages behind each link, resolved by the help redirect (QBUrlBundle).
        /// </summary>
        private const string HELP_FEEDBACK = "FileDoctorFeedback";
        private const string HELP_NEED_HELP = "FileDoctorHelp";
        private const string HELP_SUPPORT_TICKET = "SupportTicket";
        private const string HELP_RESTORE_BACKUP = "RestoreFromBackup";
        private const string HELP_BACKUP_REGULARLY = "BackupRegularly";
        private const string HELP_DISABLE_DATASYNC = "DisableDataSync";
        private const string HELP_SUPPORT = "ContactSupport";

        /// <summary>
        /// Unknown actions reach the default and return with handled still false, so another
        /// partial handler can take them. Every listed case sets handled, even when it ends up
        /// opening nothing.
        /// </summary>
        partial void OnSupportAction(UserAction action, object data, ref bool handled)
        {
            switch (action)
            {
                case UserAction.ViewLog:
                    OpenFile(QBFDLogger.GetLogFilePath());
                    break;
                case UserAction.ViewReadMeFile:
                    OpenFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, README_FILE));
                    break;
                case UserAction.ViewBackupFolder:
                    // The folder BackupQBWFile keeps the copies of the original file in.
                    if (string.IsNullOrEmpty(CompanyFileFullPath))
                        log.Info("ViewBackupFolder: no company file chosen yet");
                    else
                        Util.ViewFolder(Path.Combine(Path.GetDirectoryName(CompanyFileFullPath), BACKUP_FOLDER));
                    break;
                // bCompanyFileName is set by Backup during a diagnosis; before that it is empty,
                // and the link does nothing.
                case UserAction.BkpLink:
                    if (!string.IsNullOrEmpty(m_DBCore.bCompanyFileName))
                        Util.ViewFolder(Path.GetDirectoryName(m_DBCore.bCompanyFileName));
                    break;
                case UserAction.SendFeedBack:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_FEEDBACK));
                    break;
                case UserAction.Needhelp:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_NEED_HELP));
                    break;
                case UserAction.SupportTicketLink:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_SUPPORT_TICKET));
                    break;
                case UserAction.RestoreFromBackupLink:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_RESTORE_BACKUP));
                    break;
                case UserAction.FindoutLink:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_BACKUP_REGULARLY));
                    break;
                case UserAction.ShowDataSycDisableLink:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_DISABLE_DATASYNC));
                    break;
                case UserAction.NeedSupport:
                    Util.OpenURL(QBUrlBundle.GetHelpUrl(HELP_SUPPORT));
                    break;
                case UserAction.AcceptFixed:
                case UserAction.SwitchToQB:
                    // data is the program path the form found; a null or non-string value becomes
                    // null here, and OpenInApplication then falls back to GetQBWExe.
                    OpenInApplication(data as string, action == UserAction.SwitchToQB);
                    break;
                default:
                    return;
            }
            handled = true;
        }

        private void OpenFile(string file)
        {
            // A missing or empty path is only logged, so a hot key pressed before a log or read-me
            // exists does nothing visible.
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                log.Info("Nothing to open: " + file);
            else
                Util.OpenURL(file);
        }

        /// <summary>
        /// Opens the repaired file in the application the form found (else the installed one) and
        /// closes the tool. When the application is already running (SwitchToQB), its window is
        /// brought to the front first.
        /// </summary>
        private void OpenInApplication(string exe, bool running)
        {
            if (string.IsNullOrEmpty(exe))
                exe = GetQBWExe();
            try
            {
                if (string.IsNullOrEmpty(exe))
                    log.Info("No installed application found for " + CompanyFileFullPath);
                else
                {
                    if (running)
                    {
                        // Processes are matched by the program's file name without extension (e.g.
                        // "C:\App\app.exe" gives "app"). Processes with no main window (handle
                        // zero) are skipped.
                        foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exe)))
                            if (p.MainWindowHandle != IntPtr.Zero)
                                SetForegroundWindow(p.MainWindowHandle);
                    }
                    // The path is quoted so that a company file path with spaces reaches the
                    // application as one argument.
                    ProcessStartInfo start = new ProcessStartInfo(exe, "\"" + CompanyFileFullPath + "\"");
                    start.UseShellExecute = false;
                    Process.Start(start);
                }
            }
            catch (Exception ex)
            {
                log.Error("Opening " + CompanyFileFullPath + " with " + exe + " failed: " + ex.Message);
            }
            // Runs in every case: the tool closes even when no program was found or the start
            // threw, since those cases are only logged.
            CloseApp();
        }
    }
}
