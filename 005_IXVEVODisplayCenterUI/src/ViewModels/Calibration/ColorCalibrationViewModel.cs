/*
 * Holds the bindable state of a calibration dialog frame: header texts and styling, the hosted
 * step control, Back and Next visibility, the calibration icon and whether Next is enabled. It
 * does not move between steps itself. Back and Next raise ButtonClicked with the current ScreenID
 * and a button flag, and the subscriber decides which step to show and writes the new values back.
 * Close asks for confirmation and, on yes, resets calibration data and ends the walkthrough.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using UI = IXVEVO.DisplayCenter.UI.Resources;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    /// <summary>
    /// Class contains ViewModel to support ColorCalibrationStandard UI.
    /// </summary>
    public class ColorCalibrationViewModel : ObservableRecipient
    {
        /// <summary>
        /// Subscribers receive the screen ID and which button was pressed; with no subscriber, Back
        /// and Next do nothing.
        /// </summary>
        public delegate void ButtonClickEventHandler(ButtonClickEventArgs e);
        public event ButtonClickEventHandler ButtonClicked;
        private string header;
        private string headerText;
        private Brush headerTextColor;
        private HorizontalAlignment headerTextAlignment;
        private FontFamily headerTextFont;
        private double headerTextFontSize;
        private FontWeight headerTextFontWeight;
        private System.Drawing.FontStyle headerTextFontStyle;
        /// <summary>
        /// The step's UserControl shown inside the frame; replacing it raises a change notice so a
        /// bound view can swap the visible step.
        /// </summary>
        private UserControl calibrationControl;
        private Visibility backVisibility;
        private Visibility nextVisibility;
        private Visibility calibrationIconVisibility;
        private bool nextIsEnabled;
        /// <summary>
        /// Set by the owner whenever it shows a step, so clicks report the right one. Unlike the
        /// other properties, it raises no change notice.
        /// </summary>
        public uint ScreenID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorCalibrationViewModel"/> class.
        /// </summary>
        public ColorCalibrationViewModel() : base()
        {
            // Back and Next only forward to ButtonClicked, while Close works on its own without
            // the event.
            BackButtonCommand = new RelayCommand(ExecuteBackButtonCommand);
            NextButtonCommand = new RelayCommand(ExecuteNextButtonCommand);
            CloseButtonCommand = new RelayCommand(ExecuteCloseButtonCommand);
        }

        /// <summary>
        /// Gets the <see cref="RelayCommand" /> for the Back button.
        /// </summary>
        public RelayCommand BackButtonCommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="RelayCommand" /> for the Next button.
        /// </summary>
        public RelayCommand NextButtonCommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="RelayCommand" /> for the Close button.
        /// </summary>
        public RelayCommand CloseButtonCommand { get; private set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        public string Header
        {
            get { return header; }
            // Every setter in this class raises PropertyChanged on each assignment, even when the
            // value is unchanged.
            set { header = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the color of the header text.
        /// </summary>
        public Brush HeaderTextColor
        {
            get { return headerTextColor; }
            set { headerTextColor = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the header text alignment.
        /// </summary>
        public HorizontalAlignment HeaderTextAlignment
        {
            get { return headerTextAlignment; }
            set { headerTextAlignment = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the header text font.
        /// </summary>
        public FontFamily HeaderTextFont
        {
            get { return headerTextFont; }
            set { headerTextFont = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the size of the header text font.
        /// </summary>
        public double HeaderTextFontSize
        {
            get { return headerTextFontSize; }
            set { headerTextFontSize = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the header text font weight.
        /// </summary>
        public FontWeight HeaderTextFontWeight
        {
            get { return headerTextFontWeight; }
            set { headerTextFontWeight = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the header text font style.
        /// </summary>
        public System.Drawing.FontStyle HeaderTextFontStyle
        {
            get { return headerTextFontStyle; }
            set { headerTextFontStyle = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the calibration control.
        /// </summary>
        public UserControl CalibrationControl
        {
            get { return calibrationControl; }
            set { calibrationControl = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the back visibility.
        /// </summary>
        public Visibility BackVisibility
        {
            get { return backVisibility; }
            set { backVisibility = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the next visibility.
        /// </summary>
        public Visibility NextVisibility
        {
            get { return nextVisibility; }
            set { nextVisibility = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the calibration icon visibility.
        /// </summary>
        public Visibility CalibrationIconVisibility
        {
            get { return calibrationIconVisibility; }
            set { calibrationIconVisibility = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets or sets the Next is enabled.
        /// </summary>
        public bool NextIsEnabled
        {
            get { return nextIsEnabled; }
            // Kept apart from NextVisibility, so Next can be shown yet disabled.
            set { nextIsEnabled = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Executes the back button command.
        /// </summary>
        private void ExecuteBackButtonCommand()
        {
            // The event carries ScreenID as it is at click time, so the handler can work out the
            // neighbouring step from it.
            ButtonClicked?.Invoke(new ButtonClickEventArgs(this.ScreenID, (uint)CalibarationDialogButtons.Back));
        }

        /// <summary>
        /// Executes the next button command.
        /// </summary>
        private void ExecuteNextButtonCommand()
        {
            ButtonClicked?.Invoke(new ButtonClickEventArgs(this.ScreenID, (uint)CalibarationDialogButtons.Next));
        }

        /// <summary>
        /// Executes the close button command.
        /// </summary>
        private static void ExecuteCloseButtonCommand()
        {
            // Static, so it uses no instance state. The window is looked up by name from the
            // calibration type: "STD" picks the standard window, and any other value, null
            // included, picks the simulated-device one.
            Window window;
            if (CalibrationData.CalibrationType == "STD")
            {
                window = CommonDialogHandler.GetWindow("ColorCalibrationStandardWin");
            }
            else
            {
                window = CommonDialogHandler.GetWindow("ColorCalibrationSimDeviceWin");
            }
            // Nothing changes when the user declines; on confirm, stored values are cleared before
            // the walkthrough stops.
            if (CommonDialogHandler.ConfirmCancellation(window, false))
            {
                CalibrationData.ResetCalibrationValues();
                CommonDialogHandler.StopCalibrationWalkthrough();
            }
        }
    }
}
