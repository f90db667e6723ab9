/*
 * Base for the screen view models. It supplies property-change notification, a main-window-closing
 * event and two asynchronous hooks, InitializeViewModelAsync and StartOSDSync, that derived
 * classes override. The base versions of both hooks contain no await, so they complete at once.
 */
namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    /// <summary>
    /// ViewModelBase class
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <returns></returns>
        public virtual async Task InitializeViewModelAsync()
        {
        }
        /// <summary>
        /// Start OSD Sync
        /// </summary>
        /// <returns></returns>
        public virtual async Task StartOSDSync()
        {
        }
        /// <summary>
        /// Property Changed Event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyRaised([CallerMemberName] string propertyName = null)
        {
            // Does nothing when no one has subscribed; a setter that calls this without an
            // argument gets its own property name through CallerMemberName.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Event subscribed by ViewModels, used for unsubscribing events subscribed using weak reference.
        /// Operations in ViewModel like subscribing to event can cause memory leak if related viewmodel is not freed from memory
        /// </summary>
        public event EventHandler MainWindowClosing;

        /// <summary>
        /// Event to notify main window closing event to views.
        /// Override this event on ViewModel to unsubcribe events.
        /// </summary>
        public void OnMainWindowClosing()
        {
            // Does nothing when no view model has subscribed.
            this.MainWindowClosing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <param name="propertyName">Name of the property.</param>
        public void SetProperty<T>(ref T property, T value, [CallerMemberName] string propertyName = null)
        {
            // Assigns and notifies unconditionally, with no equality check, so setting the same
            // value still raises PropertyChanged.
            property = value;
            OnPropertyRaised(propertyName);
        }
    }
}
