/*
 * Tracks the last ergonomics tutorial page plus visited pages and tooltips; both lists start
 * empty, so callers can add without null checks.
 */
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using System.Collections.Generic;

namespace IXVEVO.DisplayCenter.UI.Model
{
    internal class VisitedPageModel
    {
        public ErgonomicsTutorialPages LastVisitedPage { get; set; }

        public List<ErgonomicsTutorialPages> VisitedPagesList { get; set; } = new List<ErgonomicsTutorialPages>();

        public List<ErgonomicsToolTips> VisitedToolTipList { get; set; } = new List<ErgonomicsToolTips>();
    }
}
