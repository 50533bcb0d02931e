/*
 * Checks the repair tool's upgrade path against versions seeded in the registry, and checks that
 * the version list's owner-draw handler copes with no selection. The constructor and Dispose both
 * delete the products key, so each test starts with no installed versions and leaves none behind.
 * Install copies an executable from the stubs folder into a folder per version and records its
 * name and path under the products key. The upgrade test then drives the form by setting controls,
 * invoking button handlers and pumping the event loop, and it checks which installed program was
 * launched with the company file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DBRepairTool;
using Microsoft.Win32;
using Tests.Utilities;
using Xunit;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// A company file older than the installed versions, upgraded and opened in a chosen version.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives each test instance a folder of its own; Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid().ToString("N"));
        private readonly string m_cwd = Directory.GetCurrentDirectory();

        public UpgradeTests()
        {
            Directory.CreateDirectory(m_dir);
            // Clears entries left by any earlier test; passing false means a key that does not
            // exist is not an error.
            Registry.LocalMachine.DeleteSubKeyTree(QBProductsTests.ProductsKey, false);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(QBProductsTests.ProductsKey, false);
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Installs a version: the program stand-in of stubs/ copied into its own folder, and the
        /// registry entry naming it.
        /// </summary>
        private string Install(string version, string sku, string name)
        {
            // Climbs from the test binary folder towards the root until a folder holds
            // stubs/InstalledVersion/program. TrimEnd('/') is needed because GetDirectoryName of a
            // path ending in '/' returns the same folder rather than its parent.
            string stub = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(stub, "stubs", "InstalledVersion", "program")))
                stub = Path.GetDirectoryName(stub.TrimEnd('/'));
            // Each version gets a subfolder named after it, so two installs do not overwrite each
            // other's program.
            string program = Path.Combine(m_dir, version, "program");
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            File.Copy(Path.Combine(stub, "stubs", "InstalledVersion", "program"), program);
            // The key path is products\version\sku; Product is the name shown in the version list
            // and Path is the program to launch.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(QBProductsTests.ProductsKey + "\\" + version + "\\" + sku))
            {
                key.SetValue("Product", name);
                key.SetValue("Path", program);
            }
            // The path is returned so the test can look for program.opened beside it.
            return program;
        }

        [Fact]
        public void VersionListDrawsWithNoItemSelected()
        {
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            using (Bitmap bitmap = new Bitmap(100, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                ComboBox versions = FDTScreenTests.Get<ComboBox>(form, "MulitiQBComboBox");
                // Index -1 is how WinForms asks for a draw with no item; the test passes if the
                // handler does not throw.
                typeof(FDTScreen).GetMethod("comboBox2_DrawItem", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { versions, new DrawItemEventArgs(graphics, versions.Font, new Rectangle(0, 0, 100, 20), -1, DrawItemState.None) });
            }
        }

        [Fact]
        public void OlderFileIsUpgradedAndOpenedInTheChosenVersion()
        {
            string newer = Install("34.0", "pro", "Pro 2024");
            string older = Install("33.0", "accountant", "Accountant 2023");
            string file = Path.Combine(m_dir, "Company.qbw");
            // The header lines before the blank line mark the file as older and set the login that
            // the diagnosis accepts, Admin with password secret.
            File.WriteAllText(file, "#FDSTUB\nolder2010=1\nuser=Admin\npassword=secret\n\ncompany data");

            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                bool closed = false;
                // CloseAppEvent is a private field; the test replaces it with a delegate so it can
                // record that the tool asked to close.
                typeof(Controller).GetField("CloseAppEvent", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, (CloseApplicationEventHandler)delegate { closed = true; });
                FDTScreenTests.Get<RadioButton>(form, "FileDiagnosisOnly").Checked = true;
                controller.FileSelected(file);
                Application.DoEvents();
                FDTScreenTests.Get<TextBox>(form, "UserNameText").Text = "Admin";
                FDTScreenTests.Get<TextBox>(form, "PasswordText").Text = "secret";
                // An older file leads to the upgrade screen with autoUpgradeFlag set, and does not
                // start a diagnosis.
                FDTScreenTests.Click(form, "DiagnoseButton");
                Assert.Equal(Screen.QBUpgradeScreen, controller.CurrentScreen);
                Assert.True(controller.autoUpgradeFlag);

                // This second click confirms the upgrade; the rest runs asynchronously, so the
                // loop below pumps events for up to 60 seconds.
                FDTScreenTests.Click(form, "DiagnoseButton");
                Stopwatch wait = Stopwatch.StartNew();
                // A WinForms Timer ticks on the UI thread during DoEvents, so every 500 ms it can
                // close any form other than the main one.
                using (Timer dialogs = new Timer { Interval = 500 })
                {
                    // A refused login shows a modal warning: closed, so that the test fails instead of waiting.
                    dialogs.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(o => o != form).ToArray()) f.Close(); };
                    dialogs.Start();
                    while (controller.CurrentScreen != Screen.QBFDUpgradeResultScreen && wait.Elapsed.TotalSeconds < 60)
                        Application.DoEvents();
                }
                Assert.Equal(Screen.QBFDUpgradeResultScreen, controller.CurrentScreen);
                ComboBox versions = FDTScreenTests.Get<ComboBox>(form, "MulitiQBComboBox");
                // Both installed versions are listed by their Product names, in this order.
                Assert.Equal(new object[] { "Pro 2024", "Accountant 2023" }, versions.Items.Cast<object>());

                versions.SelectedItem = "Accountant 2023";
                FDTScreenTests.Click(form, "DiagnoseButton");
                // Opening the file in the chosen version asks the tool to close.
                Assert.True(closed);
                // The launched program writes program.opened with its argument; the stopwatch is
                // the same one, so this wait runs until 70 seconds in total.
                while (!File.Exists(older + ".opened") && wait.Elapsed.TotalSeconds < 70)
                    Application.DoEvents();
                // Only the chosen version received the company file path, followed by a newline.
                Assert.Equal(file + "\n", File.ReadAllText(older + ".opened"));
                Assert.False(File.Exists(newer + ".opened"));
            }
        }
    }
}
