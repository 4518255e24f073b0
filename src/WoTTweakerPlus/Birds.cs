/*
 * Switches the bird particle overrides. It lists particles.pkg entries under the birds_ prefix,
 * then either writes an edited copy of each into the res_mods version folder or deletes those
 * copies. GetFiles runs from the GetState worker and fills ZipEntries and Files, so GetState must
 * run before SetState or the toggle worker has nothing to act on. Both jobs run on a
 * BackgroundWorker, and in both a true Result means every override file exists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace WoTTweakerPlus
{
    /// <summary>
    /// Handles birds under particles/Environment/birds_, following the same flow as Explosions.
    /// </summary>
    static class Birds
    {
        /// <summary>
        /// Parallel to Files: the entry at index i is written to the path at index i, and only
        /// GetFiles adds to either list.
        /// </summary>
        static readonly List<ZipEntry> ZipEntries = new List<ZipEntry>();
        /// <summary>
        /// Kept open after GetFiles so worker_Toggle can extract from it later; each GetFiles call
        /// opens the package again and replaces it.
        /// </summary>
        static ZipFile zipFile;
        static readonly List<string> Files = new List<string>();
        static readonly List<string> Prefixes = new List<string>
        {
            "particles/Environment/birds_"
        };

        static void GetFiles()
        {
            ZipEntries.Clear();
            Files.Clear();
            zipFile = new ZipFile(Folder.CurrentFolder + "\\res\\packages\\particles.pkg");

            var zipFileEntries = from ZipEntry file in zipFile
                                 where file.IsFile && Prefixes.Any(file.Name.StartsWith)
                                 select file;

            // Get only the files and build the paths
            foreach (ZipEntry zipFileEntry in zipFileEntries)
            {
                ZipEntries.Add(zipFileEntry);
                Files.Add(Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\"));
            }
        }

        /// <summary>
        /// The flag reaches worker_Toggle as e.Argument, where true deletes the overrides and false
        /// writes them. The return value is always true, whatever the worker later does.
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
            e.Result = true;

            if (disable) // disable mod if args is true
            {
                foreach (string file in Files)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                    Utils.DeleteEmptyTree(Path.GetDirectoryName(file), Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder());
                }
            }
            else
            {
                foreach (ZipEntry zipFileEntry in ZipEntries)
                {
                    // Build the path
                    var file = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\");

                    Utils.ExtractZipFile(zipFile, zipFileEntry, file);
                    XmlDocument xml = Utils.DecodeToXML(file);
                    // //Actions matches Actions elements at any depth; RemoveAll strips their
                    // children and attributes but leaves each empty element in place.
                    var excludeList = xml.DocumentElement.SelectNodes("//Actions");
                    foreach (XmlNode node in excludeList)
                    {
                        node.RemoveAll();
                    }

                    using (var outfile = new StreamWriter(file))
                    {
                        // Every comma in the formatted text becomes a dot, so a value written 0,5
                        // is saved as 0.5.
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
            // Result is read only when Error is null, because BackgroundWorker throws on reading
            // it after a failure; CreateFader gets null instead.
            Ui.CreateFader("Birds", Ui.MWindow.ChkBirds, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            GetFiles();
            // An empty list makes Any false and Result true, so a package with no matching entries
            // reads as fully overridden.
            if (Files.Any(file => !File.Exists(file)))
            {
                e.Result = false;
                return;
            }

            e.Result = true;
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked means at least one override file is missing.
            Ui.MWindow.ChkBirds.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            Ui.ControlStates.Birds = true;
            Ui.TryEnable();
        }
    }
}
