/*
 * Collects six chromaticity coordinates, an x and a y for each of the red, green and blue
 * primaries, and keeps the wizard's Next state in step with them. On load, LoadValues fills the
 * boxes from CalibrationData or with the placeholder "0.0000". Every edit then passes through
 * TextBoxTextChanged, which trims disallowed characters, re-checks the edited colour's pair
 * against fixed ranges and stores the result in one of three flags. It sends
 * SettingConfirmedEventArgs only when all three flags are set, otherwise InvalidDataEventArgs.
 * Focus handlers swap the placeholder in and out, a CustomGamutNextButtonEventArgs message makes
 * OnNextButtonClick write the parsed values back into CalibrationData, and Dispose removes that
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
    public partial class CustomGamutView : IDisposable
    {
        // Logger
        private readonly ILogger logger;
        /// <summary>
        /// True when the last check of the red pair found both values in range, being the negation
        /// of ValueValidationRed, which returns true for invalid; it stays false until a red box's
        /// text first changes, and the green and blue flags below follow the same rule.
        /// </summary>
        private bool checkGamutColourRed;
        private bool checkGamutColourGreen;
        private bool checkGamutColourBlue;

        /// <summary>
        /// The registration below lasts until Dispose; meanwhile the default WeakReferenceMessenger
        /// delivers every CustomGamutNextButtonEventArgs to OnNextButtonClick.
        /// </summary>
        public CustomGamutView(ILogger loggerInstance)
        {
            InitializeComponent();
            logger = loggerInstance;
            // Registering an event for the Change button in the calibration parent wrapper view to activate certain events on the view.
            WeakReferenceMessenger.Default.Register<CustomGamutNextButtonEventArgs>(this, OnNextButtonClick);
        }

        /// <summary>
        /// Event gets listened when the view gets loaded.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void CustomGamutLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs on every Loaded event, so showing this step again reloads the boxes from
            // CalibrationData.
            this.LoadValues();
        }

        /// <summary>
        /// Load calibration data.
        /// </summary>
        private void LoadValues()
        {
            // Stored values are shown only when the custom gamut was the selected type; a stored 0
            // is shown as the placeholder, and other values are formatted with the invariant
            // culture so the decimal separator is '.', e.g. 0.64 becomes "0.64".
            if (CalibrationData.GamutType == "GamutCustom")
            {
                // Setting Text raises TextChanged when the text differs, so each assignment runs
                // the filter and that colour's range check and updates its flag before the next
                // line runs.
                this.redX.Text = (CalibrationData.GamutRedXValue == 0) ? "0.0000" : CalibrationData.GamutRedXValue.ToString(CultureInfo.InvariantCulture);
                this.redY.Text = (CalibrationData.GamutRedYValue == 0) ? "0.0000" : CalibrationData.GamutRedYValue.ToString(CultureInfo.InvariantCulture);
                this.greenX.Text = (CalibrationData.GamutGreenXValue == 0) ? "0.0000" : CalibrationData.GamutGreenXValue.ToString(CultureInfo.InvariantCulture);
                this.greenY.Text = (CalibrationData.GamutGreenYValue == 0) ? "0.0000" : CalibrationData.GamutGreenYValue.ToString(CultureInfo.InvariantCulture);
                this.blueX.Text = (CalibrationData.GamutBlueXValue == 0) ? "0.0000" : CalibrationData.GamutBlueXValue.ToString(CultureInfo.InvariantCulture);
                this.blueY.Text = (CalibrationData.GamutBlueYValue == 0) ? "0.0000" : CalibrationData.GamutBlueYValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // The placeholder 0 lies below every lower limit, so the range checks triggered by
                // these assignments find all three colours invalid and leave the flags false.
                this.redX.Text = "0.0000";
                this.redY.Text = "0.0000";
                this.greenX.Text = "0.0000";
                this.greenY.Text = "0.0000";
                this.blueX.Text = "0.0000";
                this.blueY.Text = "0.0000";
                //Set Next button unavailable if invalid values
                WeakReferenceMessenger.Default.Send(new InvalidDataEventArgs());
            }
            // Hidden after the assignments because the TextChanged checks they triggered may have
            // shown the error texts, e.g. for the "0.0000" placeholders; the user sees no error
            // until editing.
            this.errorTextRed.Visibility = System.Windows.Visibility.Hidden;
            this.errorTextGreen.Visibility = System.Windows.Visibility.Hidden;
            this.errorTextBlue.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Allows decimal number in the texbox and based on that set the next button flag for custom gamut value.
        /// </summary>
        /// <param name="textBox">Get text box.</param>
        private void AllowTextBoxEntriesDecimalNumber(TextBox textBox)
        {
            // Works by trimming the text back rather than blocking keystrokes: each change of Text
            // here raises TextChanged again, so this method re-enters on the shortened text and
            // repeats until the text is empty or only digits with at most one dot; pasting "0.6ab"
            // removes 'a', then on re-entry 'b', leaving "0.6".
            try
            {
                if (textBox != null)
                {
                    // Whitespace-only text becomes empty, which the range check then treats as
                    // invalid.
                    if (textBox.Text.Trim().Length.Equals(0))
                    {
                        textBox.Text = "";
                        // Returning here skips the dot and character checks, which have nothing to
                        // act on.
                        return;
                    }

                    // More than one '.' removes the dot just typed before the caret, or else the
                    // last dot, and leaves the caret there; e.g. typing a dot after "0.6" gives
                    // "0.6.", which is cut back to "0.6".
                    if (Regex.Matches(textBox.Text, "[.]").Count > 1)
                    {
                        int caret = textBox.CaretIndex;
                        int dotIndex = (caret > 0 && caret <= textBox.Text.Length && textBox.Text[caret - 1] == '.') ? caret - 1 : textBox.Text.LastIndexOf('.');
                        textBox.Text = textBox.Text.Remove(dotIndex, 1);
                        textBox.Select(dotIndex, 0);
                        return;
                    }

                    // Only digits and dots match, so signs, exponents, commas, spaces and letters
                    // are removed one character at a time through the re-entry described above.
                    bool pattern = Regex.IsMatch(textBox.Text, "^[0-9.]*$");

                    if (!pattern && textBox.Text.Trim().Length > 0)
                    {
                        int badIndex = Regex.Match(textBox.Text, "[^0-9.]").Index;
                        textBox.Text = textBox.Text.Remove(badIndex, 1);
                        textBox.Select(badIndex, 0);
                    }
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
        /// Text box control's text changed event. Based on that found an invalid value we can disabled the next button.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>   
        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // The filter runs first so the range check below sees the trimmed-back text.
            var textBox = sender as TextBox;
            this.AllowTextBoxEntriesDecimalNumber(textBox);
            var stringName = textBox.Name;
            // The sender's x:Name picks which pair to re-check; both boxes of a colour share one
            // check, so editing redY re-validates redX too, while the other two colours keep their
            // last results.
            if (stringName == "redX" || stringName == "redY")
            {
                // ValueValidationRed returns true for invalid, so the flag is its negation and
                // also updates errorTextRed as a side effect.
                this.checkGamutColourRed = !this.ValueValidationRed();
            }

            if (stringName == "greenX" || stringName == "greenY")
            {
                this.checkGamutColourGreen = !this.ValueValidationGreen();
            }

            if (stringName == "blueX" || stringName == "blueY")
            {
                this.checkGamutColourBlue = !this.ValueValidationBlue();
            }

            // Example: red and green pass but no blue box has changed since construction, so
            // checkGamutColourBlue is still false and InvalidDataEventArgs is sent.
            if (this.checkGamutColourRed && this.checkGamutColourGreen && this.checkGamutColourBlue)
            {
                WeakReferenceMessenger.Default.Send(new SettingConfirmedEventArgs("CustomWhitePoint"));
            }
            else
            {
                //Set Next button unavailable if invalid values
                WeakReferenceMessenger.Default.Send(new InvalidDataEventArgs());
            }
        }

        /// <summary>
        /// Validates for custom gamut red  values
        /// </summary>
        /// <returns> True or False </returns>
        private bool ValueValidationRed()
        {
            try
            {
                // Parses with '.' as the decimal separator whatever the user's locale, matching
                // the filter, which admits no other separator.
                var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";

                var hasInvalidValue = false;
                var valueString = string.Empty;
                // Limits are inclusive; red (0.64, 0.33) passes, while x = 0.62 or y = 0.36 fails.
                var redXLowerLimit = 0.625;
                var redXUpperLimit = 0.708;
                var redYLowerLimit = 0.292;
                var redYUpperLimit = 0.351;

                // Red X Value Validation
                if (this.redX != null)
                {
                    // Empty text counts as invalid; this is the state right after
                    // TextBoxGotFocusRed clears the placeholder.
                    valueString = this.redX.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            // ".5" parses to 0.5, and "0." parses to 0, which fails the lower
                            // limit.
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < redXLowerLimit) || (convertAsDecimal > redXUpperLimit))
                            {
                                hasInvalidValue = true;
                            }
                        }
                        catch (System.FormatException ex)
                        {
                            // Text the parser rejects, such as a lone ".", is logged and counted
                            // as invalid.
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

                // Red Y Value Validation
                if (this.redY != null)
                {
                    // Y is checked even when X already failed, and both set the same flag, so the
                    // error text shows if either coordinate is out of range.
                    valueString = this.redY.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < redYLowerLimit) || (convertAsDecimal > redYUpperLimit))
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

                // Returns true for invalid; TextBoxTextChanged negates it into
                // checkGamutColourRed.
                if (hasInvalidValue)
                {
                    this.errorTextRed.Visibility = System.Windows.Visibility.Visible;
                    return true;
                }
                else
                {
                    this.errorTextRed.Visibility = System.Windows.Visibility.Hidden;
                    return false;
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
            return false;
        }

        /// <summary>
        ///Validates for custom gamut green  values
        /// </summary>
        /// <returns> True or False </returns>
        private bool ValueValidationGreen()
        {
            // Same steps as ValueValidationRed, with the green limits and errorTextGreen.
            try
            {
                var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";

                var hasInvalidValue = false;
                var valueString = string.Empty;
                // Green limits are inclusive; (0.30, 0.60) passes, while (0.30, 0.59) fails on y.
                var greenXLowerLimit = 0.170;
                var greenXUpperLimit = 0.310;
                var greenYLowerLimit = 0.595;
                var greenYUpperLimit = 0.797;

                // Green X Value Validation
                if (this.greenX != null)
                {
                    valueString = this.greenX.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < greenXLowerLimit) || (convertAsDecimal > greenXUpperLimit))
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

                // Green Y Value Validation
                if (this.greenY != null)
                {
                    valueString = this.greenY.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < greenYLowerLimit) || (convertAsDecimal > greenYUpperLimit))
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

                // Returns true for invalid; TextBoxTextChanged negates it into
                // checkGamutColourGreen.
                if (hasInvalidValue)
                {
                    this.errorTextGreen.Visibility = System.Windows.Visibility.Visible;
                    return true;
                }
                else
                {
                    this.errorTextGreen.Visibility = System.Windows.Visibility.Hidden;
                    return false;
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
            return false;
        }

        /// <summary>
        ///Validates the custom gamut value for blue .
        /// </summary>
        /// <returns>True or False</returns>
        private bool ValueValidationBlue()
        {
            // Same steps as ValueValidationRed, with the blue limits and errorTextBlue.
            try
            {
                var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";

                var hasInvalidValue = false;
                var valueString = string.Empty;
                // Blue ranges are narrow and inclusive; (0.15, 0.06) passes, while (0.16, 0.06)
                // fails on x.
                var blueXLowerLimit = 0.131;
                var blueXUpperLimit = 0.156;
                var blueYLowerLimit = 0.046;
                var blueYUpperLimit = 0.080;

                // Blue X Value Validation
                if (this.blueX != null)
                {
                    valueString = this.blueX.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < blueXLowerLimit) || (convertAsDecimal > blueXUpperLimit))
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

                // Blue Y Value Validation
                if (this.blueY != null)
                {
                    valueString = this.blueY.Text.Trim();
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        try
                        {
                            var convertAsDecimal = Convert.ToDouble(valueString, culture);
                            if ((convertAsDecimal < blueYLowerLimit) || (convertAsDecimal > blueYUpperLimit))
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

                // Returns true for invalid; TextBoxTextChanged negates it into
                // checkGamutColourBlue.
                if (hasInvalidValue)
                {
                    this.errorTextBlue.Visibility = System.Windows.Visibility.Visible;
                    return true;
                }
                else
                {
                    this.errorTextBlue.Visibility = System.Windows.Visibility.Hidden;
                    return false;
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
            return false;
        }

        /// <summary>
        /// Text box control's got focus event.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void TextBoxGotFocusRed(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Shared by redX and redY and only clears the focused box, and only when it holds the
            // exact placeholder, so a value such as "0.64" stays for editing; clearing raises
            // TextChanged, whose check finds empty text invalid and shows errorTextRed, so the
            // hide below must come after it.
            if (textBox.Text.Trim().Equals("0.0000", StringComparison.Ordinal))
            {
                textBox.Text = "";
                textBox.Select(0, 0);
                this.errorTextRed.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Text box control's got focus event.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void TextBoxGotFocusGreen(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Same as TextBoxGotFocusRed for the green pair and errorTextGreen.
            if (textBox.Text.Trim().Equals("0.0000", StringComparison.Ordinal))
            {
                textBox.Text = "";
                textBox.Select(0, 0);
                this.errorTextGreen.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Text box control's got focus event.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object.</param>
        /// <param name="e">Contains the state information and event data.</param>
        private void TextBoxGotFocusBlue(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Same as TextBoxGotFocusRed for the blue pair and errorTextBlue.
            if (textBox.Text.Trim().Equals("0.0000", StringComparison.Ordinal))
            {
                textBox.Text = "";
                textBox.Select(0, 0);
                this.errorTextBlue.Visibility = System.Windows.Visibility.Hidden;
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
            // Restores the placeholder for text that is empty or a lone '.', so a box that loses
            // focus is not left blank; the resulting TextChanged runs the range check, which fails
            // for 0 and shows the colour's error text.
            var length = textBox.Text.Trim().Length;
            if (length.Equals(0))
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
        /// <param name="recipient">Contains the name of the string</param>
        /// <param name="param">Contains the state information</param>
        private void OnNextButtonClick(object recipient, object param)
        {
            // Writes all six boxes at once, whichever were edited, parsing with the invariant
            // culture; empty text is stored as 0, which LoadValues shows again as "0.0000".
            CalibrationData.GamutRedXValue = this.redX.Text.Trim().Length > 0 ? Convert.ToDouble(this.redX.Text, CultureInfo.InvariantCulture) : 0;
            CalibrationData.GamutRedYValue = this.redY.Text.Trim().Length > 0 ? Convert.ToDouble(this.redY.Text, CultureInfo.InvariantCulture) : 0;
            CalibrationData.GamutGreenXValue = this.greenX.Text.Trim().Length > 0 ? Convert.ToDouble(this.greenX.Text, CultureInfo.InvariantCulture) : 0;
            CalibrationData.GamutGreenYValue = this.greenY.Text.Trim().Length > 0 ? Convert.ToDouble(this.greenY.Text, CultureInfo.InvariantCulture) : 0;
            CalibrationData.GamutBlueXValue = this.blueX.Text.Trim().Length > 0 ? Convert.ToDouble(this.blueX.Text, CultureInfo.InvariantCulture) : 0;
            CalibrationData.GamutBlueYValue = this.blueY.Text.Trim().Length > 0 ? Convert.ToDouble(this.blueY.Text, CultureInfo.InvariantCulture) : 0;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Removes the registration made in the constructor, so later Next messages no longer
            // reach this view.
            WeakReferenceMessenger.Default.Unregister<CustomGamutNextButtonEventArgs>(this);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
