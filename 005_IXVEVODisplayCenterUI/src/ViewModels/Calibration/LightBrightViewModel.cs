/*
 * Lets the user pick the room-light level through four radio commands that share one handler. Each
 * pick stores the type key in CalibrationData and sends it to the calibration handler. It then
 * chooses a picture for the current theme, sets brightness and light values from resources, passes
 * both to the handler and broadcasts a settings-confirmed message. On load, a stored type
 * re-checks its radio button; with none stored, the lights-off picture is shown. The logger and
 * the handler come from the application's service provider, not from constructor arguments.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static IXVEVO.DisplayCenter.SDKBridge.Handlers.CalibrationHandler;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class LightBrightViewModel : ObservableRecipient
    {
        #region Data
        private readonly ILogger logger;
        private double imageHeight;
        private double imageWidth;
        private ImageSource imageSource;
        private ICalibrationHandler calibrationHandler;

        private bool lBRIGHTIsChecked;
        private bool lDIMIsChecked;
        private bool lSTDIsChecked;
        private bool lOFFIsChecked;

        /// <summary>
        /// These keys arrive as command parameters and are stored in
        /// CalibrationData.LightBrightType; SetScreenValue and LightBrightViewExecute both match on
        /// them.
        /// </summary>
        public const string LightBright = "LBRIGHT";
        public const string LightDim = "LDIM";
        public const string LightStd = "LSTD";
        public const string LightOff = "LOFF";

        /// <summary>
        /// Payload of the messenger message sent after each pick.
        /// </summary>
        public const string LightBrightnessEventArgValue = "LightBrightness";

        #endregion

        #region Constructors
        /// <summary>
        /// The service provider must be built before this view model is created; the calibration
        /// handler used is the one held by the display handler.
        /// </summary>
        public LightBrightViewModel()
        {
            logger = App.ServiceProvider.GetService<ILogger>();
            IDisplayHandler iDpHandler = App.ServiceProvider.GetService<IDisplayHandler>();

            calibrationHandler = iDpHandler.CalibrationHandler;
            // The picture area starts at 300 by 124.
            ImageHeight = 124;
            ImageWidth = 300;
            LightBrightLoadedCommand = new RelayCommand(ExecuteLightBrightLoaded);
            // All four commands run the same method, and the bound parameter tells the buttons
            // apart.
            LightBrightRadionBtnCommand = new RelayCommand<Object>(LightBrightViewExecute);
            LDIMIRadionBtnCommand = new RelayCommand<Object>(LightBrightViewExecute);
            LSTDRadionBtnCommand = new RelayCommand<Object>(LightBrightViewExecute);
            LOFFRadionBtnCommand = new RelayCommand<Object>(LightBrightViewExecute);
        }
        #endregion

        #region Relay Commands
        public RelayCommand LightBrightLoadedCommand { get; private set; }        
        public RelayCommand<object> LightBrightRadionBtnCommand { get; private set; }
        public RelayCommand<object> LSTDRadionBtnCommand { get; private set; }
        public RelayCommand<object> LOFFRadionBtnCommand { get; private set; }
        public RelayCommand<object> LDIMIRadionBtnCommand { get; private set; }

        #endregion

        #region Notify properties        
        public double ImageHeight { get { return imageHeight; } set { imageHeight = value; OnPropertyChanged(nameof(ImageHeight)); } }
        public double ImageWidth { get { return imageWidth; } set { imageWidth = value; OnPropertyChanged(nameof(ImageWidth)); } }
        public ImageSource ImageSource { get { return imageSource; } set { imageSource = value; OnPropertyChanged(nameof(ImageSource)); } }

        public bool LBRIGHTIsChecked { get { return lBRIGHTIsChecked; } set { lBRIGHTIsChecked = value; OnPropertyChanged(nameof(LBRIGHTIsChecked)); } }
        public bool LDIMIsChecked { get { return lDIMIsChecked; } set { lDIMIsChecked = value; OnPropertyChanged(nameof(LDIMIsChecked)); } }
        public bool LSTDIsChecked { get { return lSTDIsChecked; } set { lSTDIsChecked = value; OnPropertyChanged(nameof(LSTDIsChecked)); } }
        public bool LOFFIsChecked { get { return lOFFIsChecked; } set { lOFFIsChecked = value; OnPropertyChanged(nameof(LOFFIsChecked)); } }
        #endregion

        #region Command Methods
        private void ExecuteLightBrightLoaded()
        {
            logger.WriteLog(EventLevel.Informational, " Load Light Brightness Setting Page ");
            SetScreenValue();
        }

        private void SetScreenValue()
        {
            // A stored type matching none of the four keys checks no button, and no picture is set
            // in that case.
            if (!string.IsNullOrEmpty(CalibrationData.LightBrightType))
            {
                switch (CalibrationData.LightBrightType)
                {
                    case LightBright:
                        LBRIGHTIsChecked = true;
                        break;
                    case LightDim:
                        LDIMIsChecked = true;
                        break;
                    case LightStd:
                        LSTDIsChecked = true;
                        break;
                    case LightOff:
                        LOFFIsChecked = true;
                        break;
                }
            }
            else
            {
                // No type stored yet: shows the lights-off picture from the base folder, whatever
                // the theme.
                ShowImage(@"/Assets/Calibration/LightsOff.png");
            }
         }

        /// <summary>
        /// After Click/Select light brightness on any radiobutton, all corresponding images, brightness value and lightbright type 
        /// will be changed. Like. LBRIGHT will always map to Light Bright image and LBRIGHTI value.
        /// The light bright type, brightness and light bright value are passed to the calibration handler.
        /// </summary>
        private void LightBrightViewExecute(object param)
        {
            // A null parameter gives null, which is stored and sent as is and then falls to the
            // default case.
            string sepcific = param?.ToString(); ;
            var path = string.Empty;
            // The type is stored and sent before the switch, so the handler receives it even for
            // values outside the four keys.
            CalibrationData.LightBrightType = sepcific;
            calibrationHandler.SetLightBrightTypeValue(CalibrationData.LightBrightType);

            switch (sepcific)
            {
                case LightBright:
                    path = CalibrationOptions.IsLightTheme ? @"/Assets/Calibration/lightthemeBrightS3x.png": @"/Assets/Calibration/lightBrightS3x.png";
                    CalibrationData.BrightnessValue = Resources.Resources.LightBrightLumValue;
                    CalibrationData.LightBrightValue = Resources.Resources.LightBright;
                    break;
                case LightDim:
                    path = CalibrationOptions.IsLightTheme ? @"/Assets/Calibration/lightthemeDimS3x.png": @"/Assets/Calibration/lightDimS3x.png";
                    CalibrationData.BrightnessValue = Resources.Resources.LightDimLumValue;
                    CalibrationData.LightBrightValue = Resources.Resources.LightDim;
                    break;
                case LightStd:
                    path = CalibrationOptions.IsLightTheme ? @"/Assets/Calibration/lightthemeStdS3x.png": @"/Assets/Calibration/lightStdS3x.png";
                    CalibrationData.BrightnessValue = Resources.Resources.LightStdLumValue;
                    CalibrationData.LightBrightValue = Resources.Resources.LightStd;
                    break;
                // Covers LOFF and every other value, including null; for example, "XYZ" gets the
                // lights-off picture and values.
                default:
                    path = CalibrationOptions.IsLightTheme ? @"/Assets/Calibration/Light/LightThemeLightsOff.png": @"/Assets/Calibration/LightsOff.png";
                    CalibrationData.BrightnessValue = Resources.Resources.LoghtOffLumValue;
                    CalibrationData.LightBrightValue = Resources.Resources.LoghtOff;
                    break;
            }

            ShowImage(path);

            // Convert.ToInt32 parses the resource string: null gives 0, and non-numeric text
            // throws FormatException before SetLightBrightValue and the message run.
            calibrationHandler.SetBrightnessValue(Convert.ToInt32(CalibrationData.BrightnessValue));
            calibrationHandler.SetLightBrightValue(CalibrationData.LightBrightValue);

            // Sent last, after the handler has the type, brightness and light values.
            WeakReferenceMessenger.Default.Send(new SettingConfirmedEventArgs(LightBrightnessEventArgValue));
        }
        
        /// <summary>
        /// A null or empty path leaves the current picture. BeginInit and EndInit bracket the
        /// UriSource assignment, and the relative Uri resolves against the application's resources.
        /// </summary>
        private void ShowImage(string strImgPath)
        {
            if (!String.IsNullOrEmpty(strImgPath))
            {
                BitmapImage imgsource = new BitmapImage();
                imgsource.BeginInit();
                imgsource.UriSource = new Uri(strImgPath, UriKind.Relative);
                imgsource.EndInit();
                ImageSource = imgsource;
            }
        }
        #endregion
    }
}
