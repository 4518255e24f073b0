/*
 * Code-behind for a WPF user control whose constructor only loads its markup via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WoTTweakerPlus
{
    /// <summary>
    /// Logique d'interaction pour LoadingAnimation.xaml
    /// </summary>
    public partial class LoadingAnimation : UserControl
    {
        public LoadingAnimation()
        {
            InitializeComponent();

        }
    }
}
