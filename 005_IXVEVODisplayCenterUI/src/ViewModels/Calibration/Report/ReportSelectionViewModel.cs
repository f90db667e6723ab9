/*
 * Lists colour presets read from the monitor and saved report layouts, and opens a calibration
 * report for the chosen pair. Presets are read once in the constructor with OSD notifications
 * paused. Layouts come from RepositoryManager and are reloaded after a delete, or when a
 * ReportCreateStatus message reports an update. Edit and add send a ReportConfiguration through
 * the weak-reference messenger and hide the list, and the ReportCreateStatus reply shows it again.
 * Viewing loads report data on a worker thread under a CancellationTokenSource that RequestClose
 * can cancel, then opens ReportViewModel with the layout and the preset.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report
{
    internal class ReportSelectionViewModel : BaseViewModel
    {
        private readonly ILogger _logger;
        private readonly MonitorDetail _monitorDetail;
        private readonly IDisplayHandler _displayHandler;
        /// <summary>
        /// Created anew for each view request; RequestClose cancels it only while IsReportLoading
        /// is true.
        /// </summary>
        private CancellationTokenSource cancellationToken;

        /// <summary>
        /// This property identifies the visibility of the report list container
        /// </summary>
        private bool reportListVisibility { get; set; } = true;

        /// <summary>
        /// This property identifies the visibility of the report list container
        /// </summary>
        public bool ReportListVisibility
        {
            get { return reportListVisibility; }
            set { reportListVisibility = value; OnPropertyChanged("ReportListVisibility"); }
        }

        /// <summary>
        /// This property identifies the Report View loading
        /// </summary>
        private bool isReportLoading { get; set; }

        /// <summary>
        /// This property updates the view as per the status of preview loading
        /// </summary>
        public bool IsReportLoading
        {
            get { return isReportLoading; }
            set
            {
                isReportLoading = value;
                // Setting the flag also disables or enables the view, so the whole view stays
                // locked while report data is loading.
                if (isReportLoading) DisableView(); else EnableView();
                OnPropertyChanged("IsReportLoading");
            }
        }

        #region Command
        public RelayCommand ViewButtonCommand { get; set; }
        public RelayCommand<ReportConfiguration> ReportEditButtonCommand { get; set; }
        public RelayCommand<ReportConfiguration> ReportDeleteButtonCommand { get; set; }
        public RelayCommand AddNewButtonCommand { get; set; }
        #endregion
        public ObservableCollection<ReportConfiguration> CustomCalibrationReports { get; set; }
        public ObservableCollection<Preset> Presets { get; set; } = new ObservableCollection<Preset>() ;
        public ReportSelectionViewModel(IWindowService windowService) : base()
        {
            ViewButtonCommand = new RelayCommand(ViewReport);
            ReportEditButtonCommand = new RelayCommand<ReportConfiguration>(EditReport);
            ReportDeleteButtonCommand = new RelayCommand<ReportConfiguration>(DeleteReport);
            AddNewButtonCommand = new RelayCommand(AddNewReport);
            _logger = App.ServiceProvider.GetService<ILogger>();
            _monitorDetail = App.ServiceProvider.GetService<MonitorDetail>();
            _displayHandler = App.ServiceProvider.GetService<IDisplayHandler>();
            InitializePresets();
            InitializeReports();
            // Reply from the editing view: reports are reloaded only when IsReportUpdated is set,
            // but the list is shown again either way, undoing the hide done by EditReport and
            // AddNewReport.
            WeakReferenceMessenger.Default.Register<ReportCreateStatus>(this, (r, m) =>
            {
                if (m.IsReportUpdated)
                    InitializeReports();
                ReportListVisibility = true;
            });
        }

        private void EditReport(object item)
        {
            if (item != null)
            {
                // The chosen layout goes to whichever recipient is registered for
                // ReportConfiguration messages; a null item sends nothing and leaves the list
                // visible.
                WeakReferenceMessenger.Default.Send(item as ReportConfiguration);
                ReportListVisibility = false;
            }
        }

        private void DeleteReport(object item)
        {
            if (item != null)
            {
                ReportConfiguration reportConfiguration = item as ReportConfiguration;
                // Deletion happens only when the confirmation dialog returns Success, and the list
                // is then rebuilt from the repository.
                if (getConfirmation(reportConfiguration.ReportName))
                {
                    RepositoryManager.Instance.DeleteReport(reportConfiguration);
                    InitializeReports();
                }
            }
        }

        private async void ViewReport()
        {
            try
            {
                // This is null when no preset exists. With no selected layout, a default
                // ReportConfiguration is used, so the report still opens.
                Preset seletedPreset = Presets.FirstOrDefault(x => x.IsSelected);
                ReportConfiguration selectedConfiguration = CustomCalibrationReports.FirstOrDefault(x => x.IsSelected) ?? new ReportConfiguration();
                try
                {
                    IsReportLoading = true;                    
                    cancellationToken = new CancellationTokenSource();
                    // LoadData runs off the UI thread so the view stays responsive, and the token
                    // lets RequestClose stop it.
                    await Task.Run(() =>
                    {
                        ReportDataHelper.LoadData( _monitorDetail, _displayHandler, seletedPreset, cancellationToken.Token);
                    });
                    // A cancelled load opens no dialog. The array order, layout then preset, is
                    // the order in which ReportViewModel reads its parameters.
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        object[] obj = { selectedConfiguration, seletedPreset };
                        WindowService.ShowDialog<ReportViewModel>(obj, "ReportBaseView");
                    }
                }
                catch (Exception ex)
                {
                    _logger?.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, ex);
                }
                // Reached after success or after a failure logged by the inner catch, so the view
                // is re-enabled in both cases.
                IsReportLoading = false;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        private void AddNewReport()
        {
            // A new ReportConfiguration built with false is sent instead of an existing layout,
            // and the list stays hidden until ReportCreateStatus arrives.
            WeakReferenceMessenger.Default.Send(new ReportConfiguration(false));
            ReportListVisibility = false;
        }

        private void InitializePresets()
        {
            Dictionary<int, string> colorPresetNames = new Dictionary<int, string>();
            // OSD notifications are stopped while presets are read and restarted in finally, even
            // if reading throws.
            OSDNotificationHelper oSDHelper = App.ServiceProvider.GetService(typeof(OSDNotificationHelper)) as OSDNotificationHelper;
            oSDHelper?.StopOSDNotification();
            try
            {
                _displayHandler.GetColorPresets(_monitorDetail.SerialNum, out colorPresetNames);
                // A null, empty or more-than-four-entry result triggers one more read, and
                // whatever that second read returns is used as is.
                if (colorPresetNames == null || colorPresetNames.Count == 0 || colorPresetNames.Count >4)
                {
                    Task.Delay(100);
                    _displayHandler.GetColorPresets(_monitorDetail.SerialNum, out colorPresetNames);
                }
            }
            catch
            {
            }
            finally
            {
                oSDHelper?.StartOSDNotification();
            }

            // After a failed read colorPresetNames may be null, and the fallback then gives an
            // empty list. For example, a dictionary with three entries gives three presets, and
            // the first one added is selected.
            foreach (var preset in colorPresetNames ?? new Dictionary<int, string>())
            {
                Presets.Add(new Preset { PresetIndex = preset.Key, PresetName = preset.Value });
            }
            if (Presets != null && Presets.Count > 0)
            {
                Presets.FirstOrDefault().IsSelected = true;
                OnPropertyChanged("Presets");
            }
        }

        private void InitializeReports()
        {
            // The collection instance is replaced rather than refilled, so the property change is
            // raised for bindings to pick up the new instance.
            CustomCalibrationReports = RepositoryManager.Instance.GetReports();
            OnPropertyChanged("CustomCalibrationReports");
        }
        /// <summary>
        /// Shows the delete dialog with the title, the message with {0} replaced by the report
        /// name, and the button text. It returns true only for Success; any exception gives false,
        /// and the view is re-enabled in every case.
        /// </summary>
        private bool getConfirmation(string reportName)
        {
            bool status = false;
            DisableView();
            try
            {
                string[] obj = { Resources.Resources.DeleteReport, Resources.Resources.ReportDeleteMessage.Replace("{0}", reportName), Resources.Resources.Delete };
                if (WindowService.ShowDialog<ReportConfirmationViewModel>(obj, "ReportBaseView") == ReportEnums.DialogResult.Success)
                {
                    status = true;
                }
            }
            catch { }
            EnableView();
            return status;
        }  
        /// <summary>
        /// Always allows the window to close. A load still in progress is cancelled first, so no
        /// report dialog opens after closing.
        /// </summary>
        public bool RequestClose()
        {
            if (IsReportLoading)
                cancellationToken.Cancel();
            return true;
        }
    }
}
