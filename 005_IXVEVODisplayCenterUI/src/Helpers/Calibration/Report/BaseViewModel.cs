/*
 * A base view model for the report views. It raises its own PropertyChanged event, which hides the
 * one from ObservableRecipient, for the ViewDisabled and BlurRadius properties. DisableView and
 * EnableView always set both properties together. CloseView lets a view model ask its view to
 * close.
 */
using IXVEVO.DisplayCenter.UI.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using IXVEVO.Displays.Log;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using Resources = IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report
{
    public class BaseViewModel : ObservableRecipient, IBaseViewModel, INotifyPropertyChanged
    {
        public event EventHandler CloseView;
        /// <summary>
        /// The class lists INotifyPropertyChanged again, so the interface maps to this event and
        /// bindings listen to it. A change raised through the base class's own event, for example
        /// by its SetProperty, would not reach those bindings.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        public IWindowService WindowService { get; } = new WindowService();
        /// <summary>
        /// Resolved from App.ServiceProvider when each instance is constructed.
        /// </summary>
        public ILogger Logger { get; } = App.ServiceProvider.GetService<ILogger>();
        private bool viewDisabled { get; set; }

        public bool ViewDisabled
        {
            get { return viewDisabled; }
            set
            {
                viewDisabled = value;
                OnPropertyChanged("ViewDisabled");
            }
        }

        private int blurRadius { get; set; }

        public int BlurRadius
        {
            get { return blurRadius; }
            set
            {
                blurRadius = value;
                OnPropertyChanged("BlurRadius");
            }
        }

        /// <summary>
        /// Hides the base class's method so that property names go to the event declared in this
        /// class.
        /// </summary>
        protected new void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Close()
        {
            CloseView?.Invoke(this, new EventArgs()); 
        }
        /// <summary>
        /// Sets the blur to 5 and the flag to true; EnableView sets them back to 0 and false. The
        /// setters raise a change even when the value is unchanged.
        /// </summary>
        public void DisableView()
        {
            BlurRadius = 5;
            ViewDisabled = true;
        }

        public void EnableView()
        {
            BlurRadius = 0;
            ViewDisabled = false;
        }
    }
}
