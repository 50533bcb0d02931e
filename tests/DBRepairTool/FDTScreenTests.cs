/*
 * Exercises the main window end to end: each test builds an FDTScreen, reads its private
 * Controller by reflection, and drives it either through the controller's methods or through the
 * buttons' private click handlers. Nothing runs a message loop here, so each step that should let
 * the form react calls Application.DoEvents, and WaitFor polls the controller's CurrentScreen
 * until the wanted screen appears. Each instance owns a temporary folder, made in the constructor
 * and deleted in Dispose after the working directory is put back. Get, Click, WaitFor and
 * ShowScreen are public static so the other test classes reuse them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBRepairTool;
using Xunit;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// The main window as Program starts it, driven through its controller.
    /// </summary>
    public class FDTScreenTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; the GUID in "N" format is 32 hex digits with no
        /// dashes, so repeated or parallel runs never share files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "fdtscreen-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction so Dispose can put it back if the code under test changed the
        /// current directory.
        /// </summary>
        private readonly string m_cwd = Directory.GetCurrentDirectory();

        public FDTScreenTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // Restored before the delete, because a current directory inside m_dir could stop the
            // recursive delete.
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        public static T Get<T>(object o, string name)
        {
            // Searches public and private instance fields of the object's runtime type; a
            // misspelled or static name leaves GetField with null so GetValue throws, and a wrong
            // T fails the cast.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Clicks a button through its handler, as the user's click reaches it, and lets the form
        /// handle what the click raised.
        /// </summary>
        public static void Click(FDTScreen form, string button)
        {
            // The handler is found by name, so "DiagnoseButton" resolves to DiagnoseButton_Click,
            // and the button itself is passed as sender, as a real click would pass it.
            typeof(FDTScreen).GetMethod(button + "_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { Get<Button>(form, button), EventArgs.Empty });
            // Handles the messages the handler posted before the caller asserts.
            Application.DoEvents();
        }

        /// <summary>
        /// Lets the form run until the controller is on the screen, then asserts it is.
        /// </summary>
        public static void WaitFor(Controller controller, Screen screen, int seconds = 60)
        {
            // Polls every 10 ms, pumping messages in between so work posted back to the UI thread
            // can move the controller on; stops after the given seconds, 60 by default.
            Stopwatch watch = Stopwatch.StartNew();
            while (controller.CurrentScreen != screen && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One last pump handles messages queued by the final screen change; on timeout the
            // assert reports the screen actually reached.
            Application.DoEvents();
            Assert.Equal(screen, controller.CurrentScreen);
        }

        public static FDTScreen ShowScreen()
        {
            // Show creates the handle and raises Load; the DoEvents after it lets queued startup
            // work finish before the caller reads the controller.
            FDTScreen form = new FDTScreen();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void StartsOnFileSelectAndMovesToLoginForAChosenFile()
        {
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                Assert.Equal(Screen.FileSelect, controller.CurrentScreen);
                Assert.NotNull(controller.m_DBCore);
                Assert.NotNull(controller.m_NWCore);
                Assert.NotNull(controller.m_qbProducts);
                Assert.StartsWith("Version ", Get<Label>(form, "VersionLabel").Text);

                // FileSelected is called directly instead of through the Browse dialog; the file
                // only has to exist, and its text is not a real company file.
                string file = Path.Combine(m_dir, "Company.qbw");
                File.WriteAllText(file, "company data");
                controller.FileSelected(file);
                Application.DoEvents();
                Assert.Equal(Screen.Login, controller.CurrentScreen);
                Assert.Equal(file, controller.CompanyFileFullPath);
            }
        }

        [Fact]
        public void StartsWithACutOffPolicyFile()
        {
            // The policy file as a broken download leaves it, in a data folder of this test's own.
            string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // On Unix, .NET resolves LocalApplicationData from XDG_DATA_HOME, so the folder built
            // below lands inside this test's m_dir.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_dir);
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Intuit", "ExtQBFDT");
                Directory.CreateDirectory(folder);
                // XML that stops mid-tag, so any parser reading it fails; the test only checks the
                // form still builds a controller and opens on FileSelect.
                File.WriteAllText(Path.Combine(folder, "SUMConfig.xml"), "<?xml version=\"1.0\"?><SUM><UR");
                // Built without ShowScreen so the controller can be checked before Show runs.
                using (FDTScreen form = new FDTScreen())
                {
                    Controller controller = Get<Controller>(form, "m_controller");
                    Assert.NotNull(controller);
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal(Screen.FileSelect, controller.CurrentScreen);
                }
            }
            finally
            {
                // Restored even when an assert fails; a null saved value removes the variable
                // again.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            }
        }

        [Fact]
        public void EmptySelectionShowsTheFormsError()
        {
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                // An empty combo box means no file is chosen, so Diagnose must show the form's
                // error instead of going to Login.
                Get<ComboBox>(form, "CompanyFileComboBox").Text = "";
                Click(form, "DiagnoseButton");
                Assert.Equal(Screen.FileSelectWithMessage, controller.CurrentScreen);
                Assert.True(Get<Label>(form, "FileSelectError").Visible);
            }
        }
    }
}
