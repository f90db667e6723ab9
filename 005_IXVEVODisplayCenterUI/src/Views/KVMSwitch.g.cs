#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    
    
    /// <summary>
    /// KVMSwitch
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class KVMSwitch : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid KvmSwitchCard;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button KVMToolTipButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Primitives.Popup CustomPoPuP;
        #pragma warning restore 649
        
        private bool _contentLoaded;
        private bool _isPopupOpenedByClick = false;
        private DisplayCenter.UI.ViewModels.KvmSwitchViewModel KvmSwitchViewModelObj {
            get;
            set;
        }
        
        /// <summary>
        /// Kvm Switch
        /// </summary>
        /// <param name="kvmViewModel"></param>
        public KVMSwitch(DisplayCenter.UI.ViewModels.KvmSwitchViewModel kvmViewModel) {
            this.InitializeComponent();
            this.CustomPoPuP.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);

            this.DataContext = kvmViewModel;
        }

        private void CustomPoPuP_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            if (!_isPopupOpenedByClick) {
                this.CustomPoPuP.IsOpen = false;
            }
        }
        private void KVMToolTipButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            if (!_isPopupOpenedByClick) {
                this.CustomPoPuP.IsOpen = true;
            }
        }
        private void KVMToolTipButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            if (!this.CustomPoPuP.IsMouseOver && !_isPopupOpenedByClick) {
                this.CustomPoPuP.IsOpen = false;
            }
        }

        private void KVMToolTipButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (this.CustomPoPuP.IsOpen && _isPopupOpenedByClick)
            {
                this.CustomPoPuP.IsOpen = false;
                _isPopupOpenedByClick = false;
            }
            else
            {
                this.CustomPoPuP.IsOpen = true;
                _isPopupOpenedByClick = true;
            }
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
            global::System.Uri resourceLocater = new global::System.Uri("/IXVEVO.DisplayCenter.UI;component/views/kvmswitch.xaml", global::System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.KvmSwitchCard = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.KVMToolTipButton = ((System.Windows.Controls.Button)(target));
            
            #line 8 "..\..\..\..\Views\KVMSwitch.xaml"
            this.KVMToolTipButton.Click += new System.Windows.RoutedEventHandler(this.KVMToolTipButton_Click);
            
            #line default
            #line hidden
            
            #line 10 "..\..\..\..\Views\KVMSwitch.xaml"
            this.KVMToolTipButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.KVMToolTipButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 12 "..\..\..\..\Views\KVMSwitch.xaml"
            this.KVMToolTipButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.KVMToolTipButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 3:
            this.CustomPoPuP = ((System.Windows.Controls.Primitives.Popup)(target));
            
            #line 26 "..\..\..\..\Views\KVMSwitch.xaml"
            this.CustomPoPuP.MouseLeave += new System.Windows.Input.MouseEventHandler(this.CustomPoPuP_MouseLeave);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
