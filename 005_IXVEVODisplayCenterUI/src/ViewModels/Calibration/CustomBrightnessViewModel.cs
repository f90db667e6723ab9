/*
 * Backs a brightness slider with a preview picture. On load it restores a stored custom value,
 * raises it to at least 50 and assigns it to SliderValue. Every assignment to SliderValue then
 * picks a preview image by value band and theme and saves the rounded value into
 * CalibrationData.BrightnessValue. It also sends a SettingConfirmedEventArgs message, which
 * ColorCalibrationUseCaseViewModel answers by enabling Next while registered.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using UI = IXVEVO.DisplayCenter.UI;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    /// <summary>
    /// Defines custom brightness view model class.
    /// </summary>
    public class CustomBrightnessViewModel : ObservableObject
    {
        private double imageHeight;
        private ImageSource imagePath;
        private double imageWidth;
        private double sliderValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomBrightnessViewModel" /> class.
        /// </summary>
        public CustomBrightnessViewModel()
        {
            CustomBrightnessLoadedCommand = new RelayCommand(ExecuteCustomBrightnessLoaded);
            // Fixed preview size, set before any image is loaded.
            ImageHeight = 124;
            ImageWidth = 300;
        }

        /// <summary>
        /// Gets or sets the custom brightness loaded command.
        /// </summary>
        public RelayCommand CustomBrightnessLoadedCommand { get; private set; }

        /// <summary>
        /// Gets or sets the height of the image.
        /// </summary>
        /// <value>The height of the image.</value>
        public double ImageHeight
        {
            get { return imageHeight; }
            set
            {
                SetProperty(ref imageHeight, value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the image.
        /// </summary>
        /// <value>The width of the image.</value>
        public double ImageWidth
        {
            get { return imageWidth; }
            set
            {
                SetProperty(ref imageWidth, value);
            }
        }

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        /// <value>The image path.</value>
        public ImageSource ImagePath
        {
            get { return imagePath; }
            set
            {
                SetProperty(ref imagePath, value);
            }
        }

        /// <summary>
        /// Gets or sets the slider value.
        /// </summary>
        /// <value>The slider value.</value>
        public double SliderValue
        {
            get { return sliderValue; }
            set
            {
                // SliderBrightnessValueChanged runs on every set, even when SetProperty finds the
                // value unchanged, so the image, the stored value and the message are refreshed
                // each time.
                SetProperty(ref sliderValue, value);
                SliderBrightnessValueChanged(value);
            }
        }

        /// <summary>
        /// Executes the custom brightness loaded method.
        /// </summary>
        private void ExecuteCustomBrightnessLoaded()
        {
            // Starts at 0, so with no stored custom value the clamp below gives 50.
            int sliderValue = 0;
            // Placeholder image, replaced as soon as SliderValue is assigned below.
            ShowImage("/Assets/Calibration/Brightness1s3x.PNG");
            if (CalibrationData.BrightnessType == "BrightCustom")
            {
                // Convert.ToInt32 on a string gives 0 for null and throws FormatException for text
                // that is not an integer.
                sliderValue = Convert.ToInt32(CalibrationData.BrightnessValue, CultureInfo.CurrentCulture);
            }
            // Example: stored "20" becomes 50, while stored "300" stays 300 and later falls in the
            // over-290 band.
            sliderValue = sliderValue < 50 ? 50 : sliderValue;
            this.SliderValue = sliderValue;
        }

        /// <summary>
        /// Shows the image.
        /// </summary>
        /// <param name="strImgPath">The string image path.</param>
        private void ShowImage(string strImgPath)
        {
            // Null or empty paths leave the current image in place.
            if (!string.IsNullOrEmpty(strImgPath))
            {
                BitmapImage uri1 = new BitmapImage();
                // BitmapImage properties set between BeginInit and EndInit take effect together
                // when EndInit is called.
                uri1.BeginInit();
                uri1.UriSource = new Uri(strImgPath, UriKind.Relative);
                uri1.EndInit();
                ImagePath = uri1;
            }
        }

        /// <summary>
        /// Sliders the brightness value changed.
        /// </summary>
        /// <param name="sliderValue">The slider value.</param>
        private void SliderBrightnessValueChanged(double sliderValue)
        {
            // Bands are tested from the top down, so the first lower bound the value exceeds wins.
            // Each band chooses the Light asset when the light theme is on and the s3x asset
            // otherwise. Example: 300 fails 340 and 320, passes 290, and shows the 80 image.
            if (sliderValue > 340)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness100Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness100s3x.PNG");
                }
            }
            else if (sliderValue > 320)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness90Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness90s3x.PNG");
                }
            }
            else if (sliderValue > 290)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness80Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness80s3x.PNG");
                }
            }
            else if (sliderValue > 260)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness70Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness70s3x.PNG");
                }

            }
            else if (sliderValue > 230)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness60Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness60s3x.PNG");
                }
            }
            else if (sliderValue > 200)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness50Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness50s3x.PNG");
                }
            }
            else if (sliderValue > 170)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness40Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness40s3x.PNG");
                }
            }
            else if (sliderValue > 140)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness30Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness30s3x.PNG");
                }
            }
            else if (sliderValue > 110)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness20Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness20s3x.PNG");
                }
            }
            else if (sliderValue > 80)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness10Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness10s3x.PNG");
                }
            }
            else if (sliderValue >= 50)
            {
                if (CalibrationOptions.IsLightTheme)
                {
                    ShowImage("/Assets/Calibration/Light/Brightness1Light.PNG");
                }
                else
                {
                    ShowImage("/Assets/Calibration/Brightness1s3x.PNG");
                }
            }
            // Values below 50 match no band and keep the previous image, yet are still stored as
            // 50. Convert.ToInt32 on a double rounds half to even, so 50.5 becomes 50 and 51.5
            // becomes 52 before the clamp.
            int roundOffSliderValue = System.Convert.ToInt32(sliderValue);
            roundOffSliderValue = roundOffSliderValue < 50 ? 50 : roundOffSliderValue;
            // Stored as text in the current culture, which ExecuteCustomBrightnessLoaded parses
            // back with that culture on the next load.
            CalibrationData.BrightnessValue = roundOffSliderValue.ToString(CultureInfo.CurrentCulture);
            // Sent on every change, naming the custom brightness setting as the one confirmed.
            WeakReferenceMessenger.Default.Send(new SettingConfirmedEventArgs("CustomBrightness"));
        }
    }
}
