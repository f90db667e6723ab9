/*
 * Drives the sharpness card, which is shown only when the monitor reports the SHARPNESS feature;
 * the slider's range and value come from the monitor. InitializeViewModelAsync runs
 * CheckVisibilityAsync, which reads the supported sub-values to choose the range, loads the
 * current value and creates the slider commands. A user change goes through SelectedSharpness,
 * which writes to the monitor and keeps the new value only when the write succeeds. After
 * StartOSDSync registers with the notification helper, changes made on the monitor's on-screen
 * menu are read back and shown without being written again. This is skipped while the mouse down
 * and up commands mark a slider drag as in progress.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.Displays.Log;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class SharpnessViewModel : ViewModelBase
    {

        #region Private variables
        /// <summary>
        /// Used only by StartOSDSync, to register the SHARPNESS callback.
        /// </summary>
        IXVEVO.DisplayCenter.UI.Helpers.OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Its SerialNum identifies the monitor in every display handler call in this class.
        /// </summary>
        private readonly MonitorDetail monitorDetail;

        /// <summary>
        /// Instance of the logger interface.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Instance of the display handler interface.
        /// </summary>
        private readonly IDisplayHandler displayHandler;

        /// <summary>
        /// Sharpness value selected.
        /// </summary>
        private int selectedSharpness;
        /// <summary>
        /// Max Sharpness value.
        /// </summary>
        private double maxSharpnessValue;
        /// <summary>
        /// Min sharpness value.
        /// </summary>
        private double minSharpnessValue;

        /// <summary>
        /// True when the sub-value list contains GAMEBOOST, which switches the slider to the signed
        /// range of -3 to 3.
        /// </summary>
        private bool isMegadrive;

        /// <summary>
        /// Range bounds chosen by CheckVisibilityAsync: -3 to 3 when GAMEBOOST is listed, otherwise
        /// an upper bound of 7 with a lower bound of 0 or 1, depending on whether GAMEBOOST_OFF is
        /// listed.
        /// </summary>
        private const int maxsharpness = 7;
        private const int minSharpness = 0;
        private const int maxMegaDriveSharpnes = 3;
        private const int minMegaDriveSharpnes = -3;
        private const int minSharpnessOne = 1;

        /// <summary>
        /// Value to determine if the sharpness is changing to sync 
        /// it correctly with the OSD.
        /// Enabled by a mouse down event and disabled by a mouse up.
        /// </summary>
        private bool valueChanging;

        /// <summary>
        /// supported values in the sharpness list
        /// </summary>
        private ObservableCollection<SubVcpFunction> supportedValues;
        /// <summary>
        /// sharpness card visibility
        /// </summary>
        private Visibility cardVisibility;

        #endregion

        #region Command
        /// <summary>
        /// Both commands are assigned only inside CheckVisibilityAsync when SHARPNESS is supported,
        /// so they stay null otherwise.
        /// </summary>
        public RelayCommand SliderMouseButtonDown
        {
            get;
            set;
        }

        public RelayCommand SliderMouseButtonUP
        {
            get;
            set;
        }
        #endregion

        #region Public Variables

        /// <summary>
        /// Max sharpness value
        /// </summary>
        public double MaxSharpnessValue
        {
            get
            {
                return maxSharpnessValue;
            }
            set
            {
                maxSharpnessValue = value;               
                OnPropertyRaised("MaxSharpnessValue");
            }
        }

        /// <summary>
        /// Min sharpness value
        /// </summary>
        public double MinSharpnessValue
        {
            get
            {
                return minSharpnessValue;
            }
            set
            {
                minSharpnessValue = value;               
                OnPropertyRaised("MinSharpnessValue");
            }
        }
        /// <summary>
        /// sharpness card visibility
        /// </summary>
        public Visibility CardVisibility
        {
            get
            {
                return cardVisibility;
            }
            set
            {
                cardVisibility = value;
                OnPropertyRaised("CardVisibility");
            }
        }
        /// <summary>
        /// list of supported values in sharpness card
        /// </summary>
        public ObservableCollection<SubVcpFunction> SupportedValues
        {
            get
            {
                return supportedValues;
            }
            set
            {
                supportedValues = value;
                OnPropertyRaised("SupportedValues");
            }
        }

        /// <summary>
        /// Sharpness value selected.
        /// </summary>
        public int SelectedSharpness
        {
            get
            {
                return selectedSharpness;
            }

            set
            {
                // An equal value stops here before any write. Otherwise the monitor is written
                // first, and the field changes and the notification fires only if SetSharpness
                // returns true; a failed write leaves both untouched.
                if ((value != selectedSharpness) && displayHandler.SetSharpness(monitorDetail.SerialNum, value))
                {
                    selectedSharpness = value;
                    OnPropertyRaised("SelectedSharpness");
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SharpnessViewModel(ILogger loggerInstance, IDisplayHandler handler,MonitorDetail monitor, IXVEVO.DisplayCenter.UI.Helpers.OSDNotificationHelper oSDNotification)
        {
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;
            logger.WriteLog(EventLevel.Informational, "Inside Sharpness Card View Model");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
          // The card's visibility, range, current value and commands are all set up in this one
          // call.
          await  CheckVisibilityAsync();
        }

        #endregion        

        #region Private Methods

        /// <summary>
        /// Handle the slider mouse up event.
        /// </summary>
        private void SliderMouseUp()
        {
            // Cleared on mouse up, so OSD notifications update the slider again.
            valueChanging = false;
        }

        /// <summary>
        /// Handle the slider mouse down event.
        /// </summary>
        private void SliderMouseDown()
        {
            // Set on mouse down, so UpdateUISharpness skips OSD reads while the user drags.
            valueChanging = true;
        }


        /// <summary>
        /// Determines the visibility of the different controls.
        /// Checks if the monitor was already initialized as well to prevent
        /// various calls.
        /// </summary>
        private async Task CheckVisibilityAsync()
        {
          try
          {
            // Any exception from these device calls is logged, and the card stays in whatever
            // state it had reached.
            if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum , VcpFunction.SHARPNESS))
            {
              // Assigned to the field, so no SupportedValues notification is raised here.
              supportedValues = displayHandler.GetSubFeatureValues(monitorDetail.SerialNum, VcpFunction.SHARPNESS);
              CardVisibility = Visibility.Visible;
              // The GAMEBOOST entry takes priority: when present, GAMEBOOST_OFF is not consulted.
              if (supportedValues.Contains(SubVcpFunction.GAMEBOOST))
              {
                logger.WriteLog(EventLevel.Informational, "Sharpness ViewModel: Mega drive ");
                isMegadrive = true;
                MinSharpnessValue = minMegaDriveSharpnes;
                MaxSharpnessValue = maxMegaDriveSharpnes;
              }
              else
              {
                isMegadrive = false;
                // Example: a list with GAMEBOOST_OFF but no GAMEBOOST gives a range of 0 to 7; a
                // list with neither gives 1 to 7.
                MinSharpnessValue = supportedValues.Contains(SubVcpFunction.GAMEBOOST_OFF) ? minSharpness : minSharpnessOne;
                MaxSharpnessValue = maxsharpness;
              }
              // The field is set directly, so the value read from the monitor is not sent back
              // through SetSharpness. If the read fails, the previous value stays (0 on the first
              // run).
              if (displayHandler.GetSharpness(monitorDetail.SerialNum, out int sharpnessValue))
              {
                selectedSharpness = sharpnessValue;
                OnPropertyRaised("SelectedSharpness");
              }
              SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
              SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
            }
            else
            {
              // Unsupported monitors get a collapsed card and no commands.
              CardVisibility = Visibility.Collapsed;
            }
          }catch(Exception e)
          {
            logger.LogException(e);
          }
        }
        /// <summary>
        /// Get the sharpness value from the sub VCP
        /// </summary>
        /// <param name="sharpnessValue"></param>
        /// <returns></returns>
        private static int GetSharpnessValue(SubVcpFunction sharpnessValue)
        {
            switch (sharpnessValue)
            {
                case SubVcpFunction.SHARPNESS_0:
                case SubVcpFunction.NORMAL:
                    return 0;

                case SubVcpFunction.SHARPNESS_1:
                case SubVcpFunction.GAMEBOOST_1:
                    return 1;

                case SubVcpFunction.SHARPNESS_2:
                case SubVcpFunction.GAMEBOOST_2:
                    return 2;

                case SubVcpFunction.SHARPNESS_3:
                case SubVcpFunction.GAMEBOOST_3:
                    return 3;
                case SubVcpFunction.SHARPNESS_4:
                    return 4;
                case SubVcpFunction.SHARPNESS_5:
                    return 5;
                case SubVcpFunction.SHARPNESS_6:
                    return 6;
                case SubVcpFunction.SHARPNESS_7:
                    return 7;
                case SubVcpFunction.SHARPNESS_8:
                    return 8;
                case SubVcpFunction.GAMEBOOST_MINUS_3:
                    return -3;
                case SubVcpFunction.GAMEBOOST_MINUS_2:
                    return -2;
                case SubVcpFunction.GAMEBOOST_MINUS_1:
                    return -1;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// Gets the sharpness from sub VCP
        /// </summary>
        /// <param name="sharpnessValue"></param>
        /// <returns></returns>
        private SubVcpFunction GetSharnessSubVcp(int sharpnessValue)
        {
            switch (sharpnessValue)
            {
                case 0:
                    return isMegadrive ? SubVcpFunction.NORMAL : SubVcpFunction.SHARPNESS_0;

                case 1:
                    return isMegadrive ? SubVcpFunction.GAMEBOOST_1 : SubVcpFunction.SHARPNESS_1;

                case 2:
                    return isMegadrive ? SubVcpFunction.GAMEBOOST_2 : SubVcpFunction.SHARPNESS_2;

                case 3:
                    return isMegadrive ? SubVcpFunction.GAMEBOOST_3 : SubVcpFunction.SHARPNESS_3;
                case 4:
                    return SubVcpFunction.SHARPNESS_4;
                case 5:
                    return SubVcpFunction.SHARPNESS_5;
                case 6:
                    return SubVcpFunction.SHARPNESS_6;
                case 7:
                    return SubVcpFunction.SHARPNESS_7;
                case 8:
                    return SubVcpFunction.SHARPNESS_8;
                case -3:
                    return SubVcpFunction.GAMEBOOST_MINUS_3;
                case -2:
                    return SubVcpFunction.GAMEBOOST_MINUS_2;
                case -1:
                    return SubVcpFunction.GAMEBOOST_MINUS_1;
                default:
                    return (SubVcpFunction)(-1);
            }
        }
        #endregion

        #region OSD Sync

        /// <summary>
        /// To update UI when VCP codes are changed from monitor side
        /// </summary>
        /// <param name="value"></param>
        public void UpdateUi(int value)
        {
            // Bypasses the setter, so a value reported by the monitor is shown without being
            // written back to it.
            selectedSharpness = value;
            OnPropertyRaised("SelectedSharpness");
            logger.WriteLog(EventLevel.Informational, $"sharpness card OSD sync: UI updated with value {value}");
        }
        /// <summary>
        /// Starts OSD monitoring
        /// </summary>
        /// <returns></returns>
        public override async Task StartOSDSync()
        {
            // The callback ignores which function fired and always re-reads sharpness from the
            // monitor.
            await notificationHelper.RegisterOSDNotification(VcpFunction.SHARPNESS, SharpnessChanged);
        }
        /// <summary>
        /// Callback function to handle VCP changes from monitor
        /// </summary>
        /// <param name="function"></param>
        private void SharpnessChanged(VcpFunction function)
        {
            UpdateUISharpness();
        }
        /// <summary>
        /// updates Ui controls for sharpness
        /// </summary>
        private void UpdateUISharpness()
        {
            // While the slider is held, OSD reads are skipped, so the monitor's report does not
            // move the slider during the user's drag.
            if (!valueChanging)
            {
                //Update sharpness value.
                if (displayHandler.GetSharpness(monitorDetail.SerialNum, out int sharpnessValue))
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() => {
                        UpdateUi(sharpnessValue);
                    });
                }
            }
        }
        #endregion
    }

}
