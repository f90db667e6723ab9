/*
 * Shows a modal message box: ShowMessage makes the first MainWindow it finds the owner, sets the
 * text and blocks, and the dismiss button hides the window instead of closing it.
 */
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class CustomMessage : Window
    {
        public CustomMessage()
        {
            InitializeComponent();
        }

        public void ShowMessage(string message)
        {
            foreach (System.Windows.Window win in System.Windows.Application.Current.Windows)
            {
                if (win is MainWindow)
                {
                    this.Owner = win;
                    break;
                }
            }
            this.TextMessage.Text = message;
            this.Dialogbox.ShowDialog();
        }

        private void DismissClick(object sender, RoutedEventArgs e)
        {
            Dialogbox.Hide();
        }
    }
}
