/*
 * Entry point for the tool. It sets TLS 1.2 and WinForms rendering, sets up metadata and cloud
 * logging, and classifies the launch as Internal or External from the command line. It stops if
 * another copy with the same process name stays running. It then shows a splash screen and loads
 * the merge stage through ReadProperty. When the update argument is set, it checks the version
 * page and may download and launch a newer installer instead of opening FDTScreen. The static
 * download fields are shared by CheckForUpdate, the WebClient callbacks and the wait loop in Main.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Utilities;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Net;
using System.Security.Principal;
using DBRepairTool;

namespace DBRepairTool
{
    static class Program
    {
        /// <summary>
        /// These user32 imports restore and raise the window of a copy that is already running.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool IsWindowVisible(IntPtr hWnd);
        /// <summary>
        /// Win32 show command that restores a minimised window to its previous size and position.
        /// </summary>
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Used by IsConnectedToInternet; it reports whether the system has a connection, not
        /// whether a given server can be reached.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// WinForms and the WebBrowser control used in the version check need a single-threaded
        /// apartment thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            /* Support TLS 1.2 handshake in case server is having TLS version more than 1.2 */

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Used below to count the running copies of this executable.
            string processName = Process.GetCurrentProcess().ProcessName;
            MetaAttributes metaAtrribs = null;

            #region Setup
            // Setup failures are swallowed so the tool still starts without metadata or cloud
            // logging; in that case metaAtrribs stays null.
            try
            {
                metaAtrribs = QBFDTMetadata.GetMetaAtrributes();
                metaAtrribs.ProjectName = "QBFDT";
                QBFDLogger.Initialize(new CloudLoggerFacade());
                QBFDTracker.Initialize(new CloudLoggerFacade());
            }
            catch (Exception)
            {}
            #endregion


            #region FDTType
            // Must run before the FDTType block and before launchCount and bUpdate are read
            // further down.
            CmdArguments.ExtractArguments();
            // With a null metaAtrribs every assignment here throws, including the one in the inner
            // catch, and the outer catch then skips the rest of the block.
            try
            {
                try
                {
                    // Internal needs more than one argument and a non-empty QBDTPath; anything
                    // else, or an exception while reading them, counts as External.
                    if (CmdArguments.ArgumentLength > 1 && !string.IsNullOrEmpty(CmdArguments.QBDTPath))
                    {
                        metaAtrribs.FDTType = "Internal";
                    }
                    else
                    {
                        metaAtrribs.FDTType = "External";
                    }
                }
                catch (Exception)
                {
                    metaAtrribs.FDTType = "External";
                }
                metaAtrribs.ToolVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); ;
                metaAtrribs.SessionID = CmdArguments.SessionId;
            }
            catch (Exception)
            { }
            #endregion

            #region AlreadyRunningInstanceCheck
            try
            {
                // The list includes this process, so a count of 1 means no other copy is running.
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);
                if (processes.Length > 1)
                {
                  
                    log.Info("QBFDT process count = " + processes.Length);
                    // With more than three copies, this one ends at once without touching the
                    // others.
                    if (processes.Length > 3)
                    {
                        log.Info("QBFDT insatnce is already running, terminating self...");
                        return;
                    }
                    Process currrentProcess = System.Diagnostics.Process.GetCurrentProcess();
                    // Only one other copy is examined: the first entry, or the second when the
                    // first is this process. Example: ids [100 (self), 200] give index 1, and
                    // [200, 100] give index 0.
                    int processIndex = 0;
                    if (processes[0].Id == currrentProcess.Id)
                    {
                        processIndex = 1;
                    }

                    IntPtr hWnd = processes[processIndex].MainWindowHandle;

                    if (!processes[processIndex].HasExited)
                    {
                        log.Info("QBFDT process is running..");
                        // A minimised window is restored before it is brought to the foreground.
                        if (IsIconic(hWnd))
                        {
                            log.Info("QBFDT process is running..");
                            ShowWindowAsync(hWnd, SW_RESTORE);
                        }
                        SetForegroundWindow(hWnd);
                        // Pauses half a second before the visibility check below.
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        log.Info("QBFDT process is not running..");
                    }

                    // A hidden window, or a launchCount above zero, gives the other copy up to 25
                    // seconds to exit before this one decides whether to continue.
                    if (!IsWindowVisible(hWnd) || CmdArguments.launchCount > 0)
                    {
                        log.Info("Window is not visible");
                        log.Info("QBFDT is still running in background...:");
                        try
                        {
                            // Returns true if the process ended within 25000 ms; it can throw, for
                            // example when the process cannot be accessed, and that case is only
                            // logged.
                            bool isExited = processes[processIndex].WaitForExit(25000);

                            if (isExited)
                            {
                                log.Info("Process existed ");
                            }
                            else
                            {
                                log.Info("Process is still running");
                            }
                        }
                        catch (Exception exa)
                        {
                            log.Info("Exception occurs :" + exa.Message + exa.StackTrace);
                        }
                    }
                    else
                    {
                        log.Info("Window is visible");
                    }
                    // This copy continues only if the other one has exited; otherwise it quits and
                    // leaves the existing window in front.
                    if (!processes[processIndex].HasExited)
                    {
                        log.Info("QBFDT insatnce is already running, terminating self...");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the instance check stops this copy without opening the main form.
                log.Error("exception occurs :" + ex.Message + ex.StackTrace);
                Application.Exit();
                return;
            }
            #endregion

            #region Main
            // The splash screen stays up while the merge stage is read and any update check runs;
            // DoEvents and Refresh let it paint before those blocking calls.
            splashScreen splashscreen = new splashScreen();
            splashscreen.Show();
            Application.DoEvents();
            splashscreen.Refresh();

            // A local QBFDTVersion.html in the current directory takes precedence over the web
            // page; both paths set CmdArguments.mergeAdrTlgFlag.
            if (File.Exists(Directory.GetCurrentDirectory() + "/QBFDTVersion.html"))
            {
                ReadProperty property = new ReadProperty();
                property.readattributefile();
            }
            else
            {
                ReadProperty property = new ReadProperty();
                property.readattribute();
            }

            bool downloading = false;

            // The update check runs only when the command line asks for it.
            if (Utilities.CmdArguments.bUpdate)
            {
                log.Info("Checking update...");
                downloading = CheckForUpdate();
            }
            if (downloading)
            {
                // Pumps messages so the download callbacks and the progress bar can run; Completed
                // sets downloadCompleted on success, failure or cancellation, which ends the loop.
                while (!downloadCompleted)
                {
                    Application.DoEvents();
                }
                // After an update download the tool exits instead of opening FDTScreen.
                splashscreen.Close();
                return;

            }
            splashscreen.Close();
            // Blocks until the main form closes.
            Application.Run(new FDTScreen());

            #endregion
        }

        #region Functions
        /// <summary>
        /// Set by Completed and polled by the wait loop in Main.
        /// </summary>
        private static bool downloadCompleted = false;
        private static string fileDiagSetupFileName = "QBFileDoctor.exe";
        private static string downloadUrl;
        /// <summary>
        /// Full installer path in the temp folder; CheckForUpdate sets it and Completed launches
        /// it.
        /// </summary>
        private static string downloadFileDiagSetupFilePath;
        private static FDTDownloadProgressBar progressBar;
        /// <summary>
        /// Holds the client for the duration of the asynchronous download.
        /// </summary>
        private static WebClient webClient;
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The page that names the latest version, its installer and the merge stage; the
        /// QBFDTVersionUrl setting in the program's .config file may point elsewhere.
        /// </summary>
        internal static string VersionPageUrl
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["QBFDTVersionUrl"] ?? "https://updates.example/QBFDT/QBFDTVersion.html"; }
        }


        /// <summary>
        /// The description flags from the call are discarded; only the boolean result is used.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }
        /// <summary>
        /// Both out values are assigned on every path, including the catch; url holds an address
        /// only when newVersionAvailable is true.
        /// </summary>
        private static void NewVersionAvailable(out bool newVersionAvailable, out string url)
        {
            try
            {
                log.Info("Checking Internet Connection");
                if (IsConnectedToInternet())
                {
                    log.Info("Connected to Internet. Make a call to check new version available");
                    // This local hides the static downloadUrl; the static field is filled by
                    // CheckForUpdate through the url out parameter.
                    string downloadUrl = "";
                    // Retrieve web Version            
                    Version installedVersion = Assembly.GetExecutingAssembly().GetName().Version;

                    // Retrieve the websites version
                    log.Info("Installed Version:" + installedVersion);

                    // Sends an empty form-encoded POST body with ContentLength 0 to the version
                    // page.
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)WebRequest.Create(VersionPageUrl);
                    request.Method = "POST";
                    request.KeepAlive = false;
                    var postData = string.Empty;
                    var bytes = System.Text.Encoding.ASCII.GetBytes(postData);
                    request.ContentLength = bytes.Length;
                    request.ContentType = "application/x-www-form-urlencoded";
                    var requestStream = request.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();

                    using (var response = request.GetResponse())
                    {
                        using (var reader = new StreamReader(response.GetResponseStream()))
                        {
                            var readerStream = reader.ReadToEnd().ToString();

                            // A WebBrowser control parses the returned HTML; the text is written
                            // into its document with OpenNew and Write before the element is
                            // looked up.
                            var webpage = new WebBrowser();
                            webpage.ScriptErrorsSuppressed = true;
                            webpage.DocumentText = readerStream.ToString();
                            webpage.Document.OpenNew(true);
                            webpage.Document.Write(readerStream.ToString());
                            webpage.Refresh();

                            // If the page lacks this element, htmlElement is null and the next
                            // line throws. A version attribute that Version cannot parse also
                            // throws. Both cases end in the catch with no update offered.
                            var htmlElement = webpage.Document.GetElementById("qbfdtversion");
                            downloadUrl = htmlElement.GetAttribute("href");
                            String version = htmlElement.GetAttribute("version");

                            Version websiteVersion = new Version(version);
                            log.Info("Latest version from web:" + version);


                            // Compare the Versions
                            // If the web version is higher then set the installer file path accordingly.
                            if (websiteVersion > installedVersion && IsHttpsUrl(downloadUrl))
                            {
                                // A newer version is offered only when the installer address uses
                                // https.
                                newVersionAvailable = true;
                                url = downloadUrl;

                            }
                            else if (websiteVersion > installedVersion)
                            {
                                // A newer version behind a non-https address is logged and treated
                                // as no update.
                                log.Info("Download location of new version is not an https address");
                                newVersionAvailable = false;
                                url = "";
                            }
                            else
                            {
                                log.Info("New Version not available");
                                newVersionAvailable = false;
                                url = "";
                            }
                        }
                    }
                }
                else
                {
                    newVersionAvailable = false;
                    url = "";
                    log.Info("Not Connected to Internet");
                }
            }
            catch (Exception ex)
            {
                newVersionAvailable = false;
                url = "";

                log.Info(ex.Message);
                log.Info("Problem Found during version available check");
                log.Error("Exception occurs", ex.Message);
            }
        }

        private static bool IsHttpsUrl(string address)
        {
            Uri uri;
            return Uri.TryCreate(address, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Returns true once the user accepts the prompt, which makes Main wait for the download; a
        /// refusal or no new version returns false and startup continues normally.
        /// </summary>
        private static bool CheckForUpdate()
        {
            bool downloading = false;
            bool newVersionAvailable = false;
            NewVersionAvailable(out newVersionAvailable, out downloadUrl);
            if (newVersionAvailable)
            {
                if (MessageBox.Show("New Version of QuickBooks File Doctor is available, please click yes to download and install the latest version", "Quickbooks File Doctor",
                   MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string webLocation = downloadUrl;
                    downloading = true;

                    // GetTempPath ends with a directory separator, so appending the file name
                    // gives a full path.
                    downloadFileDiagSetupFilePath = Path.GetTempPath();

                    downloadFileDiagSetupFilePath += fileDiagSetupFileName;

                    progressBar = new FDTDownloadProgressBar();
                    progressBar.Visible = true;
                    try
                    {
                        webClient = new WebClient();
                        // The handlers are attached before DownloadFileAsync starts, so no
                        // progress or completion event is missed.
                        webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
                        webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                        webClient.DownloadFileAsync(new Uri(webLocation), downloadFileDiagSetupFilePath);
                    }
                    catch (Exception ex)
                    {
                        log.Info(ex.Message);
                    }

                }
            }
            return downloading;
        }

        /// <summary>
        /// The percentage runs from 0 to 100.
        /// </summary>
        private static void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar.updateProgress(e.ProgressPercentage);
        }
        /// <summary>
        /// Raised when the download ends in any way; it launches the installer only after a
        /// successful download.
        /// </summary>
        private static void Completed(System.Object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // A failed or cancelled download leaves no installer to start.
                if (e.Error != null || e.Cancelled)
                {
                    log.Info(e.Cancelled ? "Download cancelled" : e.Error.Message);
                }
                // On windows vista or higher windows operating systems
                else if (Utilities.Util.IsOSVistaOrHighierVersion() && Utilities.Util.isUacTurnedOn())
                {
                    var fileDiagProcess = new Process();
                    String file = downloadFileDiagSetupFilePath;
                    var fileInfo = new FileInfo(file);

                    ProcessStartInfo fileDiagStartInfo = new ProcessStartInfo(file)
                    {
                        ErrorDialog = true,
                        Verb = "runas",
                        WorkingDirectory = fileInfo.Directory.ToString(),
                        UseShellExecute = true
                    };
                    fileDiagProcess.StartInfo = fileDiagStartInfo;
                    fileDiagProcess.Start();
                }
                else
                {
                    // Otherwise the installer starts directly, without the shell.
                    var fileDiagProcess = new Process();
                    fileDiagProcess.StartInfo.FileName = downloadFileDiagSetupFilePath;
                    fileDiagProcess.StartInfo.UseShellExecute = false;
                    fileDiagProcess.Start();
                }
                // Set on every path, including the exception path below, so the wait loop in Main
                // always ends once this handler runs.
                downloadCompleted = true;
            }
            catch (Exception ex)
            {
                log.Info(ex.Message);
                downloadCompleted = true;
            }
        }
        #endregion
    }

}
