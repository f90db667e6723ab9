using System;

namespace IXVEVO.DisplayCenter.UI.Interfaces
{
    /// <summary>
    /// A report view model that asks its view to close.
    /// </summary>
    public interface IBaseViewModel
    {
        event EventHandler CloseView;
    }
}
