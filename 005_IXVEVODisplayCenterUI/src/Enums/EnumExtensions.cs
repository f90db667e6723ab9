/*
 * Steps a ColorBlindImage value forward or back through the enum's values in ascending numeric
 * order, wrapping around at both ends.
 */
using System;

namespace IXVEVO.DisplayCenter.UI.Enums
{
    public static class EnumExtensions
    {
        public static ColorBlindImage Next(this ColorBlindImage value)
        {
            var values = (ColorBlindImage[])Enum.GetValues(typeof(ColorBlindImage));
            int index = Array.IndexOf(values, value);
            return values[(index + 1) % values.Length];
        }

        public static ColorBlindImage Previous(this ColorBlindImage value)
        {
            var values = (ColorBlindImage[])Enum.GetValues(typeof(ColorBlindImage));
            int index = Array.IndexOf(values, value);
            // Adding values.Length keeps the index non-negative: with 4 values, the first (index
            // 0) gives (0 - 1 + 4) % 4 = 3, the last; an undefined value (index -1) gives 2.
            return values[(index - 1 + values.Length) % values.Length];
        }
    }
}
