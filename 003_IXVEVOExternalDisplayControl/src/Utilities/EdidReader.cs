/*
 * Reads a monitor's EDID from Windows (WMI WmiMonitorDescriptorMethods, by the monitor's instance
 * name) and takes resolutions from it: the detailed timings of the base block, and the preferred
 * timing of a DisplayID extension block, which monitors above 4K carry because the base block's
 * timing fields are too small for them.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Model;
using System;
using System.Collections.Generic;
using System.Management;

namespace IXVEVO.ExternalDisplayControl.Utilities
{
    public class EdidReader
    {
        private const int BlockLength = 128;
        private const byte DisplayIdExtensionTag = 0x70;
        private const byte DisplayIdTypeOneTiming = 0x03;
        private const byte DisplayIdTypeSevenTiming = 0x22;
        private const int DisplayIdTimingLength = 20;

        private readonly ILogger _logger;

        public EdidReader(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The detailed timing descriptors of the base block, in the order the EDID lists them, so
        /// the first one is the preferred timing; null when the EDID cannot be read.
        /// </summary>
        public List<DetailedTiming> ReadDetailedTimeList(string uid)
        {
            byte[] baseBlock = ReadBlock(uid, 0);
            return baseBlock == null ? null : ParseDetailedTimeList(baseBlock);
        }

        /// <summary>
        /// The preferred timing of the DisplayID extension as "WIDTHXHEIGHT", for example
        /// "5120X2160"; empty when there is none.
        /// </summary>
        public string ReadPrefResolution4kMnitors(string uid)
        {
            byte[] baseBlock = ReadBlock(uid, 0);
            int extensionCount = baseBlock == null ? 0 : baseBlock[126];
            for (byte blockId = 1; blockId <= extensionCount; blockId++)
            {
                string resolution = ParseDisplayIdPreferredResolution(ReadBlock(uid, blockId));
                if (resolution != string.Empty)
                {
                    return resolution;
                }
            }
            return string.Empty;
        }

        internal static List<DetailedTiming> ParseDetailedTimeList(byte[] baseBlock)
        {
            var timings = new List<DetailedTiming>();
            for (int offset = 54; offset <= 108; offset += 18)
            {
                // A descriptor with a zero pixel clock is a display descriptor, not a timing.
                if (baseBlock[offset] == 0 && baseBlock[offset + 1] == 0)
                    continue;
                timings.Add(new DetailedTiming
                {
                    Haddr = baseBlock[offset + 2] | ((baseBlock[offset + 4] & 0xF0) << 4),
                    Vaddr = baseBlock[offset + 5] | ((baseBlock[offset + 7] & 0xF0) << 4)
                });
            }
            return timings;
        }

        internal static string ParseDisplayIdPreferredResolution(byte[] block)
        {
            if (block == null || block[0] != DisplayIdExtensionTag)
                return string.Empty;
            // The DisplayID section starts at byte 1 (version, length, product type, extension
            // count); its data blocks follow, each a tag, a revision, a payload length and the
            // payload.
            int end = Math.Min(BlockLength - 1, 5 + block[2]);
            for (int offset = 5; offset + 3 <= end; offset += 3 + block[offset + 2])
            {
                byte tag = block[offset];
                int length = block[offset + 2];
                if (tag != DisplayIdTypeOneTiming && tag != DisplayIdTypeSevenTiming)
                    continue;
                for (int timing = offset + 3; timing + DisplayIdTimingLength <= Math.Min(offset + 3 + length, end); timing += DisplayIdTimingLength)
                {
                    // Bit 7 of the options byte marks the preferred timing; sizes are stored less one.
                    if ((block[timing + 3] & 0x80) != 0)
                    {
                        int width = (block[timing + 4] | (block[timing + 5] << 8)) + 1;
                        int height = (block[timing + 12] | (block[timing + 13] << 8)) + 1;
                        return $"{width}X{height}";
                    }
                }
            }
            return string.Empty;
        }

        private byte[] ReadBlock(string uid, byte blockId)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(@"root\wmi", "SELECT * FROM WmiMonitorDescriptorMethods"))
                {
                    foreach (ManagementObject monitor in searcher.Get())
                    {
                        if (!string.Equals(monitor["InstanceName"] as string, uid, StringComparison.OrdinalIgnoreCase))
                            continue;
                        ManagementBaseObject parameters = monitor.GetMethodParameters("WmiGetMonitorRawEEdidV1Block");
                        parameters["BlockId"] = blockId;
                        ManagementBaseObject result = monitor.InvokeMethod("WmiGetMonitorRawEEdidV1Block", parameters, null);
                        return result["BlockContent"] as byte[];
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
            return null;
        }
    }
}
