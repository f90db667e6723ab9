/*
 * Runs the code-behind for a card with three panels: one sets a PIN and turns the lock on, one
 * takes the PIN to turn it off, and one changes the PIN. Each PIN box filters keystrokes down to
 * digits. Its PasswordChanged handler parses the text, checks the range and whether the boxes
 * match, shows or hides the error TextBlocks, and enables or disables that panel's action button.
 * Button clicks only clear boxes and reset messages, and the view model becomes the DataContext in
 * the constructor. Info buttons open styled tooltips and set the
 * ApplicationSetter.IsToolTipClicked flag, which closing clears again.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for TheftDeterrence.xaml
    /// </summary>
    public partial class TheftDeterrence : UserControl
    {
        /// <summary>
        /// Receives every exception caught by the validation and key-filter handlers below, so a
        /// failure there is logged and not thrown into the WPF event loop.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The same instance is assigned as DataContext by SetDataContext, so this property and the
        /// bindings always refer to one view model.
        /// </summary>
        public TheftControlViewModel TheftControlViewModelObj { get; set; }

        public TheftDeterrence(ILogger loggerInstance, TheftControlViewModel theftControlViewModelObj)
        {
            // Must run first: the named XAML elements used on the following lines stay null until
            // the markup is loaded.
            InitializeComponent();
            logger = loggerInstance;

            // Setting the DataContext here lets the next statement find the view model through
            // DataContext and start its asynchronous initialization.
            SetDataContext(theftControlViewModelObj);

            // All five tooltips share one placement callback; WPF consults it when a popup's
            // placement mode is Custom.
            TheftToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            PinToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;

            TheftToolTip2.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            PinToolTip1.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            TheftToolTip3.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;

            (this.DataContext as ViewModelBase)?.InitializeViewModelAsync();

        }

        #region Enable Theft Prevention


        /// <summary>
        /// The PIN box and its hint TextBox share one Grid cell. If the user leaves the box empty,
        /// the hint comes back on top; a box with text stays visible.
        /// </summary>
        private void PasswordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (password.Password.Length == 0)
            {
                passwordHint.Visibility = Visibility.Visible;
                password.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Swaps the hint out and moves focus into the real PasswordBox. Without the Focus call the
        /// user would have to click a second time to start typing.
        /// </summary>
        private void PasswordHint_GotFocus(object sender, RoutedEventArgs e)
        {
            passwordHint.Visibility = Visibility.Hidden;
            password.Visibility = Visibility.Visible;
            password.Focus();
        }

        /// <summary>
        /// Same overlay rule as the first PIN box, applied to the confirmation box and its hint.
        /// </summary>
        private void ConfPasswordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (confPassword.Password.Length == 0)
            {
                confPasswordHint.Visibility = Visibility.Visible;
                confPassword.Visibility = Visibility.Hidden;
            }
        }

        private void ConfPasswordHint_GotFocus(object sender, RoutedEventArgs e)
        {
            confPasswordHint.Visibility = Visibility.Hidden;
            confPassword.Visibility = Visibility.Visible;
            confPassword.Focus();
        }

        /// <summary>
        /// Closes only TheftToolTip and PinToolTip, clearing the shared flag for each one it
        /// closes. The card's PreviewMouseWheel handler calls it so these popups do not stay put
        /// while the content scrolls.
        /// </summary>
        public void CloseTheftToolTip()
        {
            if (TheftToolTip.IsOpen)
            {
                TheftToolTip.IsOpen = false;

                ApplicationSetter.IsToolTipClicked = false;
            }

            if (PinToolTip.IsOpen)
            {
                PinToolTip.IsOpen = false;

                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // Button derives from ContentControl, so the x:Name of the clicked info button selects
            // which tooltip to open.
            string name = (sender as ContentControl).Name;

            switch (name)
            {
                case "TheftToolTipButton":
                    // A resource reference, not a fixed value, so the style is looked up
                    // dynamically and follows later changes to the ToolTipStyle resource.
                    TheftToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                    // Anchors the popup to the button that was clicked; the custom placement
                    // callback positions it relative to this target.
                    TheftToolTip.PlacementTarget = TheftToolTipButton;
                    TheftToolTip.IsOpen = true;

                    ApplicationSetter.IsToolTipClicked = true;
                    break;

                case "TheftToolTipButton2":
                    TheftToolTip2.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                    TheftToolTip2.PlacementTarget = TheftToolTipButton2;
                    TheftToolTip2.IsOpen = true;

                    ApplicationSetter.IsToolTipClicked = true;
                    break;

                case "TheftToolTipButton3":
                    TheftToolTip3.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                    TheftToolTip3.PlacementTarget = TheftToolTipButton3;
                    TheftToolTip3.IsOpen = true;

                    ApplicationSetter.IsToolTipClicked = true;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Wired to LostFocus on all three theft info buttons, so any one losing focus closes all
        /// three tooltips and clears the flag.
        /// </summary>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            TheftToolTip.IsOpen = false;
            TheftToolTip2.IsOpen = false;
            TheftToolTip3.IsOpen = false;

            ApplicationSetter.IsToolTipClicked = false;
        }



        /// <summary>
        /// Works like ShowToolTip for the two PIN info buttons, choosing the tooltip by the
        /// sender's x:Name.
        /// </summary>
        private void ShowPinToolTip(object sender, RoutedEventArgs e)
        {
            string name = (sender as ContentControl).Name;

            switch (name)
            {
                case "PinToolTipButton":
                    PinToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                    PinToolTip.PlacementTarget = PinToolTipButton;
                    PinToolTip.IsOpen = true;

                    ApplicationSetter.IsToolTipClicked = true;
                    break;

                case "PinToolTip1Button":
                    PinToolTip1.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                    PinToolTip1.PlacementTarget = PinToolTip1Button;
                    PinToolTip1.IsOpen = true;

                    ApplicationSetter.IsToolTipClicked = true;
                    break;
                default:
                    break;
            }

        }

        private void HidePinToolTip(object sender, RoutedEventArgs e)
        {

            PinToolTip.IsOpen = false;
            PinToolTip1.IsOpen = false;

            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Fires only for the current-PIN box in the change panel. It gives feedback and sets the
        /// button state based on the current PIN's validity and its relation to the two new-PIN
        /// boxes.
        /// </summary>
        private void CurrentPin_Changed(object sender, RoutedEventArgs e)
        {
            try
            {

                // TryParse leaves 0 when the text is empty, non-numeric or too large for Int32,
                // and 0 fails the 1000–999999 check below. For example, "12" parses to 12 and is
                // rejected, while "4821" is accepted.
                Int32.TryParse(curPassword.Password, out int curpasswordnumeric);
                Int32.TryParse(newPassword.Password, out int newpasswordnumeric);

                if (curpasswordnumeric >= 1000 && curpasswordnumeric <= 999999)
                {
                    InvalidPin.Visibility = Visibility.Hidden;
                    InvalidCurrentPin.Visibility = Visibility.Hidden;
                    CurrentPinValidateText.Visibility = Visibility.Hidden;
                    PinChangeErrorText.Visibility = Visibility.Hidden;


                    // The empty-text test matters because an empty new PIN also parses to 0.
                    if (newPassword.Password != "" && newpasswordnumeric >= 1000 && newpasswordnumeric <= 999999)
                    {

                        // Example: current, new and confirmation are all "4821". The new PIN does
                        // not differ from the current one, so InvalidPin is shown and the button
                        // is disabled.
                        if (curPassword.Password == newPassword.Password && curPassword.Password == newConfPassword.Password)
                        {
                            InvalidCurrentPin.Visibility = Visibility.Hidden;
                            CurrentPinValidateText.Visibility = Visibility.Hidden;
                            PinChangeErrorText.Visibility = Visibility.Hidden;

                            InvalidPin.Visibility = Visibility.Visible;
                            PinChangeButton.IsEnabled = (false);
                        }
                        else if (newPassword.Password == newConfPassword.Password)
                        {
                            PinChangeButton.IsEnabled = (true);
                        }
                        else
                        {
                            PinMismatchText.Visibility = Visibility.Visible;
                            PinMismatchText.Text = UI.Resources.Resources.TheftPasswordMisMatch; ;

                        }
                    }
                }

                else
                {
                    if (curPassword.Password == "" && newPassword.Password == "" && newConfPassword.Password == "")
                    {
                        InvalidPin.Visibility = Visibility.Hidden;
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                    }

                    else if (curPassword.Password == "" && newPassword.Password == newConfPassword.Password)
                    {
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Visible;
                        CurrentPinValidateText.Text = UI.Resources.Resources.EmptyCurrentPinMessage;
                    }

                    else if (curPassword.Password == "" && newPassword.Password != "" && newConfPassword.Password != "")
                    {
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Visible;
                        CurrentPinValidateText.Text = UI.Resources.Resources.EmptyCurrentPinMessage;

                    }
                    else if (curPassword.Password == "")
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;

                    }
                    else
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;

                        CurrentPinValidateText.Visibility = Visibility.Visible;
                        CurrentPinValidateText.Text = UI.Resources.Resources.CurrentPinValidateMessage;
                    }
                    PinChangeButton.IsEnabled = (false);
                }

            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Shared by the new-PIN and confirmation boxes, so a keystroke in either re-checks the
        /// whole change panel starting from the new PIN's validity.
        /// </summary>
        private void PinChangeConfPassword_Changed(object sender, RoutedEventArgs e)
        {
            try
            {

                Int32.TryParse(newPassword.Password, out int newpasswordnumeric);
                Int32.TryParse(curPassword.Password, out int curpasswordnumeric);

                if (newpasswordnumeric >= 1000 && newpasswordnumeric <= 999999)
                {
                    PinChangeErrorText.Visibility = Visibility.Hidden;

                    // An empty confirmation with a valid new PIN clears the messages but keeps the
                    // button disabled until the confirmation is typed.
                    if (newConfPassword.Password == "")
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;
                        PinChangeButton.IsEnabled = false;
                    }

                    else if (newPassword.Password != newConfPassword.Password)
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Visible;
                        PinMismatchText.Text = UI.Resources.Resources.TheftPasswordMisMatch;
                        PinChangeButton.IsEnabled = false;

                    }

                    else if (curPassword.Password == "")
                    {
                        PinMismatchText.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Visible;
                        CurrentPinValidateText.Text = UI.Resources.Resources.EmptyCurrentPinMessage;
                        PinChangeButton.IsEnabled = false;
                    }

                    else if (curpasswordnumeric < 1000 || curpasswordnumeric > 999999)
                    {
                        PinMismatchText.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Visible;
                        CurrentPinValidateText.Text = UI.Resources.Resources.CurrentPinValidateMessage;
                        PinChangeButton.IsEnabled = false;
                    }
                    else if (curPassword.Password == newPassword.Password && curPassword.Password == newConfPassword.Password)
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Visible;
                        PinChangeButton.IsEnabled = (false);
                    }
                    else
                    {
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        PinChangeButton.IsEnabled = (true);
                    }

                }

                else
                {
                    if (curPassword.Password == "" && newPassword.Password == "" && newConfPassword.Password == "")
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;

                    }
                    else if (newConfPassword.Password == "")
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;

                    }

                    else if (newPassword.Password == "")
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Visible;
                        PinMismatchText.Text = UI.Resources.Resources.TheftPasswordMisMatch;

                    }
                    else
                    {
                        InvalidCurrentPin.Visibility = Visibility.Hidden;
                        InvalidPin.Visibility = Visibility.Hidden;
                        PinMismatchText.Visibility = Visibility.Hidden;
                        CurrentPinValidateText.Visibility = Visibility.Hidden;
                        PinChangeErrorText.Visibility = Visibility.Visible;
                        PinChangeErrorText.Text = UI.Resources.Resources.TheftValidateMessage;

                    }

                    PinChangeButton.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }


        /// <summary>
        /// Wired to both the PIN box and its confirmation box in the enable panel, so each
        /// keystroke in either re-checks the pair.
        /// </summary>
        private void password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                Int32.TryParse(password.Password, out int passwordnumeric);


                if (passwordnumeric >= 1000 && passwordnumeric <= 999999)
                {
                    PinValidateText.Visibility = Visibility.Hidden;

                    // A valid PIN with an empty confirmation hides the errors and disables
                    // TheftEnableButton.
                    if (confPassword.Password?.Length == 0)
                    {
                        ErrorText.Visibility = Visibility.Hidden;
                        PinValidateText.Visibility = Visibility.Hidden;
                        TheftEnableButton.IsEnabled = (false);
                    }
                    else if (password.Password != confPassword.Password)
                    {
                        ErrorText.Visibility = Visibility.Visible;
                        ErrorText.Text = UI.Resources.Resources.TheftPasswordMisMatch;
                        TheftEnableButton.IsEnabled = (false);
                    }
                    else
                    {
                        ErrorText.Visibility = Visibility.Hidden;
                        PinValidateText.Visibility = Visibility.Hidden;
                        TheftEnableButton.IsEnabled = (true);
                    }
                }

                else
                {
                    // The PIN is out of range, so the range hint is shown by default. The checks
                    // below hide it when the PIN box is empty, so an untouched box shows no error.
                    PinValidateText.Visibility = Visibility.Visible;

                    if (password.Password?.Length == 0)
                        PinValidateText.Visibility = Visibility.Hidden;

                    if (confPassword.Password?.Length == 0)
                        ErrorText.Visibility = Visibility.Hidden;
                    else if (password.Password?.Length == 0)
                    {
                        PinValidateText.Visibility = Visibility.Hidden;
                        ErrorText.Visibility = Visibility.Visible;
                        ErrorText.Text = UI.Resources.Resources.TheftPasswordMisMatch;
                    }
                    else
                    {
                        ErrorText.Visibility = Visibility.Hidden;
                        PinValidateText.Visibility = Visibility.Visible;

                    }

                    // Any PIN that is empty or out of range keeps the enable button off, whatever
                    // branch ran above.
                    TheftEnableButton.IsEnabled = (false);

                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

        }
        #endregion

        #region Disable Theft Prevention

        /// <summary>
        /// Checks only the format of the PIN in the disable panel. An in-range value such as "4821"
        /// enables the button, while "999" shows DisablePinValidate and disables it.
        /// </summary>
        private void TheftPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                Int32.TryParse(TheftPassword.Password, out int passwordnumeric);

                // Emptiness is tested before the range so an empty box shows no error. The range
                // check would reject it anyway, because TryParse gives 0.
                if (TheftPassword.Password?.Length == 0)
                {
                    DisablePinValidate.Visibility = Visibility.Hidden;
                    WrongPinText.Visibility = Visibility.Hidden;

                    DisableTheftButton.IsEnabled = (false);
                }
                else if (passwordnumeric >= 1000 && passwordnumeric <= 999999)
                {
                    // WrongPinText is hidden on every edit, so any message it shows goes away once
                    // the user types again.
                    WrongPinText.Visibility = Visibility.Hidden;
                    DisablePinValidate.Visibility = Visibility.Hidden;
                    DisableTheftButton.IsEnabled = (true);
                }
                else
                {
                    WrongPinText.Visibility = Visibility.Hidden;
                    DisablePinValidate.Visibility = Visibility.Visible;
                    DisableTheftButton.IsEnabled = (false);
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }


        #endregion


        #region PasswordValidation
        /// <summary>
        /// Attached to every PIN box. Marking the space key handled stops it before the box can
        /// insert it.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Space)
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private void PasswordBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Each PreviewTextInput event usually carries one typed character. Input with no
                // digit in it is marked handled and is not inserted into the box.
                Regex regex = new Regex("[0-9]+");
                if (!regex.IsMatch(e.Text))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        #endregion

        #region ButtonClickEvents
        /// <summary>
        /// Clearing a box that holds text can rerun its PasswordChanged handler. The explicit hides
        /// that follow leave all change-panel messages hidden, whatever those runs showed.
        /// </summary>
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            newConfPassword.Password = "";
            newPassword.Password = "";
            curPassword.Password = "";
            TheftPassword.Password = "";
            CurrentPinValidateText.Visibility = Visibility.Hidden;
            PinChangeErrorText.Visibility = Visibility.Hidden;
            PinMismatchText.Visibility = Visibility.Hidden;
            InvalidCurrentPin.Visibility = Visibility.Hidden;
            InvalidPin.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resets the enable panel after disabling: it empties both PIN boxes, puts the hint
        /// overlays back on top, and hides ErrorText and DisablePinValidate.
        /// </summary>
        private void TheftDisableButton_Click(object sender, RoutedEventArgs e)
        {
            confPassword.Password = "";
            password.Password = "";
            password.Visibility = Visibility.Hidden;
            confPassword.Visibility = Visibility.Hidden;
            passwordHint.Visibility = Visibility.Visible;
            confPasswordHint.Visibility = Visibility.Visible;
            ErrorText.Visibility = Visibility.Hidden;
            DisablePinValidate.Visibility = Visibility.Hidden;
        }

        private void TheftEnable_Click(object sender, RoutedEventArgs e)
        {
            // Empties the disable-panel PIN box so it starts blank when that panel is next used.
            TheftPassword.Password = "";
        }

        /// <summary>
        /// Clears the three change-panel boxes so the change panel starts empty.
        /// </summary>
        private void TheftChangePinWindowClicked(object sender, RoutedEventArgs e)
        {
            newConfPassword.Password = "";
            newPassword.Password = "";
            curPassword.Password = "";
        }

        /// <summary>
        /// Also called from the constructor. It keeps TheftControlViewModelObj and DataContext
        /// pointing to the same instance.
        /// </summary>
        internal void SetDataContext(TheftControlViewModel theftControlViewModelObj)
        {
            TheftControlViewModelObj = theftControlViewModelObj;
            this.DataContext = TheftControlViewModelObj;
        }


        #endregion

        private void PinChangeButton_Click(object sender, RoutedEventArgs e)
        {
            // Empties the disable-panel PIN box after a PIN change, as TheftEnable_Click does
            // after enabling.
            TheftPassword.Password = "";
        }

        /// <summary>
        /// Scrolling the card closes the two tooltips that CloseTheftToolTip handles.
        /// </summary>
        private void TheftControlCard_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseTheftToolTip();
        }
    }
}
