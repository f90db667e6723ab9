/*
 * Holds only the generated component setup for a report text card.
 */
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportTextCardView.xaml
    /// </summary>
    public partial class ReportTextCardView : UserControl
    {
        public ReportTextCardView()
        {
            InitializeComponent();
        }
    }
}
