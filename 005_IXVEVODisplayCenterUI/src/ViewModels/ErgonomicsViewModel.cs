/*
 * Runs a five-page ergonomics tutorial. Commands from the view call Get_Started, ShowTutorialPage,
 * Next_Page, Finish_Commands and Resume_Command, and these set bound Visibility, FontFamily and
 * Brush properties that raise change notifications. Progress lives in three places: a
 * VisitedPageModel, five per-page visited flags and the pageVisited count. ShowTutorialPage is the
 * only method that adds pages to the visited list, and after each call it redraws the progress
 * rectangles and the selected header. At construction, a registry check for the monitor's serial
 * number decides which entry buttons appear. Finish_Commands and the main-window closing handler
 * write the model back as JSON, and messenger handlers record viewed tooltips and redraw the
 * current page when the theme changes.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.ErgonomicsTutorial;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Media;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Every public property setter stores the value and raises a change notification by name on
    /// each assignment, even when the value is unchanged. Because of this, the repeated resets in
    /// ShowTutorialPage, SetDefaultStyle and Get_Started always refresh the bindings.
    /// </summary>
    public class ErgonomicsViewModel : ViewModelBase
    {
        #region Declaration
        /// <summary>
        /// Parameterless callback type for ErgonomicTutorialResetEvent. Handlers receive no sender
        /// or data, only the signal that Start Over is clearing the viewed tooltips.
        /// </summary>
        public delegate void ErgonomicTutorialReset();

        /// <summary>
        /// OEM MonitorDetail instance
        /// </summary>
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// Logger passed in at construction. It is also handed to ErgonomicHelper through
        /// SetLogger, so the helper's reads of saved state log to the same place.
        /// </summary>
        private readonly ILogger logger;
        /// <summary>
        /// IXVEVO Path note to resources.
        /// </summary>
        private readonly string appPath = "pack://application:,,,/";

        /// <summary>
        /// Contains List of pages, user had visited.
        /// </summary>
        private VisitedPageModel visitedPageModel;

        /// <summary>
        /// Contains user selected tutorial page.
        /// </summary>
        private ErgonomicsTutorialPages SelectedTutorialPage;

        /// <summary>
        /// Boolean member to flag display visited page.
        /// </summary>
        private bool displaySetUpVisited = false;

        /// <summary>
        /// Boolean member to flag sit better visited page
        /// </summary>
        private bool sitBetterVisited = false;

        /// <summary>
        /// Boolean member to flag work better visited page
        /// </summary>
        private bool workBetterVisited = false;

        /// <summary>
        /// Boolean member to flag see better visited page
        /// </summary>
        private bool seeBetterVisited = false;

        /// <summary>
        /// Boolean member to flag move better visited page
        /// </summary>
        private bool moveBetterVisited = false;

        /// <summary>
        /// Constant name for current page identifier in registry.
        /// </summary>
        private const string currentPageVisited = "CURRENTPAGE";

        /// <summary>
        /// This to holds the visiblity state of get started button.
        /// This can be set as Visibility.Hidden, Visiblity.Visible and Visibility.Collapsed
        /// Get Started button will be in Visible state if the page is tutorial page not visited before.
        /// </summary>
        private Visibility getStartedButtonVisibility;

        /// <summary>
        /// This to holds the visiblity state of Next button.
        /// This can be set as Visibility.Hidden, Visiblity.Visible and Visibility.Collapsed
        /// </summary>
        private Visibility nextButtonVisibility;

        /// <summary>
        /// This to holds the visiblity state of Finish later button.
        /// This can be set as Visibility.Hidden, Visiblity.Visible and Visibility.Collapsed
        /// </summary>
        private Visibility finishLaterButtonVisibility;

        /// <summary>
        /// This to holds the visiblity state of Resume button.
        /// This can be set as Visibility.Hidden, Visiblity.Visible and Visibility.Collapsed
        /// Resume button will be in Visible state if the tutorial is not compleated before and stored in registry
        /// Resume button will not displayed if the tutorial page was visited first time
        /// </summary>
        private Visibility resumeButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Member for start over button visibility.
        /// </summary>
        private Visibility startOverButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Member for review again click action.
        /// </summary>
        private Visibility reviewAgainButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Member to update tutorial page views.
        /// </summary>
        private int pageVisited;

        /// <summary>
        /// Member for ergonomics card visibility.
        /// </summary>
        private Visibility ergonomicsCardVisibility;

        /// <summary>
        /// Member for PDOB tutorial grid visibility.
        /// </summary>
        private Visibility pdobTutorialGridVisibility = Visibility.Collapsed;

        /// <summary>
        /// Member for display setup grid visibility state.
        /// </summary>
        private Visibility displaySetUpGrid_Visibility = Visibility.Collapsed;

        /// <summary>
        /// Member for see better grid visibility.
        /// </summary>
        private Visibility seeBetterGrid_Visibility = Visibility.Collapsed;

        /// <summary>
        /// Member for work better grid visibility.
        /// </summary>
        private Visibility workBetterGrid_Visibility = Visibility.Collapsed;

        /// <summary>
        /// Member for sit better grid visibility.
        /// </summary>
        private Visibility sitBetterGrid_Visibility = Visibility.Collapsed;

        /// <summary>
        /// Member for move better grid visiblity.
        /// </summary>
        private Visibility moveBetterGrid_Visibility = Visibility.Collapsed;

        /// <summary>
        /// Member to display red visited progress bar for tutorial page.
        /// </summary>
        private Visibility displaySetUpRect_Visibility;

        /// <summary>
        /// Member to display red visited progress bar for tutorial page.
        /// </summary>
        private Visibility seeBetterRect_Visibility;

        /// <summary>
        /// Member to display red visited progress bar for tutorial page.
        /// </summary>
        private Visibility workBetterRect_Visibility;

        /// <summary>
        /// Member to display red visited progress bar for tutorial page.
        /// </summary>
        private Visibility sitBetterRect_Visibility;

        /// <summary>
        ///  Member to display red visited progress bar for tutorial page.
        /// </summary>
        private Visibility moveBetterRect_Visibility;

        /// <summary>
        ///  Member to set finish button visibility.
        /// </summary>
        private Visibility finishButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Member to display font style for control name.
        /// </summary>
        private FontFamily displaySetupFont;

        /// <summary>
        /// Member to display font style for control name.
        /// </summary>
        private FontFamily seeBetterFont;

        /// <summary>
        /// Member to display font style for control name.
        /// </summary>
        private FontFamily workBetterFont;

        /// <summary>
        /// Member to display font style for control name.
        /// </summary>
        private FontFamily sitBetterFont;

        /// <summary>
        /// Member to display font style for control name.
        /// </summary>
        private FontFamily moveBetterFont;

        /// <summary>
        /// Member to display verticle line foreground.
        /// </summary>
        private Brush displaySetUpForeground;

        /// <summary>
        /// Member to display verticle line foreground.
        /// </summary>
        private Brush seeBetterForeground;

        /// <summary>
        /// Member to display verticle line foreground.
        /// </summary>
        private Brush workBetterForeground;

        /// <summary>
        /// Member to display verticle line foreground.
        /// </summary>
        private Brush sitBetterForeground;

        /// <summary>
        /// Member to display verticle line foreground.
        /// </summary>
        private Brush moveBetterForeground;
        #endregion

        #region Ctor
        /// <summary>
        /// initialise the commands and default state of PDOB tutorial page
        /// </summary>
        /// <param name="logInst">Log Instance.</param>
        /// <param name="monitor">Monitor Instance.</param>
        public ErgonomicsViewModel(ILogger logInst, MonitorDetail monitor)
        {
            logger = logInst;
            logger?.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Ergonomic View model");

            _monitorDetail = monitor;
            // Get Started, Start Over and Review Again all route to Get_Started, and only the
            // string parameter bound in the view tells them apart. Only the value "StartOver" also
            // clears the viewed tooltips and raises the reset event.
            GetStarted = new RelayCommand<string>(Get_Started);
            StartOver = new RelayCommand<string>(Get_Started);
            ReviewAgainCommand = new RelayCommand<string>(Get_Started);
            FinishCommands = new RelayCommand<string>(Finish_Commands);
            ResumeCommand = new RelayCommand<string>(Resume_Command);
            // NextPage takes no parameter because Next_Page works only from SelectedTutorialPage
            // and the five visited flags.
            NextPage = new RelayCommand(Next_Page);
            // Header clicks and the two hover commands receive the page enum from the view, so
            // each handler switches on that value and ignores anything outside the five pages.
            TutorialStepClick = new RelayCommand<ErgonomicsTutorialPages>(ShowTutorialPage);
            EventMouseLeave = new RelayCommand<ErgonomicsTutorialPages>(Mouse_leave);
            EventMouseEnter = new RelayCommand<ErgonomicsTutorialPages>(Mouse_enter);
            // Must be set before RegistryCheck, because RegistryCheck reads the saved session
            // through ErgonomicHelper.
            ErgonomicHelper.SetLogger(logger);
            // Removing the handler before adding it keeps it attached only once for this instance,
            // so the session is not written twice when the window closes.
            MainWindowClosing -= OnMainWindowClosing;
            MainWindowClosing += OnMainWindowClosing;
            // Registers for tooltip-viewed and theme-change messages; see SubscribeMsg for how
            // each is handled.
            SubscribeMsg();
            // Runs last, so the entry buttons reflect this monitor's saved state once the commands
            // and subscriptions are in place.
            RegistryCheck(monitor);
        }

        /// <summary>
        /// Saves the session when the main window closes. A tutorial left part-way can then be
        /// resumed on the next launch even if Finish Later was never pressed.
        /// </summary>
        private void OnMainWindowClosing(object sender, EventArgs e)
        {
            logger?.WriteLog(EventLevel.Informational, "Reg Write Current TutPage: ApplicationClose");
            SaveCurrentPageState();
        }

        /// <summary>
        /// Event handler to manage tutorial header mouse hover state.
        /// </summary>
        /// <param name="tutHeader"></param>
        private void Mouse_enter(ErgonomicsTutorialPages tutHeader)
        {
            try
            {

                // Hovering the selected header changes nothing, because it already shows the _Rg
                // font face and the highlight brush set by ShowTutorialPage and SetForeground.
                if (SelectedTutorialPage == tutHeader)
                {
                    // dont take action if the tutorial page is already selected.
                    return;
                }

                var brushConverter = new BrushConverter();
                Brush brush;

                // Uses the same highlight colour strings as SetForeground, one for the light theme
                // and one for the dark theme, so a hovered header looks like a selected one.
                if (ApplicationSetter.IsLightTheme)
                {
                    brush = (Brush)brushConverter
                        .ConvertFromString("#333333");                  
                }
                else
                {
                    brush = (Brush)brushConverter
                        .ConvertFromString("#FFFFFF");                    
                }

                // Each case switches one header to the _Rg font face and the highlight brush.
                // Mouse_leave reverses exactly these two properties for the same page.
                switch (tutHeader)
                {
                    case ErgonomicsTutorialPages.DisplaySetUp:
                        DisplaySetupFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        DisplaySetUpForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.SeeBetter:
                        SeeBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                        SeeBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.WorkBetter:
                        WorkBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        WorkBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.SitBetter:
                        SitBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        SitBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.MoveBetter:
                        MoveBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        MoveBetterForeground = brush;
                        break;
                    // Reached only for a value outside the five pages; it is logged and otherwise
                    // ignored.
                    default:
                        logger?.WriteLog(EventLevel.Warning, "ErgonomicsViewModel : TutorialStepMouseEnter Invalid Value Received");
                        break;
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// Event handler to manage tutorial header mouse hover state.
        /// </summary>
        /// <param name="tutHeader"></param>
        private void Mouse_leave(ErgonomicsTutorialPages tutHeader)
        {
            try
            {
                // The selected header keeps its highlight when the pointer leaves it; only the
                // other headers get the muted look.
                if (SelectedTutorialPage == tutHeader)
                {
                    // dont take action if the tutorial page is already selected.
                    return;
                }

                var brushConverter = new BrushConverter();
                Brush brush;

                // Uses the same muted colour strings as SetDefaultStyle, so a header left after
                // hovering matches one that was never hovered.
                if (ApplicationSetter.IsLightTheme)
                {
                    brush = (Brush)brushConverter
                        .ConvertFromString("#999999");
                }
                else
                {
                    brush = (Brush)brushConverter
                        .ConvertFromString("#666666");
                }

                // Restores the _Lt font face and the muted brush for the page whose header the
                // pointer left, whether or not that page was visited earlier.
                switch (tutHeader)
                {
                    case ErgonomicsTutorialPages.DisplaySetUp:
                        DisplaySetUpForeground = brush;
                        DisplaySetupFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
                        break;
                    case ErgonomicsTutorialPages.SeeBetter:
                        SeeBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
                        SeeBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.WorkBetter:
                        WorkBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
                        WorkBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.SitBetter:
                        SitBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
                        SitBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.MoveBetter:
                        MoveBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
                        MoveBetterForeground = brush;
                        break;
                    default:
                        logger?.WriteLog(EventLevel.Warning, "ErgonomicsViewModel : TutorialStepMouseLeave Invalid Value Received");
                        break;
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// Registry Validation levels to handle various states of the ergonomic tutorial.
        /// </summary>
        /// <param name="monitor">Monitor instance</param>
        private void RegistryCheck(MonitorDetail monitor)
        {
            try
            {
                // All four entry buttons start Hidden, and only those chosen below are made
                // Visible. If saved data exists but no model can be read from it, none of the four
                // is shown.
                GetStartedButtonVisibility = Visibility.Hidden;
                ResumeButtonVisibility = Visibility.Hidden;
                ReviewAgainButtonVisibility = Visibility.Hidden;
                StartOverButtonVisibility = Visibility.Hidden;
                // validate is first time the user visit the tutorial page
                var regDataExist = RegistryHandler.CheckKeyNameExistance(_monitorDetail.SerialNum, currentPageVisited, "SOFTWARE\\IXVEVO\\DisplayCenter");
                // Whether the CURRENTPAGE value exists under the DisplayCenter software path for
                // this serial number decides first visit versus returning visit.
                if (regDataExist)
                {
                    // The model is then taken from the helper's visitedPageModelObj field, not
                    // from this call's return value.
                    ErgonomicHelper.ReadVisitedPageState(monitor?.SerialNum);
                    visitedPageModel = ErgonomicHelper.visitedPageModelObj;
                    if (visitedPageModel != null)
                    {
                        // checking if the page visited earlier, but tutorial is stoped intermediate.
                        var listCount = visitedPageModel.VisitedPagesList.Count;
                        // Fewer than five recorded pages means an unfinished session, so Resume is
                        // offered and PageVisited is set to the count; Resume_Command later
                        // reopens the tutorial from that count. For example, a saved list of three
                        // pages shows Resume and sets PageVisited to 3, while a list of five shows
                        // Review Again instead.
                        if (listCount < 5)
                        {
                            ResumeButtonVisibility = Visibility.Visible;
                            PageVisited = listCount;
                        }
                        else
                        {
                            ReviewAgainButtonVisibility = Visibility.Visible;
                        }

                        // Start Over is offered for any saved session that could be read, finished
                        // or not.
                        StartOverButtonVisibility = Visibility.Visible;
                    }
                }
                else
                {
                    // Tutorial page is visited first time.
                    GetStartedButtonVisibility = Visibility.Visible;
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the navigation progress bar state for display setup page.
        /// </summary>
        public Visibility DisplaySetUpRect_Visibility
        {
            get => displaySetUpRect_Visibility;
            // Collapsed means this page's position has been counted in the progress. Only
            // Get_Started and ProgressBarUpdation write this property, always in step with the
            // other four rectangles.
            set
            {
                displaySetUpRect_Visibility = value;
                OnPropertyRaised("DisplaySetUpRect_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets the navigation progress bar state for see better page.
        /// </summary>
        public Visibility SeeBetterRect_Visibility
        {
            get => seeBetterRect_Visibility;
            // Collapsed once the count reaches 2 or more, as set by ProgressBarUpdation.
            set
            {
                seeBetterRect_Visibility = value;
                OnPropertyRaised("SeeBetterRect_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets the navigation progress bar state for work better page.
        /// </summary>
        public Visibility WorkBetterRect_Visibility
        {
            get => workBetterRect_Visibility;
            // Collapsed once the count reaches 3 or more, as set by ProgressBarUpdation.
            set
            {
                workBetterRect_Visibility = value;
                OnPropertyRaised("WorkBetterRect_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets the navigation progress bar state for sit better page.
        /// </summary>
        public Visibility SitBetterRect_Visibility
        {
            get => sitBetterRect_Visibility;
            // Collapsed once the count reaches 4 or more, as set by ProgressBarUpdation.
            set
            {
                sitBetterRect_Visibility = value;
                OnPropertyRaised("SitBetterRect_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets the navigation progress bar state for move better page.
        /// </summary>
        public Visibility MoveBetterRect_Visibility
        {
            get => moveBetterRect_Visibility;
            // Collapsed only at a count of exactly 5, the same step that swaps Next for Finish.
            set
            {
                moveBetterRect_Visibility = value;
                OnPropertyRaised("MoveBetterRect_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets display setup page visiblity state.
        /// </summary>
        public Visibility DisplaySetUpGrid_Visibility
        {
            get => displaySetUpGrid_Visibility;
            // Get_Started and ShowTutorialPage collapse all five page grids before making the
            // chosen one Visible, so at most one page grid is shown at a time.
            set
            {
                displaySetUpGrid_Visibility = value;
                OnPropertyRaised("DisplaySetUpGrid_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets See better page visiblity state.
        /// </summary>
        public Visibility SeeBetterGrid_Visibility
        {
            get => seeBetterGrid_Visibility;
            set
            {
                seeBetterGrid_Visibility = value;
                OnPropertyRaised("SeeBetterGrid_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets work better page visiblity state.
        /// </summary>
        public Visibility WorkBetterGrid_Visibility
        {
            get => workBetterGrid_Visibility;
            set
            {
                workBetterGrid_Visibility = value;
                OnPropertyRaised("WorkBetterGrid_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets sit better page visiblity state.
        /// </summary>
        public Visibility SitBetterGrid_Visibility
        {
            get => sitBetterGrid_Visibility;
            set
            {
                sitBetterGrid_Visibility = value;
                OnPropertyRaised("SitBetterGrid_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets move better page visiblity state.
        /// </summary>
        public Visibility MoveBetterGrid_Visibility
        {
            get => moveBetterGrid_Visibility;
            set
            {
                moveBetterGrid_Visibility = value;
                OnPropertyRaised("MoveBetterGrid_Visibility");
            }
        }

        /// <summary>
        /// Gets or sets display setup font state.
        /// </summary>
        public FontFamily DisplaySetupFont
        {
            get => displaySetupFont;
            // Switches between the _Lt font face for the unselected look and the _Rg face for the
            // selected, hovered or resumed-visited look. Each assignment builds a new FontFamily
            // from the pack URI base in appPath.
            set
            {
                displaySetupFont = value;
                OnPropertyRaised("DisplaySetupFont");
            }
        }

        /// <summary>
        /// Gets or sets see better font state.
        /// </summary>
        public FontFamily SeeBetterFont
        {
            get => seeBetterFont;
            set
            {
                seeBetterFont = value;
                OnPropertyRaised("SeeBetterFont");
            }
        }

        /// <summary>
        /// Gets or sets work better font state.
        /// </summary>
        public FontFamily WorkBetterFont
        {
            get => workBetterFont;
            set
            {
                workBetterFont = value;
                OnPropertyRaised("WorkBetterFont");
            }
        }

        /// <summary>
        /// Gets or set sit better font state.
        /// </summary>
        public FontFamily SitBetterFont
        {
            get => sitBetterFont;
            set
            {
                sitBetterFont = value;
                OnPropertyRaised("SitBetterFont");
            }
        }

        /// <summary>
        /// Gets or sets move better font state.
        /// </summary>
        public FontFamily MoveBetterFont
        {
            get => moveBetterFont;
            set
            {
                moveBetterFont = value;
                OnPropertyRaised("MoveBetterFont");
            }
        }

        /// <summary>
        /// Gets or sets display setup foreground state.
        /// </summary>
        public Brush DisplaySetUpForeground
        {
            get => displaySetUpForeground;
            // Holds either the muted brush from SetDefaultStyle or Mouse_leave, or the highlight
            // brush from SetForeground, Mouse_enter or Resume_Command. Which colour string is used
            // depends on ApplicationSetter.IsLightTheme when the brush is built.
            set
            {
                displaySetUpForeground = value;
                OnPropertyRaised("DisplaySetUpForeground");
            }
        }

        /// <summary>
        /// Gets or sets see better forecolor state.
        /// </summary>
        public Brush SeeBetterForeground
        {
            get => seeBetterForeground;
            set
            {
                seeBetterForeground = value;
                OnPropertyRaised("SeeBetterForeground");
            }
        }

        /// <summary>
        /// Gets or sets work better forecolor state.
        /// </summary>
        public Brush WorkBetterForeground
        {
            get => workBetterForeground;
            set
            {
                workBetterForeground = value;
                OnPropertyRaised("WorkBetterForeground");
            }
        }

        /// <summary>
        /// Gets or sets sit better forecolor state.
        /// </summary>
        public Brush SitBetterForeground
        {
            get => sitBetterForeground;
            set
            {
                sitBetterForeground = value;
                OnPropertyRaised("SitBetterForeground");
            }
        }

        /// <summary>
        /// Gets or sets move better forecolor state.
        /// </summary>
        public Brush MoveBetterForeground
        {
            get => moveBetterForeground;
            set
            {
                moveBetterForeground = value;
                OnPropertyRaised("MoveBetterForeground");
            }
        }

        /// <summary>
        /// Gets or sets get started button visiblity.
        /// </summary>
        public Visibility GetStartedButtonVisibility
        {
            get => getStartedButtonVisibility;
            // Made Visible only by RegistryCheck on a first visit. Finish_Commands collapses it
            // once a session has been saved.
            set
            {
                getStartedButtonVisibility = value;
                OnPropertyRaised("GetStartedButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets next button visiblity.
        /// </summary>
        public Visibility NextButtonVisibility
        {
            get => nextButtonVisibility;
            // ShowTutorialPage makes this Visible on every call, and ProgressBarUpdation collapses
            // it again when the count reaches 5.
            set
            {
                nextButtonVisibility = value;
                OnPropertyRaised("NextButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets finish later button visiblity.
        /// </summary>
        public Visibility FinishLaterButtonVisibility
        {
            get => finishLaterButtonVisibility;
            set
            {
                finishLaterButtonVisibility = value;
                OnPropertyRaised("FinishLaterButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets finish button visiblity.
        /// </summary>
        public Visibility FinishButtonVisibility
        {
            get => finishButtonVisibility;
            // Made Visible only by ProgressBarUpdation at a count of five. Each ShowTutorialPage
            // call collapses it first, so it shows only when the count is 5 at the time of that
            // call.
            set
            {
                finishButtonVisibility = value;
                OnPropertyRaised("FinishButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets resume button visiblity.
        /// </summary>
        public Visibility ResumeButtonVisibility
        {
            get => resumeButtonVisibility;
            // Also read by OnThemeChange: while Resume is Visible, the session is paused and theme
            // changes do not redraw the tutorial grid.
            set
            {
                resumeButtonVisibility = value;
                OnPropertyRaised("ResumeButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets Start over button visiblity.
        /// </summary>
        public Visibility StartOverButtonVisibility
        {
            get => startOverButtonVisibility;
            set
            {
                startOverButtonVisibility = value;
                OnPropertyRaised("StartOverButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets review again button visiblity.
        /// </summary>
        public Visibility ReviewAgainButtonVisibility
        {
            get => reviewAgainButtonVisibility;
            // Offered by RegistryCheck when all five pages were saved, and by Finish_Commands
            // after any command other than Finish Later.
            set
            {
                reviewAgainButtonVisibility = value;
                OnPropertyRaised("ReviewAgainButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the page number the user visited.
        /// </summary>
        public int PageVisited
        {
            get => pageVisited;
            // Count of distinct pages recorded in the current session, from 0 to 5.
            // ShowTutorialPage increments the backing field on a page's first visit, and
            // ProgressBarUpdation reads that field to decide how many rectangles to collapse.
            // RegistryCheck and Finish Later set it from the saved list's length, while
            // Get_Started and the Finish branch set it to 0.
            set
            {
                pageVisited = value;
                OnPropertyRaised("PageVisited");
            }
        }

        /// <summary>
        ///  Gets or sets the ergonomics card visiblity.
        /// </summary>
        public Visibility ErgonomicsCardVisibility
        {
            get => ergonomicsCardVisibility;
            // The card and the tutorial grid are switched as opposites. Get_Started and
            // Resume_Command hide the card while the tutorial opens, and Finish_Commands shows it
            // again.
            set
            {
                ergonomicsCardVisibility = value;
                OnPropertyRaised("ErgonomicsCardVisibility");
            }
        }

        /// <summary>
        /// Gets or sets PDOB tutorial page visiblity.
        /// </summary>
        public Visibility PDOBTutorialGridVisibility
        {
            get => pdobTutorialGridVisibility;
            // Made Visible by Get_Started and by each ShowTutorialPage call, and collapsed only by
            // Finish_Commands.
            set
            {
                pdobTutorialGridVisibility = value;
                OnPropertyRaised("PDOBTutorialGridVisibility");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets or sets the get started command.
        /// Get started click action to handle PDOB tutorial navigation.
        /// </summary>
        public RelayCommand<string> GetStarted { get; set; }

        /// <summary>
        /// Gets or sets next page button click action.
        /// </summary>
        public RelayCommand NextPage { get; set; }

        /// <summary>
        /// Gets or sets finish click action.
        /// </summary>
        public RelayCommand<string> FinishCommands { get; set; }

        /// <summary>
        /// Gets or sets resume button click action.
        /// </summary>
        public RelayCommand<string> ResumeCommand { get; set; }

        /// <summary>
        /// Gets or sets start over button click action.
        /// </summary>
        public RelayCommand<string> StartOver { get; set; }

        /// <summary>
        /// Gets or sets review again button click action.
        /// </summary>
        public RelayCommand<string> ReviewAgainCommand { get; set; }

        /// <summary>
        /// Gets or sets PDOB tutorial navigation progress bar click action.
        /// </summary>
        public RelayCommand<ErgonomicsTutorialPages> TutorialStepClick { get; set; }

        /// <summary>
        /// Gets or sets mouse leave event action.
        /// </summary>
        public RelayCommand<ErgonomicsTutorialPages> EventMouseLeave { get; set; }

        /// <summary>
        /// Gets or sets mouse hover event action.
        /// </summary>
        public RelayCommand<ErgonomicsTutorialPages> EventMouseEnter { get; set; }

        #endregion Commands

        #region Messages

        /// <summary>
        /// Raised with no arguments from InvokeErgonomicToolTipResetEvent during Start Over, before
        /// the visited tooltip list is cleared.
        /// </summary>
        public event ErgonomicTutorialReset ErgonomicTutorialResetEvent;

        #endregion Messages

        #region  Private Methods

        /// <summary>
        /// We can handle get started and start over.
        /// </summary>
        /// <param name="commandParam"></param>
        private void Get_Started(string commandParam)
        {
            try
            {
                logger?.WriteLog(EventLevel.Informational, "Get_Started: Get Started Button click");

                // A first visit has no model yet, so one is created here. Otherwise the loaded or
                // earlier model is reused and emptied; its LastVisitedPage is kept until the next
                // save overwrites it.
                if (visitedPageModel == null)
                {
                    visitedPageModel = new VisitedPageModel();
                }
                // The count, the visited list and the five flags are all reset together.
                // ShowTutorialPage needs the flags to be false so that DisplaySetUp is counted
                // again as the first page, giving a count of 1.
                PageVisited = 0;
                visitedPageModel.VisitedPagesList.Clear();
                NextButtonVisibility = Visibility.Visible;
                FinishLaterButtonVisibility = Visibility.Visible;
                FinishButtonVisibility = Visibility.Collapsed;
                ErgonomicsCardVisibility = Visibility.Collapsed;
                PDOBTutorialGridVisibility = Visibility.Visible;
                DisplaySetUpGrid_Visibility = Visibility.Collapsed;
                SeeBetterGrid_Visibility = Visibility.Collapsed;
                WorkBetterGrid_Visibility = Visibility.Collapsed;
                SitBetterGrid_Visibility = Visibility.Collapsed;
                MoveBetterGrid_Visibility = Visibility.Collapsed;
                // All rectangles start Visible, the same state ProgressBarUpdation leaves for a
                // count of zero.
                DisplaySetUpRect_Visibility = Visibility.Visible;
                SeeBetterRect_Visibility = Visibility.Visible;
                WorkBetterRect_Visibility = Visibility.Visible;
                SitBetterRect_Visibility = Visibility.Visible;
                MoveBetterRect_Visibility = Visibility.Visible;
                // Clears any highlight left from an earlier run, from Resume or from hovering
                // before the first page is highlighted.
                SetDefaultStyle();
                displaySetUpVisited = false;
                seeBetterVisited = false;
                workBetterVisited = false;
                sitBetterVisited = false;
                moveBetterVisited = false;
                // Only Start Over clears the viewed tooltips and notifies listeners. Get Started,
                // Review Again or any other parameter keeps the tooltip list, so a reviewed
                // tutorial still remembers which tips were seen.
                if (commandParam.Equals("StartOver"))
                {
                    InvokeErgonomicToolTipResetEvent();
                    visitedPageModel.VisitedToolTipList.Clear();
                }
                // Always opens the first page. With the flags reset, this adds DisplaySetUp to the
                // list and makes the count 1.
                ShowTutorialPage(ErgonomicsTutorialPages.DisplaySetUp);
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// This method to set default style state of each tutorial page.
        /// </summary>
        private void SetDefaultStyle()
        {
            // Puts every header in its unselected look: the _Lt font face and the theme's muted
            // brush. Only fonts and brushes change; visited flags, grids and the count are left
            // alone.
            DisplaySetupFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
            SeeBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            WorkBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            SitBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
            MoveBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified"); ;
            var brushConverter = new BrushConverter();
            Brush brush;
            // The brush is built once and shared by all five headers, so all five change together
            // when this runs.
            if (ApplicationSetter.IsLightTheme)
            {
                brush = (Brush)brushConverter.ConvertFromString("#999999");
            }
            else
            {
                brush = (Brush)brushConverter.ConvertFromString("#666666");
            }
            DisplaySetUpForeground = brush;
            SeeBetterForeground = brush;
            WorkBetterForeground = brush;
            SitBetterForeground = brush;
            MoveBetterForeground = brush;
        }

        /// <summary>
        /// Handles the PDOB tutorial page navigation.
        /// </summary>
        /// <param name="stepName"></param>
        private void ShowTutorialPage(ErgonomicsTutorialPages stepName)
        {
            try
            {
                // Shows the tutorial buttons again on every call, so that ProgressBarUpdation, run
                // at the end, can swap Next and Finish Later for Finish when the count is five.
                PDOBTutorialGridVisibility = Visibility.Visible;
                NextButtonVisibility = Visibility.Visible;
                FinishLaterButtonVisibility = Visibility.Visible;
                FinishButtonVisibility = Visibility.Collapsed;
                // All page grids close first so that only the requested page stays open.
                DisplaySetUpGrid_Visibility = Visibility.Collapsed;
                SeeBetterGrid_Visibility = Visibility.Collapsed;
                WorkBetterGrid_Visibility = Visibility.Collapsed;
                SitBetterGrid_Visibility = Visibility.Collapsed;
                MoveBetterGrid_Visibility = Visibility.Collapsed;
                switch (stepName)
                {
                    case ErgonomicsTutorialPages.DisplaySetUp:
                        // The visited flag means a page is counted once: revisiting it by header
                        // click, Next or a theme redraw adds nothing to the list and leaves the
                        // count unchanged. For example, opening DisplaySetUp, SeeBetter and then
                        // DisplaySetUp again gives a list of two pages and a count of 2.
                        if (!displaySetUpVisited)
                        {
                            visitedPageModel?.VisitedPagesList.Add(ErgonomicsTutorialPages.DisplaySetUp);
                            pageVisited++;
                        }
                        displaySetUpVisited = true;
                        DisplaySetUpGrid_Visibility = Visibility.Visible;
                        // SelectedTutorialPage is the value Next_Page advances from, the value the
                        // hover handlers compare against, and the value SaveCurrentPageState
                        // stores as LastVisitedPage.
                        SelectedTutorialPage = ErgonomicsTutorialPages.DisplaySetUp;
                        DisplaySetupFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        break;
                    case ErgonomicsTutorialPages.SeeBetter:
                        if (!seeBetterVisited)
                        {
                            visitedPageModel?.VisitedPagesList.Add(ErgonomicsTutorialPages.SeeBetter);
                            pageVisited++;
                        }
                        seeBetterVisited = true;
                        SeeBetterGrid_Visibility = Visibility.Visible;
                        SelectedTutorialPage = ErgonomicsTutorialPages.SeeBetter;
                        SeeBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        break;
                    case ErgonomicsTutorialPages.WorkBetter:
                        if (!workBetterVisited)
                        {
                            visitedPageModel?.VisitedPagesList.Add(ErgonomicsTutorialPages.WorkBetter);
                            pageVisited++;
                        }
                        workBetterVisited = true;
                        WorkBetterGrid_Visibility = Visibility.Visible;
                        SelectedTutorialPage = ErgonomicsTutorialPages.WorkBetter;
                        WorkBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        break;
                    case ErgonomicsTutorialPages.SitBetter:
                        if (!sitBetterVisited)
                        {
                            visitedPageModel?.VisitedPagesList.Add(ErgonomicsTutorialPages.SitBetter);
                            pageVisited++;
                        }
                        sitBetterVisited = true;
                        SitBetterGrid_Visibility = Visibility.Visible;
                        SelectedTutorialPage = ErgonomicsTutorialPages.SitBetter;
                        SitBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        break;
                    case ErgonomicsTutorialPages.MoveBetter:
                        if (!moveBetterVisited)
                        {
                            visitedPageModel?.VisitedPagesList.Add(ErgonomicsTutorialPages.MoveBetter);
                            pageVisited++;
                        }
                        moveBetterVisited = true;
                        MoveBetterGrid_Visibility = Visibility.Visible;
                        SelectedTutorialPage = ErgonomicsTutorialPages.MoveBetter;
                        MoveBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                        break;
                }

                // Order matters here. The progress uses the count just updated above, and
                // SetForeground then highlights the page whose font was just switched to the _Rg
                // face.
                ProgressBarUpdation();
                SetForeground(SelectedTutorialPage);
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// Set page specific foreground.
        /// </summary>
        /// <param name="SelectedPage"></param>
        private void SetForeground(ErgonomicsTutorialPages SelectedPage)
        {
            try
            {
                // Gives only the page passed in the highlight brush. Other headers keep whatever
                // brush they already had.
                var brushConverter = new BrushConverter();
                Brush brush;
                if (ApplicationSetter.IsLightTheme)
                {
                    brush = (Brush)brushConverter.ConvertFromString("#333333");
                }
                else
                {
                    brush = (Brush)brushConverter.ConvertFromString("#FFFFFF");
                }

                // A value outside the five pages matches no case and changes no brush.
                switch (SelectedPage)
                {
                    case ErgonomicsTutorialPages.DisplaySetUp:
                        DisplaySetUpForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.SeeBetter:
                        SeeBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.WorkBetter:
                        WorkBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.SitBetter:
                        SitBetterForeground = brush;
                        break;
                    case ErgonomicsTutorialPages.MoveBetter:
                        MoveBetterForeground = brush;
                        break;
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// Handles the tutorial progress bar.
        /// Visited pages will be shown as red verticle line.
        /// When all pages are visited, the finish button replaces next and finish later.
        /// </summary>
        private void ProgressBarUpdation()
        {
            try
            {
                // All rectangles are reset to Visible, then the first N by position are collapsed
                // for a count of N, whichever pages were actually visited. For example, a count of
                // 2 after visiting only WorkBetter and MoveBetter still collapses the DisplaySetUp
                // and SeeBetter rectangles.
                DisplaySetUpRect_Visibility = Visibility.Visible;
                SeeBetterRect_Visibility = Visibility.Visible;
                WorkBetterRect_Visibility = Visibility.Visible;
                SitBetterRect_Visibility = Visibility.Visible;
                MoveBetterRect_Visibility = Visibility.Visible;
                // A count of 0, or any value above 5, matches no case and leaves all five
                // rectangles Visible.
                switch (pageVisited)
                {
                    case 1:
                        DisplaySetUpRect_Visibility = Visibility.Collapsed;
                        break;
                    case 2:
                        DisplaySetUpRect_Visibility = Visibility.Collapsed;
                        SeeBetterRect_Visibility = Visibility.Collapsed;
                        break;
                    case 3:
                        DisplaySetUpRect_Visibility = Visibility.Collapsed;
                        SeeBetterRect_Visibility = Visibility.Collapsed;
                        WorkBetterRect_Visibility = Visibility.Collapsed;
                        break;
                    case 4:
                        DisplaySetUpRect_Visibility = Visibility.Collapsed;
                        SeeBetterRect_Visibility = Visibility.Collapsed;
                        WorkBetterRect_Visibility = Visibility.Collapsed;
                        SitBetterRect_Visibility = Visibility.Collapsed;
                        break;
                    // Five counted pages complete the run: the Finish button replaces Next and
                    // Finish Later.
                    case 5:
                        DisplaySetUpRect_Visibility = Visibility.Collapsed;
                        SeeBetterRect_Visibility = Visibility.Collapsed;
                        WorkBetterRect_Visibility = Visibility.Collapsed;
                        SitBetterRect_Visibility = Visibility.Collapsed;
                        MoveBetterRect_Visibility = Visibility.Collapsed;
                        NextButtonVisibility = Visibility.Collapsed;
                        FinishLaterButtonVisibility = Visibility.Collapsed;
                        FinishButtonVisibility = Visibility.Visible;
                        break;
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// This method lands user to next, when the next button clicked.
        /// If users had missed any tutorial page, it directs next available tutorial page.
        /// </summary>
        private void Next_Page()
        {
            try
            {
                // Before the last page, Next moves to the enum member whose underlying value is
                // one higher, whether or not that page was visited.
                if (SelectedTutorialPage != ErgonomicsTutorialPages.MoveBetter)
                {
                    SelectedTutorialPage += 1;
                    // ShowTutorialPage counts the new page only if its visited flag was still
                    // false.
                    ShowTutorialPage(SelectedTutorialPage);
                }
                else if (!displaySetUpVisited)
                {
                    // From MoveBetter, Next jumps back to the first page not yet visited, checked
                    // in the order DisplaySetUp, SeeBetter, WorkBetter, SitBetter. For example, on
                    // MoveBetter with only SeeBetter missing, Next opens SeeBetter. If all four
                    // are already visited, Next leaves the view as it is.
                    ShowTutorialPage(ErgonomicsTutorialPages.DisplaySetUp);
                }
                else if (!seeBetterVisited)
                {
                    ShowTutorialPage(ErgonomicsTutorialPages.SeeBetter);
                }
                else if (!workBetterVisited)
                {
                    ShowTutorialPage(ErgonomicsTutorialPages.WorkBetter);
                }
                else if (!sitBetterVisited)
                {
                    ShowTutorialPage(ErgonomicsTutorialPages.SitBetter);
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// Method to parse the Finish later and collect visited tutorial pages.
        /// This method will save the session state to the registry against the monitor serial number.
        /// </summary>
        /// <param name="command"></param>
        private void Finish_Commands(string command)
        {
            try
            {
                logger?.WriteLog(EventLevel.Informational, "Finish_Commands: Finish Button click");
                // Both Finish and Finish Later return to the card view, offer Start Over, and hide
                // Get Started and Review Again before the branch below picks the remaining button.
                PDOBTutorialGridVisibility = Visibility.Collapsed;
                ErgonomicsCardVisibility = Visibility.Visible;
                StartOverButtonVisibility = Visibility.Visible;
                GetStartedButtonVisibility = Visibility.Collapsed;
                ReviewAgainButtonVisibility = Visibility.Collapsed;
                // Finish Later keeps the session open: Resume is offered, and PageVisited matches
                // the saved list so a later resume continues the progress from there.
                if (command.Equals("FinishLaterButton"))
                {
                    ResumeButtonVisibility = Visibility.Visible;
                    PageVisited = visitedPageModel.VisitedPagesList.Count;
                }
                else
                {
                    // Any other parameter is treated as completion: Review Again replaces Resume
                    // and the count drops to 0. The visited list is still saved in full, so after
                    // a completed run of five pages RegistryCheck offers Review Again on the next
                    // launch.
                    ResumeButtonVisibility = Visibility.Hidden;
                    ReviewAgainButtonVisibility = Visibility.Visible;
                    PageVisited = 0;
                }
                // The session is written in both branches, after PageVisited has been set.
                SaveCurrentPageState();
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// Method can handle only resume state.
        /// This will read the session information to restore the user tutorial state.
        /// </summary>
        /// <param name="commandParam"></param>
        private void Resume_Command(string commandParam)
        {
            try
            {
                logger?.WriteLog(EventLevel.Informational, "Resume_Command: Resume Button click");
                ErgonomicsCardVisibility = Visibility.Collapsed;
                ResumeButtonVisibility = Visibility.Collapsed;
                // The logger is set again before reading. The helper's return value replaces any
                // model held since RegistryCheck, and a null result skips the restore steps below.
                ErgonomicHelper.SetLogger(logger);
                visitedPageModel = ErgonomicHelper.ReadVisitedPageState(_monitorDetail.SerialNum);
                if (visitedPageModel != null)
                {
                    // The muted default look is applied first, and then each page found in the
                    // saved list is highlighted, so restored headers show which pages were already
                    // seen.
                    SetDefaultStyle();

                    var brushConverter = new BrushConverter();
                    Brush brush;
                    // The highlight brush is built once here and applied to every restored page
                    // below.
                    if (ApplicationSetter.IsLightTheme)
                    {
                        brush = (Brush)brushConverter.ConvertFromString("#333333");
                    }
                    else
                    {
                        brush = (Brush)brushConverter.ConvertFromString("#FFFFFF");
                    }
                    // LastVisitedPage was stored by SaveCurrentPageState; it becomes the page
                    // reopened at the end of this method.
                    SelectedTutorialPage = visitedPageModel.LastVisitedPage;

                    List<ErgonomicsTutorialPages> visitedPages = visitedPageModel.VisitedPagesList;
                    // Restoring the flags from the list stops ShowTutorialPage from adding or
                    // counting those pages again; the count comes from PageVisited, set earlier by
                    // RegistryCheck or Finish Later. For example, a saved list of DisplaySetUp and
                    // SeeBetter with LastVisitedPage SeeBetter sets two flags and reopens
                    // SeeBetter without counting it. The count stays 2, so two rectangles are
                    // collapsed.
                    if (visitedPages.Contains(ErgonomicsTutorialPages.DisplaySetUp))
                    {
                        displaySetUpVisited = true;
                        DisplaySetUpForeground = brush;
                        DisplaySetupFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                    }
                    if (visitedPages.Contains(ErgonomicsTutorialPages.SeeBetter))
                    {
                        seeBetterVisited = true;
                        SeeBetterForeground = brush;
                        SeeBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                    }
                    if (visitedPages.Contains(ErgonomicsTutorialPages.WorkBetter))
                    {
                        workBetterVisited = true;
                        WorkBetterForeground = brush;
                        WorkBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                    }
                    if (visitedPages.Contains(ErgonomicsTutorialPages.SitBetter))
                    {
                        sitBetterVisited = true;
                        SitBetterForeground = brush;
                        SitBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                    }
                    if (visitedPages.Contains(ErgonomicsTutorialPages.MoveBetter))
                    {
                        moveBetterVisited = true;
                        MoveBetterForeground = brush;
                        MoveBetterFont = new FontFamily(new Uri(appPath), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified"); ;
                    }
                }
                // Runs even when no saved model was read, reopening whatever SelectedTutorialPage
                // already holds.
                ShowTutorialPage(SelectedTutorialPage);
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// This method to save current tutorial session state to the registry.
        /// </summary>
        private void SaveCurrentPageState()
        {
            try
            {
                logger?.WriteLog(EventLevel.Informational, "RegWriteCurrectTutPage: Writing visited page model to registry");
                // Records the page on screen as LastVisitedPage, so Resume can reopen that page
                // later.
                visitedPageModel.LastVisitedPage = SelectedTutorialPage;
                // Serializing the list of Ergonomic tutorial model to json format before writing to registry.
                JsonConvert.SerializeObject(visitedPageModel);
                string data = JsonConvert.SerializeObject(visitedPageModel);
                // The model is serialised to one JSON string and written under the CURRENTPAGE
                // name for this monitor's serial number, replacing the previous session. This is
                // the same value RegistryCheck tests for on the next construction.
                RegistryHandler.Write(_monitorDetail.SerialNum, currentPageVisited, data, "SOFTWARE\\IXVEVO\\DisplayCenter");
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        #endregion  Private Methods

        #region Helper Methods

        /// <summary>
        /// Messanger helper methods.
        /// </summary>
        internal void SubscribeMsg()
        {
            // WeakReferenceMessenger holds this view model only weakly as the recipient, so the
            // registrations alone do not keep it alive. Both handlers receive messages sent
            // through the default messenger.
            WeakReferenceMessenger.Default.Register<ErgonomicToolTipMessageModel>(this, UpdateToolTipstate);
            WeakReferenceMessenger.Default.Register<ThemeChangeMessageModel>(this, OnThemeChange);
        }

        private void OnThemeChange(object recipient, ThemeChangeMessageModel msg)
        {
            // Nothing to redraw before any page has been counted, or while a paused session waits
            // on Resume; in every other case the current page is shown again so its highlight
            // brush is rebuilt for the new theme.
            if (pageVisited == 0 || ResumeButtonVisibility == Visibility.Visible)
            {
                // nothing to update tutorial page not visited yet.
                return;
            }
            // ShowTutorialPage counts a page only on its first visit, so this redraw does not move
            // the progress when the selected page is already visited.
            ShowTutorialPage(SelectedTutorialPage);
        }

        /// <summary>
        /// To maintain tooltip content, that user already viewed.
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="msg"></param>
        private void UpdateToolTipstate(object recipient, ErgonomicToolTipMessageModel msg)
        {
            try
            {
                // Each tooltip identifier is kept only once, so repeated views of the same tip are
                // ignored. The list is saved with the model and cleared only by Start Over.
                if (!visitedPageModel.VisitedToolTipList.Contains(msg.ErgonomicToolTip))
                {
                    visitedPageModel.VisitedToolTipList.Add(msg.ErgonomicToolTip);
                }
            }
            catch (Exception error)
            {
                logger.LogException(error);
            }
        }

        /// <summary>
        /// To reset ergonomic tutorial page related objects.
        /// </summary>
        internal void InvokeErgonomicToolTipResetEvent()
        {
            logger?.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Invoked Ergonomic tutorial tool tip reset event");
            // The null-conditional call makes raising the event do nothing when no handler is
            // attached. Handlers run synchronously, before Get_Started clears VisitedToolTipList.
            ErgonomicTutorialResetEvent?.Invoke();
        }
        #endregion
    }
}
