/*
 * Provides placement callbacks that position a popup relative to its target, in the target's
 * coordinates with its top-left at (0,0). Each method returns a single placement with no primary
 * axis, shifted by the caller's offset. The variants differ only in whether the popup goes above
 * or below the target and whether it is centred or right-aligned.
 */
namespace IXVEVO.DisplayCenter.UI.Helpers
{
    using System.Windows;
    using System.Windows.Controls.Primitives;

    internal class ToolTipPositioning
    {
        internal static CustomPopupPlacement[] PositionTooltip(Size popupSize, Size targetSize, Point offset)
        {
            // Places the popup below the target, centred. With a 100×20 target, a 60-wide popup
            // and offset (0,4): x = (100 - 60) / 2 = 20 and y = 20 + 4 = 24.
            double tooltipYVal = targetSize.Height + offset.Y;
            double tooltipXVal = (targetSize.Width - popupSize.Width) / 2;
            tooltipXVal = tooltipXVal + offset.X;
            return new CustomPopupPlacement[1]
            {
                new CustomPopupPlacement(new Point(tooltipXVal, tooltipYVal), PopupPrimaryAxis.None)
            };
        }

        internal static CustomPopupPlacement[] PositionTooltipTop(Size popupSize, Size targetSize, Point offset)
        {
            // Places the popup above the target. y = -popup height puts the popup's bottom edge on
            // the target's top edge before the offset is added.
            double tooltipYVal = -popupSize.Height + offset.Y;
            double tooltipXVal = (targetSize.Width - popupSize.Width) / 2;
            tooltipXVal = tooltipXVal + offset.X;
            return new CustomPopupPlacement[1]
            {
                new CustomPopupPlacement(new Point(tooltipXVal, tooltipYVal), PopupPrimaryAxis.None)
            };
        }

        internal static CustomPopupPlacement[] PositionPopUp(Size popupSize, Size targetSize, Point offset)
        {
            double tooltipYVal = targetSize.Height + offset.Y;
            // Right-aligns the popup with the target. A 60-wide popup under a 100-wide target
            // gives x = 40.
            double tooltipXVal = targetSize.Width - popupSize.Width;
            tooltipXVal = tooltipXVal + offset.X;
            return new CustomPopupPlacement[1]
            {
                new CustomPopupPlacement(new Point(tooltipXVal, tooltipYVal), PopupPrimaryAxis.None)
            };
        }

        internal static CustomPopupPlacement[] PositionHoverToolTip(Size popupSize, Size targetSize, Point offset)
        {
            // Moves up by the target's own height rather than the popup's, so a popup taller than
            // the target overlaps it.
            double tooltipYVal = -targetSize.Height + offset.Y;
            double tooltipXVal = (targetSize.Width - popupSize.Width) / 2;
            tooltipXVal = tooltipXVal + offset.X;
            return new CustomPopupPlacement[1]
            {
                new CustomPopupPlacement(new Point(tooltipXVal, tooltipYVal), PopupPrimaryAxis.None)
            };
        }
    }
}
