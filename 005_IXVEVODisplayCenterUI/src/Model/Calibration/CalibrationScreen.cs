/*
 * Describes one calibration step: a numeric ID, the header and header text, the WPF UserControl
 * shown for it and a uint Buttons value. All properties have private setters assigned only in the
 * constructor, so an instance never changes after it is built.
 */
using System.Windows.Controls;

#nullable disable
namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    public class CalibrationScreen
    {
        public uint ID { get; private set; }

        public string Header { get; private set; }

        public string HeaderText { get; private set; }

        public UserControl CalibrationControl { get; private set; }

        public uint Buttons { get; private set; }

        public CalibrationScreen(
          uint id,
          string dlgHeader,
          string headerText,
          UserControl calibrationControl,
          uint buttons)
        {
            this.ID = id;
            this.Header = dlgHeader;
            this.HeaderText = headerText;
            this.CalibrationControl = calibrationControl;
            this.Buttons = buttons;
        }
    }
}
