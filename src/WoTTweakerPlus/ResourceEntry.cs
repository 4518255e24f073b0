namespace WoTTweakerPlus
{
	/// <summary>
	/// One of the program's own WPF resources: its name and its value
	/// </summary>
	public class ResourceEntry
	{
		/// <summary>
		/// Resource name, lower case as WPF stores it
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Resource value
		/// </summary>
		public object Value { get; set; }
	}
}
