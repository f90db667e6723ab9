/*
 * A WPF ValidationRule for the preset name the user types. It runs every check in turn and keeps
 * the message of the last check that fails. The checks cover the MinimumLength and MaximumLength
 * set on the rule, an allowed-character pattern, and the names in
 * CalibrationOptions.ColorPresetList. CalibrationData.ModPresetName is exempt from the length and
 * duplicate checks. Each call also reports the outcome to other parts of the UI through
 * WeakReferenceMessenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Resources;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    public class PresetNameValidation : ValidationRule
    {
        public int MinimumLength { get; set; }

        public int MaximumLength { get; set; }

        private const int PresetNameLengthRtk = 16;
        private const int PresetNameLengthMtk = 22;

        /// <summary>
        /// Validation block
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // No check returns early and each failing check overwrites this, so the shown message
            // has this priority: duplicate name, then invalid characters, then too long, then
            // empty.
            string errorMessage = "";
            // A null value becomes an empty string, so the checks below never have to handle null.
            string input = (value ?? string.Empty).ToString();
           

            //check for empty string
            if (input.Length < MinimumLength || string.IsNullOrWhiteSpace(input))
            {
                errorMessage = Resources.Resources.PresetNameEmptyError;
            }

            //Max length validation
            if (input.Length > MaximumLength && !input.Equals(UI.Model.Calibration.CalibrationData.ModPresetName, StringComparison.InvariantCulture))
            {
                errorMessage = Resources.Resources.PresetNameMaxError;
            }

            //Special Char Validation
            bool isValid = Regex.IsMatch(input, "^[a-zA-Z0-9!%&\\]([\\s)+.:/]*$");
            if (!isValid)
            {
                errorMessage = Resources.Resources.PresetNameInvalidCharError;
            }
            //Duplicate preset check
            if (CalibrationOptions.ColorPresetList.Contains(input) && !input.Equals(UI.Model.Calibration.CalibrationData.ModPresetName, StringComparison.InvariantCulture))
            {
                // The name of the preset being modified is exempt, so keeping its current name is
                // not reported as a duplicate.
                errorMessage = Resources.Resources.PresetNameExistError;
            }
            
            // A message is sent on every validation, not only when the result changes, so
            // recipients hear about each edit: SettingFinishEventArgs("PresetName") when the name
            // passes and InvalidSummaryDataEventArgs when it fails.
            if (String.IsNullOrEmpty(errorMessage))
            {
                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new SettingFinishEventArgs("PresetName"));
            }

            else
            {
                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new InvalidSummaryDataEventArgs());
            }
            // A valid result carries null error content, and an invalid result carries the message
            // of the last check that failed.
            return new ValidationResult(string.IsNullOrEmpty(errorMessage),(string.IsNullOrEmpty(errorMessage) ? null : errorMessage));
        }
    }
}
