/*
 * Drives a four-screen KVM tutorial through an integer screen counter that starts at 1. The Start
 * and Next commands move the counter forward and the Previous command moves it back. After each
 * move ArrangeCircle turns the count into a full set of visibility, header-text and step-indicator
 * values that the view binds to. Screen 1 is an intro with Start and Skip, and screens 2 to 4 show
 * the ellipse with one of three circles enabled for the current step. The header combines a
 * resource string with the monitor's friendly name.
 */
using System.Diagnostics.Tracing;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// KVM tutorial viewmodel
    /// </summary>
    public class KVMTutorialViewModel : ViewModelBase
    {
        private readonly MonitorDetail _monitorDetail;
        private readonly IDisplayHandler _displayHandler;
        private Visibility kvmIntroScreenVisibility;
        private Visibility nextImageVisibility;
        private Visibility prevImageVisibility;
        private Visibility skipButtonVisibility;
        /// <summary>
        /// Starts as Collapsed, although the constructor's call to ArrangeCircle(1) also sets it.
        /// </summary>
        private Visibility nextButtonVisibility = Visibility.Collapsed;
        private Visibility doneButtonVisibility;
        private Visibility startButtonVisibility;
        private Visibility eclipseVisibility;
        private bool enableCircle1;
        private bool enableCircle2;
        private bool enableCircle3;
        private string textHeader;
        /// <summary>
        /// 1 is the intro and 2 to 4 are the steps. Each command changes it by exactly one, and a
        /// count outside 1 to 4 matches no case in ArrangeCircle, so the bound values stay as last
        /// set.
        /// </summary>
        private int screenCount;
        private ILogger _logger;
        public RelayCommand NextCommand { get; set; }
        public RelayCommand PrevCommand { get; set; }
        public RelayCommand StartCommand { get; set; }

        public Visibility KVMIntroScreenVisibility
        {
            get { return kvmIntroScreenVisibility; }
            set { kvmIntroScreenVisibility = value; OnPropertyRaised(nameof(KVMIntroScreenVisibility)); }
        }
        public Visibility NextImageVisibility
        {
            get { return nextImageVisibility; }
            set { nextImageVisibility = value; OnPropertyRaised(nameof(NextImageVisibility)); }
        }
        public Visibility PrevImageVisibility
        {
            get { return prevImageVisibility; }
            set { prevImageVisibility = value; OnPropertyRaised(nameof(PrevImageVisibility)); }
        }
        public Visibility SkipButtonVisibility
        {
            get { return skipButtonVisibility; }
            set { skipButtonVisibility = value; OnPropertyRaised(nameof(SkipButtonVisibility)); }
        }
        public Visibility NextButtonVisibility
        {
            get { return nextButtonVisibility; }
            set { nextButtonVisibility = value; OnPropertyRaised(nameof(NextButtonVisibility)); }
        }
        public Visibility DoneButtonVisibility
        {
            get { return doneButtonVisibility; }
            set { doneButtonVisibility = value; OnPropertyRaised(nameof(DoneButtonVisibility)); }
        }
        public Visibility StartButtonVisibility
        {
            get { return startButtonVisibility; }
            set { startButtonVisibility = value; OnPropertyRaised(nameof(StartButtonVisibility)); }
        }
        public Visibility EclipseVisibility
        {
            get { return eclipseVisibility; }
            set { eclipseVisibility = value; OnPropertyRaised(nameof(EclipseVisibility)); }
        }
        public bool EnableCircle1
        {
            get { return enableCircle1; }
            set { enableCircle1 = value; OnPropertyRaised(nameof(EnableCircle1)); }
        }
        public bool EnableCircle2
        {
            get { return enableCircle2; }
            set { enableCircle2 = value; OnPropertyRaised(nameof(EnableCircle2)); }
        }
        public bool EnableCircle3
        {
            get { return enableCircle3; }
            set { enableCircle3 = value; OnPropertyRaised(nameof(EnableCircle3)); }
        }

        public string TextHeader
        {
            get { return textHeader; }
            set { textHeader = value; OnPropertyRaised(nameof(TextHeader)); }
        }

        /// <summary>
        /// KVMTutorial viewmodel
        /// </summary>
        public KVMTutorialViewModel(
            IDisplayHandler displayHandler,
            ILogger logger,
            MonitorDetail monitorDetail
            )
        {
            _monitorDetail = monitorDetail;

            _displayHandler = displayHandler;

            _logger = logger;

            logger.WriteLog(EventLevel.Informational, "KVMTutorialViewModel");
            // Must be set before ArrangeCircle runs below, so that the first screen shown is the
            // intro.
            screenCount = 1;

            NextCommand = new RelayCommand(Next_Click);
            PrevCommand = new RelayCommand(Prev_Click);
            // Start and Next share one handler: pressing Start on the intro screen moves the count
            // from 1 to 2.
            StartCommand = new RelayCommand(Next_Click);

            // Applies screen 1 so that every bound visibility has a value before the view reads
            // it.
            ArrangeCircle(screenCount);
        }
        /// <summary>
        /// To arrange the circles
        /// </summary>
        /// <param name="screenCount"></param>
        private void ArrangeCircle(int screenCount)
        {
            switch (screenCount)
            {
                // The intro leaves the circles and TextHeader alone. On first display they are
                // false and null. After going back from screen 2 they keep that screen's values
                // (circle 1 on, the step 2 header) while the ellipse is hidden.
                case 1:
                    KVMIntroScreenVisibility = Visibility.Visible;
                    StartButtonVisibility = Visibility.Visible;
                    NextButtonVisibility = Visibility.Collapsed;
                    SkipButtonVisibility = Visibility.Visible;
                    NextImageVisibility = Visibility.Collapsed;
                    PrevImageVisibility = Visibility.Collapsed;
                    DoneButtonVisibility = Visibility.Collapsed;
                    EclipseVisibility = Visibility.Collapsed;
                    break;
                // The first step hides Start and shows Next. The previous image stays collapsed
                // here, so this screen offers no image for stepping back to the intro.
                case 2:
                    KVMIntroScreenVisibility = Visibility.Collapsed;
                    StartButtonVisibility = Visibility.Collapsed;
                    NextButtonVisibility = Visibility.Visible;
                    SkipButtonVisibility = Visibility.Visible;
                    NextImageVisibility = Visibility.Visible;
                    DoneButtonVisibility = Visibility.Collapsed;
                    PrevImageVisibility = Visibility.Collapsed;
                    EclipseVisibility = Visibility.Visible;
                    TextHeader = Resources.Resources.KVMTutContent_2 + " " + _monitorDetail.UserFriendlyName;
                    EnableCircle1 = true;
                    EnableCircle2 = false;
                    EnableCircle3 = false;
                    break;
                // StartButtonVisibility is not set here. It is still Collapsed, because screen 3
                // can only be reached through screen 2, which collapses it, or screen 4, which
                // never sets it.
                case 3:
                    KVMIntroScreenVisibility = Visibility.Collapsed;
                    NextButtonVisibility = Visibility.Visible;
                    SkipButtonVisibility = Visibility.Visible;
                    NextImageVisibility = Visibility.Visible;
                    PrevImageVisibility = Visibility.Visible;
                    DoneButtonVisibility = Visibility.Collapsed;
                    EclipseVisibility = Visibility.Visible;
                    TextHeader = Resources.Resources.KVMTutContent_3 + " " + _monitorDetail.UserFriendlyName;
                    EnableCircle1 = false;
                    EnableCircle2 = true;
                    EnableCircle3 = false;
                    break;
                // The last step replaces Next and Skip with Done and shows the step 4 header.
                case 4:
                    KVMIntroScreenVisibility = Visibility.Collapsed;
                    NextImageVisibility = Visibility.Collapsed;
                    SkipButtonVisibility = Visibility.Collapsed;
                    NextButtonVisibility = Visibility.Collapsed;
                    PrevImageVisibility = Visibility.Visible;
                    DoneButtonVisibility = Visibility.Visible;
                    EclipseVisibility = Visibility.Visible;
                    TextHeader = Resources.Resources.KVMTutContent_4 + " " + _monitorDetail.UserFriendlyName;
                    EnableCircle1 = false;
                    EnableCircle2 = false;
                    EnableCircle3 = true;
                    break;
            }
        }
        /// <summary>
        /// To on next button click
        /// </summary>
        private void Next_Click()
        {
            // Moves forward one screen and re-applies the whole layout. Example: from 3 it goes to
            // 4, which enables circle 3 and shows Done.
            screenCount++;
            ArrangeCircle(screenCount);
        }
        /// <summary>
        /// To on prev button click
        /// </summary>
        private void Prev_Click()
        {
            // Moves back one screen and re-applies the layout. Example: from 3 it goes to 2, which
            // restores circle 1 and the step 2 header.
            screenCount--;
            ArrangeCircle(screenCount);
        }
    }
}
