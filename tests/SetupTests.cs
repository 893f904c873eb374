/*
 * Drives Install and Uninstall through the dialog and checks the files on disk, the status label,
 * the progress bar and how many message boxes appear. Each test runs in its own temporary folder,
 * and Dispose restores the working directory and XDG_CONFIG_HOME and then deletes the folder.
 * Targets gives the expected paths, and ClickClosingBoxes handles clicks that raise modal boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Auto_Numbering.Tests
{
    /// <summary>
    /// Install and Uninstall through the dialog's buttons, with the application-data folder and the
    /// working directory (where the tool folder lands under Mono) in a fresh temporary folder.
    /// </summary>
    public class SetupTests : IDisposable
    {
        private const string ToolFolder = @"C:\Fabrikam Tools\Auto_Numbering";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a new random folder and
        /// starts with nothing installed.
        /// </summary>
        private readonly string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string oldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// May be null; passing null back in Dispose removes the variable again.
        /// </summary>
        private readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SetupTests()
        {
            Directory.CreateDirectory(home);
            // Set before any form is created, so every ApplicationData lookup in the test resolves
            // inside the temporary folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
            Environment.CurrentDirectory = home;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            // Recursive, so everything the install wrote goes too.
            Directory.Delete(home, true);
        }

        // One file of each kind, in every folder that CopyFiles routes that kind to.
        private static IEnumerable<string> Targets()
        {
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Four versions times five files, plus two tool-folder files, gives 22 paths.
            foreach (string version in new[] { "2021", "2022", "2023", "2024" })
            {
                string root = appdata + @"\Autodesk\Revit\Addins\" + version;
                yield return Path.Combine(root, "N_F.addin");
                yield return Path.Combine(root + @"\Auto Numbering", "Newtonsoft.Json.dll");
                yield return Path.Combine(root + @"\Auto Numbering", "Numbering.dll");
                yield return Path.Combine(root + @"\Auto Numbering\Resources", "numbers.ico");
                yield return Path.Combine(root + @"\Auto Numbering\Resources", "x3.png");
            }
            yield return Path.Combine(ToolFolder, "credentials.json");
            yield return Path.Combine(ToolFolder, "Check Box.txt");
        }

        private static void Click(Form1 form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
        }

        // Clicks the button and closes every message box that it opens; returns how many opened.
        private static int ClickClosingBoxes(Form1 form, string button)
        {
            int boxes = 0;
            // This is the Windows Forms timer, so Tick runs on the UI thread that the click
            // blocks.
            using (var closer = new Timer { Interval = 100 })
            {
                // MessageBox.Show runs its own loop on this thread; the timer ticks inside it and
                // closes every box that opens.
                closer.Tick += (sender, e) =>
                {
                    // Any open form other than Form1 counts as a message box; ToList takes a
                    // snapshot because closing a form changes OpenForms while it is being
                    // iterated.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToList())
                    {
                        boxes++;
                        box.Close();
                    }
                };
                closer.Start();
                Click(form, button);
            }
            // Disposing the timer stops it, so later clicks are not affected.
            return boxes;
        }

        [Fact]
        public void InstallCopiesEachKindOfFileToItsFolders()
        {
            using (var form = new Form1())
            {
                form.Show();
                Click(form, "Start");

                // Passing the path as the message names the file that is missing.
                Assert.All(Targets(), file => Assert.True(File.Exists(file), file));
                // ".dll" is tested before ".json", so the library stays out of the tool folder.
                Assert.False(File.Exists(Path.Combine(ToolFolder, "Newtonsoft.Json.dll")));
                using (var embedded = new MemoryStream())
                {
                    // The installed library must match the embedded resource byte for byte.
                    typeof(Form1).Assembly.GetManifestResourceStream("Auto_Numbering.EmResources.Newtonsoft.Json.dll").CopyTo(embedded);
                    Assert.Equal(embedded.ToArray(), File.ReadAllBytes(Targets().First(file => file.EndsWith("Newtonsoft.Json.dll"))));
                }
                Assert.Equal(200, ((ProgressBar)form.Controls["progressBar"]).Value);
                Assert.Equal("Installation Successfully Completed", form.Controls["Installation_R"].Text);
                // After a successful install Start stays disabled; after a failure it is enabled
                // again.
                Assert.False(form.Controls["Start"].Enabled);
            }
        }

        [Fact]
        public void InstallWithALockedLibraryFailsAndCanRunAgain()
        {
            string locked = Targets().First(file => file.EndsWith("Newtonsoft.Json.dll"));
            // The folder must exist before FileStream can create the file inside it.
            Directory.CreateDirectory(Path.GetDirectoryName(locked));
            using (var form = new Form1())
            {
                form.Show();
                // A running host holds the library it loaded open.
                using (new FileStream(locked, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // FileShare.Read blocks other writers, so the install's write fails and
                    // exactly one box is expected.
                    Assert.Equal(1, ClickClosingBoxes(form, "Start"));
                }

                Assert.Equal("Installation Failed", form.Controls["Installation_R"].Text);
                Assert.True(form.Controls["Start"].Enabled);

                // The lock was released when the stream was disposed, so the second run overwrites
                // the file and succeeds.
                Click(form, "Start");
                Assert.All(Targets(), file => Assert.True(File.Exists(file), file));
                Assert.Equal("Installation Successfully Completed", form.Controls["Installation_R"].Text);
            }
        }

        [Fact]
        public void UninstallRemovesWhatInstallCopied()
        {
            using (var form = new Form1())
            {
                form.Show();
                Click(form, "Start");
                // Uninstall runs straight after a full install, so every target exists before
                // removal.
                Click(form, "uninstall");

                // File.Exists serves as the predicate, so the test fails if any target is left.
                Assert.DoesNotContain(Targets(), File.Exists);
                // Nothing staged, the key files included, stays behind.
                Assert.Empty(Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FABRIKAM")));
                Assert.Equal("Uninstallation Successfully Completed", form.Controls["Installation_R"].Text);
            }
        }

        [Fact]
        public void UninstallWithNothingInstalledWarnsOnce()
        {
            using (var form = new Form1())
            {
                form.Show();

                // Even with nothing to remove, one warning box appears and the label still reports
                // success.
                Assert.Equal(1, ClickClosingBoxes(form, "uninstall"));
                Assert.Equal("Uninstallation Successfully Completed", form.Controls["Installation_R"].Text);
            }
        }
    }
}
