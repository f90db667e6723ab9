/*
 * Backs the screen for adding or editing a custom calibration report: a name plus chart, text and
 * table selections, each held as an integer in a ReportComponent. A ReportConfiguration message
 * resets the screen, loads the report for editing when its id is not empty, and shows the screen.
 * Every name edit or component change checks again whether Save and Preview are enabled. Save
 * writes the edits to the configuration and the repository; Cancel and RequestClose compare the
 * edits with the configuration and ask before discarding changes, and each way out sends a
 * ReportCreateStatus and hides the screen.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Resources;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report
{
    public class ReportCreateViewModel : BaseViewModel
    {
        /// <summary>
        /// The configuration being edited keeps its values as they were loaded or saved, and
        /// IsReportDirty compares the live edits against it.
        /// </summary>
        private ReportConfiguration reportConfiguration { get; set; }
        public ReportConfiguration ReportConfiguration
        {
            get
            {
                return reportConfiguration;
            }
            set
            {
                reportConfiguration = value;
                OnPropertyChanged(nameof(ReportConfiguration));
            }
        }

        private ReportComponent chartComponent { get; set; }
        public ReportComponent ChartComponent
        {
            get
            {
                return chartComponent;
            }
            set
            {
                chartComponent = value;
                OnPropertyChanged(nameof(ChartComponent));
            }
        }

        private ReportComponent textComponent { get; set; }
        public ReportComponent TextComponent
        {
            get
            {
                return textComponent;
            }
            set
            {
                textComponent = value;
                OnPropertyChanged(nameof(TextComponent));
            }
        }

        private ReportComponent dataComponent { get; set; }
        public ReportComponent DataComponent
        {
            get
            {
                return dataComponent;
            }
            set
            {
                dataComponent = value;
                OnPropertyChanged(nameof(DataComponent));
            }
        }

        private string title = Resources.Resources.AddNewCustomReport;
        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged("Title"); }
        }

        private string reportNameError;
        public string ReportNameError
        {
            get { return reportNameError; }
            // A non-empty error sets ReportErrorVisibility to true and an empty error sets it to
            // false, and that flag blocks Save.
            set { reportNameError = value; ReportErrorVisibility = reportNameError.Length > 0; OnPropertyChanged("ReportNameError"); }
        }
        private string reportName;
        public string ReportName
        {
            get
            {
                return reportName;
            }
            // An invalid value is rejected and the previous name is kept, but the change
            // notification still fires so the bound box reads the kept name again. Validation runs
            // first so the error flag is current when the buttons are checked.
            set
            {
                if (validateString(value))
                {
                    reportName = value;
                }
                ValidateButtonEnable();
                OnPropertyChanged("ReportName");
            }
        }

        /// <summary>
        /// Accepts 0 to 18 letters, digits or whitespace characters, so "Q1 Report" passes and
        /// "Q1-Report" is rejected. A valid name already used by another stored report with a
        /// different calibration id is still accepted, but it sets the duplicate-name error. The
        /// error is cleared at the start, so a rejected name shows no error.
        /// </summary>
        private bool validateString(String inputString)
        {
            ReportNameError = string.Empty;
            bool validString = false;
            if (Regex.IsMatch(inputString, @"^[a-zA-Z0-9\s]{0,18}$"))
            {
                validString = true;
                if (RepositoryManager.Instance.GetReports().Where(x => x.ReportName.Equals(inputString) && x.CalibrationId != this.ReportConfiguration.CalibrationId).Count() > 0)
                {
                    ReportNameError = Resources.Resources.ReportNameExistsError;
                }
            }
            return validString;
        }

        private bool createReportVisibility { get; set; }
        public bool CreateReportVisibility
        {
            get
            {
                return createReportVisibility;
            }
            set
            {
                createReportVisibility = value;
                OnPropertyChanged(nameof(CreateReportVisibility));
            }
        }

        private bool reportErrorVisibility { get; set; }
        public bool ReportErrorVisibility
        {
            get
            {
                return reportErrorVisibility;
            }
            set
            {
                reportErrorVisibility = value;
                OnPropertyChanged(nameof(ReportErrorVisibility));
            }
        }

        private bool isSaveEnabled { get; set; }
        public bool IsSaveEnabled
        {
            get
            {
                return isSaveEnabled;
            }
            set
            {
                isSaveEnabled = value;
                OnPropertyChanged(nameof(IsSaveEnabled));
            }
        }

        private bool isPreviewEnabled { get; set; }
        public bool IsPreviewEnabled
        {
            get
            {
                return isPreviewEnabled;
            }
            set
            {
                isPreviewEnabled = value;
                OnPropertyChanged(nameof(IsPreviewEnabled));
            }
        }
        public RelayCommand PreviewButtonCommand { get; set; }
        public RelayCommand SaveButtonCommand { get; set; }
        public RelayCommand CancelButtonCommand { get; set; }
        public RelayCommand ComponentValueChanged { get; set; }

        public ReportCreateViewModel() : base()
        {
            PreviewButtonCommand = new RelayCommand(ShowPreviewReport);
            SaveButtonCommand = new RelayCommand(SaveReport);
            CancelButtonCommand = new RelayCommand(CancelReport);
            ComponentValueChanged = new RelayCommand(ComponentSelectedValueChanged);            
            ClearData();
            InitializeComponents();                       

            //listen for recipent object
            WeakReferenceMessenger.Default.Register<ReportConfiguration>(this, (r, m) =>
            {
                // Every incoming configuration first resets the screen; only one with a non-empty
                // id replaces the fresh configuration and is loaded for editing, and the screen is
                // shown in both cases.
                this.ClearData();
                if (m.CalibrationId != Guid.Empty)
                {
                    this.ReportConfiguration = m;
                    InitializeComponents();
                }

                CreateReportVisibility = true;
            });
        }
                
        /// <summary>
        /// Builds a separate configuration from the current edits, so previewing never changes the
        /// one being edited; the preview data is loaded before the dialog opens.
        /// </summary>
        private void ShowPreviewReport()
        {
            var report = new ReportConfiguration(false);
            report.ReportName = ReportName;
            report.ReportCharts = ChartComponent.SelectedValues;
            report.ReportTexts = TextComponent.SelectedValues;
            report.ReportTables = DataComponent.SelectedValues;

            ReportDataHelper.LoadPreviewData();
            object[] param = { report };
            WindowService.ShowDialog<ReportViewModel>(param, "ReportBaseView");
        }

        private void ComponentSelectedValueChanged()
        {
            ValidateButtonEnable();
        }

        /// <summary>
        /// Text selections of 4 or more are reduced by 4 before the three values are added. Charts
        /// 0, texts 4 and tables 0 sum to 0 and both buttons stay disabled, while texts 5 sums to
        /// 1. If any component is null the sum is null and the comparison is false.
        /// </summary>
        private void ValidateButtonEnable()
        {
            // only add new report when somethings is not equal to default values.               
            int? chartsText = TextComponent?.SelectedValues >= 4 ? (TextComponent?.SelectedValues - 4) : TextComponent?.SelectedValues;
            int? integer = (ChartComponent?.SelectedValues + chartsText) + (DataComponent?.SelectedValues);
            // Save also needs a name that is not blank after trimming and no visible name error;
            // Preview needs only a sum above zero.
            IsSaveEnabled = integer > 0 && !ReportName.Trim().Equals(string.Empty) && !reportErrorVisibility;
            
            integer = (ChartComponent?.SelectedValues + chartsText) + (DataComponent?.SelectedValues);
            IsPreviewEnabled = integer > 0;

        }

        /// <summary>
        /// Leaves at once when nothing has changed; when there are changes, it stays on the screen
        /// unless the user confirms leaving without saving.
        /// </summary>
        private void CancelReport()
        {
            if (IsReportDirty() && !getConfirmation(ReportName))
            {
                return;
            }
            NavigateBack(false);
        }

        /// <summary>
        /// The status tells the listener whether a report was saved, and the screen is hidden
        /// afterwards.
        /// </summary>
        private void NavigateBack(bool status)            
        {
            WeakReferenceMessenger.Default.Send<ReportCreateStatus>(new ReportCreateStatus
            {
                IsReportUpdated = status
            });
            CreateReportVisibility = false;
        }

        /// <summary>
        /// Returns true only when the dialog result is Success; an exception from the dialog is
        /// swallowed and counts as not confirmed. The view stays disabled while the dialog is open
        /// and is enabled again afterwards.
        /// </summary>
        private bool getConfirmation(string rprtName)
        {
            bool confirmationStatus = false;
            DisableView();
            // With an empty name, the name box shows the enter-name prompt while the dialog is
            // open and returns to the empty name after it closes; the message text still receives
            // the empty name.
            if (string.IsNullOrEmpty(rprtName))
            {
                ChangeReportText(Resources.Resources.EnterReportName);
            }
            try
            {
                object[] param = { Resources.Resources.UnsavedChanges, Resources.Resources.UnsavedChangesMessage.Replace("{0}", rprtName), Resources.Resources.LeaveWithoutSaving };
                var status = WindowService.ShowDialog<ReportConfirmationViewModel>(param, "ReportBaseView");
                if (status == Enums.Calibration.Report.ReportEnums.DialogResult.Success)
                {
                    confirmationStatus = true;
                }
            }
            catch { }
            if (string.IsNullOrEmpty(rprtName))
            {
                ChangeReportText(rprtName);
            }
            EnableView();
            return confirmationStatus;
        }           

        /// <summary>
        /// Writes the field directly, skipping validation and the button check, so prompt text that
        /// would fail the name rules can still be shown.
        /// </summary>
        private void ChangeReportText(string text)
        {
            reportName = text;
            OnPropertyChanged(nameof(ReportName));
        }

        /// <summary>
        /// A new report gets a fresh id only at save time, and the screen is reset before the saved
        /// status is sent.
        /// </summary>
        private void SaveReport()
        {
            ReportConfiguration.ReportName = ReportName;
            ReportConfiguration.ReportCharts = ChartComponent.SelectedValues;
            ReportConfiguration.ReportTexts = TextComponent.SelectedValues;
            ReportConfiguration.ReportTables = DataComponent.SelectedValues;

            if (ReportConfiguration.CalibrationId == Guid.Empty)
            {
                ReportConfiguration.CalibrationId = Guid.NewGuid();
            }

            RepositoryManager.Instance.SaveReport(ReportConfiguration);
            ClearData();
            NavigateBack(true);
        }

        /// <summary>
        /// Only a configuration with a non-empty id switches the title to edit mode and rebuilds
        /// the components from its saved values; otherwise the defaults set by ClearData stay.
        /// </summary>
        private void InitializeComponents()
        {            
            if(ReportConfiguration?.CalibrationId != Guid.Empty)
            {
                Title = Resources.Resources.EditCustomReport.Replace("{0}",ReportConfiguration.ReportName);
                BuildComponents(ReportConfiguration.ReportName, ReportConfiguration.ReportCharts, ReportConfiguration.ReportTexts, ReportConfiguration.ReportTables);
            }                     
        }

        /// <summary>
        /// The name goes through the validating setter, which checks the buttons before the new
        /// components are assigned; the omitted default arguments give zero selections for a new
        /// report.
        /// </summary>
        private void BuildComponents(string rprtName, int charts = 0, int texts = 0, int data = 0)
        {
            ReportName = rprtName;
            ChartComponent = GetComponent(Resources.Resources.ReportCharts, typeof(ReportEnum.ReportCharts), charts);
            TextComponent = GetComponent(Resources.Resources.ReportTexts, typeof(ReportEnum.ReportTexts), texts);
            DataComponent = GetComponent(Resources.Resources.ReportTable, typeof(ReportEnum.ReportTable), data);
        }

        private ReportComponent GetComponent(string name, Type type, int componentValue = 0)
        {
            return new ReportComponent()
            {
                ComponentTitle = name,
                ComponentType = type,
                SelectedValues = componentValue
            };
        }

        /// <summary>
        /// Resets to an empty new-report state: the add title, a fresh configuration, and
        /// components built from its name with zero selections.
        /// </summary>
        private void ClearData()
        {
            Title = Resources.Resources.AddNewCustomReport;
            ReportConfiguration = new ReportConfiguration(false);
            BuildComponents(ReportConfiguration.ReportName);
        }

        /// <summary>
        /// Any difference in the name or in one of the three selection values counts as an unsaved
        /// change.
        /// </summary>
        private bool IsReportDirty()
        {
            bool isDirty = false;
            if (!ReportConfiguration.ReportName.Equals(ReportName)
                || ReportConfiguration.ReportCharts != ChartComponent.SelectedValues
                || ReportConfiguration.ReportTexts != TextComponent.SelectedValues
                || ReportConfiguration.ReportTables != DataComponent.SelectedValues)
            {
                isDirty = true;
            }
            return isDirty;
        }

        /// <summary>
        /// Returns false only when there were changes and the user declined to leave; in every case
        /// the status is sent and the screen is hidden.
        /// </summary>
        public bool RequestClose()
        {
            bool hasChanges = true;
            if (IsReportDirty())
            {
                if (!getConfirmation(ReportName))
                {
                    hasChanges = false;
                }
            }
            NavigateBack(false);
            return hasChanges;
        }
    }
}
