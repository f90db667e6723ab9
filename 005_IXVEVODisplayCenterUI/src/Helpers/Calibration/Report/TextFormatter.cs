/*
 * Adds a string extension that turns each literal "<LineBreak/>" marker into the platform newline,
 * so "A<LineBreak/>B" becomes two lines.
 */
using System;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

/// <summary>
/// Provides text formatting for report texts.
/// </summary>
internal static class TextFormatter
{
    /// <summary>
    /// Replaces line break markers in the text with new lines.
    /// </summary>
    /// <param name="text">The text to format.</param>
    /// <returns>The formatted text.</returns>
    internal static string Format(this string text)
    {
        return text.Replace("<LineBreak/>", Environment.NewLine);
    }
}
