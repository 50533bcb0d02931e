/*
 * Tests the readme launcher's installer class and its helper program. After install and commit,
 * the committed install must open ReadMe.txt beside the assembly through an xdg-open script placed
 * first on PATH. The helper client must connect to a named pipe server on this machine, and its
 * file-dialog helper must return Cancel when the picker is closed. The first test restores PATH
 * and the working directory and deletes its temporary folder in its finally block. Non-public
 * types and members are reached by reflection.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LaunchFileDrReadMe;
using Xunit;

namespace Tests.LaunchFileDrReadMe
{
    public class InstallerTests
    {
        [Fact]
        public void CommittedInstallOpensTheReadMeBesideTheProgram()
        {
            // The Guid in "N" format gives a folder that no other run shares.
            string dir = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
            string cwd = Directory.GetCurrentDirectory();
            string path = Environment.GetEnvironmentVariable("PATH");
            string program = typeof(Installer1).Assembly.Location;
            Directory.CreateDirectory(dir);
            try
            {
                // The desktop's opener stand-in: records what it is given.
                string record = Path.Combine(dir, "opened.txt");
                string opener = Path.Combine(dir, "xdg-open");
                File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> '" + record + "'\n");
                Process.Start("chmod", "+x " + opener).WaitForExit();
                Environment.SetEnvironmentVariable("PATH", dir + ":" + path);

                // What Mono's installutil does: install, then commit, raising the committed event itself.
                Installer1 installer = new Installer1 { Context = new InstallContext() };
                IDictionary state = new Hashtable();
                installer.Install(state);
                installer.Commit(state);
                typeof(Installer).GetMethod("OnCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(installer, new object[] { state });

                // The opener is a separate process, so the record is polled up to 100 times at 100
                // ms, about ten seconds.
                for (int i = 0; i < 100 && !File.Exists(record); i++)
                    System.Threading.Thread.Sleep(100);
                // The readme is expected in the folder of the installer's assembly.
                Assert.Equal(Path.Combine(Path.GetDirectoryName(program), "ReadMe.txt"), File.ReadAllText(record).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HelperClientConnectsToThePipeServerOnThisComputer()
        {
            // Passing true allows the non-public constructor of Program to be used.
            object client = Activator.CreateInstance(typeof(Installer1).Assembly.GetType("LaunchFileDrReadMe.Program"), true);
            // The server uses the pipe name that the client connects to.
            using (NamedPipeServerStream server = new NamedPipeServerStream("FDNamedPipeWR", PipeDirection.InOut))
            {
                // The wait for a connection begins asynchronously first, so the client finds a
                // listening server.
                IAsyncResult waiting = server.BeginWaitForConnection(null, null);
                client.GetType().GetMethod("ConnectToServer").Invoke(client, null);
                server.EndWaitForConnection(waiting);
                Assert.True(server.IsConnected);
                client.GetType().GetMethod("DissConnect").Invoke(client, null);
            }
        }

        [Fact]
        public void FirstFileDialogRequestShowsThePicker()
        {
            // Passing true allows the non-public constructor of Program to be used.
            object client = Activator.CreateInstance(typeof(Installer1).Assembly.GetType("LaunchFileDrReadMe.Program"), true);
            MethodInfo show = client.GetType().GetMethod("STAShowDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            // The result starts as OK, so Cancel at the end can only have come from the dialog
            // call.
            DialogResult result = DialogResult.OK;
            // Mono posts the UI calls of every later form through one control, made on the first
            // thread that makes a control: this one, not the dialog's, which ends.
            new Control().CreateControl();
            // A background thread does not keep the test process alive if the dialog never
            // returns; IntPtr.Zero is passed for the owner window.
            Thread request = new Thread(() => result = (DialogResult)show.Invoke(client, new object[] { new OpenFileDialog(), IntPtr.Zero })) { IsBackground = true };
            request.Start();

            // The user cancels the picker once it shows.
            Form picker = null;
            // Polls up to 100 times at 100 ms for a visible form, stopping early if the request
            // thread ends.
            for (int i = 0; i < 100 && picker == null && request.IsAlive; i++)
            {
                Thread.Sleep(100);
                picker = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
            }
            if (picker != null)
                picker.Invoke((MethodInvoker)picker.Close);
            // A join within ten seconds shows that the dialog call returned after the picker
            // closed.
            Assert.True(request.Join(10000));
            Assert.Equal(DialogResult.Cancel, result);
        }
    }
}
