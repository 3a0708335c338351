/*
 * Builds an HTML email carrying a username and a password, each written as its own paragraph
 * through BaseEmail's body writer.
 */
using CustomerContactSystem.Core.Infrastructure.Email;

namespace CustomerContactSystem.Core.AppServices.Email
{
    public class LoginDetailsEmail : BaseEmail
    {
        public LoginDetailsEmail(string from, string to, string username, string password)
        {
            SentFrom = from;
            Recipient = to;
            Subject = "Your CCS Login Details";

            WriteLineToBody("<strong>Username:</strong> " + username);
            WriteLineToBody("<strong>Password:</strong> " + password);
            
            // This is set only after both lines are written, so each paragraph is followed by a
            // newline rather than "<br>".
            IsHtml = true;
        }
    }
}
