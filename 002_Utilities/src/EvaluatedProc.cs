/*
 * Runs the server end of a named pipe and trades string commands with the connected client, which
 * the code ties to the processes named in StopClient, to open a file dialog, resolve a UNC path or
 * check that the client still answers. The constructor creates the pipe. StartClientConnThread
 * then waits for the client on a background thread, and CheckAndWaitForClient or IsConnected poll
 * the shared isClientConnected flag that the wait sets. Each exchange writes one or more strings
 * through WriteToClient and then reads a reply through ReadFromClient, which returns empty on
 * failure. Close and CloseRunningServer end the client processes and close the pipe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Utilities
{
    public class EvaluatedProc
    {
        [DllImport("User32.dll", SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("FileDiag.dll",CharSet=CharSet.Ansi)]
        private static extern void SetWindowFocus();

        /// <summary>
        /// The single pipe instance that every wait, read and write in this class uses; it is
        /// locked around StreamString creation and around writes.
        /// </summary>
        private NamedPipeServerStream pipeServerRW;
        private PipeSecurity ps;
        /// <summary>
        /// Set by the connection wait and cleared when client processes are killed or the pipe
        /// closes; CheckAndWaitForClient and TestRunningProc read it, so it can lag the real pipe
        /// state until IsConnected resyncs it with pipeServerRW.IsConnected.
        /// </summary>
        private bool isClientConnected;
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        StreamString ss;
        /// <summary>
        /// The latest thread started by StartClientConnThread; CheckAndWaitForClient joins it, and
        /// IsConnected starts a new one only when it is null or finished.
        /// </summary>
        private Thread serConnThrad;

        public EvaluatedProc()
        {
            lock (this)
            {
                if (ps == null)
                {
                    ps = new PipeSecurity();
                    // Local Users may read, write and synchronize, so they can act as clients,
                    // while the current account, CREATOR OWNER and SYSTEM get full control of the
                    // pipe.
                    PipeAccessRule par = new PipeAccessRule("Users", PipeAccessRights.ReadWrite | PipeAccessRights.Synchronize, AccessControlType.Allow);
                    PipeAccessRule parOwner = new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.FullControl, AccessControlType.Allow);
                    PipeAccessRule par2 = new PipeAccessRule("CREATOR OWNER", PipeAccessRights.FullControl, AccessControlType.Allow);
                    PipeAccessRule par3 = new PipeAccessRule("SYSTEM", PipeAccessRights.FullControl, AccessControlType.Allow);
                    ps.AddAccessRule(par);
                    ps.AddAccessRule(parOwner);
                    ps.AddAccessRule(par2);
                    ps.AddAccessRule(par3);

                    // One in/out byte-stream pipe named FDNamedPipeWR with up to 10 server
                    // instances under that name, write-through, 1024-byte buffers each way and the
                    // ACL above; any error creating it leaves the constructor.
                    pipeServerRW = new NamedPipeServerStream("FDNamedPipeWR",
                        PipeDirection.InOut,
                        10,
                        PipeTransmissionMode.Byte,
                        PipeOptions.WriteThrough,
                        1024,
                        1024,ps);
                }
            }

            log.Info("LaunchFileDrReadMe QB Procs:EvaluatedProc()");
        }

        /// <summary>
        /// With stop false, only reports whether a process with either name exists; with stop true,
        /// kills every such process, waits up to a second for each and clears isClientConnected.
        /// Returns true when a process was found, or, with stop true, when at least one kill went
        /// through without an exception. Example: two matching processes and stop false give true
        /// after only the first is checked.
        /// </summary>
        public bool StopClient(bool stop)
        {
            string[] processNames={"LaunchFileDrReadMe","prerequities"};
            bool processFound = false;
            foreach (string pName in processNames)
            {
                Process[] r = Process.GetProcessesByName(pName);
                foreach (Process r1 in r)
                {
                    try
                    {
                        if (stop)
                        {
                            r1.Kill();
                            r1.WaitForExit(1000);
                            log.Info("LaunchFileDrReadMe QB Procs: " + r1.ProcessName);
                            isClientConnected = false;
                        }
                        processFound = true;
                    }
                    catch (Exception e)
                    {
                        log.Error("LaunchFileDrReadMe QB Procs: " + e.ToString());
                        // A failure on one process skips to the next one of the same name; without
                        // stop the first success leaves that name's list, with it each one is killed.
                        continue;
                    }
                    if (!stop)
                        break;
                }
                // Every Process object returned for the name is disposed, whether it was checked
                // or not.
                foreach (Process r1 in r)
                    r1.Dispose();
            }
            return processFound;
        }

       
        void CloseServer()
        {
            pipeServerRW.Close();
        }
        /// <summary>
        /// Blocks until a client connects, then creates the StreamString wrapper and sets
        /// isClientConnected. If the wait throws but the pipe still reports a connection, as when a
        /// client is already attached, the connection is recorded the same way; otherwise the flag
        /// is cleared. The lock covers only the log call, not the wait.
        /// </summary>
        void WaitForClinet()
        {
            try
            {
                    lock (pipeServerRW)
                    {
                        log.Info("LaunchFileDrReadMe QB Procs:WaitForClinet()");
                    }
                    pipeServerRW.WaitForConnection();
                    ss = new StreamString(pipeServerRW);
                    isClientConnected = true;
                
            }
            catch (Exception ex)
            {
                if (pipeServerRW.IsConnected)
                {
                    ss = new StreamString(pipeServerRW);
                    isClientConnected = true;
                }
                else
                {
                    isClientConnected = false;
                }
            }

        }

        public void WaitForClientThread()
        {
            WaitForClinet();
        }
        /// <summary>
        /// Returns the next reply, first creating the StreamString wrapper if no connection wait
        /// has made one. A pipe that cannot read, or any exception, yields an empty string, which
        /// the callers check for as no reply.
        /// </summary>
        string ReadFromClient()
        {
            string str = string.Empty;
            try
            {
                lock (pipeServerRW)
                {
                    if (ss == null)
                        ss = new StreamString(pipeServerRW);                    
                }
                

                if (pipeServerRW.CanRead)
                {
                    str = ss.ReadString();
                    log.Info("LaunchFileDrReadMe QB Procs:ReadFromClient()" + str);
                }
                else
                    log.Info("launchFileDrReadMe QB Procs:ReadFromClient() is not running");
            }
            catch (Exception dEx)
            {
                str = string.Empty;
            }
            return str;
        }
            

        /// <summary>
        /// Sends one string under the pipe lock. Any exception is discarded, including the one
        /// raised when no StreamString exists yet, so callers get no sign that nothing was sent.
        /// </summary>
        void WriteToClient(string buf)
        {
            try
            {
                lock (pipeServerRW)
                {
                    if (pipeServerRW.CanWrite)
                    {
                        log.Info("LaunchFileDrReadMe QB Procs:WriteToClient()" + buf);
                        ss.WriteString(buf);
                    }
                    else
                        log.Info("launchFileDrReadMe QB Procs:ReadFromClient() is not running");
                }
            }
            catch(Exception ex) { }
        }

        /// <summary>
        /// Each call starts a new wait thread and replaces serConnThrad; the thread is returned so
        /// the caller can join or check it.
        /// </summary>
        public Thread StartClientConnThread()
        {
            serConnThrad = new Thread(this.WaitForClientThread);
            serConnThrad.Start();
            return serConnThrad;
        }

        /// <summary>
        /// Joins the wait thread in up to 20 one-second slices and stops as soon as
        /// isClientConnected is set. A finished thread makes each Join return at once, and a null
        /// thread throws into the empty catch, so in both cases the loop ends without waiting.
        /// StartClientConnThread must run first for this to wait at all.
        /// </summary>
        public void CheckAndWaitForClient()
        {
            for (int nCount = 0; (!isClientConnected && nCount < 20); nCount++)
            {
                try
                {
                    serConnThrad.Join(1000);
                }
                catch (Exception e)
                {
                }
            }
        }
      
        /// <summary>
        /// Sends the client this process's main window handle, then asks it for a file choice and
        /// returns the reply. Cancel or N/A become empty. An empty reply, or one shorter than two
        /// characters such as "A", becomes LunchDef, as does an exception thrown before the reply
        /// is read.
        /// </summary>
        public string GetAndOpenFileDiag()
        {
            string ret = "LunchDef";

            try
            {
                          pipeServerRW.Flush();
                          WriteToClient("AppHandle");
                          Process ps = Process.GetCurrentProcess();
                          string title = Process.GetCurrentProcess().MainWindowTitle;
                          // The handle goes over as its decimal text; a process with no main
                          // window sends 0.
                          long mypHandle = Process.GetCurrentProcess().MainWindowHandle.ToInt64();
                          log.Info("Window title " + title);
                          log.Info("Window handle "+ mypHandle);
                          WriteToClient(mypHandle.ToString());
                          // The reply to the handle is read and dropped, so that it is not taken
                          // as the answer to FileDiag.
                          ReadFromClient();
                          pipeServerRW.Flush();

                          WriteToClient("FileDiag");
                          ret = ReadFromClient();
                          if (string.IsNullOrEmpty(ret))
                          {
                              ret = "LunchDef";
                              log.Info("LaunchFileDrReadMe QB Procs:GetAndOpenFileDiag() input" + ret);
                          }
                          // A reply of Cancel or N/A means no file was chosen, and the result is
                          // empty rather than the default.
                          if (ret == "Cancel" || ret == "N/A")
                          {
                              ret = string.Empty;
                          }
                          else
                          {
                              log.Info("LaunchFileDrReadMe QB Procs:GetAndOpenFileDiag() input2" + ret);
                              if (string.IsNullOrEmpty(ret) || ret.Length <2)
                              {
                                  // lunch default for custom
                                  ret = "LunchDef";
                              }

                              log.Info("LaunchFileDrReadMe QB Procs:GetAndOpenFileDiag() inputlength" + ret.Length);
                          }

                          pipeServerRW.Flush();
                 
            }
            catch (Exception ex)
            {
                log.Info("Exception =" + ex.Message + ex.StackTrace);
            }
            
            return ret;
        }

        /// <summary>
        /// A file that exists locally is returned unchanged, with no pipe traffic. Otherwise the
        /// client gets UNCPATH followed by the name, and its reply is returned; N/A or an empty
        /// reply turns into an empty string.
        /// </summary>
        public string GetUncPath(string fileName)
        {
            if (File.Exists(fileName) == false)
            {

                        WriteToClient("UNCPATH");
                        WriteToClient(fileName);
                        string ret = ReadFromClient();
                        log.Info("LaunchFileDrReadMe QB Procs:GetUncPath() ret :" + ret);
                        if (string.IsNullOrEmpty(ret) == false)
                        {
                            if (ret != "N/A")
                            {
                                return ret;
                            }
                            else
                            {
                                return string.Empty;    
                            }
                            
                        }
            }
            else
                return fileName;

             return string.Empty;
        }

        /// <summary>
        /// Sends Show_Win10 and reads no reply.
        /// </summary>
        public void Show_win10()
        {
            WriteToClient("Show_Win10");
        }

        /// <summary>
        /// Kills the client processes only when the check finds one, then closes the pipe; any
        /// exception is discarded.
        /// </summary>
        public void Close()
        {
            try
            {
                log.Info("checking runing server status");
                if (StopClient(false))
                {
                    log.Info("server is running");
                    StopClient(true);
                }
                else
                {
                    log.Info("Server is not running");
                }

                CloseServer();
                isClientConnected = false;
            }
            catch (Exception dEx) { }
        }

        /// <summary>
        /// Closes the pipe first and then kills the client processes, the reverse of Close's order;
        /// if closing throws, no process is killed.
        /// </summary>
        public void CloseRunningServer()
        {
            try
            {
                CloseServer();
                StopClient(true);
                isClientConnected = false;
            }
            catch (Exception dEx) { }
        }

        /// <summary>
        /// Returns true only when a client process is running and the pipe is connected. Along the
        /// way it resyncs isClientConnected with the pipe and gives a live wait thread a second.
        /// When a process runs but is not connected, it starts a wait if none is live and polls for
        /// up to about 20 seconds. An exception returns the result of the first process check.
        /// </summary>
        public bool IsConnected()
        {
            bool isRunning = false;
            try
            {
                isRunning = StopClient(false);

                // A helper that went away leaves the pipe broken; it takes a disconnect before the
                // pipe can wait for the next one.
                if (isClientConnected && !pipeServerRW.IsConnected)
                    pipeServerRW.Disconnect();
                isClientConnected = pipeServerRW.IsConnected;
                if ((serConnThrad != null) && serConnThrad.IsAlive)
                    serConnThrad.Join(1000);

                if (StopClient(false) && (isClientConnected == false))
                {
                    // The wait runs on the connection thread, one at a time, and ends here after
                    // about 20 seconds if the helper runs but does not connect.
                    if ((serConnThrad == null) || !serConnThrad.IsAlive)
                        StartClientConnThread();
                    CheckAndWaitForClient();
                }

                isRunning = (StopClient(false) && pipeServerRW.IsConnected);
            }
            catch (Exception dEx) { }

            return isRunning;
        }

        /// <summary>
        /// Pings the client only when isClientConnected is set. Any non-empty reply counts as
        /// running; an empty one, which is also what a failed read gives, counts as not running.
        /// </summary>
        public bool TestRunningProc()
        {
            if (isClientConnected)
            {
                WriteToClient("AreYouRunning");
                string ret = ReadFromClient();
                if (string.IsNullOrEmpty(ret))
                {   
                    log.Info("Sever is not running");
                    return false;
                }

                log.Info("LaunchFileDrReadMe QB Procs:GetUncPath() ret :" + ret);
                pipeServerRW.Flush();
                return true;
            }

            return false;
        }
   }
}
