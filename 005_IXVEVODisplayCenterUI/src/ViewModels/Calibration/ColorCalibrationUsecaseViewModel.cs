/*
 * Drives a three-step wizard (type of work, room light, summary) by copying the current step's
 * header, text, control and button flags into the shared Calibration view model, then reacting to
 * that model's ButtonClicked event. The loaded command must run after Calibration is assigned. It
 * subscribes to that event, shows the first step and hides the window passed in. Child steps
 * report back through the weak-reference messenger, whose messages turn the Next button on or off.
 * Next on the last step starts calibration, either instrument-less or through the
 * start-calibration dialog; Back on the first step returns to the previous window and closes this
 * one.
 */
using IXVEVO.Displays.Log;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using System.Collections.Generic;
using System.Windows;
using UI = IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    /// <summary>
    /// Class contains ViewModel to support ColorCalibrationUseCase UI.
    /// </summary>
    public class ColorCalibrationUseCaseViewModel : ObservableRecipient
    {
        /// <summary>
        /// Fixed list of steps whose list index equals each step's ID, so DisplayScreen(index) and
        /// e.ScreenID plus or minus one move through it directly. All three steps use button flags
        /// 3, which DisplayScreen tests bit by bit.
        /// </summary>
        private readonly List<CalibrationScreen> screens;
        private ColorCalibrationUCViewModel calibration;
        /// <summary>
        /// Kept only to hand on to the calibration starters when Next is pressed on the summary
        /// step.
        /// </summary>
        private ILogger logger;
        private ICalibrationHandler calibrationHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorCalibrationUseCaseViewModel"/> class.
        /// </summary>
        public ColorCalibrationUseCaseViewModel(ILogger logger, ICalibrationHandler calibrationHandler, Window previousWindow) : base()
        {
            this.logger = logger;
            this.calibrationHandler = calibrationHandler;
            ColorCalibrationUseCaseLoadedCommand = new RelayCommand(ExecuteColorCalibrationUseCaseLoaded);
            ColorCalibrationUseCaseClosingCommand = new RelayCommand(ExecuteColorCalibrationUseCaseClose);

            // Steps 0 and 1 use the modify header unless the calibration mode is New; the summary
            // step keeps its own title.
            var modifyMode = UI.Resources.Resources.ModifyUsecaseProfileHeader;
            if(CalibrationOptions.CalibrationMode == (uint) CalibrationMode.New)
            {
                modifyMode = UI.Resources.Resources.NewUsecaseProfileHeader;
            }
            // Initialize the screens collection.
            this.screens = new List<CalibrationScreen>()
            {
                new CalibrationScreen(0, modifyMode, UI.Resources.Resources.UserCaseWorkTypeTitle, new TypeOfWorkView(), 3),
                new CalibrationScreen(1, modifyMode, UI.Resources.Resources.UserCaseLightTitle, new LightBrightView(), 3),
                new CalibrationScreen(2, UI.Resources.Resources.SummaryTitle, UI.Resources.Resources.SummaryHeader, new UseCaseSummaryView(), 3)
            };
            // Handlers for messages from the child steps, registered with this object as
            // recipient; the closing command removes them again.
            WeakReferenceMessenger.Default.Register<ColorCalibrationUseCaseViewModel, SettingConfirmedEventArgs>(this, OnSettingConfirmed);
            WeakReferenceMessenger.Default.Register<ColorCalibrationUseCaseViewModel, SettingFinishEventArgs>(this, OnEnableNextButton);
            WeakReferenceMessenger.Default.Register<ColorCalibrationUseCaseViewModel, InvalidSummaryDataEventArgs>(this, OnDisableNextButton);
            PreviousWindow = previousWindow;
        }

        public Window PreviousWindow { get; private set; }
        /// <summary>
        /// Gets or sets the calibration.
        /// </summary>
        public ColorCalibrationUCViewModel Calibration
        {
            get { return calibration; }
            set { calibration = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets the Calibartion Loaded command.
        /// </summary>
        public RelayCommand ColorCalibrationUseCaseLoadedCommand { get; set; }

        /// <summary>
        /// Gets the Calibartion Close button command.
        /// </summary>
        public RelayCommand ColorCalibrationUseCaseClosingCommand { get; set; }
        /// <summary>
        /// Displays the screen.
        /// </summary>
        private void DisplayScreen(int index)
        {
            // Copies the chosen step's data into the bound view model. ScreenID is stored so the
            // next ButtonClicked reports which step the button was pressed on. An index outside 0
            // to 2 throws from the list.
            this.Calibration.ScreenID = this.screens[index].ID;
            this.Calibration.Header = this.screens[index].Header;
            this.Calibration.HeaderText = this.screens[index].HeaderText;
            this.Calibration.CalibrationControl = this.screens[index].CalibrationControl;
            // A button is visible only if its flag bit is set in the step's Buttons mask;
            // otherwise it collapses.
            this.Calibration.BackVisibility = (this.screens[index].Buttons & (uint)CalibarationDialogButtons.Back) == (uint)CalibarationDialogButtons.Back ? Visibility.Visible : Visibility.Collapsed;
            this.Calibration.NextVisibility = (this.screens[index].Buttons & (uint)CalibarationDialogButtons.Next) == (uint)CalibarationDialogButtons.Next ? Visibility.Visible : Visibility.Collapsed;
            // Resets Next from saved data, so revisiting a step after a choice was made keeps Next
            // enabled.
            GetSetValue(index);
        }

        private void OnEnableNextButton(ColorCalibrationUseCaseViewModel recepient, SettingFinishEventArgs obj)
        {

            // A finished setting enables Next; the invalid-summary message below disables it
            // again.
            this.Calibration.NextIsEnabled = true;
        }
        private void OnDisableNextButton(ColorCalibrationUseCaseViewModel recepient, InvalidSummaryDataEventArgs obj)
        {

            this.Calibration.NextIsEnabled = false;
        }
        private void OnSettingConfirmed(ColorCalibrationUseCaseViewModel recepient, SettingConfirmedEventArgs obj)
        {

            // Sent, among others, by CustomBrightnessViewModel on every slider change.
            this.Calibration.NextIsEnabled = true;
        }
        /// <summary>
        /// Executes the color calibration use case loaded.
        /// </summary>
        private void ExecuteColorCalibrationUseCaseLoaded()
        {
            // Needs Calibration set beforehand, or this line throws NullReferenceException.
            this.Calibration.ButtonClicked += ButtonClicked;
            // The icon stays hidden on the first two steps and is shown when moving past the light
            // step.
            this.calibration.CalibrationIconUCVisibility = Visibility.Hidden;
            DisplayScreen(0);
            PreviousWindow?.Hide();
        }

        /// <summary>
        /// Buttons the clicked.
        /// </summary>
        private void ButtonClicked(ButtonClickEventArgs e)
        {
            int totalScreens = screens.Count;

            if (e.ButtonID == (uint)CalibarationDialogButtons.Next)
            {
                // Example with three steps: Next on step 0 passes 0 < 2 and shows step 1. Next on
                // step 2 fails that test and takes the summary branch below.
                if (e.ScreenID < (totalScreens - 1))
                {
                    // Leaving the light step for the summary shows the calibration icon; Back
                    // hides it again.
                    if (e.ScreenID == (uint)CalibrationScreenIndex.LightBright)
                    {
                        this.calibration.CalibrationIconUCVisibility = Visibility.Visible;
                    }
                    DisplayScreen((int)e.ScreenID + 1);
                }
                else if (e.ScreenID == totalScreens - 1)//on summary next click
                {
                    this.calibration.CalibrationIconUCVisibility = Visibility.Visible;
                    // Tells the summary that it was confirmed before calibration starts.
                    WeakReferenceMessenger.Default.Send(new UsecaseSummaryFinishConfirmedEventArgs());
                    // The option decides whether calibration runs without an instrument or opens
                    // the dialog that starts a measured calibration. That dialog is given this
                    // wizard's window, looked up by name.
                    if (CalibrationOptions.InstrumentLessCalibration)
                    {
                        InstrumentLessCalibration instrumentLessCalibration = new InstrumentLessCalibration(calibrationHandler, logger);
                        instrumentLessCalibration.StartInstrumentLessCalibration();
                    }
                    else
                    {
                        CommonDialogHandler.ShowStartCalibrationScreen(calibrationHandler, logger, CommonDialogHandler.GetWindow("ColorCalibrationUseCaseWin"));
                    }
                }
            }
            else if (e.ButtonID == (uint)CalibarationDialogButtons.Back)
            {
                // Back from step 2 goes to 1 and from 1 to 0; Back from step 0 leaves the wizard
                // instead.
                if (e.ScreenID > 0)
                {
                    this.calibration.CalibrationIconUCVisibility = Visibility.Hidden;
                    DisplayScreen((int)e.ScreenID - 1);
                }
                else
                {
                    // Restores the window hidden when the wizard loaded, then closes the wizard
                    // window.
                    PreviousWindow?.Show();
                    CommonDialogHandler.CloseWindow("ColorCalibrationUseCaseWin");
                }
            }
        }

        /// <summary>
        /// Next starts enabled only if the step's choice is already stored: a work type for step 0,
        /// a light type for step 1. The summary step is enabled here, and its messages may disable
        /// it later.
        /// </summary>
        private void GetSetValue(int index)
        {
            bool isNextEnabled;
            switch (index)
            {
                case 0:
                    isNextEnabled = !string.IsNullOrEmpty(CalibrationData.WorkType);
                    break;
                case 1:
                    isNextEnabled = !string.IsNullOrEmpty(CalibrationData.LightBrightType);
                    break;
                default:
                    isNextEnabled = true;
                    break;
            }
            this.calibration.NextIsEnabled = isNextEnabled;
        }
        private void ExecuteColorCalibrationUseCaseClose()
        {
            // Undoes the constructor's registrations and also clears the summary view and its
            // DataContext as recipients. If the summary control is not a UseCaseSummaryView,
            // summary is null.
            WeakReferenceMessenger.Default.Unregister<SettingConfirmedEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<SettingFinishEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<InvalidSummaryDataEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<UpdatePresetNameEventArgs>(this);
            var summary = screens[(int)CalibrationScreenIndex.UseCaseSummary]?.CalibrationControl as UseCaseSummaryView;
            WeakReferenceMessenger.Default.Unregister<UpdatePresetNameEventArgs>(summary);
            WeakReferenceMessenger.Default.Unregister<UsecaseSummaryFinishConfirmedEventArgs>(summary?.DataContext);
        }
    }
}
