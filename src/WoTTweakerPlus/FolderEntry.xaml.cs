namespace WoTTweakerPlus
{
	using System;
	using System.IO;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	/// <summary>
	/// Game folder entry: a validated textbox and a browse button
	/// </summary>
	public partial class FolderEntry : UserControl
	{
		/// <summary>
		///     Folder entry constructor
		/// </summary>
		public FolderEntry()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// A writable game folder was entered
		/// </summary>
		public event EventHandler FolderSelected;

		/// <summary>
		/// A game folder was entered that the current user can't write to
		/// </summary>
		public event EventHandler FolderNotWritable;

		/// <summary>
		/// The entered folder path
		/// </summary>
		public string Text
		{
			get { return this.TxtFolder.Text; }
			set { this.TxtFolder.Text = value; }
		}

		/// <summary>
		///     Browse button clicked: the chosen folder is taken as if typed
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void BtnBrowseFolder_Click(object sender, RoutedEventArgs e)
		{
			using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
			{
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					this.Text = dialog.SelectedPath;
					this.TxtFolder_KeyUp(sender, null);
				}
			}
		}

		/// <summary>
		///     Folder path typed: a new game folder is taken
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void TxtFolder_KeyUp(object sender, KeyEventArgs e)
		{
			if (!Ui.ControlStates.Folder || !File.Exists(this.Text + "\\WorldOfTanks.exe") || this.Text == Folder.CurrentFolder)
			{
				return;
			}

			try
			{
				File.Create(this.Text + "\\" + Path.GetRandomFileName(), 1, FileOptions.DeleteOnClose).Dispose();
			}
			catch (Exception)
			{
				this.FolderNotWritable?.Invoke(this, EventArgs.Empty);
				return;
			}

			this.FolderSelected?.Invoke(this, EventArgs.Empty);
		}
	}
}
