#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    
    
    /// <summary>
    /// InputSource
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class InputSource : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button InputToolTipButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip InputToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.SliderButton AutoSwitch;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button SwitchFromUSBCToolTipButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip SwitchFromUSBCToolTip;
        #pragma warning restore 649
        
        private bool _contentLoaded;
        public DisplayCenter.UI.ViewModels.InputSourceViewModel InputsourceViewModelObj {
            get;
            set;
        }
        
        public InputSource(DisplayCenter.UI.ViewModels.InputSourceViewModel inputSourceViewModel) {
            this.InitializeComponent();
            this.SetDataContext(inputSourceViewModel);

            this.InputToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.SwitchFromUSBCToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.InputsourceViewModelObj.InitializeViewModelAsync();
            this.InputsourceViewModelObj.StartOSDSync();
        }
        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e) {
            string clickedButtonName = ((System.Windows.Controls.ContentControl)sender).Name;
            if (clickedButtonName == "InputToolTipButton") {
                this.InputToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                this.InputToolTip.PlacementTarget = this.InputToolTipButton;
                this.InputToolTip.IsOpen = true;
            }
            if (clickedButtonName == "SwitchFromUSBCToolTipButton") {
                this.SwitchFromUSBCToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                this.SwitchFromUSBCToolTip.PlacementTarget = this.SwitchFromUSBCToolTipButton;
                this.SwitchFromUSBCToolTip.IsOpen = true;
            }
            DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e) {
            string clickedButtonName = ((System.Windows.Controls.ContentControl)sender).Name;
            if (clickedButtonName == "InputToolTipButton") {
                this.InputToolTip.IsOpen = false;
            }
            if (clickedButtonName == "SwitchFromUSBCToolTipButton") {
                this.SwitchFromUSBCToolTip.IsOpen = false;
            }
            DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Closing tooltip
        /// </summary>
        public void CloseInputToolTip() {
            if (this.InputToolTip.IsOpen) {
                this.InputToolTip.IsOpen = false;
                DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
            }
            if (this.SwitchFromUSBCToolTip.IsOpen) {
                this.SwitchFromUSBCToolTip.IsOpen = false;
                DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
            }
        }
        internal void SetDataContext(DisplayCenter.UI.ViewModels.InputSourceViewModel inputSourceViewModel) {
            this.InputsourceViewModelObj = inputSourceViewModel;
            this.DataContext = this.InputsourceViewModelObj;
        }

        private void Grid_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
            this.CloseInputToolTip();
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
            global::System.Uri resourceLocater = new global::System.Uri("/IXVEVO.DisplayCenter.UI;component/views/inputsource.xaml", global::System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        internal global::System.Delegate _CreateDelegate(global::System.Type delegateType, string handler) {
            return global::System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            
            #line 8 "..\..\..\..\Views\InputSource.xaml"
            ((System.Windows.Controls.Grid)(target)).PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.Grid_PreviewMouseWheel);
            
            #line default
            #line hidden
            return;
            case 2:
            this.InputToolTipButton = ((System.Windows.Controls.Button)(target));
            
            #line 125 "..\..\..\..\Views\InputSource.xaml"
            this.InputToolTipButton.Click += new System.Windows.RoutedEventHandler(this.ShowToolTip);
            
            #line default
            #line hidden
            
            #line 127 "..\..\..\..\Views\InputSource.xaml"
            this.InputToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.HideToolTip);
            
            #line default
            #line hidden
            return;
            case 3:
            this.InputToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 4:
            this.AutoSwitch = ((IXVEVO.DisplayCenter.UI.Views.SliderButton)(target));
            return;
            case 5:
            this.SwitchFromUSBCToolTipButton = ((System.Windows.Controls.Button)(target));
            
            #line 159 "..\..\..\..\Views\InputSource.xaml"
            this.SwitchFromUSBCToolTipButton.Click += new System.Windows.RoutedEventHandler(this.ShowToolTip);
            
            #line default
            #line hidden
            
            #line 161 "..\..\..\..\Views\InputSource.xaml"
            this.SwitchFromUSBCToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.HideToolTip);
            
            #line default
            #line hidden
            return;
            case 6:
            this.SwitchFromUSBCToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
