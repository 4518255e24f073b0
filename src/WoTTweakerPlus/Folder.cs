namespace WoTTweakerPlus
{
	using Microsoft.Win32;

	/// <summary>
	/// The game folder, stored in the registry
	/// </summary>
	internal static class Folder
	{
		private const string KeyName = @"HKEY_CURRENT_USER\Software\WoTTweakerPlus";

		/// <summary>
		/// The game folder read at start, string.Empty when none is stored
		/// </summary>
		public static string CurrentFolder = Registry.GetValue(KeyName, "Folder", null) as string ?? string.Empty;

		/// <summary>
		/// Stores the game folder and makes it the current one
		/// </summary>
		/// <param name="path">The game folder</param>
		public static void SetRegistry(string path)
		{
			Registry.SetValue(KeyName, "Folder", path);
			CurrentFolder = path;
		}
	}
}
