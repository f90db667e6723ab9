/*
 * Backs the last calibration screen, which shows the preset name, work type and office lighting
 * chosen during the walkthrough. The constructor resolves the logger from the application's
 * service provider and shows a default preset name until values are loaded. When the view's loaded
 * command runs, LoadFinalValues copies the values from the static CalibrationData and sends a
 * SettingFinishEventArgs message. Done and Close both end the walkthrough.
 */
namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    using System.Diagnostics.Tracing;
    using CommunityToolkit.Mvvm.Messaging;
    using System.Windows;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
    using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
    using IXVEVO.DisplayCenter.UI.Model.Calibration;
    using IXVEVO.DisplayCenter.UI.Resources;
    using IXVEVO.Displays.Log;
    using Microsoft.Extensions.DependencyInjection;

    public class CalibrationCompleteUseCaseViewModel : ObservableRecipient
    {
        private readonly ILogger logger;
        private string presetName;
        private string workType;
        private string officeLighting;

        public CalibrationCompleteUseCaseViewModel()
        {
            // The constructor takes no arguments, so the logger comes from App.ServiceProvider;
            // GetService returns null if no ILogger is registered.
            logger = App.ServiceProvider.GetService<ILogger>();
            puckLessMode = false;
            // Falls back to the resource PresetName while CalibrationData has no name.
            PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? Resources.PresetName : CalibrationData.PresetName;
            CalibrationCompleteLoadedCommand = new RelayCommand(ExecuteCalibrationCompleteLoaded);
            DoneButtonCommand = new RelayCommand(DoneButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
        }

        /// <summary>
        /// Calibration Complete Command
        /// </summary>
        public RelayCommand CalibrationCompleteLoadedCommand { get; private set; }
        /// <summary>
        /// Done Button Command
        /// </summary>
        public RelayCommand DoneButtonCommand { get; private set; }

        public RelayCommand CloseButtonCommand { get; private set; }
        /// <summary>
        /// Gets or sets the name of the preset.
        /// </summary>
        /// <value>
        /// The name of the preset.
        /// </value>
        public string PresetName
        {
            get
            {
                return this.presetName;
            }

            set
            {
                this.presetName = value;
                // ObservableRecipient raises notifications through OnPropertyChanged; this class
                // does not derive from ViewModelBase and has no OnPropertyRaised.
                this.OnPropertyChanged("PresetName");
            }
        }

        /// <summary>
        /// Gets or sets the type of the work.
        /// </summary>
        /// <value>
        /// The type of the work.
        /// </value>
        public string WorkType
        {
            get
            {
                return this.workType;
            }

            set
            {
                this.workType = value;
                this.OnPropertyChanged("WorkType");
            }
        }

        /// <summary>
        /// Gets or sets the office lighting.
        /// </summary>
        /// <value>
        /// The office lighting.
        /// </value>
        public string OfficeLighting
        {
            get
            {
                return this.officeLighting;
            }

            set
            {
                this.officeLighting = value;
                this.OnPropertyChanged("OfficeLighting");
            }
        }

        private double panelWhite { get; set; }
        private double panelBlack { get; set; }


        /// <summary>
        /// Puck less mode enabled or not.
        /// </summary>
        private bool puckLessMode { get; set; }

        /// <summary>
        /// Loads the final values to be shown in this screen.
        /// </summary>
        private void LoadFinalValues()
        {
            this.WorkType = CalibrationData.WorkTypeValue;
            this.OfficeLighting = CalibrationData.LightBrightValue;
            // Copied without the constructor's fallback, so an empty CalibrationData.PresetName
            // replaces the default text with an empty one.
            this.PresetName = CalibrationData.PresetName;

            // Sent after the three properties are set; the argument names the setting that
            // finished.
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new SettingFinishEventArgs("PresetName"));
        }

        /// <summary>
        /// Caibration Complete Loaded
        /// </summary>
        private void ExecuteCalibrationCompleteLoaded()
        {
            this.logger.WriteLog(EventLevel.Informational, $" Load Calibration Complete Page ");
            this.LoadFinalValues();
        }

        /// <summary>
        /// Done button click execute
        /// </summary>
        private void DoneButtonExecute()
        {
            // Done does exactly what Close does: it stops the walkthrough with no confirmation on
            // this screen.
            CloseButtonExecute();
        }

        private void CloseButtonExecute()
        {
            CommonDialogHandler.StopCalibrationWalkthrough();
        }
    }
}
