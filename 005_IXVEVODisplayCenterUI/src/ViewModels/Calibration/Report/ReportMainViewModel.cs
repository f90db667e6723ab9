/*
 * Hosts the report screens and offers one close command, which calls the base Close.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report
{
    public class ReportMainViewModel : BaseViewModel
    {
        public RelayCommand CloseButtonCommand { get; set; }        

        public ReportMainViewModel() : base()
        {
            CloseButtonCommand = new RelayCommand(CloseCommand);
        }

        private void CloseCommand()
        {
            Close();
        }
    }
}
