/*
 * Runs DBRepairCore against company files written into a temp folder that is new for each test,
 * because xUnit builds a new class instance per test. The constructor points the engine's temp
 * folder (FILEDIAG_TEMP) into that folder and sets the static merge stage, and Dispose deletes the
 * whole tree. Each Core reports into a shared CleanSheetTracker so that tracked values can be
 * asserted. The main test follows the program's order: health check, file information, backups,
 * working copy, login, diagnosis, repair and clean-up, and then checks what ended up on disk.
 */
using System;
using System.IO;
using DBRepairCore;
using QBFD.Utils;
using Utilities;
using Xunit;
using Core = DBRepairCore.DBRepairCore;

namespace Tests.DBRepairCore
{
    /// <summary>
    /// Drives DBRepairCore, through the engine stand-in libFileDiag.so, on company files made in a
    /// temp folder. The "#FDSTUB" header is the stand-in's own test convention.
    /// </summary>
    public class DBRepairCoreTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dbcore-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Core writes tracked key values here through SplunkTracker, and the tests read them back
        /// with GetKeyValueFromSplunkDictionary; a key that was never set reads as null.
        /// </summary>
        private readonly CleanSheetTracker tracker = new CleanSheetTracker();

        public DBRepairCoreTests()
        {
            Directory.CreateDirectory(dir);
            // Environment variables are process-wide, which is one reason test parallelization is
            // turned off. The "engine" subfolder is also where FailedCopyBackKeepsTheCompanyFile
            // expects the recovered file to appear.
            Environment.SetEnvironmentVariable("FILEDIAG_TEMP", Path.Combine(dir, "engine"));
            // The flag is static, so it is set again in every constructor rather than once.
            CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Every test uses the same name, Company.qbw. The header lines come first and a blank line
        /// separates them from the body, so tests can compare the whole text before and after.
        /// </summary>
        private string CompanyFile(string header)
        {
            string file = Path.Combine(dir, "Company.qbw");
            File.WriteAllText(file, header + "\n\ncompany data\n");
            return file;
        }

        private Core NewCore()
        {
            Core core = new Core();
            core.SplunkTracker = tracker;
            return core;
        }

        [Fact]
        public void RepairsCompanyFileInTheProgramsOrder()
        {
            Proxy.InitProxy();
            // The header sets what the engine reports. issues_fixed=2 is checked at
            // GetNumIssueFixedCount, and version=34 with release=5 is expected back as year "2024"
            // and release "R5".
            string file = CompanyFile("#FDSTUB\nuser=Admin\npassword=secret\nissues_fixed=2\nversion=34\nrelease=5");
            string data = File.ReadAllText(file);
            // An existing log gives BackupTlgFile something to copy. The backup must keep "old
            // log", while the file's own .TLG is rewritten to contain "kind=tlg".
            File.WriteAllText(file + ".TLG", "old log");
            Core core = NewCore();

            string offset = "", year = "", release = "";
            Assert.Equal(Core.QBW_FILE_STATE.VALIDE_QBW_FILE, core.GetFileHealthStatus(file, ref offset));
            Assert.NotEqual("", offset);
            core.GetCompanyFileInformation(ref year, ref release);
            Assert.Equal("2024", year);
            Assert.Equal("R5", release);
            string backup = core.BackupQBWFile(file);
            core.BackupTlgFile(file);
            Assert.Equal(1, core.CreateWrDirectory_CopyFile(file));
            // Read before clean-up, so that its removal can be checked at the end.
            string workingDir = core.wDirectory;

            // The user name is lowercase while the header says Admin, so the test expects the user
            // name to be compared without regard to case.
            Assert.Equal(1, core.ValidateUserIdPwd(s => { }, core.wCompnanyFile, "admin", "secret"));
            Assert.False(core.isFileCorrupted(core.wCompnanyFile));
            Assert.Equal(0ul, core.StageOneDiagnose(file, "admin", "secret", false));
            ulong result = core.Diagnose_RepairFileIssues(file, "admin", "secret", false, false, false);
            core.CleanUpWrokingDir();

            Assert.Equal(FileDiagnosesStatus.DB_ISSUE_FOUND | FileDiagnosesStatus.DB_ISSUE_FIXED, result);
            Assert.Equal(2, core.GetNumIssueFixedCount());
            Assert.Equal("1", tracker.GetKeyValueFromSplunkDictionary("validation"));
            Assert.Equal(file, core.Recovered_FileName);
            // The recovered file is the original path, and its content comes back unchanged.
            Assert.Equal(data, File.ReadAllText(file));
            Assert.Contains("kind=tlg", File.ReadAllText(file + ".TLG"));
            Assert.Equal(data, File.ReadAllText(backup));
            Assert.Equal("old log", File.ReadAllText(core.TLG_FileName));
            Assert.False(Directory.Exists(workingDir));
        }

        /// <summary>
        /// Two refusals: a wrong password returns 0 and DF_GFS_PWD_NEEDED, and pwdchanged=1 with an
        /// empty password returns LS_RET_PWD_INFO_CHANGED and DF_GFS_CWDPWDCHANGED. In both cases
        /// nothing is recovered and no .TLG is created.
        /// </summary>
        [Theory]
        [InlineData("#FDSTUB\npassword=secret", "wrong", 0, DF_GetFileStatus.DF_GFS_PWD_NEEDED)]
        [InlineData("#FDSTUB\npwdchanged=1", "", (int)LS_RET_VALUES.LS_RET_PWD_INFO_CHANGED, DF_GetFileStatus.DF_GFS_CWDPWDCHANGED)]
        public void RefusedLoginLeavesTheFileUnrepaired(string header, string password, int login, DF_GetFileStatus expected)
        {
            string file = CompanyFile(header);
            string data = File.ReadAllText(file);
            Core core = NewCore();
            Assert.Equal(1, core.CreateWrDirectory_CopyFile(file));

            Assert.Equal(login, core.ValidateUserIdPwd(s => { }, core.wCompnanyFile, "Admin", password));
            Assert.Equal(0ul, core.StageOneDiagnose(file, "Admin", password, false));
            ulong result = core.Diagnose_RepairFileIssues(file, "Admin", password, false, false, false);
            core.CleanUpWrokingDir();

            Assert.Equal((ulong)expected, result);
            Assert.Equal("", core.Recovered_FileName);
            Assert.Equal(data, File.ReadAllText(file));
            Assert.False(File.Exists(file + ".TLG"));
        }

        [Fact]
        public void FailedCopyBackKeepsTheCompanyFile()
        {
            string file = CompanyFile("#FDSTUB\nuser=Admin\npassword=secret");
            string data = File.ReadAllText(file);
            Core core = NewCore();
            Assert.Equal(1, core.CreateWrDirectory_CopyFile(file));
            // Backslashes are turned into slashes so that Path.GetFileName finds the name on
            // systems whose separator is '/'.
            string recovered = Path.Combine(dir, "engine", Path.GetFileName(core.wCompnanyFile.Replace('\\', '/')));
            Directory.CreateDirectory(Path.GetDirectoryName(recovered));

            ulong result;
            // FileShare.None keeps the recovered file locked for the whole repair, so the copy
            // back fails; the result must be DF_GFS_SEATACCESS and the original must be unchanged.
            using (new FileStream(recovered, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                result = core.Diagnose_RepairFileIssues(file, "Admin", "secret", false, false, false);
            }
            core.CleanUpWrokingDir();

            Assert.Equal((ulong)DF_GetFileStatus.DF_GFS_SEATACCESS, result);
            Assert.Equal(data, File.ReadAllText(file));
        }

        [Fact]
        public void MissingFileIsReportedNotFound()
        {
            string file = Path.Combine(dir, "Missing.qbw");
            Core core = NewCore();
            // The offset starts as "x" to prove that GetFileHealthStatus clears it for a file that
            // does not exist.
            string offset = "x", problem = "", solution = "";

            Assert.Equal(Core.QBW_FILE_STATE.INVALID_QBW_FILE, core.GetFileHealthStatus(file, ref offset));
            Assert.Equal("", offset);
            Assert.Equal(0, core.ValidateUserIdPwd(s => { }, file, "Admin", ""));
            Assert.Equal(Core.FAILURE, core.DiagnoseFileProblem(file));
            core.GetFileDiagnosticStatus(file, ref problem, ref solution);
            Assert.Equal("file not found", problem);
            Assert.Null(core.BackupQBWFile(file));
        }

        [Fact]
        public void BackupsGoToTheBackupFolder()
        {
            string file = CompanyFile("");
            Core core = NewCore();

            string backup = core.BackupQBWFile(file);
            Assert.StartsWith(Path.Combine(dir, "BackupFile"), backup.Replace('\\', '/'));
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(backup));

            core.BackupTlgFile(file);
            // With no .TLG beside the file, TLG_FileName stays null.
            Assert.Null(core.TLG_FileName);
            File.WriteAllText(file + ".TLG", "log");
            core.BackupTlgFile(file);
            Assert.StartsWith(Path.Combine(dir, "BackupFile"), core.TLG_FileName.Replace('\\', '/'));
            Assert.Equal("log", File.ReadAllText(core.TLG_FileName));
        }

        [Fact]
        public void SingleUserFileIsCopiedWithoutKillingEveryProcess()
        {
            string file = CompanyFile("");
            Core core = NewCore();
            Assert.Equal(1, core.CreateWrDirectory_CopyFile(file));

            // Copying a single-user file must not record the KillAllProc key.
            Assert.Equal(1, core.CopyQBWFileToWorkingDir(file, "", 0, null));
            Assert.Null(tracker.GetKeyValueFromSplunkDictionary("KillAllProc"));
        }
    }
}
