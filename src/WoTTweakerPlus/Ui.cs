namespace WoTTweakerPlus
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;

	/// <summary>
	/// State of the window's controls, shared by the option classes
	/// </summary>
	internal static class Ui
	{
		/// <summary>
		/// The application main window
		/// </summary>
		public static MainWindow MWindow;

		/// <summary>
		/// Controls disabled and enabled together
		/// </summary>
		public static List<Control> Controls;

		/// <summary>
		/// True while an option is written
		/// </summary>
		public static bool InProgress;

		/// <summary>
		/// One flag for each option, true once its state is read
		/// </summary>
		public static class ControlStates
		{
			public static bool LowDetails, Clouds, TreeWind, Destructions, Objects, TankDestruction, TankHit, Explosions,
				WreckSmoke, Exhaust, Birds, ShotEffects, Intro, Textures, Multicore, Preload, Folder;
		}

		/// <summary>
		/// Disables every control
		/// </summary>
		public static void Disable()
		{
			foreach (var control in Controls)
			{
				control.IsEnabled = false;
			}
		}

		/// <summary>
		/// Enables every control, once nothing is in progress and every option state is read
		/// </summary>
		public static void TryEnable()
		{
			if (InProgress || typeof(ControlStates).GetFields().Any(flag => !(bool)flag.GetValue(null)))
			{
				return;
			}

			foreach (var control in Controls)
			{
				control.IsEnabled = true;
			}
		}

		/// <summary>
		/// Shows the result of an option change beside its control, fading out
		/// </summary>
		/// <param name="name">The option name; a new fader replaces the old one of the same name</param>
		/// <param name="control">The control the fader is shown beside</param>
		/// <param name="result">True when the option was disabled, null when the change failed</param>
		public static void CreateFader(string name, Control control, object result)
		{
			var panel = (Panel)control.Parent;
			foreach (var old in panel.Children.OfType<TextBlock>().Where(block => block.Name == name + "Fader").ToList())
			{
				panel.Children.Remove(old);
			}

			var fader = new TextBlock
							{
								Name = name + "Fader",
								Text = App.loc(result == null ? "Error" : (bool)result ? "Disabled" : "Enabled"),
								Margin = control.Margin,
								HorizontalAlignment = HorizontalAlignment.Right,
								VerticalAlignment = control.VerticalAlignment
							};
			var fade = new DoubleAnimation(1, 0, TimeSpan.FromSeconds(2));
			fade.Completed += (sender, e) => panel.Children.Remove(fader);
			panel.Children.Add(fader);
			fader.BeginAnimation(UIElement.OpacityProperty, fade);
		}
	}
}
