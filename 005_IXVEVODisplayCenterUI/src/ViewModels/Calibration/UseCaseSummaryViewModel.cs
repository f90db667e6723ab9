/*
 * Shows the summary page for a use-case calibration. On load it copies the work-type label and the
 * lighting text from CalibrationData into bindable properties, picks a preset name and broadcasts
 * UpdatePresetNameEventArgs. When a UsecaseSummaryFinishConfirmedEventArgs message arrives, it
 * stores the preset name, records "USECASE" as the calibration type in CalibrationData, and passes
 * both to the calibration handler.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Diagnostics.Tracing;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.Displays.Log;


namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class UseCaseSummaryViewModel : ObservableObject
    {
        #region Data Members

        private readonly ILogger logger;

        private string workType;
        private string officeLighting;
        private string presetName;

        private ICalibrationHandler calibrationHandler;

        #endregion

        #region Constructor

        public UseCaseSummaryViewModel()
        {
            // Dependencies come from App.ServiceProvider; if the display handler is missing, the
            // next line throws NullReferenceException.
            logger = App.ServiceProvider.GetService<ILogger>();
            var displayHandler = App.ServiceProvider.GetService<IXVEVO.DisplayCenter.SDKBridge.Interfaces.IDisplayHandler>();
            calibrationHandler = displayHandler.CalibrationHandler;
            // A name is set before the page loads so the view always has one to show.
            PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? Resources.Resources.PresetName : CalibrationData.PresetName;
            UseCaseSummaryLoadedCommand = new RelayCommand(ExecuteUseCaseSummaryLoadedCommand);
            WeakReferenceMessenger.Default.Register<UsecaseSummaryFinishConfirmedEventArgs>(this, OnDoneButtonSelected);
           }

        #endregion

        #region Properties

        public RelayCommand UseCaseSummaryLoadedCommand { get; private set; }

        public string WorkType
        {
            get
            {
                return workType;
            }
            set
            {
                SetProperty(ref workType, value);
            }
        }

        public string OfficeLighting
        {
            get
            {
                return officeLighting;
            }
            set
            {
                SetProperty(ref officeLighting, value);
            }
        }

        public string PresetName
        {
            get
            {
                return presetName;
            }
            set
            {
                SetProperty(ref presetName, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The values are loaded before UpdatePresetNameEventArgs is sent, so listeners see the new
        /// PresetName.
        /// </summary>
        private void ExecuteUseCaseSummaryLoadedCommand()
        {
            logger.WriteLog(EventLevel.Informational, "Load Use Case Summary Page ");
            LoadFinalValues();
            WeakReferenceMessenger.Default.Send(new UpdatePresetNameEventArgs());
        }

        /// <summary>
        /// This method is used to Load Usecase calibration Sumary values
        /// </summary>
        private void LoadFinalValues()
        {
            WorkType = CalibrationData.WorkTypeValue;
            OfficeLighting = CalibrationData.LightBrightValue;
            // The default name uses BrightnessValue, not the lighting text shown above. A label
            // "Photo Editing" with brightness "120" gives "Photo Editing 120", and a null label
            // gives " 120".
            PresetName = string.IsNullOrEmpty(CalibrationData.PresetName) ? CalibrationData.WorkTypeValue + " " + CalibrationData.BrightnessValue : CalibrationData.PresetName;
            logger.WriteLog(EventLevel.Informational, $"Work Type: {WorkType}, Office Lighting: {OfficeLighting}, Preset Name: {PresetName}");
        }

           /// <summary>
        /// This method is used to Capture Done button event
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="obj"></param>
        private void OnDoneButtonSelected(object recipient, UsecaseSummaryFinishConfirmedEventArgs obj)
        {
            CalibrationData.PresetName = PresetName;
            CalibrationData.CalibrationType = "USECASE";
            calibrationHandler.SetCalibrationPresetName(CalibrationData.PresetName);
            calibrationHandler.SetCalibrationType(CalibrationData.CalibrationType);
            logger.WriteLog(EventLevel.Informational, $"Done button selected. Preset Name: {CalibrationData.PresetName}, Calibration Type: {CalibrationData.CalibrationType}");
        }

        #endregion
    }
}
