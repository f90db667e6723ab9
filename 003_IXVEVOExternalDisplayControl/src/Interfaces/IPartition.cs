/*
 * The device layer's names of the app's partition contracts (IXVEVO.DisplayCenter.Common.Interfaces),
 * under which IDisplayControls hands partitions in and out.
 */
namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    public interface IPartition : DisplayCenter.Common.Interfaces.IPartition
    {
        /// <summary>
        /// The zone's rectangle, the Rect of the app's contract.
        /// </summary>
        System.Drawing.Rectangle Rectangle { get; }
    }

    public interface ICustomPartition : DisplayCenter.Common.Interfaces.ICustomPartition
    {
    }
}
