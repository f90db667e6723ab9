/*
 * A feedback form view whose DataContext is the injected FeedBackViewModel. The name, e-mail and
 * message boxes show resource placeholder text, which is cleared when a box gets focus and put
 * back when the box is left empty. Sending disables the send button and remembers the e-mail text.
 * It then gives each field's border a fixed brush if the field is empty or still holds its
 * placeholder, or, for e-mail, if the view model's ValidateEmailAddress fails; valid fields get
 * the theme brush. Changing the e-mail away from the remembered value turns sending back on, and
 * closing hides the card and resets the main window's overlay grids and effects.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for FeedBack.xaml
    /// </summary>
    public partial class FeedBack : UserControl
    {
        private FeedBackViewModel feedBackViewModel;

        /// <summary>
        /// Holds the e-mail text captured at the last send. It stays null until the first send, so
        /// EmailText_TextChanged does nothing before then.
        /// </summary>
        private string _emailCurrentValue;
        public FeedBack(ILogger logger, FeedBackViewModel viewModel)
        {
            InitializeComponent();
            feedBackViewModel = viewModel;
            DataContext = this.feedBackViewModel;
        }

        private void NameText_GotFocus(object sender, RoutedEventArgs e)
        {
            // The check compares against the resource string, so text typed to exactly match the
            // placeholder is also cleared here and is treated as missing when sending.
            if (NameText.Text == UI.Resources.Resources.FeedbackUserName)
            {
                NameText.Text = string.Empty;
            }
        }

        private void NameText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(NameText.Text))
            {
                // Putting the placeholder back makes this box count as missing at the next send.
                NameText.Text = UI.Resources.Resources.FeedbackUserName;
            }
        }

        private void EmailText_TextChanged(object sender, TextChangedEventArgs e)
        {            
            // Example: sending with "a@b" stores that value, and typing "a@bc" then differs from
            // it, so sending is re-enabled and the e-mail border is reset. Typing back to "a@b"
            // does not disable sending again.
            if (_emailCurrentValue !=null && !_emailCurrentValue.Equals(EmailText.Text)) 
            {                
                SendButton.IsEnabled = true;
                EBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
                // Hidden, unlike Collapsed, keeps the error's layout space, so the form does not
                // shift when the message goes away.
                EmailError.Visibility = Visibility.Hidden;
            }
        }

        private void EmailText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (EmailText.Text == UI.Resources.Resources.FeedbackUserEmail)
            {
                EmailText.Text = string.Empty;
            }
        }

        private void EmailText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(EmailText.Text))
            {
                EmailText.Text = UI.Resources.Resources.FeedbackUserEmail;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Re-enables sending and resets all three borders to the theme brush without touching
            // the text in the boxes.
            SendButton.IsEnabled = true;
            UNBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
            EBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
            FBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
        }

        private void FeedBackText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (FeedBackText.Text == UI.Resources.Resources.FeedbackBoxText)
            {
                FeedBackText.Text = string.Empty;
            }
        }

        private void FeedBackText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(FeedBackText.Text))
            {
                FeedBackText.Text = UI.Resources.Resources.FeedbackBoxText;
            }
        }

        private void SendButton_Click(object sender, RoutedEventArgs e)
        {
            // Sending is disabled before validation, and in this code only EmailText_TextChanged
            // or Button_Click turn it back on.
            this.SendButton.IsEnabled = false;
            // The value is captured before validation, so any later edit to the e-mail counts as a
            // change, whether this send passed or failed.
            this._emailCurrentValue = this.EmailText.Text;            
            // The expression ?.Length > 0 is false both for null and for an empty string, so both
            // count as missing, just as the placeholder text does.
            if (!(NameText.Text?.Length > 0) || NameText.Text == UI.Resources.Resources.FeedbackUserName)
            {
                UNBorder.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#CC2C00");
            }
            else 
            {
                this.UNBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
            }           
            // Because || short-circuits, ValidateEmailAddress is called only when the text is not
            // empty and is not the placeholder.
            if (!(EmailText.Text?.Length > 0) || EmailText.Text == UI.Resources.Resources.FeedbackUserEmail || !this.feedBackViewModel.ValidateEmailAddress())
            {
                EBorder.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#CC2C00");
            }
            else 
            {
                this.EBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
            }           
            if (!(FeedBackText.Text?.Length > 0) || FeedBackText.Text == UI.Resources.Resources.FeedbackBoxText)
            {
                FBorder.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#CC2C00");
            }
            else 
            {
                this.FBorder.BorderBrush = ApplicationSetter.IsLightTheme ? (SolidColorBrush)new BrushConverter().ConvertFrom("#666666") : (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
            }              
        }

        private void FeedbackViewCloseClick(object sender, RoutedEventArgs e)
        {
            this.FeedbackCard.Visibility = Visibility.Collapsed;

            // Searches the application's windows for the MainWindow and stops at the first one
            // found.
            var windows = App.Current.Windows;
            System.Windows.Media.Effects.BlurEffect objBlur = new System.Windows.Media.Effects.BlurEffect();
            // A radius of 0 makes this a blur with no visible effect. Assigning it below replaces
            // the effects on the main window's holder grids and menu bar.
            objBlur.Radius = 0;
            foreach (Window window in windows)
            {
                if (window is MainWindow)
                {
                    ((MainWindow)window).FeedbackViewGrid.Visibility= Visibility.Collapsed;
                    ((MainWindow)window).AboutViewGrid.Visibility = Visibility.Collapsed;
                    ((MainWindow)window).FeedbackViewGrid.Visibility = Visibility.Collapsed;
                    ((MainWindow)window).GridViewHolderMask.Visibility = Visibility.Collapsed;
                    ((MainWindow)window).GridViewHolder.Effect = objBlur;
                    ((MainWindow)window).SettingGridViewHolder.Effect = objBlur;
                    ((MainWindow)window).MenuBarGrid.Effect = objBlur;
                    return;
                }
            }
        }
    }
}
