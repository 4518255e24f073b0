namespace WoTTweakerPlus {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 16 "..\..\MainWindow.xaml"
        internal WoTTweakerPlus.MainWindow Window;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\MainWindow.xaml"
        internal Microsoft.Windows.Shell.TaskbarItemInfo TaskBarItemInfo;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock AppTitleCaption;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock AppTitleBuild;
        
        #line default
        #line hidden
        
        
        #line 69 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblFolder;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\MainWindow.xaml"
        internal WoTTweakerPlus.FolderEntry FolderControl;
        
        #line default
        #line hidden
        
        
        #line 116 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid CleanupGrid;
        
        #line default
        #line hidden
        
        
        #line 121 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid MainGrid;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkMulticore;
        
        #line default
        #line hidden
        
        
        #line 126 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkPreload;
        
        #line default
        #line hidden
        
        
        #line 128 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkLowDetails;
        
        #line default
        #line hidden
        
        
        #line 129 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkExhaust;
        
        #line default
        #line hidden
        
        
        #line 130 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkWreckSmoke;
        
        #line default
        #line hidden
        
        
        #line 131 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkShotEffects;
        
        #line default
        #line hidden
        
        
        #line 132 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkExplosions;
        
        #line default
        #line hidden
        
        
        #line 133 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkTankHit;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkTankDestruction;
        
        #line default
        #line hidden
        
        
        #line 135 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkObjects;
        
        #line default
        #line hidden
        
        
        #line 136 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkTreeWind;
        
        #line default
        #line hidden
        
        
        #line 137 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkDestructions;
        
        #line default
        #line hidden
        
        
        #line 138 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkShowClouds;
        
        #line default
        #line hidden
        
        
        #line 139 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkBirds;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkIntro;
        
        #line default
        #line hidden
        
        
        #line 141 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox ChkDisableNoobs;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Expander Expander;
        
        #line default
        #line hidden
        
        
        #line 159 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid ExpanderGrid;
        
        #line default
        #line hidden
        
        
        #line 160 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblCompressRatio;
        
        #line default
        #line hidden
        
        
        #line 161 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Slider QualitySlider;
        
        #line default
        #line hidden
        
        
        #line 162 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblRatio0;
        
        #line default
        #line hidden
        
        
        #line 163 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblRatio50;
        
        #line default
        #line hidden
        
        
        #line 164 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblRatio75;
        
        #line default
        #line hidden
        
        
        #line 165 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblRatio88;
        
        #line default
        #line hidden
        
        
        #line 166 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblRatio94;
        
        #line default
        #line hidden
        
        
        #line 167 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LblRatio97;
        
        #line default
        #line hidden
        
        
        #line 169 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button BtnApplyTextures;
        
        #line default
        #line hidden
        
        
        #line 170 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button BtnTerminate;
        
        #line default
        #line hidden
        
        
        #line 175 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock CompressHint;
        
        #line default
        #line hidden
        
        
        #line 197 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock Exclusive;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/WoTTweakerPlus;component/mainwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Window = ((WoTTweakerPlus.MainWindow)(target));
            
            #line 20 "..\..\MainWindow.xaml"
            this.Window.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_OnClosing);
            
            #line default
            #line hidden
            
            #line 21 "..\..\MainWindow.xaml"
            this.Window.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Window_MouseDown);
            
            #line default
            #line hidden
            return;
            case 2:
            this.TaskBarItemInfo = ((Microsoft.Windows.Shell.TaskbarItemInfo)(target));
            return;
            case 3:
            this.AppTitleCaption = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.AppTitleBuild = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            
            #line 62 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnMinimize_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            
            #line 63 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnClose_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            this.LblFolder = ((System.Windows.Controls.Label)(target));
            return;
            case 8:
            this.FolderControl = ((WoTTweakerPlus.FolderEntry)(target));
            return;
            case 9:
            this.CleanupGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 10:
            this.MainGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 11:
            this.ChkMulticore = ((System.Windows.Controls.CheckBox)(target));
            
            #line 125 "..\..\MainWindow.xaml"
            this.ChkMulticore.Click += new System.Windows.RoutedEventHandler(this.ChkMulticore_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this.ChkPreload = ((System.Windows.Controls.CheckBox)(target));
            
            #line 126 "..\..\MainWindow.xaml"
            this.ChkPreload.Click += new System.Windows.RoutedEventHandler(this.ChkPreload_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this.ChkLowDetails = ((System.Windows.Controls.CheckBox)(target));
            
            #line 128 "..\..\MainWindow.xaml"
            this.ChkLowDetails.Click += new System.Windows.RoutedEventHandler(this.ChkLowDetails_Click);
            
            #line default
            #line hidden
            return;
            case 14:
            this.ChkExhaust = ((System.Windows.Controls.CheckBox)(target));
            
            #line 129 "..\..\MainWindow.xaml"
            this.ChkExhaust.Click += new System.Windows.RoutedEventHandler(this.ChkExhaust_Click);
            
            #line default
            #line hidden
            return;
            case 15:
            this.ChkWreckSmoke = ((System.Windows.Controls.CheckBox)(target));
            
            #line 130 "..\..\MainWindow.xaml"
            this.ChkWreckSmoke.Click += new System.Windows.RoutedEventHandler(this.ChkWreckSmoke_Click);
            
            #line default
            #line hidden
            return;
            case 16:
            this.ChkShotEffects = ((System.Windows.Controls.CheckBox)(target));
            
            #line 131 "..\..\MainWindow.xaml"
            this.ChkShotEffects.Click += new System.Windows.RoutedEventHandler(this.ChkShotEffects_Click);
            
            #line default
            #line hidden
            return;
            case 17:
            this.ChkExplosions = ((System.Windows.Controls.CheckBox)(target));
            
            #line 132 "..\..\MainWindow.xaml"
            this.ChkExplosions.Click += new System.Windows.RoutedEventHandler(this.ChkExplosions_Click);
            
            #line default
            #line hidden
            return;
            case 18:
            this.ChkTankHit = ((System.Windows.Controls.CheckBox)(target));
            
            #line 133 "..\..\MainWindow.xaml"
            this.ChkTankHit.Click += new System.Windows.RoutedEventHandler(this.chkTankHit_Click);
            
            #line default
            #line hidden
            return;
            case 19:
            this.ChkTankDestruction = ((System.Windows.Controls.CheckBox)(target));
            
            #line 134 "..\..\MainWindow.xaml"
            this.ChkTankDestruction.Click += new System.Windows.RoutedEventHandler(this.chkTankDestruction_Click);
            
            #line default
            #line hidden
            return;
            case 20:
            this.ChkObjects = ((System.Windows.Controls.CheckBox)(target));
            
            #line 135 "..\..\MainWindow.xaml"
            this.ChkObjects.Click += new System.Windows.RoutedEventHandler(this.chkObjects_Click);
            
            #line default
            #line hidden
            return;
            case 21:
            this.ChkTreeWind = ((System.Windows.Controls.CheckBox)(target));
            
            #line 136 "..\..\MainWindow.xaml"
            this.ChkTreeWind.Click += new System.Windows.RoutedEventHandler(this.chkTreeWind_Click);
            
            #line default
            #line hidden
            return;
            case 22:
            this.ChkDestructions = ((System.Windows.Controls.CheckBox)(target));
            
            #line 137 "..\..\MainWindow.xaml"
            this.ChkDestructions.Click += new System.Windows.RoutedEventHandler(this.chkDestructions_Click);
            
            #line default
            #line hidden
            return;
            case 23:
            this.ChkShowClouds = ((System.Windows.Controls.CheckBox)(target));
            
            #line 138 "..\..\MainWindow.xaml"
            this.ChkShowClouds.Click += new System.Windows.RoutedEventHandler(this.chkShowClouds_Click);
            
            #line default
            #line hidden
            return;
            case 24:
            this.ChkBirds = ((System.Windows.Controls.CheckBox)(target));
            
            #line 139 "..\..\MainWindow.xaml"
            this.ChkBirds.Click += new System.Windows.RoutedEventHandler(this.ChkBirds_Click);
            
            #line default
            #line hidden
            return;
            case 25:
            this.ChkIntro = ((System.Windows.Controls.CheckBox)(target));
            
            #line 140 "..\..\MainWindow.xaml"
            this.ChkIntro.Click += new System.Windows.RoutedEventHandler(this.ChkIntro_Click);
            
            #line default
            #line hidden
            return;
            case 26:
            this.ChkDisableNoobs = ((System.Windows.Controls.CheckBox)(target));
            
            #line 141 "..\..\MainWindow.xaml"
            this.ChkDisableNoobs.Click += new System.Windows.RoutedEventHandler(this.chkDisableNoobs_Click);
            
            #line default
            #line hidden
            return;
            case 27:
            this.Expander = ((System.Windows.Controls.Expander)(target));
            return;
            case 28:
            this.ExpanderGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 29:
            this.LblCompressRatio = ((System.Windows.Controls.Label)(target));
            return;
            case 30:
            this.QualitySlider = ((System.Windows.Controls.Slider)(target));
            
            #line 161 "..\..\MainWindow.xaml"
            this.QualitySlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.QualitySlider_ValueChanged);
            
            #line default
            #line hidden
            return;
            case 31:
            this.LblRatio0 = ((System.Windows.Controls.Label)(target));
            return;
            case 32:
            this.LblRatio50 = ((System.Windows.Controls.Label)(target));
            return;
            case 33:
            this.LblRatio75 = ((System.Windows.Controls.Label)(target));
            return;
            case 34:
            this.LblRatio88 = ((System.Windows.Controls.Label)(target));
            return;
            case 35:
            this.LblRatio94 = ((System.Windows.Controls.Label)(target));
            return;
            case 36:
            this.LblRatio97 = ((System.Windows.Controls.Label)(target));
            return;
            case 37:
            this.BtnApplyTextures = ((System.Windows.Controls.Button)(target));
            
            #line 169 "..\..\MainWindow.xaml"
            this.BtnApplyTextures.Click += new System.Windows.RoutedEventHandler(this.Button_Process);
            
            #line default
            #line hidden
            return;
            case 38:
            this.BtnTerminate = ((System.Windows.Controls.Button)(target));
            
            #line 170 "..\..\MainWindow.xaml"
            this.BtnTerminate.Click += new System.Windows.RoutedEventHandler(this.Button_Terminate);
            
            #line default
            #line hidden
            return;
            case 39:
            this.CompressHint = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 40:
            
            #line 183 "..\..\MainWindow.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.phantasm_Click);
            
            #line default
            #line hidden
            return;
            case 41:
            this.Exclusive = ((System.Windows.Controls.TextBlock)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
