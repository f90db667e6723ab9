/*
 * Holds the three texts of a confirmation dialog, taken by position from an array given to the
 * constructor. Each text is passed through TextFormatter every time it is read, so the raw text is
 * stored and the formatted text is shown.
 */
using System;
using System.Runtime.CompilerServices;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report
{
    public class ReportConfirmationViewModel : ViewModelBase
    {
        private string header;
        public string Header
        {
            get
            {
                return TextFormatter.Format(header); ;
            }
            set
            {
                header = value;
                OnPropertyRaised("Header");
            }
        }

        private string content;
        public string Content
        {
            get
            {
                return TextFormatter.Format(content);
            }
            set
            {
                content = value;
                OnPropertyRaised("Content");
            }
        }

        private string actionText;
        public string ActionText
        {
            get
            {
                return TextFormatter.Format(actionText);
            }
            set
            {
                actionText = value;
                OnPropertyRaised(nameof(ActionText));
            }
        }

        /// <summary>
        /// Expects at least three elements, in the order header, content, action text. A null
        /// element leaves its text null, and a shorter array makes GetValue throw.
        /// </summary>
        public ReportConfirmationViewModel(Array param)
        {
            this.Header = param.GetValue(0)?.ToString();
            this.Content = param.GetValue(1)?.ToString();
            this.ActionText = param.GetValue(2)?.ToString();
        }
    }
}
