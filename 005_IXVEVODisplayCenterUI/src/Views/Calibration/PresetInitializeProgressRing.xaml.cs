/*
 * A borderless wait window whose Label shows a message; PresetInitializeView uses it on the normal
 * path. It takes the main window as owner unless the hide-UI status is on. When full screen it
 * fills the primary screen; otherwise it can be dragged. It hides any parent passed in.
 */
using System.Windows;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for PresetInitializeProgressRing.xaml
    /// </summary>
    public partial class PresetInitializeProgressRing : Window
    {
        private Window parentWindow = null;

        public PresetInitializeProgressRing(Window parentWindow = null, bool fullScreen = false)
        {
            this.InitializeComponent();
            if (!GoyaSetterValue.GetHideUiStatus())
            {
                this.Owner = App.Current.MainWindow;
            }
            this.parentWindow = parentWindow;

            if (fullScreen)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
                this.Width = SystemParameters.PrimaryScreenWidth;

                // WPF requires WindowStyle None, which the XAML sets, before AllowsTransparency
                // may be turned on.
                this.AllowsTransparency = true;
                this.Opacity = 0.99;
            }
            else
            {
                this.MouseLeftButtonDown += this.OnMouseLeftButtonDown;
            }

            this.parentWindow?.Hide();
        }

        public PresetInitializeProgressRing(string errorText, Window parentWindow = null, bool fullScreen = false)
            : this(parentWindow, fullScreen)
        {
            // Sets Content rather than Text, because ProgressMessage here is a Label.
            this.ProgressMessage.Content = errorText;
        }

        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
