/*
 * Creates an invisible native window on construction, registers its handle for USB and monitor
 * device notifications, and then logs each message the window receives, raises WndProcCalled with
 * it and passes it on to default processing.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace IXVEVO.ExternalDisplayControl
{
    /// <summary>
    /// The event window is used to receive windows messages.
    /// These messages tell us when new monitors has been connected or disconnected.
    /// see https://msdn.microsoft.com/en-us/library/windows/desktop/ff551040(v=vs.85).aspx
    /// </summary>
    public sealed class EventWindow : NativeWindow
    {
        private System.Windows.Forms.CreateParams _parameters;

        private IntPtr _windowHandle;

        private ILogger _logger;

        /// <summary>
        /// Event to notify when WndProc has been called storing the result
        /// </summary>
        public event EventHandler<Message> WndProcCalled;

        /// <summary>
        /// Initializes a new instance of the EventWindow class.
        /// </summary>
        public EventWindow()
        {
            // Set before the window is created because WndProc logs through it, and messages can
            // arrive while the handle is being created.
            _logger = CreatorFactory.loggerInstance;
            CreateWindow("HiddenEventWindow");
            // The handle exists only after CreateWindow, and both registrations need it.
            _windowHandle = this.Handle;
            // Register for USB and monitor change notifications:           
            DeviceNotification.RegisterUSBDeviceNotification(_windowHandle);
            DeviceNotification.RegisterMonitorDeviceNotification(_windowHandle);
        }

        /// <summary>
        /// Overrider WndProc to intercept windows messages
        /// </summary>
        /// <param name="m">The m.</param>
        protected override void WndProc(ref Message m)
        {
            _logger.WriteLog(EventLevel.Informational, string.Format("Window message received {0}", m));
            // Message is a struct, so listeners get a copy and cannot change the message that goes
            // on to default processing.
            WndProcCalled?.Invoke(this, m);
            base.WndProc(ref m);
        }

        private void CreateWindow(string windowTitle)
        {
            // Only the caption is set, so no visible style is applied and the window stays hidden.
            _parameters = new System.Windows.Forms.CreateParams { Caption = windowTitle };
            this.CreateHandle(_parameters);
        }
    }
}
