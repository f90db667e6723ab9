/*
 * Message object carrying which ergonomics tooltip is concerned.
 */
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;

namespace IXVEVO.DisplayCenter.UI.Model
{
    public class ErgonomicToolTipMessageModel
    {
        public ErgonomicsToolTips ErgonomicToolTip { get; set; }
    }
}
