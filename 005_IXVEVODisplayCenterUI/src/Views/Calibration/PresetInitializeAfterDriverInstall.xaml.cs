/*
 * A borderless wait window whose TextBlock shows a message. PresetInitializeView uses it on the
 * driver-install path. It takes the main window as owner only when the hide-UI status is off. When
 * full screen it covers the primary screen; otherwise it can be dragged. It hides any parent
 * window passed in and never shows it again.
 */
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using System.Windows;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for PresetInitializeAfterDriverInstall.xaml
    /// </summary>
    public partial class PresetInitializeAfterDriverInstall : Window
    {
        private Window parentWindow = null;

        public PresetInitializeAfterDriverInstall(Window parentWindow = null, bool fullScreen = false)
            {
            InitializeComponent();
            if (!GoyaSetterValue.GetHideUiStatus())
                {
                this.Owner = App.Current.MainWindow;
                }
            this.parentWindow = parentWindow;

            if (fullScreen)
                {
                this.Height = SystemParameters.PrimaryScreenHeight;
                this.Width = SystemParameters.PrimaryScreenWidth;

                // WPF allows AllowsTransparency only when WindowStyle is None, as the XAML sets
                // it, and only before the window is first shown. Opacity 0.99 keeps it almost
                // opaque.
                this.AllowsTransparency = true;
                this.Opacity = 0.99;
                }
            else
                {
                // A window with no border has no title bar, so a left-button drag anywhere moves
                // it instead.
                this.MouseLeftButtonDown += OnMouseLeftButtonDown;
                }

            this.parentWindow?.Hide();
            }

        public PresetInitializeAfterDriverInstall(string errorText, Window parentWindow = null, bool fullScreen = false)
            : this(parentWindow, fullScreen)
            {
            // Runs after the chained constructor, so ProgressMessage already exists once
            // InitializeComponent has run.
            ProgressMessage.Text = errorText;
            }

        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
            this.DragMove();
            }
        }
}
