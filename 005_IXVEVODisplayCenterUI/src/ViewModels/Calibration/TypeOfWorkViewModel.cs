/*
 * Drives the work-type step of the wizard. Six radio-button commands share one handler, which
 * stores the chosen work-type key in CalibrationData, shows an illustration for the current theme,
 * applies that type's gamut, white point and gamma presets through the calibration handler, and
 * announces the choice by messenger. On load, a stored key checks its option again; if no key is
 * stored, a placeholder image for the theme is shown. Dependencies are taken from
 * App.ServiceProvider, with the calibration handler read from the display handler.
 */
using System;
using System.Diagnostics.Tracing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.Displays.Log;


namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class TypeOfWorkViewModel : ObservableObject
    {
        #region Data Members

        private readonly ILogger logger;
        private double imageHeight;
        private ImageSource imagePath;
        private double imageWidth;
        /// <summary>
        /// These check flags are set to true only when the page loads, and this class never clears
        /// them.
        /// </summary>
        private bool photoEditIsChecked;
        private bool videoEditIsChecked;
        private bool webDesignIsChecked;
        private bool printProIsChecked;
        private bool gdesignIsChecked;
        private bool gamingIsChecked;

        /// <summary>
        /// The image size is fixed when the view model is built.
        /// </summary>
        public const double WorkTypeImageHeight = 124;
        public const double WorkTypeImageWidtth = 300;
        /// <summary>
        /// These keys, and the four literal keys in the switches, must match the strings passed as
        /// command parameters. The same keys are checked in SetScreenValue,
        /// TypeOfWorkRadioButtonExecute and SetcalibrationValue, so a new work type needs a case in
        /// all three.
        /// </summary>
        public const string PhotoEditing = "PHOTOEDIT";
        public const string VideoEditing = "VIDEOEDIT";
        /// <summary>
        /// Identifies this step in the SettingConfirmedEventArgs sent after each selection.
        /// </summary>
        public const string TypeOfWorkEventArgValue = "TypeOfWork";

        private ICalibrationHandler calibrationHandler;

        #endregion

        #region Constructor

        public TypeOfWorkViewModel()
        {
            // GetService returns null for an unregistered service, so a missing display handler
            // fails with NullReferenceException on the next line.
            logger = App.ServiceProvider.GetService<ILogger>();
            var displayHandler = App.ServiceProvider.GetService<IXVEVO.DisplayCenter.SDKBridge.Interfaces.IDisplayHandler>();
            // The handler is read once here; if the display handler later exposes a different
            // CalibrationHandler, this instance keeps using the first one.
            calibrationHandler = displayHandler.CalibrationHandler;
            ImageHeight = WorkTypeImageHeight;
            ImageWidth = WorkTypeImageWidtth;
            TypeOfWorkLoadedCommand = new RelayCommand(ExecuteTypeOfWorkLoaded);
            // All six commands run the same method, so the only thing that tells the buttons apart
            // is the parameter each one passes.
            PhotoeditButtonCommand = new RelayCommand<object>(TypeOfWorkRadioButtonExecute);
            VideoEditButtonCommand = new RelayCommand<object>(TypeOfWorkRadioButtonExecute);
            WebDesignButtonCommand = new RelayCommand<object>(TypeOfWorkRadioButtonExecute);
            PrintProButtonCommand = new RelayCommand<object>(TypeOfWorkRadioButtonExecute);
            GdesignButtonCommand = new RelayCommand<object>(TypeOfWorkRadioButtonExecute);
            GamingButtonCommand = new RelayCommand<object>(TypeOfWorkRadioButtonExecute);
        }

        #endregion

        #region Properties

        public RelayCommand TypeOfWorkLoadedCommand { get; private set; }

        public RelayCommand<object> PhotoeditButtonCommand { get; private set; }

        public RelayCommand<object> VideoEditButtonCommand { get; private set; }

        public RelayCommand<object> WebDesignButtonCommand { get; private set; }

        public RelayCommand<object> PrintProButtonCommand { get; private set; }

        public RelayCommand<object> GdesignButtonCommand { get; private set; }

        public RelayCommand<object> GamingButtonCommand { get; private set; }

        public double ImageHeight
        {
            get { return imageHeight; }
            set { SetProperty(ref imageHeight, value); }
        }

        public double ImageWidth
        {
            get { return imageWidth; }
            set { SetProperty(ref imageWidth, value); }
        }

        public ImageSource ImagePath
        {
            get { return imagePath; }
            set { SetProperty(ref imagePath, value); }
        }

        public bool PhotoEditIsChecked
        {
            get
            {
                return photoEditIsChecked;
            }
            set
            {
                SetProperty(ref photoEditIsChecked, value);
            }
        }
        public bool VideoEditIsChecked
        {
            get
            {
                return videoEditIsChecked;
            }
            set
            {
                SetProperty(ref videoEditIsChecked, value);
            }
        }
        public bool WebDesignIsChecked
        {
            get
            {
                return webDesignIsChecked;
            }
            set
            {
                SetProperty(ref webDesignIsChecked, value);
            }
        }
        public bool PrintProIsChecked
        {
            get
            {
                return printProIsChecked;
            }
            set
            {
                SetProperty(ref printProIsChecked, value);
            }
        }
        public bool GdesignIsChecked
        {
            get
            {
                return gdesignIsChecked;
            }
            set
            {
                SetProperty(ref gdesignIsChecked, value);
            }
        }
        public bool GamingIsChecked
        {
            get
            {
                return gamingIsChecked;
            }
            set
            {
                SetProperty(ref gamingIsChecked, value);
            }
        }

        #endregion

        #region Methods

        private void ExecuteTypeOfWorkLoaded()
        {
            logger.WriteLog(EventLevel.Informational," Load Work Type Page ");
            SetScreenValue();
        }

        /// <summary>
        /// A stored key sets just its own flag; a key that matches no case changes nothing. Only an
        /// empty or null key leads to the placeholder image.
        /// </summary>
        private void SetScreenValue()
        {
            if (!string.IsNullOrEmpty(CalibrationData.WorkType))
            {
                switch (CalibrationData.WorkType)
                {
                    case PhotoEditing:
                        PhotoEditIsChecked = true;
                        break;
                    case VideoEditing:
                        VideoEditIsChecked = true;
                        break;
                    case "GDESIGN":
                        GdesignIsChecked = true;
                        break;
                    case "WEBDESIGN":
                        WebDesignIsChecked = true;
                        break;
                    case "PRINTPRO":
                        PrintProIsChecked = true;
                        break;
                    case "GAMING":
                        GamingIsChecked = true;
                        break;
                }
            }
            else
            {
                // The theme is read each time this runs, so the image follows the theme that is
                // active when the page loads.
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/WorkTypeNoneLight.png");
                }
                else
                {
                    ShowImage("/Assets/Calibration/WorkTypeNone.png");
                }
            }
        }

        /// <summary>
        /// This method carries the bitmap image
        /// </summary>
        /// <param name="strImgPath"></param>
        private void ShowImage(string strImgPath)
        {
            if (!string.IsNullOrEmpty(strImgPath))
            {
                // BitmapImage only accepts UriSource between BeginInit and EndInit. The relative
                // URI is resolved by WPF against the application's base location.
                BitmapImage bmImg = new BitmapImage();
                bmImg.BeginInit();
                bmImg.UriSource = new Uri(strImgPath, UriKind.Relative);
                bmImg.EndInit();
                ImagePath = bmImg;
            }
        }

        /// <summary>
        /// This method is used to get the worktype selection and assigned images for workType
        /// </summary>
        /// <param name="radioButtonName"></param>
        private void TypeOfWorkRadioButtonExecute(object radioButtonName)
        {
            // A null parameter gives a null key. That null is stored, the default image is shown,
            // no presets are sent, and the message is still sent.
            string strWorkType = radioButtonName?.ToString();
            // The key is stored before it is checked, so an unrecognised string is saved as the
            // work type as well.
            CalibrationData.WorkType = strWorkType;
            string strImgPath;

            // For example, "GAMING" with the light theme selects
            // "/Assets/Calibration/Light/WorkTypeGamingLight.png" and sets WorkTypeValue to the
            // gaming resource label.
            switch (strWorkType)
            {
                case PhotoEditing:
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypePhotoEditingLight.png" : "/Assets/Calibration/WorkTypePhotoEditing.png";
                    CalibrationData.WorkTypeValue = Resources.Resources.TypeWorkPhoto;
                    break;
                case VideoEditing:
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypeVideoEditingLight.png" : "/Assets/Calibration/WorkTypeVideoEditing.png";
                    CalibrationData.WorkTypeValue = Resources.Resources.TypeWorkVideo;
                    break;
                case "PRINTPRO":
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypePrintProductionLight.png" : "/Assets/Calibration/WorkTypePrintProduction.png";
                    CalibrationData.WorkTypeValue = Resources.Resources.TypeWorkPrint;
                    break;
                case "WEBDESIGN":
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypeWebDesignLight.png" : "/Assets/Calibration/WorkTypeWebDesign.png";
                    CalibrationData.WorkTypeValue = Resources.Resources.TypeWorkWeb;
                    break;
                case "GDESIGN":
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypeGraphicDesignLight.png" : "/Assets/Calibration/WorkTypeGraphicDesign.png";
                    CalibrationData.WorkTypeValue = Resources.Resources.TypeWorkGraphic;
                    break;
                case "GAMING":
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypeGamingLight.png" : "/Assets/Calibration/WorkTypeGaming.png";
                    CalibrationData.WorkTypeValue = Resources.Resources.TypeWorkGaming;
                    break;
                // Unknown keys leave WorkTypeValue unchanged, so any label from an earlier
                // selection remains.
                default:
                    strImgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/WorkTypeNoneLight.png" : "/Assets/Calibration/WorkTypeNone.png";
                    break;
            }

            // The image comes first, then the device presets, then the message, so listeners are
            // notified only after CalibrationData and the handler have been updated.
            ShowImage(strImgPath);
            SetcalibrationValue(strWorkType);
            // The message is sent for every click, whether the key is recognised or not.
            WeakReferenceMessenger.Default.Send(new SettingConfirmedEventArgs(TypeOfWorkEventArgValue));
        }

        /// <summary>
        /// This method is used for set calibration value
        /// </summary>
        /// <param name="strWorkType"></param>
        private void SetcalibrationValue(string strWorkType)
        {
            if (!string.IsNullOrEmpty(strWorkType))
            {
                switch (strWorkType)
                {
                    case PhotoEditing: // For Photo Editing (P3 D65 2.2)
                        calibrationHandler.SetWorkTypeValue(PhotoEditing);
                        calibrationHandler.SetGammaType("2.2 gamma");
                        calibrationHandler.SetWhitePoint(Resources.Resources.WPD65);
                        calibrationHandler.SetGamutType("P3");
                        break;
                    // Apart from the key, this sends the same presets as photo editing.
                    case "GAMING":
                        calibrationHandler.SetWorkTypeValue("GAMING");
                        calibrationHandler.SetGammaType("2.2 gamma");
                        calibrationHandler.SetWhitePoint(Resources.Resources.WPD65);
                        calibrationHandler.SetGamutType("P3");
                        break;
                    case VideoEditing:  // For Video Editing (709 D65 BT.1886 EOTF)
                        calibrationHandler.SetWorkTypeValue(VideoEditing);
                        calibrationHandler.SetGamutType("sRGB/BT.709");
                        calibrationHandler.SetWhitePoint(Resources.Resources.WPD65);
                        calibrationHandler.SetGammaType("BT.1886 EOTF");
                        break;
                    // Web design, graphic design and print production send identical presets and
                    // differ only in their key.
                    case "WEBDESIGN": // For Web Design (709 D65 sRGB EOTF)
                        calibrationHandler.SetWorkTypeValue("WEBDESIGN");
                        calibrationHandler.SetGamutType("sRGB/BT.709");
                        calibrationHandler.SetWhitePoint(Resources.Resources.WPD65);
                        calibrationHandler.SetGammaType("sRGB EOTF");
                        break;
                    case "GDESIGN":  // For Graphic Design (709 D65 sRGB EOTF)
                        calibrationHandler.SetWorkTypeValue("GDESIGN");
                        calibrationHandler.SetGamutType("sRGB/BT.709");
                        calibrationHandler.SetWhitePoint(Resources.Resources.WPD65);
                        calibrationHandler.SetGammaType("sRGB EOTF");
                        break;
                    case "PRINTPRO":  // For Print Pro (709 D65 sRGB EOTF)
                        calibrationHandler.SetWorkTypeValue("PRINTPRO");
                        calibrationHandler.SetGamutType("sRGB/BT.709");
                        calibrationHandler.SetWhitePoint(Resources.Resources.WPD65);
                        calibrationHandler.SetGammaType("sRGB EOTF");
                        break;
                }
            }
        }

        #endregion
    }
}
