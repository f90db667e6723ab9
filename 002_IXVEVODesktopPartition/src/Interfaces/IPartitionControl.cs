/*
 * A control that draws one layout's zones: it turns the layout into bytes and back, places the
 * zones on a rectangle and highlights the zone under the cursor. PartitionControl draws the
 * built-in layouts, CustomPartitionControl the custom ones.
 */
using System.Collections.Generic;
using System.Windows;

namespace IXVEVO.DesktopPartition.Interfaces
{
    internal interface IPartitionControl
    {
        ulong ID { get; set; }
        bool IsCustom { get; }
        List<IPartition> Partitions { get; set; }
        byte[] Serialize();
        void Deserialize(byte[] bytes);
        void SetPartitionCoordinates(Rect rect);
        void SelectPartition(int index, bool select);
        void Clear();
    }
}
