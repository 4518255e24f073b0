/*
 * Reads and writes the multicore flag under devicePreferences in preferences.xml in the roaming
 * AppData folder. The toggle worker loads the file, or starts a new document when it is absent,
 * adds any missing element on the way and saves the whole document. The query worker only reads,
 * and both report a true Result when multicore is set to false.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace WoTTweakerPlus
{
    /// <summary>
    /// Writes devicePreferences/multicore of the game's preferences.xml, which the game rewrites while it runs.
    /// </summary>
    static class Multicore
    {
        /// <summary>
        /// Built once from the current user's ApplicationData folder; Preload uses the same path.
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
                // The file is loaded whole, so every other preference in it is written back
                // unchanged on Save.
                xml.Load(PreferencesFile);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PreferencesFile));
                // A missing file starts as a bare root element, the name that worker_GetState's
                // path expects.
                xml.AppendChild(xml.CreateElement("root"));
            }

            // The XmlElement indexer returns the first child element with that name or null, so an
            // existing element is reused and a missing one is appended.
            var devicePreferences = xml.DocumentElement["devicePreferences"] ?? xml.DocumentElement.AppendChild(xml.CreateElement("devicePreferences"));
            var multicore = devicePreferences["multicore"] ?? devicePreferences.AppendChild(xml.CreateElement("multicore"));
            multicore.InnerText = enable ? "true" : "false";
            xml.Save(PreferencesFile);
            // Example: enable false writes "false" and gives Result true, the same meaning
            // worker_GetState uses.
            e.Result = !enable;
        }

        static void worker_ToggleCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Ui.InProgress = false;
            Ui.TryEnable();
            Ui.CreateFader("Multicore", Ui.MWindow.ChkMulticore, e.Error == null ? e.Result : null);
        }

        //==========================================
        // GetState Thread
        //==========================================

        static void worker_GetState(object sender, DoWorkEventArgs e)
        {
            var xml = new XmlDocument();
            if (File.Exists(PreferencesFile))
                xml.Load(PreferencesFile);
            var multicore = xml.SelectSingleNode("root/devicePreferences/multicore");
            // A missing file leaves the document empty, SelectSingleNode returns null and Result
            // is false; only text that trims to exactly "false" gives true.
            e.Result = multicore != null && multicore.InnerText.Trim() == "false";
        }

        static void worker_GetStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checked unless the game is told to run on one core.
            Ui.MWindow.ChkMulticore.IsChecked = e.Error == null ? !(bool)e.Result : (bool?)null;
            // Marks this control as loaded before TryEnable is called.
            Ui.ControlStates.Multicore = true;
            Ui.TryEnable();
        }
    }
}
