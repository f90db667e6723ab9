/*
 * Lets the user pick a tone-response curve: the constructor builds one radio option per curve,
 * each wired to a command that funnels into a single handler. That handler writes the chosen key
 * and its display label into the static CalibrationData, swaps the preview bitmap and broadcasts a
 * SettingConfirmedEventArgs tagged "EOTF". The loaded command runs the reverse path, reading
 * CalibrationData.GammaType back to mark the matching option as checked.
 * CalibrationOptions.Scalar, read when the options are built and again on each selection, picks
 * the sRGB label, so the stored value and the shown label come from the same resource.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    /// <summary>
    /// Change notification comes from ObservableRecipient, but messages are sent through the
    /// default WeakReferenceMessenger rather than the inherited Messenger.
    /// </summary>
    public class EOTFViewModel : ObservableRecipient
    {
        private double imageHeight;
        private double imageWidth;
        private ImageSource imageSource;

        /// <summary>
        /// Preview size in device-independent units, assigned once in the constructor.
        /// </summary>
        public const double EOTFImageHeight = 124;
        public const double EOTFImageWidtth = 300;
        /// <summary>
        /// Asset paths handed to ShowImage, which resolves each one as a relative URI.
        /// </summary>
        public const string ImagePathNone = "/Assets/Calibration/EOTFNone.png";
        public const string ImagePathTwoPointTwoGamma = "/Assets/Calibration/EOTF22Gamma.png";
        public const string ImagePathTwoPointSixGamma = "/Assets/Calibration/EOTF26Gamma.png";
        public const string ImagePathTwoPointFourGamma = "/Assets/Calibration/EOTF24Gamma.png";
        public const string ImagePathBTEOTF = "/Assets/Calibration/EOTFBT1886.png";
        public const string ImagePathSRGBEOTF = "/Assets/Calibration/EOTFsRGB.png";
        /// <summary>
        /// Tag carried by SettingConfirmedEventArgs, so listeners can tell this step's confirmation
        /// from the gamut step's "Gamut" tag.
        /// </summary>
        public const string EOTFEventArgValue = "EOTF";

        public EOTFViewModel()
        {
            // All five radio commands share one handler, so the chosen curve comes only from the
            // command parameter the view supplies, not from which command fired.
            EOTFLoadedCommand = new RelayCommand(ExecuteEOTFLoaded);            
            Gamma22RadioBtnCommand = new RelayCommand<object>(param => EOTFCheckedExecuted(param));
            Gamma26RadioBtnCommand = new RelayCommand<object>(param => EOTFCheckedExecuted(param));
            Gamma24RadioBtnCommand = new RelayCommand<object>(param => EOTFCheckedExecuted(param));
            SRGBEOTFRadionBtnCommand = new RelayCommand<object>(param => EOTFCheckedExecuted(param));
            BTEOTFRadionBtnCommand = new RelayCommand<object>(param => EOTFCheckedExecuted(param));
            ImageHeight = EOTFImageHeight;
            ImageWidth = EOTFImageWidtth;

            // Must run after the commands are created, because each GammaOption copies its command
            // reference at this point.
            FillGammaOptions();
        }

        private void FillGammaOptions()
        {
            // Options are added in this order: 2.2, 2.4, 2.6, BT.1886, and then the sRGB entry
            // appended below.
            GammaOptions = new ObservableCollection<GammaOption>()
            {
                new GammaOption(){Name="Gamma22", Label=Resources.Resources.Gamma22,Command=Gamma22RadioBtnCommand},
                new GammaOption(){Name="Gamma24", Label=Resources.Resources.Gamma24, Command=Gamma24RadioBtnCommand},
                new GammaOption(){Name="Gamma26", Label=Resources.Resources.Gamma26, Command=Gamma26RadioBtnCommand},
                new GammaOption(){Name="BT1886", Label=Resources.Resources.GammaBT1886EOTF, Command=BTEOTFRadionBtnCommand},
            };

            // Only the sRGB entry depends on the scaler: it has the same Name and command for both
            // vendors, but RealTek gets the plain sRGB label and other scalers get the sRGB EOTF
            // label.
            if (CalibrationOptions.Scalar == IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes.RealTek)
                GammaOptions.Add(new GammaOption() { Name = "sRGBEOTF", Label = Resources.Resources.sRGB, Command = SRGBEOTFRadionBtnCommand });
            else
                GammaOptions.Add(new GammaOption() { Name = "sRGBEOTF", Label = Resources.Resources.GammasRGBEOTF, Command = SRGBEOTFRadionBtnCommand });
            

        }


        /// <summary>
        /// Each option's Name is the key matched against CalibrationData.GammaType when the step
        /// reloads, and its Label is the text shown to the user.
        /// </summary>
        public ObservableCollection<GammaOption> GammaOptions {get;set; }
        public RelayCommand EOTFLoadedCommand  { get; set; }
        public RelayCommand<object> Gamma22RadioBtnCommand { get; private set; }
        public RelayCommand<object> Gamma26RadioBtnCommand { get; private set; }
        public RelayCommand<object> Gamma24RadioBtnCommand { get; private set; }
        public RelayCommand<object> BTEOTFRadionBtnCommand { get; private set; }
        public RelayCommand<object> SRGBEOTFRadionBtnCommand { get; private set; }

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
        /// Restores an earlier choice when the step is shown again. With nothing stored, only the
        /// placeholder image is set. Otherwise the stored key picks the option to mark as checked,
        /// and no preview image is set here.
        /// </summary>
        private void ExecuteEOTFLoaded()
        {
            if (String.IsNullOrEmpty(CalibrationData.GammaType))
                ShowImage(ImagePathNone);

            // Each case label is compared with the stored key and maps to the option Name to
            // check; for example, a stored "BTEOTF" checks the option named "BT1886". A null or
            // empty key matches no case.
            switch (CalibrationData.GammaType)
            {
                case "Gamma22":
                    var gammaItem22 = GammaOptions.FirstOrDefault(x => x.Name.Equals("Gamma22"));
                    gammaItem22.IsChecked = true;
                    break;
                case "Gamma24":
                    var gammaItem24 = GammaOptions.FirstOrDefault(x => x.Name.Equals("Gamma24"));
                    gammaItem24.IsChecked = true;
                    break;
                case "Gamma26":
                    var gammaItem26 = GammaOptions.FirstOrDefault(x => x.Name.Equals("Gamma26"));
                    gammaItem26.IsChecked = true;
                    break;
                case "BTEOTF":
                    var gammaItemBT = GammaOptions.FirstOrDefault(x => x.Name.Equals("BT1886"));
                    gammaItemBT.IsChecked = true;
                    break;
                case "sRGBEOTF":
                    var gammaItemsRGB = GammaOptions.FirstOrDefault(x => x.Name.Equals("sRGBEOTF"));
                    gammaItemsRGB.IsChecked = true;
                    break;
            }

        }

        /// <summary>
        /// GammaType is overwritten with the raw parameter before the switch. An unrecognised or
        /// null parameter therefore still replaces the stored key, while GammaValue keeps its
        /// previous label and the placeholder image is shown.
        /// </summary>
        private void EOTFCheckedExecuted(object param)
        {

            // A null parameter gives a null type, which falls through to the default branch.
            var type = param?.ToString();
            string imageType = string.Empty;

            CalibrationData.GammaType = type;
            switch (type)
            {
                case "Gamma22":
                    imageType = ImagePathTwoPointTwoGamma;
                    CalibrationData.GammaValue = Resources.Resources.Gamma22;
                    break;
                case "Gamma26":
                    imageType = ImagePathTwoPointSixGamma;
                    CalibrationData.GammaValue = Resources.Resources.Gamma26;
                    break;
                case "Gamma24":
                    imageType = ImagePathTwoPointFourGamma;
                    CalibrationData.GammaValue = Resources.Resources.Gamma24;
                    break;
                // Both spellings lead to BT.1886, so the parameter may be either "BTEOTF" or the
                // option Name "BT1886".
                case "BTEOTF":
                case "BT1886":
                    imageType = ImagePathBTEOTF;
                    CalibrationData.GammaValue = Resources.Resources.GammaBT1886EOTF;
                    break;
                case "sRGBEOTF":
                    imageType = ImagePathSRGBEOTF;
                    // This is the same scaler test as in FillGammaOptions, so GammaValue matches
                    // the label shown on the sRGB option.
                    CalibrationData.GammaValue = CalibrationOptions.Scalar == IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes.RealTek ? Resources.Resources.sRGB : Resources.Resources.GammasRGBEOTF;
                    break;                
                default:
                    imageType = ImagePathNone;
                    break;
            }

            // The preview is swapped before the message is sent, so recipients handling the send
            // see the new image already in place.
            this.ShowImage(imageType);

            // Sent on every selection, including the default branch.
            WeakReferenceMessenger.Default.Send<SettingConfirmedEventArgs>(new SettingConfirmedEventArgs(EOTFEventArgValue));
        }

        /// <summary>
        /// Builds a BitmapImage from a relative path; an empty path is ignored and the current
        /// image stays. UriSource can only be set between BeginInit and EndInit, so this order is
        /// required.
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
    }

    /// <summary>
    /// Data holder for one curve option; only IsChecked raises change
    /// notification.
    /// </summary>
    public class GammaOption : ObservableObject
    {
        private bool isChecked;

        public string Name { get; set; }
        public string Label { get; set; }
        public bool IsChecked { get => isChecked; set => SetProperty(ref isChecked, value); }

        public ICommand Command { get; set; }
    }
}
