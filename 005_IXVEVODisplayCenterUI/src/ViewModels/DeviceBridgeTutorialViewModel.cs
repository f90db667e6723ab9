/*
 * Runs a five-step tutorial as a small state machine. The integer counter holds the current step.
 * Each command moves it by one and then calls ArrangeCircle, which sets every button, image and
 * indicator property for that step. Each setter raises a change notification, so the bound view
 * redraws one property at a time. Start and Next share one handler. Reaching step 6 sends a
 * completion message through the default WeakReferenceMessenger instead of changing any property.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class DeviceBridgeTutorialViewModel : ViewModelBase
    {
        /// <summary>
        /// Current step, counted from 1. The constructor sets it to 1, and it changes only through
        /// Prev_Click and Next_Click.
        /// </summary>
        int screenCount = 0;
        public RelayCommand NextCommand { get; set; }
        public RelayCommand StartCommand { get; set; }
        public RelayCommand PrevCommand { get; set; }
        /// <summary>
        /// May be null; the constructor guards its only use with the null-conditional operator.
        /// </summary>
        private readonly Displays.Log.ILogger logger;
        readonly MonitorDetail _monitorDetail;

        /// <summary>
        /// Every setter in this class raises a notification even when the new value equals the old
        /// one.
        /// </summary>
        private Visibility nextImageVisibility;
        public Visibility NextImageVisibility
        {
            get { return nextImageVisibility; }
            set { nextImageVisibility = value; OnPropertyRaised(nameof(NextImageVisibility)); }
        }
        private Visibility prevImageVisibility;
        public Visibility PrevImageVisibility
        {
            get { return prevImageVisibility; }
            set { prevImageVisibility = value; OnPropertyRaised(nameof(PrevImageVisibility)); }
        }
        private Visibility skipButtonVisibility;
        public Visibility SkipButtonVisibility
        {
            get { return skipButtonVisibility; }
            set { skipButtonVisibility = value; OnPropertyRaised(nameof(SkipButtonVisibility)); }
        }
        /// <summary>
        /// Next and Start start as Collapsed. The other Visibility fields default to Visible, the
        /// enum's zero value, until the constructor's ArrangeCircle call overwrites them.
        /// </summary>
        private Visibility nextButtonVisibility = Visibility.Collapsed;
        public Visibility NextButtonVisibility
        {
            get { return nextButtonVisibility; }
            set { nextButtonVisibility = value; OnPropertyRaised(nameof(NextButtonVisibility)); }
        }
        private Visibility startButtonVisibility = Visibility.Collapsed;
        public Visibility StartButtonVisibility
        {
            get { return startButtonVisibility; }
            set { startButtonVisibility = value; OnPropertyRaised(nameof(StartButtonVisibility)); }
        }
        private Visibility doneButtonVisibility;
        public Visibility DoneButtonVisibility
        {
            get { return doneButtonVisibility; }
            set { doneButtonVisibility = value; OnPropertyRaised(nameof(DoneButtonVisibility)); }
        }



        /// <summary>
        /// The five circle flags drive the progress indicator. For steps 1 to 5, exactly one flag
        /// is true, the one matching the current step.
        /// </summary>
        private bool enableCircle1;
        public bool EnableCircle1
        {
            get => enableCircle1;
            set { enableCircle1 = value; OnPropertyRaised(nameof(EnableCircle1)); }
        }
        private bool enableCircle2;
        public bool EnableCircle2
        {
            get => enableCircle2;
            set { enableCircle2 = value; OnPropertyRaised(nameof(EnableCircle2)); }
        }
        private bool enableCircle3;
        public bool EnableCircle3
        {
            get => enableCircle3;
            set { enableCircle3 = value; OnPropertyRaised(nameof(EnableCircle3)); }
        }
        private bool enableCircle4;
        public bool EnableCircle4
        {
            get => enableCircle4;
            set { enableCircle4 = value; OnPropertyRaised(nameof(EnableCircle4)); }
        }
        private bool enableCircle5;
        public bool EnableCircle5
        {
            get => enableCircle5;
            set { enableCircle5 = value; OnPropertyRaised(nameof(EnableCircle5)); }
        }

        public DeviceBridgeTutorialViewModel(Displays.Log.ILogger logInst, MonitorDetail monitor, IDisplayHandler handler)
        {
            logger = logInst;
            logger?.WriteLog(EventLevel.Informational, "Inside DeviceBridgeTutorialViewModel");
            _monitorDetail = monitor;
            // Must be set before ArrangeCircle runs below, so the first screen shows step 1 rather
            // than falling into the default case with 0.
            screenCount = 1;
            NextCommand = new RelayCommand(Next_Click);
            PrevCommand = new RelayCommand(Prev_Click);
            // Start reuses Next_Click, so pressing Start on step 1 moves to step 2 just as Next
            // would.
            StartCommand = new RelayCommand(Next_Click);
            ArrangeCircle(screenCount);
        }

        /// <summary>
        /// The previous-arrow image is visible only on steps 3 to 5. From step 3, for example, this
        /// lowers the counter to 2 and redraws step 2.
        /// </summary>
        private void Prev_Click()
        {
            screenCount--;
            ArrangeCircle(screenCount);
        }
        /// <summary>
        /// From step 5 this raises the counter to 6, which ends the tutorial through the message in
        /// case 6.
        /// </summary>
        private void Next_Click()
        {
            screenCount++;
            ArrangeCircle(screenCount);
        }
        /// <summary>
        /// The parameter shadows the field of the same name, so the switch reads the value passed
        /// in.
        /// </summary>
        private void ArrangeCircle(int screenCount)
        {
            switch (screenCount)
            {
                // First screen: only Start and Skip appear, with no arrows and no Next or Done
                // button.
                case 1:
                    StartButtonVisibility = Visibility.Visible;
                    NextButtonVisibility = Visibility.Collapsed;
                    SkipButtonVisibility = Visibility.Visible;
                    NextImageVisibility = Visibility.Collapsed;
                    PrevImageVisibility = Visibility.Collapsed;
                    DoneButtonVisibility = Visibility.Collapsed;
                    EnableCircle1 = true;
                    EnableCircle2 = false;
                    EnableCircle3 = false;
                    EnableCircle4 = false;
                    EnableCircle5 = false;
                    break;
                // From step 2 the Next button and next-arrow image replace Start. The
                // previous-arrow image stays hidden here.
                case 2:
                    StartButtonVisibility = Visibility.Collapsed;
                    NextButtonVisibility = Visibility.Visible;
                    SkipButtonVisibility = Visibility.Visible;
                    NextImageVisibility = Visibility.Visible;
                    DoneButtonVisibility = Visibility.Collapsed;
                    PrevImageVisibility = Visibility.Collapsed;
                    EnableCircle1 = false;
                    EnableCircle2 = true;
                    EnableCircle3 = false;
                    EnableCircle4 = false;
                    EnableCircle5 = false;
                    break;
                // Steps 3 and 4 show the same controls, both arrows plus Next and Skip, and differ
                // only in which circle is enabled.
                case 3:
                    StartButtonVisibility = Visibility.Collapsed;
                    NextButtonVisibility = Visibility.Visible;
                    SkipButtonVisibility = Visibility.Visible;
                    NextImageVisibility = Visibility.Visible;
                    PrevImageVisibility = Visibility.Visible;
                    DoneButtonVisibility = Visibility.Collapsed;
                    EnableCircle1 = false;
                    EnableCircle2 = false;
                    EnableCircle3 = true;
                    EnableCircle4 = false;
                    EnableCircle5 = false;
                    break;
                case 4:
                    StartButtonVisibility = Visibility.Collapsed;
                    NextImageVisibility = Visibility.Visible;
                    SkipButtonVisibility = Visibility.Visible;
                    NextButtonVisibility = Visibility.Visible;
                    PrevImageVisibility = Visibility.Visible;
                    DoneButtonVisibility = Visibility.Collapsed;
                    EnableCircle1 = false;
                    EnableCircle2 = false;
                    EnableCircle3 = false;
                    EnableCircle4 = true;
                    EnableCircle5 = false;
                    break;
                // Last screen: Done replaces Next and Skip, the next arrow hides, and the previous
                // arrow stays so the user can still step back to 4.
                case 5:
                    StartButtonVisibility = Visibility.Collapsed;
                    NextImageVisibility = Visibility.Collapsed;
                    SkipButtonVisibility = Visibility.Collapsed;
                    NextButtonVisibility = Visibility.Collapsed;
                    DoneButtonVisibility = Visibility.Visible;
                    PrevImageVisibility = Visibility.Visible;
                    EnableCircle1 = false;
                    EnableCircle2 = false;
                    EnableCircle3 = false;
                    EnableCircle4 = false;
                    EnableCircle5 = true;
                    break;
                // No property changes here, so the view keeps the step 5 layout. Whatever receives
                // DeviceBridgeTutorialMessage with DoneTutorial set to true handles closing.
                case 6:
                    WeakReferenceMessenger.Default.Send(new DeviceBridgeTutorialMessage() { DoneTutorial = true });
                    break;
                // Any other counter value leaves all properties as they were.
                default:
                    break;
            }
        }
    }
}
