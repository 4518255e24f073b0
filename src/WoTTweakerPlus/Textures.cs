/*
 * Writes shrunk copies of every DDS texture in the game packages into res_mods, or removes them,
 * and reads back the level already applied. Process starts one cancellable worker, kept in a
 * static field for Terminate. The worker walks the .dds entries of every .pkg file and passes each
 * through Utils.DropMipLevels with the slider level. It then writes or deletes the override and
 * reports whole percents to the progress bar and taskbar. GetState estimates the current level
 * from the width of one original texture against its override and moves the slider there.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;
using ICSharpCode.SharpZipLib.Zip;

namespace WoTTweakerPlus
{
    /// <summary>
    /// Repacks the textures of every package under res_mods with their top mip levels left out, or
    /// clears them. Level n shrinks each side by 50, 75, 88, 94 or 97%; level 0 clears.
    /// </summary>
    static class Textures
    {
        /// <summary>
        /// Set by Process and used by Terminate, so Terminate works only after Process has run
        /// once.
        /// </summary>
        static BackgroundWorker worker;

        public static void Process()
        {
            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += worker_Process;
            worker.ProgressChanged += worker_ProcessProgressChanged;
            worker.RunWorkerCompleted += worker_ProcessCompleted;
            Ui.InProgress = true;
            // The slider value, truncated to int, is the number of mip levels to drop; 0 removes
            // all overrides.
            worker.RunWorkerAsync((int)Ui.MWindow.QualitySlider.Value);
        }

        public static void Terminate()
        {
            worker.CancelAsync();
        }

        public static void GetState()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += worker_GetState;
            worker.RunWorkerCompleted += worker_GetStateCompleted;
            worker.RunWorkerAsync();
        }

        static int Width(Stream dds)
        {
            using (var reader = new BinaryReader(dds))
            {
                // Reads 20 bytes and takes the int at offset 16, the width field of the DDS
                // header. Disposing the reader also closes the stream passed in.
                return BitConverter.ToInt32(reader.ReadBytes(20), 16);
            }
        }

        static ProgressBar TextureProgressBar()
        {
            // Looks the bar up by name on every call. First throws if ExpanderGrid holds no
            // ProgressBar with that name, so the bar must exist while the worker reports.
            return Ui.MWindow.ExpanderGrid.Children.OfType<ProgressBar>().First(bar => bar.Name == "TextureProgressBar");
        }

        //==========================================
        // Process Thread
        //==========================================

        static void worker_Process(object sender, DoWorkEventArgs e)
        {
            var level = (int)e.Argument;
            var root = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder();
            // All packages stay open for the whole loop, since each entry is read through its own
            // ZipFile; they are closed afterwards.
            var zipFiles = Directory.GetFiles(Folder.CurrentFolder + "\\res\\packages", "*.pkg").Select(file => new ZipFile(file)).ToList();
            var entries = (from zipFile in zipFiles
                           from ZipEntry entry in zipFile
                           where entry.Name.ToLower().EndsWith(".dds")
                           select new { zipFile, entry }).ToList();

            // Cancellation is checked before each texture, so Terminate stops between files and
            // leaves finished overrides in place.
            for (var i = 0; i < entries.Count && !worker.CancellationPending; i++)
            {
                var file = root + "\\" + entries[i].entry.Name.Replace("/", @"\");
                byte[] dds = null;
                if (level > 0)
                {
                    using (var input = entries[i].zipFile.GetInputStream(entries[i].entry))
                    using (var memory = new MemoryStream())
                    {
                        input.CopyTo(memory);
                        dds = Utils.DropMipLevels(memory.ToArray(), level);
                    }
                }

                // A null result comes from level 0 or from a texture DropMipLevels cannot shrink.
                // It removes any earlier override, so the game uses the original.
                if (dds != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, dds);
                }
                else if (File.Exists(file))
                {
                    File.Delete(file);
                    Utils.DeleteEmptyTree(Path.GetDirectoryName(file), root);
                }

                // Reports only when the whole percent changes. With 200 entries, i = 0 gives 0
                // against 0 and is skipped, while i = 1 gives 1 against 0 and reports 1.
                if ((i + 1) * 100 / entries.Count != i * 100 / entries.Count)
                    worker.ReportProgress((i + 1) * 100 / entries.Count);
            }

            zipFiles.ForEach(zipFile => zipFile.Close());
        }

        static void worker_ProcessProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            TextureProgressBar().Value = e.ProgressPercentage;
            Ui.MWindow.TaskBarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
            Ui.MWindow.TaskBarItemInfo.ProgressValue = e.ProgressPercentage / 100.0;
        }

        static void worker_ProcessCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Removing the bar means the next Process needs a new one named TextureProgressBar.
            Ui.MWindow.ExpanderGrid.Children.Remove(TextureProgressBar());
            Ui.MWindow.BtnApplyTextures.Visibility = Visibility.Visible;
            Ui.MWindow.BtnTerminate.Visibility = Visibility.Collapsed;
            Ui.MWindow.CompressHint.Visibility = Visibility.Collapsed;
            Ui.MWindow.TaskBarItemInfo.ProgressState = TaskbarItemProgressState.None;
            Ui.InProgress = false;
            Ui.TryEnable();
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            var root = Folder.CurrentFolder + "\\res_mods\\" + App.VersionFolder() + "\\";
            e.Result = 0;
            foreach (var zipFile in Directory.GetFiles(Folder.CurrentFolder + "\\res\\packages", "*.pkg").Select(file => new ZipFile(file)))
            {
                using (zipFile)
                {
                    // Takes the first texture in this package that has an override. Packages
                    // without one are skipped, and Result stays 0 if none is found.
                    var entry = zipFile.Cast<ZipEntry>().FirstOrDefault(dds => dds.Name.ToLower().EndsWith(".dds") && File.Exists(root + dds.Name.Replace("/", @"\")));
                    if (entry != null)
                    {
                        // The level is log2 of the original width over the override width,
                        // rounded: 1024 against 256 gives log2(4) = 2. Both streams are closed by
                        // Width.
                        e.Result = (int)Math.Round(Math.Log((double)Width(zipFile.GetInputStream(entry)) / Width(File.OpenRead(root + entry.Name.Replace("/", @"\"))), 2));
                        return;
                    }
                }
            }
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                Ui.MWindow.QualitySlider.Value = (int)e.Result;
            // Called by hand whether or not the value changed, so whatever the handler updates
            // follows the level now shown.
            Ui.MWindow.QualitySlider_ValueChanged(Ui.MWindow.QualitySlider, null);
            Ui.ControlStates.Textures = true;
            Ui.TryEnable();
        }
    }
}
