/*
 * The desktop partition (DesktopPartitionHandler) as part 003's DisplayControls drives it: saved
 * standard and custom layouts per monitor serial number, their previews and overlay windows on a
 * monitor's area, the drag-and-drop of windows into zones and the restore of saved applications.
 */
using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DesktopPartition.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using static IXVEVO.DesktopPartition.Interop.EventHooks;

namespace IXVEVO.ExternalDisplayControl.DesktopPartition.Interfaces
{
    public interface IDesktopPartitionHandler
    {
        event DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// Write-only: there is no getter, so callers that need the DPI pass it again to
        /// RemovePartitionWindows and MoveAppToPartition, which each take one as a parameter.
        /// </summary>
        int CurrentDPI { set; }

        void InitializeDesktopPartitionSettings();

        bool IsShiftKeyEnabled();

        void SetShiftKeyStatus(bool onOffStatus);

        /// <summary>
        /// Takes the drawn size as height then width, the reverse of the width-then-height order
        /// that CustomPartitionControl writes into a layout's bytes, so arguments must not be
        /// swapped.
        /// </summary>
        bool SetCustomPartition(string serialNumber, Rect rect, List<IPartition> partitions, double actualHeight, double actualWidth);

        /// <summary>
        /// Takes a layout already in bytes together with its ID, such as the ID and Partitions of
        /// an ICustomPartition.
        /// </summary>
        bool SetCustomPartition(string serialNumber, Rect rect, byte[] partitions, ulong ID);

        void SetPartition(string serialNumber, int partitionId, Rect rect);

        void SetCommonPartition(string serialNumber, int partitionId, Rect rect);

        void AddPartitionWindows(Rect rect, string serialNumber);

        /// <summary>
        /// Besides the zone it returns, it hands back the window's title and a zone id through out
        /// parameters.
        /// </summary>
        PartitionRectModel RemovePartitionWindows(IntPtr hwnd, int currentDpi, out StringBuilder windowtitle, out string partitionUniqueId);

        string CheckandGetMonitorSerialNo(int x, int y);

        void GetDesktopWindowHandlesAndTitles();

        bool MoveAppToPartition(string appName, PartitionRectModel rect, int currentDpi);

        List<List<IPartition>> GetSupportedStandardDesktopPartitions();

        List<IPartition> GetPartition(string serialNumber, out bool custom);

        /// <summary>
        /// Like the overload above, but also returns the layout's ID, the value
        /// DeleteCustomPartition takes.
        /// </summary>
        List<IPartition> GetPartition(string serialNumber, out bool custom, out ulong ID);

        void DisablePartition(string serialNumber);

        void UpdateTheme(bool IsLight);

        bool DeleteCustomPartition(string serialNumber, ulong ID);

        List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber);

        void ShowMonitorPreview(Rect rect);

        void DeInitialize();
    }
}
