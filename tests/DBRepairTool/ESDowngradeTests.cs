/*
 * Drives the enterprise downgrade through FDTScreen and its Controller, using the FDTScreenTests
 * helpers to set controls, click and wait for screens. Before each test, a python
 * account-validation script is started on the port named by this assembly's configuration for
 * ServiceProvider and is told to accept only Code. The constructor waits until the script prints
 * its address, and Dispose stops it, restores the working directory and deletes the temp folder.
 * The full path goes Advanced, the downgrade choice, login, e-mail and code, confirmation and then
 * a result screen; other tests enter partway or stop the service first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DBRepairTool;
using Utilities;
using Xunit;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// The enterprise downgrade through the form and its controller, against the account-validation
    /// stand-in (accepting one code) and the engine stand-in.
    /// </summary>
    public class ESDowngradeTests : IDisposable
    {
        /// <summary>
        /// Passed to the validation script as the only code it accepts; any other code is refused.
        /// </summary>
        private const string Code = "482913";
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "esdowngrade-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dispose puts this back, so a test that changes the current directory does not affect the
        /// next one.
        /// </summary>
        private readonly string m_cwd = Directory.GetCurrentDirectory();
        private readonly Process m_service;

        public ESDowngradeTests()
        {
            Directory.CreateDirectory(m_dir);
            // The stand-in listens where this test assembly's configuration points ServiceProvider.
            string url = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Descendants("add")
                .First(a => (string)a.Attribute("key") == ServiceProvider.ENDPOINT_URL_SENDOTP_SETTING).Attribute("value").Value;
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accountvalidation.py");
            // The arguments are the script path (quoted so that spaces survive), the port taken
            // from the configured URL, and the accepted code. Redirecting output requires
            // UseShellExecute to be false.
            m_service = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} {2}", script, new Uri(url).Port, Code))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // It prints its address once it listens.
            m_service.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // One test kills the service itself, and Kill on a process that has already exited
            // throws, hence the check. WaitForExit makes sure the process is gone before the
            // folder is deleted and the next test starts its own service.
            if (!m_service.HasExited)
                m_service.Kill();
            m_service.WaitForExit();
            Directory.SetCurrentDirectory(m_cwd);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Advanced, the admin login of the file, then the e-mail and code.
        /// </summary>
        private static void LoginAndEnter(FDTScreen form, Controller controller, string file, string code)
        {
            // Setting the path directly skips choosing the file on the form.
            controller.CompanyFileFullPath = file;
            controller.NotifyUserAction(UserAction.AdvancedFix);
            FDTScreenTests.Get<RadioButton>(form, "ESDowngradeButton").Checked = true;
            // DiagnoseButton serves as the form's "next" button on every step here: choice, login,
            // code and confirmation.
            FDTScreenTests.Click(form, "DiagnoseButton");
            Assert.Equal(Screen.Login, controller.CurrentScreen);
            FDTScreenTests.Get<TextBox>(form, "UserNameText").Text = "Admin";
            FDTScreenTests.Get<TextBox>(form, "PasswordText").Text = "secret";
            FDTScreenTests.Click(form, "DiagnoseButton");
            // Login runs while the form stays responsive, so the test polls the controller until
            // the downgrade screen appears or the limit of 30 passes.
            FDTScreenTests.WaitFor(controller, Screen.ESDowngradeScreen, 30);
            EnterEmailAndCode(form, code);
        }

        /// <summary>
        /// The owner's e-mail and the one-time code, entered on the downgrade screen and sent.
        /// </summary>
        private static void EnterEmailAndCode(FDTScreen form, string code)
        {
            FDTScreenTests.Get<TextBox>(form, "ESDowngradeStartingEmailText").Text = "owner@example.com";
            FDTScreenTests.Get<TextBox>(form, "ESDowngradeStartingOTPText").Text = code;
            FDTScreenTests.Click(form, "DiagnoseButton");
        }

        private string CompanyFile(string flavour)
        {
            string file = Path.Combine(m_dir, "Company.qbw");
            // An empty flavour adds no line, which gives an ordinary file. "flavour=bel_stratum"
            // is what these tests treat as an enterprise file.
            File.WriteAllText(file, "#FDSTUB\n" + flavour + "user=Admin\npassword=secret\n\ncompany data\n");
            return file;
        }

        [Fact]
        public void AcceptedCodeConvertsAnEnterpriseFile()
        {
            string file = CompanyFile("flavour=bel_stratum\n");
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                LoginAndEnter(form, controller, file, Code);
                FDTScreenTests.WaitFor(controller, Screen.ESDowngradeConfirmationScreen, 30);
                FDTScreenTests.Click(form, "DiagnoseButton");
                FDTScreenTests.WaitFor(controller, Screen.ESDowngradeSuccessScreen, 30);
                Assert.Equal(DBCompanyDowngradeResult.DowngradeSuccess, controller.ESDowngradeResult);
                // A successful downgrade removes the flavour line from the file.
                Assert.DoesNotContain("flavour=", File.ReadAllText(file));
            }
        }

        [Fact]
        public void RefusedCodeShowsTheFormsError()
        {
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                // Opens the downgrade screen directly, with no login and no company file, because
                // only the code check is under test.
                controller.NotifyUserAction(UserAction.DoESDowngradeOperation);
                // "111111" differs from Code, so the service refuses it. The controller stays on
                // the downgrade screen with the invalid-code error, shows "Invalid OTP" and clears
                // the code box for another try.
                EnterEmailAndCode(form, "111111");
                FDTScreenTests.WaitFor(controller, Screen.ESDowngradeScreen, 30);
                Assert.Equal(ServiceProvider.ESDOWNGRADE_OTP_INVALID, controller.ESDowngradeEmailOTPServiceValidationErrorCode);
                Assert.Equal("Invalid OTP", FDTScreenTests.Get<Label>(form, "ESDowngradeOTPError").Text);
                Assert.Equal("", FDTScreenTests.Get<TextBox>(form, "ESDowngradeStartingOTPText").Text);
            }
        }

        [Fact]
        public void ServiceThatDoesNotAnswerEndsOnTheFailureWithTheBadRequestCode()
        {
            // The service is stopped before the form exists, so the request gets no answer. The
            // test expects that to end on the failure screen with the bad-request code.
            m_service.Kill();
            m_service.WaitForExit();
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                controller.NotifyUserAction(UserAction.DoESDowngradeOperation);
                EnterEmailAndCode(form, Code);
                FDTScreenTests.WaitFor(controller, Screen.ESDowngradeFailureScreen, 30);
                Assert.Equal(ServiceProvider.ESDOWNGRADEE_HTTP_BAD_REQUEST, controller.ESDowngradeEmailOTPServiceValidationErrorCode);
            }
        }

        [Fact]
        public void FileThatIsNotEnterpriseEndsOnTheInvalidFileFailure()
        {
            // No flavour line: the confirmation is still reached, but the operation ends with
            // DowngradeFailedInvalidFile and a message that contains "invalid".
            string file = CompanyFile("");
            using (FDTScreen form = FDTScreenTests.ShowScreen())
            {
                Controller controller = FDTScreenTests.Get<Controller>(form, "m_controller");
                LoginAndEnter(form, controller, file, Code);
                FDTScreenTests.WaitFor(controller, Screen.ESDowngradeConfirmationScreen, 30);
                FDTScreenTests.Click(form, "DiagnoseButton");
                FDTScreenTests.WaitFor(controller, Screen.ESDowngradeOperationFailedScreen, 30);
                Assert.Equal(DBCompanyDowngradeResult.DowngradeFailedInvalidFile, controller.ESDowngradeResult);
                Assert.Contains("invalid", FDTScreenTests.Get<RichTextBox>(form, "ESDowngradeGeneralMsgRichTextBox2").Text);
            }
        }
    }
}
