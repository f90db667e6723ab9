#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    public class EnhanceLightSettings : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        internal System.Windows.Controls.Button EnhancedLightingToolTipButton;
        internal System.Windows.Controls.ToolTip EnhancedLightingToolTip;
        internal SliderButton EnhancedToggle;
        internal System.Windows.Controls.RadioButton ColorRadioButton;
        internal System.Windows.Controls.RadioButton CustomColorRadiobutton;
        internal System.Windows.Controls.Slider ColorSlider;
        internal System.Windows.Controls.Slider CustomColorSlider;
        internal System.Windows.Controls.Button WidgetToolTipButton;
        internal System.Windows.Controls.ToolTip WidgetToolTip;
        private bool _contentLoaded;

        public EnhanceLightSettings(IXVEVO.DisplayCenter.UI.ViewModels.EnhanceLightSettingsViewModel enhanceLightSettingsViewModel) {
            InitializeComponent();
            DataContext = enhanceLightSettingsViewModel;
            WidgetToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            EnhancedLightingToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            enhanceLightSettingsViewModel.StartOSDSync();
        }

        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e) {
            WidgetToolTip.PlacementTarget = WidgetToolTipButton;
            WidgetToolTip.IsOpen = true;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e) {
            WidgetToolTip.IsOpen = false;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }

        private void ShowEnhancedLightToolTip(object sender, System.Windows.RoutedEventArgs e) {
            EnhancedLightingToolTip.PlacementTarget = EnhancedLightingToolTipButton;
            EnhancedLightingToolTip.IsOpen = true;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideEnhancedLightToolTip(object sender, System.Windows.RoutedEventArgs e) {
            EnhancedLightingToolTip.IsOpen = false;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }

        public void CloseEnhancedLightToolTip() {
            if (EnhancedLightingToolTip.IsOpen) {
                EnhancedLightingToolTip.IsOpen = false;
                IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
            }

            if (WidgetToolTip.IsOpen) {
                WidgetToolTip.IsOpen = false;
                IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IXVEVO.DisplayCenter.UI;component/views/enhancelightsettings.xaml", System.UriKind.Relative);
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
            this.EnhancedLightingToolTipButton = ((System.Windows.Controls.Button)(target));

            #line 41 "..\..\..\..\views\enhancelightsettings.xaml"
            this.EnhancedLightingToolTipButton.Click += new System.Windows.RoutedEventHandler(this.ShowEnhancedLightToolTip);

            #line default
            #line hidden

            #line 42 "..\..\..\..\views\enhancelightsettings.xaml"
            this.EnhancedLightingToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.HideEnhancedLightToolTip);

            #line default
            #line hidden
            return;
            case 2:
            this.EnhancedLightingToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 3:
            this.EnhancedToggle = ((SliderButton)(target));
            return;
            case 4:
            this.ColorRadioButton = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 5:
            this.CustomColorRadiobutton = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 6:
            this.ColorSlider = ((System.Windows.Controls.Slider)(target));
            return;
            case 7:
            this.CustomColorSlider = ((System.Windows.Controls.Slider)(target));
            return;
            case 8:
            this.WidgetToolTipButton = ((System.Windows.Controls.Button)(target));

            #line 255 "..\..\..\..\views\enhancelightsettings.xaml"
            this.WidgetToolTipButton.Click += new System.Windows.RoutedEventHandler(this.ShowToolTip);

            #line default
            #line hidden

            #line 256 "..\..\..\..\views\enhancelightsettings.xaml"
            this.WidgetToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.HideToolTip);

            #line default
            #line hidden
            return;
            case 9:
            this.WidgetToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
