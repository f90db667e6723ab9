/*
 * A capture device that Media Foundation lists (MFEnumDeviceSources) for a source type, such as
 * MFExtern.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID for cameras: its activation object,
 * friendly name and symbolic link, and the stream profile chosen for it.
 */
using MediaFoundation;
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.MediaFoundation
{
    public class MFDevice : IDisposable
    {
        public IMFActivate Activator { get; private set; }

        public string Name { get; private set; }

        public string DevicePath { get; private set; }

        public int MediaProfileIndex { get; set; }

        public int Index { get; set; }

        public MFDevice(IMFActivate activator, string name, string devicePath, int index)
        {
            Activator = activator;
            Name = name;
            DevicePath = devicePath;
            Index = index;
        }

        /// <summary>
        /// The devices of the source type; null when Media Foundation cannot list them.
        /// </summary>
        public static MFDevice[] GetDevicesOfCat(Guid FilterCategory)
        {
            try
            {
                if (MFExtern.MFCreateAttributes(out IMFAttributes attributes, 1) != 0
                    || attributes.SetGUID(MFExtern.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, FilterCategory) != 0
                    || MFExtern.MFEnumDeviceSources(attributes, out IntPtr activates, out int count) != 0)
                {
                    return null;
                }
                MFDevice[] devices = new MFDevice[count];
                for (int index = 0; index < count; index++)
                {
                    IMFActivate activate = (IMFActivate)Marshal.GetObjectForIUnknown(Marshal.ReadIntPtr(activates, index * IntPtr.Size));
                    activate.GetAllocatedString(MFExtern.MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME, out string name, out _);
                    activate.GetAllocatedString(MFExtern.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK, out string path, out _);
                    devices[index] = new MFDevice(activate, name, path, index);
                }
                Marshal.FreeCoTaskMem(activates);
                return devices;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            if (Activator != null)
            {
                Marshal.ReleaseComObject(Activator);
                Activator = null;
            }
        }
    }
}
