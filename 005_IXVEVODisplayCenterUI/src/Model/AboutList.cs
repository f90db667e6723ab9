/*
 * Represents one item in the About list: a title and a Visibility that controls the item's
 * rectangle. Only RectangleVisibility reports changes, by passing its name to OnPropertyRaised
 * from ViewModelBase.
 */
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// AboutList
    /// </summary>
    public class AboutList : ViewModelBase
    {
        /// <summary>
        /// The parameterless constructor leaves this at default(Visibility), which is Visible.
        /// </summary>
        private Visibility rectangleVisibility;

        /// <summary>
        /// AboutList
        /// </summary>
        public AboutList()
        {
        }

        /// <summary>
        /// AboutList
        /// </summary>
        /// <param name="title"></param>
        /// <param name="rectangleVisibility"></param>
        public AboutList(string title, Visibility rectangleVisibility)
        {
            Title = title;
            RectangleVisibility = rectangleVisibility;
        }

        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// RectangleVisibility
        /// </summary>
        public Visibility RectangleVisibility
        {
            get
            {
                return rectangleVisibility;
            }
            set
            {
                rectangleVisibility = value;
                // The name string must match the property exactly for a name-based binding to
                // refresh; the notification is raised even when the value has not changed. Title
                // has no such call, so a view reads it only when it first binds.
                OnPropertyRaised("RectangleVisibility");
            }
        }
    }
}
