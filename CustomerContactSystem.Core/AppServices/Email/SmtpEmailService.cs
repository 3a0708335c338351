/*
 * Sends a BaseEmail over SMTP to the server address held in IApplicationSettings. A new SmtpClient
 * and MailMessage are built for each call and disposed once Send returns or throws, so no
 * connection state is kept between emails.
 */
using System.Net.Mail;
using CustomerContactSystem.Core.Infrastructure.Configuration;
using CustomerContactSystem.Core.Infrastructure.Email;

namespace CustomerContactSystem.Core.AppServices.Email
{
    public class SmtpEmailService : IEmailService
    {
        private readonly IApplicationSettings _settings;

        public SmtpEmailService(IApplicationSettings settings)
        {
            _settings = settings;
        }

        public void SendEmail(BaseEmail email)
        {
            using (var smtp = new SmtpClient(_settings.SmptServerAddress))
            using (var mailMessage = new MailMessage(email.SentFrom, email.Recipient, email.Subject, email.MessageContent) {IsBodyHtml = email.IsHtml})
            {
                smtp.Send(mailMessage);
            }
        }
    }
}
