/*
 * Drives the send-file path of the repair tool's form. A diagnosis of a file that cannot be
 * repaired reaches the failure screen, the customer details are filled in, and the file is copied
 * to the support receiver folder, whose path comes from a private static property of Controller.
 * The company file is more than 3 MB of seeded random bytes behind a header, and the copy is
 * compared with the original by SHA-256. One test lets the upload finish. The other holds the
 * upload at its first progress report until Cancel is pressed, then resumes and checks that
 * progress restarts from the bytes the receiver already holds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using DBRepairTool;
using Utilities;
using Xunit;
using static Tests.DBRepairTool.FDTScreenTests;
using Screen = DBRepairTool.Screen;

namespace Tests.DBRepairTool
{
    /// <summary>
    /// Sending the company file to the support receiver (the folder the program's settings name).
    /// </summary>
    public class UploadTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read once per test instance; the constructor creates the folder and Dispose deletes it
        /// with everything it received.
        /// </summary>
        private readonly string m_receiver = (string)typeof(Controller).GetProperty("SupportReceiverFolder", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        private readonly string m_file;

        public UploadTests()
        {
            Directory.CreateDirectory(m_dir);
            Directory.CreateDirectory(m_receiver);
            m_file = Path.Combine(m_dir, "Company.qbw");
            // A file the engine stand-in cannot repair, so the diagnosis ends on a failure screen.
            byte[] header = System.Text.Encoding.ASCII.GetBytes("#FDSTUB\nissues_unfixed=1\n\n");
            // The file is 3 × 1024 × 1024 + 12345 = 3158073 bytes.
            byte[] data = new byte[3 * 1024 * 1024 + 12345];
            // Seed 10 gives the same bytes on every run.
            new Random(10).NextBytes(data);
            // The header overwrites the first bytes, so the file still begins with the directive
            // lines.
            Array.Copy(header, data, header.Length);
            File.WriteAllBytes(m_file, data);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
            Directory.Delete(m_receiver, true);
        }

        /// <summary>
        /// Returns the SHA-256 digest as dash-separated hex from BitConverter, used to compare the
        /// sent and received bytes.
        /// </summary>
        private static string Hash(string file)
        {
            using (SHA256 sha = SHA256.Create())
            using (FileStream fs = File.OpenRead(file))
                return BitConverter.ToString(sha.ComputeHash(fs));
        }

        private static void Click(FDTScreen form, string button)
        {
            // Before calling the button's private Click handler by reflection, the test checks
            // that the button sits on this form and is visible, which means the screen offering it
            // is showing.
            Assert.Same(form, Get<Button>(form, button).FindForm());
            Assert.True(Get<Button>(form, button).Visible);
            typeof(FDTScreen).GetMethod(button + "_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Get<Button>(form, button), EventArgs.Empty });
        }

        /// <summary>
        /// A file diagnosis that ends on the failure screen, Send File there, the customer's
        /// details, then the upload to the end.
        /// </summary>
        private static Controller SendFile(FDTScreen form, string companyFile)
        {
            Controller controller = Get<Controller>(form, "m_controller");
            Get<RadioButton>(form, "FileDiagnosisOnly").Checked = true;
            controller.FileSelected(companyFile);
            Application.DoEvents();
            Get<TextBox>(form, "UserNameText").Text = "Admin";
            Click(form, "DiagnoseButton");
            // The diagnosis must end on the failure screen that offers the upload.
            FDTScreenTests.WaitFor(controller, Screen.FixFailedWithUpload);
            // This first click on UploadButton opens the customer details screen; the second
            // click, after the fields are filled, starts the transfer.
            Click(form, "UploadButton");
            Assert.Equal(Screen.CustomerInformation, controller.CurrentScreen);
            Get<TextBoxBase>(form, "FirstName").Text = "Ann";
            Get<TextBoxBase>(form, "LastName").Text = "Lee";
            Get<TextBoxBase>(form, "EmailID").Text = "ann@example.com";
            Get<TextBoxBase>(form, "PhoneNumber").Text = "5551234567";
            Get<TextBoxBase>(form, "CaseID").Text = "C-42";
            Click(form, "UploadButton");
            return controller;
        }

        [Fact]
        public void CustomerDetailsSendTheFileToTheReceiverUntilCompleted()
        {
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = SendFile(form, m_file);
                // The upload is reported as available right after it has been started.
                Assert.True(controller.isUploadAvailable());
                FDTScreenTests.WaitFor(controller, Screen.UploadCompleted);
                Application.DoEvents();

                // The receiver names the copy with the email address, an underscore, and the file
                // name.
                string received = Path.Combine(m_receiver, "ann@example.com_Company.qbw");
                Assert.Equal(Hash(m_file), Hash(received));
                // The customer details are written to a .txt file beside the copy.
                Assert.Contains("CaseID=C-42", File.ReadAllText(received + ".txt"));
                Assert.Equal("Thank you. Your file was sent to support.", Get<Label>(form, "FileUploadSuccessUserMsg").Text);
                Assert.Contains("ann@example.com", Get<RichTextBox>(form, "UploadMessage").Text);
                Assert.Equal("COMPLETE", controller.m_tracker.GetKeyValueFromSplunkDictionary("UploadState"));

                // While sending is offered, the run's tracking waits for the close.
                QBFDTracker.Initialize(new CloudLoggerFacade());
                // With sending offered, the run is logged only when CheckDataUpload runs on close,
                // so the log is cleared just before that call.
                string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "CLSEvents.log");
                File.Delete(log);
                controller.CheckDataUpload();
                Assert.Contains(File.ReadAllLines(log), l => l.Contains("FileName=" + m_file));
            }
        }

        [Fact]
        public void CancelledUploadResumesFromWhatTheReceiverHolds()
        {
            using (FDTScreen form = ShowScreen())
            {
                Controller controller = Get<Controller>(form, "m_controller");
                // The worker waits at the first chunk until Cancel was pressed, so the transfer is
                // cut short there.
                ManualResetEvent cancelled = new ManualResetEvent(false);
                // firstChunk records the first non-zero upload percentage; resumedAt records the
                // first "Uploading" percentage after the resume and stays -1 until one is seen.
                int firstChunk = 0, resumedAt = -1;
                bool resuming = false;
                controller.StatusMessageChangeEvent += delegate (object o, StatusMessageChangeEventArgs e)
                {
                    if (e.State != UpdateState.Upload)
                        return;
                    // The handler runs on the thread sending the file, so blocking here for up to
                    // 30 seconds stops further chunks until Cancel has been clicked.
                    if (firstChunk == 0 && e.ProgressPercent > 0)
                    {
                        firstChunk = e.ProgressPercent;
                        cancelled.WaitOne(30000);
                    }
                    else if (resuming && resumedAt < 0 && e.Message.StartsWith("Uploading"))
                        resumedAt = e.ProgressPercent;
                };
                SendFile(form, m_file);
                Stopwatch watch = Stopwatch.StartNew();
                // The UI is pumped until the first chunk has been reported.
                while (firstChunk == 0 && watch.Elapsed.TotalSeconds < 30)
                    Application.DoEvents();
                Assert.Equal(Screen.Upload, controller.CurrentScreen);
                // Cancel is clicked before the blocked thread is released, so the transfer sees
                // the cancellation when it continues.
                Click(form, "CancelBtn");
                cancelled.Set();
                FDTScreenTests.WaitFor(controller, Screen.ResumeUpload);

                string received = Path.Combine(m_receiver, "ann@example.com_Company.qbw");
                long held = new FileInfo(received).Length;
                // The receiver holds part of the file: at least one byte and fewer than all of
                // them.
                Assert.InRange(held, 1, new FileInfo(m_file).Length - 1);

                resuming = true;
                Click(form, "ResumeButton");
                FDTScreenTests.WaitFor(controller, Screen.UploadCompleted);
                // The resume reports held × 100 / length in whole percent; for example, 1048576
                // bytes held of 3158073 gives 104857600 / 3158073 = 33.
                Assert.Equal((int)(held * 100 / new FileInfo(m_file).Length), resumedAt);
                Assert.Equal(Hash(m_file), Hash(received));
            }
        }
    }
}
