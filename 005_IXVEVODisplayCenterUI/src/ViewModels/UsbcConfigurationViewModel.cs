/*
 * Shows a USB-C mode selector for one monitor only while its active input is one of four USB-C
 * inputs. At construction it reads the input and, for those inputs, also reads the current USB-C
 * mode and the list of modes the monitor offers. Choosing a mode writes it to the monitor and
 * keeps it only if the write succeeds. After StartOSDSync, a mode change reported by the monitor
 * is read back into the field and announced without going through the setter.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;


namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class UsbcConfigurationViewModel : ViewModelBase
    {
        private readonly OSDNotificationHelper notificationHelper;
        private readonly ILogger _logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// Starts collapsed, so the card stays hidden if reading the input throws.
        /// </summary>
        private Visibility cardVisibility = Visibility.Collapsed;
        private SubVcpFunction selectedConfiguration;
        private ObservableCollection<SubVcpFunction> supportedValues;

        public Visibility CardVisibility
        {
            get
            {
                return cardVisibility;
            }
            set
            {
                cardVisibility = value;
                OnPropertyRaised(nameof(CardVisibility));
            }
        }
        public SubVcpFunction SelectedConfiguration
        {
            get
            {
                return selectedConfiguration;
            }
            set
            {
                // Re-selecting the current mode and (SubVcpFunction)(-1) are ignored; a write that
                // fails or throws leaves the old mode in place and raises no notification.
                if (value != selectedConfiguration && value != (SubVcpFunction)(-1))
                {
                    if (SetUsbcConfigurationValue(value))
                    {
                        selectedConfiguration = value;
                        OnPropertyRaised(nameof(SelectedConfiguration));
                    }

                }
            }
        }

        public ObservableCollection<SubVcpFunction> SupportedValues
        {
            get
            {
                return supportedValues;
            }
            set
            {
                supportedValues = value;
                OnPropertyRaised(nameof(SupportedValues));
            }
        }

        public UsbcConfigurationViewModel(IDisplayHandler displayHandler, ILogger logger, MonitorDetail monitorDetail, OSDNotificationHelper oSDNotification)
        {
            _displayHandler = displayHandler;
            _logger = logger;
            _monitorDetail = monitorDetail;
            notificationHelper = oSDNotification;
            ControlVisibility();

        }
        private void ControlVisibility()
        {
            // Input values that count as USB-C; any other active input hides the card and skips
            // reading the mode and supported values.
            List<SubVcpFunction> usbc = new List<SubVcpFunction>
            {
                SubVcpFunction.InputDisplayPortCUSBC,
                SubVcpFunction.InputDisplayPortHUSBC,
                SubVcpFunction.InputUsbCDp1,
                SubVcpFunction.InputUsbCDp2
            };
            try
            {
                _logger?.WriteLog(EventLevel.Informational, "Inside USBCConfigurationViewModel : ControlVisibility");
                SubVcpFunction input = default;
                _displayHandler.GetInputSelect(_monitorDetail.SerialNum, out input);
                if (usbc.Contains(input))
                {
                    CardVisibility = Visibility.Visible;
                    // Both reads go straight into the fields without a change notification, so
                    // bindings see the values only when they read the properties.
                    _displayHandler.GetUSBCConfiguration(_monitorDetail.SerialNum, out selectedConfiguration);
                    supportedValues = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.USBCConfiguration);
                }
                else
                {
                    CardVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }

        }

        private bool SetUsbcConfigurationValue(SubVcpFunction usbcConfig)
        {
            bool result = false;
            try
            {
                // Any exception is logged and reported as false, so the setter keeps the previous
                // mode.
                result = _displayHandler.SetUSBCConfiguration(_monitorDetail.SerialNum, usbcConfig);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
            return result;
        }

        public async override Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.USBCConfiguration, usbcConfigurationChanged);
        }

        /// <summary>
        /// Reading into the field instead of using the setter keeps a change made on the monitor
        /// from being written back to it.
        /// </summary>
        private void usbcConfigurationChanged(VcpFunction function)
        {
            _logger?.WriteLog(EventLevel.Informational, "Inside USBCConfigurationViewModel : usbcConfigurationChanged");
            // Dispatcher.CurrentDispatcher belongs to the thread running this callback, so Invoke
            // runs the read and the notification synchronously on that same thread.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                _displayHandler.GetUSBCConfiguration(_monitorDetail.SerialNum, out selectedConfiguration);
                OnPropertyRaised(nameof(SelectedConfiguration));
            });

        }
    }
}
