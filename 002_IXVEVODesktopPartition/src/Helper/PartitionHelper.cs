/*
 * State that the desktop partition shares across the process: the DPI that a dropped window's
 * zone is scaled with, and the logger of the last DesktopPartitionHandler built.
 */
using IXVEVO.ExternalControl.Log;

namespace IXVEVO.ExternalDisplayControl.DesktopPartition
{
    internal sealed class PartitionHelper
    {
        internal static PartitionHelper Instance { get; } = new PartitionHelper();

        private PartitionHelper()
        {
        }

        /// <summary>
        /// 96 until DesktopPartitionHandler.CurrentDPI is set, which leaves the zones unscaled.
        /// </summary>
        internal int CurrentDpi { get; set; } = 96;

        internal ILogger Logger { get; set; }
    }
}
