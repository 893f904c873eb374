/*
 * Installs and uninstalls an add-in by unpacking files embedded in this assembly and then copying
 * them into, or deleting them from, a fixed set of folders. Both buttons run the same first step
 * on the UI thread: each listed manifest resource is written to a staging folder under
 * ApplicationData, FindFile confirms the copy, and its path is collected. CopyFiles or DeleteFiles
 * then builds the target folder list, creates any missing folder, sorts the folders into four
 * groups by substring, and routes each staged file to one group by its extension. The progress bar
 * spans 0 to 200, but only the second half advances, and the status label reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Auto_Numbering
{
    /// <summary>
    /// Single-window setup dialog whose Install and Uninstall handlers do all their file work
    /// synchronously, so the window does not respond until a handler returns.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            // Must run before any handler, because every handler reads or writes the controls it
            // creates.
            InitializeComponent();
        }

        /// <summary>
        /// The whole install runs on the UI thread, from start to end.
        /// </summary>
        private void Start_Click(object sender, EventArgs e)
        {
            // The bar is never updated during extraction, so it jumps from 0 straight to just
            // above 100 when the first staged file is copied.
            progressBar.Maximum = 200;

            // Resetting lets a second click after a failed attempt start the bar from empty again.
            progressBar.Value = 0;

            // Each entry must match a manifest resource name exactly, and list order sets
            // processing order. uninstall_Click keeps its own copy of this list and deletes only
            // the names in that copy, so a name added here must be added there as well.
            string[] resourceNames = new string[]
                {
                "Auto_Numbering.EmResources.Google.Api.Gax.dll",
                "Auto_Numbering.EmResources.Google.Api.Gax.Rest.dll",
                "Auto_Numbering.EmResources.Google.Apis.Auth.dll",
                "Auto_Numbering.EmResources.Google.Apis.Core.dll",
                "Auto_Numbering.EmResources.Google.Apis.dll",
                "Auto_Numbering.EmResources.Google.Apis.Docs.v1.dll",
                "Auto_Numbering.EmResources.Google.Apis.Oauth2.v2.dll",
                "Auto_Numbering.EmResources.Google.Apis.Sheets.v4.dll",
                "Auto_Numbering.EmResources.Google.Apis.Storage.v1.dll",
                "Auto_Numbering.EmResources.Google.Apis.Vision.v1.dll",
                "Auto_Numbering.EmResources.Google.Cloud.Storage.V1.dll",
                "Auto_Numbering.EmResources.HtmlAgilityPack.dll",
                "Auto_Numbering.EmResources.Microsoft.Bcl.AsyncInterfaces.dll",
                "Auto_Numbering.EmResources.Microsoft.Extensions.DependencyInjection.Abstractions.dll",
                "Auto_Numbering.EmResources.Newtonsoft.Json.dll",
                "Auto_Numbering.EmResources.Numbering.dll",
                "Auto_Numbering.EmResources.System.CodeDom.dll",
                "Auto_Numbering.EmResources.System.Runtime.CompilerServices.Unsafe.dll",
                "Auto_Numbering.EmResources.System.ServiceModel.Syndication.dll",
                "Auto_Numbering.EmResources.System.Threading.Tasks.Extensions.dll",
                "Auto_Numbering.EmResources.System.ValueTuple.dll",

                "Auto_Numbering.EmResources.N_F.addin",
                "Auto_Numbering.EmResources.Untitled-video-Made-with-Clipchamp-_3_1.gif",
                "Auto_Numbering.EmResources.x3.png",
                "Auto_Numbering.EmResources.icons8-linkedin-100.png",
                "Auto_Numbering.EmResources.numbers.ico",

                "Auto_Numbering.EmResources.API_Service_Key.json",
                "Auto_Numbering.EmResources.Check Box.txt",
                "Auto_Numbering.EmResources.credentials.json"
                };

            // Holds the full staging paths of the extracted files that FindFile located; only
            // these are routed by CopyFiles.
            List<string> stagedFiles = new List<string>();

            // Get the desired directory path
            string outputDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"FABRIKAM");
            // Has no effect when the folder already exists, and must come before extraction
            // because FileStream does not create missing folders.
            Directory.CreateDirectory(outputDirectory);

            foreach (string resourceName in resourceNames)
            {
                // Get the file name from the resource name
                string name = Path.GetFileName(resourceName).Replace("Auto_Numbering.EmResources.", "");

                // Combine the directory path and the file name
                string outputPath = Path.Combine(outputDirectory, name);

                // Extract the resource to the output path
                ExtractResource(resourceName, outputPath);

                // If ExtractResource found no such resource it writes nothing, so this lookup
                // succeeds only when a copy from an earlier run is still in the staging folder,
                // and that older copy is staged instead.
                string foundFilePath = FindFile(outputDirectory, name);
                if (foundFilePath != null)
                {
                    stagedFiles.Add(foundFilePath);
                }
                else
                {
                    // The loop continues after this message, so one missing resource does not stop
                    // the others from being staged.
                    MessageBox.Show("File not found: " + name);
                }
            }

            // A file that could not be copied keeps Install enabled for another try.
            if (!CopyFiles(stagedFiles))
            {
                Installation_R.Text = "Installation Failed";
                return;
            }

            // Disabling the button only after a full success blocks a repeat install in this
            // session; Uninstall stays available.
            Start.Enabled = false;
            Installation_R.Text = "Installation Successfully Completed";
        }

        // Extracting an embedded file into the staging area
        private static void ExtractResource(string resourceName, string outputPath)
        {
            // This is the assembly holding this code, and therefore the one the resources in the
            // list are embedded in.
            Assembly assembly = Assembly.GetExecutingAssembly();

            // GetManifestResourceStream returns null for an unknown name instead of throwing,
            // which is why the null check follows; the using block disposes the stream either way.
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                if (resourceStream == null)
                {
                    // Returning here creates no file, so the caller's FindFile reports the name as
                    // missing unless an older copy already exists.
                    MessageBox.Show("Resource not found.\n" + resourceName);
                    return;
                }

                // Get the directory and filename separately
                string resourceDirectory = Path.GetDirectoryName(outputPath);
                // Rebuilds the same short name the caller computed, e.g.
                // "Auto_Numbering.EmResources.x3.png" becomes "x3.png", so for this program's
                // callers resourcePath equals outputPath.
                string resourceFile = resourceName.Replace("Auto_Numbering.EmResources.", "");
                string resourcePath = Path.Combine(resourceDirectory, resourceFile);

                // Combine the directory and filename in the desired format
                using (FileStream fileStream = new FileStream(resourcePath, FileMode.Create, FileAccess.Write))
                {
                    // FileMode.Create truncates any existing file first, so a rerun replaces the
                    // staged copy rather than appending to it.
                    resourceStream.CopyTo(fileStream);
                }
            }
        }

        // Get the staged files from the appdata folder and copy them to their folders; false when a copy failed
        private bool CopyFiles(List<string> stagedFiles)
        {
            // App data path
            string appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Four destination groups filled from the paths array below: the fixed folder on drive
            // C, the per-year add-in folders, their Auto Numbering subfolders, and the Resources
            // folders beneath those.
            List<string> mainPath = new List<string>();
            List<string> resourcesPath = new List<string>();
            List<string> addinPath = new List<string>();
            List<string> autoNumberingPath = new List<string>();

            // Paths
            string[] paths =
            {
                @"C:\Fabrikam Tools\Auto_Numbering",

                appdataPath + @"\Autodesk\Revit\Addins\2021",
                appdataPath + @"\Autodesk\Revit\Addins\2022",
                appdataPath + @"\Autodesk\Revit\Addins\2023",
                appdataPath + @"\Autodesk\Revit\Addins\2024",

                appdataPath + @"\Autodesk\Revit\Addins\2021\Auto Numbering",
                appdataPath + @"\Autodesk\Revit\Addins\2022\Auto Numbering",
                appdataPath + @"\Autodesk\Revit\Addins\2023\Auto Numbering",
                appdataPath + @"\Autodesk\Revit\Addins\2024\Auto Numbering",

                appdataPath + @"\Autodesk\Revit\Addins\2021\Auto Numbering\Resources",
                appdataPath + @"\Autodesk\Revit\Addins\2022\Auto Numbering\Resources",
                appdataPath + @"\Autodesk\Revit\Addins\2023\Auto Numbering\Resources",
                appdataPath + @"\Autodesk\Revit\Addins\2024\Auto Numbering\Resources"
                };

            // If directory don't exit, create it.
            foreach (string path in paths)
            {
                // The try covers one folder at a time; if creating it fails, the message is shown
                // and the folder joins no group, so nothing is copied there, and the returned flag
                // is not changed by that failure.
                try
                {
                    if (!Directory.Exists(path))
                    {
                        // CreateDirectory also creates any missing parents, so a Resources path
                        // works even when its year folder is absent.
                        Directory.CreateDirectory(path);

                        // Resources must be checked first, because every Resources path also
                        // contains "Auto Numbering" and would otherwise land in the DLL group.
                        if (path.Contains("Resources"))
                        {
                            resourcesPath.Add(path);
                        }
                        else if (path.Contains("Fabrikam Tools\\Auto_Numbering"))
                        {
                            // Only the drive C path matches here; it is spelled with an
                            // underscore, so it could never match the "Auto Numbering" test with a
                            // space below.
                            mainPath.Add(path);
                        }
                        else if (path.Contains("Auto Numbering"))
                        {
                            // Reached only by the four year\Auto Numbering folders, which receive
                            // the DLLs.
                            autoNumberingPath.Add(path);
                        }
                        else
                        {
                            // Reached only by the four bare year folders, which receive the .addin
                            // manifest.
                            addinPath.Add(path);
                        }
                    }
                    else
                    {
                        // The same classification as in the branch above, applied when the folder
                        // already exists.
                        if (path.Contains("Resources"))
                        {
                            resourcesPath.Add(path);
                        }
                        else if (path.Contains("Fabrikam Tools\\Auto_Numbering"))
                        {
                            mainPath.Add(path);
                        }
                        else if (path.Contains("Auto Numbering"))
                        {
                            autoNumberingPath.Add(path);
                        }
                        else
                        {
                            addinPath.Add(path);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Something Went Wrong Please Try Again" + "\n" + ex.Message);
                }
            }

            // Moving the file
            bool copied = true;

            // Every staged file is handled in turn; a failure only clears the copied flag, so
            // later files and targets are still tried.
            for (int i = 0; i < stagedFiles.Count; i++)
            {
                string sourceFile = stagedFiles[i];

                // Routing uses a case-sensitive substring test on the full staging path. Because
                // ".dll" is checked first, "Newtonsoft.Json.dll" goes to the DLL folders and not
                // the json branch. No .pdb name appears in the current resource list.
                if (stagedFiles[i].Contains(".dll") || stagedFiles[i].Contains(".pdb"))
                {
                    // Each DLL is copied once into each of the four Auto Numbering folders.
                    foreach (string destinationDirectory in autoNumberingPath)
                    {
                        try
                        {
                            string fileName = Path.GetFileName(sourceFile);
                            // Combine the destination directory path and the file name
                            string destinationFile = Path.Combine(destinationDirectory, fileName);

                            // Overwriting lets a reinstall replace older copies. A failing target
                            // shows its error and fails the install; the other targets and files
                            // are still processed.
                            File.Copy(sourceFile, destinationFile, true); // Copy and overwrite if exists
                        }
                        catch (Exception ex)
                        {
                            copied = false;
                            MessageBox.Show("Dll" + "\n" + ex.Message);
                        }
                    }
                }
                else if (stagedFiles[i].Contains(".addin"))
                {
                    // The .addin manifest goes into each per-year add-in folder directly, not into
                    // its subfolder.
                    foreach (string destinationDirectory in addinPath)
                    {
                        try
                        {
                            string fileName = Path.GetFileName(sourceFile);
                            // Combine the destination directory path and the file name
                            string destinationFile = Path.Combine(destinationDirectory, fileName);

                            File.Copy(sourceFile, destinationFile, true); // Copy and overwrite if exists
                        }
                        catch (Exception ex)
                        {
                            copied = false;
                            MessageBox.Show("File Nof Found ==> Addin" + "\n" + ex.Message);
                        }
                    }
                }
                else if (stagedFiles[i].Contains(".json") || stagedFiles[i].Contains(".txt"))
                {
                    // The JSON key files and the text file go only to the fixed folder on drive C.
                    foreach (string destinationDirectory in mainPath)
                    {
                        try
                        {
                            string fileName = Path.GetFileName(sourceFile);
                            // Combine the destination directory path and the file name
                            string destinationFile = Path.Combine(destinationDirectory, fileName);

                            File.Copy(sourceFile, destinationFile, true); // Copy and overwrite if exists
                        }
                        catch (Exception ex)
                        {
                            copied = false;
                            MessageBox.Show("json" + "\n" + ex.Message);
                        }
                    }
                }
                else
                {
                    // Everything else in the list, namely the .gif, .png and .ico files, lands in
                    // the four Resources folders.
                    foreach (string destinationDirectory in resourcesPath)
                    {
                        try
                        {
                            string fileName = Path.GetFileName(sourceFile);
                            // Combine the destination directory path and the file name
                            string destinationFile = Path.Combine(destinationDirectory, fileName);

                            File.Copy(sourceFile, destinationFile, true); // Copy and overwrite if exists
                        }
                        catch (Exception ex)
                        {
                            copied = false;
                            MessageBox.Show("bim" + "\n" + ex.Message);
                        }
                    }
                }
                // Maps progress onto 101..200 with integer division. With 29 staged files, i = 0
                // gives 100 + 100/29 = 103 and i = 28 gives 100 + 2900/29 = 200. An empty list
                // never enters the loop, so there is no division by zero.
                UpdateProgressBar(100 + ((i + 1) * 100 / stagedFiles.Count));
            }

            // True only if every attempted copy succeeded; folders that failed to be created are
            // not counted.
            return copied;
        }

        // Progress bar
        private void UpdateProgressBar(int value)
        {
            // The handlers run on the UI thread, so InvokeRequired is false there and the else
            // branch sets the value directly.
            if (progressBar.InvokeRequired)
            {
                // Invoke runs the assignment on the thread that owns the bar and waits for it. In
                // both branches the value must stay between 0 and Maximum (200), or ProgressBar
                // throws.
                progressBar.Invoke(new Action(() => progressBar.Value = value));
                progressBar.MarqueeAnimationSpeed = 1;
            }
            else
            {
                progressBar.Value = value;
                progressBar.MarqueeAnimationSpeed = 1;
            }
        }

        // process
        private static string FindFile(string directory, string fileName)
        {
            // The file name is used as a search pattern; none of the listed names contain the
            // wildcards * or ?.
            string[] files = Directory.GetFiles(directory, fileName);
            if (files.Length > 0)
            {
                // A match in the given folder wins over any match in a subfolder.
                return files[0];
            }

            // Subfolders are searched depth-first in the order GetDirectories returns them, and
            // the first match found ends the search.
            foreach (string subDirectory in Directory.GetDirectories(directory))
            {
                string filePath = FindFile(subDirectory, fileName);
                if (filePath != null)
                {
                    return filePath;
                }
            }

            // Null signals that no folder in the tree holds the name; callers report it and skip
            // the file.
            return null;
        }

        private void Close_Click(object sender, EventArgs e)
        {
            // The Button field named Close hides the inherited Form.Close method, so base is
            // needed to reach the method that closes the window.
            base.Close();
        }

        private void uninstall_Click(object sender, EventArgs e)
        {
            // Same bar setup as install: the extraction phase leaves it at 0, and DeleteFiles
            // advances it from just above 100 to 200.
            progressBar.Maximum = 200;
            progressBar.Value = 0;

            // Mirrors the install list. Names removed from here are no longer deleted on
            // uninstall, even though an earlier install copied them.
            string[] resourceNames = new string[]
                {
                "Auto_Numbering.EmResources.Google.Api.Gax.dll",
                "Auto_Numbering.EmResources.Google.Api.Gax.Rest.dll",
                "Auto_Numbering.EmResources.Google.Apis.Auth.dll",
                "Auto_Numbering.EmResources.Google.Apis.Core.dll",
                "Auto_Numbering.EmResources.Google.Apis.dll",
                "Auto_Numbering.EmResources.Google.Apis.Docs.v1.dll",
                "Auto_Numbering.EmResources.Google.Apis.Oauth2.v2.dll",
                "Auto_Numbering.EmResources.Google.Apis.Sheets.v4.dll",
                "Auto_Numbering.EmResources.Google.Apis.Storage.v1.dll",
                "Auto_Numbering.EmResources.Google.Apis.Vision.v1.dll",
                "Auto_Numbering.EmResources.Google.Cloud.Storage.V1.dll",
                "Auto_Numbering.EmResources.HtmlAgilityPack.dll",
                "Auto_Numbering.EmResources.Microsoft.Bcl.AsyncInterfaces.dll",
                "Auto_Numbering.EmResources.Microsoft.Extensions.DependencyInjection.Abstractions.dll",
                "Auto_Numbering.EmResources.Newtonsoft.Json.dll",
                "Auto_Numbering.EmResources.Numbering.dll",
                "Auto_Numbering.EmResources.System.CodeDom.dll",
                "Auto_Numbering.EmResources.System.Runtime.CompilerServices.Unsafe.dll",
                "Auto_Numbering.EmResources.System.ServiceModel.Syndication.dll",
                "Auto_Numbering.EmResources.System.Threading.Tasks.Extensions.dll",
                "Auto_Numbering.EmResources.System.ValueTuple.dll",

                "Auto_Numbering.EmResources.N_F.addin",
                "Auto_Numbering.EmResources.Untitled-video-Made-with-Clipchamp-_3_1.gif",
                "Auto_Numbering.EmResources.x3.png",
                "Auto_Numbering.EmResources.icons8-linkedin-100.png",
                "Auto_Numbering.EmResources.numbers.ico",

                "Auto_Numbering.EmResources.API_Service_Key.json",
                "Auto_Numbering.EmResources.Check Box.txt",
                "Auto_Numbering.EmResources.credentials.json"
                };

            // The resources are extracted again only so their file names are known; the staged
            // paths are then passed to DeleteFiles.
            List<string> stagedFiles = new List<string>();

            // Get the desired directory path
            string outputDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"FABRIKAM");
            // Needed before extraction, since the staging folder may have been removed or never
            // created.
            Directory.CreateDirectory(outputDirectory);

            foreach (string resourceName in resourceNames)
            {
                // Get the file name from the resource name
                string name = Path.GetFileName(resourceName).Replace("Auto_Numbering.EmResources.", "");

                // Combine the directory path and the file name
                string outputPath = Path.Combine(outputDirectory, name);

                // Extract the resource to the output path
                ExtractResource(resourceName, outputPath);

                // Same lookup as in Start_Click; a name missing from both the resources and the
                // staging folder is reported and not deleted.
                string foundFilePath = FindFile(outputDirectory, name);
                if (foundFilePath != null)
                {
                    stagedFiles.Add(foundFilePath);
                }
                else
                {
                    MessageBox.Show("File not found: " + name);
                }
            }

            // Runs before the staged copies are removed, although it uses only each path's file
            // name and not the staged file itself.
            bool deleted = DeleteFiles(stagedFiles);

            // The staged copies were needed only for their names; the key files among them must
            // not stay behind.
            foreach (string stagedFile in stagedFiles)
            {
                // Runs whether or not DeleteFiles succeeded, so the staging folder is emptied of
                // these files on every uninstall attempt.
                File.Delete(stagedFile);
            }

            // A file that could not be deleted keeps Uninstall enabled for another try.
            if (!deleted)
            {
                Installation_R.Text = "Uninstallation Failed";
                return;
            }

            // Disabled only after a full success; Install stays enabled, so the add-in can be
            // installed again in this session.
            uninstall.Enabled = false;
            Installation_R.Text = "Uninstallation Successfully Completed";
        }

        // Get the staged file names and delete them from their folders; false when a delete failed
        private bool DeleteFiles(List<string> stagedFiles)
        {
            // App data path
            string appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Same four groups as CopyFiles, built the same way, so every file is deleted from
            // exactly the folders it was copied to.
            List<string> mainPath = new List<string>();
            List<string> resourcesPath = new List<string>();
            List<string> addinPath = new List<string>();
            List<string> autoNumberingPath = new List<string>();

            // Paths
            string[] paths =
            {
                @"C:\Fabrikam Tools\Auto_Numbering",

                appdataPath + @"\Autodesk\Revit\Addins\2021",
                appdataPath + @"\Autodesk\Revit\Addins\2022",
                appdataPath + @"\Autodesk\Revit\Addins\2023",
                appdataPath + @"\Autodesk\Revit\Addins\2024",

                appdataPath + @"\Autodesk\Revit\Addins\2021\Auto Numbering",
                appdataPath + @"\Autodesk\Revit\Addins\2022\Auto Numbering",
                appdataPath + @"\Autodesk\Revit\Addins\2023\Auto Numbering",
                appdataPath + @"\Autodesk\Revit\Addins\2024\Auto Numbering",

                appdataPath + @"\Autodesk\Revit\Addins\2021\Auto Numbering\Resources",
                appdataPath + @"\Autodesk\Revit\Addins\2022\Auto Numbering\Resources",
                appdataPath + @"\Autodesk\Revit\Addins\2023\Auto Numbering\Resources",
                appdataPath + @"\Autodesk\Revit\Addins\2024\Auto Numbering\Resources"
                };

            // If directory don't exit, create it.
            foreach (string path in paths)
            {
                // This loop also creates any missing folder, so after an uninstall the whole
                // target folder tree exists even if it did not before.
                try
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);

                        if (path.Contains("Resources"))
                        {
                            resourcesPath.Add(path);
                        }
                        else if (path.Contains("Fabrikam Tools\\Auto_Numbering"))
                        {
                            mainPath.Add(path);
                        }
                        else if (path.Contains("Auto Numbering"))
                        {
                            autoNumberingPath.Add(path);
                        }
                        else
                        {
                            addinPath.Add(path);
                        }
                    }
                    else
                    {
                        if (path.Contains("Resources"))
                        {
                            resourcesPath.Add(path);
                        }
                        else if (path.Contains("Fabrikam Tools\\Auto_Numbering"))
                        {
                            mainPath.Add(path);
                        }
                        else if (path.Contains("Auto Numbering"))
                        {
                            autoNumberingPath.Add(path);
                        }
                        else
                        {
                            addinPath.Add(path);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Something Went Wrong Please Try Again" + "\n" + ex.Message);
                }
            }

            // Deleting the files
            bool notInstalled = false;
            // Cleared only when a File.Delete call throws; a file that is simply absent leaves it
            // true.
            bool deleted = true;
            // The outer try catches only what escapes the per-folder try blocks, such as a failure
            // in UpdateProgressBar, and it does not change the deleted flag.
            try
            {
                // Uses the same extension routing and check order as CopyFiles, so a DLL is looked
                // for in the four Auto Numbering folders, and so on.
                for (int i = 0; i < stagedFiles.Count; i++)
                {
                    string sourceFile = stagedFiles[i];

                    if (stagedFiles[i].Contains(".dll") || stagedFiles[i].Contains(".pdb"))
                    {
                        foreach (string destinationDirectory in autoNumberingPath)
                        {
                            try
                            {
                                string fileName = Path.GetFileName(sourceFile);
                                // Combine the destination directory path and the file name
                                string destinationFile = Path.Combine(destinationDirectory, fileName);

                                // File.Delete does not throw for a missing file, so this check is
                                // the only place an absent DLL is noticed.
                                if (!File.Exists(destinationFile))
                                {
                                    notInstalled = true;
                                }

                                // The folder exists because the loop above created it, so this
                                // call does not fail on a missing path.
                                File.Delete(destinationFile);
                            }
                            catch (Exception ex)
                            {
                                deleted = false;
                                MessageBox.Show("Dll" + "\n" + ex.Message);
                            }
                        }
                    }
                    else if (stagedFiles[i].Contains(".addin"))
                    {
                        foreach (string destinationDirectory in addinPath)
                        {
                            try
                            {
                                string fileName = Path.GetFileName(sourceFile);
                                // Combine the destination directory path and the file name
                                string destinationFile = Path.Combine(destinationDirectory, fileName);

                                // The same absence check, applied to the .addin manifest in each
                                // year folder.
                                if (!File.Exists(destinationFile))
                                {
                                    notInstalled = true;
                                }

                                File.Delete(destinationFile);
                            }
                            catch (Exception ex)
                            {
                                deleted = false;
                                MessageBox.Show("Dll" + "\n" + ex.Message);
                            }
                        }
                    }
                    else if (stagedFiles[i].Contains(".json") || stagedFiles[i].Contains(".txt"))
                    {
                        foreach (string destinationDirectory in mainPath)
                        {
                            try
                            {
                                string fileName = Path.GetFileName(sourceFile);
                                // Combine the destination directory path and the file name
                                string destinationFile = Path.Combine(destinationDirectory, fileName);

                                // There is no existence check in this branch or the next, so
                                // missing JSON, text or image files do not set notInstalled.
                                File.Delete(destinationFile);
                            }
                            catch (Exception ex)
                            {
                                deleted = false;
                                MessageBox.Show("json" + "\n" + ex.Message);
                            }
                        }
                    }
                    else
                    {
                        foreach (string destinationDirectory in resourcesPath)
                        {
                            try
                            {
                                string fileName = Path.GetFileName(sourceFile);
                                // Combine the destination directory path and the file name
                                string destinationFile = Path.Combine(destinationDirectory, fileName);

                                File.Delete(destinationFile);
                            }
                            catch (Exception ex)
                            {
                                deleted = false;
                                MessageBox.Show("bim" + "\n" + ex.Message);
                            }
                        }
                    }
                    // The same 101..200 mapping as in CopyFiles.
                    UpdateProgressBar(100 + ((i + 1) * 100 / stagedFiles.Count));
                }
            }
            catch
            {
                // Reached only for an exception thrown outside the per-folder try blocks; the loop
                // stops at that file.
                MessageBox.Show("\"You would like to uninstall the app, but You haven't installed it yet.\"");
            }

            if (notInstalled)
            {
                // Shown once after the loop, however many DLL or .addin files were missing.
                MessageBox.Show("\"You would like to uninstall the app, but You haven't installed it yet.2\"");
            }

            // Missing files still count as success; only a thrown delete makes this false.
            return deleted;
        }

        // UI
        #region

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when the form is disposed explicitly, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Code genterated by designer
        #region Code genterated by designer
        private void InitializeComponent()
        {
            this.Start = new System.Windows.Forms.Button();
            this.Close = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.Installation_R = new System.Windows.Forms.Label();
            this.uninstall = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Start
            // 
            this.Start.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Start.Location = new System.Drawing.Point(297, 60);
            this.Start.Name = "Start";
            this.Start.Size = new System.Drawing.Size(75, 23);
            this.Start.TabIndex = 0;
            this.Start.Text = "Install";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // Close
            // 
            this.Close.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Close.Location = new System.Drawing.Point(297, 179);
            this.Close.Name = "Close";
            this.Close.Size = new System.Drawing.Size(75, 23);
            this.Close.TabIndex = 2;
            this.Close.Text = "Exit";
            this.Close.UseVisualStyleBackColor = true;
            this.Close.Click += new System.EventHandler(this.Close_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.BackColor = System.Drawing.Color.WhiteSmoke;
            this.progressBar.Location = new System.Drawing.Point(-2, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(386, 23);
            this.progressBar.TabIndex = 0;
            // 
            // Installation_R
            // 
            this.Installation_R.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Installation_R.AutoSize = true;
            this.Installation_R.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Installation_R.ForeColor = System.Drawing.Color.White;
            this.Installation_R.Location = new System.Drawing.Point(12, 182);
            this.Installation_R.Name = "Installation_R";
            this.Installation_R.Size = new System.Drawing.Size(0, 20);
            this.Installation_R.TabIndex = 4;
            // 
            // uninstall
            // 
            this.uninstall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.uninstall.Location = new System.Drawing.Point(297, 99);
            this.uninstall.Name = "uninstall";
            this.uninstall.Size = new System.Drawing.Size(75, 23);
            this.uninstall.TabIndex = 1;
            this.uninstall.Text = "Uninstall";
            this.uninstall.UseVisualStyleBackColor = true;
            this.uninstall.Click += new System.EventHandler(this.uninstall_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Auto_Numbering.Properties.Resources.bim_logo1;
            this.pictureBox1.Location = new System.Drawing.Point(60, 49);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(175, 120);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(35)))), ((int)(((byte)(51)))));
            this.ClientSize = new System.Drawing.Size(384, 211);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.uninstall);
            this.Controls.Add(this.Installation_R);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.Close);
            this.Controls.Add(this.Start);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form1";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text = "Fabrikam _ Auto Numbering Setup";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// The Install button; Start_Click disables it only after a fully successful install.
        /// </summary>
        private System.Windows.Forms.Button Start;
        /// <summary>
        /// The Exit button. Its name hides Form.Close, which is why Close_Click calls base.Close.
        /// </summary>
        private System.Windows.Forms.Button Close;
        /// <summary>
        /// Both handlers give it a Maximum of 200 and move it only through UpdateProgressBar.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// The status label that receives the success or failure text at the end of each handler.
        /// </summary>
        private System.Windows.Forms.Label Installation_R;
        /// <summary>
        /// The Uninstall button; uninstall_Click disables it only after a fully successful
        /// uninstall.
        /// </summary>
        private System.Windows.Forms.Button uninstall;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #endregion
    }
}
