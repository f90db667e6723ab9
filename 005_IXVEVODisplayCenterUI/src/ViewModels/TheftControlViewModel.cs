/*
 * Arms and disarms a monitor's anti-theft lock with a PIN typed into PasswordBox controls, changes
 * that PIN, and stores the lock state and the encrypted PIN in the registry under the monitor's
 * serial number. InitializeViewModelAsync must run before the commands: it shows the card only
 * when the monitor supports theft control, creates the cipher, raises the time-out to at least 5
 * and picks the first panel from the monitor's deterrence state. Each command splits the PIN into
 * two numbers, sends them with an on or off command, then waits and reads the deterrence state
 * back to learn whether the PIN was accepted. The theftMode field, the panels and the alerts
 * follow that read-back result.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.Displays.Crypto;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class TheftControlViewModel : ViewModelBase
    {
        private readonly ILogger logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetails;
        /// <summary>
        /// Last known deterrence state, set from the value read back after each command and written
        /// as TheftStatus to the registry.
        /// </summary>
        private SubVcpFunction theftMode;
        /// <summary>
        /// Time-out sent before every arm and again after each arm or disarm result; starts at 5,
        /// the same floor CheckVisibilityAsync enforces.
        /// </summary>
        private int theftTime = 5;
        private Visibility cardVisibility;
        /// <summary>
        /// EnableTheftOnWindow is the panel for turning the lock on and is shown while deterrence
        /// is off; EnableTheftOffWindow is its counterpart, shown while deterrence is on.
        /// </summary>
        private Visibility enableTheftOnWindow;
        private Visibility enableTheftOffWindow;
        private Visibility enableTheftPinChangeWindow;
        /// <summary>
        /// WrongPin, InvalidPin and TheftEnableError are the alerts for a rejected disarm, a
        /// rejected current PIN during a PIN change, and a failed arm.
        /// </summary>
        private Visibility wrongPin;
        private Visibility invalidPin;
        private Visibility theftEnableError;

        /// <summary>
        /// Created only in CheckVisibilityAsync when the feature is supported; until then the ?.
        /// calls that encrypt PINs yield null.
        /// </summary>
        private CipherHandler cipherObj;

        /// <summary>
        /// RelayCommand for enabling theft
        /// </summary>
        public RelayCommand<PasswordBox> EnableTheftCommand { get; set; }

        /// <summary>
         /// RelayCommand for to disable the theft window
         /// </summary>
        public RelayCommand<PasswordBox> DisableTheftCommand { get; set; }

        /// <summary>
        ///  RelayCommand for show the pin change window
        /// </summary>
        public RelayCommand PinChangeCommand { get; set; }

        /// <summary>
        /// RelayCommand for cancel button
        /// </summary>
        public RelayCommand Cancel { get; set; }

        /// <summary>
        /// RelayCommand for button click
        /// </summary>
        public RelayCommand<object[]> NewPin { get; set; }


        /// <summary>
        /// Constructor for the Theft control view Model
        /// </summary>
        /// <param name="loggerInstance">Logger Instance</param>
        /// <param name="monitorDetail">MonitorDetail</param>
        /// <param name="displayHandler">Display Handler</param>
        public TheftControlViewModel(ILogger loggerInstance, MonitorDetail monitorDetail, IDisplayHandler displayHandler)
        {
            // Only wires the commands; the monitor is not queried until InitializeViewModelAsync
            // runs.
            logger = loggerInstance;
            _monitorDetails = monitorDetail;
            _displayHandler = displayHandler;
            logger.WriteLog(EventLevel.Informational, "TheftControlViewModel");
            // The enable and disable commands take the PasswordBox itself, and NewPin takes an
            // array of two boxes, so PIN text is read only when a command runs.
            EnableTheftCommand = new RelayCommand<PasswordBox>(TheftButtonEnableClick);
            DisableTheftCommand = new RelayCommand<PasswordBox>(TheftButtonDisableClick);
            PinChangeCommand = new RelayCommand(PinChangeButtonClick);
            NewPin = new RelayCommand<object[]>(PinChangeAction);
            Cancel = new RelayCommand(CancelButtonClick);
        }

        /// <summary>
        /// Calls the ui models initial method to fetch the values used in initial screening
        /// </summary>
        /// <returns>Task as an async method</returns>
        public override async Task InitializeViewModelAsync()
        {
            // CheckVisibilityAsync catches and logs its own exceptions, so device errors during
            // setup are logged rather than thrown from here.
            await CheckVisibilityAsync();
        }

        /// <summary>
        /// PIN CHANGE
        /// Visibility status:PinChange card
        /// </summary>
        public Visibility CardVisibility
        {
            get
            {
                return cardVisibility;
            }
            set
            {
                SetProperty(ref cardVisibility, value);
            }
        }

        /// <summary>
        /// Theft time-out value, written to the monitor when it changes
        /// </summary>
        public int TheftTime
        {
            get
            {
                return theftTime;
            }
            set
            {
                // An equal value returns early, so assigning the current value sends nothing to
                // the monitor; a different value is written back through SetTheftTimeOut.
                if (theftTime == value)
                {
                    return;
                }
                SetProperty(ref theftTime, value);
                SetTheftTimeOut(theftTime);
            }
        }

        /// <summary>
        ///THEFT-ON (FREE FALL)
        /// Visibility status: Alert when pin is entering is Wrong
        /// </summary>
        public Visibility WrongPin
        {
            get
            {
                return wrongPin;
            }
            set
            {
                SetProperty(ref wrongPin, value);
            }
        }

        /// <summary>
        /// THEFT-ON (ENABLE THEFT)
        /// Visibility status: Alert when theft is not enabled
        /// </summary>
        public Visibility TheftEnableError
        {
            get
            {
                return theftEnableError;
            }
            set
            {
                SetProperty(ref theftEnableError, value);
            }
        }

        /// <summary>
        /// Visibility status:Theft On window
        /// </summary>

        public Visibility EnableTheftOnWindow
        {
            get
            {
                return enableTheftOnWindow;
            }
            set
            {
                SetProperty(ref enableTheftOnWindow, value);
            }
        }

        /// <summary>
        /// Visibility status: Theft Off window
        /// </summary>

        public Visibility EnableTheftOffWindow
        {
            get
            {
                return enableTheftOffWindow;
            }
            set
            {
                SetProperty(ref enableTheftOffWindow, value);
            }
        }

        /// <summary>
        /// Visibility status: Alert when the current pin is invalid
        /// </summary>
        public Visibility InvalidPin
        {
            get
            {
                return invalidPin;
            }
            set
            {
                SetProperty(ref invalidPin, value);
            }
        }

        /// <summary>
        /// PIN CHANGE
        /// Visibility status: Theft Pin change window
        /// </summary>
        public Visibility EnableTheftPinChangeWindow
        {
            get
            {
                return enableTheftPinChangeWindow;
            }
            set
            {
                SetProperty(ref enableTheftPinChangeWindow, value);
            }
        }

        /// <summary>
        /// Check visibility for Theft control
        /// </summary>
        private async Task CheckVisibilityAsync()
        {
            try
            {
                var result = await _displayHandler.IsFeatureSupportedAsync(_monitorDetails.SerialNum, VcpFunction.CrPTheftControl);

                // When theft control is unsupported, the card is collapsed and none of the setup
                // below runs, which leaves cipherObj null.
                if (result)
                {
                    logger.WriteLog(EventLevel.Informational, "TheftControlViewModel Feature Exist");
                    CardVisibility = Visibility.Visible;
                    WrongPin = Visibility.Collapsed;
                    TheftEnableError = Visibility.Collapsed;
                    InvalidPin = Visibility.Collapsed;
                    cipherObj = new CipherHandler();

                    //To get the theft mode and enable disable it.

                    int timeOut = 0;
                    _displayHandler.GetTheftTimeOut(_monitorDetails.SerialNum, out timeOut);
                    // Example: a stored 3 becomes 5. The field already starts at 5, so the
                    // TheftTime setter returns early and sends nothing; the explicit
                    // SetTheftTimeOut call is what writes 5 to the monitor. A stored 10 instead
                    // goes through the setter, which writes 10 back.
                    if (timeOut < 5)
                    {
                        TheftTime = 5;
                        _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, TheftTime);
                    }
                    else
                    {
                        TheftTime = timeOut;
                    }
                    logger.WriteLog(EventLevel.Informational, "Current theft time-out value" + TheftTime.ToString());

                    SubVcpFunction theftMode = default;
                    // The lock state picks the first panel: TheftDeterrenceOn shows the disable
                    // panel, any other value shows the enable panel, and the pin change panel
                    // starts hidden either way.
                    _displayHandler.GetTheftDeterrence(_monitorDetails.SerialNum, out theftMode);
                    this.theftMode = theftMode;
                    logger.WriteLog(EventLevel.Informational, "Theft Deterrence Mode FA is" + this.theftMode.ToString());
                    if (this.theftMode == SubVcpFunction.TheftDeterrenceOn)
                    {
                        EnableTheftOnWindow = Visibility.Collapsed;
                        EnableTheftPinChangeWindow = Visibility.Collapsed;
                        EnableTheftOffWindow = Visibility.Visible;
                    }
                    else
                    {
                        EnableTheftOffWindow = Visibility.Collapsed;
                        EnableTheftPinChangeWindow = Visibility.Collapsed;
                        EnableTheftOnWindow = Visibility.Visible;
                    }

                    // Records the state just read from the monitor, so the registry matches the
                    // device each time a supported monitor is loaded.
                    RegistryHandler.Write(_monitorDetails.SerialNum, "TheftStatus", theftMode, "SOFTWARE\\IXVEVO\\DisplayCenter");
                }
                else
                {
                    CardVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Close the popup
        /// </summary>
        private void CancelButtonClick()
        {
            //navigate to default page
            EnableTheftOffWindow = Visibility.Visible;
            // Undoes PinChangeButtonClick: the pin change panel hides and the disable panel
            // returns, and no command is sent to the monitor.
            EnableTheftPinChangeWindow = Visibility.Collapsed;
        }

        /// <summary>
        /// GET,SET,DISABLE and ENABLE theft using new pin
        /// </summary>
        /// <param name="passwordBox">passwordBox</param>
        private void PinChangeAction(object[] passwordBox)
        {
            try
            {
                // Expects the current PIN box at index 0 and the new PIN box at index 1; any other
                // element types do nothing, and an array shorter than two throws
                // IndexOutOfRangeException, which the catch logs.
                if (passwordBox[0] is PasswordBox currentPassword && passwordBox[1] is PasswordBox newPassword)
                {
                    logger.WriteLog(EventLevel.Informational, "Inside theft pin change method");
                    string currPass = currentPassword.Password;
                    string newPass = newPassword.Password;
                    int lowPass;
                    int highPass;
                    // A current PIN that fails to split (shorter than 4 characters or not numeric)
                    // ends the change with no alert shown.
                    var result1 = SplitPassword(currPass, out lowPass, out highPass);
                    if (result1)
                    {
                        //if the split password is correct, then disbaling theft using current pin.
                        DisableTheft(lowPass, highPass);
                        // The change works by disarming with the current PIN and re-arming with
                        // the new one; if deterrence still reads on after the disarm attempt, the
                        // current PIN was rejected.
                        var pinChange = TheftStatus();
                        if (!pinChange)
                        {
                            //if disable theft is successful, then enable theft using new pin.
                            logger.WriteLog(EventLevel.Informational, "Pin change: Theft Disabled.");
                            result1 = SplitPassword(newPass, out lowPass, out highPass);
                            if (result1)
                            {
                                EnableTheft(lowPass, highPass);
                                pinChange = TheftStatus();
                            }
                            // Only a confirmed re-arm stores the new PIN. If the re-arm is not
                            // confirmed, the lock is set and recorded as off, and the enable panel
                            // is shown with its error alert.
                            if (pinChange)
                            {
                                // Encrypted with the same cipher as in TheftButtonEnableClick and
                                // stored under TheftPin, replacing the previous PIN.
                                string result = cipherObj?.encryptData(newPass);
                                RegistryHandler.Write(_monitorDetails.SerialNum, "TheftPin", result, "SOFTWARE\\IXVEVO\\DisplayCenter");
                                logger.WriteLog(EventLevel.Informational, "Pin change: Pin changed successfully");
                                EnableTheftOffWindow = Visibility.Visible;
                                EnableTheftPinChangeWindow = Visibility.Collapsed;
                                InvalidPin = Visibility.Collapsed;
                            }
                            else
                            {
                                theftMode = SubVcpFunction.TheftDeterrenceOff;
                                _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOff);
                                RegistryHandler.Write(_monitorDetails.SerialNum, "TheftStatus", theftMode, "SOFTWARE\\IXVEVO\\DisplayCenter");
                                EnableTheftPinChangeWindow = Visibility.Collapsed;
                                EnableTheftOnWindow = Visibility.Visible;
                                TheftEnableError = Visibility.Visible;
                                logger.WriteLog(EventLevel.Warning, "Pin change: Theft Enabled Failed using new pin.");
                            }
                        }
                        else
                        {
                            // This alert is collapsed again by CheckVisibilityAsync or a
                            // successful pin change.
                            InvalidPin = Visibility.Visible;
                            logger.WriteLog(EventLevel.Warning, "Pin change: Invalid current pin");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogException(e);
            }
        }
        /// <summary>
        /// Split the joint password to 2 password
        /// </summary>
        /// <param name="password">joint password</param>
        /// <param name="lowPass">low password</param>
        /// <param name="highPass">high password</param>
        /// <returns></returns>
        private bool SplitPassword(string password, out int lowPass, out int highPass)
        {
            try
            {
                // Splits a digit string into the two numbers sent as low and high PIN. Examples:
                // "1234" gives 12 and 34; "12345" gives 12 and 345; "123456" gives 123 and 456,
                // and for longer input the characters after the sixth are not used.
                int passLength = password.Length;
                // Fewer than 4 characters is rejected with both parts set to 0.
                if (passLength < 4)
                {
                    lowPass = 0;
                    highPass = 0;
                    return false;
                }
                else
                {
                    switch (passLength)
                    {
                        case 4:
                            lowPass = int.Parse(password.Substring(0, 2));
                            highPass = int.Parse(password.Substring(2, 2));
                            break;
                        case 5:
                            lowPass = int.Parse(password.Substring(0, 2));
                            highPass = int.Parse(password.Substring(2, 3));
                            break;
                        default:
                            lowPass = int.Parse(password.Substring(0, 3));
                            highPass = int.Parse(password.Substring(3, 3));
                            break;

                    }
                    return true;
                }

            }
            catch (Exception e)
            {
                // A non-numeric part makes int.Parse throw; the catch returns false with both
                // parts 0, and callers act only on the false.
                lowPass = 0;
                highPass = 0;
                logger.LogException(e);
                return false;
            }

        }

        /// <summary>
        /// Show the pin window
        /// </summary>
        private void PinChangeButtonClick()
        {
            //Display the password box
            EnableTheftOffWindow = Visibility.Collapsed;
            // Swaps the disable panel for the pin change panel; nothing is sent to the monitor
            // until the NewPin command runs.
            EnableTheftPinChangeWindow = Visibility.Visible;
        }

        /// <summary>
        /// Enable theft using pin
        /// </summary>
        /// <param name="lowPin"> low pin</param>
        /// <param name="highPin">high pin</param>
        private void EnableTheft(int lowPin, int highPin)
        {
            //Set theft time out value
            _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);

            //Set theft low password and high password value
            Thread.Sleep(200);
            // The sequence is time-out, both PIN parts, then the on command, spaced by 200 ms and
            // 400 ms of Thread.Sleep on the calling thread. The outcome is not read here; callers
            // check it with TheftStatus.
            _displayHandler.SetTheftLowPinAndHighPin(_monitorDetails.SerialNum, lowPin, highPin);

            //Enable Theft
            Thread.Sleep(200);
            Thread.Sleep(200);
            _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOn);
        }

        /// <summary>
        /// Disable theft using pin
        /// </summary>
        /// <param name="lowPin">low pin</param>
        /// <param name="highPin">high pin</param>
        private void DisableTheft(int lowPin, int highPin)
        {
            //Set theft low password and high password value

            _displayHandler.SetTheftLowPinAndHighPin(_monitorDetails.SerialNum, lowPin, highPin);

            //Disable Theft
            Thread.Sleep(200);
            Thread.Sleep(200);
            // Sends the PIN parts, then after 400 ms the off command; callers learn whether the
            // monitor accepted the PIN only by reading the state back with TheftStatus.
            _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOff);
        }


        /// <summary>
        /// Handles Theft disable
        /// </summary>
        /// <param name="passwordControl">password control</param>
        private void TheftButtonDisableClick(PasswordBox passwordControl)
        {
            try
            {
                string passwordValue = passwordControl.Password;

                int lowPass;
                int highPass;
                // A PIN that fails to split leaves the monitor, the panels and the registry
                // unchanged.
                var result1 = SplitPassword(passwordValue, out lowPass, out highPass);
                if (result1)
                {
                    //Enable Theft mode-for failsafe
                    //Disable Theft mode-for free falling condition
                    if (TheftModeStatus())
                    {
                        // Both branches run the same disarm and read-back and end in the same
                        // state; they differ in their log text and, on failure, in the order of
                        // the deterrence and time-out writes.
                        DisableTheft(lowPass, highPass);
                        var disableStatus = TheftStatus();
                        // Deterrence no longer on means the PIN was accepted: the off state and
                        // time-out are sent again, the enable panel replaces the disable panel and
                        // the wrong-PIN alert is cleared.
                        if (!disableStatus)
                        {
                            theftMode = SubVcpFunction.TheftDeterrenceOff;
                            //Set theft time out value
                            _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);
                            _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOff);
                            EnableTheftOffWindow = Visibility.Collapsed;
                            EnableTheftOnWindow = Visibility.Visible;
                            WrongPin = Visibility.Collapsed;
                            logger.WriteLog(EventLevel.Informational, "Theft is disabled ");
                            logger.WriteLog(EventLevel.Informational, "Theft Deterrence value is" + theftMode.ToString());
                        }
                        else
                        {

                            //Set theft time out value
                            theftMode = SubVcpFunction.TheftDeterrenceOn;
                            // Deterrence still on means the PIN was wrong: the on state and
                            // time-out are sent again and the wrong-PIN alert is shown, while the
                            // disable panel stays visible.
                            _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOn);
                            _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);
                            WrongPin = Visibility.Visible;
                            logger.WriteLog(EventLevel.Informational, "Theft is not disabled after power off due to wrong pin");
                            logger.WriteLog(EventLevel.Informational, "Theft Deterrence value is" + theftMode.ToString());
                        }
                        // The outcome is written as TheftStatus under the monitor's serial number
                        // in both cases.
                        RegistryHandler.Write(_monitorDetails.SerialNum, "TheftStatus", theftMode, "SOFTWARE\\IXVEVO\\DisplayCenter");
                    }
                    else
                    {
                        DisableTheft(lowPass, highPass);
                        var disableStatus = TheftStatus();
                        if (!disableStatus)
                        {
                            theftMode = SubVcpFunction.TheftDeterrenceOff;
                            //Set theft time out value
                            _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);
                            _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOff);
                            EnableTheftOffWindow = Visibility.Collapsed;
                            EnableTheftOnWindow = Visibility.Visible;
                            WrongPin = Visibility.Collapsed;
                            logger.WriteLog(EventLevel.Informational, "Theft is disabled before disconnecting power cable");
                            logger.WriteLog(EventLevel.Informational, "Theft Deterrence value is" + theftMode.ToString());
                        }
                        else
                        {

                            //Set theft time out value
                            theftMode = SubVcpFunction.TheftDeterrenceOn;
                            _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);
                            _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOn);
                            WrongPin = Visibility.Visible;
                            logger.WriteLog(EventLevel.Informational, "Theft is not disabled before power off due to wrong pin");
                            logger.WriteLog(EventLevel.Informational, "Theft Deterrence value is" + theftMode.ToString());
                        }
                        RegistryHandler.Write(_monitorDetails.SerialNum, "TheftStatus", theftMode, "SOFTWARE\\IXVEVO\\DisplayCenter");
                    }
                }
            }

            catch (Exception e)
            {
                logger.LogException(e);
            }

        }

        /// <summary>
        /// Return true when theft is enabled
        /// </summary>
        /// <returns>true when theft mode is on</returns>
        private bool TheftModeStatus()
        {
            try
            {
                SubVcpFunction theftMode = default;
                // Reads a separate theft-mode setting, not the deterrence state. Returns true only
                // for TheftModeOffToOnInstantTheft; an exception returns false.
                _displayHandler.GetTheftMode(_monitorDetails.SerialNum, out theftMode);
                var themeftModeStatus = theftMode;
                logger.WriteLog(EventLevel.Informational, "Theft Mode FE is" + themeftModeStatus);
                return themeftModeStatus == SubVcpFunction.TheftModeOffToOnInstantTheft;

            }
            catch (Exception e)
            {
                logger.LogException(e);
                return false;
            }

        }

        /// <summary>
        ///  Return true when theft deterrence is on
        /// </summary>
        /// <returns>true when theft deterrence is on </returns>
        private bool TheftStatus()
        {
            SubVcpFunction deterrenceStatus = default;
            //This wait is important for theft panel to get the updated value from monitor, to know wrong password for pin change, 
            //the value will be updated only after certain seconds after updating the password.
            try
            {
                Thread.Sleep(500);
                _displayHandler.GetTheftDeterrence(_monitorDetails.SerialNum, out deterrenceStatus);
                logger.WriteLog(EventLevel.Informational, "Theft Deterrence status FA is" + deterrenceStatus.ToString());
                // Any value other than TheftDeterrenceOn, and any exception, returns false, which
                // callers treat as the lock being off.
                return deterrenceStatus == SubVcpFunction.TheftDeterrenceOn;
            }
            catch (Exception e)
            {
                logger.LogException(e);
                return false;
            }
        }


        /// <summary>
        /// Handles theft enable
        /// </summary>
        /// <param name="passwordControl">password control</param>
        private void TheftButtonEnableClick(PasswordBox passwordControl)
        {
            try
            {
                string passwordValue = passwordControl.Password;
                int lowPass;
                int highPass;

                var result1 = SplitPassword(passwordValue, out lowPass, out highPass);
                if (result1)
                {
                    // Arms the lock, then reads it back; only a confirmed on state counts as
                    // success.
                    EnableTheft(lowPass, highPass);
                    if (TheftStatus())
                    {
                        theftMode = SubVcpFunction.TheftDeterrenceOn;
                        // On success, the on state and time-out are sent again, the disable panel
                        // replaces the enable panel, the error alert clears and the PIN is saved
                        // encrypted under TheftPin.
                        _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOn);
                        _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);

                        EnableTheftOffWindow = Visibility.Visible;
                        EnableTheftOnWindow = Visibility.Collapsed;
                        TheftEnableError = Visibility.Collapsed;
                        // If cipherObj has not been created, ?. yields null and null is passed as
                        // the stored PIN.
                        RegistryHandler.Write(_monitorDetails.SerialNum, "TheftPin", cipherObj?.encryptData(passwordValue), "SOFTWARE\\IXVEVO\\DisplayCenter");
                        logger.WriteLog(EventLevel.Informational, "Theft Mode FA is" + theftMode.ToString());
                    }
                    else
                    {

                        // On failure, the monitor is set off explicitly and the enable panel stays
                        // visible with its error alert; the stored PIN is not touched.
                        theftMode = SubVcpFunction.TheftDeterrenceOff;
                        _displayHandler.SetTheftDeterrence(_monitorDetails.SerialNum, SubVcpFunction.TheftDeterrenceOff);
                        _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);
                        TheftEnableError = Visibility.Visible;
                        logger.WriteLog(EventLevel.Informational, "Theft Deterrence FA is disabled" + theftMode.ToString());
                    }

                    // Runs for both outcomes, so the registry state follows the read-back result.
                    RegistryHandler.Write(_monitorDetails.SerialNum, "TheftStatus", theftMode, "SOFTWARE\\IXVEVO\\DisplayCenter");

                }
            }
            catch (Exception e)
            {
                logger.LogException(e);
            }
        }

        /// <summary>
        /// Sets the theft time out value
        /// </summary>
        /// <param name="theftTime">theft time</param>
        private void SetTheftTimeOut(int theftTime)
        {
            //send the monitor serial num as arguments.
            _displayHandler.SetTheftTimeOut(_monitorDetails.SerialNum, theftTime);
            // Called only from the TheftTime setter. The write result is not checked, so the log
            // records the requested value rather than a confirmed one.
            logger.WriteLog(EventLevel.Informational, "Theft Deterrence time out value is " + theftTime.ToString());
        }

    }
}
