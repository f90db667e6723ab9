/*
 * Stand-in for the monitor's camera (hardware), taken when the setting IXVEVO_MONITOR_DEVICE is
 * "simulated": the usual UVC image properties with their ranges and defaults, the AI features as
 * switches, and grey preview frames as bright as the brightness property.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera;
using IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.Stubs.SimulatedCamera
{
    public class SimulatedCameraDevice : ICameraDevice
    {
        public const string Name = "IXVEVO Simulated Camera";
        public const string DevicePath = @"\\?\usb#vid_03f0&pid_0a4b&mi_00#7&1a2b3c4d&0&0000#{e5323777-f976-4f5b-9b55-b94699c46e44}\global";

        public static SimulatedCameraDevice Instance { get; } = new SimulatedCameraDevice();

        // Property => minimum, maximum, step, default, current value, flags.
        private readonly Dictionary<string, int[]> properties = new Dictionary<string, int[]>
        {
            { VideoProcAmpProperty.VideoProcAmp_Brightness.ToString(), new[] { 0, 255, 1, 128, 128, 2 } },
            { VideoProcAmpProperty.VideoProcAmp_Contrast.ToString(), new[] { 0, 100, 1, 50, 50, 2 } },
            { VideoProcAmpProperty.VideoProcAmp_Saturation.ToString(), new[] { 0, 100, 1, 64, 64, 2 } },
            { VideoProcAmpProperty.VideoProcAmp_WhiteBalance.ToString(), new[] { 2800, 6500, 10, 4600, 4600, 1 } },
            { VideoProcAmpProperty.VideoProcAmp_BacklightCompensation.ToString(), new[] { 0, 2, 1, 1, 1, 2 } },
            { CameraControlProperty.CameraControl_Pan.ToString(), new[] { -10, 10, 1, 0, 0, 2 } },
            { CameraControlProperty.CameraControl_Tilt.ToString(), new[] { -10, 10, 1, 0, 0, 2 } },
            { CameraControlProperty.CameraControl_Zoom.ToString(), new[] { 100, 400, 1, 100, 100, 2 } }
        };

        private readonly Dictionary<CameraAIFeature, bool> features = Enum.GetValues(typeof(CameraAIFeature)).Cast<CameraAIFeature>().ToDictionary(feature => feature, feature => false);

        private int[] Property(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty)
        {
            properties.TryGetValue(videoProcAmpProperty?.ToString() ?? cameraControlProperty?.ToString() ?? string.Empty, out int[] property);
            return property;
        }

        public bool GetRange(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out int minimum, out int maximum, out int steppingDelta, out int defaultValue)
        {
            int[] property = Property(videoProcAmpProperty, cameraControlProperty) ?? new int[6];
            minimum = property[0];
            maximum = property[1];
            steppingDelta = property[2];
            defaultValue = property[3];
            return Property(videoProcAmpProperty, cameraControlProperty) != null;
        }

        public bool Get(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out int value, out int flags)
        {
            int[] property = Property(videoProcAmpProperty, cameraControlProperty) ?? new int[6];
            value = property[4];
            flags = property[5];
            return Property(videoProcAmpProperty, cameraControlProperty) != null;
        }

        public bool Set(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, int value, int flags)
        {
            int[] property = Property(videoProcAmpProperty, cameraControlProperty);
            if (property == null || value < property[0] || value > property[1])
            {
                return false;
            }
            property[4] = value;
            property[5] = flags;
            return true;
        }

        public bool GetFeature(CameraAIFeature feature, out bool status)
        {
            return features.TryGetValue(feature, out status);
        }

        public bool SetFeature(CameraAIFeature feature, bool status)
        {
            features[feature] = status;
            return true;
        }

        /// <summary>
        /// A real camera's frame shows what it sees. Here every frame is 64×36 pixels of four bytes
        /// each, so 9216 bytes. Every pixel's fourth byte is 255 and the other three hold the
        /// current brightness value, for example 128 at the default. No other property changes the
        /// frame.
        /// </summary>
        public bool ReadFrame(out int width, out int height, out byte[] pixels)
        {
            width = 64;
            height = 36;
            byte level = (byte)properties[VideoProcAmpProperty.VideoProcAmp_Brightness.ToString()][4];
            pixels = Enumerable.Range(0, width * height * 4).Select(index => index % 4 == 3 ? (byte)255 : level).ToArray();
            return true;
        }

        public void Dispose()
        {
        }
    }
}
