/*
 * Turns a calibration report card into the view it displays. A card whose component type is the
 * chart enum becomes a colour-difference, tone-curve or chromaticity graph. A card whose component
 * type is the table enum becomes a data view. The first number in the card's component values
 * picks the view. Any other input gives back an empty UIElement, and converting back is not
 * supported.
 */
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Views.Calibration.Report;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters.Calibration.Report
{
	public class ReportComponentToUIConverter : IValueConverter
	{
		#region Methods

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var chartComp = new UIElement();
			if (value is ReportCardUI)
			{
				var convertedItem = (ReportCardUI)value;
				if (convertedItem.ComponentType == typeof(ReportEnum.ReportCharts))
				{
					// Because these are Lazy, only the graph that the switch picks is ever
					// constructed; the other two are never created.
					var deltaECharts = new Lazy<DeltaEGraph>(() => new DeltaEGraph());
					var EOTFCharts = new Lazy<EOTFGraph>(() => new EOTFGraph());
					var chromaticityCharts = new Lazy<ChromaticityGraph>(() => new ChromaticityGraph {GraphMargin = 5, GraphTextFontSize = 12d, Size = 225 });

					// An empty value list gives 0, which falls to the default case and leaves the
					// empty UIElement as the result.
					switch (convertedItem.ComponentValue.FirstOrDefault())
					{
						case 1:
						case 4:
							deltaECharts.Value.ChartData = convertedItem.ReportData.PatternData;
							chartComp = deltaECharts.Value;
							break;

						// Case 2 reuses the colour-difference graph with an unrotated X legend and
						// the Y axis capped at 2.5.
						case 2:
							deltaECharts.Value.XLegendAngle = 0;
							deltaECharts.Value.YMaxValue = 2.5;
							deltaECharts.Value.ChartData = convertedItem.ReportData.PatternData;
							chartComp = deltaECharts.Value;
							break;

						case 8:
							chromaticityCharts.Value.PresetName = convertedItem.ReportData.PresetName;
							chartComp = chromaticityCharts.Value;
							break;

						case 16:
							EOTFCharts.Value.PresetName = convertedItem.ReportData.PresetName;
							EOTFCharts.Value.GamutIndex = convertedItem.ReportData.GamutIndex;
							EOTFCharts.Value.ChartData = convertedItem.ReportData.PatternData;
							chartComp = EOTFCharts.Value;
							break;

						default:
							break;
					}
				}

				// This is a separate check rather than else-if; a card can match only one of the
				// two types, so at most one branch assigns a view.
				if (convertedItem.ComponentType == typeof(ReportEnum.ReportTable))
				{
					var tableComp = new ReportDataView(convertedItem.ReportData.PatternData);

					switch (convertedItem.ComponentValue.FirstOrDefault())
					{
						case 1:
							chartComp = tableComp;
							break;

						default:
							break;
					}
				}
			}
			return chartComp;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

		#endregion Methods
	}
}
