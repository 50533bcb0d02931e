/*
 * Drives the repair tool's form and its non-public static helpers through reflection to check four
 * things: the Ctrl+B hot key, the single tracking event logged for a diagnosis run, the handler
 * for a finished installer download, and how the version page sets the merge stage. Each test
 * instance gets its own temporary folder. The constructor creates that folder, and Dispose
 * restores PATH and the working directory, resets the static merge flag to release, and deletes
 * the folder. Tests that wait on another process or on the form poll in bounded loops, so a
 * failure ends with a failed assertion and does not hang.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DBRepairTool;
using Utilities;
using Xunit;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// Hot keys, the tracking of a run, and the merge stage read from the version page at start.
    /// </summary>
    public class SupportTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits without dashes, so each test instance gets a
        /// folder of its own, which Dispose deletes recursively.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "support-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// PATH and the working directory are captured at construction so Dispose can put them back
        /// after a test prepends to PATH or moves the working directory.
        /// </summary>
        private readonly string m_cwd = Directory.GetCurrentDirectory();
        private readonly string m_path = Environment.GetEnvironmentVariable("PATH");

        public SupportTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", m_path);
            // The flag is reset to release rather than to a saved value, and the version-page test
            // leaves it changed.
            CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;
            Directory.SetCurrentDirectory(m_cwd);
            // The folder is deleted last, after the working directory has moved off it, because
            // the version-page test makes this folder current.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Writes Company.qbw into the test folder and returns its path, overwriting it if an
        /// earlier call made it.
        /// </summary>
        private string CompanyFile()
        {
            string file = Path.Combine(m_dir, "Company.qbw");
            File.WriteAllText(file, "company data");
            return file;
        }

        [Fact]
        public void BackupFolderHotKeyOpensTheFolderOfTheBackups()
        {
            // The desktop's opener stand-in: records what it is given.
            string record = Path.Combine(m_dir, "opened.txt");
            string opener = Path.Combine(m_dir, "xdg-open");
            // The script appends its first argument to the record file, so the test can read back
            // the path the form handed to xdg-open.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> '" + record + "'\n");
            // A newly written file has no execute bit, so it could not be run from PATH without
            // chmod; WaitForExit makes sure the bit is set before the script can be looked up.
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            // The folder is prepended with the ':' separator, so this script is found before any
            // other xdg-open.
            Environment.SetEnvironmentVariable("PATH", m_dir + ":" + m_path);
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                string file = CompanyFile();
                // A company file is selected first so the hot key acts on it; DoEvents runs the UI
                // work that the selection queued.
                controller.FileSelected(file);
                Application.DoEvents();

                Message msg = new Message();
                // ProcessCmdKey is protected, so it is invoked by reflection with an empty Message
                // and Ctrl+B, the pair the form receives for that key press.
                typeof(FDTScreen).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { msg, Keys.Control | Keys.B });

                // The opener runs as a separate process, so the record is polled up to 100 times
                // at 100 ms, about ten seconds, before it is read.
                for (int i = 0; i < 100 && !File.Exists(record); i++)
                    System.Threading.Thread.Sleep(100);
                // The expected path is the BackupFile folder next to the company file, which here
                // is inside the test folder.
                Assert.Equal(Path.Combine(m_dir, "BackupFile"), File.ReadAllText(record).Trim());
            }
        }

        [Fact]
        public void TrackingOfARunReachesTheLogOnce()
        {
            // The tracker writes its events to Config/CLSEvents.log under the test binary folder;
            // the old log is deleted so only this run's lines are counted.
            QBFDTracker.Initialize(new CloudLoggerFacade());
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "CLSEvents.log");
            File.Delete(log);
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                // These settings give a file-only diagnosis on the local host, without the network
                // check.
                controller.FileDiagnosis = true;
                controller.m_bOptionFileAndNetwork = false;
                controller.NotifyUserAction(UserAction.LocalHostNDT, false);
                string file = CompanyFile();
                controller.FileSelected(file);
                Application.DoEvents();
                // Marking the care agent as used is what the final assertion finds as CareAgent=1
                // in the logged event.
                controller.NotifyUserAction(UserAction.CareAgentUsed);
                controller.NotifyUserAction(UserAction.Login, new LoginInfo("Admin", ""));
                // The run finishes asynchronously, so events are pumped every 50 ms for up to 600
                // rounds, about 30 seconds, until the NoProblem screen shows.
                for (int i = 0; i < 600 && controller.CurrentScreen != Screen.NoProblem; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(Screen.NoProblem, controller.CurrentScreen);
                // Exactly one line for this file is expected once the run has ended.
                Assert.Single(File.ReadAllLines(log), l => l.Contains("FileName=" + file));
                // What closing the window does.
                controller.CheckDataUpload();

                // The log is read again after CheckDataUpload to prove that the close path does
                // not log the same run a second time.
                string[] runEvents = File.ReadAllLines(log).Where(l => l.Contains("FileName=" + file)).ToArray();
                Assert.Single(runEvents);
                Assert.Contains("CareAgent=1", runEvents[0]);
                // The logged Result must equal the value the tracker still holds.
                Assert.Contains("Result=" + controller.m_tracker.Result, runEvents[0]);
            }
        }

        [Fact]
        public void EndOfTheInstallerDownloadStartsOnlyAnArrivedInstallerAndEndsTheWait()
        {
            // Program is reached by reflection: its download-completed handler, the completion
            // flag that a wait loop watches, and the installer path are all private statics.
            Type program = typeof(FDTScreen).Assembly.GetType("DBRepairTool.Program");
            BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            MethodInfo completed = program.GetMethod("Completed", statics);
            FieldInfo done = program.GetField("downloadCompleted", statics);
            string installer = Path.Combine(m_dir, "QBFileDoctor.exe");
            string record = Path.Combine(m_dir, "started.txt");
            // The handler is pointed at a path in the test folder where no file exists yet.
            program.GetField("downloadFileDiagSetupFilePath", statics).SetValue(null, installer);
            try
            {
                // Downloaded, but gone before it starts.
                completed.Invoke(null, new object[] { null, new AsyncCompletedEventArgs(null, false, null) });
                // Even with the downloaded file absent, the handler must set the flag so that the
                // wait ends.
                Assert.True((bool)done.GetValue(null));

                // The flag is cleared so the second call is seen to set it again.
                done.SetValue(null, false);
                // An executable script now sits at the installer path; if it were started it would
                // create started.txt.
                File.WriteAllText(installer, "#!/bin/sh\necho started > '" + record + "'\n");
                System.Diagnostics.Process.Start("chmod", "+x " + installer).WaitForExit();
                // These event args carry an error, which marks the download as failed, yet the
                // flag must still be set.
                completed.Invoke(null, new object[] { null, new AsyncCompletedEventArgs(new System.Net.WebException("connection reset"), false, null) });
                Assert.True((bool)done.GetValue(null));
                // Two seconds give a started process time to write its record; the file must stay
                // absent because a failed download starts nothing.
                System.Threading.Thread.Sleep(2000);
                Assert.False(File.Exists(record));
            }
            finally
            {
                // The static flag is cleared whatever the outcome, so later tests do not see a
                // finished download.
                done.SetValue(null, false);
            }
        }

        [Fact]
        public void VersionPageInTheWorkingFolderSetsTheMergeStage()
        {
            // Mono's WebBrowser has no engine to parse a page with (its Document stays null), so
            // there every page falls back to release.
            bool parses;
            // This probes whether the platform's WebBrowser parses HTML: Document is non-null only
            // if it does, and the expected stage for the first page depends on that.
            using (WebBrowser browser = new WebBrowser())
            {
                browser.DocumentText = "<p></p>";
                parses = browser.Document != null;
            }
            // The version page is looked up in the working folder, so the test folder is made
            // current; Dispose moves back before deleting it.
            Directory.SetCurrentDirectory(m_dir);
            // ReadProperty is not public, so it is created, and its method found, by reflection.
            object readProperty = Activator.CreateInstance(typeof(FDTScreen).Assembly.GetType("DBRepairTool.ReadProperty"));
            MethodInfo read = readProperty.GetType().GetMethod("readattributefile");

            File.WriteAllText(Path.Combine(m_dir, "QBFDTVersion.html"), "<html><body><a id=\"qbfdtversion\" stage=\"preview\"></a></body></html>");
            // The flag is first set to a value that neither outcome uses, so the assertion proves
            // readattributefile wrote it.
            CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.ADR_TLG_DONT_MERGE;
            read.Invoke(readProperty, null);
            // The result is preview when the page parses and release otherwise.
            Assert.Equal(parses ? CmdArguments.MergeAdrTlgStage.preview : CmdArguments.MergeAdrTlgStage.release, CmdArguments.mergeAdrTlgFlag);

            // A stage value other than preview must also give release.
            File.WriteAllText(Path.Combine(m_dir, "QBFDTVersion.html"), "<html><body><a id=\"qbfdtversion\" stage=\"final\"></a></body></html>");
            CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.ADR_TLG_DONT_MERGE;
            read.Invoke(readProperty, null);
            Assert.Equal(CmdArguments.MergeAdrTlgStage.release, CmdArguments.mergeAdrTlgFlag);
        }
    }
}
