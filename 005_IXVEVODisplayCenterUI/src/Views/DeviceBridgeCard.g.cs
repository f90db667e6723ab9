#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    public class DeviceBridgeCard : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        private bool _isPopupOpenedByClick;
        internal System.Windows.Controls.Grid DeviceBridgeCards;
        internal System.Windows.Controls.Button DeviceBridgeToolTipButton;
        internal System.Windows.Controls.Primitives.Popup CustomPoPuP;
        internal System.Windows.Controls.Grid DbInstall;
        internal System.Windows.Controls.Grid DbInstalling;
        internal System.Windows.Controls.Grid DbInstallFail;
        internal System.Windows.Controls.Grid DbCompleted;
        internal System.Windows.Controls.Grid DbUpdate;
        internal System.Windows.Controls.Button DBCardToolTipButton;
        internal System.Windows.Controls.ToolTip DBCardToolTip;
        internal System.Windows.Controls.Button CheckUpdate;
        internal System.Windows.Controls.Grid DbUpdateChecking;
        internal ProgressRing Progress;
        internal System.Windows.Controls.Grid DbNoUpdateAvailable;
        internal System.Windows.Controls.ToolTip FileTransferTooltip2;
        internal System.Windows.Controls.Grid DbUpdateAvailable;
        internal System.Windows.Controls.ToolTip FileTransferTooltip3;
        private bool _contentLoaded;

        public IXVEVO.DisplayCenter.UI.ViewModels.DeviceBridgeViewModel DeviceBridgeViewModelObj { get; set; }

        public DeviceBridgeCard(IXVEVO.DisplayCenter.UI.ViewModels.DeviceBridgeViewModel deviceBridgeViewModelObj) {
            InitializeComponent();
            DBCardToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            FileTransferTooltip2.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            FileTransferTooltip3.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            CustomPoPuP.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            SetDataContext(deviceBridgeViewModelObj);
            DeviceBridgeViewModelObj.StartOSDSync();
        }

        internal void SetSubscribeMsg() {
            DeviceBridgeViewModelObj.SubscribeMsg();
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            Windows.System.Launcher.LaunchUriAsync(e.Uri);
            e.Handled = true;
        }

        private System.Windows.Controls.ToolTip GetCardToolTip(object sender) {
            return (sender as System.Windows.Controls.Button)?.ToolTip as System.Windows.Controls.ToolTip ?? DBCardToolTip;
        }

        private void DBCardToolTipButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.ToolTip cardToolTip = GetCardToolTip(sender);
            cardToolTip.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ToolTipStyle");
            cardToolTip.PlacementTarget = sender as System.Windows.UIElement ?? DBCardToolTipButton;
            cardToolTip.IsOpen = true;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void DBCardToolTipButton_LostFocus(object sender, System.Windows.RoutedEventArgs e) {
            GetCardToolTip(sender).IsOpen = false;
            IXVEVO.DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }

        private void CustomPoPuP_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            CustomPoPuP.IsOpen = false;
            _isPopupOpenedByClick = false;
        }

        private void DeviceBridgeToolTipButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (CustomPoPuP.IsOpen) {
                CustomPoPuP.IsOpen = false;
            }

            CustomPoPuP.IsOpen = true;
        }

        private void DeviceBridgeToolTipButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            if (!_isPopupOpenedByClick) {
                CustomPoPuP.IsOpen = true;
            }
        }

        private void DeviceBridgeToolTipButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            if (!CustomPoPuP.IsMouseOver) {
                CustomPoPuP.IsOpen = false;
                _isPopupOpenedByClick = false;
            }
        }

        internal void SetDataContext(IXVEVO.DisplayCenter.UI.ViewModels.DeviceBridgeViewModel deviceBridgeViewModel) {
            DeviceBridgeViewModelObj = deviceBridgeViewModel;
            DataContext = deviceBridgeViewModel;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IXVEVO.DisplayCenter.UI;component/views/devicebridgecard.xaml", System.UriKind.Relative);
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
            this.DeviceBridgeCards = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.DeviceBridgeToolTipButton = ((System.Windows.Controls.Button)(target));

            #line 59 "..\..\..\..\views\DeviceBridgeCard.xaml"
                        this.DeviceBridgeToolTipButton.Click += new System.Windows.RoutedEventHandler(this.DeviceBridgeToolTipButton_Click);

            #line default
            #line hidden

            #line 60 "..\..\..\..\views\DeviceBridgeCard.xaml"
            this.DeviceBridgeToolTipButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.DeviceBridgeToolTipButton_MouseEnter);

            #line default
            #line hidden

            #line 61 "..\..\..\..\views\DeviceBridgeCard.xaml"
            this.DeviceBridgeToolTipButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.DeviceBridgeToolTipButton_MouseLeave);

            #line default
            #line hidden
            return;
            case 3:
            this.CustomPoPuP = ((System.Windows.Controls.Primitives.Popup)(target));

            #line 74 "..\..\..\..\views\DeviceBridgeCard.xaml"
                this.CustomPoPuP.MouseLeave += new System.Windows.Input.MouseEventHandler(this.CustomPoPuP_MouseLeave);

            #line default
            #line hidden
            return;
            case 4:
            this.DbInstall = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.DbInstalling = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.DbInstallFail = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            this.DbCompleted = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.DbUpdate = ((System.Windows.Controls.Grid)(target));
            return;
            case 9:
            this.DBCardToolTipButton = ((System.Windows.Controls.Button)(target));

            #line 117 "..\..\..\..\views\DeviceBridgeCard.xaml"
                        this.DBCardToolTipButton.Click += new System.Windows.RoutedEventHandler(this.DBCardToolTipButton_Click);

            #line default
            #line hidden

            #line 118 "..\..\..\..\views\DeviceBridgeCard.xaml"
            this.DBCardToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.DBCardToolTipButton_LostFocus);

            #line default
            #line hidden
            return;
            case 10:
            this.DBCardToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 11:
            this.CheckUpdate = ((System.Windows.Controls.Button)(target));
            return;
            case 12:
            this.DbUpdateChecking = ((System.Windows.Controls.Grid)(target));
            return;
            case 13:
            this.Progress = ((ProgressRing)(target));
            return;
            case 14:
            this.DbNoUpdateAvailable = ((System.Windows.Controls.Grid)(target));
            return;
            case 15:

            #line 231 "..\..\..\..\views\DeviceBridgeCard.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.DBCardToolTipButton_Click);

            #line default
            #line hidden

            #line 237 "..\..\..\..\views\DeviceBridgeCard.xaml"
            ((System.Windows.Controls.Button)(target)).LostFocus += new System.Windows.RoutedEventHandler(this.DBCardToolTipButton_LostFocus);

            #line default
            #line hidden
            return;
            case 16:
            this.FileTransferTooltip2 = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 17:
            this.DbUpdateAvailable = ((System.Windows.Controls.Grid)(target));
            return;
            case 18:

            #line 163 "..\..\..\..\views\DeviceBridgeCard.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.DBCardToolTipButton_Click);

            #line default
            #line hidden

            #line 164 "..\..\..\..\views\DeviceBridgeCard.xaml"
            ((System.Windows.Controls.Button)(target)).LostFocus += new System.Windows.RoutedEventHandler(this.DBCardToolTipButton_LostFocus);

            #line default
            #line hidden
            return;
            case 19:
            this.FileTransferTooltip3 = ((System.Windows.Controls.ToolTip)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
