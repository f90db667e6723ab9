/*
 * Lets the user pick a colour gamut. It keeps two parallel sets of checked flags, because the view
 * shows one of two radio groups depending on the scaler vendor, chosen once in the constructor
 * through the RealtekGamut and MediaTekGamut visibilities. The named gamut commands all funnel
 * into GamutCheckedExecute, which stores a resource label in the static CalibrationData.GamutType,
 * swaps the preview and broadcasts a "Gamut" SettingConfirmedEventArgs. Custom takes a separate
 * route: CustomClickCommand checks the custom flag and sends GamutSelectedEventArgs, and the
 * custom preview appears only when a GamutCustomImageEventArgs message arrives. On load, the
 * stored GamutType is matched against fixed strings to restore a checked flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    /// <summary>
    /// Change notification comes from ObservableRecipient, but messages go through the default
    /// WeakReferenceMessenger.
    /// </summary>
    public class GamutViewModel : ObservableRecipient 
    {
        private double imageHeight;
        private double imageWidth;
        private ImageSource imageSource;
        /// <summary>
        /// Backing fields for the non-RealTek radio group; ExecuteGamutLoaded also uses the BT.601
        /// flag for RealTek.
        /// </summary>
        private bool p3Ischecked;
        private bool sRGBIsChecked;
        private bool bT2020IsChecked;
        private bool bT601IsChecked;
        private bool customIsChecked;
        /// <summary>
        /// GamutBT601Type is compared with the stored GamutType on load, while GamutsRGB is
        /// compared with the incoming command parameter, so the two constants are matched against
        /// different kinds of string.
        /// </summary>
        public const string GamutBT601Type = "BT.601";
        public const string GamutsRGB = "sRGB";
        public const string GamutEventArgValue = "Gamut";
        /// <summary>
        /// Backing fields for the RealTek radio group; AdobeRGB has a single flag, used by both
        /// groups' handlers.
        /// </summary>
        private bool realtekP3IsChecked;
        private bool realtekSRGBIsChecked;
        private bool realtekBT2020IsChecked;
        private bool realtekbT601IsChecked;
        private bool realtekCustomIsChecked;
        private bool adobeRGBIsChecked;

        /// <summary>
        /// Command setup and the vendor choice both happen here, so the group shown stays fixed for
        /// the life of this instance.
        /// </summary>
        public GamutViewModel() : base()
        {
            // Uses the same 124 by 300 preview size as the curve step.
            ImageHeight = 124;
            ImageWidth = 300;

            GamutLoadedCommand = new RelayCommand(ExecuteGamutLoaded);

            // Five named gamut commands share one handler, and the gamut comes only from the
            // parameter the view passes.
            P3RadioBtnCommand = new RelayCommand<object>(param => GamutCheckedExecute(param));
            SrgbRadioBtnCommand = new RelayCommand<object>(param => GamutCheckedExecute(param));
            BT2020RadioBtnCommand = new RelayCommand<object>(param => GamutCheckedExecute(param));
            BT601RadioBtnCommand = new RelayCommand<object>(param => GamutCheckedExecute(param));
            AdobeRGBBtnCommand = new RelayCommand<object>(param => GamutCheckedExecute(param));
            
            // Custom uses a parameterless command with its own handler, so it never reaches
            // GamutCheckedExecute through this command.
            CustomClickCommand = new RelayCommand(CustomClickExecute);

            // Hidden, unlike Collapsed, keeps the layout space of the group that is not shown.
            if (CalibrationOptions.Scalar == IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes.RealTek)
            {
                RealtekGamut = Visibility.Visible;
                MediaTekGamut = Visibility.Hidden;
            }
            else
            {
                MediaTekGamut = Visibility.Visible;
                RealtekGamut = Visibility.Hidden;
            }

            // Registered at construction rather than in OnActivated, so the handler is live
            // whatever IsActive is; the weak messenger does not keep this instance alive.
            WeakReferenceMessenger.Default.Register<GamutCustomImageEventArgs>(this, OnCustomRadioButtonSelected);
        }
  
        public RelayCommand GamutLoadedCommand { get; private set; }
        public RelayCommand<object> AdobeRGBBtnCommand { get; private set; }
        public RelayCommand<object> P3RadioBtnCommand { get; private set; }
        public RelayCommand<object> SrgbRadioBtnCommand { get; private set; }
        public RelayCommand<object> BT2020RadioBtnCommand { get; private set; }
        public RelayCommand<object> BT601RadioBtnCommand { get; private set; }
        public RelayCommand CustomClickCommand { get; private set; }
        /// <summary>
        /// These raise no change notification and are set in the constructor.
        /// </summary>
        public Visibility RealtekGamut { get; private set; }
        public Visibility MediaTekGamut { get; set; }

        /// <summary>
        /// Each checked flag raises a change notice on every set, even when the value does not
        /// change.
        /// </summary>
        public bool P3IsChecked
        {
            get
            {
                return p3Ischecked;
            }
            set
            {
                p3Ischecked = value;
                OnPropertyChanged("P3IsChecked");
            }
        }

        public bool RealtekP3IsChecked
        {
            get
            {
                return realtekP3IsChecked;
            }
            set
            {
                realtekP3IsChecked = value;
                OnPropertyChanged("RealtekP3IsChecked");
            }
        }

        public bool SRGBIsChecked
        {
            get
            {
                return sRGBIsChecked;
            }
            set
            {
                sRGBIsChecked = value;
                OnPropertyChanged("SRGBIsChecked");
            }
        }

        public bool RealtekSRGBIsChecked
        {
            get
            {
                return realtekSRGBIsChecked;
            }
            set
            {
                realtekSRGBIsChecked = value;
                OnPropertyChanged("RealtekSRGBIsChecked");
            }
        }

        public bool BT2020IsChecked
        {
            get
            {
                return bT2020IsChecked;
            }
            set
            {
                bT2020IsChecked = value;
                OnPropertyChanged("BT2020IsChecked");
            }
        }

        public bool RealtekBT2020IsChecked
        {
            get
            {
                return realtekBT2020IsChecked;
            }
            set
            {
                realtekBT2020IsChecked = value;
                OnPropertyChanged("RealtekBT2020IsChecked");
            }
        }

        public bool BT601IsChecked
        {
            get
            {
                return bT601IsChecked;
            }
            set
            {
                bT601IsChecked = value;
                OnPropertyChanged("BT601IsChecked");
            }
        }

        public bool RealtekBT601IsChecked
        {
            get
            {
                return realtekbT601IsChecked;
            }
            set
            {
                realtekbT601IsChecked = value;
                OnPropertyChanged("RealtekBT601IsChecked");
            }
        }

        public bool CustomIsChecked
        {
            get
            {
                return customIsChecked;
            }
            set
            {
                customIsChecked = value;
                OnPropertyChanged("CustomIsChecked");
            }
        }

        public bool RealtekCustomIsChecked
        {
            get
            {
                return realtekCustomIsChecked;
            }
            set
            {
                realtekCustomIsChecked = value;
                OnPropertyChanged("RealtekCustomIsChecked");
            }
        }

        public bool AdobeRGBIsChecked
        {
            get => adobeRGBIsChecked;
            set
            {
                adobeRGBIsChecked = value;
                OnPropertyChanged("AdobeRGBIsChecked");
            }
        }

        public double ImageHeight
        {
            get => imageHeight;
            set
            {
                imageHeight = value;
                OnPropertyChanged("ImageHeight");
            }
        }

        public double ImageWidth
        {
            get => imageWidth;
            set
            {
                imageWidth = value;
                OnPropertyChanged("ImageWidth");
            }
        }

        public ImageSource ImageSource
        {
            get => imageSource;
            set
            {
                imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// With no stored gamut, the placeholder image is shown and the non-RealTek flags are
        /// cleared, leaving the RealTek-only flags as they are. With a stored gamut, only the
        /// matching flag is set to true, and no preview image is set here.
        /// </summary>
        private void ExecuteGamutLoaded()
        {
            if (String.IsNullOrEmpty(CalibrationData.GamutType))
            {
                this.ShowImage("/Assets/Calibration/GamutSelectS3x.png");
                P3IsChecked = false;
                SRGBIsChecked = false;
                BT2020IsChecked = false;
                BT601IsChecked = false;
                AdobeRGBIsChecked = false;
                CustomIsChecked = false;
            }
            else
            {
                // RealTek uses its own flags for P3, sRGB, BT.2020 and custom, but the shared
                // AdobeRGB and BT.601 flags.
                if (CalibrationOptions.Scalar == IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes.RealTek)
                {
                    switch (CalibrationData.GamutType)
                    {
                        case "P3":
                            RealtekP3IsChecked = true;
                            break;
                        case "sRGB/BT.709":
                            RealtekSRGBIsChecked = true;
                            break;
                        case "BT.2020":
                            RealtekBT2020IsChecked= true;
                            break;  
                        // Only the RealTek branch restores AdobeRGB; for other scalers, a stored
                        // "AdobeRGB" hits default and checks nothing.
                        case "AdobeRGB":
                            AdobeRGBIsChecked = true;
                            break;
                        // Matches the stored string held in GamutBT601Type.
                        case GamutBT601Type:
                            BT601IsChecked = true;
                            break;
                        case "GamutCustom":
                            RealtekCustomIsChecked = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Uses the same keys as the RealTek branch, minus AdobeRGB, but sets the flags
                    // of the non-RealTek group.
                    switch (CalibrationData.GamutType)
                    {
                        case "P3":
                            P3IsChecked = true;
                            break;
                        case "sRGB/BT.709":
                            SRGBIsChecked = true;
                            break;
                        case "BT.2020":
                            BT2020IsChecked = true;
                            break;
                        case GamutBT601Type:
                            BT601IsChecked = true;
                            break;
                        case "GamutCustom":
                            CustomIsChecked = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// GamutType is first set to the raw parameter, then overwritten with a resource label for
        /// each named gamut. Only an unrecognised or null parameter leaves the raw value stored;
        /// for example, the parameter "BT2020" stores Resources.GamutBT2020, while an unknown "X"
        /// stays stored as "X".
        /// </summary>
        private void GamutCheckedExecute(object param)
        {
            // A null parameter gives a null type, which reaches default and leaves GamutType null.
            var type = param?.ToString();
            string imageType = string.Empty;
            CalibrationData.GamutType = type;
            switch (type)
            {
                // ExecuteGamutLoaded compares the stored label, not these parameter keys, so a
                // choice is restored only when its stored label equals one of that method's case
                // strings.
                case "P3":
                    imageType = "/Assets/Calibration/GamutP3s3x.png";
                    CalibrationData.GamutType = Resources.Resources.GamutP3;
                    break;
                case GamutsRGB:
                    imageType = "/Assets/Calibration/GamulBTs3x.png";
                    CalibrationData.GamutType = Resources.Resources.GamutsRGBBT709;
                    break;
                case "BT2020":
                    imageType = "/Assets/Calibration/GamutBT2020.PNG";
                    CalibrationData.GamutType = Resources.Resources.GamutBT2020;
                    break;
                case "BT601":
                    imageType = "/Assets/Calibration/GamutBT601.png";
                    CalibrationData.GamutType = Resources.Resources.GamutBT601;
                    break;
                case "AdobeRGB":
                    imageType = "/Assets/Calibration/AdobeRGB.png";
                    CalibrationData.GamutType = Resources.Resources.AdobeRGB;
                    break;
                // Covers null and every unrecognised parameter, showing the custom image.
                default:
                    imageType = "/Assets/Calibration/GamutCustom.png";
                    break;
            }

            this.ShowImage(imageType);
            // Sent on every call, including for unrecognised parameters.
            WeakReferenceMessenger.Default.Send<SettingConfirmedEventArgs>(new SettingConfirmedEventArgs(GamutEventArgValue));
        }

        /// <summary>
        /// Works like the curve step's loader: an empty path keeps the current image, and UriSource
        /// must be set between BeginInit and EndInit.
        /// </summary>
        private void ShowImage(string strImgPath)
        {
            if (!String.IsNullOrEmpty(strImgPath))
            {
                var imgSource = new BitmapImage();
                imgSource.BeginInit();
                imgSource.UriSource = new Uri(strImgPath, UriKind.Relative);
                imgSource.EndInit();
                ImageSource = imgSource;
            }
        }

        /// <summary>
        /// Checks custom in whichever group is visible without touching CalibrationData or the
        /// preview; the preview changes only when OnCustomRadioButtonSelected receives its message.
        /// </summary>
        private void CustomClickExecute()
        {
            if (CalibrationOptions.Scalar == IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes.RealTek)
            {
                RealtekP3IsChecked = false;
                RealtekSRGBIsChecked = false;
                RealtekBT2020IsChecked = false;
                AdobeRGBIsChecked = false;
                RealtekCustomIsChecked = true;
            }
            else
            {
                P3IsChecked = false;
                SRGBIsChecked = false;
                BT2020IsChecked = false;
                BT601IsChecked = false;
                CustomIsChecked = true;
            }

            // The message carries no payload, so recipients learn only that custom was clicked.
            WeakReferenceMessenger.Default.Send<GamutSelectedEventArgs>(new GamutSelectedEventArgs());
        }

        /// <summary>
        /// Ignores the message contents and always shows the custom preview.
        /// </summary>
        private void OnCustomRadioButtonSelected(object recipient, GamutCustomImageEventArgs obj)
        {
            this.ShowImage("/Assets/Calibration/GamutCustom.png");
        }
    }
}
