/*
 * Holds what one status alert screen displays: the dialog header, the header and sub-header text
 * with their styling, an image and its size, a button label and a Back-enabled flag. Each of these
 * is a property that raises change notifications for binding. The Back and Close commands don't
 * navigate. Each raises ButtonClicked with the current StatusScreenID and a button code, and the
 * subscriber decides what happens next. Values are pushed in from outside, one property at a time.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class StatusAlertControlViewModel : ObservableObject
    {
        /// <summary>
        /// Handlers get a single ButtonClickEventArgs, not the usual sender and args pair.
        /// </summary>
        public delegate void ButtonClickEventHandler(ButtonClickEventArgs e);
        /// <summary>
        /// Raised by both commands; with no subscriber the null-conditional call makes a click do
        /// nothing.
        /// </summary>
        public event ButtonClickEventHandler ButtonClicked;

        #region All members 

        /// <summary>
        /// Storage field for Button Text
        /// </summary>
        private string buttonText;
        /// <summary>
        /// Storage field for Dialog Header
        /// </summary>
        private string dialogHeader;
        /// <summary>
        /// Storage field for Header Text
        /// </summary>
        private string headerText;
        /// <summary>
        /// Storage field for Header Text Color
        /// </summary>
        private System.Drawing.Brush headerTextColor;
        /// <summary>
        /// Backing field for HeaderTextAlignment.
        /// </summary>
        private HorizontalAlignment headerTextAlignment;
        /// <summary>
        /// Storage field for Header Text Font
        /// </summary>
        private System.Drawing.FontFamily headerTextFont;
        /// <summary>
        /// Storage field for Header Font Size
        /// </summary>
        private double headerTextFontSize;
        /// <summary>
        /// Storage field for Header Font Weight
        /// </summary>
        private FontWeight headerTextFontWeight;
        /// <summary>
        /// Storage field for Header Text FontStyle
        /// </summary>
        private System.Drawing.FontStyle headerTextFontStyle;
        /// <summary>
        /// Storage field for Sub Header Text
        /// </summary>
        private string subHeaderText;
        /// <summary>
        /// Storage field for Sub Header Text Color
        /// </summary>
        private System.Drawing.Brush subHeaderTextColor;
        /// <summary>
        /// Storage field for Sub Header Text Alignment
        /// </summary>
        private HorizontalAlignment subHeaderTextAlignment;
        /// <summary>
        /// Storage field for Sub Header Text Font
        /// </summary>
        private System.Drawing.FontFamily subHeaderTextFont;
        /// <summary>
        /// Storage field for Sub Header Text Font Size
        /// </summary>
        private double subHeaderTextFontSize;
        /// <summary>
        /// Storage field for Sub Header Text Font Weight
        /// </summary>
        private FontWeight subHeaderTextFontWeight;
        /// <summary>
        /// Storage field for Sub Header Text FontStyle
        /// </summary>
        private System.Drawing.FontStyle subHeaderTextFontStyle;
        /// <summary>
        /// Storage field for Measurement Alert Image Height
        /// </summary>
        private double imageHeight;
        /// <summary>
        /// Storage field for Measurmenet Alert Image Width
        /// </summary>
        private double imageWidth;
        /// <summary>
        /// Storage field for Measurement Alert Image
        /// </summary>
        private string imagePath;
        /// <summary>
        /// Storage field for Status Alert Screen ID
        /// </summary>
        uint statusAlertScreenID;
        /// <summary>
        /// Storage field for Back Button Visibility
        /// </summary>
        private bool backIsEnabled;

        #endregion

        #region Constructor

        /// <summary>
        /// Both commands are built once here with no CanExecute condition, so they always report
        /// that they can run.
        /// </summary>
        public StatusAlertControlViewModel()
        {
            BackButtonCommand = new RelayCommand(new Action(ExecuteBackButtonCommad));
            CloseButtonComand = new RelayCommand(new Action(ExecuteCloseButtonCommand));
        }

        #endregion

        #region Properties

        public RelayCommand BackButtonCommand
        {
            get;
            private set;
        }

        public RelayCommand CloseButtonComand
        {
            get;
            private set;
        }

        /// <summary>
        /// A plain auto-property with no change notification, and the ID the button events carry;
        /// it is separate from the notifying StatusAlertScreenID.
        /// </summary>
        public uint StatusScreenID
        {
            get;
            set;
        }

        /// <summary>
        /// SetProperty assigns the value and raises PropertyChanging and PropertyChanged only when
        /// it differs from the stored one under the default equality comparer, so setting the same
        /// text twice raises nothing.
        /// </summary>
        public string DialogHeader
        {
            get => dialogHeader;
            set => SetProperty(ref dialogHeader, value);
        }


        public string HeaderText
        {
            get => headerText;
            set => SetProperty(ref headerText, value);
        }

        /// <summary>
        /// Fully qualified because System.Drawing and System.Windows.Media are both imported and
        /// each declares a Brush type.
        /// </summary>
        public System.Drawing.Brush HeaderTextColor
        {
            get => headerTextColor;
            set => SetProperty(ref headerTextColor, value);
        }
        /// <summary>
        /// HorizontalAlignment resolves to the WPF System.Windows enum, the only imported type of
        /// that name.
        /// </summary>
        public HorizontalAlignment HeaderTextAlignment
        {
            get => headerTextAlignment;
            set => SetProperty(ref headerTextAlignment, value);
        }
        /// <summary>
        /// Qualified for the same reason as the brush: System.Drawing and System.Windows.Media each
        /// declare FontFamily.
        /// </summary>
        public System.Drawing.FontFamily HeaderTextFont
        {
            get => headerTextFont;
            set => SetProperty(ref headerTextFont, value);
        }

        public double HeaderTextFontSize
        {
            get => headerTextFontSize;
            set => SetProperty(ref headerTextFontSize, value);
        }
        /// <summary>
        /// FontWeight resolves to System.Windows.FontWeight, since System.Drawing declares no type
        /// of that name.
        /// </summary>
        public FontWeight HeaderTextFontWeight
        {
            get => headerTextFontWeight;
            set => SetProperty(ref headerTextFontWeight, value);
        }
        /// <summary>
        /// System.Windows also declares FontStyle, so the System.Drawing flags enum is named in
        /// full.
        /// </summary>
        public System.Drawing.FontStyle HeaderTextFontStyle
        {
            get => headerTextFontStyle;
            set => SetProperty(ref headerTextFontStyle, value);
        }
        /// <summary>
        /// The sub-header properties mirror the header ones with their own backing fields, so the
        /// two lines can be styled independently.
        /// </summary>
        public string SubHeaderText
        {
            get => subHeaderText;
            set => SetProperty(ref subHeaderText, value);
        }

        public System.Drawing.Brush SubHeaderTextColor
        {
            get => subHeaderTextColor;
            set => SetProperty(ref subHeaderTextColor, value);
        }
        public HorizontalAlignment SubHeaderTextAlignment
        {
            get => subHeaderTextAlignment;
            set => SetProperty(ref subHeaderTextAlignment, value);
        }

        public System.Drawing.FontFamily SubHeaderTextFont
        {
            get => subHeaderTextFont;
            set => SetProperty(ref subHeaderTextFont, value);
        }

        public double SubHeaderTextFontSize
        {
            get => subHeaderTextFontSize;
            set => SetProperty(ref subHeaderTextFontSize, value);
        }
        public FontWeight SubHeaderTextFontWeight
        {
            get => subHeaderTextFontWeight;
            set => SetProperty(ref subHeaderTextFontWeight, value);
        }
        public System.Drawing.FontStyle SubHeaderTextFontStyle
        {
            get => subHeaderTextFontStyle;
            set => SetProperty(ref subHeaderTextFontStyle, value);
        }
        public double ImageHeight
        {
            get => imageHeight;
            set => SetProperty(ref imageHeight, value);
        }
        public double ImageWidth
        {
            get => imageWidth;
            set => SetProperty(ref imageWidth, value);
        }
        /// <summary>
        /// Held as a string; the dialog table fills it with application-relative paths such as
        /// /Assets/Calibration/GeneralError3x.png.
        /// </summary>
        public string ImagePath
        {
            get => imagePath;
            set => SetProperty(ref imagePath, value);
        }
        /// <summary>
        /// Notifies on change, unlike StatusScreenID, but neither button command reads it.
        /// </summary>
        public uint StatusAlertScreenID
        {
            get => statusAlertScreenID;
            set => SetProperty(ref statusAlertScreenID, value);
        }
        /// <summary>
        /// Only stores the flag for binding; neither command checks it before raising its event.
        /// </summary>
        public bool BackIsEnabled
        {
            get => backIsEnabled;
            set => SetProperty(ref backIsEnabled, value);
        }
        public string ButtonText
        {
            get => buttonText;
            set => SetProperty(ref buttonText, value);
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Sends StatusScreenID with the Back enum value cast to uint, which the subscriber
        /// compares against the same enum.
        /// </summary>
        private void ExecuteBackButtonCommad()
        {
            ButtonClicked?.Invoke(new(StatusScreenID, (uint)StatusScreenCalibrateEnums.Back));
        }

        /// <summary>
        /// Matches the Back handler except for the Close code, so subscribers tell the two apart by
        /// that value alone.
        /// </summary>
        private void ExecuteCloseButtonCommand()
        {
            ButtonClicked?.Invoke(new(StatusScreenID, (uint)StatusScreenCalibrateEnums.Close));
        }

        #endregion

    }
}
