/*
 * Toggles an edit of armor hit, ricochet and shell fall particles under particles/Shells_Eff in
 * particles.pkg. GetState, on a background worker, fills the shared ZipEntries, Files and zipFile
 * fields and reports whether every res_mods copy already exists. SetState either writes copies
 * whose Actions elements are emptied or deletes those copies. Completion handlers update
 * ChkTankHit and the Ui flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace WoTTweakerPlus
{
    static class TankHit
    {
        static readonly List<ZipEntry> ZipEntries = new List<ZipEntry>();
        static ZipFile zipFile;
        static readonly List<string> Files = new List<string>();
        static readonly List<string> Prefixes = new List<string>
        {
            "armorHit_",
            "ricochet_",
            "shellFall_"
        };

        static void GetFiles()
        {
            ZipEntries.Clear();
            Files.Clear();
            zipFile = new ZipFile(Folder.CurrentFolder + "\\res\\packages\\particles.pkg");

            var zipFileEntries = from ZipEntry file in zipFile
                    where                     file.Name.StartsWith("particles/Shells_Eff") && Prefixes.Any(file.Name.Contains)
                    select file;

            // Get only the files and build the paths
            foreach (ZipEntry zipFileEntry in zipFileEntries)
            {
                // SetState acts on whatever the last GetState pass collected.
                ZipEntries.Add(zipFileEntry);
                // "particles/Shells_Eff/x.xml" maps to
                // <CurrentFolder>\res_mods\<VersionFolder>\particles\Shells_Eff\x.xml.
                Files.Add(Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\"));
            }
        }

        public static bool SetState(bool enable)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += worker_Toggle;
            worker.RunWorkerCompleted += worker_ToggleCompleted;
            // Stays set until worker_ToggleCompleted, covering the whole toggle.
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
            // True removes the copies and ends with Result false. False writes edited copies and
            // keeps Result true.
            var disable = (bool)e.Argument;
            e.Result = true;

            if (disable) // disable mod if args is true
            {
                foreach (string file in Files)
                {
                    string dir = Path.GetDirectoryName(file);
                    if (File.Exists(file))
                        File.Delete(file);
                    // Only the immediate folder is removed, and only when it is empty.
                    if (dir != null && Directory.Exists(dir) && Directory.GetFileSystemEntries(dir).Length == 0)
                        Directory.Delete(dir);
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
                    var excludeList = xml.DocumentElement.SelectNodes("//Actions");
                    foreach (XmlNode node in excludeList)
                    {
                        // Empties each Actions element of children and attributes but keeps the
                        // element itself.
                        node.RemoveAll();
                    }
                    using (var outfile = new StreamWriter(file))
                    {
                        // Every comma is written as a period, e.g. "1,25" becomes "1.25".
                        outfile.Write(Utils.FormatXml(xml.OuterXml).Replace(',', '.'));
                    }
                }
                // Keeps Result true and skips the folder cleanup below.
                return;
            }

            // Cleanup the empty dir
            string fireDir = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\particles";
            // The particles folder goes only if it holds nothing else.
            if (Directory.Exists(fireDir) && Directory.GetFileSystemEntries(fireDir).Length == 0)
                Directory.Delete(fireDir);
            e.Result = false;
        }

        static void worker_ToggleCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Ui.InProgress = false;
            Ui.TryEnable();
            // Result is read only without an Error, since reading it after a failed DoWork throws.
            Ui.CreateFader("TankHit", Ui.MWindow.ChkTankHit, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            GetFiles();
            // With no matching entries, Files is empty and the result is true.
            if (Files.Any(file => !File.Exists(file)))
            {
                e.Result = false;
                return;
            }

            e.Result = true;
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked is the inverse of Result; null shows that the check threw.
            Ui.MWindow.ChkTankHit.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            // Marks this check as reported before TryEnable.
            Ui.ControlStates.TankHit = true;
            Ui.TryEnable();
        }
    }
}
