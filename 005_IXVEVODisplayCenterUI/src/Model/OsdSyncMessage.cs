/*
 * Message carrying a map from VCP feature to its on-screen-display value.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System.Collections.Generic;

namespace IXVEVO.DisplayCenter.UI.Model
{
    internal class OsdSyncMessage
    {
        public Dictionary<VcpFunction, int> OsdValueCollection { get; set; }
    }
}
