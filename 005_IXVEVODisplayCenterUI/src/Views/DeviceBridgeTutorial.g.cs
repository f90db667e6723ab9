#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    public class DeviceBridgeTutorial : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        internal IXVEVO.DisplayCenter.UI.Views.DeviceBridgeTutorial DeviceBridgeTutorialPage;
        internal System.Windows.Controls.Button CloseButton;
        internal System.Windows.Controls.Grid TutScreen1;
        internal System.Windows.Controls.Grid TutScreen2;
        internal System.Windows.Controls.Grid TutScreen3;
        internal System.Windows.Controls.Grid TutScreen4;
        internal System.Windows.Controls.Grid TutScreen5;
        internal System.Windows.Controls.Button start;
        internal System.Windows.Controls.Button next;
        internal System.Windows.Controls.Button skip;
        internal System.Windows.Controls.Button done;
        internal System.Windows.Shapes.Ellipse Circle1;
        internal System.Windows.Shapes.Ellipse Circle2;
        internal System.Windows.Shapes.Ellipse Circle3;
        internal System.Windows.Shapes.Ellipse Circle4;
        internal System.Windows.Shapes.Ellipse Circle5;
        private bool _contentLoaded;

        public IXVEVO.DisplayCenter.UI.ViewModels.DeviceBridgeTutorialViewModel devicebridgeTutorialViewModelObj { get; set; }

        public DeviceBridgeTutorial(IXVEVO.DisplayCenter.UI.ViewModels.DeviceBridgeTutorialViewModel devicebridgeTutorialViewModelObj) {
            InitializeComponent();
            SetDataContext(devicebridgeTutorialViewModelObj);
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            Windows.System.Launcher.LaunchUriAsync(e.Uri);
            e.Handled = true;
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            Close();
        }

        internal void SetDataContext(IXVEVO.DisplayCenter.UI.ViewModels.DeviceBridgeTutorialViewModel deviceBridgeViewModel) {
            devicebridgeTutorialViewModelObj = deviceBridgeViewModel;
            DataContext = devicebridgeTutorialViewModelObj;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IXVEVO.DisplayCenter.UI;component/views/devicebridgetutorial.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.DeviceBridgeTutorialPage = ((IXVEVO.DisplayCenter.UI.Views.DeviceBridgeTutorial)(target));
            return;
            case 2:
            this.CloseButton = ((System.Windows.Controls.Button)(target));

            #line 39 "..\..\..\..\views\DeviceBridgeTutorial.xaml"
            this.CloseButton.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);

            #line default
            #line hidden
            return;
            case 3:
            this.TutScreen1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.TutScreen2 = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.TutScreen3 = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.TutScreen4 = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            this.TutScreen5 = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.start = ((System.Windows.Controls.Button)(target));
            return;
            case 9:
            this.next = ((System.Windows.Controls.Button)(target));
            return;
            case 10:
            this.skip = ((System.Windows.Controls.Button)(target));

            #line 148 "..\..\..\..\views\DeviceBridgeTutorial.xaml"
            this.skip.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);

            #line default
            #line hidden
            return;
            case 11:
            this.done = ((System.Windows.Controls.Button)(target));

            #line 157 "..\..\..\..\views\DeviceBridgeTutorial.xaml"
            this.done.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);

            #line default
            #line hidden
            return;
            case 12:
            this.Circle1 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 13:
            this.Circle2 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 14:
            this.Circle3 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 15:
            this.Circle4 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            case 16:
            this.Circle5 = ((System.Windows.Shapes.Ellipse)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
