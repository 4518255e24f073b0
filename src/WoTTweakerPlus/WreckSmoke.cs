/*
 * Toggles an edit of tank fire, flame and wreck smoke particles from particles.pkg. GetState, on a
 * background worker, collects matching entries into the shared ZipEntries, Files and zipFile
 * fields and reports whether every res_mods copy exists. SetState either writes stripped copies of
 * those entries or deletes the copies and prunes emptied folders. It uses only what the last
 * GetState pass collected. Completion handlers update ChkWreckSmoke and the Ui flags.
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
    static class WreckSmoke
    {
        static readonly List<ZipEntry> ZipEntries = new List<ZipEntry>();
        static ZipFile zipFile;
        static readonly List<string> Files = new List<string>();
        /// <summary>
        /// Covers both particles/Tank and particles/Tank/destruction; matching is a case-sensitive
        /// StartsWith on the full entry name.
        /// </summary>
        static readonly List<string> Prefixes = new List<string>
        {
            "particles/Tank/fire_",
            "particles/Tank/flaming_",
            "particles/Tank/smoke_dead_",
            "particles/Tank/destruction/fire_",
            "particles/Tank/destruction/flaming_",
            "particles/Tank/destruction/smoke_dead_",
            "particles/Tank/destruction/turret_flaming_",
            "particles/Tank/destruction/turret_smoking_",
        };

        static void GetFiles()
        {
            ZipEntries.Clear();
            Files.Clear();
            zipFile = new ZipFile(Folder.CurrentFolder + "\\res\\packages\\particles.pkg");

            var zipFileEntries = from ZipEntry file in zipFile
                                 where Prefixes.Any(file.Name.StartsWith)
                                 select file;

            // Get only the files and build the paths
            foreach (ZipEntry zipFileEntry in zipFileEntries)
            {
                ZipEntries.Add(zipFileEntry);
                // Files stays index-aligned with ZipEntries and holds each entry's path under
                // res_mods\<VersionFolder>.
                Files.Add(Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\"));
            }
        }

        public static bool SetState(bool enable)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += worker_Toggle;
            worker.RunWorkerCompleted += worker_ToggleCompleted;
            // Cleared only by worker_ToggleCompleted.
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
            // True deletes the copies and ends with Result false. False writes edited copies and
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
                    // Removes the file's own folder once empty, such as destruction after its last
                    // file goes.
                    if (dir != null && Directory.Exists(dir) && Directory.GetFileSystemEntries(dir).Length == 0)
                        Directory.Delete(dir);
                }

                
            }
            else
            {
                // Write files
                foreach (ZipEntry zipFileEntry in ZipEntries)
                {
                    var filePath = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\" + zipFileEntry.Name.Replace("/", @"\");

                    Utils.ExtractZipFile(zipFile, zipFileEntry, filePath);
                    XmlDocument xml = Utils.DecodeToXML(filePath);
                    // Gathers every child element of every Actions element in the document.
                    var includeList = xml.DocumentElement.SelectNodes("//Actions/*");
                    foreach (XmlNode node in includeList)
                    {
                        // Only Source and TintShader survive, compared case-insensitively. In an
                        // Actions element holding Source, TintShader and Force, only Force is
                        // removed.
                        if (node.Name.ToLower() != "source" && node.Name.ToLower() != "tintshader")
                        {
                            node.ParentNode.RemoveChild(node);
                        }
                    }

                    // Under elements whose name begins with "spark", the Actions children still
                    // left after the step above are then emptied of content and attributes.
                    var sparkList = xml.DocumentElement.SelectNodes("//*[starts-with(local-name(), 'spark')]/Actions/*");
                    foreach (XmlNode node in sparkList)
                    {
                        node.RemoveAll();
                    }

                    using (var outfile = new StreamWriter(filePath))
                    {
                        // Every comma becomes a period, so "0,5" is saved as "0.5".
                        outfile.Write(Utils.FormatXml(xml.OuterXml).Replace(',', '.'));
                    }
                }
                // Keeps Result true and skips the folder cleanup.
                return;
            }
            // Cleanup the empty dir
            string fireDir = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\particles\\Tank";
            // Tank is removed first so that particles can then be empty and be removed next.
            if(Directory.Exists(fireDir) && Directory.GetFileSystemEntries(fireDir).Length == 0)
                Directory.Delete(fireDir);

            
            fireDir = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\particles";
            if(Directory.Exists(fireDir) && Directory.GetFileSystemEntries(fireDir).Length == 0)
                Directory.Delete(fireDir);
            e.Result = false;
        }

        static void worker_ToggleCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Ui.InProgress = false;
            Ui.TryEnable();
            // Result is read only when Error is null, because it throws after a failed DoWork.
            Ui.CreateFader("WreckSmoke", Ui.MWindow.ChkWreckSmoke, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            GetFiles();
            foreach (var file in Files)
            {
                // Stops at the first missing copy; an empty list gives true.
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
            // Checked is the inverse of Result; null when the check threw.
            Ui.MWindow.ChkWreckSmoke.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            // Records that this check has reported before TryEnable.
            Ui.ControlStates.WreckSmoke = true;
            Ui.TryEnable();
        }
    }
}
