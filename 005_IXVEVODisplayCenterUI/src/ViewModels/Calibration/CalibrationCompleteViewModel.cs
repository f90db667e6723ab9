/*
 * Fills the completion screen with the final calibration targets, read from the shared static
 * CalibrationData when the view's loaded command fires. A custom gamut or white point is turned
 * into multi-line CIE xy coordinate text, while named choices are shown as stored. Gamma is copied
 * as is and brightness gets a unit suffix. Done and Close both end the calibration walkthrough
 * through CommonDialogHandler, and no values are written back.
 */
using System;
using System.Diagnostics.Tracing;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using Microsoft.Extensions.DependencyInjection;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

/// <summary>
/// Represents the ViewModel for the Calibration Complete window. Acts as the data context for the corresponding View.
/// </summary>
public class CalibrationCompleteViewModel : ViewModelBase
{
    #region Private Member Variables
        /// <summary>
        /// Resolved from the application service provider in the constructor and used by the load
        /// path to log its start and any failure.
        /// </summary>
        private readonly ILogger logger;
        private string presetName;
        private string colorGamutValue;
        private string whitePointValue;
        private string gammaValue;
        private string brightnessValue;
    #endregion

    #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationCompleteViewModel"/> class.
        /// </summary>
        public CalibrationCompleteViewModel()
        {
            logger = App.ServiceProvider.GetService<ILogger>();
            // Falls back to the preset-name resource when no name is stored. The load step later
            // assigns CalibrationData.PresetName as is, so this fallback lasts only until the page
            // loads.
            PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? Resources.Resources.PresetName : CalibrationData.PresetName;
            CalibrationCompleteLoadedCommand = new RelayCommand(ExecuteCalibrationCompleteLoaded);
            DoneButtonCommand = new RelayCommand(DoneButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
        }
    #endregion

    #region Public Properties
        /// <summary>
        /// Gets the Calibration Complete Loaded Command.
        /// </summary>
        public RelayCommand CalibrationCompleteLoadedCommand { get; private set; }

        /// <summary>
        /// Gets the Done Button Command.
        /// </summary> 
        public RelayCommand DoneButtonCommand { get; private set; }

        /// <summary>
        /// Gets the Close Button Command.
        /// </summary> 
        public RelayCommand CloseButtonCommand { get; private set; }

        /// <summary>
        /// Gets or sets the preset name value.
        /// </summary>
        public string PresetName
        {
            get => presetName;
            set
            {
                presetName = value;
                OnPropertyRaised("PresetName");
            }
        }

    public string ColorGamutValue
    {
        get => colorGamutValue;
        set
        {
            colorGamutValue = value;
            OnPropertyRaised("ColorGamutValue");
        }
    }

    public string WhitePointValue
    {
        get => whitePointValue;
        set
        {
            whitePointValue = value;
            OnPropertyRaised("WhitePointValue");
        }
    }

    public string GammaValue
    {
        get => gammaValue;
        set
        {
            gammaValue = value;
            OnPropertyRaised("GammaValue");
        }
    }

    public string BrightnessValue
    {
        get => brightnessValue;
        set
        {
            brightnessValue = value;
            OnPropertyRaised("BrightnessValue");
        }
    }



    #endregion

    #region Private Methods
    /// <summary>
    /// Loads final calibration values.
    /// </summary>
    private void LoadFinalValues()
        {
            try
            {
                // Named gamut and white point types start out as the display text and are replaced
                // only in their custom cases below.
                string gamutValue = CalibrationData.GamutType;
                string whitePointValue = CalibrationData.WhitePointType;

                if (CalibrationData.GamutType == "GamutCustom")
                {
                    // Coordinates use four decimals and the invariant culture, so the separator is
                    // always '.'. For example, red at 0.64, 0.33 gives "R: 0.6400, 0.3300". The R,
                    // G and B lines are appended in that order, and each later line follows a
                    // space and a newline.
                    gamutValue = FormattableString.Invariant($"CIE xy\nR: {CalibrationData.GamutRedXValue:F4}, {CalibrationData.GamutRedYValue:F4}");
                    gamutValue = FormattableString.Invariant($"{gamutValue} \nG: {CalibrationData.GamutGreenXValue:F4}, {CalibrationData.GamutGreenYValue:F4}");
                    gamutValue = FormattableString.Invariant($"{gamutValue} \nB: {CalibrationData.GamutBlueXValue:F4}, {CalibrationData.GamutBlueYValue:F4}");
                }

                if (CalibrationData.WhitePointType == "WhitePointCustom")
                {
                    // A custom white point uses the same format: a "CIE xy" label line, then a
                    // single x, y pair.
                    whitePointValue = FormattableString.Invariant($"CIE xy\n{CalibrationData.WhitePointXValue:F4}, {CalibrationData.WhitePointYValue:F4}");
                }

                this.ColorGamutValue = gamutValue;
                this.WhitePointValue = whitePointValue;
                this.GammaValue = CalibrationData.GammaValue;
                // A stored value of "120" shows as "120", then a space, then the luminance unit
                // resource.
                this.BrightnessValue = CalibrationData.BrightnessValue + " " + Resources.Resources.LuminanceUnit;
                this.PresetName = CalibrationData.PresetName;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. Properties assigned before the failure keep
                // their new values, and the rest keep their old ones.
                logger.LogException(ex);
            }
        }

    /// <summary>
    /// Executes the calibration complete loaded.
    /// </summary>
    private void ExecuteCalibrationCompleteLoaded()
    {
        logger.WriteLog(EventLevel.Informational, " Load Calibration Complete Page ");
        // Values are read at load time rather than at construction, so they reflect
        // CalibrationData as it stands when the page appears.
        LoadFinalValues();
    }

    /// <summary>
    /// Performs done button execute.
    /// </summary>
    private void DoneButtonExecute()
    {
        // Done reuses the close path, so both buttons end the walkthrough the same way.
        this.CloseButtonExecute();
    }

    /// <summary>
    /// closes button execution.
    /// </summary>
    private void CloseButtonExecute()
    {
        CommonDialogHandler.StopCalibrationWalkthrough();
    }

        #endregion
}
