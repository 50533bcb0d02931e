using System;
using System.Configuration;
using System.IO;
using System.Threading;
using FileUpload;
using Utilities;

namespace DBRepairTool
{
    /// <summary>
    /// Sending the company file to support (customer details, upload with progress, resume,
    /// cancel) and, by hot key, the logs, through the file-transfer client. The support receiver
    /// is the folder the program's app.config names.
    /// </summary>
    public partial class Controller
    {
        private const string SUPPORT_RECEIVER_SETTING = "SupportReceiverFolder";
        private const string UPLOAD_COMPLETED = "File upload completed.";
        private CustomerData m_customerData;
        private FileUploader m_uploader;
        private bool m_originalFileBack = false;

        /// <summary>
        /// The receiver folder from the program's own settings file (also when another program
        /// hosts this assembly), relative to the program's folder; "" when not set.
        /// </summary>
        private static string SupportReceiverFolder
        {
            get
            {
                string program = typeof(Controller).Assembly.Location;
                KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(program).AppSettings.Settings[SUPPORT_RECEIVER_SETTING];
                if (setting == null || string.IsNullOrEmpty(setting.Value))
                    return "";
                return Path.Combine(Path.GetDirectoryName(program), setting.Value);
            }
        }

        partial void OnUploadAction(UserAction action, object data, ref bool handled)
        {
            switch (action)
            {
                case UserAction.UploadFile:
                    RaiseScreen(Screen.CustomerInformation);
                    break;
                case UserAction.UploadCustInfo:
                    m_customerData = data as CustomerData;
                    RaiseScreen(Screen.Upload);
                    StartUpload();
                    break;
                case UserAction.ResumeUpload:
                    RaiseScreen(Screen.Upload);
                    StartUpload();
                    break;
                case UserAction.UploadLog:
                    Thread logs = new Thread(UploadLogs);
                    logs.Name = "UploadLog";
                    logs.IsBackground = true;
                    logs.Start();
                    break;
                default:
                    return;
            }
            handled = true;
        }

        /// <summary>
        /// Cancel while the file is being sent stops the upload; the worker then shows the resume
        /// screen.
        /// </summary>
        partial void OnCancel(ref bool handled)
        {
            if (CurrentScreen == Screen.Upload && m_uploader != null)
            {
                m_uploader.Cancel();
                handled = true;
            }
        }

        private void RaiseUpload(string message, int percent, string extraMessage)
        {
            if (StatusMessageChangeEvent != null)
                StatusMessageChangeEvent(this, new StatusMessageChangeEventArgs(UpdateState.Upload, message, extraMessage, percent));
        }

        private void StartUpload()
        {
            FileUploader uploader = new FileUploader(SupportReceiverFolder);
            m_uploader = uploader;
            RunWorker("Upload", delegate { UploadCompanyFile(uploader); });
        }

        /// <summary>
        /// Sends the details and the rest of the company file, checks the copy support received,
        /// and ends on the completion screen or, stopped, on the resume screen.
        /// </summary>
        private void UploadCompanyFile(FileUploader uploader)
        {
            string file = CompanyFileFullPath;
            string name = m_customerData.EmailID + "_" + Path.GetFileName(file);
            UploadState state = UploadState.UPLOADING;
            string reason = "";
            try
            {
                // The automatic backup copy took the file's place: support needs the original
                // that was kept aside.
                if (m_adr.ADRInvokeSuccess && !m_originalFileBack)
                    m_originalFileBack = m_adr.GetBackOriginalFileForUpload();
                uploader.SendDetails(name, string.Format("FirstName={0}\r\nLastName={1}\r\nPhoneNumber={2}\r\nEmailID={3}\r\nCaseID={4}\r\nFile={5}\r\n",
                    m_customerData.FirstName, m_customerData.LastName, m_customerData.PhoneNumber, m_customerData.EmailID, m_customerData.CaseID, file));
                int shown = -1;
                uploader.Progress += delegate (long sent, long total)
                {
                    // 100 percent means completed to the form, so it waits for the hash check.
                    int percent = total == 0 ? 99 : (int)Math.Min(99, sent * 100 / total);
                    if (percent == shown)
                        return;
                    shown = percent;
                    RaiseUpload(string.Format("Uploading your company file... {0}%", percent), percent, "");
                };
                if (!uploader.Upload(file, name))
                    state = UploadState.CANCELLED;
                else
                {
                    state = UploadState.CHECKING_HASH;
                    RaiseUpload("Checking the file support received...", 99, "");
                    state = uploader.Verify(file, name) ? UploadState.COMPLETE : UploadState.HASH_ERROR;
                }
            }
            catch (Exception ex)
            {
                log.Error("Upload failed: " + ex);
                state = UploadState.ERROR;
                reason = ex.Message + " ";
            }
            log.Info("Upload of " + file + " as " + name + ": " + state);
            m_tracker.AddToSplunkDictionary("UploadState", state.ToString());
            if (state == UploadState.COMPLETE)
            {
                RaiseScreen(Screen.UploadCompleted);
                RaiseUpload(UPLOAD_COMPLETED, 100, string.Format("Thank you. Your file was sent to support.${0} was received. Support will contact you at {1}.",
                    Path.GetFileName(file), m_customerData.EmailID));
                return;
            }
            RaiseScreen(Screen.ResumeUpload);
            if (state == UploadState.CANCELLED)
                RaiseUpload("File upload cancelled.", 0, "Select Resume to send the rest of your file.");
            else if (state == UploadState.HASH_ERROR)
                RaiseUpload("File upload failed.", 0, "The copy support received does not match your file. Select Resume to send it again.");
            else
                RaiseUpload("File upload stopped.", 0, reason + "Select Resume to continue from where it stopped.");
        }

        /// <summary>
        /// UploadLog: the tool's log and the application's logs, each as it is now, under this
        /// session's name; a second send goes on from what the receiver holds.
        /// </summary>
        private void UploadLogs()
        {
            string message = "Your log files were sent to support.";
            try
            {
                FileUploader uploader = new FileUploader(SupportReceiverFolder);
                string logs = QBFDLogger.GetLogFilePath() + ";" + m_NWCore.m_QBConn.GetLogFilesList();
                foreach (string logFile in logs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string name = CmdArguments.SessionId + "_" + Path.GetFileName(logFile);
                    // A log grows while the tool runs: its copy is what is sent and checked.
                    string copy = Path.Combine(Path.GetTempPath(), name);
                    File.Copy(logFile, copy, true);
                    try
                    {
                        if (!uploader.Upload(copy, name) || !uploader.Verify(copy, name))
                            throw new IOException("The copy support received of " + Path.GetFileName(logFile) + " does not match.");
                    }
                    finally
                    {
                        File.Delete(copy);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("UploadLog: " + ex);
                message = "Your log files could not be sent: " + ex.Message;
            }
            OnUiThread(delegate { RaiseStatus(UpdateState.ShowUserErrMsg, message); });
        }
    }
}
