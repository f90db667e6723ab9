/*
 * Drives the white point step of calibration: it restores which option is checked from the shared
 * calibration data, and for each pick it records the choice in that data, shows a preview image
 * for the current theme and announces the change on the messenger. The four preset options share
 * one handler and are told apart by their command parameter string. The custom option only sets
 * its flag and sends a request; its preview image appears later, when a custom-image message comes
 * back through the messenger. The label of the cinema option is chosen once, at construction, from
 * the monitor scalar type.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class WhitePointViewModel : ObservableObject
    {
        /// <summary>
        /// Fixed preview size that the constructor copies into ImageHeight and ImageWidth; nothing
        /// else in this class changes those properties.
        /// </summary>
        public const double WhitePointImageHeight = 124;
        public const double WhitePointImageWidtth = 300;
        private double imageHeight;
        private double imageWidth;
        private ImageSource imagePath;
        private bool d65IsChecked;
        private bool d55IsChecked;
        private bool d50IsChecked;
        private bool dCICinemaIsChecked;
        private bool customIsChecked;
        /// <summary>
        /// Keys that the preset radio commands pass as parameters and that the loaded handler
        /// compares CalibrationData.WhitePointType against; the radio handler stores the resource
        /// text for the chosen preset rather than these keys.
        /// </summary>
        public const string WhitePointD65 = "D65";
        public const string WhitePointD55 = "D55";
        public const string WhitePointD50 = "D50";
        public const string WhitePointDCI = "DCICinema";
        /// <summary>
        /// Name carried in the SettingConfirmedEventArgs sent after every preset or unmatched pick.
        /// </summary>
        public const string WhitePointEventArgValue = "WhitePoint";
        private string cinemaText;

        public RelayCommand WhitePointLoadedCommand { get; private set; }

        public RelayCommand<object> D65RadioButtonCommand { get; private set; }

        public RelayCommand<object> D55RadioButtonCommand { get; private set; }

        public RelayCommand<object> D50RadioButtonCommand { get; private set; }

        public RelayCommand<object> DCICinemaRadioButtonCommand { get; private set; }

        public RelayCommand<object> CustomRadioButtonCommand { get; private set; }

        /// <summary>
        /// Each check flag changes only through SetProperty, which notifies only when the value
        /// really changes. Picking a preset does not clear the other flags; they are cleared only
        /// in the loaded handler's empty case and in the custom handler.
        /// </summary>
        public bool D65IsChecked
        {
            get => d65IsChecked;
            set
            {
                SetProperty(ref d65IsChecked, value);
            }
        }

        public bool D55IsChecked
        {
            get => d55IsChecked;
            set
            {
                SetProperty(ref d55IsChecked, value);
            }
        }

        public bool D50IsChecked
        {
            get => d50IsChecked;
            set
            {
                SetProperty(ref d50IsChecked, value);
            }
        }
        public bool DCICinemaIsChecked
        {
            get => dCICinemaIsChecked;
            set
            {
                SetProperty(ref dCICinemaIsChecked, value);
            }
        }

        public bool CustomIsChecked
        {
            get => customIsChecked;
            set
            {
                SetProperty(ref customIsChecked, value);
            }
        }

        public double ImageHeight
        {
            get => imageHeight;
            set
            {
                SetProperty(ref imageHeight, value, nameof(ImageHeight));
            }
        }

        public double ImageWidth
        {
            get => imageWidth;
            set
            {
                SetProperty(ref imageWidth, value, nameof(ImageWidth));
            }
        }

        /// <summary>
        /// Holds the decoded preview bitmap, not a path string; ShowImage is its only writer.
        /// </summary>
        public ImageSource ImagePath
        {
            get => imagePath;
            set
            {
                SetProperty(ref imagePath, value, nameof(ImagePath));
            }
        }
        public string CinemaText
        {
            get => cinemaText;
            set
            {
                SetProperty(ref cinemaText, value, nameof(CinemaText));
            }
        }

        public WhitePointViewModel()
        {            
            ImageHeight = WhitePointImageHeight;
            ImageWidth = WhitePointImageWidtth;
            WhitePointLoadedCommand = new RelayCommand(ExecuteWhitePointLoaded);
            // The four preset commands share one handler, and the radio button's command
            // parameter, compared against the key constants, decides which preset was picked.
            D65RadioButtonCommand = new RelayCommand<object>(WhitePointRadioButtonExecute);
            D55RadioButtonCommand = new RelayCommand<object>(WhitePointRadioButtonExecute);
            D50RadioButtonCommand = new RelayCommand<object>(WhitePointRadioButtonExecute);
            DCICinemaRadioButtonCommand = new RelayCommand<object>(WhitePointRadioButtonExecute);
            CustomRadioButtonCommand = new RelayCommand<object>(WhitePointCustomRadioButtonExecute);
            // Custom preview images arrive through this registration; the weak messenger holds
            // this view model only by weak reference.
            WeakReferenceMessenger.Default.Register<WhitePointViewModel, WhitePointCustomImageEventArgs>(this, OnCustomRadioButtonSelected);
            // ManualMhc2 scalars label the cinema option with the P3 cinema text and all other
            // scalars with the DCI cinema text; the choice is made once here and is not made
            // again.
            if (CalibrationOptions.Scalar == CalibrationEnums.MonitorScalarTypes.ManualMhc2)
            {
                CinemaText = Resources.Resources.P3cinema;
            }
            else
            {
                CinemaText = Resources.Resources.WPDCIcinema;
            }
        }

        private void ExecuteWhitePointLoaded()
        {
            // With no stored white point, the dark or light 'none' image is shown and every option
            // is unchecked.
            if (string.IsNullOrEmpty(CalibrationData.WhitePointType))
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/WhitePointNoneLight.png");
                }
                else
                {
                    ShowImage("/Assets/Calibration/WhitePointNoneS3x.png");
                }
                D65IsChecked = false;
                D55IsChecked = false;
                D50IsChecked = false;
                DCICinemaIsChecked = false;
                CustomIsChecked = false;
            }
            else
            {
                // A stored value only checks a flag here; no preview image is loaded in this
                // branch, and a value that matches no case leaves every flag as it was.
                switch (CalibrationData.WhitePointType)
                {
                    case WhitePointD50:
                        D50IsChecked = true;
                        break;
                    case WhitePointD55:
                        D55IsChecked = true;
                        break;
                    case WhitePointD65:
                        D65IsChecked = true;
                        break;
                    case WhitePointDCI:
                        DCICinemaIsChecked = true;
                        break;
                    case "WhitePointCustom":
                        CustomIsChecked = true;
                        break;
                    default:
                        break;
                }

                // The radio handler stores the localized DCI cinema resource text rather than the
                // DCICinema key, so that value is matched separately here.
                if(CalibrationData.WhitePointType == Resources.Resources.WPDCIcinema)
                {
                    DCICinemaIsChecked = true;
                }
            }
        }

        private void WhitePointRadioButtonExecute(object radioButtonName)
        {
            // A null parameter gives a null name, which is stored as the white point type and
            // falls to the default case with the 'none' image.
            string buttonName = radioButtonName?.ToString();
            string imgPath = string.Empty;
            // The raw name is stored first so that an unmatched name is still recorded, and each
            // known case then overwrites it with the localized text. For example, "D55" in the
            // light theme stores Resources.WPD55 and shows WhitePointD55Light.png.
            CalibrationData.WhitePointType = buttonName;
            switch (buttonName)
            {
                case WhitePointD65:
                    {
                        if (CalibrationOptions.IsLightTheme)
                        {
                            imgPath = "/Assets/Calibration/Light/WhitePointD65Light.png";
                        }
                        else
                        {
                            imgPath = "/Assets/Calibration/WhitePointD65S3x.png";
                        }
                        CalibrationData.WhitePointType = Resources.Resources.WPD65;
                        break;
                    }
                case WhitePointD55:
                    {
                        if (CalibrationOptions.IsLightTheme)
                        {
                            imgPath = "/Assets/Calibration/Light/WhitePointD55Light.png";
                        }
                        else
                        {
                            imgPath = "/Assets/Calibration/WhitePointD55S3x.png";
                        }
                        CalibrationData.WhitePointType = Resources.Resources.WPD55;
                        break;
                    }
                case WhitePointD50:
                    {
                        if (CalibrationOptions.IsLightTheme)
                        {
                            imgPath = "/Assets/Calibration/Light/WhitePointD50Light.png";
                        }
                        else
                        {
                            imgPath = "/Assets/Calibration/WhitePointD50S3x.png";
                        }
                        CalibrationData.WhitePointType = Resources.Resources.WPD50;
                        break;
                    }
                case WhitePointDCI:
                    {
                        if (CalibrationOptions.IsLightTheme)
                        {
                            imgPath = "/Assets/Calibration/Light/WhitePointDCICinemaLight.png";
                        }
                        else
                        {
                            imgPath = "/Assets/Calibration/WhitePointDCICinemaS3x.png";
                        }
                        CalibrationData.WhitePointType = Resources.Resources.WPDCIcinema;
                        break;
                    }
                default:
                    {
                        if (CalibrationOptions.IsLightTheme)
                        {
                            imgPath = "/Assets/Calibration/Light/WhitePointNoneLight.png";
                        }
                        else
                        {
                            imgPath = "/Assets/Calibration/WhitePointNoneS3x.png";
                        }
                        break;
                    }
            }
            ShowImage(imgPath);

            // Sent after the image is set, on every pick including unmatched ones, so listeners
            // learn that the white point setting changed.
            WeakReferenceMessenger.Default.Send<SettingConfirmedEventArgs>(new SettingConfirmedEventArgs(WhitePointEventArgValue));
        }

        private void ShowImage(string strImgPath)
        {
            // An empty path leaves the current image in place.
            if (!string.IsNullOrEmpty(strImgPath))
            {
                BitmapImage logo = new BitmapImage();
                // UriSource must be set between BeginInit and EndInit for the bitmap to load from
                // it.
                logo.BeginInit();
                logo.UriSource = new System.Uri(strImgPath, System.UriKind.Relative);
                logo.EndInit();
                ImagePath = logo;
            }
        }

        private void WhitePointCustomRadioButtonExecute(object obj)
        {
            // Clears the preset flags and checks custom, but leaves CalibrationData.WhitePointType
            // and the image unchanged; the custom image appears only when a
            // WhitePointCustomImageEventArgs message arrives.
            D65IsChecked = false;
            D55IsChecked = false;
            D50IsChecked = false;
            DCICinemaIsChecked = false;
            CustomIsChecked = true;
            WeakReferenceMessenger.Default.Send(new WhitePointSelectedEventArgs());
        }

        /// <summary>
        /// The message contents are not read; only the current theme decides which custom image is
        /// shown.
        /// </summary>
        private void OnCustomRadioButtonSelected(object recipient, WhitePointCustomImageEventArgs obj)
        {
            if (CalibrationOptions.IsLightTheme)
            {
                ShowImage("/Assets/Calibration/Light/WhitePointCustomLight.png");
            }
            else
            {
                ShowImage("/Assets/Calibration/WhitePointCustomS3x.png");
            }
        }
    }
}
