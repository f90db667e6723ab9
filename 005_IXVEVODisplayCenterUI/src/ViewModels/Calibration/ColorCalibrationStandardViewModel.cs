/*
 * Runs the standard calibration wizard as eight fixed screens: gamut, custom gamut, white point,
 * custom white point, gamma, brightness, custom brightness and summary. Back and Next clicks
 * arrive through the Calibration object's ButtonClicked event and are turned into screen jumps.
 * Messenger messages from the screens open the custom screens or switch the Next button on and
 * off. Every screen change goes through DisplayScreen, which copies the chosen screen into
 * Calibration and resets the Next button from CalibrationData. Calibration must be assigned before
 * the loaded command runs, and the closing command removes the message registrations.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class ColorCalibrationStandardViewModel : ObservableRecipient, IDisposable
    {
        /// <summary>
        /// Each screen's ID equals its position in this list, so ButtonClicked can add to or
        /// subtract from a ScreenID and pass the result to DisplayScreen as a list index.
        /// </summary>
        private readonly List<CalibrationScreen> screens;
        private ColorCalibrationViewModel calibration;
        private readonly CustomGamutView customGamutView;
        private readonly CustomWhitePointView customWhitePointView;
        private readonly Displays.Log.ILogger logger;
        /// <summary>
        /// Passed to the summary view and to whichever calibration start the summary screen
        /// triggers.
        /// </summary>
        private ICalibrationHandler calibrationHandler;

        public RelayCommand ColorCalibrationStdLoadedCommand { get; set; }

        public RelayCommand ColorCalibrationStdClosingCommand { get; set; }

        /// <summary>
        /// Hidden when this wizard loads, and shown again when Back is pressed on the first screen.
        /// </summary>
        public Window PreviousWindow { get; private set; }

        public ColorCalibrationViewModel Calibration
        {
            get => this.calibration;

            // Set from outside after construction; the loaded command and every handler below use
            // it without a null check.
            set
            {
                this.calibration = value;
                OnPropertyChanged(nameof(this.Calibration));
            }
        }

        public ColorCalibrationStandardViewModel(Window previousWindow, Displays.Log.ILogger logger, ICalibrationHandler calibrationHandler)
        {
            this.logger = logger;
            this.calibrationHandler = calibrationHandler;
            this.PreviousWindow = previousWindow;
            this.ColorCalibrationStdLoadedCommand = new RelayCommand(ExecuteColoCalibrationStdLoaded);
            this.ColorCalibrationStdClosingCommand = new RelayCommand(ExecuteColoCalibrationStdClose);

            string header = Resources.Resources.ModifyColorCalibrationHeader;
            // Mode 1 gets the new-calibration header; any other mode gets the modify header, and
            // it is shared by every screen but the summary.
            if (1U == CalibrationOptions.CalibrationMode)
            {
                header = Resources.Resources.NewColorCalibrationHeader;
            }

            customGamutView = new CustomGamutView(this.logger);
            customWhitePointView = new CustomWhitePointView(this.logger);

            // Every screen has the button mask 3, which sets both bit 1 (Back) and bit 2 (Next),
            // so DisplayScreen shows both buttons on each of them.
            this.screens = new List<CalibrationScreen>
                {
                    new CalibrationScreen(0U, header, Resources.Resources.StdGamutTitle, new GamutView(), 3U),
                    new CalibrationScreen(1U, header, Resources.Resources.GamutCustTitle, customGamutView, 3U),
                    new CalibrationScreen(2U, header, Resources.Resources.StdWPTitle, new WhitePointView(), 3U),
                    new CalibrationScreen(3U, header, Resources.Resources.WPTitle, customWhitePointView, 3U),
                    new CalibrationScreen(4U, header, Resources.Resources.StdGammaTitle, new EOTFView(), 3U),
                    new CalibrationScreen(5U, header, Resources.Resources.StdBrightnessTitle, new BrightnessView(), 3U),
                    new CalibrationScreen(6U, header, Resources.Resources.BrightnessCustTitle, new CustomBrightnessView(), 3U),
                    new CalibrationScreen(7U, Resources.Resources.SummaryTitle, Resources.Resources.SummaryHeader, new StdSummaryView(logger, calibrationHandler), 3U)
                };

            // Each of these seven registrations is paired with an Unregister in
            // ExecuteColoCalibrationStdClose.
            WeakReferenceMessenger.Default.Register<CustomBrightnessSelectedEventArgs>(this, new MessageHandler<object, CustomBrightnessSelectedEventArgs>(this.OnCustomBrightnessSelected));
            WeakReferenceMessenger.Default.Register<WhitePointSelectedEventArgs>(this, new MessageHandler<object, WhitePointSelectedEventArgs>(this.OnCustomWhitePointSelected));
            WeakReferenceMessenger.Default.Register<GamutSelectedEventArgs>(this, new MessageHandler<object, GamutSelectedEventArgs>(this.OnCustomGamutSelected));
            WeakReferenceMessenger.Default.Register<SettingConfirmedEventArgs>(this, new MessageHandler<object, SettingConfirmedEventArgs>(this.OnSettingConfirmed));
            WeakReferenceMessenger.Default.Register<SettingFinishEventArgs>(this, new MessageHandler<object, SettingFinishEventArgs>(this.OnEnableNextButton));
            WeakReferenceMessenger.Default.Register<InvalidDataEventArgs>(this, new MessageHandler<object, InvalidDataEventArgs>(this.OnDisableNextButton));
            WeakReferenceMessenger.Default.Register<InvalidSummaryDataEventArgs>(this, new MessageHandler<object, InvalidSummaryDataEventArgs>(this.OnDisableNextSummaryButton));
        }

        /// <summary>
        /// Subscribes before showing screen 0, so the first Back or Next click is already handled.
        /// </summary>
        private void ExecuteColoCalibrationStdLoaded()
        {
            this.Calibration.ButtonClicked += this.ButtonClicked;
            this.DisplayScreen(0);
            PreviousWindow?.Hide();
        }

        /// <summary>
        /// The custom screens 1, 3 and 6 are never reached by Next; they open only when a standard
        /// screen sends one of these selection messages.
        /// </summary>
        private void OnCustomBrightnessSelected(object recepient, CustomBrightnessSelectedEventArgs obj)
        {
            this.DisplayScreen(6);
        }

        private void OnCustomWhitePointSelected(object recepient, WhitePointSelectedEventArgs obj)
        {
            this.DisplayScreen(3);
        }

        private void OnSettingConfirmed(object recepient, SettingConfirmedEventArgs obj)
        {
            // Confirmed, finished, invalid and invalid-summary messages override the value
            // GetSetValue set when the screen was shown.
            this.Calibration.NextIsEnabled = true;
        }

        private void OnEnableNextButton(object recepient, SettingFinishEventArgs obj)
        {
            this.Calibration.NextIsEnabled = true;
        }

        private void OnCustomGamutSelected(object recepient, GamutSelectedEventArgs obj)
        {
            this.DisplayScreen(1);
        }

        private void OnDisableNextButton(object recepient, InvalidDataEventArgs obj)
        {
            this.Calibration.NextIsEnabled = false;
        }

        private void OnDisableNextSummaryButton(object recepient, InvalidSummaryDataEventArgs obj)
        {
            this.Calibration.NextIsEnabled = false;
        }

        /// <summary>
        /// For Next on screen 0 the target is 0 + 2 = 2, which skips the custom gamut screen; for
        /// Back on screen 7 the target is 7 - 2 = 5, which skips custom brightness.
        /// </summary>
        private void ButtonClicked(ButtonClickEventArgs e)
        {
            int screenCount = this.screens.Count;
            if (2U == (uint)e.ButtonID)
            {
                // Standard screens jump over the custom screen that follows them: 0 goes to 2, 2
                // goes to 4 and 5 goes to 7, while custom brightness 6 steps on to summary 7.
                if (0U == (uint)e.ScreenID || 2U == (uint)e.ScreenID || 5U == (uint)e.ScreenID || 6U == (uint)e.ScreenID)
                {
                    if (6U == (uint)e.ScreenID)
                    {
                        CalibrationData.BrightnessType = "BrightCustom";
                        WeakReferenceMessenger.Default.Send(new BrightnessCustomImageEventArgs());
                        this.DisplayScreen((int)(e.ScreenID + 1U));
                    }
                    else
                    {
                        this.DisplayScreen((int)(e.ScreenID + 2U));
                    }

                    // Set after DisplayScreen, since DisplayScreen hides the icon on every screen
                    // change.
                    if (5U == (uint)e.ScreenID || 6U == (uint)e.ScreenID)
                    {
                        this.calibration.CalibrationIconVisibility = Visibility.Visible;
                    }

                    return;
                }
                else if ((int)e.ScreenID < screenCount - 1)
                {
                    if (1U == (uint)e.ScreenID)
                    {
                        // Leaving a custom screen by Next records the custom choice in
                        // CalibrationData and notifies listeners before the next screen is shown.
                        CalibrationData.GamutType = "GamutCustom";

                        WeakReferenceMessenger.Default.Send(new GamutCustomImageEventArgs());
                        WeakReferenceMessenger.Default.Send(new CustomGamutNextButtonEventArgs());
                    }
                    else if (3U == (uint)e.ScreenID)
                    {
                        CalibrationData.WhitePointType = "WhitePointCustom";

                        WeakReferenceMessenger.Default.Send(new WhitePointCustomImageEventArgs());
                        WeakReferenceMessenger.Default.Send(new CustomWhitePointNextButtonEventArgs());
                    }
                    else if (6U == (uint)e.ScreenID)
                    {
                        CalibrationData.BrightnessType = "BrightCustom";

                        WeakReferenceMessenger.Default.Send(new BrightnessCustomImageEventArgs());
                    }

                    this.DisplayScreen((int)(e.ScreenID + 1U));
                    return;
                }
                else if ((int)e.ScreenID == screenCount - 1)
                {
                    this.calibration.CalibrationIconVisibility = Visibility.Visible;
                    WeakReferenceMessenger.Default.Send(new StandardSummaryFinishConfirmedEventArgs());

                    // An instrument-less run starts directly; otherwise the start-calibration
                    // dialog opens over the standard wizard window.
                    if (CalibrationOptions.InstrumentLessCalibration)
                    {
                        var instrumentLess = new InstrumentLessCalibration(calibrationHandler, logger);
                        instrumentLess.StartInstrumentLessCalibration();
                    }
                    else
                    {
                        CommonDialogHandler.ShowStartCalibrationScreen(calibrationHandler, logger, CommonDialogHandler.GetWindow("ColorCalibrationStandardWin"));
                    }

                    return;
                }
            }
            else if (1U == (uint)e.ButtonID)
            {
                // Back mirrors the forward skips: 2 goes to 0, 4 goes to 2 and 7 goes to 5, past
                // the custom screen between them.
                if (2U == (uint)e.ScreenID || 4U == (uint)e.ScreenID || 7U == (uint)e.ScreenID)
                {
                    this.DisplayScreen((int)e.ScreenID - 2);
                    return;
                }
                else if ((int)e.ScreenID > 0)
                {
                    this.DisplayScreen((int)e.ScreenID - 1);
                    return;
                }
                else
                {
                    // Back on screen 0 leaves the wizard: the previous window is shown again and
                    // this wizard window is closed.
                    PreviousWindow?.Show();
                    CommonDialogHandler.CloseWindow("ColorCalibrationStandardWin");
                    return;
                }
            }
        }

        /// <summary>
        /// Next starts enabled on gamut, white point, gamma and brightness only when
        /// CalibrationData already holds a non-empty type for that step; custom and summary screens
        /// start with Next enabled.
        /// </summary>
        private void GetSetValue(int index)
        {
            bool isEnabled;
            switch (index)
            {
                case 0:
                    isEnabled = !string.IsNullOrEmpty(CalibrationData.GamutType);

                    break;
                case 2:
                    isEnabled = !string.IsNullOrEmpty(CalibrationData.WhitePointType);

                    break;
                case 4:
                    isEnabled = !string.IsNullOrEmpty(CalibrationData.GammaType);

                    break;
                case 5:
                    isEnabled = !string.IsNullOrEmpty(CalibrationData.BrightnessType);
                    break;
                default:
                    isEnabled = true;
                    break;
            }

            this.Calibration.NextIsEnabled = isEnabled;
        }

        /// <summary>
        /// Removes the seven registrations from the constructor and then disposes the two custom
        /// views.
        /// </summary>
        private void ExecuteColoCalibrationStdClose()
        {
            WeakReferenceMessenger.Default.Unregister<CustomBrightnessSelectedEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<WhitePointSelectedEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<GamutSelectedEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<SettingConfirmedEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<SettingFinishEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<InvalidDataEventArgs>(this);
            WeakReferenceMessenger.Default.Unregister<InvalidSummaryDataEventArgs>(this);

            // Need to disable handling these messages
            var summaryView = this.screens[7]?.CalibrationControl as StdSummaryView;
            // Index 7 holds the StdSummaryView built in the constructor, so these calls remove the
            // view's preset-name registration and the finish-confirmation registration of its
            // DataContext.
            WeakReferenceMessenger.Default.Unregister<UpdatePresetNameEventArgs>(
                summaryView);

            WeakReferenceMessenger.Default.Unregister<StandardSummaryFinishConfirmedEventArgs>(
                summaryView?.DataContext);

            // Dispose also disposes these two views, so they can be disposed twice when the window
            // closes and the view model is disposed as well.
            this.customGamutView?.Dispose();
            this.customWhitePointView?.Dispose();
        }

        /// <summary>
        /// The index is a list position and is not range-checked; any value outside 0 to 7 throws
        /// from the list indexer.
        /// </summary>
        private void DisplayScreen(int index)
        {
            this.Calibration.ScreenID = this.screens[index].ID;
            this.Calibration.Header = this.screens[index].Header;
            this.Calibration.HeaderText = this.screens[index].HeaderText;
            this.Calibration.CalibrationControl = this.screens[index].CalibrationControl;
            // Bit 1 of the screen's mask controls Back and bit 2 controls Next, and a clear bit
            // collapses the button.
            this.Calibration.BackVisibility = ((this.screens[index].Buttons & 1U) == 1U) ? Visibility.Visible : Visibility.Collapsed;
            this.Calibration.NextVisibility = ((this.screens[index].Buttons & 2U) == 2U) ? Visibility.Visible : Visibility.Collapsed;
            // Any screen change hides the calibration icon; ButtonClicked shows it again after
            // moving to the summary.
            calibration.CalibrationIconVisibility = Visibility.Hidden;
            // Runs last, so the Next state follows the CalibrationData values for the screen just
            // shown.
            this.GetSetValue(index);
        }

        /// <summary>
        /// The disposing flag is ignored: both custom views are disposed on every call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            this.customGamutView?.Dispose();
            this.customWhitePointView?.Dispose();
        }

        public void Dispose()
        {
            // Dispose managed resources.
            this.Dispose(true);

            // Request the system not to call the finalizer method for this object.
            GC.SuppressFinalize(this);
        }
    }
}
