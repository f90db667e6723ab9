#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    public class DisplayPortMode : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        internal System.Windows.Controls.Grid DisplayPortModeCard;
        internal System.Windows.Controls.Button DisplayPortModeToolTipButton;
        internal System.Windows.Controls.ToolTip DisplayPortModeToolTip;
        private bool _contentLoaded;

        public IXVEVO.DisplayCenter.UI.ViewModels.DisplayPortModeViewModel DisplayPortModeViewModelObj { get; set; }

        public DisplayPortMode(IXVEVO.DisplayCenter.UI.ViewModels.DisplayPortModeViewModel displayPortModeViewModel) {
            InitializeComponent();
            DisplayPortModeViewModelObj = displayPortModeViewModel;
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() => DataContext = DisplayPortModeViewModelObj);
            DisplayPortModeToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            DisplayPortModeViewModelObj.StartOSDSync();
        }

        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e) {
            DisplayPortModeToolTip.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ToolTipStyle");
            DisplayPortModeToolTip.PlacementTarget = DisplayPortModeToolTipButton;
            DisplayPortModeToolTip.IsOpen = true;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e) {
            DisplayPortModeToolTip.IsOpen = false;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }

        public void CloseDisplayPortModeToolTip() {
            if (DisplayPortModeToolTip.IsOpen) {
                DisplayPortModeToolTip.IsOpen = false;
                IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void DisplayPortModeToolTipButton_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
            CloseDisplayPortModeToolTip();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IXVEVO.DisplayCenter.UI;component/views/displayportmode.xaml", System.UriKind.Relative);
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
            this.DisplayPortModeCard = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.DisplayPortModeToolTipButton = ((System.Windows.Controls.Button)(target));

            #line 55 "..\..\..\..\views\DisplayPortMode.xaml"
            this.DisplayPortModeToolTipButton.Click += new System.Windows.RoutedEventHandler(this.ShowToolTip);

            #line default
            #line hidden

            #line 56 "..\..\..\..\views\DisplayPortMode.xaml"
            this.DisplayPortModeToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.HideToolTip);

            #line default
            #line hidden

            #line 57 "..\..\..\..\views\DisplayPortMode.xaml"
            this.DisplayPortModeToolTipButton.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.DisplayPortModeToolTipButton_PreviewMouseWheel);

            #line default
            #line hidden
            return;
            case 3:
            this.DisplayPortModeToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
