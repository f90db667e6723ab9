using System;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// Compares the doubles of opacities, ratios and levels without exact equality.
    /// </summary>
    public static class DoubleExtension
    {
        private const double Tolerance = 1e-9;

        public static bool AlmostEqualTo(this double value, double other)
        {
            return Math.Abs(value - other) < Tolerance;
        }
    }
}
