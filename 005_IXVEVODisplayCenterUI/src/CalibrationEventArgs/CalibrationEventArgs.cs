/*
 * Declares argument types for calibration UI events. Most carry no data, so the event is
 * identified only by the type of object sent. SettingConfirmedEventArgs, SettingFinishEventArgs
 * and ProgressWindowMessageEventArg each carry one string, set in the constructor and read-only
 * from outside. None of these classes derive from EventArgs, unlike ButtonClickEventArgs, and the
 * regions only group them without affecting compilation.
 */
using System;

namespace IXVEVO.DisplayCenter.UI.CalibrationEventArgs
{
    /// <summary>
    /// Class stores event args for executing commands
    /// in various methods.
    /// </summary>

    #region Invalid Summary Data Args

    internal class InvalidSummaryDataEventArgs
    {
    }

    #endregion Invalid Summary Data Args

    #region Report Monitor Disconnect Args

    namespace Report
    {
        /// <summary>
        /// Because this namespace is nested, the class's full name ends in
        /// CalibrationEventArgs.Report.MonitorDisconnectEventArgs, so code outside that namespace
        /// needs the Report qualifier or a using directive.
        /// </summary>
        public class MonitorDisconnectEventArgs
        {
        }
    }

    #endregion Report Monitor Disconnect Args

    #region Brightness Range Selected Args

    /// <summary>
    /// An empty internal type, so only code in this assembly can create it or check for it.
    /// </summary>
    internal class CustomBrightnessSelectedEventArgs
    {
    }

    #endregion Brightness Range Selected Args

    #region Custom White Point Next Button Args

    public class CustomWhitePointNextButtonEventArgs
    {
    }

    #endregion Custom White Point Next Button Args

    #region Custom Gamut Next Button Args

    public class CustomGamutNextButtonEventArgs
    {
    }

    #endregion Custom Gamut Next Button Args

    #region White Point Selected Args

    public class WhitePointSelectedEventArgs
    {
    }

    #endregion White Point Selected Args

    #region White Point Custom Selected Args

    public class WhitePointCustomImageEventArgs
    {
    }

    #endregion White Point Custom Selected Args

    #region Gamut Selected Args

    public class GamutSelectedEventArgs
    {
    }

    #endregion Gamut Selected Args

    #region Custom gamut Selected Args

    public class GamutCustomImageEventArgs
    {
    }

    #endregion Custom gamut Selected Args

    #region Invalid Data Args

    public class InvalidDataEventArgs
    {
    }

    #endregion Invalid Data Args

    #region Recalibrate Button Click Data Args

    public class RecalibrateButtonEventArgs
    {
    }

    #endregion Recalibrate Button Click Data Args

    #region Standard Summary Finish Confirmed Args

    public class StandardSummaryFinishConfirmedEventArgs
    {
    }

    #endregion Standard Summary Finish Confirmed Args

    #region Usecase Summary Finish Confirmed Args

    internal class UsecaseSummaryFinishConfirmedEventArgs
    {
    }

    #endregion Usecase Summary Finish Confirmed Args

    #region Setting Started Confirmed Args

    /// <summary>
    /// The name is stored once when the object is created; a null or empty name is accepted as
    /// given.
    /// </summary>
    public class SettingConfirmedEventArgs
    {
        /// <summary>
        /// Changes the state of the selected button name for UI
        /// </summary>
        public SettingConfirmedEventArgs(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Button name of the UX selected
        /// </summary>
        public string Name { get; private set; }
    }

    #endregion Setting Started Confirmed Args

    #region Setting Finish Confirmed Args

    public class SettingFinishEventArgs
    {
        /// <summary>
        /// Finish setting and update the UX
        /// </summary>
        public SettingFinishEventArgs(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Button name of the UX selected
        /// </summary>
        public string Name { get; private set; }
    }

    #endregion Setting Finish Confirmed Args

    #region Update Preset Name Args

    /// <summary>
    /// Class used to update preset names and restore UI
    /// after the preset verifications.
    /// </summary>
    internal class UpdatePresetNameEventArgs
    {
    }

    #endregion

    #region Progress Window Message Args
    /// <summary>
    /// Stores Specific message to be shown on the progress window
    /// </summary>
    public class ProgressWindowMessageEventArg
    {
        /// <summary>
        /// A private constructor, so code outside this class has to pass a message; null can still
        /// be passed through the public constructor.
        /// </summary>
        private ProgressWindowMessageEventArg() { }
        /// <summary>
        /// Message
        /// </summary>
        /// <param name="message">Message to show</param>
        public ProgressWindowMessageEventArg(string message)
        {
            // Message has a private setter, so this constructor is the only place it is set.
            Message = message;
        }
        /// <summary>
        /// Gets or sets the message to be displayed
        /// </summary>
        public string Message { get; private set; }    
    }
    #endregion

    #region Validation Databound Args
    /// <summary>
    /// Event args for validation of data bound values
    /// </summary>
    public class ValidationDataBoundEventArgs
    {
        /// <summary>
        /// Creates the validation event args
        /// </summary>
        public ValidationDataBoundEventArgs()
        {

        }
    }
    #endregion
}
