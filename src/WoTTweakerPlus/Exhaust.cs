/*
 * Toggles an edit of tank exhaust particle files taken from particles.pkg. GetState runs on a
 * background worker. It opens the package, fills the shared ZipEntries, Files and zipFile fields,
 * and reports whether every res_mods copy already exists. SetState runs another worker that either
 * writes edited copies of those entries or deletes them. It uses only what the last GetState pass
 * collected, so it does nothing until one has finished. Completion handlers send the outcome to
 * ChkExhaust and the Ui flags.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

namespace WoTTweakerPlus
{
     static class Exhaust
    {
        /// <summary>
        /// Target paths under res_mods, index-aligned with ZipEntries; GetFiles rebuilds both
        /// together.
        /// </summary>
        static readonly List<string> Files = new List<string>();
        static readonly List<ZipEntry> ZipEntries = new List<ZipEntry>();

        /// <summary>
        /// Opened by each GetState pass from the current folder, so a missing particles.pkg fails
        /// that pass.
        /// </summary>
        static ZipFile zipFile;
        static readonly List<string> Prefixes = new List<string>
        {
            "particles/Tank/engine_exit_",
            "particles/Tank/exhaust/"
        };

        static List<ResourceEntry> _resources = new List<ResourceEntry>();

        private static void GetResources()
        {
            if (_resources.Count == 0)
            {
                _resources = App.GetResourcesUnder("Pixie").ToList();
            }
        }

        static void GetFiles()
        {
            ZipEntries.Clear();
            Files.Clear();
            zipFile = new ZipFile(Folder.CurrentFolder + "\\res\\packages\\particles.pkg");

            // Keeps only file entries whose name starts with one of the Prefixes. The match is
            // case-sensitive.
            var zipFileEntries = from ZipEntry file in zipFile
                                 where file.IsFile && Prefixes.Any(file.Name.StartsWith)
                                 select file;

            // Get only the files and build the paths
            foreach (ZipEntry zipFileEntry in zipFileEntries)
            {
                ZipEntries.Add(zipFileEntry);
                // "particles/Tank/exhaust/x.xml" maps to
                // <CurrentFolder>\res_mods\<VersionFolder>\particles\Tank\exhaust\x.xml.
                Files.Add(Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\"));
            }
        }

        public static bool SetState(bool enable)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += worker_Toggle;
            worker.RunWorkerCompleted += worker_ToggleCompleted;
            // Set before the worker starts and cleared only in worker_ToggleCompleted, so it
            // covers the whole toggle.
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
            // True deletes the copies and leaves Result false. False writes edited copies and
            // leaves Result true.
            var disable = (bool)e.Argument;
            e.Result = true;

            if (disable) // disable mod if args is true
            {
                foreach (string file in Files)
                {
                    string dir = Path.GetDirectoryName(file);
                    if (File.Exists(file))
                        File.Delete(file);
                    // Removes only the file's own folder, and only once it is empty.
                    if (dir != null && Directory.Exists(dir) && Directory.GetFileSystemEntries(dir).Length == 0)
                        Directory.Delete(dir);
                }

                // After the loop, passes the particles\Tank folder and the version folder under
                // res_mods to Utils.DeleteEmptyTree.
                Utils.DeleteEmptyTree(Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\particles\\Tank", Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder());
            }
            else
            {
                foreach (ZipEntry zipFileEntry in ZipEntries)
                {
                    // Build the path
                    var file = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\");

                    Utils.ExtractZipFile(zipFile, zipFileEntry, file);
                    XmlDocument xml = Utils.DecodeToXML(file);
                    // Each fn_influx_effect under Actions/Influx is repointed to dummy.bin; the
                    // rest of the document is written back as read.
                    var excludeList = xml.DocumentElement.SelectNodes("//Actions/Influx/fn_influx_effect");
                    foreach (XmlNode node in excludeList)
                    {
                        node.InnerText = "dummy.bin";
                    }

                    using (var outfile = new StreamWriter(file))
                    {
                        // Every comma in the output becomes a period, so "0,5" is saved as "0.5".
                        outfile.Write(Utils.FormatXml(xml.OuterXml).Replace(',', '.'));
                    }
                }
                return;
            }
            e.Result = false;
        }

        static void worker_ToggleCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Ui.InProgress = false;
            Ui.TryEnable();
            // Result is read only when Error is null, because reading it after DoWork threw raises
            // an exception; a failure passes null instead.
            Ui.CreateFader("Exhaust", Ui.MWindow.ChkExhaust, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            GetFiles();
            foreach (var file in Files)
            {
                // Stops at the first missing copy. An empty Files list falls through to true.
                if (!File.Exists(file))
                {
                    e.Result = false;
                    return;
                }
            }

            e.Result = true;
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked means the copies are missing, the inverse of Result. Null marks a failed
            // check, e.g. particles.pkg could not be opened.
            Ui.MWindow.ChkExhaust.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            // Records that this check has reported before TryEnable runs.
            Ui.ControlStates.Exhaust = true;
            Ui.TryEnable();
        }
    }
}
