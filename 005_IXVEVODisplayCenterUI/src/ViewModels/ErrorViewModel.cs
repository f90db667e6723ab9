/*
 * Holds the header and message text of an error as plain auto-properties, so changing either one
 * later raises no change notification.
 */
namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    internal class ErrorViewModel : ViewModelBase
    {
        /// <summary>
        /// The error message
        /// </summary>
        public string ErrorMessage {  get; set; }

        /// <summary>
        /// Gets or sets the error header.
        /// </summary>
        public string ErrorHeader { get; set; }
    }
}
