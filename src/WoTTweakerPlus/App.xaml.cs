namespace WoTTweakerPlus
{
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Resources;
	using System.Security.Principal;
	using System.Windows;
	using System.Xml;

	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Height of the primary screen's work area
		/// </summary>
		public static double minHeight = SystemParameters.WorkArea.Height;

		/// <summary>
		/// Localized text
		/// </summary>
		/// <param name="key">The string resource key</param>
		/// <returns>The text for the key</returns>
		public static string loc(string key)
		{
			return (string)Current.FindResource(key);
		}

		/// <summary>
		/// Restarts the program as administrator unless it runs as one
		/// </summary>
		/// <returns>True when the program already runs as administrator</returns>
		public static bool Elevate()
		{
			if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
			{
				return true;
			}

			try
			{
				Process.Start(new ProcessStartInfo(Assembly.GetExecutingAssembly().Location) { Verb = "runas", UseShellExecute = true });
			}
			catch (Win32Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Whether World of Tanks runs
		/// </summary>
		/// <returns>True while a WorldOfTanks process runs</returns>
		public static bool CheckWOTRunning()
		{
			return Process.GetProcessesByName("WorldOfTanks").Length > 0;
		}

		/// <summary>
		/// The game version folder under res_mods, as paths.xml names it
		/// </summary>
		/// <returns>The version folder name, e.g. 0.9.10</returns>
		public static string VersionFolder()
		{
			var paths = Utils.DecodeToXML(Folder.CurrentFolder + "\\paths.xml");
			var resMods = paths.SelectNodes("//Paths/Path").Cast<XmlNode>().First(path => path.InnerText.Contains("res_mods"));
			return Path.GetFileName(resMods.InnerText.Trim().TrimEnd('/'));
		}

		/// <summary>
		/// The program's own WPF resources under a folder
		/// </summary>
		/// <param name="folder">The folder name</param>
		/// <returns>The resources whose names lie under the folder</returns>
		public static IEnumerable<ResourceEntry> GetResourcesUnder(string folder)
		{
			var assembly = Assembly.GetExecutingAssembly();
			using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
			{
				return reader.Cast<DictionaryEntry>()
					.Where(entry => ((string)entry.Key).StartsWith(folder.ToLower() + "/"))
					.Select(entry => new ResourceEntry { Name = (string)entry.Key, Value = entry.Value })
					.ToList();
			}
		}
	}
}
