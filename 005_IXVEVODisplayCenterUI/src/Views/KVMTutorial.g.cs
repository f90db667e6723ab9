#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    
    
    /// <summary>
    /// KVMTutorial
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class KVMTutorial : global::System.Windows.Window, global::System.Windows.Markup.IComponentConnector {
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.KVMTutorial KVMTutorialPage;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid KVMTutorialGrid;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button CloseButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid KVMIntroScreen;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid KVMTut1;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.TextBlock HeaderSting;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid KVMTut2;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid KVMTut3;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Shapes.Ellipse Circle1;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Shapes.Ellipse Circle2;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Shapes.Ellipse Circle3;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button next;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button start;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button skip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button done;
        #pragma warning restore 649
        
        private bool _contentLoaded;
        public DisplayCenter.UI.ViewModels.KVMTutorialViewModel KVMTutorialViewModelObj {
            get;
            set;
        }

        public KVMTutorial(DisplayCenter.UI.ViewModels.KVMTutorialViewModel kvmTututViewModel) {
            this.InitializeComponent();
            this.DataContext = kvmTututViewModel;
        }
        internal void SetDataContext(DisplayCenter.UI.ViewModels.KVMTutorialViewModel kvmTutorialViewModel) {
            this.KVMTutorialViewModelObj = kvmTutorialViewModel;
            this.DataContext = this.KVMTutorialViewModelObj;
        }

        /// <summary>
        /// Closes the KVMTutorial Screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }

            _contentLoaded = true;
            global::System.Uri resourceLocater = new global::System.Uri("/IXVEVO.DisplayCenter.UI;component/views/kvmtutorial.xaml", global::System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.KVMTutorialPage = ((IXVEVO.DisplayCenter.UI.Views.KVMTutorial)(target));
            return;
            case 2:
            this.KVMTutorialGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.CloseButton = ((System.Windows.Controls.Button)(target));
            
            #line 60 "..\..\..\..\Views\KVMTutorial.xaml"
            this.CloseButton.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.KVMIntroScreen = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.KVMTut1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.HeaderSting = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.KVMTut2 = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.KVMTut3 = ((System.Windows.Controls.Grid)(target));
            return;
            case 9:
            this.Circle1 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 10:
            this.Circle2 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 11:
            this.Circle3 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 12:
            this.next = ((System.Windows.Controls.Button)(target));
            return;
            case 13:
            this.start = ((System.Windows.Controls.Button)(target));
            return;
            case 14:
            this.skip = ((System.Windows.Controls.Button)(target));
            
            #line 278 "..\..\..\..\Views\KVMTutorial.xaml"
            this.skip.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);
            
            #line default
            #line hidden
            return;
            case 15:
            this.done = ((System.Windows.Controls.Button)(target));
            
            #line 296 "..\..\..\..\Views\KVMTutorial.xaml"
            this.done.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
