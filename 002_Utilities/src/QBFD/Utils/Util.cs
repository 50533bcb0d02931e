/*
 * Locates a recovery copy of a company file in an ADR folder, can put that copy in place of the
 * company file after backing the original up, and can later restore that backup.
 * FindAutoDataRecovery must run first: it resets all state, sets FileName and FileDirectory, and
 * probes candidate folders until one holds the copy. CheckForADRFile then sets ADRFound, the
 * copy's time and its version fields, and RecoverCompanyFile relies on those before it swaps
 * files; GetBackOriginalFileForUpload reverses the swap. Native FileDiag.dll calls report each
 * copy's status and offset to an optional tracker, while Proxy registers managed callbacks so the
 * same library can log through the managed logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.ServiceProcess;
using System.Diagnostics;
using System.Security.Principal;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Web;
using Utilities;

namespace QBFD.Utils
{
   /// <summary>
   /// Gives the native library three static delegates so that its info, error and key/value
   /// tracking messages reach the managed logger and tracker. Keeping the delegates in static
   /// fields keeps them reachable for the life of the process, which is required while native code
   /// holds pointers to them.
   /// </summary>
   public class Proxy
   {
      private static Utilities.ILogger log = new Utilities.QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
      private static Utilities.QBFDTracker track = Utilities.QBFDTracker.CreateObject();

      [DllImport("FileDiag.dll", CharSet = CharSet.Ansi)]
      private static extern void SetFileDiagInfoLogCallBack(QBFD_INFOLOG logMethod);
      [DllImport("FileDiag.dll", CharSet = CharSet.Ansi)]
      private static extern void SetFileDiagErrorLogCallBack(QBFD_ERRORLOG logMethod);

      /// <summary>
      /// Unlike the two setters above, this import is declared Cdecl; the other two use the
      /// platform default calling convention.
      /// </summary>
      [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
      private static extern void SetFileDiagTrackInfoCallBack(QBFD_TRACKINFOLOG pTrackInfoMethod);

      public delegate void QBFD_INFOLOG(string logMsg);
      public static QBFD_INFOLOG c_QBFDInfoDelegate = new QBFD_INFOLOG(LogInfoMethod);

      public delegate void QBFD_ERRORLOG(string LogErrorMsg);
      public static QBFD_ERRORLOG c_QBFDErrorDelegate = new QBFD_ERRORLOG(LogErrorMethod);

      public static QBFD_TRACKINFOLOG c_QBFDTrackInfoLog = new QBFD_TRACKINFOLOG(TrackInfoMethod);
      public delegate void QBFD_TRACKINFOLOG(string key, string value);


      /// <summary>
      /// Call this once before relying on native output being logged. Each setter receives the
      /// matching static delegate, not a new instance, so the pointer handed to native code stays
      /// valid.
      /// </summary>
      public static void InitProxy()
      {
         SetFileDiagInfoLogCallBack(c_QBFDInfoDelegate);
         SetFileDiagErrorLogCallBack(c_QBFDErrorDelegate);
         SetFileDiagTrackInfoCallBack(c_QBFDTrackInfoLog);
      }
      /// <summary>
      /// Runs when native code calls back and passes the message to the class logger unchanged; the
      /// error and tracking callbacks below work the same way.
      /// </summary>
      public static void LogInfoMethod(string logMsg) 
      {
         log.Info(logMsg);
      }
      public static void LogErrorMethod(string logMsg)
      {
         log.Error(logMsg);
      }

      public static void TrackInfoMethod(string key, string value)
      {
         track.Info(key, value);
      }
   }

}

namespace Utilities
{
    /// <summary>
    /// Holds the state of one recovery search. The properties are filled step by step by
    /// FindAutoDataRecovery, CheckForADRFile and RecoverCompanyFile, so callers should use them in
    /// that order and read each result only after the call that sets it.
    /// </summary>
    public class AutoDataRecovery
    {
        #region declaration
        private CleanSheetTracker m_tracker;
        /// <summary>
        /// Both folder names begin with a backslash, so they are appended directly to a directory
        /// path that has no trailing separator.
        /// </summary>
        private static readonly string ADR_FOLDER = @"\QuickBooksAutoDataRecovery";
        private static readonly string BACKUP_FOLDER = @"\BackupFile";
        /// <summary>
        /// These suffixes are appended to FileName, which already includes the extension, so a file
        /// name.ext gives name.ext.ADR.old and name.ext.TLG.ADR.
        /// </summary>
        private readonly string ADR_OLD = ".ADR.old";
        private readonly string ADR = ".ADR";
        private readonly string ADR_TLG_OLD = ".TLG.ADR.old";
        private readonly string ADR_TLG = ".TLG.ADR";
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// RecoverCompanyFile returns these values. Unknown is also what it returns when nothing
        /// was attempted or when an exception was caught.
        /// </summary>
        public enum ADRInvocationStatus
        {
            Unknown = 0,
            Success =1,
            QBRunning=2,
            NoMatchingQBFound=3,
            ADRCopyingError=4,
            ErrInRetrivingVerInfo = 5,
        }
        
        /// <summary>
        /// Reads one key from an INI-style file. GetADRInfoFrom_NDFile uses it to read the .ND file
        /// beside the company file.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string keyValue, StringBuilder retVal, int size, string iniFile);
        #endregion

        #region properties

        public string AdrTlgFile { get; set; }
        public string AdrOldTlgFile { get; set; }
        public string OldAdrQBWFile { get; set; } // for 2012
        /// <summary>
        /// Until FindAutoDataRecovery sets FileName this evaluates to ".adr" alone, so every path
        /// built from it depends on that call running first.
        /// </summary>
        public string QbwAdrFile { get { return FileName + ".adr"; } } // for 2012 and above version
        public string ADR_FileFullPath
        {
            get { return string.Format(@"{0}{1}\{2}", FileDirectory, ADR_FOLDER, QbwAdrFile); }
        }

        /// <summary>
        /// Only FindAutoDataRecovery sets this. The backup, restore and swap methods all use it as
        /// the company file's path.
        /// </summary>
        private string FileFullName { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// FindAutoDataRecovery sets MaxValue to mean "no time known". CheckForADRFile replaces it
        /// only when it finds the copy.
        /// </summary>
        public DateTime ADRCopyCreationTime { get; set; }
        public bool ADRFound { get; set; }
        public string QBExePath { get; set; }
        public string FileDirectory { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool ADRInvoked { get; set; }
        public bool ADRInvokeSuccess { get; set; }

        //ADR version information
        public string AdrCopyFlavour { get; set; }
        public string AdrCopyStratum { get; set; }
        public Int16 AdrCopyRelease { get; set; }
        public Int16 AdrCopyMajorVer { get; set; }
        public Int16 AdrCopyDataFileVer { get; set; }
        /// <summary>
        /// CheckForADRFile sets this from the result of GetADRCopyQBVersionInfo. RecoverCompanyFile
        /// refuses to continue while it is false.
        /// </summary>
        public bool ADRInfoAvailable { get; set; }


        #endregion

        /// <summary>
        /// This property can only be set. When it is left null, every tracking step in
        /// ADRFileExists is skipped.
        /// </summary>
        public CleanSheetTracker SplunkTracker
        {
            set { m_tracker = value; }
        }

        /// <summary>
        /// find ADR file
        /// </summary>
        /// <param name="fileFullName"></param>
        public void FindAutoDataRecovery(string fileFullName)
        {
            // Every result field is reset, so the same instance can be reused for another company
            // file without carrying values over from the previous search.
            FileFullName = fileFullName;
            ADRFound = false;
            FileDirectory = null;
            FileName = null;
            ADRCopyCreationTime = DateTime.MaxValue;
            ADRInvoked = false;
            ADRInvokeSuccess = false;
            AdrCopyFlavour = "";
            AdrCopyStratum = "";
            AdrCopyRelease = 0;
            AdrCopyMajorVer = 0;
            AdrCopyDataFileVer = 0;
            ADRInfoAvailable = false;
            OldAdrQBWFile = null;
            AdrOldTlgFile = null;
            AdrTlgFile = null;

            try 
            {
               // If the company file is missing, FileDirectory, FileName and ADRFound stay cleared.
               if (System.IO.File.Exists(FileFullName))
               {
                  FileInfo fileInfo = new FileInfo(FileFullName);
                  FileDirectory = fileInfo.DirectoryName;
                  FileName = fileInfo.Name;

                  log.Info("Searching ADR folder.....");
                  // The && chain stops at the first probe that succeeds, so later sources are
                  // consulted only when earlier ones fail. Every probe after the first goes
                  // through ValidateADRFile, which sets FileDirectory to the folder it chooses;
                  // this folder can differ from the company file's own folder.
                  if (!ADRFileExists(FileDirectory) &&
                      !GetADRLocationFromQBRegistry() &&
                      !GetADRLocationFromQBBackup_SYS() &&
                      !GetADRInfoFrom_NDFile() &&
                      !ValidatePublicDocumentDir())
                  {
                     // FileDirectory is cleared so that no caller mistakes the company file's
                     // folder for the folder holding the copy.
                     FileDirectory = null;
                        ADRFound = false;                  
                  }           
               }
            }
            catch (Exception exc)
            {
                log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));
                // The exception is logged and then passed on, so callers still need their own
                // handling.
                throw exc;
            }
        }
        #region public methods

        /// <summary>
        /// checks the ADR folder for the ADR copy of the company file
        /// </summary>
        /// <returns></returns>
        public bool CheckForADRFile()
        {
            try
            {
                // FileDirectory is the folder chosen by FindAutoDataRecovery, which may not be the
                // company file's folder.
                string adrFilePath = FileDirectory + ADR_FOLDER;
                if (System.IO.Directory.Exists(adrFilePath))
                { 
                   System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(adrFilePath);
                   System.IO.FileInfo[] fileInfo = dirInfo.GetFiles();
                   foreach (System.IO.FileInfo file in fileInfo)
                   {
                      // The names are compared in lower case, so a copy whose name differs only in
                      // letter case still matches.
                      if (file.Name.ToLower().Equals(QbwAdrFile.ToLower()))
                      {
                         ADRFound = true;
                         // Refresh reloads the file data cached when GetFiles built the list, so
                         // the time read next is current.
                         file.Refresh();
                         // This converts UTC to local time using the offset in force at the write.
                         // For example, with a UTC write time of 10:00 and an offset of -05:00 the
                         // result is 05:00.
                         TimeSpan tickOffset = TimeZone.CurrentTimeZone.GetUtcOffset(file.LastWriteTime);
                         ADRCopyCreationTime = file.LastWriteTimeUtc + tickOffset;
                         break;
                      }
                   }
                }
                // This runs whether or not the copy was found. Its result alone decides
                // ADRInfoAvailable, which RecoverCompanyFile checks before it changes any file.
                ADRInfoAvailable = GetADRCopyQBVersionInfo();
            }
            catch (Exception exc)
            {
               log.Error("ADR CheckForADRFile: " + exc.ToString());
            }
            return ADRFound;
        }

        /// <summary>
        /// Version data is read from a backup copy, so the recovery file itself is never opened.
        /// This returns false when the backup step fails or the backup's version cannot be read.
        /// </summary>
        public bool GetADRCopyQBVersionInfo()
        {
            //do a backup and then request version info
            string sourceFile = FileDirectory + ADR_FOLDER + "\\" + QbwAdrFile;
            string workFile;
            string logFile;

            // The backup helper returns the path of the working copy and its companion log file
            // through out parameters. Both files are removed below once the version has been read.
            if (Util.CreateCompanyFileBackup(sourceFile, out workFile, out logFile))
            {
                QBFileVersionInfo dataFileVerInfo = new QBFileVersionInfo();
                if (System.IO.File.Exists(workFile) && Util.GetDataFileVersionInfo(workFile, ref dataFileVerInfo))
                {
                   // Only four version fields are copied here. AdrCopyDataFileVer keeps the value
                   // it was given in FindAutoDataRecovery.
                   AdrCopyStratum = dataFileVerInfo.stratum;
                   AdrCopyRelease = dataFileVerInfo.releaseNum;
                   AdrCopyFlavour = dataFileVerInfo.flavour;
                   AdrCopyMajorVer = dataFileVerInfo.majorVer;
                }
                else
                {
                    return false;
                }
                //delete backup tlg file
                try
                {
                   // The read-only flag is cleared first because File.Delete throws on a read-only
                   // file.
                   Util.RemoveReadOnyFileAttribute(workFile);
                    File.Delete(workFile);
                   if (System.IO.File.Exists(logFile))
                   {
                      Util.RemoveReadOnyFileAttribute(logFile);
                      System.IO.File.Delete(logFile);
                   }
                   // Removes the BackupFile folder inside the ADR folder, including its contents.
                   // Any failure during this cleanup is ignored, so the method still returns true
                   // once the version has been read.
                   Util.DeleteDirectory(FileDirectory + ADR_FOLDER + @"\BackupFile", true);
                }
                catch (Exception)
                {

                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// The original is backed up before it is deleted. A failed backup leaves the company file
        /// in place and returns false.
        /// </summary>
        public bool MakeADRCopyAsMainCompanyFile()
        {
            DateTime backupTime = DateTime.Now;
            if (ADRFound)
            {
                // The steps run in order: backup, clear attributes, delete, copy. If delete or
                // copy throws, the exception reaches RecoverCompanyFile, which catches it and
                // returns the status it had at that moment.
                if (!CreateOrgFileBakup())
                    return false;
                File.SetAttributes(FileFullName, FileAttributes.Normal);
                File.Delete(FileFullName);
                // The ADR copy is copied rather than moved, so it remains in the ADR folder after
                // the swap.
                File.Copy(FileDirectory + ADR_FOLDER + @"\" + QbwAdrFile, FileFullName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A full success trace is: ADRFound, version info read, a matching installation found, no
        /// instance running, a non-empty executable path, and the swap succeeds, which gives
        /// Success. When ADRFound is false nothing is attempted and the result is Unknown.
        /// </summary>
        public ADRInvocationStatus RecoverCompanyFile()
        {
            // This is set before any check, so it stays true even when the method returns early
            // with an error status.
            ADRInvoked = true;
            ADRInvocationStatus retStatus = ADRInvocationStatus.Unknown;
            try
            {
                DateTime backupTime = DateTime.Now;
                if (ADRFound)
                {
                    if (!ADRInfoAvailable)
                       return ADRInvocationStatus.ErrInRetrivingVerInfo;

                    string tlgFileName = FileDirectory + ADR_FOLDER + @"\" + QbwAdrFile;
                    string qbExePath = "";
                    // The check is given the ADR copy's path. When it matches, the ref argument
                    // returns the executable path that is stored in QBExePath.
                    if (Util.IsMatchingInstallationFound(tlgFileName, false, ref qbExePath))
                    {
                        // When a running instance is found the result is QBRunning and no file is
                        // touched.
                        if (Util.IsQBRunning())
                        {
                            retStatus = ADRInvocationStatus.QBRunning;
                            log.Error("QuickBooks already running on the system, cannot open QuickBooks");
                        }
                        else
                        {
                              QBExePath = qbExePath;
                              // An empty executable path leaves the status at Unknown, and the
                              // company file is not changed.
                              if (QBExePath.Length > 0)
                            {
                               if (MakeADRCopyAsMainCompanyFile())
                               {
                                  retStatus = ADRInvocationStatus.Success;
                                  ADRInvokeSuccess = true;
                                  log.Info("ADR: Launched QB with ADR copy.");
                               }
                               else
                               {
                                  retStatus = ADRInvocationStatus.ADRCopyingError;
                               }
                            }
                        }
                    }
                    else
                    {
                        retStatus = ADRInvocationStatus.NoMatchingQBFound;
                        log.Info("QuickBooks matching ADR copy not found on the system");
                    }
                }
            }
            catch (Exception exc)
            {
               log.Error(String.Format("ADR RecoverCompanyFile: {0} \n {1}", exc.Message, exc.StackTrace));
            }
            return retStatus;
        }

        /// <summary>
        /// Restores the most recent backup of the original over the recovery copy. The original is
        /// deleted before the backup is checked, so when no backup exists the method returns false
        /// and leaves no file at FileFullName.
        /// </summary>
        public bool GetBackOriginalFileForUpload()
        {
            bool retval = false;
            try
            {
                // When another process has the company file open, the running processes are
                // stopped first so that the delete below can succeed.
                if (Util.FileIsInUse(FileFullName))
                {
                    Util.DeleteRunningQBProcs(false, CmdArguments.QBDTPath);
                }

                File.SetAttributes(FileFullName, FileAttributes.Normal);
                File.Delete(FileFullName); 

                // CreateOrgFileBakup writes beside the company file, which FileDirectory leaves
                // when the recovery copy was found in another folder.
                string backupDir = new FileInfo(FileFullName).DirectoryName + BACKUP_FOLDER;
                if (System.IO.Directory.Exists(backupDir))
                {
                    // CreateOrgFileBakup adds a date and time to every name it writes; the newest
                    // backup is the file the recovery copy replaced.
                    string backupFile = new DirectoryInfo(backupDir).GetFiles(FileName + "_*").OrderBy(f => f.LastWriteTimeUtc).Select(f => f.FullName).LastOrDefault();
                    // LastOrDefault returns null when nothing matches, and File.Exists(null)
                    // returns false, so an empty backup folder leaves retval false.
                    if (System.IO.File.Exists(backupFile))
                    {
                        File.Copy(backupFile, FileFullName);
                        // File.Copy carries over the backup's attributes, so any read-only flag is
                        // cleared again on the restored file.
                        File.SetAttributes(FileFullName, FileAttributes.Normal);

                        log.Info("ADR: Restored the backup file in place of ADR copy in the original file location for uploading the file.");
                        retval = true;
                    }
                }
            }
            catch (Exception exc)
            { 
                log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));
            }
            return retval;
        }

        #endregion

        #region private

        /// <summary>
        /// The loop does not stop at the first match. Each valid folder is passed through
        /// ValidateADRFile, which keeps whichever copy is newer than the copy under the current
        /// FileDirectory, so after the loop FileDirectory points to the newest copy seen.
        /// </summary>
        private bool GetADRLocationFromQBBackup_SYS()
        {
            bool retval = false;
            try
            {
                log.Info("Reading qbbackup.sys file....");
                QBADRFileLocater qbRegReader = new QBADRFileLocater();
                List<string> filePathList = qbRegReader.GetfnameList(FileName);
                foreach (string filePath in filePathList)
                {
                    // A path with no backslash makes LastIndexOf return -1, and Substring then
                    // throws. The catch below ends the scan and returns what had been found up to
                    // that point.
                    string qbwFileDir = filePath.Substring(0, filePath.LastIndexOf('\\'));
                    if (ValidateADRFile(qbwFileDir))
                    {
                        log.Info(String.Format("ADR file name: {0}", QbwAdrFile));
                        retval = true;
                    }
                }
            }
            catch (Exception exc)
            { 
                log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));
            }
            return retval;
        }

        /// <summary>
        /// Works like GetADRLocationFromQBBackup_SYS but takes its candidate paths from the
        /// locater's registry-based list, keeping the newest valid copy in the same way.
        /// </summary>
        private bool GetADRLocationFromQBRegistry()
        {
            bool retval = false;
            try
            {
                log.Info("Reading Registry....");
                QBADRFileLocater qbRegReader = new QBADRFileLocater();
                List<string> filePathList = qbRegReader.GetFnameListFromRegUserKey(FileName);
                log.Info("lfnamelist length : " + filePathList.Count.ToString());
                foreach (string filePath in filePathList)
                {
                    string qbwFileDir = filePath.Substring(0, filePath.LastIndexOf('\\'));
                    if (ValidateADRFile(qbwFileDir))
                    {
                        log.Info(String.Format("ADR file name  : {0}", QbwAdrFile));
                        retval = true;
                    }
                }
            }
            catch (Exception exc)
            { 
                log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));
            }
            return retval;
        }

        /// <summary>
        /// method checks the ADR file existence from the directory containing the QB file.
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private bool ADRFileExists(string directory)
        {
            if (!string.IsNullOrEmpty(directory))
            {
                try
                {
                    if (File.Exists(string.Format(@"{0}{1}\{2}", directory, ADR_FOLDER, QbwAdrFile)))
                    {
                        StringBuilder offsetStr = new StringBuilder(260);

                        // Change current directory to where .exe resides
                        // then revert to previous in the end.
                        string currDir = System.IO.Directory.GetCurrentDirectory();
                        // The previous directory is saved first and restored at the end of this
                        // block, once the native status calls are done.
                        System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

                        int retval = 0;
                        string tempPath = string.Format(@"{0}{1}\{2}", directory, ADR_FOLDER, QbwAdrFile);
                        offsetStr.Clear();

                        // The native call returns an int status and writes the offset text into
                        // the buffer. The 260-character capacity is the buffer size the native
                        // function receives.
                        retval = GetDbFileStatus(tempPath, offsetStr);
                        string adrFileInfo = string.Format("adr File : {0} Offset : {1}, creation datetime : {2}", tempPath, offsetStr.ToString(), new FileInfo(tempPath).CreationTime);

                        log.Info("ADR found : " + adrFileInfo);
                        if (m_tracker != null)
                        {
                            m_tracker.AddToSplunkDictionary("ADRIsValid", retval.ToString());
                            m_tracker.AddToSplunkDictionary("ADROffSet", offsetStr.ToString());
                            m_tracker.AddToSplunkDictionary("ADRCRTime", System.IO.File.GetLastWriteTime(tempPath).ToString("MM/dd/yyyy h:mm tt"));

                            m_tracker.AddToSplunkDictionary("ADRSize", new FileInfo(tempPath).Length.ToString());
                           try
                           {
                              TimeSpan t = DateTime.Now - File.GetCreationTime(tempPath);
                              // Minutes are not reported. For example, an age of 1 day, 2 hours,
                              // 30 minutes and 15 seconds is logged as "Days:1,Hours :2, Seconds
                              // :15".
                              m_tracker.AddToSplunkDictionary("ADRAge", string.Format("Days:{0},Hours :{1}, Seconds :{2}", t.Days, t.Hours, t.Seconds));
                           }
                           catch (Exception)
                           {
                           }
                        }

                        // The TLG copy is checked only when the main copy exists. Its status call
                        // reuses the cleared offset buffer.
                        if (File.Exists(string.Format(@"{0}{1}\{2}{3}", directory, ADR_FOLDER, FileName, ADR_TLG)))
                        {
                            offsetStr.Clear();
                            string adrTlgPath = string.Format(@"{0}{1}\{2}{3}", directory, ADR_FOLDER, FileName, ADR_TLG);

                            log.Info("TLG ADR found : " + adrTlgPath);

                            retval = GetDbFileStatus(adrTlgPath, offsetStr);
                            AdrTlgFile = adrTlgPath; // store for tlg restore in WSInterop

                            if (m_tracker != null)
                            {
                                m_tracker.AddToSplunkDictionary("ADRTLGFound", "Yes");
                                m_tracker.AddToSplunkDictionary("ADRTLGIsValid", retval.ToString());
                                m_tracker.AddToSplunkDictionary("ADRTLGOff", offsetStr.ToString());
                                m_tracker.AddToSplunkDictionary("ADRTLGCRT", System.IO.File.GetLastWriteTime(adrTlgPath).ToString("MM/dd/yyyy h:mm tt"));

                                m_tracker.AddToSplunkDictionary("ADRTLGSize", new FileInfo(adrTlgPath).Length.ToString());
                               try
                               {
                                  TimeSpan t = DateTime.Now - File.GetCreationTime(adrTlgPath);
                                  m_tracker.AddToSplunkDictionary("ADRTLGAge", string.Format("Days:{0},Hours :{1}, Seconds :{2}", t.Days, t.Hours, t.Seconds));
                               }
                               catch (Exception)
                               {
                               }
                            }
                        }
                        else
                        {
                            if (m_tracker != null)
                                m_tracker.AddToSplunkDictionary("TLGADRFound", "No");
                        }

                        System.IO.Directory.SetCurrentDirectory(currDir);
                    }
                }
                catch (Exception exc)
                {
                   log.Error("Exception " + exc.Message + " " + exc.StackTrace);
                }

                #region OLD file
                //check old ADR file of 2012 
                try
                {
                    // The older-format check does not depend on the main copy, so it runs for any
                    // non-empty directory even when the main copy is missing.
                    if (File.Exists(string.Format(@"{0}{1}\{2}{3}", directory, ADR_FOLDER, FileName, @ADR_OLD)))
                    {
                        string currDir = System.IO.Directory.GetCurrentDirectory();
                        System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                        string chkFile = string.Format(@"{0}{1}\{2}{3}", directory, ADR_FOLDER, FileName, @ADR_OLD);
                        StringBuilder offsetStr = new StringBuilder(260);
                        int retval = GetDbFileStatus(chkFile, offsetStr);


                        string adrFileInfo = string.Format("adr File : {0} Offset : {1}, creation datetime : {2}", chkFile, offsetStr.ToString(), new FileInfo(chkFile).CreationTime);
                        log.Info("Old ADR info : " + adrFileInfo);
                        OldAdrQBWFile = chkFile;
                        if (m_tracker != null)
                        {
                            m_tracker.AddToSplunkDictionary("OADRFound", "Yes");
                            m_tracker.AddToSplunkDictionary("OADRIsValid", retval.ToString());
                            m_tracker.AddToSplunkDictionary("OADROff", offsetStr.ToString());
                            m_tracker.AddToSplunkDictionary("OADRCRT", new FileInfo(chkFile).CreationTime.ToString());
                            m_tracker.AddToSplunkDictionary("OADRSize", new FileInfo(chkFile).Length.ToString());
                           try
                           {
                              TimeSpan t = DateTime.Now - File.GetCreationTime(chkFile);
                              m_tracker.AddToSplunkDictionary("OADRAge", string.Format("Days:{0},Hours :{1}, Seconds :{2}", t.Days, t.Hours, t.Seconds));
                           }
                           catch (Exception)
                           {
                           }
                        }
                        
                        //check old adr tlg file
                        try
                        {
                            // The old TLG copy is looked for only after an old main copy has been
                            // found. An error here is logged separately, so the current directory
                            // is still restored below.
                            if (File.Exists(string.Format(@"{0}{1}\{2}{3}", directory, ADR_FOLDER, FileName, @ADR_TLG_OLD)))
                            {
                                string chkTlgFile = string.Format(@"{0}{1}\{2}{3}", directory, ADR_FOLDER, FileName, @ADR_TLG_OLD);
                                offsetStr.Clear(); 
                                AdrOldTlgFile = chkTlgFile;  // store for tlg restore in WSInterop
                                retval = GetDbFileStatus(chkTlgFile, offsetStr);
                                adrFileInfo = string.Format("adr File : {0} Offset : {1}, creation datetime : {2}", chkTlgFile, offsetStr.ToString(), new FileInfo(chkTlgFile).CreationTime);
                                log.Info("TLG ADR info : " + adrFileInfo);
                                if (m_tracker != null)
                                {
                                    m_tracker.AddToSplunkDictionary("OADRTLGFound", "Yes");
                                    m_tracker.AddToSplunkDictionary("OADRTLGIsVal", retval.ToString());
                                    m_tracker.AddToSplunkDictionary("OADRTLGOff", offsetStr.ToString());
                                    m_tracker.AddToSplunkDictionary("OADRTLGCRT", new FileInfo(chkTlgFile).CreationTime.ToString());
                                    m_tracker.AddToSplunkDictionary("OADRTLGSize", new FileInfo(chkTlgFile).Length.ToString());
                                    try
                                    {
                                        TimeSpan t = DateTime.Now - File.GetCreationTime(chkTlgFile);
                                        m_tracker.AddToSplunkDictionary("OADRTLGAge", string.Format("Days:{0},Hours :{1}, Seconds :{2}", t.Days, t.Hours, t.Seconds));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                       }
                       catch(Exception exc)
                       {
                          log.Error("Exception " + exc.Message + " " + exc.StackTrace);
                       }

                        System.IO.Directory.SetCurrentDirectory(currDir);
                    }
                    else
                    {
                        if(m_tracker != null)
                            m_tracker.AddToSplunkDictionary("OLDADRFound","No");
                    }
                }
                catch (Exception exc)
                {
                    log.Error("Exception " + exc.Message + " " + exc.StackTrace);
                }
                #endregion
            }

            // The existence test is repeated here, so none of the logging or tracking above can
            // change the result.
            return (!string.IsNullOrEmpty(directory) && File.Exists(string.Format(@"{0}{1}\{2}", directory, ADR_FOLDER, QbwAdrFile)));
        }

        /// <summary>
        /// This method verifies the ADR file exist in the folder containing 'directory' 
        /// and valid ADR file also compares the file with existing file and takes the newest file
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private bool ValidateADRFile(string directory)
        {
            // Worked case: when the candidate's copy was last written later than the copy under
            // the current FileDirectory, the candidate folder is kept; on an equal or older time
            // the current folder stays. When FileDirectory is empty or has no copy, the candidate
            // wins.
            bool adrvValid = false;
            if (ADRFileExists(directory))
            {
                string adrfile = string.Format(@"{0}{1}\{2}", directory, ADR_FOLDER, QbwAdrFile);
                string fileDirTmp = directory;
                DateTime dt1 = File.GetLastWriteTime(adrfile);
               try
               {
                  //compare with existing company file
                  if (!string.IsNullOrEmpty(FileDirectory))
                  {
                     string tempPath = string.Format(@"{0}{1}\{2}", FileDirectory, ADR_FOLDER, QbwAdrFile);
                     if (File.Exists(tempPath))
                     {
                        DateTime dt2 = File.GetLastWriteTime(tempPath);
                        // The newer copy wins, whatever the difference.
                        if (dt1 > dt2) 
                           fileDirTmp = directory;
                        else 
                           fileDirTmp = FileDirectory;
                     }
                  }
               }
               catch (Exception exc)
               {
                  log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));
               }
               // FileDirectory is reassigned even when the comparison threw. In that case it falls
               // back to the candidate directory.
               FileDirectory = fileDirTmp;
               log.Info(String.Format("ADR folder found : {0}", FileDirectory));
               adrvValid = true;
            }
            return adrvValid;
        }

        private bool ValidatePublicDocumentDir()
        {
            // Checks the Company Files folder under the shared public documents folder, which is
            // the last place FindAutoDataRecovery searches.
            return ValidateADRFile(string.Format(@"{0}\Intuit\QuickBooks\Company Files", System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments)));
        }

        private bool GetADRInfoFrom_NDFile()
        {
            try
            {
                string ndFile = string.Format( @"{0}.ND", FileFullName);
                log.Info(String.Format("Reading {0} file", ndFile));
                if (File.Exists(ndFile))
                {
                    StringBuilder retVal = new StringBuilder(1024);
                    // Reads FilePath from the NetConnect section. The default is an empty string,
                    // so a missing key leaves retVal empty and the method returns false.
                    GetPrivateProfileString("NetConnect", "FilePath", "", retVal, 1024, ndFile);
                    if (retVal.Length > 0)
                    {
                        // Takes the text up to the last backslash, leaving the folder part. A
                        // value with no backslash throws, and the exception is logged and gives
                        // false.
                        string adrDir = retVal.ToString().Substring(0, retVal.ToString().LastIndexOf('\\'));
                        if (adrDir != null && adrDir.Length > 0)
                        {
                            return ValidateADRFile(adrDir);
                        }
                    }
                }
                else
                    log.Info(string.Format("failed to find .ND file : {0}", ndFile));
            }
            catch (Exception exc)
            {
                log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));
            }

            return false;
        }

        /// <summary>
        /// Failures are logged and return false, so the caller does not go on without a backup.
        /// </summary>
        private bool CreateOrgFileBakup()
        {
            if (File.Exists(FileFullName))
            {
                log.Info("Tacking backup of exiting qb company file....");
                try
                {
                    System.IO.FileInfo fi = new FileInfo(FileFullName);
                    string bakupDir = fi.DirectoryName + BACKUP_FOLDER;
                    // The existence check below runs again after creation, so the copy is only
                    // attempted once the folder really exists.
                    if (!System.IO.Directory.Exists(bakupDir)) 
                        System.IO.Directory.CreateDirectory(bakupDir);

                    if (System.IO.Directory.Exists(bakupDir))
                    {
                        // The name adds the long date with '/' turned into '_' and the long time
                        // with ':' turned into '_'. A long time such as 2:05:09 PM becomes 2_05_09
                        // PM. The formats follow the current culture, and two backups in the same
                        // second get the same name, so the later one overwrites the earlier.
                        string bakupFileName = string.Format(@"{0}\{1}_{2}_{3}", bakupDir, fi.Name, DateTime.Now.ToLongDateString().Replace('/', '_'), DateTime.Now.ToLongTimeString().Replace(':', '_'));
                        log.Info("Backup file name :" + bakupFileName);
                        File.Copy(FileFullName, bakupFileName, true);
                        return true;
                    }
                }
                catch (Exception exc)
                {
                    log.Error(String.Format("Exception occured :{0} \n {1}", exc.Message, exc.StackTrace));

                }
            }
            // False is returned when the company file is missing, when the folder could not be
            // created, or when an exception was logged.
            return false;
        }
        #endregion
        #region DLL imports..
        //Call DLL functions to retrive the magic number as file offsets
        //to verify and compare the file timestamps..
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetDbFileStatus(string qbwFile, StringBuilder startOffset);
        #endregion
    }
}
