/*
 * Builds and serves a static catalogue of report cards, each pairing resource titles and
 * descriptions with an enum type and a list of integer values that identify it.
 * initializeComponents must run before GetUIComponent, because until then the list is empty and no
 * card can be found. GetUIComponent finds a card by type and value set and returns the stored card
 * itself, so the description flag it sets is seen by every later holder of that card.
 */
using System;
using System.Collections.Generic;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using UIResources = IXVEVO.DisplayCenter.UI.Resources.Resources;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System.Linq;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

/// <summary>
/// Provides UI components and text formatting for calibration reports.
/// </summary>
public static class ReportUIHelper
{
    /// <summary>
    /// Gets the collection of report card UI components available for calibration reports.
    /// </summary>
    public static readonly List<ReportCardUI> ReportUIComponents = new();

    /// <summary>
    /// Initializes all report UI components with their titles, descriptions, and component settings.
    /// </summary>
    public static void initializeComponents()
    {
        // Clearing first lets the method run again without duplicating cards, and a repeat call
        // rebuilds every card from the current resource values.
        ReportUIComponents.Clear();

        // The combined card keeps its titles, descriptions and values aligned by index: position 0
        // is the first question with value 1, position 1 the second with value 2.
        var textTitle = new List<string>
        {
            UIResources.WhyWeCalibrateQ.Format(),
            UIResources.WhatisΔEQ.Format(),
        };

        var textDesc = new List<string>
        {
            UIResources.WhyWeCalibrateChartText.Format(),
            UIResources.WhatisΔEChartText.Format()
        };

        var textValues = new List<int>()
        {
            1, 2
        };

        // Only this card is flagged as multi-card and it carries both text values, while the next
        // two hold one text each; a lookup with {1} or {2} finds a single card and {1, 2} finds
        // this one.
        ReportUIComponents.Add(GetNewReportCardUI(textTitle, textDesc, typeof(ReportEnum.ReportTexts), textValues, true));
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.WhyWeCalibrateQ.Format()},
            new List<string>{UIResources.WhyWeCalibrateChartText.Format()}, typeof(ReportEnum.ReportTexts), new List<int>{1}));
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.WhatisΔEQ.Format()},
            new List<string>{UIResources.WhatisΔEChartText.Format()}, typeof(ReportEnum.ReportTexts), new List<int>{2}));
        // Chart cards take the distinct values 1, 2, 4, 8 and 16, and they do not collide with
        // text cards of the same number because the lookup also compares the enum type.
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.ColorCheckerClassicΔE.Format()},
            new List<string>{UIResources.ColorCheckerClassicChartText.Format()}, typeof(ReportEnum.ReportCharts), new List<int>{1}));
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.ColorCheckerSVFleshTonesΔE.Format()},
            new List<string>{UIResources.ColorCheckerSVFleshTonesChartText.Format()}, typeof(ReportEnum.ReportCharts), new List<int>{2}));
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.GrayscaleΔE.Format()},
            new List<string>{UIResources.GrayScaleChartText.Format()}, typeof(ReportEnum.ReportCharts), new List<int>{4}));
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.Chromaticity.Format()},
            new List<string>{UIResources.ChromaticityChartText.Format()}, typeof(ReportEnum.ReportCharts), new List<int>{8}));
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.EOTF.Format()},
            new List<string>{UIResources.EOTFChartText.Format()}, typeof(ReportEnum.ReportCharts), new List<int>{16}));
        // The empty description keeps one description entry matching the card's single title.
        ReportUIComponents.Add(GetNewReportCardUI(new List<string>{UIResources.sRGBPresetData.Format()},
            new List<string>{string.Empty}, typeof(ReportEnum.ReportTable), new List<int>{1}));
    }

    /// <summary>
    /// Creates a new ReportCardUI instance with the specified title, description, component type, and values.
    /// </summary>
    /// <param name="title">The list of title strings.</param>
    /// <param name="description">The list of description strings.</param>
    /// <param name="componentType">The type of report component.</param>
    /// <param name="componentValue">The list of component values.</param>
    /// <param name="isMultiCard">Whether this card supports multiple items.</param>
    /// <returns>A new ReportCardUI instance with the specified properties.</returns>
    public static ReportCardUI GetNewReportCardUI(List<string> title, List<string> description,
        Type componentType, List<int> componentValue, bool isMultiCard = false)
    {
        return new ReportCardUI()
        {
            ComponentTitle = title,
            ComponentDescription = description,
            ComponentType = componentType,
            ComponentValue = componentValue,
            IsMultiCard = isMultiCard
        };
    }

    /// <summary>
    /// Gets the UI component that matches the provided type and values and sets its description visibility.
    /// </summary>
    /// <param name="reportEnum">The report enum type to search for.</param>
    /// <param name="component">The list of component values to match.</param>
    /// <param name="isDescriptionVisible">Whether the description should be visible.</param>
    /// <returns>The matching ReportCardUI with the specified description visibility.</returns>
    public static ReportCardUI GetUIComponent(Type reportEnum, List<int> component, bool isDescriptionVisible)
    {
        ReportCardUI cardUI = null;
        // Both lists are sorted before comparing, so order is ignored: {2, 1} matches the card
        // built with {1, 2}, but {1} does not because the lengths differ.
        cardUI = ReportUIComponents.FirstOrDefault(x => x.ComponentType == reportEnum && x.ComponentValue.OrderBy(y => y).SequenceEqual(component.OrderBy(y => y)));
        // Writes onto the shared stored card, overriding whatever an earlier lookup of the same
        // card set.
        cardUI.IsDescriptionVisible = isDescriptionVisible;
        return cardUI;
    }


}
