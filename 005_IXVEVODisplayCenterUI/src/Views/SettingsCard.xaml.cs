/*
 * Records, shows and saves the keyboard shortcuts for brightness up, brightness down and soft
 * light, and routes link buttons to other pages or external addresses. Each shortcut lives in
 * three places: fields on this control, the text in its box, and the shared CommonShortCut store.
 * ReadShortCutValues loads the fields from that store, and the store is updated again only after
 * RegistryHandler.WriteHotKey reports success. Key-down handlers capture a combination, add
 * Control to it, replace a clash with another shortcut by that shortcut's default, and refresh the
 * box. Key-up handlers then save the current pair. Reset buttons set the default pair and save it
 * at once.
 */
using System;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.ShortCut;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Windows.System;
using Task = System.Threading.Tasks.Task;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for SettingsCard.xaml
    /// </summary>
    public partial class SettingsCard
    {
        /// <summary>
        /// Starts as Up but is replaced by the stored value in ReadShortCutValues during
        /// construction. Up with Control is also the default restored on reset or on a clash.
        /// </summary>
        private Key increaseKey = Key.Up;
        private readonly ILogger _logger;
        private ModifierKeys increaseModifier;
        private ModifierKeys decreaseModifier;
        private Key decreaseKey;
        /// <summary>
        /// Registry subkey shared by all three shortcuts; each one is stored under its own value
        /// name: INC, DEC or SoftLightKey.
        /// </summary>
        private const string RegPath = @"SOFTWARE\IXVEVO\DisplayCenter\HOTKEY";

        /// <summary>
        /// String to represent no shortcut present
        /// </summary>
        private readonly string softLightEmptyShortCut = "None";

        /// <summary>
        /// Number of '+'-separated parts expected in the soft light box text: two modifiers and one
        /// key, as produced by SetSoftLightShortCut.
        /// </summary>
        private readonly int softLightShortCutKeyCount = 3;
        private MainWindowViewModel mainWindowViewModel;
        /// <summary>
        /// Display strings of the two brightness shortcuts, such as "Control + Up". They are kept
        /// in step with the boxes so each key-down handler can detect a clash with the other
        /// brightness shortcut.
        /// </summary>
        private string increaseValue;
        private string decreaseValue;
        /// <summary>
        /// Soft light value in the form produced by GetSoftLightShortCut; the reset button writes
        /// this string to the registry.
        /// </summary>
        private string softLightValue;
        private ModifierKeys softLightModifier;
        private Key softLightShortCutkey;

        /// <summary>
        /// Wires in the logger, the main window view model used for page changes and the settings
        /// view model used as the binding source, then fills the shortcut boxes.
        /// </summary>
        public SettingsCard(ILogger loggerinst, MainWindowViewModel mainWindowViewModelInstance, SettingsViewModel settingsViewModel)
        {
            // Must run first, because the named text boxes used by ReadShortCutValues exist only
            // after the XAML is loaded.
            this.InitializeComponent();
            this._logger = loggerinst;
            this.mainWindowViewModel = mainWindowViewModelInstance;
            this.DataContext = settingsViewModel;
            this.ReadShortCutValues();
        }

        /// <summary>
        /// Copies the current shortcuts from CommonShortCut into the fields and renders them, so
        /// the control shows what the store holds rather than the field initializers. It also seeds
        /// the strings that the clash checks compare against.
        /// </summary>
        public void ReadShortCutValues()
        {

            this.decreaseKey = CommonShortCut.DecreaseBrightnessKey;
            this.decreaseModifier = CommonShortCut.DecreaseBrightnessModifier;
            this.increaseKey = CommonShortCut.IncreaseBrightnessKey;
            this.increaseModifier = CommonShortCut.IncreaseBrightnessModifier;
            this.softLightModifier = CommonShortCut.softLightShortCutModifier;
            this.softLightShortCutkey = CommonShortCut.softLightShortCutkey;
            // With the default modifiers Alt and Control and key L, this shows " Control + Alt +
            // L". A modifier or key of None shows an empty box instead.
            this.SoftLightText.Text = this.SetSoftLightShortCut(this.softLightModifier.ToString(), this.softLightShortCutkey.ToString());
            this.decreasebox.Text = string.Format("{0} + {1}", this.decreaseModifier, this.decreaseKey);
            this.increasebox.Text = string.Format(format: "{0} + {1}", arg0: this.increaseModifier, arg1: this.increaseKey);
            // Cached after the boxes are filled so that the clash checks compare against the exact
            // display format.
            this.decreaseValue = this.decreasebox.Text;
            this.increaseValue = this.increasebox.Text;
            // Derived from the box text, so it must come after SoftLightText is set.
            this.softLightValue = this.GetSoftLightShortCut();
        }

        private void IncreasePreviewKeyDown2(object sender, KeyEventArgs e)
        {
            try
            {
                this.UpdateIncreaseBox();

                this._logger.WriteLog(EventLevel.Informational, string.Format("IncreasePreviewKeyDown Modifier = {0}   --Key = {1}", e.KeyboardDevice.Modifiers, e.Key));

                if (!this.IsSystemKey(e.Key) && e.Key != Key.None && e.KeyboardDevice.Modifiers != ModifierKeys.None)
                {
                    this.increaseModifier = e.KeyboardDevice.Modifiers | ModifierKeys.Control;
                    this.increaseKey = e.Key;
                    var temp = string.Format("{0} + {1}", this.increaseModifier, e.Key);
                    e.Handled = true;
                    this._logger.WriteLog(EventLevel.Informational, "IncreasePreviewKeyDown temp = " + temp + "  decreaseValue =" + this.decreaseValue);
                    if (temp.Equals(this.decreaseValue))
                    {
                        this.increaseKey = Key.Up;
                        this.increaseModifier = ModifierKeys.Control;
                    }

                    this.increasebox.Clear();
                    this.increasebox.Text = string.Format("{0} + {1}", this.increaseModifier, this.increaseKey);
                    this.increasebox.TextAlignment = System.Windows.TextAlignment.Left;
                    this.increaseValue = this.increasebox.Text;
                }

                if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    e.Handled = true;
                    this.increasebox.Clear();
                    this.increasebox.Text = string.Format("{0} + {1}", this.increaseModifier, this.increaseKey);
                    this.increaseValue = this.increasebox.Text;
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Captures a new brightness-up combination while the box has focus. Handling the event
        /// keeps the typed character out of the box. A non-modifier key pressed with no modifier
        /// leaves the box and the fields unchanged, so IncreasePreviewKeyUp then writes the
        /// previous pair.
        /// </summary>
        private void IncreasePreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The box keeps the current pair until a new one is accepted, because
                // IncreasePreviewKeyUp treats a blank box as a request for the default.
                this.UpdateIncreaseBox();

                // Modifier keys alone are ignored, so pressing Ctrl before the main key does not
                // record half a shortcut.
                if (!this.IsSystemKey(e.Key))
                {
                    if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
                    {
                        // Control is always added. For example, Shift+A is recorded as modifiers
                        // Control and Shift with key A, shown as "Control, Shift + A".
                        this.increaseModifier = e.KeyboardDevice.Modifiers | ModifierKeys.Control;
                        this.increaseKey = e.Key;
                        var temp = string.Format("{0} + {1}", this.increaseModifier, e.Key);
                        e.Handled = true;
                        this._logger.WriteLog(EventLevel.Informational, "IncreasePreviewKeyDown temp = " + temp + " decreaseValue = " + this.decreaseValue);
                        // The pair matches the brightness-down shortcut, so it is dropped and
                        // Control+Up is restored. This keeps this box from taking the down
                        // shortcut's combination.
                        if (temp.Equals(this.decreaseValue))
                        {
                            this.ResetIncreaseShortcutToDefault();
                        }

                        this.UpdateIncreaseBox();
                    }
                }

                if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    // A key pressed with no modifier is swallowed; the box is refilled with the
                    // stored pair.
                    e.Handled = true;
                    this.UpdateIncreaseBox();
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// True for Ctrl, Shift, Alt and Windows on either side, and for Key.None. It is also true
        /// for Key.System, which WPF reports for a key pressed while Alt is held.
        /// </summary>
        private bool IsSystemKey(Key key)
        {
            return key == Key.LeftCtrl || key == Key.RightCtrl ||
                   key == Key.LeftShift || key == Key.RightShift ||
                   key == Key.LeftAlt || key == Key.RightAlt ||
                   key == Key.LWin || key == Key.RWin ||
                   key == Key.System || key == Key.None;
        }

        /// <summary>
        /// Default brightness-up shortcut, Control+Up. It is also used on a clash with the down
        /// shortcut and when the box is blank on key release.
        /// </summary>
        private void ResetIncreaseShortcutToDefault()
        {
            this.increaseKey = Key.Up;
            this.increaseModifier = ModifierKeys.Control;
        }

        /// <summary>
        /// Renders the current pair into the box and refreshes increaseValue, so the down box's
        /// clash check sees the new value.
        /// </summary>
        private void UpdateIncreaseBox()
        {
            this.increasebox.Clear();
            this.increasebox.Text = $"{this.increaseModifier} + {this.increaseKey}";
            this.increasebox.TextAlignment = System.Windows.TextAlignment.Left;
            this.increaseValue = this.increasebox.Text;
        }

        /// <summary>
        /// Saves the brightness-up shortcut under INC on each key release in the box, including the
        /// release of a modifier. CommonShortCut changes only if the registry write succeeds. After
        /// a failed write, the store keeps the old pair while the box shows the new one.
        /// </summary>
        private void IncreasePreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Check if the textbox is empty  
                if (string.IsNullOrWhiteSpace(this.increasebox.Text))
                {
                    this.ResetIncreaseShortcutToDefault();
                    this.UpdateIncreaseBox();
                }

                // Assigning the Modifier And Key Value to Variable and Write  
                var increaseValueText = $"{this.increaseModifier}+{this.increaseKey}";
                // Written without spaces around '+', for example "Control+Up".
                if (RegistryHandler.WriteHotKey(increaseValueText, "INC", RegPath))
                {
                    CommonShortCut.IncreaseBrightnessKey = this.increaseKey;
                    CommonShortCut.IncreaseBrightnessModifier = this.increaseModifier;
                }
                else
                {
                    this._logger.WriteLog(EventLevel.Warning, "Writing Brightness increase shortcut key registry fails!");
                }

                // Move focus from textbox  
                if (sender is TextBox textBox)
                {
                    // Moving focus out of the box ends capture, so the next keystroke is not
                    // recorded as a new shortcut.
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Restores Control+Up and saves it at once, without waiting for a key release. The
        /// registry value is the box text with spaces, "Control + Up".
        /// </summary>
        private void ResetIncreaseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this._logger.WriteLog(EventLevel.Informational, "Brightness increase reset button click ");
                this.increaseKey = Key.Up;
                this.increaseModifier = ModifierKeys.Control;

                this.increasebox.Clear();
                this.increasebox.Text = string.Format("{0} + {1}", this.increaseModifier, this.increaseKey);
                this.increaseValue = this.increasebox.Text;
                if (RegistryHandler.WriteHotKey(this.increaseValue, "INC", RegPath))
                {
                    CommonShortCut.IncreaseBrightnessKey = this.increaseKey;
                    CommonShortCut.IncreaseBrightnessModifier = this.increaseModifier;
                }
                else
                {
                    this._logger.WriteLog(EventLevel.Warning, "Writing Brightness increase shortcut key registry fails! ");
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Works like IncreasePreviewKeyDown for brightness down. It checks for a clash against
        /// increaseValue and falls back to Control+Down.
        /// </summary>
        private void DecreasePreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.UpdateDecreaseBox();

                if (!this.IsSystemKey(e.Key))
                {
                    if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
                    {
                        // Control is added here as well, so Shift+PageDown is stored as "Control,
                        // Shift + PageDown".
                        this.decreaseModifier = e.KeyboardDevice.Modifiers | ModifierKeys.Control;
                        this.decreaseKey = e.Key;
                        var temp = string.Format("{0} + {1}", this.decreaseModifier, e.Key);
                        e.Handled = true;
                        this._logger.WriteLog(EventLevel.Informational, "##DecreasePreviewKeyDown temp = " + temp + "  increaseValue = " + this.increaseValue);
                        // The pair matches the brightness-up shortcut, so Control+Down is restored
                        // instead.
                        if (temp.Equals(this.increaseValue))
                        {
                            this.ResetDecreaseShortcutToDefault();
                        }

                        this.UpdateDecreaseBox();
                    }
                }

                if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    e.Handled = true;
                    this.UpdateDecreaseBox();
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Default brightness-down shortcut, Control+Down. It is used on a clash and when the box
        /// is blank on key release.
        /// </summary>
        private void ResetDecreaseShortcutToDefault()
        {
            this.decreaseKey = Key.Down;
            this.decreaseModifier = ModifierKeys.Control;
        }

        /// <summary>
        /// Refreshes decreaseValue for the up box's clash check. Unlike UpdateIncreaseBox, this
        /// leaves the text alignment unchanged.
        /// </summary>
        private void UpdateDecreaseBox()
        {
            this.decreasebox.Clear();
            this.decreasebox.Text = $"{this.decreaseModifier} + {this.decreaseKey}";
            this.decreaseValue = this.decreasebox.Text;
        }

        private void DecreasePreviewKeyDown2(object sender, KeyEventArgs e)
        {
            try
            {
                this.UpdateDecreaseBox();
                this._logger.WriteLog(EventLevel.Informational, string.Format("DecreasePreviewKeyDown Modifier = {0} --Key = {1}", e.KeyboardDevice.Modifiers, e.Key));

                if (!this.IsSystemKey(e.Key) && e.Key != Key.None && e.KeyboardDevice.Modifiers != ModifierKeys.None)
                {
                    this.decreaseModifier = e.KeyboardDevice.Modifiers | ModifierKeys.Control;
                    this.decreaseKey = e.Key;
                    var temp = string.Format("{0} + {1}", this.decreaseModifier, e.Key);
                    e.Handled = true;
                    this._logger.WriteLog(EventLevel.Informational, "##DecreasePreviewKeyDown temp = " + temp + "  increaseValue =" + this.increaseValue);
                    if (temp.Equals(this.increaseValue))
                    {
                        this.decreaseKey = Key.Down;
                        this.decreaseModifier = ModifierKeys.Control;
                    }

                    this.decreasebox.Clear();
                    this.decreasebox.Text = string.Format("{0} + {1}", this.decreaseModifier, this.decreaseKey);
                    this.decreaseValue = this.decreasebox.Text;
                }

                if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    e.Handled = true;
                    this.decreasebox.Clear();
                    this.decreasebox.Text = string.Format("{0} + {1}", this.decreaseModifier, this.decreaseKey);
                    this.decreaseValue = this.decreasebox.Text;
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Saves the brightness-down shortcut under DEC on each key release. It uses the same
        /// blank-box default, success-only store update and focus move as IncreasePreviewKeyUp.
        /// </summary>
        private void DecreasePreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Check if the textbox is empty  
                if (string.IsNullOrWhiteSpace(this.decreasebox.Text))
                {
                    this.ResetDecreaseShortcutToDefault();
                    this.UpdateDecreaseBox();
                }

                // Assigning the Modifier And Key Value to Variable and Write  
                var increaseValueText = $"{this.decreaseModifier}+{this.decreaseKey}";
                if (RegistryHandler.WriteHotKey(increaseValueText, "DEC", RegPath))
                {
                    CommonShortCut.DecreaseBrightnessKey = this.decreaseKey;
                    CommonShortCut.DecreaseBrightnessModifier = this.decreaseModifier;
                }
                else
                {
                    this._logger.WriteLog(EventLevel.Warning, "Writing Brightness decrease shortcut key registry fails!");
                }

                // Move focus from textbox  
                if (sender is TextBox textBox)
                {
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Captures the soft light combination. Unlike the brightness boxes, it checks for clashes
        /// against the saved pairs in CommonShortCut rather than the cached box strings, and its
        /// fallback is Alt+Control+L.
        /// </summary>
        private void SoftLight_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.SoftLightText.Text = this.SetSoftLightShortCut(this.softLightModifier.ToString(), this.softLightShortCutkey.ToString());
                this._logger.WriteLog(EventLevel.Informational, string.Format("ShortcutText_PreviewKeyDown Modifier = {0} --Key = {1}", e.KeyboardDevice.Modifiers, e.Key));
                // Same acceptance rule as the brightness boxes: a non-modifier key with at least
                // one modifier held.
                if (!this.IsSystemKey(e.Key) && e.Key != Key.None && e.KeyboardDevice.Modifiers != ModifierKeys.None)
                {
                    // Control is added, so Shift+K becomes modifiers Control and Shift with key K.
                    this.softLightModifier = e.KeyboardDevice.Modifiers | ModifierKeys.Control;

                    this.softLightShortCutkey = e.Key;
                    var temp = string.Format("{0} + {1}", this.softLightModifier, e.Key);
                    // Built in the same "{0} + {1}" format as temp, so equal strings mean the same
                    // modifiers and key.
                    var tempBrightnessIncrease = string.Format("{0} + {1}", CommonShortCut.IncreaseBrightnessModifier, CommonShortCut.IncreaseBrightnessKey);
                    var tempBrightnessDecrease = string.Format("{0} + {1}", CommonShortCut.DecreaseBrightnessModifier, CommonShortCut.DecreaseBrightnessKey);

                    e.Handled = true;
                    // A clash with either brightness shortcut discards the pressed pair in favour
                    // of the default Alt+Control+L.
                    if (temp.Equals(tempBrightnessIncrease) || temp.Equals(tempBrightnessDecrease))
                    {
                        this.softLightShortCutkey = Key.L;
                        this.softLightModifier = ModifierKeys.Alt | ModifierKeys.Control;
                    }

                    this._logger.WriteLog(EventLevel.Informational, "ShortcutText_PreviewKeyDown temp = " + temp + " ");
                    this.SoftLightText.Clear();
                    this.SoftLightText.Text = this.SetSoftLightShortCut(this.softLightModifier.ToString(), this.softLightShortCutkey.ToString());
                    this.softLightValue = this.GetSoftLightShortCut();
                }

                // Runs apart from the branch above for any key pressed with no modifier held. It
                // swallows the key and puts the stored pair back in the box.
                if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    e.Handled = true;
                    this.SoftLightText.Clear();
                    this.SoftLightText.Text = this.SetSoftLightShortCut(this.softLightModifier.ToString(), this.softLightShortCutkey.ToString());
                    this.softLightValue = this.GetSoftLightShortCut();
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Saves the soft light shortcut on key release. An empty box, which SetSoftLightShortCut
        /// produces when either part is None, is replaced by Alt+Control+L before saving. Focus
        /// stays in the box.
        /// </summary>
        private void SoftLight_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (this.SoftLightText.Text == string.Empty)
                {
                    this.softLightShortCutkey = Key.L;
                    this.softLightModifier = ModifierKeys.Alt | ModifierKeys.Control;
                    this.SoftLightText.Text = this.SetSoftLightShortCut(this.softLightModifier.ToString(), this.softLightShortCutkey.ToString());
                    this.softLightValue = this.GetSoftLightShortCut();
                }

                // Saved as the raw enum strings, for example "Alt, Control + L" for the default.
                var temp = string.Format("{0} + {1}", this.softLightModifier, this.softLightShortCutkey);
                this._logger.WriteLog(EventLevel.Informational, "Saving soft light short cut values to Registry:" + temp);

                if (RegistryHandler.WriteHotKey(temp, "SoftLightKey", RegPath))
                {
                    CommonShortCut.softLightShortCutModifier = this.softLightModifier;
                    CommonShortCut.softLightShortCutkey = this.softLightShortCutkey;
                }
                else
                {
                    this._logger.WriteLog(EventLevel.Warning, "Saving soft light short cut values to Registry failed");
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Turns a modifier flags string and a key name into the box text. It returns empty when
        /// either part is "None" or empty. Otherwise it splits the modifiers on commas and shows
        /// the names in reverse order.
        /// </summary>
        private string SetSoftLightShortCut(string softLightShortCutModifier, string softLightShortCutkey)
        {
            if (softLightShortCutModifier != this.softLightEmptyShortCut &&
                softLightShortCutkey != this.softLightEmptyShortCut &&
                !string.IsNullOrEmpty(softLightShortCutModifier) &&
                !string.IsNullOrEmpty(softLightShortCutkey))
            {
                var softLightArray = softLightShortCutModifier.ToString().Split(',');
                // Example: "Alt, Control" splits into "Alt" and " Control", and with key "L" gives
                // " Control + Alt + L" with a leading space.
                Array.Reverse(softLightArray);
                var textBoxSoftlightShortCutString = $"{string.Join(" + ", softLightArray)} + {softLightShortCutkey}";
                return textBoxSoftlightShortCutString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Restores Alt+Control+L, shows it and saves it at once under SoftLightKey. The value
        /// written is the GetSoftLightShortCut form of the new box text.
        /// </summary>
        private void SoftLightResetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.softLightShortCutkey = Key.L;
                this.softLightModifier = ModifierKeys.Alt | ModifierKeys.Control;
                this.SoftLightText.Text = this.SetSoftLightShortCut(this.softLightModifier.ToString(), this.softLightShortCutkey.ToString());

                this.softLightValue = this.GetSoftLightShortCut();
                if (RegistryHandler.WriteHotKey(this.softLightValue, "SoftLightKey", RegPath))
                {
                    CommonShortCut.softLightShortCutModifier = this.softLightModifier;
                    CommonShortCut.softLightShortCutkey = this.softLightShortCutkey;
                }
                else
                {
                    this._logger.WriteLog(EventLevel.Warning, "Saving soft light short cut values to Registry failed");
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Converts the box text back toward the modifier-flags order. It swaps the first two
        /// '+'-separated parts and joins them with a comma. Text that does not split into exactly
        /// three parts, including an empty box, yields an empty string.
        /// </summary>
        private string GetSoftLightShortCut()
        {
            var textBoxSoftlightShortCut = this.SoftLightText.Text;
            var softLightArray = textBoxSoftlightShortCut.Split('+');

            // Expected format like: "Ctrl + Alt + L" => split into 3 parts
            if (softLightArray.Length == this.softLightShortCutKeyCount)
            {
                // Example: " Control + Alt + L" splits into " Control ", " Alt " and " L", and
                // becomes " Alt , Control  +  L" because the spaces from the split are kept.
                var textBoxSoftlightShortCutString = $"{softLightArray[1]},{softLightArray[0]} + {softLightArray[2]}";
                return textBoxSoftlightShortCutString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Restores Control+Down and saves it at once under DEC, written as the box text "Control +
        /// Down".
        /// </summary>
        private void ResetDecreaseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this._logger.WriteLog(EventLevel.Informational, "Brightness decrease reset button click ");
                this.decreaseKey = Key.Down;
                this.decreaseModifier = ModifierKeys.Control;

                this.decreasebox.Clear();
                this.decreasebox.Text = string.Format("{0} + {1}", this.decreaseModifier, this.decreaseKey);
                this.decreaseValue = this.decreasebox.Text;
                if (RegistryHandler.WriteHotKey(this.decreaseValue, "DEC", RegPath))
                {
                    CommonShortCut.DecreaseBrightnessKey = this.decreaseKey;
                    CommonShortCut.DecreaseBrightnessModifier = this.decreaseModifier;
                }
                else
                {
                    this._logger.WriteLog(EventLevel.Warning, "Writing Brightness decrease shortcut key registry fails! ");
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }

        /// <summary>
        /// Switches pages through the main window view model rather than navigating itself.
        /// </summary>
        private void FeedbackClick(object sender, RoutedEventArgs e)
        {
            this._logger.WriteLog(EventLevel.Informational, "HPDC feedback link click");
            this.mainWindowViewModel.InvokePageChangeEvent(DisplayCenter.Enums.PageType.feedback);
        }

        /// <summary>
        /// Asks the main window view model to show the about page.
        /// </summary>
        private void AboutClick(object sender, RoutedEventArgs e)
        {
            this._logger.WriteLog(EventLevel.Informational, "HPDC about page click");
            this.mainWindowViewModel.InvokePageChangeEvent(DisplayCenter.Enums.PageType.about);
        }

        /// <summary>
        /// Opens the support address through HandleExternalNavigationAsync. This is an async void
        /// event handler, so exceptions are caught inside the helper rather than by a caller.
        /// </summary>
        private async void HpSupport(object sender, RoutedEventArgs e)
        {
            await this.HandleExternalNavigationAsync("https://support.vendor.example/us-en?openCLC=true", "Visit product Support link click", e).ConfigureAwait(false);
        }

        /// <summary>
        /// Opens the shop address through the same helper.
        /// </summary>
        private async void HpShopClick(object sender, RoutedEventArgs e)
        {
            await this.HandleExternalNavigationAsync("http://www.vendor.example", "Visit vendor.example link click", e).ConfigureAwait(false);
        }

        /// <summary>
        /// Opens the help document address through the same helper.
        /// </summary>
        private async void HpHelp(object sender, RoutedEventArgs e)
        {
            await this.HandleExternalNavigationAsync("https://support.vendor.example/us-en/document/ish_5455732-5455779-16?openCLC=true", "HPDC customer support link click", e).ConfigureAwait(false);
        }

        /// <summary>
        /// Logs the click and passes the address to the Windows Runtime launcher, which opens it
        /// with the system's default handler. A blank address does nothing. A malformed address
        /// throws from the Uri constructor and is logged by the inner catch, which leaves the event
        /// unhandled.
        /// </summary>
        private async Task HandleExternalNavigationAsync(string url, string logMessage, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(url))
                {
                    return;
                }

                try
                {
                    this._logger?.WriteLog(EventLevel.Informational, logMessage);
                    var uri = new Uri(url, UriKind.Absolute);
                    await Launcher.LaunchUriAsync(uri);
                    // Set only after the launch completes without throwing.
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    this._logger?.LogException(ex);
                }
            }
            catch (Exception ex)
            {
                this._logger.LogException(ex);
            }
        }
    }
}
