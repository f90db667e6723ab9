/*
 * Builds a two-column calibration report from a layout and a preset. The constructor reads both
 * from the parameter array, sets the headers and calls LoadReport. LoadReport resets
 * ReportUIHelper and then turns each enabled flag of the layout into a card. Text cards come
 * first, then charts, then tables, and cards alternate between the left and right collections in
 * that order, starting on the left.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static IXVEVO.DisplayCenter.UI.Enums.Calibration.Report.ReportEnum;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report
{
    internal class ReportViewModel : BaseViewModel
    {
        #region Properties
        private ReportConfiguration Configuration { get; set; }
        private Preset SelectedPreset { get; set; }
        #endregion

        #region Collection
        public ObservableCollection<ReportCardUI> ReportUIComponentsLeft { get; set; }
        public ObservableCollection<ReportCardUI> ReportUIComponentsRight { get; set; }
        #endregion

        #region Command
        public RelayCommand CloseButtonCommand { get; set; }
        #endregion

        #region Property
        public string ReportHeader { get; set; }
        public string ReportSubHeader { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// param holds the layout at index 0 and, only when the array has exactly two entries, the
        /// preset at index 1. An empty array or a null first entry leaves a default layout and no
        /// preset, so the sub-header gets no preset name.
        /// </summary>
        public ReportViewModel(Array param)
        {
            ReportHeader = Resources.Resources.HPColorCalibrationReport;
            ReportSubHeader = Resources.Resources.HPColorCalibrationReport;
            CloseButtonCommand = new RelayCommand(CloseCommand);
            ReportUIComponentsLeft = new ObservableCollection<ReportCardUI>();
            ReportUIComponentsRight = new ObservableCollection<ReportCardUI>();
            Configuration = new ReportConfiguration();
            if (param.Length > 0 && param.GetValue(0) != null)
            {
                Configuration = param.GetValue(0) as ReportConfiguration;
                if (param.Length == 2)
                {
                    // A null second entry becomes a new Preset, so a preset suffix is still added
                    // to the sub-header.
                    SelectedPreset = (Preset)param.GetValue(1) ?? new Preset();
                }
            }
            if (SelectedPreset!= null)
            {
                ReportSubHeader = Resources.Resources.HPColorCalibrationReport + " - " + SelectedPreset.PresetName;
            }
            LoadReport();
        }

        public void LoadReport()
        {
            // Helper state is initialised before any card is requested from it.
            ReportUIHelper.initializeComponents();
            ShowReport(Configuration);
        }
        #endregion

        #region Methods
        
        //Close Report view 
        private void CloseCommand()
        {
            this.Close();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Show the report configurations in UI
        /// </summary>
        private void ShowReport(ReportConfiguration reportConfiguration)
        {
            // An even count puts the next card in the left column and an odd count puts it in the
            // right. For example, with both text flags, two charts and one table set, the cards go
            // left, right, left, right.
            int indexParity = 0;
            int isColorTempAdaptiveFlag = ((int)ReportTexts.Why_We_Calibrate);
            int isColorTempAdaptiveFlag1 = ((int)ReportTexts.What_is_ΔE2000);
            // Chart cards show their description only when this flag is set in ReportTexts. Table
            // cards never show it, and text cards always ask for it.
            bool isDescriptionEnable = (reportConfiguration.ReportTexts & ((int)ReportTexts.Chart_Text)) == ((int)ReportTexts.Chart_Text);
            // The two colour-temperature text flags make at most one card: a combined card when
            // both are set, otherwise a card for whichever one is set.
            if ((reportConfiguration.ReportTexts & isColorTempAdaptiveFlag) == isColorTempAdaptiveFlag && (reportConfiguration.ReportTexts & isColorTempAdaptiveFlag1) == isColorTempAdaptiveFlag1)
            {
                AddUIComponent(GetReportUIComponent(typeof(ReportTexts), new List<int> { isColorTempAdaptiveFlag, isColorTempAdaptiveFlag1 }), indexParity % 2 == 0);
                indexParity++;
            }
            else if ((reportConfiguration.ReportTexts & isColorTempAdaptiveFlag) == isColorTempAdaptiveFlag)
            {
                AddUIComponent(GetReportUIComponent(typeof(ReportTexts), new List<int> { isColorTempAdaptiveFlag }), indexParity % 2 == 0);
                indexParity++;
            }
            else if ((reportConfiguration.ReportTexts & isColorTempAdaptiveFlag1) == isColorTempAdaptiveFlag1)
            {
                AddUIComponent(GetReportUIComponent(typeof(ReportTexts), new List<int> { isColorTempAdaptiveFlag1 }), indexParity % 2 == 0);
                indexParity++;
            }
            // Enum.GetValues returns members in ascending value order, which fixes the order of
            // the charts. A member whose value is 0 passes this mask test for every layout.
            foreach (int item in System.Enum.GetValues(typeof(ReportCharts)))
            {
                if ((reportConfiguration.ReportCharts & item) == item)
                {
                    var reportCardUI = GetReportUIComponent(typeof(ReportCharts), new List<int> { item }, isDescriptionEnable);
                    //Fetch data
                    reportCardUI.ReportData = ReportDataHelper.GetReportData((ReportCharts)item);                                        
                    AddUIComponent(reportCardUI, indexParity % 2 == 0);
                    indexParity++;
                }
            }
            foreach (int item in System.Enum.GetValues(typeof(ReportTable)))
            {
                if ((reportConfiguration.ReportTables & item) == item)
                {
                    var reportCardUI = GetReportUIComponent(typeof(ReportTable), new List<int> { item }, false);
                    //Fetch data                    
                    reportCardUI.ReportData = ReportDataHelper.GetReportData();                    
                    AddUIComponent(reportCardUI, indexParity % 2 == 0);
                    indexParity++;
                }
            }
        }
        /// <summary>
        /// The Charts, Tables and Description were collected using this method
        /// </summary>
        private ReportCardUI GetReportUIComponent(Type componentType, List<int> component, bool isDescriptionVisible=true)
        {
            return ReportUIHelper.GetUIComponent(componentType, component, isDescriptionVisible);
        }

        /// <summary>
        /// Adds the UI component to either right or left collection.
        /// </summary>
        private void AddUIComponent(ReportCardUI reportCard, bool isLeftGrid)
        {
            // Because isLeftGrid follows the card's position, the left column holds the same
            // number of cards as the right, or one more.
            if (isLeftGrid)
            {
                ReportUIComponentsLeft.Add(reportCard);
            }
            else
            {
                ReportUIComponentsRight.Add(reportCard);
            }
        }
        #endregion
    }
}
