/*
 * Backs a feedback form whose three text fields start out holding placeholder text from resources.
 * The click commands clear that text on the first click, and both validation and the clear-button
 * rule treat it the same as blank input. Each field setter notifies the view and recomputes
 * whether the clear button is enabled. The send command validates name, feedback and e-mail, each
 * validator also showing or hiding that field's hint, and only when all pass hands a mailto link
 * to the shell with the e-mail as copy, the title as subject and the feedback as body. The cancel
 * command restores the placeholders, hides every hint and disables the clear button.
 */
using System;
using System.Net.Mail;
using System.Windows;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Provide the logic to the feedback xaml view.
    /// </summary>
    public class FeedBackViewModel : ViewModelBase
    {
        /// <summary>
        /// The logger
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// The is email validate
        /// </summary>
        private bool isEmailValidate;

        /// <summary>
        /// The is user validate
        /// </summary>
        private bool isUserValidate;

        /// <summary>
        /// The is feedback validate
        /// </summary>
        private bool isFeedbackValidate;

        /// <summary>
        /// The command that cancels the feedback
        /// </summary>
        public RelayCommand<object> CancelFeedback { get; set; }

        /// <summary>
        /// The command that sends the feedback
        /// </summary>
        public RelayCommand<object> SendFeedback { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; } = Resources.Resources.MainFeedBack;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedBackViewModel" /> class.
        /// </summary>
        public FeedBackViewModel(ILogger loggerInst)
        {
            // The logger is used in both catch paths, so it must not be null, or a failed mail
            // launch or a rejected e-mail would throw from inside the catch.
            logger = loggerInst;
            // All three hints start collapsed, so the form opens without error messages until the
            // first send attempt.
            this.UserNameVisibility = Visibility.Collapsed;
            this.UserEmailVisibility = Visibility.Collapsed;
            this.UserFeedbackVisibility = Visibility.Collapsed;
            // The backing fields are set directly, so no change notification fires and
            // EnableOrDisableClearButton does not run; the clear button keeps its default false
            // while only placeholders are shown.
            this.userName = Resources.Resources.FeedbackUserName;
            this.userEmail = Resources.Resources.FeedbackUserEmail;
            this.userFeedback = Resources.Resources.FeedbackBoxText;
            // Both commands are built with only an execute delegate, so they can always execute
            // and the send command does its own checking.
            CancelFeedback = new RelayCommand<object>(PerformCancelFeedback);
            SendFeedback = new RelayCommand<object>(PerformSendFeedBack);
        }

        /// <summary>
        /// Performs the send feedback.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void PerformSendFeedBack(object obj)
        {
            // Each validator is called on its own line rather than inside one && chain, so all
            // three run and every missing field shows its hint in the same click, not only the
            // first one found.
            this.isUserValidate = ValidateUser();
            this.isFeedbackValidate = this.ValidateFeedback();
            this.isEmailValidate = this.ValidateEmailAddress();
            if (this.isEmailValidate && this.isUserValidate && this.isFeedbackValidate)
            {
                try
                {
                    // Each value is percent-escaped with Uri.EscapeDataString so that characters
                    // such as &, ?, spaces or line breaks stay inside their own parameter; for
                    // example feedback "a&b" becomes "a%26b" instead of starting a new parameter.
                    // The null-coalescing turns a null value into an empty parameter rather than
                    // an exception.
                    System.Diagnostics.Process.Start(@"mailto:feedback@vendor.example?cc=" + Uri.EscapeDataString(this.UserEmail ?? string.Empty) +
                        "&subject=" + Uri.EscapeDataString(this.Title ?? string.Empty) + "&body=" + Uri.EscapeDataString(this.UserFeedback ?? string.Empty));
                }
                catch (Exception ex)
                {
                    // A launch failure is only logged; the user sees no message and the form keeps
                    // its contents.
                    this.logger.LogException(ex);
                }
            }
            else
            {
                // Uses the results stored by the validators above, so a field that passed keeps
                // the hint its validator collapsed.
                if(!this.isEmailValidate)
                {
                    this.UserEmailVisibility = Visibility.Visible;
                }

                if (!this.isUserValidate)
                {
                    this.UserNameVisibility = Visibility.Visible;
                }
                if (!isFeedbackValidate)
                {
                    this.UserFeedbackVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Performs the cancel feedback.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void PerformCancelFeedback(object obj)
        {
            // The placeholders are restored through the properties, so change notifications make
            // the view show them again and each setter recomputes the clear-button state.
            this.UserName = Resources.Resources.FeedbackUserName;
            this.UserEmail = Resources.Resources.FeedbackUserEmail;
            this.UserFeedback = Resources.Resources.FeedbackBoxText;
            this.UserEmailVisibility = Visibility.Collapsed;
            this.UserNameVisibility = Visibility.Collapsed;
            this.UserFeedbackVisibility = Visibility.Collapsed;
            this.IsClearButtonEnabled = false;
        }


        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get
            {
                return this.userName;
            }

            set
            {
                // There is no equality check, so every assignment, even of the same text, raises a
                // notification and recomputes the clear button from all three fields.
                this.userName = value;
                this.OnPropertyRaised("UserName");
                this.EnableOrDisableClearButton();
            }
        }

        /// <summary>
        /// Gets or sets the user email.
        /// </summary>
        /// <value>
        /// The user email.
        /// </value>
        public string UserEmail
        {
            get
            {
                return this.userEmail;
            }

            set
            {
                // Same order as UserName: store, notify, then recompute the clear button.
                this.userEmail = value;
                this.OnPropertyRaised("UserEmail");
                this.EnableOrDisableClearButton();

            }
        }

        /// <summary>
        /// The user Feedback
        /// </summary>
        private string userFeedback;

        /// <summary>
        /// The user name visibility
        /// </summary>
        private Visibility userNameVisibility;

        /// <summary>
        /// The clear button enabled state
        /// </summary>
        private bool isClearButtonEnabled;

        /// <summary>
        /// Gets or sets the user feedback.
        /// </summary>
        /// <value>
        /// The user feedback.
        /// </value>
        public string UserFeedback
        {
            get
            {
                return this.userFeedback;
            }

            set
            {
                // Typing feedback follows the same store, notify and recompute order as the other
                // two fields.
                this.userFeedback = value;
                this.OnPropertyRaised("UserFeedback");
                this.EnableOrDisableClearButton();
            }
        }

        /// <summary>
        /// Gets or sets the user name visibility.
        /// </summary>
        /// <value>
        /// The user name visibility.
        /// </value>
        public Visibility UserNameVisibility
        {
            get
            {
                return this.userNameVisibility;
            }

            set
            {
                this.userNameVisibility = value;
                this.OnPropertyRaised("UserNameVisibility");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the clear button is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the clear button is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsClearButtonEnabled
        {
            get
            {
                return this.isClearButtonEnabled;
            }

            set
            {
                // Set after each text change by EnableOrDisableClearButton and by the cancel
                // command; it notifies on every assignment.
                this.isClearButtonEnabled = value;
                this.OnPropertyRaised("IsClearButtonEnabled");
            }
        }

        /// <summary>
        /// The user email visibility
        /// </summary>
        private Visibility userEmailVisibility;

        /// <summary>
        /// Gets or sets the user email visibility.
        /// </summary>
        /// <value>
        /// The user email visibility.
        /// </value>
        public Visibility UserEmailVisibility
        {
            get
            {
                return this.userEmailVisibility;
            }

            set
            {
                this.userEmailVisibility = value;
                this.OnPropertyRaised("UserEmailVisibility");
            }
        }

        /// <summary>
        /// The user feedback visibility
        /// </summary>
        private Visibility userFeedbackVisibility;

        /// <summary>
        /// Gets or sets the user feedback visibility.
        /// </summary>
        /// <value>
        /// The user feedback visibility.
        /// </value>
        public Visibility UserFeedbackVisibility
        {
            get
            {
                return this.userFeedbackVisibility;
            }

            set
            {
                this.userFeedbackVisibility = value;
                this.OnPropertyRaised("UserFeedbackVisibility");
            }
        }

        /// <summary>
        /// The feedback text click command.
        /// </summary>
        private DelegateCommand clickCommand;

        /// <summary>
        /// Gets the click command.
        /// </summary>
        /// <value>
        /// The click command.
        /// </value>
        public ICommand ClickCommand
        {
            get
            {
                // The command is created on first read and cached, so every read returns the same
                // instance.
                if (this.clickCommand == null)
                {
                    this.clickCommand = new DelegateCommand(this.FeedBackTextClick);
                }

                return this.clickCommand;
            }
        }

        /// <summary>
        /// Gets the user click command.
        /// </summary>
        /// <value>
        /// The user click command.
        /// </value>
        public ICommand UserClickCommand
        {
            get
            {
                if (this.userClickCommand == null)
                {
                    this.userClickCommand = new DelegateCommand(this.NameTextClick);
                }

                return this.userClickCommand;
            }
        }

        /// <summary>
        /// Gets the email click command.
        /// </summary>
        /// <value>
        /// The email click command.
        /// </value>
        public ICommand EmailClickCommand
        {
            get
            {
                if (this.emailClickCommand == null)
                {
                    this.emailClickCommand = new DelegateCommand(this.EmailTextClick);
                }

                return this.emailClickCommand;
            }
        }

        /// <summary>
        /// Enables the or disable clear button.
        /// </summary>
        private void EnableOrDisableClearButton()
        {
            // && binds tighter than ||, so each line tests one field for being non-blank and
            // different from its placeholder, and the button is enabled when any field passes.
            // Example: name "Ann" with e-mail and feedback still on their placeholders gives true;
            // name "   " with the others on placeholders gives false.
            this.IsClearButtonEnabled = !string.IsNullOrWhiteSpace(this.UserName) && this.UserName != Resources.Resources.FeedbackUserName
                                            || !string.IsNullOrWhiteSpace(this.UserEmail) && this.UserEmail != Resources.Resources.FeedbackUserEmail
                                            || !string.IsNullOrWhiteSpace(this.UserFeedback) && this.UserFeedback != Resources.Resources.FeedbackBoxText;
        }

        /// <summary>
        /// Feedback text click.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void FeedBackTextClick(object obj)
        {
            // Only the exact placeholder is cleared, so text the user already typed survives a
            // later click; clearing through the property also recomputes the clear button.
            if (this.UserFeedback == Resources.Resources.FeedbackBoxText)
            {
                this.UserFeedback = string.Empty;
            }
        }

        /// <summary>
        /// Names the text click.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void NameTextClick(object obj)
        {
            // Same placeholder rule as the feedback box, applied to the name field.
            if (this.UserName == Resources.Resources.FeedbackUserName)
            {
                this.UserName = string.Empty;
            }
        }

        /// <summary>
        /// Emails the text click.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void EmailTextClick(object obj)
        {
            // Same placeholder rule, applied to the e-mail field.
            if (this.UserEmail == Resources.Resources.FeedbackUserEmail)
            {
                this.UserEmail = string.Empty;
            }
        }

        /// <summary>
        /// The user name
        /// </summary>
        private string userName;

        /// <summary>
        /// The user email
        /// </summary>
        private string userEmail;

        /// <summary>
        /// The user name click command
        /// </summary>
        private DelegateCommand userClickCommand;

        /// <summary>
        /// The email click command
        /// </summary>
        private DelegateCommand emailClickCommand;

        /// <summary>
        /// Validates the feedback.
        /// </summary>
        /// <returns>
        /// The boolean value based on the validation
        /// </returns>
        private bool ValidateFeedback()
        {
            // Blank text, whitespace-only text and the unchanged placeholder all count as missing,
            // and the hint visibility is set here as a side effect.
            if (string.IsNullOrWhiteSpace(this.UserFeedback) || this.UserFeedback == Resources.Resources.FeedbackBoxText)
            {
                this.UserFeedbackVisibility = Visibility.Visible;
                return false;
            }
            else
            {
                this.UserFeedbackVisibility = Visibility.Collapsed;
                return true;
            }
        }

        /// <summary>
        /// Validates the user.
        /// </summary>
        /// <returns>
        /// The boolean value based on the validation.
        /// </returns>
        private bool ValidateUser()
        {
            // Whitespace-only text and the untouched placeholder both fail the name check, just as
            // an empty name does.
            if (string.IsNullOrWhiteSpace(this.UserName) || this.UserName == Resources.Resources.FeedbackUserName)
            {
                this.UserNameVisibility = Visibility.Visible;
                return false;
            }
            else
            {
                this.UserNameVisibility = Visibility.Collapsed;
                return true;
            }
        }

        /// <summary>
        /// Validates the email address.
        /// </summary>
        /// <returns>
        /// The boolean value based on the validation
        /// </returns>
        public bool ValidateEmailAddress()
        {
            // This method is public, so it can be called from outside the send command, and it
            // still updates UserEmailVisibility on each call.
            try
            {
                // The MailAddress constructor serves only as a parser. It throws for null, empty
                // or malformed input and accepts any form it can parse, including a display name
                // followed by an address in angle brackets; the object itself is discarded.
                MailAddress emailAddress = new MailAddress(this.UserEmail);
                this.UserEmailVisibility = Visibility.Collapsed;
                return true;
            }
            catch (Exception exception)
            {
                this.UserEmailVisibility = Visibility.Visible;
                // Every rejected address, including an empty field, is logged as an exception
                // before false is returned.
                this.logger.LogException(exception);
                return false;
            }
        }
    }
}
