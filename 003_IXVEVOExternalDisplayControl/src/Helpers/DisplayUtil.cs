/*
 * Converts rectangles and points between scaled pixels and 96-DPI units, using one static
 * CurrentDPI value. SetDPIofPrimaryMonitor sets that value from the primary monitor. The class
 * also reads the active display topology. Every conversion reads CurrentDPI at call time, so
 * whatever value was last stored decides the result for all callers.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Structures;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace IXVEVO.ExternalDisplayControl.Helpers
{
    using IXVEVO.DesktopPartition.Interop.Structures;

    class DisplayUtil
    {
        internal static Rect GetUnScaledRect(Rect workArea)
        {
            // Multiplying before dividing keeps precision, and the result then truncates toward
            // zero: at 120 DPI a left of 250 becomes 250*96/120 = 200. CurrentDPI must be nonzero,
            // or the division throws.
            int returnLeft = workArea.left * 96 / CurrentDPI;
            int returnRight = workArea.right * 96 / CurrentDPI;
            int returnTop = workArea.top * 96 / CurrentDPI;
            int returnButtom = workArea.bottom * 96 / CurrentDPI;

            return new Rect(returnLeft, returnTop, returnRight, returnButtom);
        }
        internal static Point GetUnScaledPoint(Point pt)
        {            
            int returnX = pt.x * 96 / CurrentDPI;
            int returnY = pt.y * 96 / CurrentDPI;
            return new Point(returnX, returnY);
        }

        internal static Rect GetScaledRect(Rect workArea)
        {
            // This is the inverse of GetUnScaledRect and also truncates, so a round trip can lose
            // a pixel: at 144 DPI, 151 unscales to 100 and scales back to 150.
            int returnLeft = workArea.left * CurrentDPI / 96;
            int returnRight = workArea.right * CurrentDPI / 96;
            int returnTop = workArea.top * CurrentDPI / 96;
            int returnButtom = workArea.bottom * CurrentDPI / 96;

            return new Rect(returnLeft, returnTop, returnRight, returnButtom);
        }

        /// <summary>
        /// The parameters come in left, right, top, bottom order, while Rect is built as left, top,
        /// right, bottom.
        /// </summary>
        internal static Rect GetScaledRect(int left, int right, int top, int bottom)
        {
            int returnLeft = left * CurrentDPI / 96;
            int returnRight = right * CurrentDPI / 96;
            int returnTop = top * CurrentDPI / 96;
            int returnButtom = bottom * CurrentDPI / 96;

            return new Rect(returnLeft, returnTop, returnRight, returnButtom);
        }


        /// <summary>
        /// Starts at 96, so every conversion returns its input unchanged until a monitor's DPI has
        /// been read.
        /// </summary>
        public static int CurrentDPI { get; set; } = 96;

        /// <summary>
        /// Set DPI of primary monitor
        /// </summary>
        /// <param name="handleToPrimary">display handle</param>
        internal static void SetDPIofPrimaryMonitor(IntPtr handleToPrimary)
        {
            try
            {
                uint dpiX;
                uint dpiY;

                // Only the horizontal effective DPI is kept. If an exception is thrown, it is
                // swallowed and CurrentDPI keeps its previous value.
                WinApi.GetDpiForMonitor(handleToPrimary, MonitorDPIType.MdtEffectiveDpi, out dpiX, out dpiY);
                CurrentDPI = (int)dpiX;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns the topology of the active configuration as reported by QueryDisplayConfig. If
        /// the buffer-size query does not return 0, it returns DisplayConfigTopologyId.Zero
        /// instead.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public static DisplayConfigTopologyId GetDisplayMode()
        {
            // Get the current display config mode
            DisplayConfigTopologyId currentTopologyId = DisplayConfigTopologyId.Zero;

            uint numOfPathElements;
            uint numOfModeElements;
            var rc = WinApi.GetDisplayConfigBufferSizes(
                QueryDeviceConfigFlags.QdcDatabaseCurrent, out numOfPathElements,
                out numOfModeElements);
            while (rc == (uint)0)
            {
                // Create the arrays for the path and mode info
                DisplayConfigPathInfo[] pathInfoArray = new DisplayConfigPathInfo[(int)numOfPathElements];
                DisplayConfigModeInfo[] modeInfoArray = new DisplayConfigModeInfo[(int)numOfModeElements];

                int pathElementSize = Marshal.SizeOf<DisplayConfigPathInfo>(default(DisplayConfigPathInfo));
                int modeElementSize = Marshal.SizeOf<DisplayConfigModeInfo>(default(DisplayConfigModeInfo));

                // Query for the display config
                var queryRc = WinApi.QueryDisplayConfig(
                    QueryDeviceConfigFlags.QdcDatabaseCurrent,
                    ref numOfPathElements,
                    pathInfoArray,
                    ref numOfModeElements,
                    modeInfoArray, out currentTopologyId);
                if (queryRc == 0)
                {
                    break;
                }

                currentTopologyId = DisplayConfigTopologyId.Zero;
                if (queryRc != 122)
                {
                    break;
                }

                // The configuration changed between the two queries; get the new sizes and retry
                rc = WinApi.GetDisplayConfigBufferSizes(
                    QueryDeviceConfigFlags.QdcDatabaseCurrent, out numOfPathElements,
                    out numOfModeElements);
            }

            return currentTopologyId;
        }
    }
}
