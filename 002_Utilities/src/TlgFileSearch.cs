/*
 * Finds the .tlg file that belongs to a given .qbw file. GetTlgFile stores the file's path, folder
 * and name in the public properties. It then tries, in order, the same folder, folders from names
 * returned by a registry-based locater, the folder in the NetConnect FilePath entry of the sibling
 * .ND file, and a company-files folder under the shared documents folder. The first step that
 * succeeds ends the search. The checks go through ValidateTLGFile, which can move QbwFileDir to
 * the folder holding the newer log. The result is built from QbwFileDir and QbwFileName.
 */
using System.Runtime.InteropServices;
using System.Text;
using System;
using System.Collections.Generic;
using System.IO;
using log4net.Util;
using System.Security.Principal;
using System.Security;

namespace Utilities
{
    public class TlgFileSearch
    {
        public string QbwFileName { get; set; }
        public string QbwFileDir { get; set; }
        public string QbwOrgFileFullPath { get; set; }
        public string QbwTLGFile { get; set; }
        /// <summary>
        /// Returns null when the file does not exist or no step succeeds. QbwTLGFile is reset
        /// first, so a stale result from an earlier call is never returned.
        /// </summary>
        public string GetTlgFile(string qbwFile)
        {
            QbwTLGFile = null;
            if (File.Exists(qbwFile))
            {
                bool bFound = false;
                QbwOrgFileFullPath = qbwFile;
                FileInfo fqbwfile = new FileInfo(qbwFile);
                QbwFileDir = fqbwfile.DirectoryName;
                QbwFileName = fqbwfile.Name;

                if (TLGFileExists(QbwFileDir))
                {
                    bFound = true;
                }
                else
                {
                    if (GetTLGFileFromQBRegistry())
                    {
                        bFound = true;
                    }
                    else
                    {
                        if (GetTLGInfoFrom_NDFile())
                        {
                            bFound = true;
                        }
                        else
                        {
                            if (ValidatePublicDocumentDir())
                            {
                                bFound = true;
                            }
                        }
                    }
                }
                if (bFound)
                {
                    // QbwFileName keeps its extension, so C:\Data\Co.qbw gives C:\Data\Co.qbw.tlg.
                    QbwTLGFile = String.Format("{0}\\{1}.tlg", QbwFileDir, QbwFileName);
                }
            }
            return QbwTLGFile;
        }

        /// <summary>
        /// Checks for the .tlg named after QbwFileName inside the given folder; a null or empty
        /// folder gives false.
        /// </summary>
        private bool TLGFileExists(string directory)
        {
            if ((string.IsNullOrEmpty(directory)))
                return false;

            return File.Exists(String.Format("{0}\\{1}.tlg", directory, QbwFileName));
        }

        /// <summary>
        /// Validate the the LastWriteTime of the .qbw file and the .tlg file in the given directory
        /// depending on that set the QbwFileDir variable and return true if the directory has *.tlg file.
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private bool ValidateTLGFile(string directory)
        {
            // When both the candidate folder and the current QbwFileDir hold a .tlg, the one with
            // the later last-write time decides QbwFileDir; otherwise the candidate becomes
            // QbwFileDir. An exception during the comparison is logged, and the candidate is still
            // accepted.
            bool flag = false;
            if (TLGFileExists(directory))
            {
                string TLGFile = String.Format(@"{0}\{1}.tlg", directory, QbwFileName);
                String dir = directory;
                DateTime dtCreateTime = File.GetLastWriteTime(TLGFile);
                log.Info("existing TLG file :" + TLGFile);
                try
                {
                    //if already found a file sution set directory
                    if (!(string.IsNullOrEmpty(QbwFileDir)))
                    {
                        String tlgfilesondir = String.Format(@"{0}\{1}.tlg", QbwFileDir, QbwFileName);
                        if (File.Exists(tlgfilesondir))
                        {
                            log.Info("TLG file :" + tlgfilesondir);
                            DateTime dTime2 = File.GetLastWriteTime(tlgfilesondir);
                            // Strictly later is required, so on equal times the current folder is
                            // kept.
                            if (dtCreateTime > dTime2)
                            {
                                dir = directory;
                            }
                            else
                            {
                                dir = QbwFileDir;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error(String.Format("Exception occured :{0} \n {1}", ex.Message, ex.StackTrace));
                }
                QbwFileDir = dir;
                log.Info(String.Format("TLG folder found : {0}", QbwFileDir));
                flag = true;
            }
            return flag;
        }

        private bool GetTLGFileFromQBRegistry()
        {
            bool flag = false;
            try
            {
                log.Info("Reading Registry....");
                QBADRFileLocater qbregistry = new QBADRFileLocater();

                // Each returned entry is treated as a full path, and its folder is checked.
                List<string> lfnamelist = qbregistry.GetFnameListFromRegUserKey(QbwFileName);

                log.Info("lfnamelist length : " + lfnamelist.Count);
                // Every entry is checked rather than stopping at the first match. Each accepted
                // folder becomes the new comparison base, so after the loop QbwFileDir holds the
                // newest log among the matches. An entry with no backslash makes Substring throw,
                // which ends the loop in the catch.
                foreach (string fname in lfnamelist)
                {
                    string modifiedFileName = fname.Substring(0, fname.LastIndexOf('\\'));
                    if (ValidateTLGFile(modifiedFileName))
                    {
                        log.Info(String.Format("tlg file name  : {0}", QbwFileName));
                        flag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(String.Format("Exception occured :{0} \n {1}", ex.Message, ex.StackTrace));
            }
            return flag;
        }

        /// <summary>
        /// Works like the registry step but uses a different name list. It also sets QbwTLGFile to
        /// each accepted candidate's path, so the last accepted candidate is stored there even when
        /// QbwFileDir kept a newer folder.
        /// </summary>
        private bool GetTLGFileFromQBBackup_SYS()
        {
            bool flag = false;
            try
            {
                log.Info("Reading qbbackup.sys file....");
                QBADRFileLocater qbregistry = new QBADRFileLocater();
                List<string> fileList = qbregistry.GetfnameList(QbwFileName);
                foreach (string fname in fileList)
                {
                    string modifiedFileName = fname.Substring(0, fname.LastIndexOf('\\'));
                    if (ValidateTLGFile(modifiedFileName))
                    {
                        log.Info(String.Format("tlg file name: {0}", QbwFileName));
                        QbwTLGFile = String.Format(@"{0}\{1}.tlg", modifiedFileName, QbwFileName);
                        flag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(String.Format("Exception occured :{0} \n {1}", ex.Message, ex.StackTrace));
            }
            return flag;
        }

        private bool ValidatePublicDocumentDir()
        {
            return ValidateTLGFile(String.Format(@"{0}\Intuit\QuickBooks\Company Files", Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)));
        }

        /// <summary>
        /// Reads a key from an INI-format file through the Windows API. The returned length is not
        /// used; the StringBuilder's contents carry the value, and they are empty when the key is
        /// missing because the default is empty.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(String section, String key, String keyValue, StringBuilder retVal, int size, String iniFile);

        private bool GetTLGInfoFrom_NDFile()
        {
            try
            {
                // The .ND name is the full .qbw path with .ND appended, such as C:\Data\Co.qbw.ND.
                string ndFile = String.Format("{0}.ND", QbwOrgFileFullPath);
                log.Info(String.Format("Reading {0} file", ndFile));
                if (File.Exists(ndFile))
                {
                    StringBuilder viewFilePath = new StringBuilder(1024);
                    GetPrivateProfileString("NetConnect", "FilePath", "", viewFilePath, 1024, ndFile);
                    if (viewFilePath.Length > 0)
                    {
                        // Keeps only the folder part of FilePath. A value with no backslash makes
                        // Substring throw, so the method logs the error and returns false.
                        String modefiedViewFilePath = viewFilePath.ToString().Substring(0, viewFilePath.ToString().LastIndexOf('\\'));
                        if (modefiedViewFilePath != null && modefiedViewFilePath.Length > 0)
                        {
                            return ValidateTLGFile(modefiedViewFilePath);
                        }
                    }
                }
                else
                {
                    log.Info(String.Format("failed to find .ND file : {0}", ndFile));
                }
            }
            catch (Exception ex)
            {
                log.Error(String.Format("Exception occured :{0} \n {1}", ex.Message, ex.StackTrace));
            }
            return false;
        }


        /// <summary>
        /// Compares creation times, not write times. file1 is returned unchanged when it does not
        /// exist, and file2 wins only when it was created strictly later.
        /// </summary>
        public string GetLatestTLGFile(string file1, string file2)
        {
            DateTime dTime = File.GetCreationTime(file1);
            string strFileName = file1;
            try
            {
                if (File.Exists(file1))
                {
                    DateTime dTime2 = File.GetCreationTime(file2);
                    if (dTime.CompareTo(dTime2) < 0)
                    {
                        strFileName = file2;
                    }
                    else
                    {
                        strFileName = file1;
                    }
                }
            }
            catch (Exception) { }
            return strFileName;
        }

        /// <summary>
        /// Compare the last write times of the file and return the latest File,
        /// If file doesn't exist, it returns an existing file.
        /// </summary>
        /// <param name="f1">INPUT first file</param>
        /// <param name="f2">INPUT second file</param>
        /// <returns>FILENAME OR NULL</returns>
        public string GetlatestFile(string f1, string f2)
        {
            if (File.Exists(f1) && File.Exists(f2))
            {
                if (File.GetLastWriteTime(f1) > File.GetLastWriteTime(f2))
                {
                    return f1;
                }
                else
                {
                    return f2;
                }
            }
            else if (File.Exists(f1))
            {
                return f1;
            }
            else if (File.Exists(f2))
            {
                return f2;
            }
            else
            {
                return null;
            }
        }

        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
