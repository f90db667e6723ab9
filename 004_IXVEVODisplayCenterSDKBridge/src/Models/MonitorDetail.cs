/*
 * Holds one monitor's details for WPF data binding and derives icon and progress-ring visibility
 * from the friendly name, where the exact value "Integrated" marks the built-in panel. Only
 * TooltipValue, ProgressRingVisibility and RectangleVisibility raise PropertyChanged.
 * UpdateInstance refreshes a bound instance in place from a newer one, so bindings keep pointing
 * at the same object.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;

/// <summary>
/// MonitorDetail stores all information of moniter
/// </summary>
namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class MonitorDetail : INotifyPropertyChanged
    {
        public string SerialNum { get; set; }
        private string userFriendlyName { get; set; }
        public string UserFriendlyName
        {
            get
            {
                return userFriendlyName;
            }
            set
            {
                userFriendlyName = value;
                // The match is case-sensitive and a null name throws: "Integrated" collapses the
                // ring, while "integrated" or any other name shows it. No event is raised for the
                // name itself or for the two image visibilities.
                ProgressRingVisibility = (userFriendlyName.Equals("Integrated")) ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        public int BackLightHours { get; set; }
        public string CapabilityString { get; set; }
        public bool IsInitialized { get; set; }
        public string MonitorScalr { get; set; }
        public Dictionary<int, double> PowerConsumptionCollection { get; set; }
        public bool IsLegacy { get; set; }
        public DeviceEnums.MonitorType MonitorType { get; set; }
        public Rectangle Rect { get; set; }
        public IntPtr MonitorHandle { get; internal set; }
        public string UnSavedPartitionIDDetails { get; set; }
        public string DeviceName { get; set; }
        public object OverlayLighting { get; set; }
        /// <summary>
        /// Writing this property directly skips the change notification that TooltipValue raises.
        /// </summary>
        public string tooltipValue { get; set; }
        public string TooltipValue
        {
            get { return tooltipValue; }


            set
            {
                tooltipValue = value;
                OnPropertyRaised("TooltipValue");
            }
        }

        /// <summary>
        /// Computed on every read and always the opposite of MonitorImageVisibility; both throw
        /// when UserFriendlyName is null.
        /// </summary>
        public Visibility LaptopImageVisibility
        {
            get
            {
                if (!UserFriendlyName.Equals("Integrated"))
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        public Visibility MonitorImageVisibility
        {
            get
            {
                if (!UserFriendlyName.Equals("Integrated"))
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        private Visibility progressRingVisibility { get; set; }
        public Visibility ProgressRingVisibility
        {
            get
            {
                return progressRingVisibility;
            }
            set
            {
                progressRingVisibility = value;
                this.OnPropertyRaised("ProgressRingVisibility");
            }
        }

        /// <summary>
        /// Starts collapsed, whereas progressRingVisibility starts at Visibility's zero value,
        /// Visible, until a name is assigned.
        /// </summary>
        private Visibility rectangleVisibility { get; set; } = Visibility.Collapsed;
        public Visibility RectangleVisibility
        {
            get
            {
                return rectangleVisibility;
            }
            set
            {
                rectangleVisibility = value;
                this.OnPropertyRaised("RectangleVisibility");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyRaised(string propertyname)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }


        /// <summary>
        /// This is a public field, so UpdateInstance does not copy it and each instance keeps its
        /// own dictionary.
        /// </summary>
        public Dictionary<string, string> AutoRestoreCollection = new Dictionary<string, string>();
       
        public void UpdateInstance(MonitorDetail newMonitor)
        {
            if (newMonitor == null)
            {
                return;
            }

            // GetProperties returns public properties only, so the private backing properties and
            // the field above are skipped, and CanWrite skips the two image visibilities. Setters
            // run normally and raise their events. Reference values such as
            // PowerConsumptionCollection become shared with newMonitor, and a null
            // UserFriendlyName on newMonitor throws partway through the copy.
            var properties = typeof(MonitorDetail).GetProperties();
            foreach (var property in properties)
            {
                if (property.CanWrite)
                {
                    var propValue = property.GetValue(newMonitor);
                    property.SetValue(this, propValue);
                }
            }

        }
    }
}
