using CommunityToolkit.Mvvm.ComponentModel;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration.Report
{
    /// <summary>
    /// A colour preset of the monitor that a report can be made for.
    /// </summary>
    public class Preset : ObservableObject
    {
        private bool isSelected;

        public int PresetIndex { get; set; }

        public string PresetName { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }
    }
}
