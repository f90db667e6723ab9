/*
 * Builds the colour-preset step of the calibration wizard. On load it turns
 * CalibrationOptions.CalibrationColorPresetList into radio buttons spread over two columns.
 * Checking one stores the preset name and index in the shared CalibrationData and
 * CalibrationOptions state and passes them to the calibration handler. Next stays disabled until a
 * preset is chosen, and on close the view model's handlers are detached from the handler's events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for CalibColorPresetView.xaml
    /// </summary>
    public partial class CalibColorPresetView : Window
    {
        private readonly ILogger logger;

        private ICalibrationHandler CalibrationHandler { get; set; }

        public Window PreviousWindow { get; private set; }

        /// <summary>
        /// Maps each preset's list index to its name; it is rebuilt on every load, so it mirrors
        /// the list as it was at that moment.
        /// </summary>
        private Dictionary<int, string> dictPreset = new Dictionary<int, string>();
        /// <summary>
        /// Calibration Profile View Instantiating
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="calibrationHandler"></param>
        /// <param name="prevWindow"></param>
        public CalibColorPresetView(ILogger logger, ICalibrationHandler calibrationHandler, Window prevWindow = null)
        {
            this.InitializeComponent();
            // Setting the main window as owner keeps this window above the main window and
            // minimizes it along with it.
            this.Owner = System.Windows.Application.Current.MainWindow;
            DataContext = new CalibColorPresetViewModel(logger, calibrationHandler);
            this.logger = logger;
            CalibrationHandler = calibrationHandler;
            PreviousWindow = prevWindow;
        }

        /// <summary>
        /// Color Preset Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorPresetLoaded(object sender, RoutedEventArgs e)
        {
           
            try
            {
                this.logger.WriteLog(EventLevel.Informational, " Load Color Preset Page ");
                // Disabled on each load because the rebuilt buttons all start unchecked;
                // RadioButtonChecked enables it again.
                NextButton.IsEnabled = false;

                if (CalibrationOptions.CalibrationColorPresetList != null)
                {
                    // Cleared first because Add throws on a key that is already present, so a
                    // second load would otherwise fail at index 0 and end in the catch below.
                    dictPreset.Clear();
                    string presetName;
                    if (CalibrationOptions.CalibrationColorPresetList.Count > 0)
                    {
                        for (int i = 0; i < CalibrationOptions.CalibrationColorPresetList.Count; i++)
                        {
                            presetName = CalibrationOptions.CalibrationColorPresetList[i];
                            int key = i;
                            dictPreset.Add(key, presetName);
                        }
                    }

                    int count = 0;
                    // Both columns are emptied so that a reload does not append a second set of
                    // buttons.
                    StackPanelCP1.Children.Clear();
                    StackPanelCP2.Children.Clear();
                    foreach (KeyValuePair<int, string> item in dictPreset)
                    {
                        Style titleStyle = this.FindResource("CustomStyle") as Style;
                        TextBlock txt = new TextBlock { Text = item.Value, Style = titleStyle };
                        Style rdStyle = this.FindResource("RadioButtonStyle") as Style;
                        // The shared GroupName makes the buttons mutually exclusive, and Tag
                        // carries the list index that RadioButtonChecked reads back.
                        RadioButton rb = new RadioButton
                        {
                            Content = txt,
                            IsChecked = false,
                            GroupName = "ColorPreset",
                            Name = "RB" + item.Key.ToString(CultureInfo.CurrentCulture),
                            Tag = item.Key,
                            Margin = new Thickness(0, 20, 0, 0),
                            Style = rdStyle,
                        };
                        rb.Checked += RadioButtonChecked;
                        // Even positions go to the first column and odd positions to the second:
                        // with presets A, B and C, A and C land in StackPanelCP1 and B lands in
                        // StackPanelCP2.
                        int colno = (count) % 2;
                        if (colno == 0)
                        {
                            StackPanelCP1.Children.Add(rb);
                        }
                        else
                        {
                            StackPanelCP2.Children.Add(rb);
                        }

                        count++;
                    }
                }

                PreviousWindow?.Hide();
            }
            catch (ArgumentNullException argNullExcep)
            {
                this.logger.LogException(argNullExcep);
            }
            catch (Exception ex)
            {
                this.logger.LogException(ex);
            }
        }

        /// <summary>
        /// On Radio Button Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonChecked(object sender, RoutedEventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            var txt = rd.Content as TextBlock;
            var val = txt?.Text;
            // The chosen name is stored both as the modified preset name and as the current preset
            // name.
            CalibrationData.ModPresetName = val;

            CalibrationData.PresetName = val;
            // Tag holds the int index, so indices must fit in a byte (0–255); a larger index makes
            // Convert.ToByte throw OverflowException.
            CalibrationOptions.PresetNum = Convert.ToByte(rd.Tag, CultureInfo.CurrentCulture);

            // Sends the selection to the calibration handler as soon as it is checked, before Next
            // is pressed.
            CalibrationHandler.SetCalibrationPreset(CalibrationData.ModPresetName, (int)CalibrationOptions.PresetNum);
            NextButton.IsEnabled = true;
        }

        /// <summary>
        /// On Window Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removes the view model's handlers from the events of CalibrationHandler, which was
            // passed in from outside, so the handler no longer calls into this page's view model
            // after the window closes.
            CalibrationHandler.CalibrationPresetReadCompleted -= (this.DataContext as CalibColorPresetViewModel).OnCalibrationPresetReadCompleted;
            CalibrationHandler.CalibrationFailed -= (this.DataContext as CalibColorPresetViewModel).Calibration_CalibrationFailed;
        }
    }
}
