/*
 * The desktop partition members of IDisplayControls. DisplayControls hands them to the desktop
 * partition handler (part 002), with the chosen monitor's work area in device-independent pixels
 * where the handler places a preview or overlay, and the current DPI where it moves a window.
 * Without a handler the calls do nothing and report nothing found.
 */
using IXVEVO.ExternalDisplayControl.DesktopPartition.Interfaces;
using IXVEVO.ExternalDisplayControl.Helpers;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Model.DesktopPartition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using static IXVEVO.ExternalDisplayControl.Interops.EventHooks;

namespace IXVEVO.ExternalDisplayControl
{
    public partial class DisplayControls
    {
        public IDesktopPartitionHandler DesktopPartitionHandler { get; set; }

        public event DragDropEventDelegate OnWindowDropped
        {
            add { if (DesktopPartitionHandler != null) DesktopPartitionHandler.OnWindowDropped += value; }
            remove { if (DesktopPartitionHandler != null) DesktopPartitionHandler.OnWindowDropped -= value; }
        }

        /// <summary>
        /// Puts an overlay window on each known monitor for the drag-and-drop of windows.
        /// </summary>
        public void InitializeDesktopPartition()
        {
            foreach (MonitorInfo monitor in MonitorHelperInstance.MonitorListDetails ?? new List<MonitorInfo>())
            {
                DesktopPartitionHandler?.AddPartitionWindows(MonitorArea(monitor), monitor.SerialNumber);
            }
        }

        public void InitializeDesktopPartitionSettings()
        {
            DesktopPartitionHandler?.InitializeDesktopPartitionSettings();
        }

        public bool SetStandardDesktopPartition(string serialNumber, int partitionId)
        {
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
            DesktopPartitionHandler.SetCommonPartition(serialNumber, partitionId, MonitorArea(monitor));
            return true;
        }

        public List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom)
        {
            isCustom = false;
            return DesktopPartitionHandler?.GetPartition(serialNumber, out isCustom);
        }

        public List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom, out ulong ID)
        {
            isCustom = false;
            ID = 0;
            return DesktopPartitionHandler?.GetPartition(serialNumber, out isCustom, out ID);
        }

        public void SetCustomDesktopPartition(string serialNumber, List<IPartition> partitions, double actualHeight, double actualWidth)
        {
            if (MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                DesktopPartitionHandler?.SetCustomPartition(serialNumber, MonitorArea(monitor), partitions, actualHeight, actualWidth);
            }
        }

        /// <summary>
        /// Applies the saved custom layout of that ID to the monitor.
        /// </summary>
        public void SetCustomDesktopPartition(string serialNumber, ulong ID)
        {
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
            return DesktopPartitionHandler?.GetSupportedStandardDesktopPartitions() ?? new List<List<IPartition>>();
        }

        public bool DeleteCustomPartition(string serialNumber, ulong ID)
        {
            return DesktopPartitionHandler?.DeleteCustomPartition(serialNumber, ID) ?? false;
        }

        public List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber)
        {
            return DesktopPartitionHandler?.GetCustomDesktopPartitions(serialNumber);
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
            return DesktopPartitionHandler?.RemovePartitionWindows(hwnd, DisplayUtil.CurrentDPI, out windowtitle, out partitionUniqueId);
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
            return DesktopPartitionHandler?.MoveAppToPartition(appName, rect, DisplayUtil.CurrentDPI) ?? false;
        }

        public void ShowMonitorPreview(string serialNumber)
        {
            if (MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor))
            {
                DesktopPartitionHandler?.ShowMonitorPreview(MonitorArea(monitor));
            }
        }

        private static Rect MonitorArea(MonitorInfo monitor)
        {
            var area = DisplayUtil.GetUnScaledRect(new IXVEVO.DesktopPartition.Interop.Structures.Rect(monitor.Rectangle.Left, monitor.Rectangle.Top, monitor.Rectangle.Right, monitor.Rectangle.Bottom));
            return new Rect(area.left, area.top, area.right - area.left, area.bottom - area.top);
        }
    }
}
