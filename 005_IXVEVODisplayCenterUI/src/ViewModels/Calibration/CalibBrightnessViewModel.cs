/*
 * Drives the brightness step of the calibration walkthrough: radio buttons for 80, 100, 120, 160
 * and 250, a custom option, and a preview image that depends on the theme. The five standard
 * commands share StdBrightnessRadioChecked. It takes the button's parameter string, records it and
 * its numeric value in the static CalibrationData, shows the matching image and announces the
 * confirmed setting. ExecuteBrightnessLoaded restores the radio state from CalibrationData when
 * the view loads. The custom option only sends a message; the custom preview appears when a
 * BrightnessCustomImageEventArgs message arrives through WeakReferenceMessenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using System;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class CalibBrightnessViewModel : ViewModelBase
    {
        public const double BrightImageHeight = 124;
        public const double BrightImageWidth = 300;
        /// <summary>
        /// Command parameter strings; StdBrightnessRadioChecked and ExecuteBrightnessLoaded both
        /// match on these exact values.
        /// </summary>
        public const string Bright250 = "RB250";
        public const string Bright160 = "RB160";
        public const string Bright120 = "RB120";
        public const string Bright100 = "RB100";
        public const string Bright80 = "RB80";
        /// <summary>
        /// Matched by ExecuteBrightnessLoaded to restore the custom radio button;
        /// StdBrightnessRadioChecked has no case for it.
        /// </summary>
        public const string BrightCustom = "BrightCustom";
        /// <summary>
        /// Each image has a dark path and a Light path, and CalibrationOptions.IsLightTheme chooses
        /// between them every time an image is shown.
        /// </summary>
        public const string BrightCustomImagePath = "/Assets/Calibration/BrightCustom.png";
        public const string BrightCustomLightImagePath = "/Assets/Calibration/Light/BrightCustomLight.png";
        public const string Bright250ImagePath = "/Assets/Calibration/Bright250s3x.png";
        public const string Bright250LightImagePath = "/Assets/Calibration/Light/Bright250Light.png";
        public const string Bright160ImagePath = "/Assets/Calibration/Bright160s3x.png";
        public const string Bright160LightImagePath = "/Assets/Calibration/Light/Bright160Light.png";
        public const string Bright120ImagePath = "/Assets/Calibration/Bright120s3x.png";
        public const string Bright120LightImagePath = "/Assets/Calibration/Light/Bright120Light.png";
        public const string Bright100ImagePath = "/Assets/Calibration/Bright100s3x.png";
        public const string Bright100LightImagePath = "/Assets/Calibration/Light/Bright100Light.png";
        public const string Bright80ImagePath = "/Assets/Calibration/Bright80s3x.png";
        public const string Bright80LightImagePath = "/Assets/Calibration/Light/Bright80Light.png";
        /// <summary>
        /// Preview shown while no brightness has been chosen.
        /// </summary>
        public const string BrightNoImagePath = "/Assets/Calibration/BrightNo.png";
        public const string BrightNoLightImagePath = "/Assets/Calibration/Light/DefaultBrightnessLight.png";

        /// <summary>
        /// Payload of the SettingConfirmedEventArgs sent after every standard selection.
        /// </summary>
        public const string BrightnessEventArgValue = "Brightness";
        private double imageHeight;
        private double imageWidth;
        /// <summary>
        /// The image source
        /// </summary>
        private ImageSource imageSource;

        private bool rB80IsChecked;

        private bool rB100IsChecked;

        private bool rB120IsChecked;

        private bool rB160IsChecked;

        private bool rB250IsChecked;

        private bool customIsChecked;

        public CalibBrightnessViewModel()
        {
            ImageHeight = BrightImageHeight;
            ImageWidth = BrightImageWidth;
            BrightnessLoadedCommand = new RelayCommand(ExecuteBrightnessLoaded);
            // All five standard buttons bind to the same handler; the command parameter, not the
            // command, tells which level was picked.
            Bright250RadionBtnCommand = new RelayCommand<object>(StdBrightnessRadioChecked);
            Bright160RadionBtnCommand = new RelayCommand<object>(StdBrightnessRadioChecked);
            Bright120RadionBtnCommand = new RelayCommand<object>(StdBrightnessRadioChecked);
            Bright100RadionBtnCommand = new RelayCommand<object>(StdBrightnessRadioChecked);
            Bright80RadionBtnCommand = new RelayCommand<object>(StdBrightnessRadioChecked);           
            CustomBrightnessRadionBtnCommand = new RelayCommand(CustomBrightnessChecked);
            // The messenger holds this instance only weakly, so the registration alone does not
            // keep the view model alive.
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Register<BrightnessCustomImageEventArgs>(this, OnCustomRadioButtonSelected);
        }

        /// <summary>
        /// Brightness Loaded Command
        /// </summary>
        public RelayCommand BrightnessLoadedCommand { get; private set; }

        public RelayCommand<object> Bright250RadionBtnCommand { get; private set; }

        public RelayCommand<object> Bright160RadionBtnCommand { get; private set; }

        public RelayCommand<object> Bright120RadionBtnCommand { get; private set; }

        public RelayCommand<object> Bright100RadionBtnCommand { get; private set; }

        public RelayCommand<object> Bright80RadionBtnCommand { get; private set; }

        public RelayCommand CustomBrightnessRadionBtnCommand { get; private set; }

        public double ImageHeight
        {
            get
            {
                return imageHeight;
            }
            set
            {
                imageHeight = value;
                OnPropertyRaised("ImageHeight");
            }
        }

        public double ImageWidth
        {
            get
            {
                return imageWidth;
            }
            set
            {
                imageWidth = value;
                OnPropertyRaised("ImageWidth");
            }
        }
        public ImageSource ImageSource
        {
            get
            {
                return imageSource;
            }

            set
            {
                imageSource = value;
                OnPropertyRaised("ImageSource");
            }
        }

        public bool RB80IsChecked
        {
            get { return rB80IsChecked; }
            set
            {
                rB80IsChecked = value;
                OnPropertyRaised("RB80IsChecked");
            }
        }

        public bool RB100IsChecked
        {
            get { return rB100IsChecked; }
            set
            {
                rB100IsChecked = value;
                OnPropertyRaised("RB100IsChecked");
            }
        }

        public bool RB120IsChecked
        {
            get { return rB120IsChecked; }
            set
            {
                rB120IsChecked = value;
                OnPropertyRaised("RB120IsChecked");
            }
        }

        public bool RB160IsChecked
        {
            get { return rB160IsChecked; }
            set
            {
                rB160IsChecked = value;
                OnPropertyRaised("RB160IsChecked");
            }
        }

        public bool RB250IsChecked
        {
            get { return rB250IsChecked; }
            set
            {
                rB250IsChecked = value;
                OnPropertyRaised("RB250IsChecked");
            }
        }

        public bool CustomIsChecked
        {
            get { return customIsChecked; }
            set
            {
                customIsChecked = value;
                OnPropertyRaised("CustomIsChecked");
            }
        }

        private void StdBrightnessRadioChecked(object param)
        {
            // A null parameter gives a null string, which falls to the default arms of both
            // switches below.
            string selectedBrightness = param?.ToString();
            int value = 0;
            // Stored before any matching, so an unrecognized parameter is still recorded as the
            // brightness type.
            CalibrationData.BrightnessType = selectedBrightness;
            // Example: parameter RB160 with the dark theme picks Bright160ImagePath; any unmatched
            // parameter gets the custom image.
            string preview = selectedBrightness switch
            {
                Bright250 => (!CalibrationOptions.IsLightTheme ? Bright250ImagePath : Bright250LightImagePath),
                Bright160 => (!CalibrationOptions.IsLightTheme ? Bright160ImagePath : Bright160LightImagePath),
                Bright120 => (!CalibrationOptions.IsLightTheme ? Bright120ImagePath : Bright120LightImagePath),
                Bright100 => (!CalibrationOptions.IsLightTheme ? Bright100ImagePath : Bright100LightImagePath),
                Bright80 => (!CalibrationOptions.IsLightTheme ? Bright80ImagePath : Bright80LightImagePath),
                _ => (!CalibrationOptions.IsLightTheme ? BrightCustomImagePath : BrightCustomLightImagePath),
            };
            // Example: RB160 gives 160, stored below as the text 160; an unmatched parameter gives
            // 0.
            value = selectedBrightness switch
            {
                Bright250 => 250,
                Bright160 => 160,
                Bright120 => 120,
                Bright100 => 100,
                Bright80 => 80,
                _ => 0,
            };
            CalibrationData.BrightnessValue = value.ToString(CultureInfo.CurrentCulture);

            ShowImage(preview);
            // Sent only after CalibrationData and the preview have been updated.
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new SettingConfirmedEventArgs(BrightnessEventArgValue));
        }


        /// <summary>
        /// Execute the Brightness loaded.
        /// </summary>
        private void ExecuteBrightnessLoaded()
        {
            // Null or empty means nothing has been chosen yet, so the no-selection image is shown
            // and all six flags are cleared.
            if (string.IsNullOrEmpty(CalibrationData.BrightnessType))
            {
                if (!CalibrationOptions.IsLightTheme)
                {
                    this.ShowImage(BrightNoImagePath);
                }
                else
                {
                    this.ShowImage(BrightNoLightImagePath);
                }
                RB80IsChecked = false;
                RB100IsChecked = false;
                RB120IsChecked = false;
                RB160IsChecked = false;
                RB250IsChecked = false;
                CustomIsChecked = false;

            }
            else
            {
                // Only the matching flag is set; the others are not cleared and the preview image
                // is left as it is. An unknown type changes nothing.
                switch (CalibrationData.BrightnessType)
                {
                    case Bright80:
                        RB80IsChecked = true;
                        break;
                    case Bright100:
                        RB100IsChecked = true;
                        break;
                    case Bright120:
                        RB120IsChecked = true;
                        break;
                    case Bright160:
                        RB160IsChecked = true;
                        break;
                    case Bright250:
                        RB250IsChecked = true;
                        break;
                    case BrightCustom:
                        CustomIsChecked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the image at the given path.
        /// </summary>
        private void ShowImage(string strImgPath)
        {
            // A null or empty path leaves the current image in place.
            if (!string.IsNullOrEmpty(strImgPath))
            {
                var image = new BitmapImage();
                image.BeginInit();
                // Every path passed here is a relative URI beginning with /Assets.
                image.UriSource = new Uri(strImgPath, UriKind.Relative);
                // The bitmap is configured between BeginInit and EndInit; assigning it to
                // ImageSource raises the notification the view binds to.
                image.EndInit();
                this.ImageSource = image;
            }
        }
        /// <summary>
        /// OK Command for Custom Brightness
        /// </summary>
        private static void CustomBrightnessChecked()
        {
            // Only announces the custom choice; it writes nothing to CalibrationData and shows no
            // image itself.
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new CustomBrightnessSelectedEventArgs());
        }

        private void OnCustomRadioButtonSelected(object recepient, BrightnessCustomImageEventArgs obj)
        {
            // The message contents are ignored; only the current theme decides which custom image
            // is shown.
            string imagePath = CalibrationOptions.IsLightTheme ? BrightCustomLightImagePath : BrightCustomImagePath;
            ShowImage(imagePath);
        }

    }
}
