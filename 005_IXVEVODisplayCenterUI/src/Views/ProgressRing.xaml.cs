/*
 * A loading spinner whose visuals and transforms come from XAML. The instance constructor only
 * builds that tree. A static constructor sets a class-wide flag when the type is first used.
 */
using System;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for ProgressRing.xaml
    /// Class to set and start loading  ring.
    /// </summary>
    public partial class ProgressRing : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance; the static constructor, which the runtime
        /// runs once before the type's first use, sets it to true.
        /// </summary>
        private static bool initiating = false;

        public ProgressRing()
        {
            InitializeComponent();
        }

        static ProgressRing()
        {
            try
            {
                if (!initiating)
                {
                    initiating = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }
}
