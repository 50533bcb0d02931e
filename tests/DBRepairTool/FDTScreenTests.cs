using System;
using System.IO;
using System.Reflection;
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
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "fdtscreen-" + Guid.NewGuid().ToString("N"));
        private readonly string m_cwd = Directory.GetCurrentDirectory();

        public FDTScreenTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static FDTScreen ShowScreen()
        {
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

                string file = Path.Combine(m_dir, "Company.qbw");
                File.WriteAllText(file, "company data");
                controller.FileSelected(file);
                Application.DoEvents();
                Assert.Equal(Screen.Login, controller.CurrentScreen);
                Assert.Equal(file, controller.CompanyFileFullPath);
            }
        }

        [Fact]
        public void EmptySelectionShowsTheFormsError()
        {
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                Get<ComboBox>(form, "CompanyFileComboBox").Text = "";
                Button diagnose = Get<Button>(form, "DiagnoseButton");
                typeof(FDTScreen).GetMethod("DiagnoseButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { diagnose, EventArgs.Empty });
                Application.DoEvents();
                Assert.Equal(Screen.FileSelectWithMessage, controller.CurrentScreen);
                Assert.True(Get<Label>(form, "FileSelectError").Visible);
            }
        }
    }
}
