/*
 * Returns the color a gradient has at a given offset by linear interpolation between the nearest
 * stops on either side.
 */
using System.Linq;
using System.Windows.Media;

namespace IXVEVO.DisplayCenter.UI.Extensions;

/// <summary>
/// Provides extension methods for GradientStopCollection.
/// </summary>
public static class GradientStopCollectionExtensions
{
    /// <summary>
    /// Gets the relative color for a given offset position in the gradient.
    /// </summary>
    /// <param name="gsc">The gradient stop collection.</param>
    /// <param name="offset">The offset position to calculate color for.</param>
    /// <returns>The interpolated color at the specified offset position.</returns>
    public static Color GetRelativeColor(this GradientStopCollection gsc, double offset)
    {
        // SingleOrDefault throws if two stops share the requested offset, and the Min call below
        // throws on an empty collection.
        GradientStop gs = gsc.SingleOrDefault(f => f.Offset == offset);

        if (gs != null)
        {
            return gs.Color;
        }

        // Starts from the outermost stops, and the loop narrows them to the nearest stop below and
        // above the offset: with stops at 0, 0.5 and 1 and offset 0.7, before becomes 0.5 and
        // after stays 1.
        GradientStop before = gsc.Where(w => w.Offset == gsc.Min(m => m.Offset)).First();
        GradientStop after = gsc.Where(w => w.Offset == gsc.Max(m => m.Offset)).First();

        foreach (GradientStop g in gsc)
        {
            if (g.Offset < offset && g.Offset > before.Offset)
            {
                before = g;
            }

            if (g.Offset > offset && g.Offset < after.Offset)
            {
                after = g;
            }
        }

        // Interpolates each scRGB float channel: for offset 0.7 between stops at 0.5 and 1, the
        // fraction is 0.2 / 0.5 = 0.4, so an ScR going from 1 to 0 gives 0.6.
        Color c = new()
        {
            ScA = (float)((offset - before.Offset) * (after.Color.ScA - before.Color.ScA) / (after.Offset - before.Offset) + before.Color.ScA),
            ScR = (float)((offset - before.Offset) * (after.Color.ScR - before.Color.ScR) / (after.Offset - before.Offset) + before.Color.ScR),
            ScG = (float)((offset - before.Offset) * (after.Color.ScG - before.Color.ScG) / (after.Offset - before.Offset) + before.Color.ScG),
            ScB = (float)((offset - before.Offset) * (after.Color.ScB - before.Color.ScB) / (after.Offset - before.Offset) + before.Color.ScB),
        };

        return c;
    }
}
