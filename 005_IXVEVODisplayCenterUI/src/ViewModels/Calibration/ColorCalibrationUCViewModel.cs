/*
 * Holds the bindable state of the calibration screen host: header texts and their fonts, the
 * hosted screen control, Back and Next visibility, the Next enabled flag and an icon visibility.
 * Each property setter raises a change notification so that bound views update, except ScreenID,
 * which raises none. The Back and Next commands raise ButtonClicked with the current ScreenID and
 * a button value, and leave navigation to the subscriber. The Close command resets calibration
 * data and stops the walkthrough only after the user confirms cancellation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class ColorCalibrationUCViewModel : ObservableRecipient
    {
        private string header;
        private string headerText;
        private Brush headerTextColor;
        private HorizontalAlignment headerTextAlignment;
        private FontFamily headerTextFont;
        private double headerTextFontSize;
        private FontWeight headerTextFontWeight;
        private FontStyle headerTextFontStyle;
        private UserControl calibrationControl;
        private Visibility backVisibility;
        private Visibility nextVisibility;
        private bool nextIsEnabled;
        private Visibility calibrationIconUCVisibility;

        /// <summary>
        /// Raised with no handler attached does nothing, since the commands use a null-conditional
        /// invoke.
        /// </summary>
        public event ButtonClickEventHandler ButtonClicked;

        public delegate void ButtonClickEventHandler(ButtonClickEventArgs e);

        public ColorCalibrationUCViewModel()
        {
            this.BackButtonCommand = new RelayCommand(this.BackButtonExecute);
            this.NextButtonCommand = new RelayCommand(this.NextButtonExecute);
            this.CloseButtonCommand = new RelayCommand(ExecuteCloseButtonCommand);
        }

        public RelayCommand BackButtonCommand { get; set; }

        public RelayCommand CloseButtonCommand { get; set; }

        public RelayCommand NextButtonCommand { get; set; }

        /// <summary>
        /// Is not bound to any notification; it only decides which screen the Back and Next events
        /// report.
        /// </summary>
        public uint ScreenID { get; set; }

        public string Header
        {
            get => this.header;

            set
            {
                this.header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        public string HeaderText
        {
            get => this.headerText;

            set
            {
                this.headerText = value;
                OnPropertyChanged(nameof(HeaderText));
            }
        }

        public Brush HeaderTextColor
        {
            get => this.headerTextColor;

            set
            {
                this.headerTextColor = value;
                OnPropertyChanged(nameof(HeaderTextColor));
            }
        }

        public HorizontalAlignment HeaderTextAlignment
        {
            get => this.headerTextAlignment;

            set
            {
                this.headerTextAlignment = value;
                OnPropertyChanged(nameof(HeaderTextAlignment));
            }
        }

        public FontFamily HeaderTextFont
        {
            get => this.headerTextFont;

            set
            {
                this.headerTextFont = value;
                OnPropertyChanged(nameof(HeaderTextFont));
            }
        }

        public double HeaderTextFontSize
        {
            get => this.headerTextFontSize;
            set
            {
                this.headerTextFontSize = value;
                OnPropertyChanged(nameof(HeaderTextFontSize));
            }
        }

        public FontWeight HeaderTextFontWeight
        {
            get => this.headerTextFontWeight;
            set
            {
                this.headerTextFontWeight = value;
                OnPropertyChanged(nameof(HeaderTextFontWeight));
            }
        }

        public FontStyle HeaderTextFontStyle
        {
            get => this.headerTextFontStyle;

            set
            {
                this.headerTextFontStyle = value;
                OnPropertyChanged(nameof(HeaderTextFontStyle));
            }
        }

        /// <summary>
        /// Replacing this control swaps the screen shown in the host, and the property-changed
        /// notification tells the view to update.
        /// </summary>
        public UserControl CalibrationControl
        {
            get => this.calibrationControl;

            set
            {
                this.calibrationControl = value;
                OnPropertyChanged(nameof(CalibrationControl));
            }
        }

        public Visibility BackVisibility
        {
            get => this.backVisibility;

            set
            {
                this.backVisibility = value;
                OnPropertyChanged(nameof(BackVisibility));
            }
        }

        public Visibility NextVisibility
        {
            get => this.nextVisibility;

            set
            {
                this.nextVisibility = value;
                OnPropertyChanged(nameof(NextVisibility));
            }
        }

        public Visibility CalibrationIconUCVisibility
        {
            get => this.calibrationIconUCVisibility;

            set
            {
                this.calibrationIconUCVisibility = value;
                OnPropertyChanged(nameof(CalibrationIconUCVisibility));
            }
        }

        /// <summary>
        /// A setter that always notifies, even when the value does not change, so repeated enable
        /// or disable messages each raise PropertyChanged.
        /// </summary>
        public bool NextIsEnabled
        {
            get => this.nextIsEnabled;

            set
            {
                this.nextIsEnabled = value;
                OnPropertyChanged(nameof(NextIsEnabled));
            }
        }

        /// <summary>
        /// Sends the stored ScreenID, so a subscriber that changes screens must also update
        /// ScreenID or later clicks report the old screen.
        /// </summary>
        private void BackButtonExecute()
        {
            this.ButtonClicked?.Invoke(new ButtonClickEventArgs(this.ScreenID, IXVEVO.DisplayCenter.UI.Model.Calibration.Buttons.Back));
        }

        private void NextButtonExecute()
        {
            this.ButtonClicked?.Invoke(new ButtonClickEventArgs(this.ScreenID, IXVEVO.DisplayCenter.UI.Model.Calibration.Buttons.Next));
        }

        /// <summary>
        /// Static because it uses no instance state; it asks for confirmation over the use-case
        /// window.
        /// </summary>
        private static void ExecuteCloseButtonCommand()
        {
            if (IXVEVO.DisplayCenter.UI.Helpers.Calibration.CommonDialogHandler.ConfirmCancellation(CommonDialogHandler.GetWindow("ColorCalibrationUseCaseWin"), false))
            {
                // The reset and the walkthrough stop run only when ConfirmCancellation returns
                // true; otherwise the close click does nothing.
                CalibrationData.ResetCalibrationValues();
                CommonDialogHandler.StopCalibrationWalkthrough();
            }
        }
    }
}
