/*
 * The desktop partition members of IDisplayControls. DisplayControls hands them to the desktop
 * partition handler (part 002), with the chosen monitor's work area in device-independent pixels
 * where the handler places a preview or overlay, and the current DPI where it moves a window. The
 * partitions, rectangles and dropped windows pass between this part's types and the handler's.
 * The handler is built on Windows only; without it the calls do nothing and report nothing found.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.DesktopPartition.Interfaces;
using IXVEVO.ExternalDisplayControl.Helpers;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Model.DesktopPartition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using static IXVEVO.ExternalDisplayControl.Interops.EventHooks;
using Zone = IXVEVO.DesktopPartition.Model.Partition;
using IZone = IXVEVO.DesktopPartition.Interfaces.IPartition;
using ZoneRectModel = IXVEVO.DesktopPartition.Model.PartitionRectModel;

namespace IXVEVO.ExternalDisplayControl
{
    public partial class DisplayControls
    {
        /// <summary>
        /// Set by CreateDesktopPartitionHandler; each member below guards against it being null, so
        /// without a handler they do nothing and return false, empty or null.
        /// </summary>
        public IDesktopPartitionHandler DesktopPartitionHandler { get; set; }

        /// <summary>
        /// Raised with the dropped window's handle and drop point whenever the handler reports a
        /// drop.
        /// </summary>
        public event DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// NoInlining keeps this body separate from its caller, so the JIT resolves the desktop
        /// partition assembly's types only when this method itself is compiled, not when the caller
        /// is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateDesktopPartitionHandler(ILogger logger)
        {
            DesktopPartitionHandler = new IXVEVO.DesktopPartition.DesktopPartitionHandler(logger);
            // The handler's own event arguments are rewrapped as Interops.DragDropEventArgs
            // (window handle, x, y); nothing is raised when no one has subscribed.
            DesktopPartitionHandler.OnWindowDropped += e => OnWindowDropped?.Invoke(new Interops.DragDropEventArgs(e.HWND, e.Pt.x, e.Pt.y));
        }

        /// <summary>
        /// Puts an overlay window on each known monitor for the drag-and-drop of windows.
        /// </summary>
        public void InitializeDesktopPartition()
        {
            // A null monitor list is treated as empty, so no overlay is added.
            foreach (MonitorInfo monitor in MonitorHelperInstance.MonitorListDetails ?? new List<MonitorInfo>())
            {
                // Each overlay gets its monitor's area in device-independent pixels and is keyed
                // by that monitor's serial number.
                DesktopPartitionHandler?.AddPartitionWindows(MonitorArea(monitor), monitor.SerialNumber);
            }
        }

        public void InitializeDesktopPartitionSettings()
        {
            DesktopPartitionHandler?.InitializeDesktopPartitionSettings();
        }

        public bool SetStandardDesktopPartition(string serialNumber, int partitionId)
        {
            // False when there is no handler or the serial number matches no known monitor; the
            // layout is then left unchanged.
            if (DesktopPartitionHandler == null || !MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                return false;
            }
            DesktopPartitionHandler.SetPartition(serialNumber, partitionId, MonitorArea(monitor));
            return true;
        }

        public bool SetStandardDesktopPartitionCommon(string serialNumber, int partitionId)
        {
            if (DesktopPartitionHandler == null || !MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                return false;
            }
            // Same checks as SetStandardDesktopPartition, but the handler's common-partition call
            // is used instead.
            DesktopPartitionHandler.SetCommonPartition(serialNumber, partitionId, MonitorArea(monitor));
            return true;
        }

        public List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom)
        {
            isCustom = false;
            // isCustom is preset so that it has a value when the handler is missing; ToPartitions
            // then turns the null result into null.
            return ToPartitions(DesktopPartitionHandler?.GetPartition(serialNumber, out isCustom));
        }

        public List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom, out ulong ID)
        {
            isCustom = false;
            ID = 0;
            return ToPartitions(DesktopPartitionHandler?.GetPartition(serialNumber, out isCustom, out ID));
        }

        public void SetCustomDesktopPartition(string serialNumber, List<IPartition> partitions, double actualHeight, double actualWidth)
        {
            if (MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                // Each partition is rebuilt as the handler's zone type, with its System.Drawing
                // rectangle copied into a WPF Rect; the actual height and width pass through
                // unchanged.
                DesktopPartitionHandler?.SetCustomPartition(serialNumber, MonitorArea(monitor), partitions.Select(partition => (IZone)new Zone(partition.Index, partition.Row, partition.Column, partition.RowSpan, partition.ColSpan, partition.CategoryID, partition.TileID, partition.PartitionID)
                {
                    Rect = new Rect(partition.Rectangle.X, partition.Rectangle.Y, partition.Rectangle.Width, partition.Rectangle.Height)
                }).ToList(), actualHeight, actualWidth);
            }
        }

        /// <summary>
        /// Applies the saved custom layout of that ID to the monitor.
        /// </summary>
        public void SetCustomDesktopPartition(string serialNumber, ulong ID)
        {
            // Finds the saved layout with that ID. If nothing matches, or there is no handler
            // (GetCustomDesktopPartitions then returns null), partitions stays null and nothing is
            // applied.
            byte[] partitions = GetCustomDesktopPartitions(serialNumber)?.FirstOrDefault(partition => partition.ID == ID)?.Partitions;
            if (partitions != null && MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                DesktopPartitionHandler.SetCustomPartition(serialNumber, MonitorArea(monitor), partitions, ID);
            }
        }

        public void UpdateDesktopPartitionTheme(bool IsLight)
        {
            DesktopPartitionHandler?.UpdateTheme(IsLight);
        }

        public void DisablePartition(string serialNumber)
        {
            DesktopPartitionHandler?.DisablePartition(serialNumber);
        }

        public List<List<IPartition>> GetSupportedStandardDesktopPartitions()
        {
            // Each standard layout is converted with ToPartitions; with no handler the result is
            // an empty list.
            return DesktopPartitionHandler?.GetSupportedStandardDesktopPartitions().Select(ToPartitions).ToList() ?? new List<List<IPartition>>();
        }

        public bool DeleteCustomPartition(string serialNumber, ulong ID)
        {
            return DesktopPartitionHandler?.DeleteCustomPartition(serialNumber, ID) ?? false;
        }

        public List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber)
        {
            // Unlike the standard layouts, this returns null rather than an empty list when there
            // is no handler.
            return DesktopPartitionHandler?.GetCustomDesktopPartitions(serialNumber)?.Select(partition => (ICustomPartition)new CustomPartition { ID = partition.ID, Partitions = partition.Partitions }).ToList();
        }

        public bool IsShiftKeyEnabled()
        {
            return DesktopPartitionHandler?.IsShiftKeyEnabled() ?? false;
        }

        public void SetShiftKeyStatus(bool onOffStatus)
        {
            DesktopPartitionHandler?.SetShiftKeyStatus(onOffStatus);
        }

        public PartitionRectModel RemovePartitionWindows(IntPtr hwnd, out StringBuilder windowtitle, out string partitionUniqueId)
        {
            windowtitle = new StringBuilder();
            partitionUniqueId = string.Empty;
            // The handler fills in the window title and partition id; when there is no handler
            // they keep the empty defaults set above.
            ZoneRectModel zone = DesktopPartitionHandler?.RemovePartitionWindows(hwnd, DisplayUtil.CurrentDPI, out windowtitle, out partitionUniqueId);
            // Copies the handler's four edges into this part's model, or returns null when no
            // partition held the window.
            return zone == null ? null : new PartitionRectModel { Left = zone.Left, Right = zone.Right, Top = zone.Top, Bottom = zone.Bottom };
        }

        public string CheckandGetMonitorSerialNo(int x, int y)
        {
            return DesktopPartitionHandler?.CheckandGetMonitorSerialNo(x, y) ?? string.Empty;
        }

        public void GetDesktopWindowHandlesAndTitles()
        {
            DesktopPartitionHandler?.GetDesktopWindowHandlesAndTitles();
        }

        public bool MoveAppToPartition(string appName, PartitionRectModel rect)
        {
            // The rectangle is copied into the handler's model, and the current DPI is passed
            // along for the move; false when there is no handler.
            return DesktopPartitionHandler?.MoveAppToPartition(appName, new ZoneRectModel { Left = rect.Left, Right = rect.Right, Top = rect.Top, Bottom = rect.Bottom }, DisplayUtil.CurrentDPI) ?? false;
        }

        public void ShowMonitorPreview(string serialNumber)
        {
            if (MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                DesktopPartitionHandler?.ShowMonitorPreview(MonitorArea(monitor));
            }
        }

        /// <summary>
        /// The handler's zones as this part's partitions, each rectangle cut to whole pixels.
        /// </summary>
        private static List<IPartition> ToPartitions(List<IZone> zones)
        {
            // A null zone list gives null. Each rectangle is truncated toward zero, so a zone at X
            // 10.7 with width 99.9 becomes X 10 with width 99.
            return zones?.Select(zone => (IPartition)new Partition
            {
                Index = zone.Index,
                Row = zone.Row,
                Column = zone.Column,
                RowSpan = zone.RowSpan,
                ColSpan = zone.ColSpan,
                CategoryID = zone.CategoryID,
                TileID = zone.TileID,
                PartitionID = zone.PartitionID,
                Rectangle = new System.Drawing.Rectangle((int)zone.Rect.X, (int)zone.Rect.Y, (int)zone.Rect.Width, (int)zone.Rect.Height)
            }).ToList();
        }

        private static Rect MonitorArea(MonitorInfo monitor)
        {
            // The monitor's edges go to GetUnScaledRect, which returns them in device-independent
            // pixels as the handler expects.
            var area = DisplayUtil.GetUnScaledRect(new IXVEVO.DesktopPartition.Interop.Structures.Rect(monitor.Rectangle.Left, monitor.Rectangle.Top, monitor.Rectangle.Right, monitor.Rectangle.Bottom));
            // Edges become an origin and a size: for example, left 1920 and right 3840 give X 1920
            // and width 1920.
            return new Rect(area.left, area.top, area.right - area.left, area.bottom - area.top);
        }
    }
}
