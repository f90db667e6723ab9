using System;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// The zone of a layout tile that the mouse entered or left.
    /// </summary>
    public class PartitionEventArgs : EventArgs
    {
        public PartitionEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>
    /// Whether a layout tile is now selected.
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(bool selected)
        {
            Selected = selected;
        }

        public bool Selected { get; }
    }
}
