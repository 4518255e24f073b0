/*
 * Finds gui.pkg entries whose lower-cased name ends in intro.usm and either places a zero-length
 * file at each matching res_mods path or deletes those files. The GetState worker calls GetFiles
 * and so must run first to fill Files. Toggling and querying each run on a BackgroundWorker, and
 * in both a true Result means every such file exists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace WoTTweakerPlus
{
    /// <summary>
    /// Replaces the intro videos of gui.pkg with empty files under res_mods.
    /// </summary>
    static class Intro
    {
        static ZipFile zipFile;
        static readonly List<string> Files = new List<string>();

        static void GetFiles()
        {
            Files.Clear();
            zipFile = new ZipFile(Folder.CurrentFolder + "\\res\\packages\\gui.pkg");

            // No IsFile test here; the suffix check alone picks entries, and lower-casing makes it
            // case-insensitive, so a name ending in Intro.USM matches.
            var zipFileEntries = from ZipEntry file in zipFile
                                 where file.Name.ToLower().EndsWith("intro.usm")
                                 select file;

            // Get only the files and build the paths
            foreach (ZipEntry zipFileEntry in zipFileEntries)
            {
                Files.Add(Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\"));
            }
        }

        /// <summary>
        /// true reaches worker_Toggle as e.Argument and deletes the files, while false writes them;
        /// the return value is always true.
        /// </summary>
        public static bool SetState(bool enable)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += worker_Toggle;
            worker.RunWorkerCompleted += worker_ToggleCompleted;
            Ui.InProgress = true;
            worker.RunWorkerAsync(enable);
            return true;
        }
        public static void GetState()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += worker_GetState;
            worker.RunWorkerCompleted += worker_GetStateCompleted;
            worker.RunWorkerAsync();
        }

        //==========================================
        // Toogle Thread
        //==========================================

        static void worker_Toggle(object sender, DoWorkEventArgs e)
        {
            var disable = (bool)e.Argument;
            foreach (string file in Files)
            {
                if (disable) // disable mod if args is true
                {
                    if (File.Exists(file))
                        File.Delete(file);
                    // Runs for every path, even one whose file was already absent, with the
                    // res_mods version folder passed as the limit.
                    Utils.DeleteEmptyTree(Path.GetDirectoryName(file), Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder());
                }
                else
                {
                    // CreateDirectory does nothing when the folder already exists, and
                    // WriteAllBytes overwrites any existing file with zero bytes, so writing can
                    // be repeated.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, new byte[0]);
                }
            }
            // Example: argument false writes the files and gives Result true, the same meaning
            // worker_GetState uses.
            e.Result = !disable;
        }

        static void worker_ToggleCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Ui.InProgress = false;
            Ui.TryEnable();
            // null on error, because reading e.Result after a failure throws.
            Ui.CreateFader("Intro", Ui.MWindow.ChkIntro, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            GetFiles();
            // All over an empty list is true, so no matching entries reads as every file present.
            e.Result = Files.All(File.Exists);
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked means at least one override file is missing.
            Ui.MWindow.ChkIntro.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            // Marks this control as loaded before TryEnable is called.
            Ui.ControlStates.Intro = true;
            Ui.TryEnable();
        }
    }
}
