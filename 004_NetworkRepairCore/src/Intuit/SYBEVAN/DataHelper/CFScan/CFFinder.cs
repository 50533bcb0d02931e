/** 
 * CFScanCS Component
 *
 * This component is designed to allow QuickBooks companies to find all the other
 * QuickBooks companies that may exist on the computer it is running on, no matter
 * where they are
 */

using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Management;
using System.Text;
using Microsoft.Win32;
using System.Reflection;

using System.ServiceProcess;

namespace Intuit.SYBEVAN.DataHelper.CFScan
{
    /// <summary>
    /// methods for finding QB and QBE files
    /// </summary>
    
    public delegate void ScannerFolderChangeHandler( object sender, string Folder);

    public class CFFinder
    {
        private static Utilities.ILogger log = new Utilities.QBFDLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Set the permission for security adjustment.
        [DllImport("PermissionMgr.dll", SetLastError = true, CharSet = CharSet.Ansi, EntryPoint = "ValidateUserRPermission")]
        public static extern Boolean
            ValidateUserRPermission(string filePath,
                                        ref string ownerName,
                                               int nameBufLen,
                                               bool checkGuestUser,
                                               ref bool errorOccurred);

        [DllImport("PermissionMgr.dll", SetLastError = true, CharSet = CharSet.Ansi, EntryPoint = "SetServiceUserRWPermission")]
        static extern Boolean
            SetServiceUserRWPermission(string filePath,
                                        string serviceUsername,
                                        ref string ownerName,
                                               int bufLen,
                                               ref bool errorOccurred);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetLongPathName")]
        public static extern int GetLongPathName(
                [MarshalAs(UnmanagedType.LPTStr)]
                 string path,
                 [MarshalAs(UnmanagedType.LPTStr)]
                 StringBuilder longPath,
                 int longPathLength
        );


        private const Int32 k_FileListInitCapacity = 100;

        /// <summary>
        /// These lists are filled by the scan thread with no locking, so readers should wait until
        /// ScanAlive returns false.
        /// </summary>
        public ArrayList _qbFileList;
        public ArrayList _ndFileList;


        public event Intuit.SYBEVAN.DataHelper.CFScan.ScannerFolderChangeHandler ScannerFolderChange;

        /// <summary>
        /// File extensions for Quickbooks/QuickbooksEnterprise
        /// </summary>
        public static string[] qbFileTypes = { "qbw", "qba" };

        //Denali database manager major version number
        private static int DENALI_DBMGR_VERSION = 16;
        public const string kNDFileExt = ".ND";

        /// <summary>
        /// Tag for the file path in an *.nd file
        /// </summary>
        private const string kFilePathTag = "FilePath";

        //registry location of the installed database manager versions
        private const string QB_DBMGR_REGISTRY_LOCATION = "SOFTWARE\\Intuit\\DBMgr\\";

        //data service user names, version specific and for denali
        private const string QB_DATASERVICE_USER = "QBDataServiceUser{0}";
        private const string QB_DATASERVICE_USER_DENALI = "QBDataServiceUser";
        
        //This holds the list of user names to set up permissions for the various
        //qb data services installed on desktop
        private static ArrayList s_QBDataServiceUserList = null;
        
        public string GetScannerPath()
        {
            return _baseDirectory;
        }

        public CFFinder()
        {
            _qbFileList = new ArrayList(k_FileListInitCapacity);
            _ndFileList = new ArrayList(k_FileListInitCapacity);
            // The parameterless constructor creates no thread or base directory; StartScanning,
            // StopScanning and ScanAlive would throw on such an instance.
            this._ContinueScanning = true;
        }

        public Boolean WeAreScanning()
        {
            return this._ContinueScanning;
        }

        public CFFinder(string baseDirectory, string[] fileTypes, Boolean recurseSubFolders)
        {
            _qbFileList = new ArrayList(k_FileListInitCapacity);
            _ndFileList = new ArrayList(k_FileListInitCapacity);
            this._ContinueScanning = false;
            this._baseDirectory = baseDirectory;
            this._fileTypes = fileTypes;
            this._recurseSubFolders = recurseSubFolders;

            // changed to have a good name description for out external help with errors
            this._scanThread = new Thread(new ThreadStart(this.FindThreadProc));
            this._scanThread.Name = "Scanner Thread";
            this._isDone = false;
        }

        private void FindThreadProc()
        {
            FindFiles(_baseDirectory, _fileTypes, _recurseSubFolders);
        }

        #region Private properties

        private Boolean _ContinueScanning;
        private string _baseDirectory;
        private string[] _fileTypes;
        private Boolean _recurseSubFolders;
        private Thread _scanThread;
        private DateTime _start;
        private Boolean _isDone;

        #endregion


        public string GetBaseDirectory()
        {
            return this._baseDirectory;
        }


        public void SetDone()
        {
            this._isDone = true;
        }

        public Boolean GetDone()
        {
            return this._isDone;
        }

        public void SetStartTime(DateTime start)
        {
            this._start = start;
        }

        public DateTime GetStartTime()
        {
            return this._start;
        }


        #region Public Methods
        public enum cfReturnCodes
        {
            GeneralFailure = 0,

            Success = 1,

            InvalidDirectory = 2,

            NotAuthorized = 3,

            IOError = 4,

            NdAlreadyExists = 5,

            NdFileHasProblem = 6,

            NdFileDoesNotExists = 7
        }



        /// <summary>
        /// Recursive function that finds all files in a directory and its subdirectories
        /// matching the given file types
        /// </summary>
        /// <param name="baseDirectory"></param>
        /// <param name="fileTypes"></param>
        /// <param name="recurseSubFolders"></param>
        /// <returns></returns>
        public cfReturnCodes FindFiles(string baseDirectory, string[] fileTypes, Boolean recurseSubFolders)
        {
            cfReturnCodes ret = cfReturnCodes.GeneralFailure;

            //set when a company file was found in this directory
            bool bCreateND = false;

            //store the path info in order to ensure that the path is existent and not hidden
            DirectoryInfo di = new DirectoryInfo(baseDirectory);

            //root folders are always scanned, other folders must exist and not be hidden
            if (Path.GetPathRoot(baseDirectory) != baseDirectory)
            if (!Directory.Exists(baseDirectory) ||
                (di.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)               
            {
               // A hidden folder is skipped silently with GeneralFailure. Only a missing
               // folder reports InvalidDirectory.
               if (!Directory.Exists(baseDirectory))
                {
                    ret = cfReturnCodes.InvalidDirectory;
                }
               
                return ret;
            }       

            OnFolderChange(baseDirectory);


            foreach (string filetype in fileTypes)
            {
                string searchPattern = "*." + filetype;

                try
                {
                    // GetFiles with a three-letter pattern such as *.qbw also matches longer
                    // extensions such as .qbwx, because of how Windows matches 8.3 names.
                    string[] files = Directory.GetFiles(baseDirectory, searchPattern);

                    foreach (string file in files)
                    {
                        // CreateNdFile returns Success when it creates a new .nd file and
                        // NdAlreadyExists when it rewrites one, so only new .nd files are recorded.
                        if (CreateNdFile(file) == cfReturnCodes.Success)
                        {
                            this._ndFileList.Add(file + ".nd");
                        }

                        this._qbFileList.Add(file);
                        
                        //change permissions to the files where we store our data.
                        CFFinder.SetCompanyFilePermission(file);

                        // One match is enough to mark the folder. The folder's permission is set
                        // after the loop over file types, so it happens once per folder.
                        bCreateND = true;
                    }
                }
                catch (Exception e)
                {
                    log.Error("Exception handled: " + e.Message + e.StackTrace);
                }
                //check if we have been requested to stop scanning 
                if (_ContinueScanning == false)
                {
                    break;
                }

            }//foreah each filetype

            //company files were found here, so the directory holding them
            //needs the permissions as well
            if (bCreateND && _ContinueScanning)
            {
                //change permissions to the directory where we store our data.

                if (Directory.GetDirectoryRoot(baseDirectory) != baseDirectory)
                {
                    try
                    {
                        CFFinder.SetCompanyFilePermission(baseDirectory);
                    }
                    catch (Exception e)
                    {
                        log.Error("Exception handled: " + e.Message + e.StackTrace);
                    }
                }
            }

            if (recurseSubFolders && _ContinueScanning)
            {

                // A failure in GetDirectories, such as access being denied, skips every subfolder
                // of this folder, but an exception from a deeper level is caught there and doesn't
                // stop its siblings.
                try
                {
                    // get all folder's names
                    string[] directories = Directory.GetDirectories(baseDirectory);

                    foreach (string directory in directories)
                    {
                        // use that folder name as a base and 
                        // recursively call the function until it is complete
                        FindFiles(directory, fileTypes, recurseSubFolders);
                    }
                }
                catch (Exception e)
                {
                    log.Error("Exception handled: " + e.Message + e.StackTrace);
                }
            }//if recurse sub folders is selected

            return cfReturnCodes.Success;
        }//end FindFiles

        public Boolean StartScanning()
        {
            // A Thread can only be started once, so a finished scan gets a new thread.
            if (!this._scanThread.IsAlive)
            {
                if (this._scanThread.ThreadState != ThreadState.Unstarted)
                {
                    this._scanThread = new Thread(new ThreadStart(this.FindThreadProc));
                    this._scanThread.Name = "Scanner Thread";
                }
                // This is set before Start so the thread never sees the false value the
                // constructor left behind.
                this._ContinueScanning = true;
                this._scanThread.Priority = ThreadPriority.Highest;
                this._scanThread.Start();
            }

            // The thread may already have finished by this point, so a very short scan can return
            // false even though it ran.
            return this._scanThread.IsAlive;

        }

        public Boolean StopScanning()
        {
            this._ContinueScanning = false;
            // This blocks the caller until the thread notices the flag. It polls every 500 ms with
            // no timeout, and it will never end if it is called from the scan thread itself, for
            // example from a ScannerFolderChange handler.
            while (this._scanThread.IsAlive)
            {
                System.Threading.Thread.Sleep(500);
            }//end while

            return true;
        }//end StopScanning

        public Boolean ScanAlive()
        {
            return this._scanThread.IsAlive;
        }

        public cfReturnCodes CreateNdFile(string theCompanyFileName, int productVer = 0)
        {
            cfReturnCodes ret = cfReturnCodes.GeneralFailure;

            string theNDFileName = theCompanyFileName + ".nd";
            if (!System.IO.File.Exists(theNDFileName)) //this file doesnt exist
            {
                //create the file and write the information needed
                ret = CreateNewNDFile(theNDFileName, theCompanyFileName, productVer);
            }
            else
            {
                ReWriteNdFile(theCompanyFileName);
                ret = cfReturnCodes.NdAlreadyExists;
            }

            return ret;
        }

        public cfReturnCodes CreateNdFile(string theCompanyFileName, bool needNotification, int productVer = 0)
        {
            cfReturnCodes ret = cfReturnCodes.GeneralFailure;

            string theNDFileName = theCompanyFileName + kNDFileExt;
            if (!System.IO.File.Exists(theNDFileName)) //this file doesnt exist
            {
                //create the file and write the information needed
                ret = CreateNewNDFile(theNDFileName, theCompanyFileName, productVer);
            }
            else
            {
                //use "true" to write to *.nd file when there are paths that user
                //must be informed about.
                if (needNotification)
                {
                    //fix the file path and report the incorrect one
                    //using result code
                    ret = ReWriteNDFileWithNotification(theCompanyFileName, true);
                }
                else
                {
                    ReWriteNdFile(theCompanyFileName);
                    // Callers compare against this exact code, so a rewritten existing file has to
                    // keep reporting NdAlreadyExists.
                    ret = cfReturnCodes.NdAlreadyExists; //never change, crm uses this
                }
            }

            return ret;
        }
        
        /// <summary>
        /// This function verifies the file path stored in the nd file is the same as the actual file
        /// path.
        /// </summary>
        /// <param name="theCompanyFileName"></param>
        /// <param name="shouldFixProblem"></param>
        /// <returns></returns>
        public cfReturnCodes ReWriteNDFileWithNotification(string theCompanyFileName, Boolean shouldFixProblem)
        {
            cfReturnCodes ret = cfReturnCodes.Success;

            string theNDFileName = theCompanyFileName;
            theNDFileName = theNDFileName + kNDFileExt;
            Utilities.Util.RemoveReadOnyFileAttribute(theNDFileName);
            ArrayList localArrayList = new ArrayList();



            if (File.Exists(theNDFileName))
            {

                using (StreamReader sr = File.OpenText(theNDFileName))
                {
                    //read the whole file 
                    //into a collection
                    string s = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        localArrayList.Add(s);
                    }
                    sr.Close();
                }
            }//end if the ND exits
            else
            {
                ret = cfReturnCodes.NdFileDoesNotExists;
            }

            //if the file contents werent read
            if (localArrayList.Count == 0)
            {
                return ret;
            }

            // The whole file is held in memory first because Truncate empties it on open; reading
            // and writing the same file at once would lose the rest of it.
            using (FileStream fs = new FileStream(theNDFileName, FileMode.Truncate, FileAccess.Write, FileShare.Read, 8, false))
            {
                Byte[] data = null;
                foreach (string currentLine in localArrayList)
                {
                    //find out if this is the file path line
                    string[] tmp = currentLine.Split('=');
                    if (tmp.Length > 1)
                    {
                        //change the file path if selected to be fixed
                        if (kFilePathTag == tmp[0])
                        {

                            // A capacity of 1024 is passed as the buffer size in characters. A
                            // longer result makes GetLongPathName return the size needed and write
                            // nothing, which leaves the buffer empty and makes the compare fail.
                            System.Text.StringBuilder longTheCompanyPath = new System.Text.StringBuilder(1024);
                            System.Text.StringBuilder longRecordedPath = new System.Text.StringBuilder(1024);

                            //long file name to location
                            if (0 == GetLongPathName(theCompanyFileName, longTheCompanyPath, longTheCompanyPath.Capacity))
                            {
                                longTheCompanyPath.Append(theCompanyFileName);
                            }

                            //long file name to recorded path
                            if (0 == GetLongPathName(tmp[1], longRecordedPath, longRecordedPath.Capacity))
                            {
                                longRecordedPath.Append(tmp[1]);
                            }

                            var longTheCompanyFilePath = longTheCompanyPath.ToString();
                            var longRecordedFilePath = longRecordedPath.ToString();
                            // The comparison ignores case because Windows paths do, so C:\A.QBW
                            // and c:\a.qbw count as the same file.
                            if (!longTheCompanyFilePath.ToUpper().Equals(longRecordedFilePath.ToUpper()))
                            {
                                ret = cfReturnCodes.NdFileHasProblem;
                            }

                            if (shouldFixProblem)
                            {
                                //write the correct file path
                                data = new UTF8Encoding(true).GetBytes("FilePath=" + longTheCompanyFilePath + "\r\n");
                            }
                            else
                            {
                                // When no fix is wanted, the original value is written back with
                                // tmp[1]. Any text after a second '=' in the line is lost.
                                data = new UTF8Encoding(true).GetBytes("FilePath=" + tmp[1] + "\r\n");
                            }
                        }
                        else
                        {
                            data = new UTF8Encoding(true).GetBytes(currentLine + "\r\n");
                        }
                    }
                    else
                    {
                        data = new UTF8Encoding(true).GetBytes(currentLine + "\r\n");
                    }

                    //write the current line info read above
                    fs.Write(data, 0, data.Length);
                }//foreach
            }//end using

            return ret;
        }

        /// <summary>
        /// Sets user and service permissions on the database files for the various versions
        /// of the database manager on the machine.
        /// </summary>
        /// <param name="localPath">The company file whose permissions you wish to modify.</param>
public static void SetCompanyFilePermission(string localPath)
{
    //initialize the user list the first time
    if (s_QBDataServiceUserList == null)
    {
        // The list is read from the registry once per process and then reused. Database managers
        // installed later aren't seen, and if the read fails, an empty list is cached for good.
        s_QBDataServiceUserList = GetQBDataServiceUserListInstalled();
    }
    //set write permission for all db versions
    foreach (string user in s_QBDataServiceUserList)
    {
        SetPermissionsForSpecificQBDataServiceUser(localPath, user);
    }     
}        

        /// <summary>
        /// Sets user and service permissions on the database files for a specific
        /// version of database manager
        /// </summary>
        /// <param name="localPath">The company file whose permissions you wish to modify.</param>
        /// <param name="serviceUser">The data service user account you want to modify.
        /// Should be of the format QBDataServiceUser{FileVersion}.</param>
        public static void SetPermissionsForSpecificQBDataServiceUser(string localPath, string serviceUser)
        {
            //create the vars need for the windows api call
            Boolean errorOccurred = false;
            string ownerName = null;
            Int32 nameBufLen = 0;
            
            //run this check not knowing if the service exists as 
            //very small chance it doesnt exists
            try
            {
                // The native call's return value overwrites errorOccurred. The log line below
                // fires when that return value is false, so the returned value acts as the success
                // flag.
                errorOccurred = SetServiceUserRWPermission(localPath, serviceUser, ref ownerName, nameBufLen, ref errorOccurred);
                if (!errorOccurred)
                {
                    log.Info(String.Format("Unable to set permissions for service user: {0} on {1}", serviceUser, localPath));
                }
            }
            catch (Exception e)
            {
                log.Error(String.Format("Unable to set permissions for service user: {0} {1}", serviceUser, e));
            } 
        }
        
        /// <summary>
        /// Sets user and service permissions on the database files for a specific
        /// version of database manager
        /// </summary>
        /// <param name="localPath">The company file whose permissions you wish to modify.</param>
        /// <param name="serviceUser">The data service user account you want to modify.
        /// Should be of the format QBDataServiceUser{FileVersion}.</param>
        /// <param name="errorOccurred">The result of the win32 
        /// api call to set service permissions</param>
        public static void SetPermissionsForSpecificQBDataServiceUser(
            string localPath, string serviceUser, out Boolean errorOccurred)
        {
            //create the vars need for the windows api call
            errorOccurred = false;
            string ownerName = null;
            Int32 nameBufLen = 0;

            //run this check not knowing if the service exists as 
            //very small chance it doesnt exists
            try
            {
                // Here too, errorOccurred ends up holding the native return value, and the caller
                // receives it through the out parameter.
                errorOccurred = CFFinder.SetServiceUserRWPermission(localPath, serviceUser, ref ownerName, nameBufLen, ref errorOccurred);
                if (!errorOccurred)
                {
                    log.Info(String.Format("Unable to set permissions for service user: {0} on {1}", serviceUser, localPath));
                }
            }
            catch (Exception e)
            {
                log.Error(String.Format("Unable to set permissions for service user: {0} {1} ", serviceUser, e));
            }
        }
        
        /// <summary>
        /// Retrieves a list of all the QBDataServiceUser accounts for each version 
        /// of database manager installed based on the registry keys
        /// </summary>
        /// <returns> A List object with the list of QBDataServiceUser accounts for
        /// each version of database manager</returns> 
        private static ArrayList GetQBDataServiceUserListInstalled()
        {
            ArrayList writePermissionList = new ArrayList();
            
            #region read the data service users from the registry
            try
            {
                RegistryKey qbDBMgrSubKey = Registry.LocalMachine.OpenSubKey(QB_DBMGR_REGISTRY_LOCATION);

                if (qbDBMgrSubKey != null)
                {

                    foreach (string versionKey in qbDBMgrSubKey.GetSubKeyNames())
                    {
                        string qbDataServiceUser = "";
                        //for all the keys in the DBManager sub key other than denali use version
                        //otherwise there is only a version specific account for denali
                        //denali - 2009, 2009r2; quickbooks2010 has qbDataServiceUser as the service account name
                        if (Convert.ToInt32(versionKey.ToString()) != DENALI_DBMGR_VERSION)
                        {
                            // An example: subkey "20" gives QBDataServiceUser20, and only version
                            // 16 maps to the bare account name.
                            qbDataServiceUser = String.Format(CFFinder.QB_DATASERVICE_USER, versionKey.ToString());
                        }
                        else //denali
                        {
                            qbDataServiceUser = CFFinder.QB_DATASERVICE_USER_DENALI;
                        }
                        writePermissionList.Add(qbDataServiceUser);
                    }//end for every key in DBMgr
                    qbDBMgrSubKey.Close();
                }

            }
            catch (Exception e)
            {
                log.Error(@"Unable to retrieve QBDataServiceUser list: " + e + e.StackTrace);

            }//end catch exception
            #endregion
            
            return writePermissionList;
        }
        #endregion //public Methods

        #region private methods



        private void OnFolderChange(string folderName)
        {
            // Copying the event to a local variable isn't done here, so a handler removed on
            // another thread between the check and the call can cause a NullReferenceException.
            if (ScannerFolderChange != null)
            {
                ScannerFolderChange(this, folderName);
            }

        }

        private cfReturnCodes CreateNewNDFile(string ndFileName, string theCompanyFileName, int productVer)
        {
            cfReturnCodes ret = cfReturnCodes.Success;
            log.Info("nd file name = " + ndFileName);

            // Clearing the attribute lets File.Create overwrite a read-only file of the same name.
            // This method is only reached when no .nd file exists, though.
            Utilities.Util.RemoveReadOnyFileAttribute(ndFileName);
            try
            {
                using (FileStream fs = File.Create(ndFileName))
                {
                    //the nd file points connecting users at this computer
                    string tmpComputerName = System.Net.Dns.GetHostName();
                    System.Net.IPHostEntry tmpIpHostEntry = System.Net.Dns.GetHostEntry(tmpComputerName);
                    System.Net.IPAddress[] tmpIpAddress = tmpIpHostEntry.AddressList;

                    string tmp;

                    tmp = "// This is QuickBooks configuration File. It exists while users are connected\r\n";
                    tmp += "// to a company file. Do not delete this file yourself. QuickBooks may not\r\n";
                    tmp += "// operate correctly if you manually delete this file. \r\n";
                    tmp += "[NetConnect]\r\n";
                    // The first IPv4 address returned for the host name is used, else the first
                    // address; an empty list throws, which is caught below as GeneralFailure.
                    tmp += "ServerIp=" + (Array.Find(tmpIpAddress, a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) ?? tmpIpAddress[0]) + "\r\n";
                    // A productVer of 0 or less uses 18, so on host PC1 with productVer 22 this
                    // gives QB_PC1_22, and with no version given it gives QB_PC1_18.
                    tmp += "EngineName=QB_" + tmpComputerName + "_" + ((productVer > 0) ? productVer.ToString() : "18") + "\r\n"; //default to 18 for 2007 model
                    tmp += "ServerPort=10180\r\n";
                    tmp += "FilePath=" + theCompanyFileName + "\r\n";
                    tmp += "ServerMode=1\r\n";

                    // UTF8Encoding(true) only allows a byte-order mark, and GetBytes never writes
                    // one, so the file starts directly with the comment text.
                    Byte[] buffer = new UTF8Encoding(true).GetBytes(tmp);

                    fs.Write(buffer, 0, buffer.Length);
                    fs.Close();
                    ret = cfReturnCodes.Success;
                }
            }
            catch (UnauthorizedAccessException e)
            {
                //not authorized
                log.Error("Error: " + e.Message + e.StackTrace);
                ret = cfReturnCodes.NotAuthorized;
            }
            catch (DirectoryNotFoundException e)
            {
                log.Error("Error: " + e.Message + e.StackTrace);
                ret = cfReturnCodes.InvalidDirectory;
            }
            catch (System.IO.IOException e)
            {
                log.Error("Error: " + e.Message + e.StackTrace);
                ret = cfReturnCodes.IOError;
            }
            catch
            {
                // Any other failure, such as name resolution, gives GeneralFailure and isn't
                // logged.
                ret = cfReturnCodes.GeneralFailure;
            }

            return ret;
        }

        private void ReWriteNdFile(string fileName)
        {
            string theNDFileName = fileName;
            theNDFileName = theNDFileName + kNDFileExt;
            Utilities.Util.RemoveReadOnyFileAttribute(theNDFileName);
            ArrayList localArrayList = new ArrayList();

            // File.OpenText throws FileNotFoundException when the .nd file is missing; nothing in
            // this method catches it, so the caller gets the exception.
            using (StreamReader sr = File.OpenText(theNDFileName))
            {
                //read the whole file 
                //into a collection
                string s = "";
                while ((s = sr.ReadLine()) != null)
                {
                    localArrayList.Add(s);
                }
                sr.Close();
            }//end using


            //if the file contents werent read
            if (localArrayList.Count == 0)
            {
                return;
            }

            using (FileStream fs = new FileStream(theNDFileName, FileMode.Truncate, FileAccess.Write, FileShare.Read, 8, false))
            {
                Byte[] data = null;
                foreach (string currentLine in localArrayList)
                {
                    //find out if this is the file path line
                    string[] tmp = currentLine.Split('=');
                    if (tmp.Length > 1)
                    {
                        if (kFilePathTag == tmp[0])
                        {
                            // The stored path is replaced by the path the caller passed in,
                            // exactly as given, without long-name expansion or a comparison.
                            data = new UTF8Encoding(true).GetBytes("FilePath=" + fileName + "\r\n");
                        }
                        else
                        {
                            data = new UTF8Encoding(true).GetBytes(currentLine + "\r\n");
                        }
                    }
                    else
                    {
                        data = new UTF8Encoding(true).GetBytes(currentLine + "\r\n");
                    }

                    //write the current line info read above
                    fs.Write(data, 0, data.Length);
                } //foreach
            } //end using
        }//reWriteNDFile

        #endregion //private methods

        /// <summary>
        /// This returns the live list and not a copy, so it can still change while a scan is
        /// running.
        /// </summary>
        public ArrayList GetQBAlteredFiles()
        {
            return this._qbFileList;
        }//end GetQBAlteredFiles

    
    }//end CFFinder Class
}//end namespace
