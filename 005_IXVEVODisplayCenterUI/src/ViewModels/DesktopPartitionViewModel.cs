/*
 * Mirrors the display handler's shift-key option in a bindable bool. The constructor reads the
 * current state once. Each change from the view is raised to the UI and then written back through
 * SetShiftKeyStatus.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class DesktopPartitionViewModel : ViewModelBase
    {
        #region Private Members
        private readonly IDisplayHandler _displayHandler;
        private bool _isShiftCheck;
        #endregion

        #region Public Members
        public bool IsShiftCheck
        {
            get => _isShiftCheck;
            set
            {
                if (_isShiftCheck != value)
                {
                    _isShiftCheck = value;
                    OnPropertyRaised(nameof(IsShiftCheck));
                    _displayHandler.SetShiftKeyStatus(value);
                }
            }

        }
        #endregion

        #region CTor
        public DesktopPartitionViewModel(IDisplayHandler displayHandler)
        {
            _displayHandler = displayHandler;
            Initialize();

        }
        #endregion 

        #region Private Methods
        private void Initialize()
        {
            // Writes the field directly, so loading the state raises no notification and does not
            // call SetShiftKeyStatus.
            _isShiftCheck = _displayHandler.IsShiftKeyEnabled();
        }
        #endregion

    }
}
