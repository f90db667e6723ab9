/*
 * Message payload naming the menu tab a panel switch should show.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    public class PanelSwitchMessageModel
    {
        public MenuTab Targettab { get; set; }
    }

}
