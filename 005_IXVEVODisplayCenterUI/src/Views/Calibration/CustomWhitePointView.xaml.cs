/*
 * Collects the white point's x and y chromaticity coordinates and reports after every edit whether
 * both lie in the allowed range. LoadValues fills the two boxes from CalibrationData or with the
 * placeholder "0.0000". Each text change is filtered to digits and one dot, then ValueValidation
 * re-checks both boxes together, shows or hides one error text and sends either
 * InvalidDataEventArgs or SettingConfirmedEventArgs. Unlike the gamut view there are no stored
 * flags, so each check stands alone. A CustomWhitePointNextButtonEventArgs message makes
 * OnNextButtonClick write the parsed values back to CalibrationData, and Dispose removes that
 * registration.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for CustomWhitePointView.xaml
    /// </summary>
    public partial class CustomWhitePointView
    {
        // Logger
        private readonly ILogger logger;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loggerinstance"> References to the ILogger logger</param>
        public CustomWhitePointView(ILogger loggerinstance)
        {
            // The registration below lasts until Dispose; meanwhile the default
            // WeakReferenceMessenger delivers every CustomWhitePointNextButtonEventArgs to
            // OnNextButtonClick.
            this.InitializeComponent();
            this.logger = loggerinstance;

            // Registering an event for the Change button in the calibration parent wrapper view to activate certain events on the view.
            WeakReferenceMessenger.Default.Register<CustomWhitePointNextButtonEventArgs>(this, this.OnNextButtonClick);
        }

        /// <summary>
        /// Event gets listened when the view gets loaded.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void CustomWhitepointLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.LoadValues();
        }

        /// <summary>
        /// Load calibration data.
        /// </summary>
        private void LoadValues()
        {
            // Stored values appear only for the custom white point type, and 0 appears as the
            // placeholder; setting Text raises TextChanged when it differs, so ValueValidation
            // runs and sends its message for each changed box.
            if (CalibrationData.WhitePointType == "WhitePointCustom")
            {
                this.whiteX.Text = (CalibrationData.WhitePointXValue == 0) ? "0.0000" : CalibrationData.WhitePointXValue.ToString(CultureInfo.InvariantCulture);
                this.whiteY.Text = (CalibrationData.WhitePointYValue == 0) ? "0.0000" : CalibrationData.WhitePointYValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // The placeholder 0 is below the 0.28 lower limit, so the checks these assignments
                // trigger report invalid data.
                this.whiteX.Text = "0.0000";
                this.whiteY.Text = "0.0000";

                //Set Next button unavailable if invalid values
                WeakReferenceMessenger.Default.Send(new InvalidDataEventArgs());
            }

            // Hidden last, since the checks run by the assignments above may have shown it.
            this.errorTextWhitePoint.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Allows decimal number in the texbox and based on that set the next button flag for custom whitepoint value.
        /// </summary>
        /// <param name="textBox">Get text box.</param>
        public void AllowTextBoxEntriesDecimalNumber(TextBox textBox)
        {
            // Each trim rewrites Text, which raises TextChanged and re-enters here on the shorter
            // text, so input such as "0.3xy" ends as "0.3".
            try
            {
                if (textBox != null)
                {
                    if (textBox.Text.Trim().Length.Equals(0))
                    {
                        textBox.Text = "";
                        return;
                    }

                    // A second dot drops the dot just typed before the caret, or else the last dot,
                    // e.g. "0.31." becomes "0.31".
                    if (Regex.Matches(textBox.Text, "[.]").Count > 1)
                    {
                        var caret = textBox.CaretIndex;
                        var dotIndex = (caret > 0 && caret <= textBox.Text.Length && textBox.Text[caret - 1] == '.') ? caret - 1 : textBox.Text.LastIndexOf('.');
                        textBox.Text = textBox.Text.Remove(dotIndex, 1);
                        textBox.Select(dotIndex, 0);
                        return;
                    }

                    var pattern = Regex.IsMatch(textBox.Text, "^[0-9.]*$");

                    if (!pattern && textBox.Text.Trim().Length > 0)
                    {
                        var charIndex = Regex.Match(textBox.Text, "[^0-9.]").Index;
                        textBox.Text = textBox.Text.Remove(charIndex, 1);
                        textBox.Select(charIndex, 0);
                    }
                }
            }
            catch (ArgumentException ex)
            {
                this.logger.LogException(ex);
            }
            catch (RegexMatchTimeoutException ex)
            {
                this.logger.LogException(ex);
            }
            catch (Exception ex)
            {
                this.logger.LogException(ex);
            }
        }

        /// <summary>
        /// Text box control's text changed event. Based on that found an invalid value we can disabled the next button.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // The filter runs first so ValueValidation checks the trimmed-back text; both
            // coordinates are re-checked whichever box changed.
            var textBox = sender as TextBox;
            this.AllowTextBoxEntriesDecimalNumber(textBox);
            this.ValueValidation();
        }

        /// <summary>
        /// Value should be in range.
        /// </summary>
        private void ValueValidation()
        {
            try
            {
                // '.' is the decimal separator regardless of locale, matching the filter.
                var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";
                var hasInvalidValue = false;
                var valueString = string.Empty;
                // The same inclusive range applies to x and y; e.g. (0.31, 0.33) passes, while
                // 0.41 or the placeholder 0 fails.
                const double Whitepoint_Xlower_limit = 0.28;
                const double Whitepoint_Xupper_limit = 0.408;
                const double Whitepoint_Ylower_limit = 0.28;
                const double Whitepoint_Yupper_limit = 0.408;

                // White Point X Value Validation
                if (this.whiteX != null)
                {
                    // Empty text, as left by TextBoxGotFocus, counts as invalid.
                    valueString = this.whiteX.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            // A lone "." throws FormatException and counts as invalid; "0." parses
                            // to 0 and fails the lower limit.
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < Whitepoint_Xlower_limit) || (convertAsDecimal > Whitepoint_Xupper_limit))
                            {
                                hasInvalidValue = true;
                            }
                        }
                        catch (System.FormatException ex)
                        {
                            this.logger.LogException(ex);
                            hasInvalidValue = true;
                        }
                        catch (Exception ex)
                        {
                            this.logger.LogException(ex);
                        }
                    }
                    else
                    {
                        hasInvalidValue = true;
                    }
                }

                // White Point Y Value Validation
                if (this.whiteY != null)
                {
                    valueString = this.whiteY.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < Whitepoint_Ylower_limit) || (convertAsDecimal > Whitepoint_Yupper_limit))
                            {
                                hasInvalidValue = true;
                            }
                        }
                        catch (System.FormatException ex)
                        {
                            this.logger.LogException(ex);
                            hasInvalidValue = true;
                        }
                        catch (Exception ex)
                        {
                            this.logger.LogException(ex);
                        }
                    }
                    else
                    {
                        hasInvalidValue = true;
                    }
                }

                // A message is sent on every check, not only when validity changes, so receivers
                // get the latest state after each keystroke.
                if (hasInvalidValue)
                {
                    this.errorTextWhitePoint.Visibility = System.Windows.Visibility.Visible;

                    //Set Next button unavailable if invalid values
                    WeakReferenceMessenger.Default.Send(new InvalidDataEventArgs());
                }
                else
                {
                    this.errorTextWhitePoint.Visibility = System.Windows.Visibility.Hidden;
                    WeakReferenceMessenger.Default.Send(new SettingConfirmedEventArgs("CustomWhitePoint"));
                }
            }
            catch (System.FormatException ex)
            {
                this.logger.LogException(ex);
            }
            catch (Exception ex)
            {
                this.logger.LogException(ex);
            }
        }

        /// <summary>
        /// Text box control's got focus event
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void TextBoxGotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Only the exact placeholder is cleared; clearing raises TextChanged, whose check
            // shows the error text and sends InvalidDataEventArgs, so the hide below removes the
            // error text while the user types, but the invalid message stands.
            if (textBox.Text.Trim().Equals("0.0000", StringComparison.Ordinal))
            {
                textBox.Text = "";
                textBox.Select(0, 0);
                this.errorTextWhitePoint.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Text box control's lost focus event
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void TextBoxLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Empty or lone-dot text is restored to "0.0000"; its check fails and shows the error
            // until a value in range is entered.
            if (textBox.Text.Trim().Length.Equals(0))
            {
                textBox.Text = "0.0000";
            }

            if (textBox.Text.Trim().Equals(".", StringComparison.Ordinal) && textBox.Text.Trim().Length == 1)
            {
                textBox.Text = "0.0000";
            }
        }

        /// <summary>
        /// Get invoked when clicked next button on the main view
        /// </summary>
        /// <param name="recipient">Contains the object.</param>
        /// <param name="param">Contains the value.</param>
        private void OnNextButtonClick(object recipient, object param)
        {
            // Empty text stores 0, which LoadValues shows again as the placeholder; values are
            // parsed with the invariant culture.
            CalibrationData.WhitePointXValue = this.whiteX.Text.Trim().Length > 0 ? Convert.ToDouble(this.whiteX.Text, CultureInfo.InvariantCulture) : 0;
            CalibrationData.WhitePointYValue = this.whiteY.Text.Trim().Length > 0 ? Convert.ToDouble(this.whiteY.Text, CultureInfo.InvariantCulture) : 0;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Removes the registration made in the constructor, so later Next messages no longer
            // reach this view.
            WeakReferenceMessenger.Default.Unregister<CustomWhitePointNextButtonEventArgs>(this);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
