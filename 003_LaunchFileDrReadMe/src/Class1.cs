/*
 * Runs as a helper process that, when started with "FileOP" as its first argument, connects to a
 * local named pipe and answers text commands from the pipe server until it is told to exit or the
 * pipe drops. Main creates a Program, connects it, runs the read-and-dispatch loop in RunClient,
 * then closes the pipe. ConnectToServer must run before any read or write because it creates the
 * StreamString that the read and write helpers use. Commands can open a file picker on its own STA
 * thread through DialogState, turn a local path into a UNC path through mpr.dll, store a window
 * handle used as the dialog owner, or answer a liveness probe. A separate installer class opens
 * ReadMe.txt from the assembly's folder once an install is committed.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Configuration.Install;
using System.ComponentModel;
using Utilities;

namespace LaunchFileDrReadMe
{
    /// <summary>
    /// The RunInstaller attribute lets installer tooling find this class; the only behavior it adds
    /// is the Committed handler.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : Installer
    {
        public Installer1()
        {
            // Hooking Committed rather than Install means the readme opens only after the install
            // transaction commits, not during a run that is later rolled back.
            Committed += new InstallEventHandler(Installer_Committed);
        }
        private void Installer_Committed(object sender, InstallEventArgs e)
        {
            try
            {
                // Switches the working directory to the assembly's folder before launching
                // ReadMe.txt from that same folder; any exception from either step is swallowed
                // and never reaches the installer.
                Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                Util.StartWithDesktopOpener(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ReadMe.txt"));
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Install, Commit and Rollback only call the base; the base Commit is what raises the
        /// Committed event handled above.
        /// </summary>
        public override void Install(IDictionary savedState)
        {
            base.Install(savedState);
        }
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }
    }

    /// <summary>
    /// Wraps a raw window handle as an IWin32Window so it can be passed as the owner to
    /// FileDialog.ShowDialog.
    /// </summary>
    class QBFDTWin32Handle : IWin32Window
    {
        private IntPtr _hwnd = IntPtr.Zero;
        public QBFDTWin32Handle(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }

    /// <summary>
    /// Carries the dialog into the worker thread and the result back out; STAShowDialog sets dialog
    /// before the thread starts and reads result only after Join.
    /// </summary>
    public class DialogState
    {
        public DialogResult result;
        public FileDialog dialog;
        private QBFDTWin32Handle FDWin32Handle;

        public DialogState(IntPtr handle)
        {
            FDWin32Handle = new QBFDTWin32Handle(handle);
        }

        public void ThreadProcShowDialog()
        {
            var logLocalVar = new QBFDLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logLocalVar.Info("###inside ThreadProcShowDialog");
            // Blocks this worker thread until the dialog closes; the owner handle is IntPtr.Zero
            // when no AppHandle command has arrived yet.
            result = dialog.ShowDialog(FDWin32Handle);
            logLocalVar.Info("###exist ThreadProcShowDialog = " + (result.ToString()));
        }
    }
    class Program
    {
        /// <summary>
        /// The pipe is created in the constructor but only connected by ConnectToServer, and ss
        /// stays null until that call.
        /// </summary>
        NamedPipeClientStream pipeClientRW;
        StreamString ss;
        private static ILogger log = new QBFDLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so it is shared by every Program in the process; RunClient builds a new Program
        /// for each FileDiag, so only this static flag keeps the abort path to the first dialog
        /// request.
        /// </summary>
        static int firstTime = 0;
        public const int NO_ERROR = 0;

        public const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;

        public const int ERROR_BAD_DEVICE = 1200;
        public const int ERROR_CONNECTION_UNAVAIL = 1201;
        public const int ERROR_EXTENDED_ERROR = 1208;
        public const int ERROR_MORE_DATA = 234;
        public const int ERROR_NOT_SUPPORTED = 50;
        public const int ERROR_NO_NET_OR_BAD_PATH = 1203;
        public const int ERROR_NO_NETWORK = 1222;
        public const int ERROR_NOT_CONNECTED = 2250;

        private const int RESOURCETYPE_DISK = 0x1;
        private const int CONNECT_INTERACTIVE = 0x00000008;
        private const int CONNECT_PROMPT = 0x00000010;
        private const int CONNECT_CMD_SAVECRED = 0x00001000;
        private const int CONNECT_UPDATE_PROFILE = 0x00000001;

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("User32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("User32.dll")]
        static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("User32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Two WNetGetUniversalName overloads: the ref-struct one for a first try with a
        /// struct-sized buffer, the IntPtr one for a retry with an unmanaged buffer of the size the
        /// first call reported.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetGetUniversalName(String lpLocalPath, Int32 dwInfoLevel, ref UNIVERSAL_NAME_INFO lpBuffer, ref Int32 lpBufferSize);
        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);
        [DllImport("Mpr.dll")]
        private static extern int WNetUseConnection(IntPtr hwndOwner, structNetResource lpNetResource, string lpPassword, string lpUserID, int dwFlags, string lpAccessName, string lpBufferSize, string lpResult);
        [DllImport("mpr.dll")]
        static extern int WNetCancelConnection2A(string psName, int piFlags, int pfForce);
        
        [DllImport("mpr", CharSet = CharSet.Auto)]
        protected static extern int WNetGetUniversalName(string lpLocalPath,
                                                      int dwInfoLevel,
                                                      IntPtr lpBuffer,
                                                      ref int lpBufferSize);

        /// <summary>
        /// Mirrors the Win32 UNIVERSAL_NAME_INFO, whose single field points to the UNC string;
        /// LPTStr marshaling copies that string into a managed one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct UNIVERSAL_NAME_INFO
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpUniversalName;
        }
        private struct structNetResource
        {
            public int iScope;
            public int iType;
            public int iDisplayType;
            public int iUsage;
            public string sLocalName;
            public string sRemoteName;
            public string sComment;
            public string sProvider;
        }
        /// <summary>
        /// Runs the dialog on a new STA thread, since common file dialogs need a single-threaded
        /// apartment, and waits for it with Join; the loop repeats only for the first-request abort
        /// path.
        /// </summary>
        private DialogResult STAShowDialog(FileDialog dialog, IntPtr handle)
        {
            DialogState state;
            Thread t;
            while (true)
            {
                log.Info("###inside file dialog sta show dialog");
                state = new DialogState(handle);
                state.dialog = dialog;
                t = new Thread(state.ThreadProcShowDialog);
                t.SetApartmentState(ApartmentState.STA);
                // A foreground thread keeps the process alive while the dialog is open.
                t.IsBackground = false;
                t.Start();
                if (t.IsBackground)
                {
                    t.IsBackground = false;
                }
                // Only the first dialog request in the process takes this branch, because
                // firstTime is static. Once the aborted thread has ended, or if Abort throws and
                // the thread is already dead, the loop builds a fresh state and thread and starts
                // again. Every later call skips straight to Join.
                if (firstTime == 0)
                {
                    try
                    {
                        t.Abort();
                        t.Join();
                        firstTime = 1;
                        continue;
                    }
                    catch (Exception ex)
                    {
                        if (t.IsAlive == false)
                        {
                            firstTime = 1;
                            continue;
                        }
                    }
                }

                break;
            }
            // On the normal path this blocks until the user closes the dialog, after which state
            // holds the result from the thread that ran it.
            t.Join();
            return state.result;
        }

        public Program()
        {
            // Targets pipe "FDNamedPipeWR" on the local machine ("."), for both reading and
            // writing, and allows the server to impersonate this client.
            pipeClientRW = new NamedPipeClientStream(".", "FDNamedPipeWR", PipeDirection.InOut, PipeOptions.WriteThrough, System.Security.Principal.TokenImpersonationLevel.Impersonation);
        }
        /// <summary>
        /// Returns the Win32 code and appends the UNC form to uncPath only on NO_ERROR. When the
        /// first call returns ERROR_MORE_DATA (234) it has written the needed byte count into
        /// buflen, which sizes the retry buffer.
        /// </summary>
        private int GetUncPathFromLocalPath(string localPath, StringBuilder uncPath)
        {
            var info = new UNIVERSAL_NAME_INFO();
            var buflen = Marshal.SizeOf(info);

            int ret = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ref info, ref buflen);

            if (ret == ERROR_MORE_DATA)
            {
                // re-alloc with big buffer
                var unmanagedPointer = Marshal.AllocHGlobal(buflen);
                try
                {
                    ret = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, unmanagedPointer, ref buflen);
                    if (NO_ERROR == ret)
                    {
                        // PtrToStructure copies the string out before FreeHGlobal releases the
                        // buffer, so info stays usable after the finally block.
                        info = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(
                                              unmanagedPointer,
                                              typeof(UNIVERSAL_NAME_INFO));
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(unmanagedPointer);
                }
            }

            // Any other return code, such as for a path that is not on a mapped network drive,
            // leaves uncPath untouched and is passed back to the caller.
            if (NO_ERROR == ret)
            {
                uncPath.Append(info.lpUniversalName);
            }

            return ret;
        }
        /// <summary>
        /// Resolves a path sent by the server into the form to send back, or empty when it cannot
        /// be used. Paths starting with two backslashes are kept as they are; other paths are
        /// converted to UNC when the lookup succeeds and kept as given otherwise.
        /// </summary>
        private string GetQualifiedFileName(string inputfile)
        {
            string result = inputfile;
            string finalPath = string.Empty;
            int lastIndex = 0;
            // An empty input returns empty at once, and the caller then replies "N/A".
            if (inputfile.Equals(""))
            {
                return finalPath;
            }
            if (result.StartsWith("\\\\"))
            {
                finalPath = result;
            }
            else
            {
                StringBuilder sb = new StringBuilder("");
                if (GetUncPathFromLocalPath(result, sb) == NO_ERROR && sb.Length > 0)
                {
                    result = sb.ToString();
                }
                finalPath = result;
            }
            result = finalPath;
            // The fallback and access check below run only when the resolved path does not name an
            // existing file.
            if (!File.Exists(result))
            {
                string uncFile = result;
                lastIndex = uncFile.LastIndexOf('.');
                // Handles a name with a space right before its last dot. Example: "\\srv\d\Co
                // .qbw" has its dot at index 12 with a space at 11, so it becomes "\\srv\d\Co"
                // plus ".QBW", and that path is returned if it exists.
                if (lastIndex > 0 && result[lastIndex - 1] == ' ')
                {
                    uncFile = uncFile.Substring(0, lastIndex - 1);
                    uncFile += ".QBW";
                    result = uncFile;
                    if (File.Exists(result))
                    {
                        finalPath = result;
                    }
                }
                // Runs for every missing original path, whether or not the fallback matched; any
                // exception reading the chosen path's access control empties finalPath, so the
                // caller replies "N/A".
                try
                {
                    File.GetAccessControl(result);
                }
                catch (UnauthorizedAccessException ex)
                {
                    finalPath = string.Empty;
                }
                catch (Exception ex)
                {
                    finalPath = string.Empty;
                }
            }
            return finalPath;
        }

        /// <summary>
        /// Blocks until the server accepts the connection, since no timeout is passed.
        /// </summary>
        public void ConnectToServer()
        {
            pipeClientRW.Connect();
            ss = new StreamString(pipeClientRW);
        }
        /// <summary>
        /// Returns empty when the pipe is not readable or the read throws, so callers treat empty
        /// as nothing received.
        /// </summary>
        private string ReadFromServer()
        {
            string msg = string.Empty;
            try
            {
                log.Info("###Evaluated process ...trying read from server...");
                if (pipeClientRW.CanRead)
                {
                    msg = ss.ReadString();
                    log.Info("###Evaluated process ..." + msg);
                }
                else
                {
                    log.Info("###Evaluated process ... read call failed" + (pipeClientRW.CanRead.ToString()));
                }
            }
            catch (Exception ex)
            {
                msg = string.Empty;
            }
            return msg;
        }
        /// <summary>
        /// When writing is impossible or fails, the failure is only logged or swallowed and the
        /// server gets no reply.
        /// </summary>
        private void WriteToServer(string buf)
        {
            try
            {
                if (pipeClientRW.CanWrite)
                {
                    ss.WriteString(buf);
                }
                else
                {
                    log.Info("###Evaluated process ... write call failed" + (pipeClientRW.CanWrite.ToString()));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each pass reads one command and handles it, ending on EXIT or a dropped connection.
        /// appHandle lives across passes, so a FileDiag after an AppHandle command uses that handle
        /// as the dialog owner.
        /// </summary>
        public void RunClient()
        {
            string receivedMsg = string.Empty;
            bool flag = true;
            IntPtr appHandle = IntPtr.Zero;
            do
            {
                try
                {
                    receivedMsg = ReadFromServer();
                    log.Info("###Evaluated process ..." + receivedMsg);
                }
                catch (Exception ex)
                {
                }
                // An empty message, which also stands for a failed read, skips dispatch but still
                // reaches the connection check below, so a dropped pipe ends the loop.
                if (!string.IsNullOrEmpty(receivedMsg))
                {
                    switch (receivedMsg)
                    {

                        case "Show_Win10":
                            {
                                try
                                {
                                    SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
                                    SetFocus(Process.GetCurrentProcess().MainWindowHandle);
                                    // 5 is SW_SHOW, which shows the window in its current size and
                                    // position.
                                    ShowWindow(Process.GetCurrentProcess().MainWindowHandle, 5);
                                }
                                catch (Exception ex)
                                {
                                }
                                try
                                {
                                    // Modal: the loop reads no further commands until the user
                                    // clicks OK.
                                    MessageBox.Show("Initializing  componets...", "QuickBooks Desktop File Doctor", MessageBoxButtons.OK);
                                }
                                catch (Exception ex)
                                {
                                }
                                break;
                            }

                        case "EXIT":
                            {
                                flag = false;
                                break;
                            }

                        case "FileDiag":
                            {
                                log.Info("###Evaluated process ...Opening file diag");
                                try
                                {
                                    SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
                                    SetFocus(Process.GetCurrentProcess().MainWindowHandle);
                                    ShowWindow(Process.GetCurrentProcess().MainWindowHandle, 5);
                                }
                                catch (Exception ex)
                                {
                                }
                                var fileName = string.Empty;
                                var dialog = new OpenFileDialog();
                                dialog.InitializeLifetimeService();
                                dialog.Filter = "QuickBooks Company Files|*.qbw;*.qba";
                                dialog.Title = "QuickBooks desktop company file";
                                // A new Program is created only to call the instance method
                                // STAShowDialog; its constructor creates a second pipe object that
                                // is never connected.
                                var p = new LaunchFileDrReadMe.Program();
                                log.Info("###trying to lunch file dialog");
                                var result = p.STAShowDialog(dialog, appHandle);
                                {
                                    // Replies with the chosen path on OK, "Cancel" on cancel, and
                                    // "N/A" for any other result.
                                    if (result == System.Windows.Forms.DialogResult.OK)
                                    {
                                        WriteToServer(dialog.FileName);
                                    }
                                    else if (result == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        WriteToServer("Cancel");
                                    }
                                    else
                                    {
                                        WriteToServer("N/A");
                                    }
                                    log.Info("###exit to lunch file dialog");
                                }
                                break;
                            }

                        // A two-message exchange: the command, then the path as the next message;
                        // if that second message is empty, no reply is sent.
                        case "UNCPATH":
                            {
                                log.Info("###Evaluated process ...UNCPATH ");
                                receivedMsg = ReadFromServer();
                                log.Info("###Evaluated process ...UNCPATH " + receivedMsg);
                                if (!string.IsNullOrEmpty(receivedMsg))
                                {
                                    var finalpath = GetQualifiedFileName(receivedMsg);
                                    if (!string.IsNullOrEmpty(finalpath))
                                    {
                                        WriteToServer(finalpath);
                                    }
                                    else
                                    {
                                        WriteToServer("N/A");
                                    }
                                }
                                break;
                            }
                        case "AreYouRunning":
                            {
                                WriteToServer("Yes I'm running");
                                log.Info("###Evaluated process ...AreYouRunning");
                                // Flushes so the reply reaches the server before this process
                                // blocks on its next read.
                                pipeClientRW.Flush();
                                break;
                            }
                        case "AppHandle":
                            {
                                log.Info("###Evaluated process ...AppHandle ");
                                receivedMsg = ReadFromServer();
                                // A non-numeric value leaves result at 0, so appHandle becomes
                                // IntPtr.Zero; "GotIt" is sent either way, even when the value
                                // message was empty.
                                if (!string.IsNullOrEmpty(receivedMsg) && receivedMsg.Length > 0)
                                {
                                    long result = 0;
                                    long.TryParse(receivedMsg, out result);
                                    appHandle = (IntPtr)result;
                                }
                                WriteToServer("GotIt");
                                log.Info("###Evaluated process ...AppHandle " + receivedMsg);
                                break;
                            }
                        default:
                            {
                                log.Info("###Evaluated process ...defalut");
                                break;
                            }

                    }
                }
                // Checked after every pass, so a server that disconnects without sending EXIT
                // still ends the loop.
                if (!pipeClientRW.IsConnected)
                {
                    flag = false;
                }
            } while (flag);

        }
        public void DissConnect()
        {
            try
            {
                pipeClientRW.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Without "FileOP" as the first argument (compared case-sensitively) the process exits at
        /// once. A failed logger setup is ignored so the pipe client still runs.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 0 || 0 != string.Compare(args[0], "FileOP"))
            {
            }
            else
            {
                try
                {
                    QBFDLogger.Initialize(new CloudLoggerFacade());
                }
                catch (Exception ex)
                {
                }
                log.Info("Evaluated process started...");
                var p = new Program();
                // The order matters: connect creates the stream, RunClient blocks until EXIT or
                // disconnect, and only then is the pipe closed.
                p.ConnectToServer();
                p.RunClient();
                p.DissConnect();
                log.Info("Evaluated process existed...");
            }
        }
    }
}
