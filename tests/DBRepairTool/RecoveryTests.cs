/*
 * Checks restoring the automatic backup copy and the Advanced screen's repair options. Each
 * instance gets a temporary folder with an empty program.exe registered under the products key as
 * version 34.0, so the controller finds an installed product whose executable is that file. Form
 * tests go through Diagnose or DiagnoseWithAdvancedOption, which select m_file, log in as Admin
 * and wait for the screen after the diagnosis; Restore drives AutoDataRecovery directly without a
 * form. Dispose removes the key, puts back the culture and the static merge flag, and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBRepairTool;
using Microsoft.Win32;
using Tests.Utilities;
using Utilities;
using Xunit;
using static Tests.DBRepairTool.FDTScreenTests;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// The restore from the automatic backup copy and the advanced repair options, from the form's
    /// controls through the controller to the engine stand-in.
    /// </summary>
    public class RecoveryTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance; the GUID keeps runs apart.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "recovery-" + Guid.NewGuid().ToString("N"));
        private readonly string m_cwd = Directory.GetCurrentDirectory();
        /// <summary>
        /// Saved so Dispose can undo the culture one test sets on this thread.
        /// </summary>
        private readonly CultureInfo m_culture = Thread.CurrentThread.CurrentCulture;
        private readonly string m_exe;
        private readonly string m_file;

        public RecoveryTests()
        {
            Directory.CreateDirectory(m_dir);
            m_exe = Path.Combine(m_dir, "program.exe");
            File.WriteAllText(m_exe, "");
            m_file = Path.Combine(m_dir, "Company.qbw");
            // Cleared first so only the 34.0 entry below counts as installed, whatever an earlier
            // test left; the version check in BackupOfAVersionNotInstalledIsNotRestored depends on
            // this.
            Registry.LocalMachine.DeleteSubKeyTree(QBProductsTests.ProductsKey, false);
            using (RegistryKey pro = Registry.LocalMachine.CreateSubKey(QBProductsTests.ProductsKey + @"\34.0\pro"))
            {
                pro.SetValue("Product", "Pro 2024");
                pro.SetValue("Path", m_exe);
            }
        }

        public void Dispose()
        {
            // Null makes threads started later fall back to the system culture again; the current
            // thread gets its saved culture back just below.
            CultureInfo.DefaultThreadCurrentCulture = null;
            // A process-wide static, reset to release so a stage left by one run does not carry
            // into the next test.
            CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;
            Thread.CurrentThread.CurrentCulture = m_culture;
            Registry.LocalMachine.DeleteSubKeyTree(QBProductsTests.ProductsKey, false);
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// The automatic backup copy beside the company file, in the folder AutoDataRecovery names.
        /// </summary>
        private string WriteBackupCopy(string content)
        {
            // ADR_FOLDER is a private static read by reflection; its leading backslashes are
            // trimmed because a second part starting with a separator would make Path.Combine drop
            // m_dir.
            string folder = ((string)typeof(AutoDataRecovery).GetField("ADR_FOLDER", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).TrimStart('\\');
            Directory.CreateDirectory(Path.Combine(m_dir, folder));
            // The copy is the company file's name with ".adr" appended, inside that folder.
            string copy = Path.Combine(m_dir, folder, "Company.qbw.adr");
            File.WriteAllText(copy, content);
            return copy;
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls every 20 ms for up to 60 s, pumping messages so background results reach the
            // form, then asserts once more so a timeout fails with the condition still false.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>
        /// A file-only diagnosis of m_file as the user starts it, up to its result screen.
        /// </summary>
        private void Diagnose(FDTScreen form, Controller controller)
        {
            // Picked before the file is chosen, since FileSelected moves straight on to Login.
            Get<RadioButton>(form, "FileDiagnosisOnly").Checked = true;
            controller.FileSelected(m_file);
            Application.DoEvents();
            Login(form, controller);
        }

        private static void Login(FDTScreen form, Controller controller)
        {
            // Callers must already be on Login; only the user name is typed, and the password
            // stays empty.
            Assert.Equal(Screen.Login, controller.CurrentScreen);
            Get<TextBox>(form, "UserNameText").Text = "Admin";
            // PerformClick raises the button's own Click event; it does so only while the button
            // can be selected, so a hidden or disabled button does nothing.
            Get<Button>(form, "DiagnoseButton").PerformClick();
            WaitFor(() => controller.CurrentScreen != Screen.Login && controller.CurrentScreen != Screen.DiagnoseRepair);
        }

        [Fact]
        public void FailedRepairOffersTheBackupCopyAndRestoresIt()
        {
            // The form reads the copy's time in the user's culture, here one with other AM/PM designators.
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // A file the diagnosis cannot repair, so the run ends on the failure screen that
            // offers the backup.
            File.WriteAllText(m_file, "#FDSTUB\nissues_unfixed=1\n\ncompany data");
            string copy = WriteBackupCopy("#FDSTUB\nversion=34\n\nbackup data");
            // A fixed UTC write time; ToLocalTime gives what the form should show in whatever time
            // zone runs the test.
            DateTime written = new DateTime(2021, 3, 7, 16, 5, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(copy, written);
            DateTime shown = written.ToLocalTime();
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                Diagnose(form, controller);
                Assert.Equal(Screen.FixFailedWithADR, controller.CurrentScreen);
                // Both parts use fixed patterns in the current culture: at UTC+1, 16:05 UTC
                // becomes 17:05 local and "h:mm tt" renders 5:05 followed by the culture's PM
                // designator.
                Assert.Equal(string.Format("Last backed up on {0} at {1}", shown.ToString("MM/dd/yyyy"), shown.ToString("h:mm tt")),
                    Get<Label>(form, "adrCreationTimelabel").Text);

                string backups = Path.Combine(m_dir, "BackupFile");
                // The count before the restore, so the restore can be seen adding exactly one
                // file.
                int kept = Directory.GetFiles(backups).Length;
                Button restore = Get<Button>(form, "resultScrenActionButton");
                Assert.Equal("Restore my file", restore.Text);
                restore.PerformClick();
                // The restore finishes in the background; the wait ends when the controller
                // reports ADRRestoreSuccessScreen.
                WaitFor(() => controller.CurrentScreen == Screen.ADRRestoreSuccessScreen);

                // The company file now ends with the backup copy's body.
                Assert.Equal("backup data", File.ReadAllText(m_file).Split('\n').Last());
                string[] now = Directory.GetFiles(backups);
                // One more file in BackupFile and every file there ending with the original body
                // shows the replaced file was kept.
                Assert.Equal(kept + 1, now.Length);
                Assert.All(now, f => Assert.EndsWith("company data", File.ReadAllText(f)));
                // The executable resolves to the registered m_exe, and the action button stays
                // visible after the restore.
                Assert.Equal(m_exe, controller.GetQBWExe());
                Assert.True(restore.Visible);
            }
        }

        /// <summary>
        /// The backup copy found for m_file and put in its place, as the restore does.
        /// </summary>
        private AutoDataRecovery.ADRInvocationStatus Restore(AutoDataRecovery adr)
        {
            // Both files are rewritten on each call so every test starts from the same bodies.
            File.WriteAllText(m_file, "#FDSTUB\n\ncompany data");
            WriteBackupCopy("#FDSTUB\nversion=34\n\nbackup data");
            // FindAutoDataRecovery must run first; CheckForADRFile then has to find the copy
            // before RecoverCompanyFile is called.
            adr.FindAutoDataRecovery(m_file);
            Assert.True(adr.CheckForADRFile());
            return adr.RecoverCompanyFile();
        }

        [Fact]
        public void OriginalKeptAsideGoesBackForTheUpload()
        {
            AutoDataRecovery adr = new AutoDataRecovery();
            // After a successful restore m_file holds the backup body.
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.Success, Restore(adr));
            Assert.EndsWith("backup data", File.ReadAllText(m_file));

            // GetBackOriginalFileForUpload puts the original that was set aside back on m_file's
            // path.
            Assert.True(adr.GetBackOriginalFileForUpload());
            Assert.EndsWith("company data", File.ReadAllText(m_file));
        }

        [Fact]
        public void CompanyFileStaysWhenItCannotBeKeptAside()
        {
            // A file where the backup folder would go, so no backup can be made there.
            File.WriteAllText(Path.Combine(m_dir, "BackupFile"), "");
            // With no backup possible the restore reports ADRCopyingError and leaves the company
            // file's body in place.
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.ADRCopyingError, Restore(new AutoDataRecovery()));
            Assert.EndsWith("company data", File.ReadAllText(m_file));
        }

        [Fact]
        public void BackupOfAVersionNotInstalledIsNotRestored()
        {
            File.WriteAllText(m_file, "#FDSTUB\nissues_unfixed=1\n\ncompany data");
            // version=33 in the copy, against only the 34.0 product registered in the constructor.
            WriteBackupCopy("#FDSTUB\nversion=33\n\nbackup data");
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                Diagnose(form, controller);
                Assert.Equal(Screen.FixFailedWithADR, controller.CurrentScreen);

                List<string> boxes = new List<string>();
                StatusMessageChangeEventArgs status = null;
                // Keeps the last status event the controller raises.
                controller.StatusMessageChangeEvent += (o, e) => status = e;
                // The form shows the failure in a modal message box; the timer closes it.
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    closer.Tick += delegate
                    {
                        // ToList takes a snapshot, since closing a form changes OpenForms; every
                        // open form except the main window is closed, and its caption recorded.
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        {
                            boxes.Add(box.Text);
                            box.Close();
                        }
                    };
                    closer.Start();
                    Get<Button>(form, "resultScrenActionButton").PerformClick();
                    // Waits on the status event instead of a screen change, because the screen is
                    // expected to stay FixFailedWithADR.
                    WaitFor(() => status != null);
                }

                // The refusal comes as a Recovery status whose message says the version is not
                // installed, at least one box was shown, and the company file is unchanged.
                Assert.Equal(UpdateState.Recovery, status.State);
                Assert.Contains("not installed", status.Message);
                Assert.NotEmpty(boxes);
                Assert.Equal(Screen.FixFailedWithADR, controller.CurrentScreen);
                Assert.EndsWith("company data", File.ReadAllText(m_file));
            }
        }

        [Fact]
        public void ForcedFix6130RepairsWhatTheDiagnosisLeftUnfixed()
        {
            // A header with the err6130 line, which a plain diagnosis is expected to leave
            // unfixed.
            File.WriteAllText(m_file, "#FDSTUB\nerr6130=1\n\ncompany data");
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                Get<CheckBox>(form, "Fix6130CheckBox").Checked = true;
                bool fix6130, fixDataSync, showBtn, fastSearchWA, deepSearchWA, doProAct0;
                string version;
                // Checking the box alone is enough for GetAdvancedFixFlags to report fix6130
                // before any diagnosis; the other out values are not examined.
                controller.GetAdvancedFixFlags(out fix6130, out fixDataSync, out showBtn, out fastSearchWA, out deepSearchWA, out doProAct0, out version);
                Assert.True(fix6130);

                Diagnose(form, controller);
                Assert.Equal(Screen.FileDiagFinalResultScreenFixed, controller.CurrentScreen);
                // Exactly one issue is counted as fixed.
                Assert.Equal(1, controller.m_DBCore.GetNumIssueFixedCount());
            }
        }

        /// <summary>
        /// The Advanced screen's option for m_file, chosen as the user does (Ctrl+A once the file
        /// is listed), up to its result screen.
        /// </summary>
        private void DiagnoseWithAdvancedOption(FDTScreen form, Controller controller, string option)
        {
            // File-only is picked before Advanced is opened.
            Get<RadioButton>(form, "FileDiagnosisOnly").Checked = true;
            // The file as the Browse dialog lists it.
            ComboBox files = Get<ComboBox>(form, "CompanyFileComboBox");
            // Items.Add returns the new item's index, which then keys the full path in
            // qbwFileList, the way the Browse dialog records it.
            int index = files.Items.Add("Company.qbw");
            Get<Dictionary<int, string>>(form, "qbwFileList").Add(index, m_file);
            files.SelectedIndex = index;
            // Ctrl+A is delivered by calling ProcessCmdKey directly with an empty Message, since
            // only the key data is read here; the shortcut needs a listed file selected.
            typeof(FDTScreen).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new Message(), Keys.Control | Keys.A });
            Application.DoEvents();
            Assert.Equal(Screen.Advanced, controller.CurrentScreen);

            // The option is chosen on Advanced, then Diagnose leads to Login and Login runs the
            // diagnosis.
            Get<RadioButton>(form, option).Checked = true;
            Get<Button>(form, "DiagnoseButton").PerformClick();
            Application.DoEvents();
            Login(form, controller);
        }

        [Fact]
        public void AdvancedFileDiagnosisForcesTheUnloadReload()
        {
            File.WriteAllText(m_file, "#FDSTUB\n\ncompany data");
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                // The header lists no issues, yet the test expects the fixed-result screen.
                DiagnoseWithAdvancedOption(form, controller, "FileDiagnosisButton");
                Assert.Equal(Screen.FileDiagFinalResultScreenFixed, controller.CurrentScreen);
            }
        }

        [Fact]
        public void FailedMergeOfTheBackupCopyLeavesAValidFileValid()
        {
            File.WriteAllText(m_file, "#FDSTUB\n\ncompany data");
            // The log and the copy carry different offset lines; with these the merge is expected
            // to fail.
            File.WriteAllText(m_file + ".TLG", "#FDSTUB\nkind=tlg\noffset=20\n\nlog");
            WriteBackupCopy("#FDSTUB\nversion=34\noffset=30\n\nbackup data");
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                DiagnoseWithAdvancedOption(form, controller, "MergeAdrTlgButton");
                // The tracker must record the merge as Failed and validation as "1", and the run
                // still ends on NoProblem, so the company file is kept as it was.
                Assert.Equal("Failed", controller.m_tracker.GetKeyValueFromSplunkDictionary("MergeTLG"));
                Assert.Equal("1", controller.m_tracker.GetKeyValueFromSplunkDictionary("validation"));
                Assert.Equal(Screen.NoProblem, controller.CurrentScreen);
            }
        }
    }
}
