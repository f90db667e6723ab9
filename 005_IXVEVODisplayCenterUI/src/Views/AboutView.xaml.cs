/*
 * Shows three read-only rich-text documents (release notes, licence and EULA) in one card, one at
 * a time, each with a tab button and an underline rectangle. The constructor opens on release
 * notes. Each tab click hides every panel, shows the chosen one, reloads its RTF bytes from
 * resources into its box and restyles the three tab buttons. Before a document loads, the other
 * two boxes are emptied, so at most one box holds text. Hyperlink navigation is handed to the
 * system launcher, and the close button hides the card and resets overlay state on the main
 * window.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Navigation;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class AboutView : UserControl
    {
        #region Private Variables

        /// <summary>
        /// Used only to log exceptions and a missing resource; every use is null-conditional, so a
        /// null logger just means nothing is logged.
        /// </summary>
        private readonly Displays.Log.ILogger _logger;
        private readonly AboutViewModel aboutViewModel;

        #endregion Private Variables

        #region Constructor

        public AboutView(Displays.Log.ILogger logger, AboutViewModel viewModel)
        {
            // InitializeComponent must run before ShowReleaseNote, because that method touches
            // named elements created by the XAML.
            InitializeComponent();
            aboutViewModel = viewModel;
            DataContext = aboutViewModel;
            _logger = logger;
            ShowReleaseNote();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Initially display release note (default view)
        /// </summary>
        private void ShowReleaseNote()
        {
            // Makes release notes the visible panel with its underline; the other panels and
            // rectangles keep their Hidden state from the XAML.
            AboutText.Visibility = Visibility.Visible;
            ReleaseRect.Visibility = Visibility.Visible;

            bool isLightTheme = ApplicationSetter.IsLightTheme;

            string lightColor = "#333333"; // Black (#333333)
            string darkColor = "#EEEEEE"; // White (#EEEEEE)

            // Light theme gives "#333333", otherwise "#EEEEEE". Only the release notes button gets
            // this colour and the regular font here; the other two buttons keep their XAML
            // defaults until the first tab click runs SetSelectionStyle.
            string colorHex = isLightTheme ? lightColor : darkColor;
            var colorConverter = new BrushConverter();
            var defaultColor = (SolidColorBrush)colorConverter.ConvertFrom(colorHex);
            ReleaseNote.Foreground = defaultColor;

            // Set default regular font
            var UriSource = new Uri("pack://application:,,,/");
            // Builds the same font CreateHpFont returns for the regular file: the "/Fonts/" folder
            // plus the file name, resolved against the application pack URI, with the text after
            // '#' naming the family inside the file.
            string dependentFont = @"/Fonts/";
            string FilePath = "HPSimplified_Rg.ttf#IXVEVO Simplified";
            string path = dependentFont + FilePath;
            var CustomFont = new System.Windows.Media.FontFamily(UriSource, path);
            ReleaseNote.FontFamily = CustomFont;

            GetReleaseNoteFile();
        }

        /// <summary>
        /// Handling click event to close about view window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutViewCloseClick(object sender, RoutedEventArgs e)
        {
            // Hides this card first, so it disappears even when no MainWindow is open.
            AboutCard.Visibility = Visibility.Collapsed;

            var currentWindow = Application.Current.Windows;
            BlurEffect blur = new BlurEffect() { Radius = 0};

            // Every open MainWindow gets the about and feedback hosts and the mask collapsed, and
            // a blur of radius 0 on three areas, which draws them with no blur.
            foreach (Window window in currentWindow)
            {
                if (window is MainWindow mainWindow)
                {
                    mainWindow.AboutViewGrid.Visibility = Visibility.Collapsed;
                    mainWindow.FeedbackViewGrid.Visibility = Visibility.Collapsed;
                    mainWindow.GridViewHolderMask.Visibility = Visibility.Collapsed;
                    mainWindow.GridViewHolder.Effect = blur;
                    mainWindow.SettingGridViewHolder.Effect = blur;
                    mainWindow.MenuBarGrid.Effect = blur;
                }
            }
        }

        /// <summary>
        /// Handling click event to show each view (Release Note / License / EULA)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutItemClick(object sender, RoutedEventArgs e)
        {
            void HideAll()
            {
                AboutText.Visibility = Visibility.Hidden;
                ReleaseRect.Visibility = Visibility.Hidden;
                LicenseText.Visibility = Visibility.Hidden;
                LicenseRect.Visibility = Visibility.Hidden;
                EulaText.Visibility = Visibility.Hidden;
                EulaRect.Visibility = Visibility.Hidden;
            }

            void Show(FrameworkElement text, FrameworkElement rect)
            {
                if (text != null)
                    text.Visibility = Visibility.Visible;
                if (rect != null)
                    rect.Visibility = Visibility.Visible;
            }

            // Only ContentControl senders are handled. The XAML Name picks the case, so renaming a
            // tab button in XAML breaks its tab.
            if (!(sender is ContentControl contentControl))
                return;

            string item = contentControl.Name;

            // HideAll runs before the switch. An unmatched name leaves no panel visible, and
            // SetSelectionStyle then sets all three buttons to the light font.
            HideAll();

            // Any exception from loading or styling is logged and swallowed; a panel already made
            // visible stays visible.
            try
            {
                switch (item)
                {
                    case "ReleaseNote":
                        Show(AboutText, ReleaseRect); // Release note
                        GetReleaseNoteFile();
                        break;
                    case "License":
                        Show(LicenseText, LicenseRect); // License contents
                        GetLicenseFile();
                        break;
                    case "Eula":
                        Show(EulaText, EulaRect); // Eula contents
                        GetEulaFile();
                        break;
                }

                SetSelectionStyle(item);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Set the selection style (color / font)
        /// </summary>
        /// <param name="item"></param>
        private void SetSelectionStyle(string item)
        {
            // Determine default color variant
            bool isLightTheme = ApplicationSetter.IsLightTheme;
            string lightColor = "#333333"; // Black (#333333)
            string darkColor = "#EEEEEE";  // White (#EEEEEE)
            string colorHex = isLightTheme ? lightColor : darkColor;

            var colorConverter = new BrushConverter();
            // Example: in the dark theme "#EEEEEE" is converted to a brush that all three buttons
            // share.
            var defaultColor = (SolidColorBrush)colorConverter.ConvertFrom(colorHex);

            // Pre-create fonts (avoid duplicate creation)
            var fonLight = CreateHpFont("HPSimplified_Lt.ttf");
            var fonRegular = CreateHpFont("HPSimplified_Rg.ttf");

            // Reset all buttons to light font + default color
            var buttons = new[] { ReleaseNote, License, Eula };
            // Every button is reset first, so only the switch below marks a selection. The chosen
            // tab differs by font weight, not colour.
            foreach (var btn in buttons)
            {
                btn.Foreground = defaultColor;
                btn.FontFamily = fonLight;
            }

            // A null or empty item leaves all three buttons in the light font.
            if (string.IsNullOrEmpty(item))
                return;

            // Example: "License" gives License the regular font, while Release Notes and EULA stay
            // light.
            switch (item)
            {
                case "ReleaseNote":
                    ReleaseNote.FontFamily = fonRegular;
                    break;
                case "License":
                    License.FontFamily = fonRegular;
                    break;
                case "Eula":
                    Eula.FontFamily = fonRegular;
                    break;
            }
        }

        /// <summary>
        /// The XAML attaches this handler to Hyperlink elements through an implicit style. If the
        /// launch call throws, the exception is logged and Handled stays false.
        /// </summary>
        private void HyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                var status = Windows.System.Launcher.LaunchUriAsync(e.Uri);

                // Set only after the launch call returns, marking the navigation as dealt with.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Helper to build a FontFamily from the Fonts directory.
        /// </summary>
        private static FontFamily CreateHpFont(string fontFile)
        {
            var baseUri = new Uri("pack://application:,,,/");
            const string dependentFont = "/Fonts/";
            string filePathWithAnchor = fontFile + "#IXVEVO Simplified";
            string pathAbsolute = dependentFont + filePathWithAnchor;
            return new FontFamily(baseUri, pathAbsolute);
        }

        /// <summary>
        /// Clear other RichTextBox contents except current
        /// </summary>
        /// <param name="current"></param>
        private void ClearOtherRichTextBoxes(RichTextBox current)
        {
            // Passes all three boxes and skips the current one, so after a load only the shown
            // document has text.
            ClearIfOther(Abouttxt, current);
            ClearIfOther(richtxt, current);
            ClearIfOther(licensetxt, current);
        }

        /// <summary>
        /// Clear current RichTextBox
        /// </summary>
        /// <param name="candidate"></param>
        /// <param name="current"></param>
        private static void ClearIfOther(RichTextBox candidate, RichTextBox current)
        {
            // Skips a null box and the box about to be loaded.
            if (candidate == null || candidate == current)
                return;

            var range = new TextRange(candidate.Document.ContentStart, candidate.Document.ContentEnd);
            // Writes only when there is text, so a box that is already empty is left untouched.
            if (!string.IsNullOrEmpty(range.Text))
                range.Text = string.Empty; // clear existing content
        }

        /// <summary>
        /// Display each item based on clicked item
        /// </summary>
        private void GetReleaseNoteFile()
        {
            // Each Get method clears the other two boxes and then loads its own; the pairs must
            // match the XAML (Abouttxt = release notes, licensetxt = licence, richtxt = EULA).
            ClearOtherRichTextBoxes(Abouttxt);

            LoadRtf(HP_RTF_Resources.HP_RELEASENOTE_Content, Abouttxt);
        }

        private void GetEulaFile()
        {
            ClearOtherRichTextBoxes(richtxt);

            LoadRtf(HP_RTF_Resources.HP_EULA_Content, richtxt);
        }

        private void GetLicenseFile()
        {
            ClearOtherRichTextBoxes(licensetxt);

            LoadRtf(HP_RTF_Resources.HP_LICENSE_Content, licensetxt);
        }

        private void LoadRtf(byte[] data, RichTextBox box)
        {
            if (box == null)
                return;

            try
            {
                var range = new TextRange(box.Document.ContentStart, box.Document.ContentEnd);
                // Clears the target first, so a missing or empty resource leaves a blank box
                // rather than earlier text.
                range.Text = string.Empty;

                if (data == null || data.Length == 0)
                {
                    _logger?.WriteLog(EventLevel.Warning, "RTF resource missing or empty.");
                    return;
                }

                using (var ms = new System.IO.MemoryStream(data, 0, data.Length, writable: false, publiclyVisible: true))
                {
                    // Parses the bytes as RTF and replaces the range with the parsed document.
                    range.Load(ms, DataFormats.Rtf);
                }

                // Moves the caret and scroll to the top, so every tab switch starts at the
                // beginning of its document.
                box.CaretPosition = box.Document.ContentStart;
                box.ScrollToHome();
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        #endregion Private Methods
    }
}
