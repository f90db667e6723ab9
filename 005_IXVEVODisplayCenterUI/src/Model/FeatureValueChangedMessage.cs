/*
 * Message pairing a VCP feature with its new integer value.
 */
using IXVEVO.DisplayCenter.Common.Enums;
namespace IXVEVO.DisplayCenter.UI.Model
{
    public class FeatureValueChangedMessage
    {
        public VcpFunction Feature { get; set; }

        public int Value { get; set; }
    }
}
