/*
 * Hosts one zone overlay window at a given screen rectangle, or a translucent preview of it. The
 * full constructor positions the window, builds a PartitionControl or CustomPartitionControl,
 * passes it the serialized zone bytes through Deserialize and then the window rectangle through
 * SetPartitionCoordinates. The Loaded handler and SetPartitionRect repeat the same build,
 * deserialize and position sequence. The one-argument constructor only positions the window and
 * builds a preview control on Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Diagnostics.Tracing;
using System.Windows.Media.Media3D;

using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DesktopPartition.Interop.Structures;
using IXVEVO.DesktopPartition.Helper;
using IXVEVO.DesktopPartition.Controls;
using IXVEVO.DesktopPartition.Interop.NativeMethod;
using IXVEVO.ExternalControl.Log;
using Rect = System.Windows.Rect;

namespace IXVEVO.DesktopPartition
{
    public partial class PartitionWindow : Window
    {
        private readonly bool _isLightTheme;
        /// <summary>
        /// Serialized zone layout passed to every Deserialize call; the one-argument constructor
        /// leaves this field and _isLightTheme at their defaults.
        /// </summary>
        private readonly byte[] _partitions;
        private readonly bool _isCustom;
        internal IPartitionControl PartitionControl { get; set; }
        internal string SerialNum { get; set; }
        public Rect Rect { get; set; }
        public int ID { get; set; }

        public PartitionWindow(Rect rect, byte[] partitions, bool custom, string serialNumber, int id, ILogger logger, bool isLightTheme)
        {
            InitializeComponent();
            ID = id;
            _partitions = partitions;
            _isCustom = custom;
            _isLightTheme = isLightTheme;
            PartitionControl = LoadPartitionControl(custom);
            logger.WriteLog(EventLevel.Informational, string.Format("DeskPart PartitionWindow ID {0} Width = {1}| Height = {2} | Left ={3} | X ={4} | Y = {5} | Bottom = {6}", id, rect.Width, rect.Height, rect.Left, rect.X, rect.Y, rect.Bottom));
            Rect = rect;
            // Window placement copies Rect directly, so Rect is in WPF units, the same values
            // later handed to SetPartitionCoordinates.
            this.Left = Rect.Left;
            this.Top = Rect.Top;
            this.Width = Rect.Width;
            this.Height = Rect.Height;
            // In every build path here, Deserialize runs before SetPartitionCoordinates.
            PartitionControl.Deserialize(_partitions);
            PartitionControl.SetPartitionCoordinates(Rect);
            SerialNum = serialNumber;
            this.Loaded += PartitionWindow_Loaded;
        }
        public PartitionWindow(Rect rect)
        {
            InitializeComponent();
            Rect = rect;
            this.Left = Rect.Left;
            this.Top = Rect.Top;
            this.Width = Rect.Width;
            this.Height = Rect.Height;
            this.Loaded += PreviewWindowLoaded;
        }

        public void SetPartitionRect(Rect Rect, bool isCustom)
        {
            // Dispatcher.Invoke runs the rebuild synchronously on the UI thread, so callers on
            // other threads wait for it. The argument drives both placement and coordinates, while
            // the Rect property keeps its earlier value.
            Application.Current.Dispatcher.Invoke(() =>
            {
                PartitionControl = LoadPartitionControl(isCustom);
                this.Left = Rect.Left;
                this.Top = Rect.Top;
                this.Width = Rect.Width;
                this.Height = Rect.Height;
                PartitionControl.Deserialize(_partitions);
                PartitionControl.SetPartitionCoordinates(Rect);
            });
        }

        private void PartitionWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle passed to WinApi.SetAsOsdStyle exists by the time Loaded fires.
            // The control is built again here because ActualWidth and ActualHeight are still zero
            // while the constructor runs.
            WinApi.SetAsOsdStyle(new WindowInteropHelper(this).Handle);
            PartitionControl = LoadPartitionControl(_isCustom);
            PartitionControl.Deserialize(_partitions);
            PartitionControl.SetPartitionCoordinates(Rect);
        }

        private void PreviewWindowLoaded(object sender, RoutedEventArgs e) {
            PartitionControl = LoadPreviewControl();
            PartitionControl.Deserialize(_partitions);
            PartitionControl.SetPartitionCoordinates(Rect);
        }

        private IPartitionControl LoadPreviewControl() {
            UserControl partitionControl = new PartitionControl(_isLightTheme);
            partitionControl.Width = this.ActualWidth;
            partitionControl.Height = this.ActualHeight;
            // A blue background at grid opacity 0.3 makes the preview translucent; the preview
            // always uses PartitionControl, whatever the layout kind.
            partitionControl.Background = new BrushConverter().ConvertFromString("#FF007DD6") as SolidColorBrush;
            this._grid.Opacity = 0.3;
            _grid.Children.Add(partitionControl);
            return partitionControl as IPartitionControl;
        }

        private IPartitionControl LoadPartitionControl(bool custom = false)
        {
            UserControl partitionControl;
            if (!custom)
            {
                partitionControl = new PartitionControl(_isLightTheme);
            }
            else
            {
                partitionControl = new CustomPartitionControl(_isLightTheme);
            }
            // Sized from the window's current actual size, which is zero before the first layout
            // pass.
            partitionControl.Width = this.ActualWidth;
            partitionControl.Height = this.ActualHeight;
            // When Application.Current is null, the control is returned without being added to the
            // grid.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                if (PartitionControl is UIElement oldControl)
                {
                    _grid.Children.Remove(oldControl);
                }
                _grid.Children.Add(partitionControl);
            });
            return partitionControl as IPartitionControl;
        }
    }
}
