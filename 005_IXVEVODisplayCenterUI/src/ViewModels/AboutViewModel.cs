/*
 * Supplies the About page with its application version and a list of three entries: release notes,
 * license and EULA. Setters raise change notifications by property name.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Resources;
using System;
using System.Collections.Generic;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class AboutViewModel : ViewModelBase
    {
        private string version;
        private List<AboutList> aboutItems;
        public AboutViewModel()
        {
            // Only the first entry shows its rectangle at start; the other two have it collapsed.
            aboutItems = new List<AboutList>
            {
                new AboutList { Title = Resources.Resources.ReleaseNotes,RectangleVisibility = Visibility.Visible },
                new AboutList { Title = Resources.Resources.License,RectangleVisibility = Visibility.Collapsed },
                new AboutList { Title = Resources.Resources.Eula, RectangleVisibility = Visibility.Collapsed },
            };
            // The version is read once here.
            version = Utilities.GetApplicationVersion();
        }
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
                // The string must match the property name for bindings to refresh.
                OnPropertyRaised("Version");
            }
        }

        public List<AboutList> AboutItems
        {
            get
            {
                return aboutItems;
            }
            set
            {
                aboutItems = value;
                OnPropertyRaised("AboutItems");
            }
        }
    }
}
