/*
 * Builds the summary page for a standard calibration and pushes the chosen settings to the
 * display. When the page's loaded command runs and CalibrationData.CalibrationType is "STD", it
 * reads the gamut, white point, gamma and brightness from the static CalibrationData. It sends
 * each of these to the calibration handler and fills bindable strings for the view. Custom gamut
 * and white point values are shown as CIE xy coordinates, while named presets are shown by their
 * names. When a StandardSummaryFinishConfirmedEventArgs message arrives, the current preset name
 * is written back to CalibrationData and passed to the handler together with the stored
 * calibration type.
 */
using System.Diagnostics.Tracing;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using Microsoft.Extensions.DependencyInjection;

using System;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class StdSummaryViewModel : ObservableObject
    {
        #region Data Members

        private readonly ILogger logger;

        /// <summary>
        /// Display text for the gamut; for a custom gamut it spans several lines, separated by
        /// "\n".
        /// </summary>
        private string colorGamutValue;
        private string whitePointValue;
        private string gammaValue;
        private string brightnessValue;
        private string presetName;
        /// <summary>
        /// Receives every setting this page applies; it is supplied through the constructor.
        /// </summary>
        private ICalibrationHandler calibrationHandler;

        #endregion

        #region Constructor

        public StdSummaryViewModel(ILogger loggerInstance, ICalibrationHandler calibHandler)
        {
            logger = loggerInstance;
            calibrationHandler = calibHandler;
            StdSummaryLoadedCommand = new RelayCommand(ExecuteStdSummaryLoadedCommand);
            // PresetName gets a value before the page loads, so the view has a name to show at
            // once; the resource default is used when no name is stored.
            PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? Resources.Resources.PresetName : CalibrationData.PresetName;
            // WeakReferenceMessenger holds this instance weakly, so the finish handler runs only
            // while the view model is still alive and nothing unregisters it here.
            WeakReferenceMessenger.Default.Register<StandardSummaryFinishConfirmedEventArgs>(this, OnNextButtonSelected);
        }

        #endregion

        #region Properties

        public RelayCommand StdSummaryLoadedCommand { get; private set; }

        public RelayCommand LostFocusCommand { get; private set; }

        public string ColorGamutValue
        {
            get
            {
                return colorGamutValue;
            }
            set
            {
                SetProperty(ref colorGamutValue, value);
            }
        }

        public string WhitePointValue
        {
            get
            {
                return whitePointValue;
            }
            set
            {
                SetProperty(ref whitePointValue, value);
            }
        }

        public string GammaValue
        {
            get
            {
                return gammaValue;
            }
            set
            {
                SetProperty(ref gammaValue, value);
            }
        }

        public string BrightnessValue
        {
            get
            {
                return brightnessValue;
            }
            set
            {
                SetProperty(ref brightnessValue, value);
            }
        }

        public string PresetName
        {
            get
            {
                return presetName;
            }
            set
            {
                SetProperty(ref presetName, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The settings are loaded only for an exact, case-sensitive "STD" match, but
        /// UpdatePresetNameEventArgs is sent in every case, after any change to PresetName.
        /// </summary>
        private void ExecuteStdSummaryLoadedCommand()
        {
            logger.WriteLog(EventLevel.Informational," Load Summary Page ");
            if (CalibrationData.CalibrationType == "STD")
            {
                LoadFinalValues();
            }
            WeakReferenceMessenger.Default.Send(new UpdatePresetNameEventArgs());
        }

        /// <summary>
        /// This method is used to load Standard calibration Summary values
        /// </summary>
        private void LoadFinalValues()
        {
            try
            {
                var colorGamutval = CalibrationData.GamutType;
                logger.WriteLog(EventLevel.Informational, "StdSummery:LoadFinalValues");
                if (CalibrationData.GamutType == "GamutCustom")
                {
                    // Invariant formatting keeps '.' as the decimal separator in every culture,
                    // and F4 pads or rounds to four places: red x 0.64 and y 0.33 become "CIE
                    // xy\nR: 0.6400, 0.3300".
                    colorGamutval = FormattableString.Invariant($"CIE xy\nR: {CalibrationData.GamutRedXValue:F4}, {CalibrationData.GamutRedYValue:F4}");
                    colorGamutval = FormattableString.Invariant($"{colorGamutval} \nG: {CalibrationData.GamutGreenXValue:F4}, {CalibrationData.GamutGreenYValue:F4}");
                    colorGamutval = FormattableString.Invariant($"{colorGamutval} \nB: {CalibrationData.GamutBlueXValue:F4}, {CalibrationData.GamutBlueYValue:F4}");
                    // The custom marker is sent first, then the six coordinates in the order red
                    // x, red y, green x, green y, blue x, blue y.
                    calibrationHandler.SetGamutType("GamutCustom");
                    // The handler gets plain ToString() text, so unlike the display text these
                    // values are not rounded to four places.
                    calibrationHandler.SetCustomGamutValues(CalibrationData.GamutRedXValue.ToString(), CalibrationData.GamutRedYValue.ToString(), CalibrationData.GamutGreenXValue.ToString(), CalibrationData.GamutGreenYValue.ToString(), CalibrationData.GamutBlueXValue.ToString(), CalibrationData.GamutBlueYValue.ToString());
                    logger.WriteLog(EventLevel.Informational, $"CustomGamut values set: R: {CalibrationData.GamutRedXValue:F4}, {CalibrationData.GamutRedYValue:F4}, " + $"G: {CalibrationData.GamutGreenXValue:F4}, {CalibrationData.GamutGreenYValue:F4}, " + $"B: {CalibrationData.GamutBlueXValue:F4}, {CalibrationData.GamutBlueYValue:F4}");
                }
                else
                {
                    calibrationHandler.SetGamutType(CalibrationData.GamutType);
                    logger.WriteLog(EventLevel.Informational, "Gamut type set: " + CalibrationData.GamutType);
                }
                var whitepointval = CalibrationData.WhitePointType;
                if (CalibrationData.WhitePointType == "WhitePointCustom")
                {
                    // A white point of x 0.3127 and y 0.3290 is shown as "CIE xy\n0.3127, 0.3290".
                    whitepointval = FormattableString.Invariant($"CIE xy\n{CalibrationData.WhitePointXValue:F4}, {CalibrationData.WhitePointYValue:F4}");
                    calibrationHandler.SetWhitePoint("WhitePointCustom");
                    calibrationHandler.SetCustomWhitePointValues(CalibrationData.WhitePointXValue.ToString(), CalibrationData.WhitePointYValue.ToString());
                    logger.WriteLog(EventLevel.Informational, "CustomWhitePoint values set: " + $"X: {CalibrationData.WhitePointXValue:F4}, Y: {CalibrationData.WhitePointYValue:F4}");
                }
                else
                {
                    calibrationHandler.SetWhitePoint(CalibrationData.WhitePointType);
                    logger.WriteLog(EventLevel.Informational, "WhitePoint type set: " + CalibrationData.WhitePointType);
                }
                // Both the gamma type and the gamma value string are sent, and the value is also
                // shown as it is.
                calibrationHandler.SetGammaType(CalibrationData.GammaType);
                calibrationHandler.SetGammaValue(CalibrationData.GammaValue);
                logger.WriteLog(EventLevel.Informational, "Gamma type set:  " + CalibrationData.GammaValue);
                //gamut,whitepoint,gamma,brightness
                ColorGamutValue = colorGamutval;
                WhitePointValue = whitepointval;
                GammaValue = CalibrationData.GammaValue;
                // A stored brightness of "120" displays as "120" followed by a space and the
                // luminance unit.
                BrightnessValue = CalibrationData.BrightnessValue + " " + Resources.Resources.LuminanceUnit;

                // Convert.ToInt32 turns null into 0 and throws FormatException for text such as
                // "120.5". The catch below then only logs it, so the properties already set stay
                // as they are and PresetName is not updated.
                calibrationHandler.SetBrightnessValue(Convert.ToInt32(CalibrationData.BrightnessValue));

                // Custom settings fall back to the generic resource name. Otherwise
                // ColorGamutValue still holds the plain gamut type, so types "P3" and "D65" give
                // "P3 D65". In both cases a name already in CalibrationData is kept.
                if (CalibrationData.GamutType == "GamutCustom" || CalibrationData.WhitePointType == "WhitePointCustom")
                {
                    PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? Resources.Resources.PresetName : CalibrationData.PresetName;
                }
                else
                {
                    PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? ColorGamutValue + " " + CalibrationData.WhitePointType : CalibrationData.PresetName;
                }
            }
            catch (ArgumentNullException argEx)
            {
                // Errors are only logged; the page keeps whatever was assigned before the failure.
                logger.LogException(argEx);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// This method will handle Finish button clicked event by user
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="obj"></param>
        private void OnNextButtonSelected(object recipient, StandardSummaryFinishConfirmedEventArgs obj)
        {
            CalibrationData.PresetName = PresetName;
            calibrationHandler.SetCalibrationPresetName(CalibrationData.PresetName);
            calibrationHandler.SetCalibrationType(CalibrationData.CalibrationType);
            logger.WriteLog(EventLevel.Informational, "Calibration preset name set: " + CalibrationData.PresetName);
        }



        #endregion

    }
}
