/*
 * An EventArgs subclass whose unsigned ScreenID and ButtonID (never negative) are set once by the
 * constructor and are read-only from outside.
 */
using System;

namespace IXVEVO.DisplayCenter.UI.CalibrationEventArgs
{
    /// <summary>
    /// Stores values for event args for calibration button clickss
    /// </summary>
    public class ButtonClickEventArgs : EventArgs
    {
        /// <summary>
        /// Id of the screen the button belongs to
        /// </summary>
        public uint ScreenID { get; private set; }

        /// <summary>
        /// Id of the clicked button
        /// </summary>
        public uint ButtonID { get; private set; }

        /// <summary>
        /// Creates the args for a button click on a screen
        /// </summary>
        /// <param name="screenId"></param>
        /// <param name="buttonId"></param>
        public ButtonClickEventArgs(uint screenId, uint buttonId)
        {
            // Both IDs are stored as given; no check is made that the button belongs to the
            // screen.
            ScreenID = screenId;
            ButtonID = buttonId;
        }
    }
}
