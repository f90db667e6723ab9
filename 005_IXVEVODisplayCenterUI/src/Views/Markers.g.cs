#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    
    
    /// <summary>
    /// Markers
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Markers : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {
        
        private readonly IXVEVO.Displays.Log.ILogger logger;
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Grid MarkersCard;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.Button MarkersToolTipButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip MarkersToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.SliderButton MarkerToggle;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.SliderButton SafeArea;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.SliderButton CaptionToggle;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.SliderButton CrossToggle;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal IXVEVO.DisplayCenter.UI.Views.SliderButton ThirdsToggle;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersWhiteButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip WhiteToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersRedButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip RedToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersGreenButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip GreenToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersBlueButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip BlueToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersCyanButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip CyanToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersMagentaButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip MagentaToolTip;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.RadioButton MarkersYellowButton;
        #pragma warning restore 649
        
        
        #pragma warning disable 649
        internal global::System.Windows.Controls.ToolTip YellowToolTip;
        #pragma warning restore 649
        
        private bool _contentLoaded;
        public DisplayCenter.UI.ViewModels.MarkersViewModel MarkersViewModelObj {
            get;
            set;
        }
        public Markers(IXVEVO.Displays.Log.ILogger loggerInstance, 
            DisplayCenter.UI.ViewModels.MarkersViewModel markersViewModelObj) {
            this.logger = loggerInstance;
            this.MarkersViewModelObj = markersViewModelObj;
            this.logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Markers:Application has Entered constructor");

            this.InitializeComponent();

            this.SetDataContext(this.MarkersViewModelObj);

            this.MarkersToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.WhiteToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.RedToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.GreenToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.BlueToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.CyanToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.MagentaToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            this.YellowToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);

            this.MarkersViewModelObj.InitializeViewModelAsync();
            this.MarkersViewModelObj.StartOSDSync();
        }

        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e) {
            this.MarkersToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            this.MarkersToolTip.PlacementTarget = this.MarkersToolTipButton;
            this.MarkersToolTip.IsOpen = true;
            DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e) {

            this.MarkersToolTip.IsOpen = false;
            DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }

        public void CloseMarkersToolTip() {
            if (this.MarkersToolTip.IsOpen) {
                this.MarkersToolTip.IsOpen = false;
                DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
            }
        }
        private void MarkersButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            string clikedButtonName = ((System.Windows.Controls.ContentControl)sender).Name;
            switch (clikedButtonName) {
                case "MarkersWhiteButton":
                    this.WhiteToolTip.PlacementTarget = this.MarkersWhiteButton;
                    this.WhiteToolTip.IsOpen = true;
                    break;
                case "MarkersRedButton":
                    this.RedToolTip.PlacementTarget = this.MarkersRedButton;
                    this.RedToolTip.IsOpen = true;
                    break;
                case "MarkersGreenButton":
                    this.GreenToolTip.PlacementTarget = this.MarkersGreenButton;
                    this.GreenToolTip.IsOpen = true;
                    break;
                case "MarkersBlueButton":
                    this.BlueToolTip.PlacementTarget = this.MarkersBlueButton;
                    this.BlueToolTip.IsOpen = true;
                    break;
                case "MarkersCyanButton":
                    this.CyanToolTip.PlacementTarget = this.MarkersCyanButton;
                    this.CyanToolTip.IsOpen = true;
                    break;
                case "MarkersMagentaButton":
                    this.MagentaToolTip.PlacementTarget = this.MarkersMagentaButton;
                    this.MagentaToolTip.IsOpen = true;
                    break;
                case "MarkersYellowButton":
                    this.YellowToolTip.PlacementTarget = this.MarkersYellowButton;
                    this.YellowToolTip.IsOpen = true;
                    break;
            }
            DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void MarkersButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            string clikedButtonName = ((System.Windows.Controls.ContentControl)sender).Name;
            switch (clikedButtonName) {
                case "MarkersWhiteButton":
                    this.WhiteToolTip.IsOpen = false;
                    break;
                case "MarkersRedButton":
                    this.RedToolTip.IsOpen = false;
                    break;
                case "MarkersGreenButton":
                    this.GreenToolTip.IsOpen = false;
                    break;
                case "MarkersBlueButton":
                    this.BlueToolTip.IsOpen = false;
                    break;
                case "MarkersCyanButton":
                    this.CyanToolTip.IsOpen = false;
                    break;
                case "MarkersMagentaButton":
                    this.MagentaToolTip.IsOpen = false;
                    break;
                case "MarkersYellowButton":
                    this.YellowToolTip.IsOpen = false;
                    break;
            }
            DisplayCenter.UI.Helpers.ApplicationSetter.IsToolTipClicked = false;
        }
        internal void SetDataContext(DisplayCenter.UI.ViewModels.MarkersViewModel markersViewModelObj) {
            this.MarkersViewModelObj = markersViewModelObj;
            this.DataContext = this.MarkersViewModelObj;
        }
        /// <summary>
        /// To close the tooltip on mouse wheel scroll
        /// </summary>
        private void MarkersToolTipButton_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
            this.CloseMarkersToolTip();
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
            global::System.Uri resourceLocater = new global::System.Uri("/IXVEVO.DisplayCenter.UI;component/views/markers.xaml", global::System.UriKind.Relative);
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
            this.MarkersCard = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.MarkersToolTipButton = ((System.Windows.Controls.Button)(target));
            
            #line 8 "..\..\..\..\Views\Markers.xaml"
            this.MarkersToolTipButton.Click += new System.Windows.RoutedEventHandler(this.ShowToolTip);
            
            #line default
            #line hidden
            
            #line 10 "..\..\..\..\Views\Markers.xaml"
            this.MarkersToolTipButton.LostFocus += new System.Windows.RoutedEventHandler(this.HideToolTip);
            
            #line default
            #line hidden
            
            #line 11 "..\..\..\..\Views\Markers.xaml"
            this.MarkersToolTipButton.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.MarkersToolTipButton_PreviewMouseWheel);
            
            #line default
            #line hidden
            return;
            case 3:
            this.MarkersToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 4:
            this.MarkerToggle = ((IXVEVO.DisplayCenter.UI.Views.SliderButton)(target));
            return;
            case 5:
            this.SafeArea = ((IXVEVO.DisplayCenter.UI.Views.SliderButton)(target));
            return;
            case 6:
            this.CaptionToggle = ((IXVEVO.DisplayCenter.UI.Views.SliderButton)(target));
            return;
            case 7:
            this.CrossToggle = ((IXVEVO.DisplayCenter.UI.Views.SliderButton)(target));
            return;
            case 8:
            this.ThirdsToggle = ((IXVEVO.DisplayCenter.UI.Views.SliderButton)(target));
            return;
            case 9:
            this.MarkersWhiteButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 215 "..\..\..\..\Views\Markers.xaml"
            this.MarkersWhiteButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 217 "..\..\..\..\Views\Markers.xaml"
            this.MarkersWhiteButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 10:
            this.WhiteToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 11:
            this.MarkersRedButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 242 "..\..\..\..\Views\Markers.xaml"
            this.MarkersRedButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 244 "..\..\..\..\Views\Markers.xaml"
            this.MarkersRedButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 12:
            this.RedToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 13:
            this.MarkersGreenButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 269 "..\..\..\..\Views\Markers.xaml"
            this.MarkersGreenButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 271 "..\..\..\..\Views\Markers.xaml"
            this.MarkersGreenButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 14:
            this.GreenToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 15:
            this.MarkersBlueButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 296 "..\..\..\..\Views\Markers.xaml"
            this.MarkersBlueButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 298 "..\..\..\..\Views\Markers.xaml"
            this.MarkersBlueButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 16:
            this.BlueToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 17:
            this.MarkersCyanButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 323 "..\..\..\..\Views\Markers.xaml"
            this.MarkersCyanButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 325 "..\..\..\..\Views\Markers.xaml"
            this.MarkersCyanButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 18:
            this.CyanToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 19:
            this.MarkersMagentaButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 350 "..\..\..\..\Views\Markers.xaml"
            this.MarkersMagentaButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 352 "..\..\..\..\Views\Markers.xaml"
            this.MarkersMagentaButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 20:
            this.MagentaToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 21:
            this.MarkersYellowButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 377 "..\..\..\..\Views\Markers.xaml"
            this.MarkersYellowButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 379 "..\..\..\..\Views\Markers.xaml"
            this.MarkersYellowButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.MarkersButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 22:
            this.YellowToolTip = ((System.Windows.Controls.ToolTip)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
