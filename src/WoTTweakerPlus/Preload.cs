/*
 * Reads and writes the preloadGuiTextures flag under devicePreferences in preferences.xml in the
 * roaming AppData folder. The toggle worker loads the file, or starts a new document with a root
 * element, creates missing elements and saves the document back. The query worker only reads, and
 * both report a true Result when preloading is not set to true.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace WoTTweakerPlus
{
    /// <summary>
    /// Writes devicePreferences/preloadGuiTextures of the game's preferences.xml, which the game rewrites while it runs.
    /// </summary>
    static class Preload
    {
        /// <summary>
        /// Same path as Multicore, built once from the current user's ApplicationData folder.
        /// </summary>
        static readonly string PreferencesFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Wargaming.net\\WorldOfTanks\\preferences.xml";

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
            var enable = (bool)e.Argument;
            var xml = new XmlDocument();
            if (File.Exists(PreferencesFile))
            {
                // Loading the whole file keeps every other preference when the document is saved.
                xml.Load(PreferencesFile);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PreferencesFile));
                xml.AppendChild(xml.CreateElement("root"));
            }

            var devicePreferences = xml.DocumentElement["devicePreferences"] ?? xml.DocumentElement.AppendChild(xml.CreateElement("devicePreferences"));
            // The indexer returns the first child element with that name or null, so a missing
            // element is appended and an existing one reused.
            var preloadGuiTextures = devicePreferences["preloadGuiTextures"] ?? devicePreferences.AppendChild(xml.CreateElement("preloadGuiTextures"));
            preloadGuiTextures.InnerText = enable ? "true" : "false";
            xml.Save(PreferencesFile);
            // Example: enable true writes "true" and gives Result false, matching worker_GetState.
            e.Result = !enable;
        }

        static void worker_ToggleCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Ui.InProgress = false;
            Ui.TryEnable();
            Ui.CreateFader("Preload", Ui.MWindow.ChkPreload, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            var xml = new XmlDocument();
            if (File.Exists(PreferencesFile))
                xml.Load(PreferencesFile);
            var preloadGuiTextures = xml.SelectSingleNode("root/devicePreferences/preloadGuiTextures");
            // A missing file or node gives true, as does any text other than "true" after
            // trimming; a value such as "True" also counts as not preloading.
            e.Result = preloadGuiTextures == null || preloadGuiTextures.InnerText.Trim() != "true";
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked only when the game is told to preload them.
            Ui.MWindow.ChkPreload.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            // Marks this control as loaded before TryEnable is called.
            Ui.ControlStates.Preload = true;
            Ui.TryEnable();
        }
    }
}
