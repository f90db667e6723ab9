/*
 * Holds a fixed table of reference values for four color standards and looks one up by its preset
 * name. Each entry has red, green and blue coordinate pairs and a gamma value. The constructor
 * builds the table once per instance and it is never changed afterwards, so lookups only read that
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

/// <summary>
/// Provides report data constants for various display presets including color coordinates and gamma values.
/// </summary>
public class ReportPresetConstants
{
    /// <summary>
    /// Entries stay in declaration order, which matters because the first entry, sRGB, is the
    /// fallback for names that are not found.
    /// </summary>
    private List<ReportDataConstants> ReportDataConstants { get; }

    /// <summary>
    /// Initializes a new instance of the ReportPresetConstants class with predefined report data for various display presets.
    /// </summary>
    public ReportPresetConstants()
    {
        // The sRGB and BT709 entries have identical coordinates and differ only in gamma, 2.2
        // against 2.4; all four entries use the same blue pair.
        ReportDataConstants = new()
        {
            new()
            {
                Preset = ReportEnum.Presets.sRGB,
                RedX = 0.64f,
                RedY = 0.33f,
                GreenX = 0.30f,
                GreenY = 0.60f,
                BlueX = 0.15f,
                BlueY = 0.06f,
                GammaValue = 2.2
            },
            new()
            {
                Preset = ReportEnum.Presets.DisplayP3,
                RedX = 0.68f,
                RedY = 0.32f,
                GreenX = 0.265f,
                GreenY = 0.69f,
                BlueX = 0.15f,
                BlueY = 0.06f,
                GammaValue = 2.2
            },
            new()
            {
                Preset = ReportEnum.Presets.AdobeRGB,
                RedX = 0.64f,
                RedY = 0.33f,
                GreenX = 0.21f,
                GreenY = 0.71f,
                BlueX = 0.15f,
                BlueY = 0.06f,
                GammaValue = 2.2
            },
            new()
            {
                Preset = ReportEnum.Presets.BT709,
                RedX = 0.64f,
                RedY = 0.33f,
                GreenX = 0.30f,
                GreenY = 0.60f,
                BlueX = 0.15f,
                BlueY = 0.06f,
                GammaValue = 2.4
            }
        };
    }

    /// <summary>
    /// Gets the predefined constants for a specified preset.
    /// </summary>
    /// <param name="preset">The preset name to retrieve constants for.</param>
    /// <returns>The preset constants, or the first preset if the requested preset is not found.</returns>
    public ReportDataConstants GetPresetConstants(string preset)
    {
        // Compares the enum member name exactly and case-sensitively, so "DisplayP3" finds its
        // entry while "displayp3", an empty string or null falls back to the sRGB entry.
        return ReportDataConstants.FirstOrDefault(x => x.Preset.ToString() == preset)?? ReportDataConstants.FirstOrDefault();
    }
}
