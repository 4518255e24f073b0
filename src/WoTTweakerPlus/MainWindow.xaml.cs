namespace WoTTweakerPlus
{
	using System;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Reflection;
	using System.Security.Principal;
	using System.ComponentModel;
	using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
	using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Border width property
		/// </summary>
		public Thickness BorderWidth { get; set; }

		/// <summary>
		/// Border width value
		/// </summary>
		public int BorderWidthValue { get; set; }

		/// <summary>
		///     Application main window constructor
		/// </summary>
		public MainWindow()
		{
			// Set before BorderWidth, which is derived from it on the next line.
			BorderWidthValue = 35;
			// 620 is the minimum content height; 35 px is added on each side. Example: with
			// BorderWidthValue 35 the threshold is 620 + 70 = 690, so a screen whose App.minHeight
			// is below 690 gets a 1 px border instead of 35 px.
			this.BorderWidth = App.minHeight < (620 + (BorderWidthValue * 2)) ? new Thickness(1) : new Thickness(BorderWidthValue);

			// Every named control is null until InitializeComponent runs, so the border values
			// above may be set first, but nothing below may move above this call.
			this.InitializeComponent();

			// Localization

			this.AppTitleCaption.Text = this.Title + " 0.9.10";
			this.AppTitleBuild.Text = "v1.1";

			// Ui.MWindow is assigned before any handler can run, so code reached through Ui can
			// reach this window.
			Ui.MWindow = this; // Share MainWindow object

			// collect controls objects. Need to be in sync to names and count in Name enum tho
			Ui.Controls = new System.Collections.Generic.List<Control>
							  {
								  this.FolderControl,
								  this.LblFolder,
								  this.ChkMulticore,
								  this.ChkPreload,
								  this.ChkLowDetails,
								  this.ChkShowClouds,
								  this.ChkTreeWind,
								  this.ChkDestructions,
								  this.ChkObjects,
								  this.ChkTankDestruction,
								  this.ChkTankHit,
								  this.ChkExplosions,
								  this.ChkWreckSmoke,
								  this.ChkExhaust,
								  this.ChkBirds,
								  this.ChkShotEffects,
								  this.ChkIntro,
								  this.ChkDisableNoobs,
								  this.QualitySlider,
								  this.LblRatio0,
								  this.LblRatio50,
								  this.LblRatio75,
								  this.LblRatio88,
								  this.LblRatio94,
								  this.LblRatio97,
								  this.LblCompressRatio,
								  this.BtnApplyTextures,
							  };

			// Left Panel
			this.LblFolder.Content = App.loc("FolderPath");
			this.FolderControl.BtnBrowseFolder.Content = App.loc("Browse");

			this.ChkLowDetails.Content = App.loc("ChkLowDetails");
			this.ChkExhaust.Content = App.loc("ChkExhaust");
			this.ChkWreckSmoke.Content = App.loc("ChkWreckSmoke");
			this.ChkShotEffects.Content = App.loc("ChkShotEffects");
			this.ChkExplosions.Content = App.loc("ChkExplosions");
			this.ChkTankHit.Content = App.loc("ChkTankHit");
			this.ChkTankDestruction.Content = App.loc("ChkTankDestruction");
			this.ChkObjects.Content = App.loc("ChkObjects");
			this.ChkDestructions.Content = App.loc("ChkDestructions");
			this.ChkTreeWind.Content = App.loc("ChkTreeWind");
			this.ChkShowClouds.Content = App.loc("ChkShowClouds");
			this.ChkIntro.Content = App.loc("ChkIntro");
			this.ChkDisableNoobs.Content = App.loc("ChkDisableNoobs");

			// Right Panel
			this.Expander.Header = App.loc("Expander");
			this.LblCompressRatio.Content = App.loc("CompressRatio");
			this.LblRatio0.Content = App.loc("RatioZero");

			this.BtnTerminate.Content = App.loc("Terminate");
			this.CompressHint.Text = App.loc("CompressHint");
			this.Exclusive.Text = App.loc("Exclusive");

			this.ChkMulticore.Content = App.loc("Multicore");
			this.ChkPreload.Content = App.loc("Preload");
		}

		/// <summary>
		///     Folder path selection by validated textbox input
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void FolderSelected(object sender, EventArgs e)
		{
			var folderEntry = sender as FolderEntry;

			Ui.Disable();
			
			// All option flags are cleared before the registry path changes, so no control stays
			// marked ready for the previous folder while the new one is read.
			Ui.ControlStates.LowDetails = false;
			Ui.ControlStates.Clouds = false;
			Ui.ControlStates.TreeWind = false;
			Ui.ControlStates.Destructions = false;
			Ui.ControlStates.Objects = false;
			Ui.ControlStates.TankDestruction = false;
			Ui.ControlStates.TankHit = false;
			Ui.ControlStates.Explosions = false;
			Ui.ControlStates.WreckSmoke = false;
			Ui.ControlStates.Exhaust = false;
			Ui.ControlStates.Birds = false;
			Ui.ControlStates.ShotEffects = false;
			Ui.ControlStates.Intro = false;
			Ui.ControlStates.Textures = false;
			Ui.ControlStates.Multicore = false;
			Ui.ControlStates.Preload = false;
			Ui.ControlStates.Folder = false;

			// Folder.Folder stays false while the new path is written; it turns true only after
			// SetRegistry returns, and only then are the options read back.
			Folder.SetRegistry(folderEntry.Text);

			Ui.ControlStates.Folder = true;

			// Each GetState reads one option from the newly selected folder. Textures is read with
			// the rest, so the texture panel also reflects the new folder.
			LowDetails.GetState();
			Clouds.GetState();
			TreeWind.GetState();
			Destructions.GetState();
			Objects.GetState();
			TankDestruction.GetState();
			TankHit.GetState();
			Explosions.GetState();
			WreckSmoke.GetState();
			Exhaust.GetState();
			Birds.GetState();
			ShotEffects.GetState();
			Intro.GetState();
			Textures.GetState();
			Multicore.GetState();
			Preload.GetState();
		}

		/// <summary>
		///     If folder was able to detect by registry, auto enter folder path into textbox
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void FolderControlLoaded(object sender, RoutedEventArgs e)
		{
			var folderEntry = sender as FolderEntry;
			
			// Set before the registry check so that KeyUp validation of the textbox works in both
			// branches.
			Ui.ControlStates.Folder = true; // allow to validate textbox by KeyUp on

			// if registry folder record detected by deffault, then fetch game options
			// otherwise require user to manually select game root folder prior fetching options
			if (Folder.CurrentFolder != string.Empty)
			{
				// The UI stays disabled while options are read from the folder the registry gave;
				// Ui.TryEnable at the end runs on both paths.
				Ui.Disable();

				folderEntry.Text = Folder.CurrentFolder;

				LowDetails.GetState();
				Clouds.GetState();
				TreeWind.GetState();
				Destructions.GetState();
				Objects.GetState();
				TankDestruction.GetState();
				TankHit.GetState();
				Explosions.GetState();
				WreckSmoke.GetState();
				Exhaust.GetState();
				Birds.GetState();
				ShotEffects.GetState();
				Intro.GetState();
				Textures.GetState();
				Multicore.GetState();
				Preload.GetState();
			}
			else
			{
				// With no folder known, only the path entry is enabled, so the user has to choose
				// the game root before any option can be read.
				folderEntry.IsEnabled = true;
			}

			Ui.TryEnable();
		}

		/// <summary>
		///     If folder is not writable by current user privileges, suggest to restart app with elevation
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void FolderNotWritable(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(
				App.loc("ToContinue") + " " + Assembly.GetExecutingAssembly().GetName().Name
				+ " " + App.loc("WillBeRestarted"),
				App.loc("RestartRequired"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
			
			// The process shuts down only when App.Elevate returns false; on true the shutdown is
			// left to other code.
			if (!App.Elevate())
			{
				Application.Current.Shutdown();
			}
		}

		/// <summary>
		///     On window closing, cancel process by confirmation
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void MainWindow_OnClosing(object sender, CancelEventArgs e)
		{
			// Closing with no work in progress needs no confirmation and is never cancelled here.
			if (Ui.InProgress)
			{
				var result = MessageBox.Show(
					App.loc("InProgress"),
					App.loc("Confirmation"),
					MessageBoxButton.OKCancel,
					MessageBoxImage.Question,
					MessageBoxResult.Cancel);

				// Cancel is the default button, so Enter or Escape keeps the window open.
				if (result == MessageBoxResult.Cancel)
				{
					e.Cancel = true; // stop window close
					return;
				}

				// After OK the whole application is shut down, not just this window, while work is
				// still in progress.
				Application.Current.Shutdown();
			}
		}

		/// <summary>
		/// Show Clouds option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkShowClouds_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			// Ui.Disable comes first so no other option can be changed while this one is written.
			// The cast assumes a two-state checkbox; a null IsChecked would throw here. The same
			// pattern is used in every option handler below.
			if (!Clouds.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Disable new players info bubbles option change
		/// Not implemented
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkDisableNoobs_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			// The box is always reset to unchecked, so this option can never stay on.
			checkboxControl.IsChecked = false;
			System.Windows.Forms.MessageBox.Show(App.loc("NotImplemented"), App.loc("Message"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Advanced Tree Wind option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkTreeWind_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!TreeWind.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Destructions effects option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkDestructions_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!Destructions.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Objects temp models option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkObjects_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!Objects.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Tank destruction models option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkTankDestruction_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!TankDestruction.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Tank Hit effects option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void chkTankHit_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();
		
			if (!TankHit.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Explosions option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkExplosions_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!Explosions.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Wreck Smoke option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkWreckSmoke_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!WreckSmoke.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Exhaust (furnace smoke) option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkExhaust_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable(); 

			if (!Exhaust.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Advanced Low details option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkLowDetails_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!LowDetails.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Battle Birds option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkBirds_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();
				
			if (!Birds.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shot Effects option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkShotEffects_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();
				
			if (!ShotEffects.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// World of Tanks intro option change
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkIntro_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			Ui.Disable();

			if (!Intro.SetState((bool)checkboxControl.IsChecked))
			{
				System.Windows.Forms.MessageBox.Show(
					App.loc("SwitchingUnsuccessful"),
					App.loc("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		///     If the author's e-mail link clicked, open the mail client with prefilled content or warn user with message about mail client absence
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void phantasm_Click(object sender, RoutedEventArgs e)
		{
			// UseShellExecute hands the mailto URI to the default mail client. With no client
			// registered, Start throws, and the catch below turns that into a message.
			var process = new Process {StartInfo = {FileName = "mailto:author@mail.example?subject=Wot%20Tweaker%20Plus", UseShellExecute = true, RedirectStandardOutput = false}};

			try
			{
				process.Start();
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show(App.loc("UnableToEmail"), App.loc("Message"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Texture apply button clicked
		/// First action to perform
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void Button_Process(object sender, RoutedEventArgs e)
		{
			Ui.Disable();

			// The compression hint is shown only when repacking; slider value 0 means clear
			// textures.
			if (this.QualitySlider.Value != 0)
			{
			  	this.CompressHint.Visibility = Visibility.Visible;
			}

			// Terminate replaces the Apply button for as long as the job runs.
			this.BtnTerminate.Visibility = Visibility.Visible;
			var button = sender as Button;
			button.Visibility = Visibility.Collapsed;

			// create progress bar of the textures level
			// A new progress bar is added to ExpanderGrid on every click, and its Name is fixed.
			// Code that looks the bar up by this name depends on it, as does the margin, which
			// places the bar under the slider.
			var progressBar = new ProgressBar
						   {
							   Name = "TextureProgressBar",
							   Height = 10,
							   Margin = new Thickness(3, 57, 20, 20),
							   SnapsToDevicePixels = true,
							   Foreground = (Brush)new BrushConverter().ConvertFromString("#D00090FF"),
							   VerticalAlignment = VerticalAlignment.Top,
							   BorderThickness = new Thickness(1)
						   };
			this.ExpanderGrid.Children.Add(progressBar);
 
			// Textures.Process is called only after the buttons and progress bar are in place, so
			// the job starts with them already visible.
			Textures.Process();
		}

		/// <summary>
		/// Process terminating, only if Repack textures
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void Button_Terminate(object sender, RoutedEventArgs e)
		{
			var result = System.Windows.Forms.MessageBox.Show(
				App.loc("TextureRepackMsg"),
				App.loc("TextureRepack"),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				// Textures.Terminate runs only after the user confirms with OK.
				Textures.Terminate();
			}
		}

		/// <summary>
		/// Main Windows moved by left mouse click and hold.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only the left button drags; DragMove called for other buttons would raise an
			// exception.
			if (e.ChangedButton == MouseButton.Left)
			{
				this.DragMove();
			}
		}

		/// <summary>
		/// Close main window, Close button clicked
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Minimize main window into taskbar. Minimize button clicked.
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		private void BtnMinimize_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// A borderless window does not minimize with the taskbar animation, so the style
				// is switched to single border first. A failed style change must not stop the
				// minimize on the next line.
				this.WindowStyle = WindowStyle.SingleBorderWindow;
			}
			catch { }
			this.WindowState = WindowState.Minimized;
		}

		/// <summary>
		/// When main window activated (maximize from taskbar)
		/// Restore original main window style and force disabling edge resize after activating.
		/// </summary>
		/// <param name="e">Event data</param>
		protected override void OnActivated(System.EventArgs e)
		{
			try
			{
				// Restores the borderless style that BtnMinimize_Click changed, so the window
				// edges cannot be resized after it comes back from the taskbar.
				this.WindowStyle = WindowStyle.None;
			}
			catch { }

			base.OnActivated(e);
		}

		/// <summary>
		/// Slider updated, button text changed
		/// </summary>
		/// <param name="sender">The object where the event handler is attached</param>
		/// <param name="e">The event data</param>
		public void QualitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) 
		{
			var slider = sender as Slider;
			// Value 0 means clearing textures; any other value means repacking at that compression
			// level.
			this.BtnApplyTextures.Content = App.loc(slider.Value == 0 ? "ApplyTexturesClear" : "ApplyTexturesRepack");
		}

		/// <summary>
		/// Force Single core option change. Valid only when WoT NOT running.
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkMulticore_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;

			// These startup options must not change while the game is running, so the check comes
			// before Ui.Disable.
			if ( App.CheckWOTRunning() )
			{
				// when WoT running, do not allow changes
				checkboxControl.IsChecked = checkboxControl.IsChecked == null ? null : (bool?) !(bool)checkboxControl.IsChecked;
				System.Windows.Forms.MessageBox.Show(App.loc("CheckWOTRunning"), App.loc("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			Ui.Disable();
			Multicore.SetState((bool)checkboxControl.IsChecked);
		}

		/// <summary>
		/// Preload GUI textures at Startup option change. Valid only when WoT NOT running.
		///
		/// <param name="sender">Control triggered event</param>
		/// <param name="e">The event data</param>
		/// </summary>
		private void ChkPreload_Click(object sender, RoutedEventArgs e)
		{
			var checkboxControl = sender as CheckBox;
			
			// Same guard as ChkMulticore_Click: the click is rolled back before anything is
			// written.
			if (App.CheckWOTRunning())
			{
				// when WoT running, do not allow changes
				checkboxControl.IsChecked = checkboxControl.IsChecked == null ? null : (bool?)!(bool)checkboxControl.IsChecked;
				System.Windows.Forms.MessageBox.Show(App.loc("CheckWOTRunning"), App.loc("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			Ui.Disable();
			// The result of SetState is not checked here, unlike the visual option handlers.
			Preload.SetState((bool)checkboxControl.IsChecked );
		}

	}
}
