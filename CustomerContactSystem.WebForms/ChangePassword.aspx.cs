/*
 * Lets the logged-in user replace their password. SaveNewPasswordClick does nothing without a
 * logged user and then runs the form checks in IsPageValid. It writes the new password to the user
 * record and emails the login details from the configured admin address to the user. Finally it
 * hides the form placeholder and shows the confirmation placeholder.
 */
using System;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core;
using CustomerContactSystem.Core.AppServices.Email;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms
{
    public class ChangePassword : BasePage
    {
        protected PlaceHolder ChangePasswordContent;
        protected Label OldPasswordCaption;
        protected TextBox OldPassword;
        protected Label PasswordCaption;
        protected TextBox Password;
        protected Label Password2Caption;
        protected TextBox Password2;
        protected Button SaveNewPassword;
        protected Label ErrorMsg;
        protected PlaceHolder PasswordChangedContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void SaveNewPasswordClick(object sender, EventArgs e)
        {
            if (LoggedUser == null) return;
            // Any failing check has already put its message in ErrorMsg, so returning here leaves
            // the form on screen with that message.
            if (!IsPageValid(LoggedUser)) return;

            // saving new password
            LoggedUser.Password = Password.Text;

            UserRepository.Update(LoggedUser);

            // sending login details
            var loginDetailsEmail = new LoginDetailsEmail(ConfigSettings.AdminEmailAddress,
                                                          LoggedUser.Email, LoggedUser.Username, LoggedUser.Password);
            EmailService.SendEmail(loginDetailsEmail);

            ChangePasswordContent.Visible = false;
            PasswordChangedContent.Visible = true;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one message is shown:
        /// a current password is given, the new password is at least 8 characters after trimming,
        /// both new entries match after trimming, and the current password equals the stored one.
        /// </summary>
        private bool IsPageValid(User u)
        {
            if (OldPassword.Text.Trim().Length == 0)
            {
                ErrorMsg.Text = "Please enter your current password!";
                return false;
            }

            if (Password.Text.Trim().Length == 0 | Password.Text.Trim().Length < 8)
            {
                ErrorMsg.Text = "Password must be at least 8 characters long!";
                return false;
            }

            if (Password.Text.Trim() != Password2.Text.Trim())
            {
                ErrorMsg.Text = "The new passwords do not match!";
                return false;
            }

            if (OldPassword.Text != u.Password)
            {
                ErrorMsg.Text = "Incorrect current password entered!";
                return false;
            }

            return true;
        }
    }
}
