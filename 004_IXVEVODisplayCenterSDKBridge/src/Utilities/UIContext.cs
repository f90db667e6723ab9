/*
 * Declares callback delegate types for drag-drop, device connection, display-mode and OSD value
 * changes. The last three each come in two forms: one using the common enums and a "Service" form
 * using the ExternalDisplayControl enumerations. DragDropEventArgs carries a window handle and two
 * coordinates that are fixed at construction.
 */
using System;
using System.Collections.Generic;
using IXVEVO.DisplayCenter. Common.Enums;
using System.Windows;

namespace IXVEVO.DisplayCenter.SDKBridge.Utilities
{
    /// <summary>
    /// Holds only nested delegate types, so an instance has no state and callers name the delegates
    /// through the class.
    /// </summary>
    public class EventHandlers
    {
        public EventHandlers() { }

        #region Delegates & Events

        //DragDropEvent
        public delegate void DragDropEventDelegate(DragDropEventArgs e);

        public delegate void DeviceChangedHandler(DeviceEnums.DeviceType deviceType, DeviceEnums.ConnectionStatus connectionStatus);
        /// <summary>
        /// Same shape as DeviceChangedHandler but with the ExternalDisplayControl enum types, so
        /// handlers of the two types cannot be swapped for each other.
        /// </summary>
        public delegate void DeviceChangedHandlerService( IXVEVO.ExternalDisplayControl.Enumerations.DeviceType deviceType, IXVEVO. ExternalDisplayControl.Enumerations.ConnectionStatus connectionStatus);

        public delegate void DisplayModeChangedHandler(ChangeEventType changeEventType);
        public delegate void DisplayModeChangedHandlerService(IXVEVO.ExternalDisplayControl.Enumerations.ChangeEventType changeEventType);

        public delegate void OSDValueChangedHandler(List<VcpFunction> functions);
        public delegate void OSDValueChangedHandlerService(List<IXVEVO.ExternalDisplayControl.Enumerations.VCPMasterFunction> functions);
        #endregion
    }

    /// <summary>
    /// ?Drag Drop??¨¦¨°a?Event Args
    /// </summary>
    public class DragDropEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DragDropEventArgs(IntPtr hwnd, int x, int y)
        {
            // The properties have private setters, so these values cannot change after
            // construction.
            this.HWND = hwnd;
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Form???¨¦HWND
        /// </summary>
        public IntPtr HWND { get; private set; }

        /// <summary>
        /// ?¡Â¨¦?¡¤¡Â?¡ã¡Â¨¦?¨¦X
        /// </summary>
        public int X { get; private set; }

        /// <summary>
        /// ?¡Â¨¦?¡¤¡Â?¡ã¡Â¨¦?¨¦Y
        /// </summary>
        public int Y { get; private set; }
    }
}
