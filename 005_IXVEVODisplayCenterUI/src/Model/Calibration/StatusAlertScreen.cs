namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// One screen of the calibration status alert: its texts, image and buttons. The header text
    /// is also the dialog's header; only a screen whose Back button leads somewhere enables it.
    /// </summary>
    public class StatusAlertScreen
    {
        public StatusAlertScreen(uint id, string buttonText, string headerText, string subHeaderText, string imagePath,
            double imageHeight, double imageWidth, bool closeIsEnabled, bool backIsEnabled)
        {
            ID = id;
            ButtonText = buttonText;
            HeaderText = headerText;
            SubHeaderText = subHeaderText;
            ImagePath = imagePath;
            ImageHeight = imageHeight;
            ImageWidth = imageWidth;
            CloseIsEnabled = closeIsEnabled;
            BackIsEnabled = backIsEnabled;
        }

        public uint ID { get; }

        public string ButtonText { get; }

        public string DialogHeader => HeaderText;

        public string HeaderText { get; }

        public string SubHeaderText { get; }

        public string ImagePath { get; }

        public double ImageHeight { get; }

        public double ImageWidth { get; }

        public bool CloseIsEnabled { get; }

        public bool BackIsEnabled { get; }
    }
}
