/*
 * Controls five click-opened help tips for auto sleep, power-on logo, no-signal warning and
 * scheduler settings, and limits the length of typed or pasted start-time and end-date text. Every
 * help button sends Click to one shared ShowToolTip, which picks the tip by the sender's Name, and
 * LostFocus to HideToolTip, which closes all five. Entering any help button or scrolling over the
 * view calls CloseSchedulerToolTip. Each path keeps ApplicationSetter.IsToolTipClicked true while
 * a tip is open and false after closing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.Helpers;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class Scheduler : UserControl
    {
        private readonly SchedulerViewModel schedulerViewModel;
        /// <summary>
        /// Start-time limit: typing stops once the combo box text has 8 characters, and a paste is
        /// cancelled when existing plus pasted text would reach 8.
        /// </summary>
        private const int inputMaxLength = 8;
        /// <summary>
        /// Same role as inputMaxLength, applied to the end-date picker text with a limit of 30.
        /// </summary>
        private const int datePickerMaxLength = 30;
        public Scheduler(SchedulerViewModel schedulerViewModelInstance)
        {
            InitializeComponent();
            schedulerViewModel = schedulerViewModelInstance;
            DataContext = schedulerViewModel;
            AutoSleepTooltip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            PowerOnLogoTooltip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            NoInputSignalWarningTooltip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            SchedulerToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            SchedulerOccurToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            // Initialization is started without awaiting, and StartOSDSync follows immediately.
            schedulerViewModel?.InitializeViewModelAsync();
            schedulerViewModel.StartOSDSync();
        }

        /// <summary>
        /// The length is checked before the new character is inserted. At length 7 one more
        /// character is accepted; at 8 every further key is swallowed by setting Handled. A sender
        /// that is not a ComboBox is not limited.
        /// </summary>
        private void StartTimePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var comboBox = sender as ComboBox;

            if (comboBox != null && comboBox.Text.Length >= inputMaxLength)
            {
                e.Handled = true;
            }
        }

        private void FromDatePicker_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            dtDatePicker.IsDropDownOpen = false;
        }

        /// <summary>
        /// Non-text clipboard data is always rejected. For text, the pasted string is appended to
        /// the current text and measured. Existing "12:3" (4) plus "0 PM" (4) gives 8, which meets
        /// inputMaxLength, so that paste is cancelled; an accepted paste has a combined length of
        /// at most 7.
        /// </summary>
        private void StartTimePasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    string clipboardData = comboBox.Text + (string)e.DataObject.GetData(typeof(string));
                    if (clipboardData.Length >= inputMaxLength)
                    {
                        e.CancelCommand();
                    }
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        private void DatePickerPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var datePicker = sender as DatePicker;

            if (datePicker != null && datePicker.Text.Length >= datePickerMaxLength)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mirrors StartTimePasting against datePickerMaxLength: a text paste is accepted only
        /// while the picker's text plus the pasted text stays under 30 characters.
        /// </summary>
        private void DatePickerPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var datePicker = sender as DatePicker;
                if (datePicker != null)
                {
                    string clipboardData = datePicker.Text + (string)e.DataObject.GetData(typeof(string));
                    if (clipboardData.Length >= datePickerMaxLength)
                    {
                        e.CancelCommand();
                    }
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// The sender must be a ContentControl or the cast throws. A name that matches no case
        /// opens no tip but still sets the flag to true.
        /// </summary>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {

            switch (((ContentControl)sender).Name)
            {
                case "AutoSleepTooltipButton":
                    AutoSleepTooltip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    AutoSleepTooltip.PlacementTarget = AutoSleepTooltipButton;
                    AutoSleepTooltip.IsOpen = true;
                    break;

                case "PowerOnLogoTooltipButton":
                    PowerOnLogoTooltip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    PowerOnLogoTooltip.PlacementTarget = PowerOnLogoTooltipButton;
                    PowerOnLogoTooltip.IsOpen = true;
                    break;

                case "NoInputSignalWarningTooltipButton":
                    NoInputSignalWarningTooltip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    NoInputSignalWarningTooltip.PlacementTarget = NoInputSignalWarningTooltipButton;
                    NoInputSignalWarningTooltip.IsOpen = true;
                    break;
                case "SchedulerToolTipButton":
                    SchedulerToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    SchedulerToolTip.PlacementTarget = SchedulerToolTipButton;
                    SchedulerToolTip.IsOpen = true;
                    break;

                case "SchedulerOccurToolTipButton":
                    SchedulerOccurToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    SchedulerOccurToolTip.PlacementTarget = SchedulerOccurToolTipButton;
                    SchedulerOccurToolTip.IsOpen = true;
                    break;
            }

            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Any help button losing focus closes all five tips, not only its own, and clears the
        /// flag.
        /// </summary>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            AutoSleepTooltip.IsOpen = false;
            PowerOnLogoTooltip.IsOpen = false;
            NoInputSignalWarningTooltip.IsOpen = false;
            SchedulerToolTip.IsOpen = false;
            SchedulerOccurToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Each tip is checked separately, so the flag is cleared only if at least one tip was
        /// open; with none open the flag keeps its value.
        /// </summary>
        public void CloseSchedulerToolTip()
        {
            if (AutoSleepTooltip.IsOpen)
            {
                AutoSleepTooltip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if (PowerOnLogoTooltip.IsOpen)
            {
                PowerOnLogoTooltip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if (NoInputSignalWarningTooltip.IsOpen)
            {
                NoInputSignalWarningTooltip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if (SchedulerToolTip.IsOpen)
            {
                SchedulerToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if (SchedulerOccurToolTip.IsOpen)
            {
                SchedulerOccurToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }


        /// <summary>
        /// Entering any help button closes every open tip, including one opened from a different
        /// button.
        /// </summary>
        private void MouseEnter(object sender, MouseEventArgs e)
        {
            CloseSchedulerToolTip();
        }

        private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseSchedulerToolTip();
        }

        private void SchedulerLoaded(object sender, RoutedEventArgs e)
        {
            schedulerViewModel?.PageLoaded?.Execute(null);
        }
    }
}
