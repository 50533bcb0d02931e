/*
 * Wraps a native file-diagnostics library and the Windows networking API so a company database
 * file can be diagnosed, recovered and repaired on a working copy. A typical path starts with
 * CreateWrDirectory_CopyFile or CopyQBWFileToWorkingDir, which stop what holds the file and copy
 * it to qbfdtworkingfile.qbw inside wDirectory. ValidateUserIdPwd and isFileCorrupted then set
 * loginFlag and m_assertionState. StageOneDiagnose uses both to merge ADR and TLG files or recover
 * from an assertion, and Diagnose_RepairFileIssues runs the native repair and copies the result
 * back over the caller's file. Later steps read what earlier ones stored in instance fields, the
 * tracker and the native library, and many of them switch the process-wide current directory to
 * the application base directory around native calls before restoring it.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using Utilities;

namespace DBRepairCore
{
       /// <summary>
       /// One instance carries a whole diagnose-and-repair session. The constructor detects admin
       /// rights and the OS and may start the helper process; the public methods then share the
       /// working-copy paths, login result and diagnose stage kept in its fields. Static members
       /// (the logger, the terminate callback and the column-order flag) are shared by all
       /// instances.
       /// </summary>
       public class DBRepairCore
        {
            #region External Dependencies

            /// <summary>
            /// Result of GetDbFileStatus. The native int is read by position, so the members stand
            /// for 0 to 3 in the order written and must not be reordered. GetFileHealthStatus,
            /// mergeADRTLGboth and TrackOrgTlgInfo compare results against VALIDE_QBW_FILE and
            /// QBW_TLG_FILE.
            /// </summary>
            public enum QBW_FILE_STATE
            {
                INVALID_QBW_FILE,

                VALIDE_QBW_FILE,

                QBW_TLG_FILE,

                QBW_FILE_PERMISSION_DENIED
            }

            /// <summary>
            /// Passed by value to SetDBVersion, so as with QBW_FILE_STATE the declared order fixes
            /// the numbers 0 to 3 the native side receives. SetSystemQBDbVersion picks a member
            /// according to which dblib DLL it finds.
            /// </summary>
            private enum QBDBVER
            {
                VERSION_17_FILE,

                VERSION_16_FILE,

                VERSION_11_FILE,

                VERSION_10_FILE_BELOW
            }

            /// <summary>
            /// Callback the native library calls with progress text. ValidateUserIdPwd keeps the
            /// instance it receives in m_progressFunc, which also keeps the delegate reachable so
            /// the garbage collector does not reclaim it while native code holds its function
            /// pointer.
            /// </summary>
            public delegate void StatusUpdater(string logMsg);
            /// <summary>
            /// Callback the native library uses to end database processes. SetTerminateDbProc
            /// always registers the static m_terminatedbProc instance, which lives as long as the
            /// class, so the registered pointer stays usable.
            /// </summary>
            public delegate void TerminateDbProc();

            /// <summary>
            /// Managed mirror of the Win32 UNIVERSAL_NAME_INFO structure filled by
            /// WNetGetUniversalName at info level 1; its only member is the pointer to the UNC path
            /// string, marshaled in the platform character set.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            private struct UNIVERSAL_NAME_INFO
            {
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpUniversalName;
            }

            /// <summary>
            /// Mirror of the Win32 NETRESOURCE structure given to WNetAddConnection2A. A struct
            /// with no layout attribute is laid out sequentially, so the fields must stay in this
            /// order. ConnectToRemoteMachine fills only scope, type, display type, usage and the
            /// remote name.
            /// </summary>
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
            /// First form of WNetGetUniversalName, whose buffer is the managed struct itself, sized
            /// by Marshal.SizeOf. When the API needs more room it returns ERROR_MORE_DATA and
            /// writes the required byte count into lpBufferSize, which GetUncPathFromLocalPath then
            /// passes to the IntPtr form below.
            /// </summary>
            [DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName")]
            private static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, ref UNIVERSAL_NAME_INFO lpBuffer, ref int lpBufferSize);

            /// <summary>
            /// ANSI entry point for adding a network connection. A non-zero return is a Win32 error
            /// code, and ConnectToRemoteMachine treats any positive value as failure.
            /// </summary>
            [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2A")]
            private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);

            [DllImport("Mpr.dll", EntryPoint = "WNetUseConnection")]
            private static extern int WNetUseConnection(IntPtr hwndOwner, structNetResource lpNetResource, string lpPassword, string lpUserID, int dwFlags, string lpAccessName, string lpBufferSize, string lpResult);

            [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2A")]
            private static extern int WNetCancelConnection2A(string psName, int piFlags, int pfForce);

            /// <summary>
            /// Second form of WNetGetUniversalName taking a raw unmanaged buffer. It is used for
            /// the retry after ERROR_MORE_DATA, so the API can write a result larger than the
            /// struct.
            /// </summary>
            [DllImport("mpr", EntryPoint = "WNetGetUniversalName", CharSet = CharSet.Auto)]
            protected static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpBufferSize);

            /// <summary>
            /// Runs the native diagnosis on a file; DiagnoseFileProblem maps any non-zero result to
            /// SUCCESS and zero to FAILURE.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "DiagnoseProblem", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int DiagnoseProblem(string filePath);

            /// <summary>
            /// Copies the last SQL error code and two messages into caller-allocated
            /// StringBuilders. The capacities the caller chooses (4096 in GetFileDiagnosticStatus)
            /// are the buffer sizes the native side may write into.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetErrorStatus", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void GetErrorStatus(ref int sqlErrorCode, StringBuilder sqlErrorMessage, StringBuilder fileDiagErrorMessage);

            /// <summary>
            /// Writes a combined native status text into the given builder; GetFileDiagnosticStatus
            /// and GetResultForTracking size that builder at 3072 characters.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetErrorStatusString", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void GetErrorStatusString(StringBuilder sqlErrorMessage);

            /// <summary>
            /// Returns the version and release of the loaded company file as text.
            /// GetCompanyFileInformation parses the version as an integer, so it must be numeric
            /// there.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetCompanyFileInfo", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void GetCompanyFileInfo(StringBuilder fileVersion, StringBuilder fileReleaseNumber);

            [DllImport("FileDiag.dll", EntryPoint = "GetQBFlavour", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void GetQBFlavour(StringBuilder qbFlavour);

            [DllImport("FileDiag.dll", EntryPoint = "GetFileGUIDAndDBVersion", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void GetFileGUIDAndDBVersion(StringBuilder fileGUID, StringBuilder dbVersion);

            [DllImport("FileDiag.dll", EntryPoint = "SetColumnReorderRequiredStatus", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void SetColumnReorderRequiredStatus(bool status);

            [DllImport("FileDiag.dll", EntryPoint = "Clear6130StateForNextRun", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            public static extern void Clear6130StateForNextRun();

            /// <summary>
            /// Logs in to the company file with the given credentials and reports progress through
            /// the callback. The result becomes loginFlag, where 1 is success and 0 failure;
            /// Diagnose_RepairFileIssues also checks it for LS_RET_VALUES.LS_RET_PWD_INFO_CHANGED.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "ValidateUserIdPassword", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern int ValidateUserIdPassword(StatusUpdater statusUpdateMethod, string filePath, string userName, string password);

            [DllImport("FileDiag.dll", EntryPoint = "IsQBNotFound", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern bool IsQBNotFound();

            /// <summary>
            /// Repair entry used in two ways: RepairLogin passes loginRepair true, and
            /// RepairCompanyFile passes false together with the caller's force6130fix.
            /// RepairCompanyFile reads any non-zero result as success.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "RepairDatabaseFile", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern int RepairDatabaseFile(bool loginRepair, bool force6130fix);

            [DllImport("FileDiag.dll", EntryPoint = "ValidateLogin", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern int ValidateLogin();

            /// <summary>
            /// The three IntPtr-returning functions give a pointer to an ANSI string, which the
            /// wrappers below copy with Marshal.PtrToStringAnsi; this code never frees that
            /// pointer.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetColumnOrderFixStatus", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr GetColumnOrderFixStatus();

            [DllImport("FileDiag.dll", EntryPoint = "GetColumnOrderFixErrorMessage", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr GetColumnOrderFixErrorMessage();

            [DllImport("FileDiag.dll", EntryPoint = "GetNameInfoDetail", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr GetNameInfoDetail();

            [DllImport("FileDiag.dll", EntryPoint = "IsFixableError", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern bool IsFixableError();

            /// <summary>
            /// Returns 1 when the native run resolved duplicate names; ShouldShowNameListFixMessage
            /// treats every other value as a no.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "IsDupsInNameListFixed", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int IsDupsInNameListFixed();

            [DllImport("FileDiag.dll", EntryPoint = "IsAllActiveNamesFixed", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int IsAllActiveNamesFixed();

            [DllImport("FileDiag.dll", EntryPoint = "GetNumberOfPublications", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetNumberOfPublications();

            /// <summary>
            /// Native validate-and-repair step. CheckAndRepairePartillyCorruptedFile returns its
            /// result unchanged, and RepairLoginError treats 1 as success before logging in again.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "ValidateAndRepaireDbFile", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern int ValidateAndRepaireDbFile(StatusUpdater statusUpdatemethod, string fileName);

            /// <summary>
            /// Registers the callback the native code uses to end database processes. Most workflow
            /// methods here call it with m_terminatedbProc before their first native step.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "SetTerminateDbProc", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern void SetTerminateDbProc(TerminateDbProc dbProc);

            /// <summary>
            /// Classifies a file as a company file, a TLG file, invalid or locked, and writes its
            /// log offset text into startOffset. Callers pass a 260-character builder, and
            /// mergeADRTLGboth compares the offsets of an ADR file and a TLG file as plain strings.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetDbFileStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern QBW_FILE_STATE GetDbFileStatus(string qbwFile, StringBuilder startOffset);

            [DllImport("FileDiag.dll", EntryPoint = "GetDBFileErrorInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetDBFileErrorInfo(string lpqbwFile);

            [DllImport("FileDiag.dll", EntryPoint = "RunDbinFMode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int RunDbinFMode(string lpqbwFile);

            [DllImport("FileDiag.dll", EntryPoint = "RunDbinMmode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void RunDbinMmode(string lpqbwFile);

            /// <summary>
            /// Called in a loop by FixDBAssertion, which reads 0 as done, -1 as retry after ending
            /// database processes, 1 as continue with a fresh backup, and 2 as restore the last
            /// backup.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "ApplyPaddingOffeset", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int ApplyPaddingOffeset(string lpqwfile);

            [DllImport("FileDiag.dll", EntryPoint = "GetCompUserNamePasw", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetCompUserNamePasw(string comp, StringBuilder username, StringBuilder password1, StringBuilder password2);

            [DllImport("FileDiag.dll", EntryPoint = "UpdateFileCorruptionFixState", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void UpdateFileCorruptionFixState(int state);

            /// <summary>
            /// Applies a TLG file to a company file; every caller in this class treats a result of
            /// exactly 1 as success.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "RunRecoveryDbOptionsUsingTlgFile", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int RunRecoveryDbOptionsUsingTlgFile(string lpqbwFile, string tlgFile);

            [DllImport("FileDiag.dll", EntryPoint = "Clean", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void Clean();

            /// <summary>
            /// Tells the native side which database engine generation to load and which folder
            /// holds its dblib DLL.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "SetDBVersion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void SetDBVersion(QBDBVER dbver, string qbInstPath);

            [DllImport("FileDiag.dll", EntryPoint = "InvokeNonPrivilageFDProc", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int InvokeNonPrivilageFDProc();

            /// <summary>
            /// Returns 1 when the current user is a local administrator; IsUserAdmin maps every
            /// other value to false.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "IsCurrentUserLocalAdministrator", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int IsCurrentUserLocalAdministrator();

            /// <summary>
            /// Returns the assertion state that isFileCorrupted stores in m_assertionState.
            /// StageOneDiagnose treats 0 as no assertion, 1 as recoverable through FixDBAssertion,
            /// 2 as unrecoverable, and any other value as a case for TryWithNormalRecovery.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "CheckForDbAssertion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int CheckForDbAssertion(string qbwFile);

            /// <summary>
            /// Main native diagnose-and-repair call. The ulong result is a set of DF_GetFileStatus
            /// bit flags that Diagnose_RepairFileIssues masks one at a time, and doStepUpgrade is
            /// passed as 1 or 0.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "DiagnoseAndRepairFileProblems", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern ulong DiagnoseAndRepairFileProblems(string qbwFile, bool force6130fix, bool bForceUR, short doStepUpgrade);

            /// <summary>
            /// Writes the path of the repaired copy into the builder, which
            /// Diagnose_RepairFileIssues sizes at 512 characters.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetRecoveredFileFullPath", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void GetRecoveredFileFullPath(StringBuilder fileName);

            [DllImport("FileDiag.dll", EntryPoint = "SetTLGFileName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void SetTLGFileName(string qbwFileName);

            [DllImport("FileDiag.dll", EntryPoint = "TryWithNormalRecovery", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int TryWithNormalRecovery(string qbwFileName);

            /// <summary>
            /// Writes the native temp folder path into the builder; StageOneDiagnose treats a
            /// result greater than 0 as success.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetTempFileDir", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetTempFileDir(StringBuilder outTempDirpath);

            [DllImport("FileDiag.dll", EntryPoint = "StopRunningFDServer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void StopRunningFDServer();

            [DllImport("FileDiag.dll", EntryPoint = "ValidateDataBase", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int ValidateDataBase();

            /// <summary>
            /// Returns 1 when the file can be opened; MergeAdrAndTlgFiles and IsFileAccessible pass
            /// empty engine, address and port strings.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "isFileAccessible", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern int isFileAccessible(string fileName, string engName, string ipaddr, string port);

            [DllImport("FileDiag.dll", EntryPoint = "DBDowngradeESToProPrem", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int DBDowngradeESToProPrem(string qbwFile);

            [DllImport("FileDiag.dll", EntryPoint = "GetNumberIssueFixedCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetNumberIssueFixedCount();

            [DllImport("FileDiag.dll", EntryPoint = "GetNumberNonFixedissueCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetNumberNonFixedissueCount();

            /// <summary>
            /// Returns 1 for a file older than the cut-off version; ValidateQB2011OlderVersion maps
            /// 1 to true and any other value to false.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "isDataBaseOlderThan2010", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern short isDataBaseOlderThan2010(string filePath);

            /// <summary>
            /// May block for a long time, so GetConnectedUserCount calls it on a worker thread and
            /// gives up after seven 30-second waits.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "GetNumberOfUserConnectedInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern int GetNumberOfUserConnectedInfo(string qbwFile, string ipaddr, string port, string server);

            [DllImport("FileDiag.dll", EntryPoint = "StopRunningDB", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void StopRunningDB(string qbwFile, string eng, string fileguid);

            [DllImport("FileDiag.dll", EntryPoint = "StopRunningPersonalServer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void StopRunningPersonalServer(string eng);

            [DllImport("FileDiag.dll", EntryPoint = "StopRunningPersonalServer2", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void StopRunningPersonalServer2(string eng);

            [DllImport("FileDiag.dll", EntryPoint = "StopRunningRemoteServer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void StopRunningRemoteServer(string ipaddr, string port, string server);

            /// <summary>
            /// Native setup taking the file, credentials and progress callback; it is reached
            /// through InitDiagnoses.
            /// </summary>
            [DllImport("FileDiag.dll", EntryPoint = "Init", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            private static extern void Init(string fileName, string uid, string pwd, StatusUpdater statusUpdatemethod);

            #endregion

            /// <summary>
            /// Logger named after the declaring type, which reflection finds at type
            /// initialization; it is shared by all instances.
            /// </summary>
            private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            /// <summary>
            /// Progress callback set by ValidateUserIdPwd. FixDBAssertion and StageOneDiagnose
            /// invoke it with no null check, so a session must pass through ValidateUserIdPwd, or
            /// assign this field directly, before those methods run.
            /// </summary>
            public StatusUpdater m_progressFunc;
            /// <summary>
            /// Static, so one delegate instance serves every SetTerminateDbProc call and stays
            /// reachable for as long as native code may call it.
            /// </summary>
            public static TerminateDbProc m_terminatedbProc = new TerminateDbProc(terminateDbProc);

            /// <summary>
            /// Used to Save The login Flag 
            /// 1== Success
            /// 0== Fail
            /// </summary>
            private int loginFlag = 0;

            /// <summary>
            /// Read-only view of loginFlag: 1 after a successful login, and 0 after a failed login
            /// or an access check that did not return 1.
            /// </summary>
            public int LoginStatus
            {

                get { return this.loginFlag; }
                private set { this.loginFlag = value; }
            }

            /// <summary>
            /// Path of the TLG copy that BackupTlgFile made, or whatever was assigned through
            /// TLG_FileName. ApplyTLG and mergeADRTLGboth apply the file at this path.
            /// </summary>
            private string m_tlgFileName;
            /// <summary>
            /// ADR file paired with m_tlgFileName in mergeADRTLGboth. The OldAdr fields hold a
            /// fallback pair, used when this file is missing or its offset does not match.
            /// </summary>
            private string m_adrFileName;
            private string m_OldAdrQBWFile;
            private string m_OldAdrTlgFile;
            /// <summary>
            /// Result of FixDBAssertion as run by StageOneDiagnose; it is 1 when a TLG was
            /// produced. Diagnose_RepairFileIssues uses the value 1 to ignore four error flags in
            /// the native result and to mark the corruption as handled.
            /// </summary>
            private int fileAssertion_recovered_state;
            /// <summary>
            /// Set by Diagnose_RepairFileIssues to the caller's file path once the repaired copy
            /// has been written over it; it stays empty otherwise.
            /// </summary>
            private string recovered_fileName = "";
            /// <summary>
            /// Becomes true once CreateWrDirectory_CopyFile has a working folder, after which later
            /// calls skip the free-space check and reuse that folder. It is volatile, so a write on
            /// one thread is seen by reads on another.
            /// </summary>
            private volatile bool wDirCreated;

            #region Constructors and Destructors

            /// <summary>
            /// [Constrcutor] Handles object instantiation.
            /// </summary>
            public DBRepairCore()
            {
                // Any exception here is swallowed. If the native admin check throws, the object
                // still builds with m_UserAsEvaluatedPer false and m_WinOSVer at its initial
                // "Win7", and no helper process is started.
                try
                {
                    m_UserAsEvaluatedPer = IsUserAdmin();
                    m_WinOSVer = Util.GetWinOSFlavour();
                    log.Info("User is admin : " + m_UserAsEvaluatedPer.ToString());
                    log.Info("Win OS : " + m_WinOSVer);
                    // A new session starts with no working folder, at stage 0 (so isFileCorrupted
                    // will run its check), and with no assertion state.
                    wDirectory = null;
                    DiagnosesStage = 0;
                    m_assertionState = 0;
                    // The helper process starts only for an administrator on Windows 10. Otherwise
                    // uneve stays false and the network-path methods below return their defaults.
                    if (m_UserAsEvaluatedPer && isWin10OS)
                    {
                        StartEvaluatedProc();
                    }
                }
                catch (Exception)
                {
                }
            }
            /// <summary>
            /// Reports the admin check made once in the constructor; it is never evaluated again.
            /// </summary>
            public bool IsUserAsEvaluatedAdminPermision
            {
                get
                {
                    return m_UserAsEvaluatedPer;
                }
            }

            /// <summary>
            /// Exact comparison with "Win10", so any other string from Util.GetWinOSFlavour counts
            /// as not Windows 10.
            /// </summary>
            public bool isWin10OS
            {
                get
                {
                    return (m_WinOSVer == "Win10");
                }
            }

            /// <summary>
            /// Backed by the same field that BackupTlgFile sets, so assigning here replaces the
            /// backup path and the reverse.
            /// </summary>
            public string TLG_FileName
            {
                get
                {
                    return m_tlgFileName;
                }

                set
                {
                    m_tlgFileName = value;
                }
            }

            public string ADR_FileName
            {
                get
                {
                    return m_adrFileName;
                }

                set
                {
                    m_adrFileName = value;
                }
            }
            /// <summary>
            /// TLG file that belongs with ADR_FileName. When it exists, mergeADRTLGboth copies it
            /// into the working folder beside the ADR copy.
            /// </summary>
            public string ADR_TLGFileName { get; set; }

            /// <summary>
            /// Fallback ADR company file for mergeADRTLGboth. It is used when the primary ADR is
            /// missing, or when the tracker shows that its offset matches the original TLG.
            /// </summary>
            public string OldAdrQBWFile
            {

                get { return this.m_OldAdrQBWFile; }

                set { this.m_OldAdrQBWFile= value; }
            }
            public string OldAdrTlgFile
            {

                get { return this.m_OldAdrTlgFile; }

                set { this.m_OldAdrTlgFile = value; }
            }
            #endregion

            #region public methods

            /// <summary>
            /// Path of the caller's file after a successful copy-back in Diagnose_RepairFileIssues;
            /// it is empty until then.
            /// </summary>
            public string Recovered_FileName { get { return recovered_fileName; } }

            /// <summary>
            /// Target of m_terminatedbProc. Native code calls it to end database processes through
            /// Util.KillDbProc.
            /// </summary>
            public static void terminateDbProc()
            {
                Util.KillDbProc();
            }

            /// <summary>
            /// 1 when FixDBAssertion recovered the file in StageOneDiagnose; 0 after a failed
            /// attempt or when no attempt was made.
            /// </summary>
            public int FileRecoveredState { get { return fileAssertion_recovered_state; } }

            public string bCompanyFileName { get; set;}
            /// <summary>
            /// Path of the working copy, normally qbfdtworkingfile.qbw in wDirectory.
            /// CreateWrDirectory_CopyFile and CopyQBWFileToWorkingDir set it, and
            /// MergeAdrAndTlgFiles replaces it with wadrFile after a merge that passes the access
            /// check.
            /// </summary>
            public string wCompnanyFile { get; set;}
            /// <summary>
            /// Working copy of the ADR file, qbfdtworkingfile.qbw.adr in wDirectory, set by
            /// mergeADRTLGboth.
            /// </summary>
            public string wadrFile {get; set;}

            /// <summary>
            /// Working folder created by CreateWrDirectory_CopyFile and deleted by
            /// CleanUpWrokingDir. CopyQBWFileToWorkingDir builds its target path from this folder,
            /// so it must be set first.
            /// </summary>
            public string wDirectory { get; set; }

            /// <summary>
            /// Whether the given company file is older than the 2011 version.
            /// </summary>
            private bool m_fileOlderThanQB2011 = false;
            /// <summary>
            /// Set only by ValidateQB2011OlderVersion, from the native age check.
            /// </summary>
            public bool isFileOlderThanQB2011
            {

                get { return this.m_fileOlderThanQB2011; }
                private set { this.m_fileOlderThanQB2011= value; }
            }


            /// <summary>
            /// To track error/success and times of diagnosing stages.
            /// </summary>
             CleanSheetTracker m_tracker = null;
            /// <summary>
            /// Write-only access to the tracker. MergeAdrAndTlgFiles, StageOneDiagnose and
            /// Diagnose_RepairFileIssues use it outside any try block, so it must be assigned
            /// before those run or they throw NullReferenceException. TrackOrgTlgInfo checks for
            /// null.
            /// </summary>
            public CleanSheetTracker SplunkTracker
            {
                set
                {
                    m_tracker = value;
                }
            }

            /// <summary>
            /// Values stored in the tracker. Diagnose_RepairFileIssues compares the stored MergeTLG
            /// entry with SUCCESS to decide whether to force the repair.
            /// </summary>
            public const string SUCCESS = "Success";
            public const string FAILURE = "Failed";

            /// <summary>
            /// 0 for a fresh session, 1 once StageOneDiagnose has begun, and 2 once
            /// Diagnose_RepairFileIssues has begun. isFileCorrupted only runs its check at 0, and
            /// Diagnose_RepairFileIssues logs in again only when the stage is not already 2.
            /// </summary>
            public int DiagnosesStage { get; private set; }

            /// <summary>
            /// Native assertion state stored by isFileCorrupted; see CheckForDbAssertion for how
            /// StageOneDiagnose reads it.
            /// </summary>
            public int m_assertionState { get; private set; }
            // for SplunkReporting
            private DateTime digStartTime = DateTime.UtcNow;
            #endregion

            #region Variables

            public const string LOOKUP_ERROR_URL = "";
            public const string HELP_URL = "http://support.example/support/default.aspx";
            public const string LIVE_COMMUNITY_URL = "http://community.example/category/working-with-the-data-file";

            /// <summary>
            /// Windows API error codes
            /// </summary>
            public const int NO_ERROR = 0;
            /// <summary>
            /// Info level for WNetGetUniversalName that returns a UNIVERSAL_NAME_INFO structure.
            /// </summary>
            public const int UNIVERSAL_NAME_INFO_LEVEL = 1;
            public const int ERROR_BAD_DEVICE = 1200;
            public const int ERROR_CONNECTION_UNAVAIL = 1201;
            public const int ERROR_EXTENDED_ERROR = 1208;
            /// <summary>
            /// Win32 code returned when a buffer is too small; GetUncPathFromLocalPath retries with
            /// the size the API reports.
            /// </summary>
            public const int ERROR_MORE_DATA = 234;
            public const int ERROR_NOT_SUPPORTED = 50;
            public const int ERROR_NO_NET_OR_BAD_PATH = 1203;
            public const int ERROR_NO_NETWORK = 1222;
            public const int ERROR_NOT_CONNECTED = 2250;
            private const int RESOURCETYPE_DISK = 0x1;
            /// <summary>
            /// Link to the helper process, created by StartEvaluatedProc and null until then. The
            /// network-path methods use it only when uneve is true.
            /// </summary>
            private Utilities.EvaluatedProc evProc = null;
            private const int CONNECT_INTERACTIVE = 0x8;
            private const int CONNECT_PROMPT = 0x10;
            private const int CONNECT_CMD_SAVECRED = 0x1000;
            private const int CONNECT_UPDATE_PROFILE = 0x00000001;
            /// <summary>
            /// Becomes true once StartEvaluatedProc has created the helper without an exception,
            /// even if launching the non-privileged process reported failure. It gates every use of
            /// evProc except in Win10OpenFileDiagFix and StopEvaluatedProc.
            /// </summary>
            private bool uneve = false;
            //true if the application is evaluated per; else false
            private bool m_UserAsEvaluatedPer = false;
            /// <summary>
            /// Value kept when the constructor fails before reading the OS flavour; any value other
            /// than "Win10" disables the helper.
            /// </summary>
            private string m_WinOSVer = "Win7";

            #region WASPI

            public static bool IsQBInstallNotFound()
            {
                return IsQBNotFound();
            }

            /// <summary>
            /// Marshal.PtrToStringAnsi returns null when the native pointer is zero, so callers of
            /// these wrappers can receive null.
            /// </summary>
            public static string GetColumnOrderFixStatusString()
            {
                return Marshal.PtrToStringAnsi(GetColumnOrderFixStatus());
            }

            public static string GetColumnOrderFixErrorMessageString()
            {
                return Marshal.PtrToStringAnsi(GetColumnOrderFixErrorMessage());
            }

            //Displaying the info of which name list information has wrong Version Number or isActive flag value.
            public static string GetNameInfoDetailString()

            {
                return Marshal.PtrToStringAnsi(GetNameInfoDetail());
            }

            public bool isValidDB { get; set; }

            public int GetPublications()
            {
                return GetNumberOfPublications();
            }

            /// <summary>
            /// True only when the native call returns exactly 1; 0, a negative number or any other
            /// value gives false.
            /// </summary>
            public bool ShouldShowNameListFixMessage()
            {
                int returnValue = IsDupsInNameListFixed();
                if (returnValue != 1)
                {
                    return false;

                }
                return true;
            }

            public bool ShouldShowAllActiveNamesFixMessage()
            {
                int returnValue = IsAllActiveNamesFixed();
                if (returnValue != 1)
                {
                    return false;

                }
                return true;
            }

            /// <summary>
            /// Stores the flag in the static iniColumnOrderReqd, which every instance shares, and
            /// passes the same value to the native library so both sides agree.
            /// </summary>
            public void SetColumnReorderStat(bool status)
            {
                iniColumnOrderReqd = status;
                SetColumnReorderRequiredStatus(status);
            }

            public static bool GetColumnReorderStat()
            {
                return iniColumnOrderReqd;
            }

            private  void DisconnectRemoteConnection(bool pfForce)
            {
            }

            /// <summary>
            /// Connects the process to a remote share in up to two attempts. Both calls pass a null
            /// user name and password, so the current credentials are used. Only the second
            /// attempt, with flags that let Windows prompt the user, can lead to a false return.
            /// </summary>
            public static bool ConnectToRemoteMachine(string remotePath)
            {
                structNetResource sNetRes = new structNetResource();

                sNetRes.iScope = 2;

                sNetRes.iType = 1;

                sNetRes.iDisplayType = 3;
                 
                sNetRes.iUsage = 1;

                sNetRes.sRemoteName = remotePath;
                int errorCode = NO_ERROR;
                // CONNECT_CMD_SAVECRED plus CONNECT_UPDATE_PROFILE is 0x1000 + 0x1 = 0x1001.
                int flag = CONNECT_CMD_SAVECRED + CONNECT_UPDATE_PROFILE;

                errorCode = WNetAddConnection2A(ref sNetRes, null, null, flag);
                // Only positive codes count as failure; success is NO_ERROR (0).
                if (errorCode > 0)
                {
                    // Adding CONNECT_INTERACTIVE (0x8) and CONNECT_PROMPT (0x10) turns 0x1001 into
                    // 0x1019 for the second attempt.
                    flag = flag + CONNECT_INTERACTIVE + CONNECT_PROMPT;
                    errorCode = WNetAddConnection2A(ref sNetRes, null, null, flag);
                    if (errorCode > 0)
                    {
                        log.Info("Trying to connect to remote machine error " + errorCode.ToString());
                        return false;
                    }

                }
                log.Info("Successfully connected to remote machine ");
                return true;
            }

            /// <summary>
            /// Converts a mapped-drive path to its UNC form. It returns the Win32 result of the
            /// last call made and appends the UNC path to uncPath only on NO_ERROR; uncPath is
            /// appended to, never cleared.
            /// </summary>
            public static int GetUncPathFromLocalPath(string localPath, StringBuilder uncPath)
            {
                UNIVERSAL_NAME_INFO uniName = new UNIVERSAL_NAME_INFO();
                // The first call offers only the size of the struct, so any answer longer than
                // that comes back as ERROR_MORE_DATA, with size updated to the bytes needed.
                int size = Marshal.SizeOf(uniName);
                int retVal = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ref uniName, ref size);

                // More Data is available
                // we allocate a block and send a pointer to WNetGetUniversalName
                if (ERROR_MORE_DATA == retVal)
                {
                    // Unmanaged buffer of the size the API asked for. The finally block frees it
                    // even if the second call or PtrToStructure throws.
                    IntPtr ptrMem = Marshal.AllocHGlobal(size);
                    try
                    {
                        retVal = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ptrMem, ref size);

                        if (0 == retVal)		// Success, copy native into managed
                        {
                            // marshal pointer to structure
                            uniName = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(ptrMem, typeof(UNIVERSAL_NAME_INFO));
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(ptrMem);
                    }

                }
                // When the first call already succeeded, uniName was filled by the by-ref
                // marshaling and the retry block was skipped.
                if (retVal == NO_ERROR)
                    uncPath.Append(uniName.lpUniversalName);
                return retVal;

            }
            /// <summary>
            /// Fetches the native error report for the last run. problemText receives the SQL error
            /// messages and solutionText the native diagnosis messages. The fixed and unfixed issue
            /// counts and the combined status string go only to the log.
            /// </summary>
            public  string GetFileDiagnosticStatus(string companyFile, ref string problemText, ref string solutionText)
            {
                string returnStatus = "";
                int sqlErrorCode = 0;
                StringBuilder sqlErrorMessages = new StringBuilder(4096);
                StringBuilder fileDiagErrorMessages = new StringBuilder(4096);
                GetErrorStatus(ref sqlErrorCode, sqlErrorMessages, fileDiagErrorMessages);
                StringBuilder fileDiagErrorMessage = new StringBuilder(1024 * 3);
                // A second native call returns a combined status text, which is only logged here.
                GetErrorStatusString(fileDiagErrorMessage);

                problemText = sqlErrorMessages.ToString();
                solutionText = fileDiagErrorMessages.ToString();

                // The issue total is the sum of two native counters; for example, 3 fixed and 1
                // not fixed log a total of 4.
                int no_issue_fixed = GetNumIssueFixedCount();
                int no_issue_failed = GetNumNonFixedCount();

                log.Info("problem in the file =" + problemText);
                log.Info("solution to fix is = " + solutionText);
                log.Info("Total Number issues found : " + (no_issue_fixed + no_issue_failed).ToString());
                log.Info("Number issue fixed :" + (no_issue_fixed).ToString());
                log.Info("Number issue failed to fix :" + (no_issue_failed).ToString());
                log.Info("Errors = " + fileDiagErrorMessage.ToString());

                return returnStatus;
            }

            //read the DB version information from the company file
            public void GetCompanyFileInformation(ref string fileVersion, ref string fileReleaseNumber)
            {
                // Turns the native version number into a year and prefixes the release with R. For
                // a version text of "27" the year is 27 - 10 + 2000 = 2017, and a release of "3"
                // becomes "R3". Int32.Parse throws FormatException on empty or non-numeric text,
                // and nothing here catches it.
                StringBuilder fileVersionStr = new StringBuilder(256);
                StringBuilder fileReleaseNumberStr = new StringBuilder(256);

                GetCompanyFileInfo(fileVersionStr, fileReleaseNumberStr);
                fileVersion = fileVersionStr.ToString() ;

                int year = Int32.Parse(fileVersion);
                year -= 10;
                year += 2000;

                fileVersion = year.ToString();
                fileReleaseNumber = "R";
                fileReleaseNumber += fileReleaseNumberStr.ToString();
            }

            /// <summary>
            /// Reads the edition text of the loaded file; DowngradeESToProPrem compares it with
            /// "bel_stratum".
            /// </summary>
            public void GetCFQBFlavour(ref string qbFlavour)
            {
                StringBuilder qbFlavourStr = new StringBuilder(256); 
                GetQBFlavour(qbFlavourStr);
                qbFlavour = qbFlavourStr.ToString();
            }

            /// <summary>
            /// Both values come from one native call, each written into a 256-character buffer.
            /// </summary>
            public void GetCFGUIDAndDBVersion(ref string fileGUID, ref string dbVersion)
            {
                StringBuilder fileGUIDStr = new StringBuilder(256);
                StringBuilder dbVersionStr = new StringBuilder(256);

                GetFileGUIDAndDBVersion(fileGUIDStr, dbVersionStr);
                fileGUID = fileGUIDStr.ToString();
                dbVersion = dbVersionStr.ToString();
            }

            /// <summary>
            /// Logs before and after the native diagnosis, then maps any non-zero native result to
            /// SUCCESS and zero to FAILURE.
            /// </summary>
            public  string DiagnoseFileProblem(string companyFile)
            {
                string status = "Starting the diagnose for file : " + companyFile;
                log.Info(status);
                int diagStatus = DiagnoseProblem(companyFile);

                status = "Diagnose Completed for file : " + companyFile;
                log.Info(status);

                return ((diagStatus != 0) ? SUCCESS : FAILURE);
            }

            /// <summary>
            /// Method to validate the user entered username and password for the company file.
            /// </summary>
            /// <param name="companyFile"> Name of the file to be diagnosed </param>
            /// <param name="userName"> username entered by the user </param>
            /// <param name="password"> password entered by the user </param>
            public  int ValidateUserIdPwd(StatusUpdater m_statusUpdateDelegate, string companyFile, string userName, string password)
            {

                // Registers the terminate callback, stores the progress delegate, and logs in only
                // if the native access check returns 1. Otherwise loginFlag stays 0 and 0 is
                // returned. The elapsed login time is recorded as hh:mm:ss from the TimeSpan's
                // hour, minute and second parts, so 65 seconds becomes 00:01:05. A null tracker
                // throws inside the try and is ignored.
                SetTerminateDbProc(m_terminatedbProc);
                string logMsg = "Starting the diagnose for file : " + companyFile;
                // Stored so that FixDBAssertion, StageOneDiagnose and Diagnose_RepairFileIssues
                // reuse the same callback later.
                m_progressFunc = m_statusUpdateDelegate;
                log.Info(logMsg);

                string workingDir = Directory.GetCurrentDirectory();
                // SetCurrentDirectory is process-wide, so every thread sees the base directory
                // until it is restored at the end.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                DateTime startTime = DateTime.UtcNow;
                // Reset first, so a failed access check cannot leave behind a success from an
                // earlier call.
                loginFlag = 0;
                if (1 == IsFileAccessible(companyFile))
                    loginFlag = ValidateUserIdPassword(m_statusUpdateDelegate, companyFile, userName, password);

                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - startTime);
                    m_tracker.AddToSplunkDictionary("loginTime", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                    log.Info("LogInTime :" + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                }
                catch (Exception e)
                {
                }

                Directory.SetCurrentDirectory(workingDir);
                return loginFlag;
            }

            public bool IsFileFixable()
            {
                return IsFixableError();
            }
            /// <summary>
            /// Method to repair DB. 
            /// </summary>
            public int RepairLogin()
            {
                // Native repair in login mode; the raw native result is returned unchanged.
                return RepairDatabaseFile(true,false);
            }
            /// <summary>
            /// Method to repair DB. 
            /// </summary>
            public string RepairCompanyFile(bool force6130fix)
            {
                return ((RepairDatabaseFile(false, force6130fix) != 0) ? SUCCESS : FAILURE);
            }

            public string GetResultForTracking()
            {
                // Returns the same native status text that GetFileDiagnosticStatus only logs, for
                // use in tracking.
                StringBuilder fileDiagErrorMessage = new StringBuilder(1024 * 3);
                GetErrorStatusString(fileDiagErrorMessage);
                return fileDiagErrorMessage.ToString();
            }

            /// <summary>
            /// Classifies the file and passes its log offset back through startOffset. The retry
            /// after a lock happens only once, so a second QBW_FILE_PERMISSION_DENIED is returned
            /// to the caller. RepairLoginError proceeds only on VALIDE_QBW_FILE.
            /// </summary>
            public DBRepairCore.QBW_FILE_STATE GetFileHealthStatus(string companyFile, ref string startOffset)
            {
                StringBuilder fileStartOffset = new StringBuilder(260);

                QBW_FILE_STATE state = GetDbFileStatus(companyFile, fileStartOffset);

                // If the file is locked by a running process, kill the running db processes and retry.
                if (QBW_FILE_STATE.QBW_FILE_PERMISSION_DENIED == state)
                {
                    Util.KillDbProc();
                    state = GetDbFileStatus(companyFile, fileStartOffset);
                }
                startOffset = fileStartOffset.ToString();
                // Padding from the native buffer is trimmed off.
                startOffset = startOffset.Trim();

                return state;
            }

            /// <summary>
            /// Clears only the ReadOnly bit and keeps every other attribute. Any exception, such as
            /// a missing file or denied access, is swallowed; callers then go on to delete or
            /// overwrite the file and meet the failure there.
            /// </summary>
            private void RemoveReadOnyFileAttribute(string companyFile)
            {
                try
                { 
                    FileAttributes fileAttributes = System.IO.File.GetAttributes(companyFile);
                    System.IO.File.SetAttributes(companyFile, fileAttributes & ~FileAttributes.ReadOnly);
                }
                catch (Exception e)
                { }
            }

            /// <summary>
            /// Recovers a file that raised a database assertion by repeating the native padding
            /// step, then checks that a TLG file appears beside it. On the normal path it returns 1
            /// when companyFile + ".TLG" exists at the end and 0 otherwise, and reports the same
            /// value through UpdateFileCorruptionFixState. m_progressFunc must already be set.
            /// </summary>
            public int FixDBAssertion(string companyFile)
            {
                bool m_CopyFileAttempt = false;
                // Probes for dblib DLLs in the current directory as it is at this point, before
                // the switch to the base directory below.
                SetSystemQBDbVersion();
                string workingDir = Directory.GetCurrentDirectory();
                SetTerminateDbProc(m_terminatedbProc);
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Directory.GetCurrentDirectory();
                Util.KillDbProc();

                {
                    // The file's TLG name is registered and the file run once in M mode, followed
                    // by a one-second pause, before the padding loop starts.
                    SetTLGFileName(companyFile);
                    RunDbinMmode( companyFile);
                    Thread.Sleep(1000);
                }

                int ret_val = 0, m_recoveryCount = 0;
                // Name of the TLG file whose presence after the F and M mode runs decides success.
                string strBackupName = companyFile + ".TLG";
                string SavedBackupFile =  null;
                bool tlgFileExists = false;


                RemoveReadOnyFileAttribute(companyFile);

                m_progressFunc.Invoke("Please wait, We are trying to recover your damaged company file...");

                // Runs at most 100 times. A result of 0 stops. -1 ends database processes, counts
                // an attempt and loops as if it were 1. 1 replaces the previous backup with a
                // fresh one and loops. 2, once a backup exists, restores it and stops, because
                // only 1 continues the loop. Any other value, or 2 before any backup exists, takes
                // the backup branch and then stops.
                do
                {
                    DBRepairCore.GetDBFileErrorInfo(companyFile);
                    Thread.Sleep(1000);
                    ret_val = DBRepairCore.ApplyPaddingOffeset(companyFile);

                    log.Info("fmode return value :" + ret_val.ToString());
                    if (ret_val == 0)
                    {
                        break;
                    }
                    if (ret_val == -1)
                    {
                        Util.KillDbProc();
                        Thread.Sleep(1000);
                        ret_val = 1;
                        m_recoveryCount++;
                        continue;
                    }
                    else if (ret_val == 2 && SavedBackupFile != null)
                    {
                        try
                        {
                            RemoveReadOnyFileAttribute(companyFile);

                            System.IO.File.Delete(companyFile);
                        }
                        catch (Exception ex)
                        {
                        }
                        try
                        {
                            // File.Copy without overwrite, so the original must already be gone.
                            // If the delete above failed, the copy throws and the method returns 0
                            // at once.
                            System.IO.File.Copy(SavedBackupFile, companyFile);
                        }
                        catch (Exception e)
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        // Take the backup of .QBW file; during each iteration the backup file is overridden
                        if (SavedBackupFile != null && File.Exists(SavedBackupFile))
                        {
                            try
                            {
                                RemoveReadOnyFileAttribute(SavedBackupFile);

                                System.IO.File.Delete(SavedBackupFile);
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        // BackupQBWFile returns null when the file is missing or the copy fails.
                        // If the TLG is then missing after the loop, the copy-back below throws on
                        // the null path and the method returns 0.
                        SavedBackupFile = BackupQBWFile(companyFile);
                    }
                    m_recoveryCount++;
                } while ((ret_val == 1) && (m_recoveryCount < 100));

                Thread.Sleep(1000);
               
                // Runs the file in F mode and then M mode, and succeeds if the TLG file then
                // exists. Otherwise the last backup is copied over the file once and both modes
                // run again; a second miss leaves the loop with tlgFileExists false.
                while (true)
                { 
                    DBRepairCore.RunDbinFMode( companyFile);
                    DBRepairCore.RunDbinMmode( companyFile);


                    if (System.IO.File.Exists(strBackupName))
                    {
                        ret_val = 1;
                        tlgFileExists = true;
                        log.Info("TLG file exist and recovery sucess");
                         
                        break;
                    }
                    else
                    {
                        // If TLG file does not exist then copy the saved qbw back to original location and repeat the operation one more time.
                        try
                        {
                            if (m_CopyFileAttempt == false )
                            {
                                RemoveReadOnyFileAttribute(companyFile);

                                System.IO.File.Copy(SavedBackupFile, companyFile, true);
                                m_CopyFileAttempt = true;
                                continue;
                            }
                        }
                        catch (Exception e)
                        {
                            return 0;
                        }

                        break;
                    }

                }

                if (!tlgFileExists)
                {
                    // TLG file does not exist after the copy and fmode and mmode operations, hence we treat recovery as failed.
                    log.Error("TLG file does not exist and recovery failed");
                    ret_val = 0;
                }

                // Ends database processes and restores the caller's current directory before
                // reporting the result to the native side.
                Util.KillDbProc();
                Directory.SetCurrentDirectory(workingDir);
                // This will tell the that the file is sucesssully recovered
                DBRepairCore.UpdateFileCorruptionFixState(ret_val == 1 ? 1 : 0);
                return ret_val;
            }

            /// <summary>
            /// Tries to make a file whose login fails usable again. Only a file classified as
            /// VALIDE_QBW_FILE is touched: it is backed up, run in M mode and passed to the native
            /// validate-and-repair step. On a result of 1, native temp files are cleaned and the
            /// login retried, and that login result is returned; otherwise 0 is returned. The
            /// backup copy stays in the BackupFile folder.
            /// </summary>
            public int RepairLoginError(string companyfile, StatusUpdater statusUpdateDelegate, string userName, string password)
            {
                int returnValue = 0;
                string recoveredFileName = null;

                Util.KillDbProc();

                string savedworkingDir = Directory.GetCurrentDirectory();
                string qbStatus = "";
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

                SetTerminateDbProc(m_terminatedbProc);
                // Any other state, including a file still locked after the one retry, returns 0
                // with no backup and no restore.
                if (GetFileHealthStatus(companyfile, ref qbStatus) == DBRepairCore.QBW_FILE_STATE.VALIDE_QBW_FILE)
                {
                    // The backup is taken before M mode runs, so the restore below returns the
                    // file to its state from before this method.
                    recoveredFileName = BackupQBWFile(companyfile);

                    RunDbinMmode(companyfile);

                    if (CheckAndRepairePartillyCorruptedFile(companyfile, statusUpdateDelegate, userName, password) == 1)
                    {
                        CleanTempFiles();
                        returnValue = ValidateUserIdPwd(statusUpdateDelegate, companyfile, userName, password);
                    }
                }

                // If failed copy the valid file back
                if (returnValue == 0 && recoveredFileName != null)
                {
                    // The delete must succeed for the File.Copy below, which does not overwrite. A
                    // failure of either step is swallowed and leaves the file as the repair left
                    // it.
                    try
                    {
                        RemoveReadOnyFileAttribute(companyfile);

                        File.Delete(companyfile);
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        File.Copy(recoveredFileName, companyfile);
                    }
                    catch (Exception e) { }
                }
                Directory.SetCurrentDirectory(savedworkingDir);

                return returnValue;
            }

            /// <summary>
            /// Only the file and the progress callback reach the native step, and its result is
            /// returned as is.
            /// </summary>
            public int CheckAndRepairePartillyCorruptedFile(string companyfile, DBRepairCore.StatusUpdater statusUpdateDelegate, string userName, string password)
            {
                log.Info("Invalid DB...trying for recovery options");

                return DBRepairCore.ValidateAndRepaireDbFile(statusUpdateDelegate, companyfile);


            }


            public int RecoveryDbUsingTlgFile(string qbwFile, string tlgFile)
            {
                return DBRepairCore.RunRecoveryDbOptionsUsingTlgFile(qbwFile, tlgFile);
            }


            public void CleanTempFiles()
            {
                Clean();
            }

            /// <summary>
            /// Copies companyFile + ".TLG" into a BackupFile folder next to it and records the
            /// copy's path in m_tlgFileName. The copy's name is the file name plus ".TLG_", the
            /// short date and the long time, with slashes and colons turned into underscores
            /// because Windows file names cannot contain them. If there is no TLG file,
            /// m_tlgFileName keeps its earlier value. Every exception is swallowed.
            /// </summary>
            public void BackupTlgFile(string companyFile)
            {
                if (!string.IsNullOrWhiteSpace(companyFile) && File.Exists(companyFile))
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(companyFile);
                        if (fileInfo != null)
                        {
                            if (!Directory.Exists(fileInfo.Directory + "\\BackupFile"))
                            {
                                Directory.CreateDirectory(fileInfo.Directory + "\\BackupFile");
                            }

                            string OrgTlgFile = string.Format("{0}\\{1}.TLG", fileInfo.Directory, fileInfo.Name);
                            if (File.Exists(OrgTlgFile))
                            {
                                m_tlgFileName = String.Format("{0}\\BackupFile\\{1}.TLG_{2}_{3}", fileInfo.Directory, fileInfo.Name, 
                                    DateTime.Now.ToShortDateString().Replace('/', '_'), DateTime.Now.ToLongTimeString().Replace(':', '_'));
                                File.Copy(OrgTlgFile, m_tlgFileName, true);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }

            }

            /// <summary>
            /// Copies the file into a BackupFile folder next to it, under a name made of the file
            /// name, short date and long time joined by underscores; a copy taken in the same
            /// second is overwritten. Returns the backup path, or null when the path is blank, the
            /// file is missing or any step throws.
            /// </summary>
            public string BackupQBWFile(string companyFile)
            {
                string OrgQBWFileBack = null;
                if (!string.IsNullOrWhiteSpace(companyFile) && File.Exists(companyFile))
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(companyFile);
                        if (fileInfo != null)
                        {
                            if (!Directory.Exists(fileInfo.Directory + "\\BackupFile"))
                            {
                                Directory.CreateDirectory(fileInfo.Directory + "\\BackupFile");
                            }

                            string wFileName = string.Format("{0}\\{1}", fileInfo.Directory, fileInfo.Name);
                            if (File.Exists(wFileName))
                            {
                                OrgQBWFileBack = String.Format("{0}\\BackupFile\\{1}_{2}_{3}", fileInfo.Directory, fileInfo.Name,
                                    DateTime.Now.ToShortDateString().Replace('/', '_'), DateTime.Now.ToLongTimeString().Replace(':', '_'));
                                File.Copy(wFileName, OrgQBWFileBack, true);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                return OrgQBWFileBack;
            }

            /// <summary>
            /// Sets the db version according to the dblib dll found in the working directory.
            /// </summary>
            public void SetSystemQBDbVersion() 
            {
                // Picks the engine generation from the first dblib DLL found in the current
                // directory, checked in the order 17, 16, 11, then 9. With none found, or if a
                // check throws, VERSION_16_FILE is used. The current directory is also passed as
                // the DLL folder, so the result depends on the caller's current directory at the
                // time.
                string curworkingDir = Directory.GetCurrentDirectory();
                string dblibPath_16 = "\\dblib16.dll";
                string dblibPath_9 = "\\dblib9.dll";
                string dblibPath_11 = "\\dblib11.dll";
                string dblibPath_17 = "\\dblib17.dll";

                try
                { 
                    if (File.Exists(curworkingDir + dblibPath_17))
                    {
                        SetDBVersion(QBDBVER.VERSION_17_FILE, curworkingDir);
                    }
                    else if (File.Exists(curworkingDir + dblibPath_16))
                    {
                        SetDBVersion(QBDBVER.VERSION_16_FILE, curworkingDir);
                    }
                    else if (File.Exists(curworkingDir + dblibPath_11))
                    {
                        SetDBVersion(QBDBVER.VERSION_11_FILE, curworkingDir);
                    }
                    else if (File.Exists(curworkingDir + dblibPath_9))
                    {
                        SetDBVersion(QBDBVER.VERSION_10_FILE_BELOW, curworkingDir);
                    }
                    else
                    {
                        SetDBVersion(QBDBVER.VERSION_16_FILE, curworkingDir);
                    }
               }
                catch (Exception e1)
                { 
                    SetDBVersion(QBDBVER.VERSION_16_FILE, curworkingDir);
                }
            }

            /// <summary>
            /// When a helper exists, waits for its client, asks it to show its window, then stops
            /// the client and closes the server, with half-second pauses around the show step.
            /// Without a helper it does nothing.
            /// </summary>
            public void Win10OpenFileDiagFix()
            {
                if (evProc != null)
                {
                    Thread.Sleep(500);
                    evProc.CheckAndWaitForClient();
                    evProc.Show_win10();
                    Thread.Sleep(500);
                    evProc.StopClient(true);
                    evProc.CloseRunningServer();
                }
            }

            /// <summary>
            /// Launches the non-privileged companion process through the native library; only a
            /// result of 1 counts as started.
            /// </summary>
            private bool StartNonPrivilageProc()
            {
                log.Info("WIN10 app lunching  ");
                if (InvokeNonPrivilageFDProc() != 1)
                {
                    return false;
                }

                return true;
            }
            /// <summary>
            /// Creates a new helper link, stops any client it still has, starts its connection
            /// thread and launches the non-privileged process. uneve becomes true even when that
            /// launch reports failure; only an exception, which is logged, leaves it unchanged. The
            /// field is simply replaced, so the restart paths below close the old helper before
            /// calling this.
            /// </summary>
            public void StartEvaluatedProc()
            {
                try
                {
                    evProc = new Utilities.EvaluatedProc();
                    evProc.StopClient(true);
                    evProc.StartClientConnThread();
                    if (StartNonPrivilageProc())
                    {
                        log.Info("WIN10 app started successfully ");
                    }
                    else
                    {
                        log.Info("WIN10 app not started successfully ");
                    }
                    uneve = true; 
                }
                catch (Exception e)
                {
                    log.Error("WIN10 app lunch exception "+e.Message);
                }
            }


            /// <summary>
            /// Checks whether a path that this elevated process cannot see resolves, through the
            /// helper, to a UNC path that exists. The helper is asked only when uneve is true and
            /// the file is not visible locally, and a dropped connection is restarted first. A file
            /// that exists locally therefore returns false, and with no helper the result is always
            /// false.
            /// </summary>
            public bool GetFileNWStatus(string fileName)
            {
                string unCName = String.Empty;
                if ((uneve) && !File.Exists(fileName))
                {
                    if (!evProc.IsConnected())
                    {
                        try
                        {
                            evProc.StopClient(true);
                            evProc.CloseRunningServer();
                            log.Info("WIN10 client not started restarting client");
                            StartEvaluatedProc();

                        }
                        catch (Exception e)
                        {
                            log.Error("WIN10 client not started restarting client"+e.Message+e.StackTrace);

                        }

                    }
                    unCName = evProc.GetUncPath(fileName);
                    log.Info("WIN10 UNC NAME : " + unCName);
                }
                return ((!string.IsNullOrEmpty(unCName)) && File.Exists(unCName));
            }

            /// <summary>
            /// Returns the helper's UNC form of the path, or an empty string when no helper is
            /// active; a disconnected helper is restarted first.
            /// </summary>
            public string GetNWFilePath(string fileName)
            {
                if ((uneve) && !evProc.IsConnected())
                {
                    try
                    {
                        evProc.StopClient(true);
                        evProc.CloseRunningServer();
                        log.Info("WIN10 client not started restarting client");
                        StartEvaluatedProc();

                    }
                    catch (Exception e)
                    {
                        log.Error("WIN10 client not started restarting client" + e.Message + e.StackTrace);

                    }

                }
                if (!uneve)
                {
                    return string.Empty;
                }
                return evProc.GetUncPath(fileName);

            }

            /// <summary>
            /// Asks the helper to open its file dialog and returns the chosen path. When no helper
            /// is active it returns the literal "LunchDef", a marker distinct from any path. After
            /// restarting the helper it waits 100 ms before asking.
            /// </summary>
            public string OpenUnEvaFileDiag()
            {
                string fName = String.Empty;
                if ((uneve))
                {
                    if (!evProc.IsConnected())
                    {
                        try
                        {
                            evProc.StopClient(true);
                            evProc.CloseRunningServer();
                            log.Info("WIN10 client not started restarting client");
                            StartEvaluatedProc();
                            System.Threading.Thread.Sleep(100);

                        }
                        catch (Exception e)
                        {
                            log.Error("WIN10 client not started restarting client" + e.Message + e.StackTrace);

                        }

                    }
                    fName = evProc.GetAndOpenFileDiag();
                    log.Info("WIN10 UNC fileName : " + fName);
                }
                else if (!uneve)
                {
                    return "LunchDef";
                }
                return fName;
            }
            /// <summary>
            /// Closes the helper. Any exception is swallowed, including the NullReferenceException
            /// raised when no helper was ever created.
            /// </summary>
            public void StopEvaluatedProc()
            {
                try
                {
                    evProc.Close();
                }
                catch (Exception e)
                {

                }
            }

            private bool IsUserAdmin()
            {
                if (IsCurrentUserLocalAdministrator() != 1)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Runs the native edition downgrade only when the file's flavour text equals
            /// "bel_stratum". Any other flavour returns ES_DOWNGRADE.ES_EDITION_FILE_NOT_DONE
            /// without touching the file. The method resets digStartTime, ends database processes
            /// before and after, sets the engine version from the base directory, and records the
            /// elapsed time in the tracker inside a try.
            /// </summary>
            public int DowngradeESToProPrem(string qbwFile)
            {
                int ret = 0;
                string workingDir = Directory.GetCurrentDirectory();
                string compFile = qbwFile;
                string fver = String.Empty;
                digStartTime = DateTime.UtcNow;
                Util.KillDbProc();

                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                log.Info("Enter ES Downgrade workflow...");
                SetSystemQBDbVersion();
                SetTerminateDbProc(m_terminatedbProc);
                GetCFQBFlavour(ref fver);
                if (fver == "bel_stratum")
                {
                    ret = DBDowngradeESToProPrem(compFile);
                }
                else
                {
                    log.Info("Not an enterprise file hence not proceeding with conversion.");
                    ret= (int)ES_DOWNGRADE.ES_EDITION_FILE_NOT_DONE;
                }
                Util.KillDbProc(); 
                Directory.SetCurrentDirectory(workingDir);
                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - digStartTime);
                    m_tracker.AddToSplunkDictionary("ESDowngradeTime", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                    log.Info("Time taken for ES Downgade : " + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));

                }
                catch (Exception e)

                {

                    log.Error("Exception occurred: "+ e.Message.ToString());
                }
                return ret;
            }

            /// <summary>
            /// Merges the ADR and TLG files unless the CmdArguments merge stage is
            /// ADR_TLG_DONT_MERGE. After a merge, the merged ADR copy must pass the native access
            /// check; the working TLG and old working copy are then deleted and wCompnanyFile
            /// points at the merged file, so later steps work on it. The tracker gets MergeTLG as
            /// FAILURE when the merge fails and SUCCESS when the access check passes; a failed
            /// access check records neither.
            /// </summary>
            public bool MergeAdrAndTlgFiles(string qbwFile)
            {
                bool merge_result = false;
                DateTime mergeDur = DateTime.UtcNow;
                log.Info("Inside mergeAdrAndTlgFiles function...");
                m_tracker.AddToSplunkDictionary("MergeStage", CmdArguments.mergeAdrTlgFlag.ToString());
                if (CmdArguments.mergeAdrTlgFlag == CmdArguments.MergeAdrTlgStage.ADR_TLG_DONT_MERGE)
                {
                    log.Info("Exit mergeAdrAndTlgFiles function... Don't merge flag is enabled");
                    return false;
                }
                if (!mergeADRTLGboth(qbwFile))
                {
                    log.Error("Merge failed");
                    m_tracker.AddToSplunkDictionary("MergeTLG", FAILURE);
                }
                else
                {
                    log.Info("Sucessfully merged ADR & TLG files");
                    //To use the merged file verify whether the mergedfile is accessable or not
                    if(isFileAccessible(wadrFile, "", "", "") == 1)
                    {
                        m_tracker.AddToSplunkDictionary("MergeTLG", SUCCESS);
                        Util.DeleteFile(wadrFile + ".TLG");
                        Util.DeleteFile(wCompnanyFile);
                        wCompnanyFile = wadrFile;
                        merge_result = true;
                    }
                    else
                    {
                        log.Error("Merge failed, file access check failed");
                        merge_result = false;
                    }

                }
                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - mergeDur);
                    m_tracker.AddToSplunkDictionary("MergeTime", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                    log.Info("MergeTime :" + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                }
                catch (Exception e)
                {
                }
                return merge_result;
            }


            /// <summary>
            /// First diagnose stage, chosen by loginFlag. With a failed login it tries the ADR/TLG
            /// merge and, if that does not succeed, acts on m_assertionState. With a good login and
            /// no auto-upgrade it may merge, validates the database, stores "0" or "1" for
            /// Diagnose_RepairFileIssues, and merges after a zero result if no merge was tried yet.
            /// Any other loginFlag, or auto-upgrade after a good login, goes straight to clean-up.
            /// Returns 0 or a single DF_GetFileStatus value.
            /// </summary>
            public ulong StageOneDiagnose(string qbwFile, string userName, string password, bool autoUpgrade)
            {

                ulong ret = 0;
                DiagnosesStage = 1;

                string workingDir = Directory.GetCurrentDirectory();

                digStartTime = DateTime.UtcNow;
                Util.KillDbProc();

                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                log.Info("Enter stage one Diagnose_RepairFileIssues....");

                var qbfdtWrDir = new StringBuilder(512);

                SetTerminateDbProc(m_terminatedbProc);



                // The native temp folder is deleted with its contents and created again, so each
                // run of this stage starts with it empty. Failing to get its path or to create it
                // returns DF_GFS_SEATACCESS after restoring the current directory.
                if (GetTempFileDir(qbfdtWrDir) > 0)
                {
                    Util.DeleteDirectory(qbfdtWrDir.ToString(), true);
                    try
                    {
                        Directory.CreateDirectory(qbfdtWrDir.ToString());
                        log.Info("working directory : " + qbfdtWrDir.ToString());
                    }
                    catch (Exception e)
                    {
                        log.Info("Exception occurs  " + e.Message);
                        log.Info("stackTrace " + e.StackTrace);
                        Directory.SetCurrentDirectory(workingDir);
                        return (ulong)DF_GetFileStatus.DF_GFS_SEATACCESS;
                    }
                }
                else
                {
                    log.Error("###Failed : QBFD working directory creation failed");
                    Directory.SetCurrentDirectory(workingDir);
                    return (ulong)DF_GetFileStatus.DF_GFS_SEATACCESS;
                }

                log.Info(string.Format("working directory and temp file name {0}...", wCompnanyFile));


                if (loginFlag == 0)
                {
                    // loginFailed 
                    m_tracker.AddToSplunkDictionary("Login", FAILURE);
                    if (!MergeAdrAndTlgFiles(qbwFile))
                    {
                        log.Info("Checking db assertion errors...");
                        // 0 does nothing. 1 ends database manager processes for the
                        // CmdArguments.QBDTPath install when that file exists, runs FixDBAssertion
                        // on the working copy and, if that returned 1, applies the TLG_FileName
                        // file through ApplyTLG. 2 reports DF_GFS_ASSRT at once. Any other value
                        // tries the native normal recovery and reports DF_GFS_ASSRT only if that
                        // does not return 1.
                        switch (m_assertionState)
                        {
                            case 0:
                                break;
                            case 1:
                                if (!string.IsNullOrEmpty(CmdArguments.QBDTPath) && File.Exists(CmdArguments.QBDTPath))
                                {
                                    Util.DeleteRunningQBDBMgrProcs(CmdArguments.QBDTPath);
                                }

                                fileAssertion_recovered_state = FixDBAssertion(wCompnanyFile);
                                if (fileAssertion_recovered_state == 0)
                                {
                                    m_progressFunc.Invoke("Your company file can't recovered...");
                                    DBRepairCore.UpdateFileCorruptionFixState(0);
                                    ret = (ulong)DF_GetFileStatus.DF_GFS_ASSRT;
                                    break;
                                }
                                m_progressFunc.Invoke("Diagnosing...");
                                Util.KillDbProc();
                                Thread.Sleep(1000);
                                m_progressFunc.Invoke("Diagnosing......");
                                Thread.Sleep(1000);

                                m_tracker.AddToSplunkDictionary("TlgAppline", ((int)DBErrorCode.TLGAPPL).ToString());

                                ApplyTLG(wCompnanyFile);

                                // Set to 1 regardless of the ApplyTLG outcome, which goes only to
                                // the tracker.
                                DBRepairCore.UpdateFileCorruptionFixState(1);
                                break;
                            case 2:
                                DBRepairCore.UpdateFileCorruptionFixState(0);
                                ret = (ulong)DF_GetFileStatus.DF_GFS_ASSRT;
                                break;
                            default:
                                log.Info("Assertion state  " + m_assertionState.ToString());

                                if (1 == TryWithNormalRecovery(wCompnanyFile))
                                {
                                    Util.KillDbProc();
                                    DBRepairCore.UpdateFileCorruptionFixState(1);
                                }
                                else
                                {
                                    ret = (ulong)DF_GetFileStatus.DF_GFS_ASSRT;
                                    DBRepairCore.UpdateFileCorruptionFixState(0);
                                }
                                break;
                        }

                    }
                    else
                    {
                        log.Info("Merge is sucessfull");
                    }
                }
                else if (loginFlag == 1 && !autoUpgrade)
                {
                    // mergeFlag records that a merge was attempted before validation, so a failed
                    // early merge is not tried again after a zero validation result.
                    bool mergeFlag = false;
                    //stage one diagnoese sucess
                    m_tracker.AddToSplunkDictionary("Login", "Sucess");
                    if (CmdArguments.mergeAdrTlgFlag == CmdArguments.MergeAdrTlgStage.ADR_TLG_MERGE_BEFORE_DIAGNOSE)
                    {
                        mergeFlag = true;
                        if (MergeAdrAndTlgFiles(qbwFile))
                        {
                            log.Info("Merge is sucessfull");
                        }
                        else
                        {
                            log.Error("Merge failed-Merge_Before_Diagnoses...");
                        }
                    }
                    // database validation
                    //If validation success then do the merge before dignose and continue else proceed further

                    if (DBRepairCore.ValidateDataBase() == 0)
                    {
                        m_tracker.AddToSplunkDictionary("validation", "0");
                        if (!mergeFlag)
                        {
                            MergeAdrAndTlgFiles(qbwFile);
                        }
                    }
                    else
                    {
                        m_tracker.AddToSplunkDictionary("validation", "1");
                    }

                }

                Util.KillDbProc();
                // DiagComp is recorded here only when a failure status was set, whereas
                // Diagnose_RepairFileIssues records it on every run that reaches its end.
                if(ret != 0)
                {
                        log.Info("Exist Diagnose_RepairFileIssues....");
                        m_tracker.AddToSplunkDictionary("DiagComp", "1");
                }
                Directory.SetCurrentDirectory(workingDir);
                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - digStartTime);
                    m_tracker.AddToSplunkDictionary("StoneDiag", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                    log.Info("Time taken for Stage one diagnoses : " + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));

                }
                catch (Exception)
                {

                }
                return ret;
            }

            /// <summary>
            /// Diagnoses and repairs the working copy of the company file.
            /// </summary>
            /// <param name="qbwFile"></param>
            /// <param name="userName"></param>
            /// <param name="password"></param>
            /// <param name="m_forceFix6130"></param>
            /// <param name="bForceUR"></param>
            /// <returns></returns>
            public ulong Diagnose_RepairFileIssues(string qbwFile, string userName, string password, bool m_forceFix6130, bool bForceUR, bool autoUpgradeFlag)
            {
                // Second stage: runs the native diagnose-and-repair on wCompnanyFile and, when the
                // result shows none of the blocking errors, copies the repaired file over the
                // caller's qbwFile. A changed password found by a fresh login returns
                // DF_GFS_CWDPWDCHANGED at once. After a good login, bForceUR is turned on when the
                // caller set neither it nor autoUpgradeFlag and either isValid is false or the
                // tracker shows a successful merge. Returns the native flags, or DF_GFS_SEATACCESS
                // when no repaired copy exists or it cannot be copied.
                ulong ret = 0;
                string workingDir = Directory.GetCurrentDirectory();
                string compFile = qbwFile;

                DateTime startTime = DateTime.UtcNow;
                Util.KillDbProc();

                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                log.Info("Enter Diagnose_RepairFileIssues....");

                var qbfdtWrDir = new StringBuilder(512);


                GetTempFileDir(qbfdtWrDir);
                SetTLGFileName(wCompnanyFile);

                SetSystemQBDbVersion();
                SetTerminateDbProc(m_terminatedbProc);
                // DiagnosesStage is 1 after StageOneDiagnose, so the first call here logs in again
                // against the working copy, while a repeated call at stage 2 reuses loginFlag.
                if (DiagnosesStage != 2)
                {
                    DiagnosesStage = 2;
                    loginFlag = ValidateUserIdPassword(m_progressFunc, wCompnanyFile, userName, password);
                    if (loginFlag == (int)LS_RET_VALUES.LS_RET_PWD_INFO_CHANGED)
                    {
                        Util.KillDbProc();
                        Directory.SetCurrentDirectory(workingDir);
                        return (ulong)DF_GetFileStatus.DF_GFS_CWDPWDCHANGED;
                    }
                }


                DiagnosesStage = 2;
                if (loginFlag == 1)
                {
                    // isValid follows the stored validation entry when there is one ("1" gives
                    // true, anything else false). Otherwise ValidateDataBase runs now: a zero
                    // result stores "0" and leaves isValid false, and a non-zero result stores "1"
                    // and sets it true.
                    bool isValid = false;
                    string strValidation = m_tracker.GetKeyValueFromSplunkDictionary("validation");
                    if (strValidation != null)
                    {
                        isValid = (strValidation == "1") ? true : false;
                    }
                    else if ((DBRepairCore.ValidateDataBase() == 0))
                    {
                        m_tracker.AddToSplunkDictionary("validation", "0");

                    }
                    else
                    {
                        isValid = true;
                        m_tracker.AddToSplunkDictionary("validation", "1");
                    }

                    if (!bForceUR && !autoUpgradeFlag)
                    {
                        string merge_Status = m_tracker.GetKeyValueFromSplunkDictionary("MergeTLG");
                        if (!isValid || ((merge_Status != null) && (merge_Status == SUCCESS)))
                            bForceUR = true;
                    }
                }

                log.Info("Starting db diagnoses and repair enginge...");


                // autoUpgradeFlag is passed as the short 1 or 0 that the native function takes.
                ret = DiagnoseAndRepairFileProblems(wCompnanyFile, m_forceFix6130, bForceUR, (short)((autoUpgradeFlag) ? 1 : 0));

                // Takes the error branch when bit 4096 is set, or when the file was not recovered
                // by FixDBAssertion and any of the INVALID_FILE, CWDPWDCHANGED, PWD_NEEDED or
                // NEEDCHKDSK flags is set. For example, with fileAssertion_recovered_state 1 and
                // only DF_GFS_INVALID_FILE set the copy-back branch still runs, but adding bit
                // 4096 sends it to the error branch.
                if (((fileAssertion_recovered_state != 1) && (((ret & ((ulong)DF_GetFileStatus.DF_GFS_INVALID_FILE)) == ((ulong)DF_GetFileStatus.DF_GFS_INVALID_FILE))
                    || ((ret & ((ulong)DF_GetFileStatus.DF_GFS_CWDPWDCHANGED)) == ((ulong)DF_GetFileStatus.DF_GFS_CWDPWDCHANGED))
                    || ((ret & ((ulong)DF_GetFileStatus.DF_GFS_PWD_NEEDED)) == ((ulong)DF_GetFileStatus.DF_GFS_PWD_NEEDED))
                    || ((ret & ((ulong)DF_GetFileStatus.DF_GFS_NEEDCHKDSK)) == ((ulong)DF_GetFileStatus.DF_GFS_NEEDCHKDSK))))
                    || ((ret & 4096ul) == 4096ul))
                {
                    log.Info("Error found during diagnoses...");
                }
                else
                {
                    Util.KillDbProc();

                    if (fileAssertion_recovered_state == 1)
                    {
                        DBRepairCore.UpdateFileCorruptionFixState(1);
                    }

                    // 512-character buffer for the path where the native repair wrote its result.
                    StringBuilder refFileName = new StringBuilder(512);
                    GetRecoveredFileFullPath(refFileName);

                    log.Info(String.Format("Recovered file name : {0}", refFileName.ToString()));
                    if (System.IO.File.Exists(refFileName.ToString()))
                    {
                        // The copy overwrites the caller's file rather than deleting it first,
                        // so a copy that cannot start leaves it in place; the status then
                        // becomes seat access.
                        RemoveReadOnyFileAttribute(compFile);
                        // Only after a successful copy are the repaired file and the caller's old
                        // TLG deleted and the file put through the same TLG-name, server-stop and
                        // F-mode sequence as GenerateTLGFile.
                        bool fileCopied = true;
                        try
                        {
                            System.IO.File.Copy(refFileName.ToString(), compFile, true);
                        }
                        catch (Exception e)
                        {
                            log.Error("Exception occured: File copy failed", e.Message, e.StackTrace);
                            ret = (ulong)(DF_GetFileStatus.DF_GFS_SEATACCESS);
                            fileCopied = false;
                        }
                        if (fileCopied)
                        {
                            Util.DeleteFile(refFileName.ToString());
                            Util.DeleteFile(compFile + ".TLG");
                            DBRepairCore.SetTLGFileName(compFile);
                            DBRepairCore.StopRunningFDServer();
                            Util.KillDbProc();
                            DBRepairCore.RunDbinFMode(compFile);
                            recovered_fileName = compFile;
                            log.Info(String.Format("Recovered file name : {0}", recovered_fileName));
                        }
                    }
                    else
                    {
                        // With no repaired file there is nothing to copy back; DF_GFS_SEATACCESS
                        // replaces whatever flags ret held.
                        ret = (ulong)DF_GetFileStatus.DF_GFS_SEATACCESS;
                    }

                }

                Util.KillDbProc();
                Directory.SetCurrentDirectory(workingDir);
                log.Info("Exist Diagnose_RepairFileIssues....");
                m_tracker.AddToSplunkDictionary("DiagComp", "1");
                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - startTime);
                    m_tracker.AddToSplunkDictionary("StTwoDiag", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                    log.Info("Time taken for Stage one diagnoses : " + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));

                }
                catch (Exception)
                {

                }
                return ret;
            }

            /// <summary>
            /// Native count of issues resolved in the last run; GetFileDiagnosticStatus adds it to
            /// the unfixed count to log the total.
            /// </summary>
            public int GetNumIssueFixedCount()
            {

                return GetNumberIssueFixedCount();
            }

            public int GetNumNonFixedCount()
            {
                return GetNumberNonFixedissueCount();

            }

            /// <summary>
            /// Only a native result of 1 sets the flag; any other value, including an error code,
            /// clears it.
            /// </summary>
            public void ValidateQB2011OlderVersion(string companyfile)
            {
                isFileOlderThanQB2011 = (isDataBaseOlderThan2010(companyfile) == 1) ? true : false;
            }



            /// <summary>
            /// Applies the TLG file named by TLG_FileName to qbwfile, only when that path is set
            /// and exists. Util.CreateCompanyFileBackup makes a backup first. The outcome goes to
            /// the tracker as TlgApplied, and every exception, including one from a failed restore,
            /// is swallowed.
            /// </summary>
            private void ApplyTLG(string qbwfile)
            {
                // copy old backup tlg file and perform ApplyTLG here (as done for merge) to resolve the file locked issue.

                try
                {

                    if (!String.IsNullOrEmpty(TLG_FileName) && File.Exists(TLG_FileName))
                    {
                        string originalBackUpFile = "", tlgOutPut = "";
                        Util.CreateCompanyFileBackup(qbwfile, out originalBackUpFile, out tlgOutPut);
                        // RunRecoveryDbOptionsUsingTlgFile must return exactly 1 to count as
                        // applied; any other result restores the backup and deletes the TLG beside
                        // qbwfile.
                        if (RunRecoveryDbOptionsUsingTlgFile(qbwfile, TLG_FileName) == 1)
                        {
                            log.Info("successfully applied tlg file");

                            m_tracker.AddToSplunkDictionary("TlgApplied", "success");
                        }
                        else
                        {
                            m_tracker.AddToSplunkDictionary("TlgApplied", "failed");
                            log.Info("failed apply tlg file");
                            // if the failed to apply tlg replace the original file with backup file.
                            RemoveReadOnyFileAttribute(qbwfile);
                            CopyFile(originalBackUpFile, qbwfile);
                            File.Delete(qbwfile + ".TLG");

                        }
                    }
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// Copies with overwrite and, on success, registers the destination's TLG name with the
            /// native library. Returns 1 on success and 0 after logging any exception; callers use
            /// the 0 to decide whether to stop more processes and try again.
            /// </summary>
            private int CopyFile(string srcFile, string dstFile)
            {
                int ret = 0;
                try
                {
                    File.Copy(srcFile, dstFile, true);
                    DBRepairCore.SetTLGFileName(dstFile);
                    log.Info("FileCopy sucess");
                    ret = 1;
                }
                catch (Exception e)
                {
                    log.Info("FileCopyError", e.StackTrace, e.Message);
                    log.Error("FileCopyError :" + e.Message + " " + e.StackTrace);
                    ret = 0;
                }
                return ret;
            }
            /// <summary>
            /// Prepares the working folder beside qbwFile and copies the file into it as
            /// qbfdtworkingfile.qbw. Returns CopyFile's 1 or 0, -1 when the folder cannot be
            /// created under either name, or DF_GFS_NOSPACE when the drive lacks room. A path that
            /// does not exist returns 1 with nothing done. The free-space check runs only until
            /// wDirCreated is set and never for paths starting with two backslashes.
            /// </summary>
            public int CreateWrDirectory_CopyFile(string qbwFile)
            {

                int ret = 1;
                bool createDir = false;
                string workingDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (File.Exists(qbwFile))
                {

                    do
                    {
                        FileInfo fileInfo = new FileInfo(qbwFile);
                        workingDir = fileInfo.DirectoryName;

                        if (!wDirCreated && !qbwFile.StartsWith(@"\\"))
                        {
                            bool wDirPossible = false;

                            try
                            {
                                // Needs more than three times the file size free; for example, a
                                // 200 MB file needs over 600 MB on its drive.
                                long reqSpace = fileInfo.Length * 3;

                                DriveInfo oDInfo = new DriveInfo(fileInfo.DirectoryName);
                                if ((oDInfo != null) && (oDInfo.TotalFreeSpace > reqSpace))
                                {
                                    log.Info("Disk contain enough free space");
                                    workingDir = fileInfo.DirectoryName;
                                    wDirPossible = true;
                                }
                                else
                                {
                                    // If free space is not avilable on qbw file drive then check for other drives.                     
                                    log.Info("Failed to get enough free space ", fileInfo.DirectoryName);

                                    DriveInfo[] systemDrives = DriveInfo.GetDrives();
                                    foreach (DriveInfo odriveinfo in systemDrives)
                                    {
                                        try
                                        {
                                            if (oDInfo.TotalFreeSpace > reqSpace)
                                            {
                                                log.Info("Disk contain enough free space");
                                                string testfilePath = string.Format("{0}\\testd.txt", fileInfo.Directory);
                                                using (StreamWriter sw = File.CreateText(testfilePath))
                                                {
                                                    sw.WriteLine("Hellow world");
                                                    sw.Close();
                                                    workingDir = oDInfo.Name;
                                                    wDirPossible = true;
                                                }
                                                if (File.Exists(testfilePath))
                                                {
                                                    File.Delete(testfilePath);
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                wDirPossible = false;
                            }

                            // When no space check succeeded, or any exception was thrown during
                            // the check, the method returns before any folder is created.
                            if (!wDirPossible)
                            {
                                log.Info("Free space not avilable, aborting converion");
                                log.Error("Free space not avilable, aborting converion");
                                return (int)(DF_GetFileStatus.DF_GFS_NOSPACE);
                            }

                        }
                        log.Info("Creating working directory...");
                        // A folder left by an earlier call is reused, and only the copy below runs
                        // again.
                        if (wDirCreated && (!String.IsNullOrEmpty(wDirectory)) && Directory.Exists(wDirectory))
                        {
                            // its already created and avilable so no need to check further.
                            break;
                        }
                        try
                        {
                            string testfilePath = string.Format("{0}", fileInfo.Directory);
                            // The first try uses "WorkingDir". After an exception the loop runs
                            // once more with "WorkingDir" plus a number from 0 to 999, such as
                            // "WorkingDir42", and a second exception sets -1 and ends the loop.
                            if (!createDir)
                            {
                                workingDir = string.Format("{0}\\WorkingDir", fileInfo.Directory);
                            }
                            else
                            {
                                workingDir = string.Format("{0}\\WorkingDir{1}", fileInfo.Directory, new Random().Next(0, 1000));

                            }
                            // A folder of the chosen name that is not already wDirectory is
                            // deleted with its contents, deleted again if it is still there, and
                            // then created empty, with pauses between the steps.
                            if (String.IsNullOrEmpty(this.wDirectory) || (this.wDirectory != workingDir))
                            {
                                if (Directory.Exists(workingDir))
                                {

                                    Util.DeleteDirectory(workingDir, true);
                                    Thread.Sleep(1000);

                                    if (Directory.Exists(workingDir))
                                    {
                                        Directory.Delete(workingDir);
                                        Thread.Sleep(1000);
                                    }
                                }
                                Thread.Sleep(1000);
                                Directory.CreateDirectory(workingDir);
                                Thread.Sleep(100);
                                ret = 1;
                                this.wDirectory = workingDir;
                            }
                            else if (Directory.Exists(wDirectory))
                            {
                                ret = 1;
                            }

                        }
                        catch (Exception e)
                        {
                            log.Info("Exception occurs during working directory creation...", e.StackTrace, e.Message);
                            if (!createDir)
                            {
                                createDir = true;
                                continue;
                            }
                            else
                            {
                                log.Error("Exception occurs during working directory creation...", e.StackTrace, e.Message);
                                ret = -1;
                            }
                        }
                        break;

                    } while (true);


                    // wDirCreated is set only once, and only when wDirectory names an existing
                    // folder.
                    if (!wDirCreated && (!String.IsNullOrEmpty(wDirectory)) && Directory.Exists(wDirectory))
                    {
                        wDirCreated = true;
                    }

                    // On -1 no copy is made, so wCompnanyFile keeps any earlier value.
                    if (ret == 1)
                    {
                        wCompnanyFile = string.Format("{0}\\qbfdtworkingfile.qbw", wDirectory);

                        ret = CopyFile(qbwFile, wCompnanyFile);
                    }
                }
                return ret;
            }



            /// <summary>
            /// Method to merge TLG and ADR files and check proper merging by comparing log offsets of both files. 
            ///               TLG and ADR files will be merged only if they pass log offset comparison. 
            /// </summary>
            public bool mergeADRTLGboth(string qbwFile)
            {
                // Chooses an ADR/TLG pair, copies the ADR file (and its own TLG, when present)
                // into the working folder, confirms that the ADR and TLG log offsets match, and
                // applies the TLG to the ADR copy. Returns true only when the native apply returns
                // 1. The primary ADR is used when both it and TLG_FileName exist, otherwise the
                // OldAdr file with the same TLG; with neither it returns false.
                string compFile = "";

                string TLGfile = "";
                string ADRfile = "";
                string ADRtlgfile = null;
                bool bRet = false;

                log.Info("Trying to merge...");

                try
                {
                    // File.Exists returns false for a null or empty path, so an unset property
                    // just falls through to the next choice.
                    if (File.Exists(TLG_FileName) && File.Exists(ADR_FileName))
                    {
                        TLGfile = TLG_FileName;
                        ADRfile = ADR_FileName;
                        ADRtlgfile = ADR_TLGFileName;
                        
                    }
                    else
                    {
                        log.Info(" ADR/TLG file not exist.");

                        if (File.Exists(TLG_FileName) && File.Exists(OldAdrQBWFile))
                        {
                            log.Info("Adr.old file exists");
                            TLGfile = TLG_FileName;
                            ADRfile = OldAdrQBWFile;
                            ADRtlgfile = OldAdrTlgFile;
                        }
                        else
                        {
                            log.Error("Merge FAILED... proper ADR or TLG file not found");
                            return false;
                        }
                    }
                }
                catch(Exception e)
                {
                    log.Error("Valid TLG ADR Not found: "+ e.Message + e.StackTrace);
                    return false; 
                }

                /////// Check Offsets of TLG and ADR Files 
                bool bIsTLGADROffMatched = false;
                // The offsets are first read from tracker entries: OrgTLGOff, recorded by
                // TrackOrgTlgInfo, must equal ADROffSet. Failing that, a match with OADROff
                // switches to the old ADR pair and records MergeOldAdr. A missing entry counts as
                // no match, and an exception leaves the pair unmatched.
                try
                {
                    var org_tlgOff = m_tracker.GetKeyValueFromSplunkDictionary("OrgTLGOff");
                    var ADROff = m_tracker.GetKeyValueFromSplunkDictionary("ADROffSet");
                    var OADROff = m_tracker.GetKeyValueFromSplunkDictionary("OADROff");

                    bIsTLGADROffMatched = ((!String.IsNullOrEmpty(org_tlgOff) && !String.IsNullOrEmpty(ADROff)) && (org_tlgOff == ADROff));
                    if (!bIsTLGADROffMatched)
                    {
                        if ((!String.IsNullOrEmpty(org_tlgOff) && !String.IsNullOrEmpty(OADROff)) && (org_tlgOff == OADROff))
                        {
                            ADRfile = OldAdrQBWFile;
                            ADRtlgfile = OldAdrTlgFile;

                            bIsTLGADROffMatched = true;
                            log.Info("OldAdr & tlg Offsets are.");
                            m_tracker.AddToSplunkDictionary("MergeOldAdr", "1");

                        }
                    }
                    else
                    {
                        log.Info("Offsets are matching...");
                    }
                }
                catch (Exception e)
                {
                    log.Error("Error in checking offset: " + e.Message + e.StackTrace);
                    bIsTLGADROffMatched = false;
                }
               
                // move the files .
                try
                {
                    // Copies are made only when the working folder exists; otherwise wadrFile
                    // keeps whatever value it had before.
                    if (!String.IsNullOrEmpty(wDirectory) && System.IO.Directory.Exists(wDirectory))
                    {
                        wadrFile = string.Format("{0}\\qbfdtworkingfile.qbw.adr", wDirectory);
                        Util.DeleteFile(wadrFile);
                        CopyFile(ADRfile, wadrFile);
                        try
                        {
                            if(!String.IsNullOrEmpty(ADRtlgfile) && File.Exists(ADRtlgfile))
                            {
                                // The ADR's TLG is named after the company file so that it sits
                                // beside a file of that name: for a qbwFile of C:\Data\Co.qbw it
                                // becomes Co.qbw.TLG in wDirectory. With no backslash in qbwFile,
                                // LastIndexOf gives -1 and the whole string is used.
                                compFile = string.Format("{0}\\{1}.TLG", wDirectory, qbwFile.Substring(qbwFile.LastIndexOf('\\') + 1));
                                Util.DeleteFile(compFile);
                                CopyFile(ADRtlgfile, compFile);
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error("Exception : "+e.Message+ e.StackTrace);
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error("Error in copying ADR TLG files: " + e.Message + e.StackTrace);
                    return false;
                }

                // Removes any TLG named after the ADR working copy before the apply step.
                Util.DeleteFile(wadrFile + ".TLG");


                // Fallback comparison read straight from the files. The ADR copy must classify as
                // VALIDE_QBW_FILE and the TLG as QBW_TLG_FILE, and their offset strings must be
                // equal character for character.
                if (!bIsTLGADROffMatched)
                {
                    if (!String.IsNullOrEmpty(wadrFile) && !String.IsNullOrEmpty(TLGfile))
                    {
                        StringBuilder ADROffset = new StringBuilder(260);
                        QBW_FILE_STATE ADRState = GetDbFileStatus(wadrFile, ADROffset);
                        StringBuilder TLGOffset = new StringBuilder(260);
                        QBW_FILE_STATE TLGState = GetDbFileStatus(TLGfile, TLGOffset);

                        if ((ADRState == QBW_FILE_STATE.VALIDE_QBW_FILE) && (TLGState == QBW_FILE_STATE.QBW_TLG_FILE))
                        {
                            bIsTLGADROffMatched = (ADROffset.ToString() == TLGOffset.ToString()) ? true : false;
                            log.Info("Do offsets match: " + bIsTLGADROffMatched.ToString());
                        }
                    }
                    else
                    {
                        log.Info("Either wadrFile or wtlgFile is empty");
                        log.Info("Merge FAILED.");
                    }
                }


                if (!bIsTLGADROffMatched)
                {
                    log.Info("Offsets don't match.");
                    log.Error("Merge FAILED - Offsets don't match.");
                    return false;
                }

                // Time taken to merge .TLG and .ADR
                DateTime mergeDur = DateTime.UtcNow;

                // The apply time is recorded as mergeDur, separately from the MergeTime that
                // MergeAdrAndTlgFiles records.
                bRet = RunRecoveryDbOptionsUsingTlgFile(wadrFile, TLGfile) == 1;
                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - mergeDur);
                    m_tracker.AddToSplunkDictionary("mergeDur", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                }
                catch (Exception e)
                {
                     
                }

                // On success the merged ADR copy is run in F mode, and the copy of the ADR's own
                // TLG, if one was made, is deleted.
                if (bRet)
                {
                    RunDbinFMode(wadrFile);

                    log.Info("Merge SUCCESS!");
                    Util.DeleteFile(compFile);
                }
                else
                {
                    log.Error("Merge FAILED - Failed to Apply TLG.");
                }

                return bRet;
            }


            // to get the connected user count.
            private int m_connUserCount;
            /// <summary>
            /// Runs on the worker thread started by GetConnectedUserCount. The four strings arrive
            /// in one array in the order file, address, port, server, and the count is stored in
            /// m_connUserCount.
            /// </summary>
            private void GetUserCount(Object parameter)
            {
                var parms = (string[])parameter;
                m_connUserCount = GetNumberOfUserConnectedInfo(parms[0], parms[1], parms[2], parms[3]);
            }

            /// <summary>
            /// Gets the number of users connected to the file without waiting forever on the native
            /// call. The worker thread is checked after each 30-second sleep; if it is still
            /// running at the eighth check, after 7 × 30 = 210 seconds, database processes are
            /// ended, the thread is aborted and -10 is returned. Otherwise the count stored by the
            /// thread is returned. On runtimes where Thread.Abort throws, the exception is caught
            /// and the result is also -10.
            /// </summary>
            public int GetConnectedUserCount(string qbwFile, string ipaddr, string port, string server)
            {
                string workingDir = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Util.KillDbProc();
                SetTerminateDbProc(m_terminatedbProc);

                // The count is gathered on a separate thread so this method can stop waiting on a
                // native call that does not return.
                Thread getNumUsers = new Thread(new ParameterizedThreadStart(GetUserCount));
                // The four values are passed as one array, so a ';' in a path or name shifts
                // nothing. An IP address or port shorter than 3 characters becomes a single space.
                getNumUsers.Start(new string[] { qbwFile, ((!string.IsNullOrEmpty(ipaddr) && (ipaddr.Length >= 3)) ? ipaddr : " "),
                     ((!string.IsNullOrEmpty(port) && (port.Length >= 3)) ? port : " "), server });
                int i = 1;
                while (i < 150)
                {
                    if (getNumUsers.IsAlive)
                    {
                        if (i < 8)
                        {
                            log.Info("waiting for ******Count(...)" + i.ToString());
                            Thread.Sleep(30000);
                            i++;
                        }
                        else
                        {
                            try
                            {
                                Util.KillDbProc();
                                Thread.Sleep(500);
                                getNumUsers.Abort();
                                m_connUserCount = -10;
                                i = 200;
                                log.Info("terminating running thread");

                            }
                            catch (Exception e)
                            {
                                i = 200;
                                m_connUserCount = -10;
                                log.Info("terminating running thread" + e.Message);

                            }
                            i++;

                        }

                    }
                    else
                    {
                        i = 200;
                        break;
                    }
                }
                Directory.SetCurrentDirectory(workingDir);
                return m_connUserCount;
            }
            /// <summary>
            /// Stops what holds the file and copies it to qbfdtworkingfile.qbw in wDirectory, in up
            /// to three attempts. An install path from CmdArguments.QBDTPath or
            /// Util.IsMatchingInstallationFound is kept only when Util.DeleteRunningQBProcs(true,
            /// path) returns false. With a kept path, its processes are closed and the copy
            /// repeated, and a still-failing copy ends all database manager and application
            /// processes before a last attempt. Returns CopyFile's 1 or 0.
            /// </summary>
            public int CopyQBWFileToWorkingDir(string qbwFile, string engname, int uCount, string fileGuid)
            {
                int ret = 0;
                string workingDir = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Util.KillDbProc();
                string QBPath = null;

                if (!String.IsNullOrEmpty(CmdArguments.QBDTPath) && !Util.DeleteRunningQBProcs(true, CmdArguments.QBDTPath))
                {
                    QBPath = CmdArguments.QBDTPath;
                }
                else if ((Util.IsMatchingInstallationFound(qbwFile, false, ref QBPath)) && (!Util.DeleteRunningQBProcs(true, QBPath)))
                {
                    log.Info("exact version of qb found" + QBPath);
                }
                else
                {
                    QBPath = null;
                    log.Info("running qb not found");
                }

                {
                    // Will not request for shared db access if with single user
                    if (uCount > 0 && uCount < 999)
                    {
                        // The shared database is stopped only when uCount is between 1 and 998,
                        // and a blank GUID is sent as null.
                        DBRepairCore.StopRunningDB(qbwFile, engname, (String.IsNullOrWhiteSpace(fileGuid)) ? null: fileGuid);
                    }
                    // Built from wDirectory, which CreateWrDirectory_CopyFile must already have
                    // set.
                    wCompnanyFile =string.Format("{0}\\qbfdtworkingfile.qbw", wDirectory);
                    ret = CopyFile(qbwFile, wCompnanyFile);
                    if (!String.IsNullOrEmpty(QBPath))
                    {
                        log.Info("QuickBooks is running, we are closing QB forcefully");
                        Util.DeleteRunningQBProcs(false, QBPath);
                        if(ret == 0)
                        {
                            Util.DeleteRunningQBDBMgrProcs(QBPath);
                            m_tracker.AddToSplunkDictionary("KillAllProc", "0");
                        }
                        ret = CopyFile(qbwFile, wCompnanyFile);
                    }

                    if (ret == 0)
                    {
                        log.Info("Trying to stop personal server of a db");
                        m_tracker.AddToSplunkDictionary("KillAllProc", "1");
                        Util.DeleteRunningQBDBMgrProcs(null);
                        Util.DeleteRunningQBProcs(false, null);
                        ret = CopyFile(qbwFile, wCompnanyFile);
                    }
                }

                Directory.SetCurrentDirectory(workingDir);

                return ret;

            }
            /// <summary>
            /// Same goal as the overload above, for a database served at a given address and port.
            /// With no address or port, or a blank address, the local database is stopped,
            /// otherwise the remote server. A failed copy stops the personal server and is retried
            /// once. Application processes at the kept install path are closed only after the
            /// copying.
            /// </summary>
            public int CopyQBWFileToWorkingDir(string qbwFile, string ipaddr, string port, string engname,string fileGuid)
            {
                int ret = 0;
                string workingDir = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Util.KillDbProc();
                SetTerminateDbProc(m_terminatedbProc);
                string QBPath = null;
                if (!String.IsNullOrEmpty(CmdArguments.QBDTPath) && !Util.DeleteRunningQBProcs(true, CmdArguments.QBDTPath))
                {
                    QBPath = CmdArguments.QBDTPath;
                }
                else if ((Util.IsMatchingInstallationFound(qbwFile, false, ref QBPath))&& (!Util.DeleteRunningQBProcs(true, QBPath)))
                {
                    log.Info("exact version of qb found" + QBPath);
                }
                else
                {
                    QBPath = null;
                    log.Info("running qb not found");
                }

                {

                    if (String.IsNullOrEmpty(ipaddr) || String.IsNullOrEmpty(port) || String.IsNullOrWhiteSpace(ipaddr))
                    {
                        DBRepairCore.StopRunningDB(qbwFile, engname,(String.IsNullOrWhiteSpace(fileGuid))? null: fileGuid);
                    }
                    else
                    {
                        DBRepairCore.StopRunningRemoteServer(ipaddr, port, engname);
                    }
                    wCompnanyFile = string.Format("{0}\\qbfdtworkingfile.qbw", wDirectory);
                    ret = CopyFile(qbwFile, wCompnanyFile);
                    if (ret == 0)
                    {
                        log.Info("Trying to stop personal server of a db");
                        DBRepairCore.StopRunningPersonalServer(engname);
                        ret = CopyFile(qbwFile, wCompnanyFile);
                    }

                    if (!String.IsNullOrEmpty(QBPath))
                    {
                        log.Info("QuickBooks is running, we are closing QB forcefully");
                        Util.DeleteRunningQBProcs(false,QBPath);
                    }
                }

                Directory.SetCurrentDirectory(workingDir);
                return ret;

            }


            /// <summary>
            /// Ends a session. It records the time since digStartTime, which is set at construction
            /// and reset by StageOneDiagnose and DowngradeESToProPrem, then stops the native server
            /// and, when the working folder exists, deletes it together with the native temp files.
            /// Failures are logged and swallowed.
            /// </summary>
            public void CleanUpWrokingDir()
            {
                //start SplunkReportng
                try
                {
                    TimeSpan span1 = (DateTime.UtcNow - digStartTime);
                    log.Info("Time taken for diagnoses :" + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours,span1.Minutes, span1.Seconds));
                    m_tracker.AddToSplunkDictionary("Duration", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                }
                catch (Exception e)
                {
                    log.Info("Error in time span.");
                }
                //end SplunkReportng

                try
                {
                    DBRepairCore.StopRunningFDServer();

                    if (!String.IsNullOrEmpty(wDirectory) && System.IO.Directory.Exists(wDirectory))
                    {
                        Util.DeleteDirectory(wDirectory, true);
                        CleanTempFiles();
                    }
                }
                catch (Exception e)
                {
                    log.Info("Error in deleting working directory.");
                }
            }

            /// <summary>
            /// The same sequence runs after a copy-back in Diagnose_RepairFileIssues: register the
            /// file's TLG name, stop the native server with database processes ended before and
            /// after, then run the file in F mode.
            /// </summary>
            public void GenerateTLGFile(string file)
            {

                Util.KillDbProc();
                DBRepairCore.SetTLGFileName(file);
                DBRepairCore.StopRunningFDServer();
                Util.KillDbProc();
                DBRepairCore.RunDbinFMode(file);
            }

            /// <summary>
            /// Records the state of the caller's original files in the tracker before any repair.
            /// For companyFile + ".TLG" and for the company file itself it stores whether the file
            /// has the expected type, its log offset, last write time and size. mergeADRTLGboth
            /// later compares OrgTLGOff. Each file has its own try, so a failure on the TLG still
            /// lets the company file be recorded, and nothing is recorded when the tracker is null.
            /// </summary>
            public void TrackOrgTlgInfo(string qbwCompFile)
            {
                string workingDir = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

                try
                {
                    string tlgFile = qbwCompFile + ".TLG";
                    StringBuilder offStrMsg = new StringBuilder(260); // property name can't exceed 260 characters.

                    if (System.IO.File.Exists(tlgFile))
                    {
                        DBRepairCore.QBW_FILE_STATE state = GetDbFileStatus(tlgFile, offStrMsg);
                        if (m_tracker != null)
                        {
                            System.IO.FileInfo tinfo = new System.IO.FileInfo(tlgFile);
                            m_tracker.AddToSplunkDictionary("OrgTLGFound", "Yes");
                            // if TLG file is valid 
                            m_tracker.AddToSplunkDictionary("OrgTLGIsValid", (state == QBW_FILE_STATE.QBW_TLG_FILE) ? "Yes" : "Invalid");

                            //file offset
                            m_tracker.AddToSplunkDictionary("OrgTLGOff",offStrMsg.ToString());
                            // TLG last write time
                            m_tracker.AddToSplunkDictionary("OrgTLGCRT", tinfo.LastWriteTime.ToString("MM/dd/yyyy h:mm tt"));
                            m_tracker.AddToSplunkDictionary("OrgTLGSize", tinfo.Length.ToString());
                        }
                    }

                }
                catch (Exception e)
                {

                }
                try
                {
                    string qbw_file_path = qbwCompFile;

                    StringBuilder offStrMsg = new StringBuilder(260); // property name can't exceed 260 characters.
                    if (System.IO.File.Exists(qbwCompFile))
                    {
                        DBRepairCore.QBW_FILE_STATE state = GetDbFileStatus(qbw_file_path, offStrMsg);
                        if (m_tracker != null)
                        {
                            System.IO.FileInfo tinfo = new System.IO.FileInfo(qbw_file_path);
                            m_tracker.AddToSplunkDictionary("OrgValidQBW", (state == QBW_FILE_STATE.VALIDE_QBW_FILE) ? "Yes" : "Invalid");
                            m_tracker.AddToSplunkDictionary("OrgQBWLogOff", offStrMsg.ToString());
                            m_tracker.AddToSplunkDictionary("OrgQBWCRT", tinfo.LastWriteTime.ToString("MM/dd/yyyy h:mm tt"));
                            m_tracker.AddToSplunkDictionary("OrgQBWSize", tinfo.Length.ToString());
                        }

                    }

                }
                catch (Exception e)
                {

                }
                Directory.SetCurrentDirectory(workingDir);
            }

            /// <summary>
            /// Runs the native assertion check only in a fresh session (DiagnosesStage 0), stores
            /// the result in m_assertionState and returns true for any non-zero state. Once a stage
            /// has started it returns false without checking, and m_assertionState keeps its last
            /// value.
            /// </summary>
            public bool isFileCorrupted(string companyFile)
            {
                if (DiagnosesStage == 0)
                {
                    DateTime accertStartDuration = DateTime.UtcNow;
                    log.Info("Checking db assertion errors...");
                    string workingDir = Directory.GetCurrentDirectory();
                    Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                    // The check runs with the base directory as current directory, and the
                    // caller's directory is restored right after.
                    m_assertionState = CheckForDbAssertion(companyFile);
                    Directory.SetCurrentDirectory(workingDir);

                    try
                    {
                        TimeSpan span1 = (DateTime.UtcNow - accertStartDuration);
                        log.Info("Total time taken for checking db assertion :" + string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));

                        m_tracker.AddToSplunkDictionary("DBAssDur", string.Format("{0:00}:{1:00}:{2:00}", span1.Hours, span1.Minutes, span1.Seconds));
                    }
                    catch (Exception e)
                    {
                        log.Info("Error in time span.");
                    }

                    if (m_assertionState != 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;

            }
            #endregion
            #endregion
            /// <summary>
            /// Static, so a SetColumnReorderStat call on any instance is what GetColumnReorderStat
            /// reports for all of them; false until set.
            /// </summary>
            static bool iniColumnOrderReqd = false;
            /// <summary>
            /// Passes the file, credentials and progress callback to the native setup. This method
            /// does not store the callback.
            /// </summary>
            public void InitDiagnoses(string fileName, string uid, string pwd, StatusUpdater statusUpdatemethod)
            {
                Init(fileName, uid, pwd, statusUpdatemethod);
            }

            /// <summary>
            /// Native access check with empty engine, address and port; 1 means accessible, and
            /// ValidateUserIdPwd logs in only on 1.
            /// </summary>
            public int IsFileAccessible(string fileName)
            {
                return isFileAccessible(fileName, "", "", "");
            }
        }
    }
