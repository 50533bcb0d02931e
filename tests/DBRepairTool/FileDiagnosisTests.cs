/*
 * Runs the file diagnosis through the form. OpenOnFile shows the window, turns the network check
 * off and selects a company file whose header lines each test varies; LogIn then fills in the
 * credentials, clicks Diagnose and waits while the screen is Login or DiagnoseRepair. Each test
 * judges the screen reached and the files left on disk. The constructor points FILEDIAG_TEMP into
 * the per-test folder, so whatever is written under it is deleted with that folder in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DBRepairTool;
using Xunit;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// The file diagnosis, driven through the form's own buttons from the chosen file to the result.
    /// Company files carry the engine stand-in's "#FDSTUB" test header.
    /// </summary>
    public class FileDiagnosisTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "filediag-" + Guid.NewGuid().ToString("N"));
        private readonly string m_cwd = Directory.GetCurrentDirectory();

        public FileDiagnosisTests()
        {
            Directory.CreateDirectory(m_dir);
            // A subfolder of m_dir, so anything written under this variable goes with Dispose's
            // recursive delete.
            Environment.SetEnvironmentVariable("FILEDIAG_TEMP", Path.Combine(m_dir, "engine"));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        private string CompanyFile(string header)
        {
            string file = Path.Combine(m_dir, "Company.qbw");
            // Header, a blank line, then the body; tests later check that "company data" survived.
            // Every call overwrites the same Company.qbw.
            File.WriteAllText(file, header + "\n\ncompany data\n");
            return file;
        }

        /// <summary>
        /// Logs in through the login screen and waits for the screen that follows the diagnosis;
        /// message boxes the form opens on the way are answered with their first choice.
        /// </summary>
        public static Screen LogIn(FDTScreen form, string user, string password)
        {
            Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
            FDTScreenTests.Get<TextBox>(form, "UserNameText").Text = user;
            FDTScreenTests.Get<TextBox>(form, "PasswordText").Text = password;
            // A Windows Forms timer ticks on this thread, so it fires only while messages are
            // pumped, including inside a modal dialog's own loop, which is how a box opened during
            // the click gets closed.
            Timer closeDialogs = new Timer { Interval = 200 };
            closeDialogs.Tick += delegate
            {
                // Closes at most one FDTMessageScreen per tick; the break also keeps OpenForms
                // from being changed while it is enumerated.
                foreach (Form open in Application.OpenForms)
                    if (open is FDTMessageScreen)
                    {
                        open.Close();
                        break;
                    }
            };
            closeDialogs.Start();
            // Click runs the handler synchronously, so a dialog it opens is closed by the timer
            // before this returns.
            FDTScreenTests.Click(form, "DiagnoseButton");
            Stopwatch watch = Stopwatch.StartNew();
            // Login and DiagnoseRepair are the screens before and during the diagnosis; any other
            // screen is the result. After 60 s the current screen is returned as it is.
            while ((controller.CurrentScreen == Screen.Login || controller.CurrentScreen == Screen.DiagnoseRepair) && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Disposed so the timer stops closing dialogs in later steps or tests.
            closeDialogs.Dispose();
            return controller.CurrentScreen;
        }

        private FDTScreen OpenOnFile(string file)
        {
            FDTScreen form = FDTScreenTests.ShowScreen();
            Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
            // RunNDT false keeps the network check out, so only the file diagnosis decides the
            // result screen.
            controller.RunNDT = false;
            controller.FileSelected(file);
            Application.DoEvents();
            // Selecting an existing file is expected to go straight to Login.
            Assert.Equal(Screen.Login, controller.CurrentScreen);
            return form;
        }

        [Fact]
        public void RepairsTheFileAndKeepsTheOriginal()
        {
            string file = CompanyFile("#FDSTUB\nuser=Admin\npassword=secret\nissues_fixed=2");
            using (FDTScreen form = OpenOnFile(file))
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                // With the user and password the header lists, the run is expected to end on the
                // fixed-result screen.
                Assert.Equal(Screen.FileDiagFinalResultScreenFixed, LogIn(form, "Admin", "secret"));
                Assert.True(controller.m_issueRepaired);
                // The file named by bCompanyFileName must still hold the original body; a .TLG
                // beside the company file and no WorkingDir left in m_dir are the other expected
                // traces of the repair.
                Assert.True(File.Exists(controller.m_DBCore.bCompanyFileName));
                Assert.Contains("company data", File.ReadAllText(controller.m_DBCore.bCompanyFileName));
                Assert.True(File.Exists(file + ".TLG"));
                Assert.False(Directory.Exists(Path.Combine(m_dir, "WorkingDir")));
            }
        }

        [Fact]
        public void WrongPasswordReturnsToTheLoginAndTheRightOneGoesOn()
        {
            string file = CompanyFile("#FDSTUB\nuser=Admin\npassword=secret");
            using (FDTScreen form = OpenOnFile(file))
            {
                // A refused password returns to a usable login: the same form accepts a second
                // attempt, and the diagnosis finishes on NoProblem.
                Assert.Equal(Screen.LoginWithMessage, LogIn(form, "Admin", "wrong"));
                Assert.Equal(Screen.NoProblem, LogIn(form, "Admin", "secret"));
            }
        }

        [Fact]
        public void GivingUpAfterWrongPasswordsEndsOnTheFailureScreen()
        {
            string file = CompanyFile("#FDSTUB\nuser=Admin\npassword=secret");
            using (FDTScreen form = OpenOnFile(file))
            {
                // Three warnings; the fourth refusal ends the diagnosis.
                for (int i = 0; i < 4; i++)
                    Assert.Equal(Screen.LoginWithMessage, LogIn(form, "Admin", "wrong"));
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                Stopwatch watch = Stopwatch.StartNew();
                // After the fourth refusal the controller moves on by itself; the loop pumps
                // messages without sleeping for up to 30 s until it leaves LoginWithMessage.
                while (controller.CurrentScreen == Screen.LoginWithMessage && watch.Elapsed.TotalSeconds < 30)
                    Application.DoEvents();
                Assert.Equal(Screen.FixFailed, controller.CurrentScreen);
            }
        }

        [Fact]
        public void UnrepairableFileEndsOnTheFailureScreen()
        {
            string file = CompanyFile("#FDSTUB\nissues_unfixed=1");
            using (FDTScreen form = OpenOnFile(file))
            {
                // An empty password still reaches FixFailed, and the file must still begin with
                // its header, so the failed repair did not replace it.
                Assert.Equal(Screen.FixFailed, LogIn(form, "Admin", ""));
                Assert.StartsWith("#FDSTUB", File.ReadAllText(file));
            }
        }
    }
}
