/*
 * Abstraction for sending a BaseEmail, implemented over SMTP by SmtpEmailService.
 */
namespace CustomerContactSystem.Core.Infrastructure.Email
{
    public interface IEmailService
    {
        void SendEmail(BaseEmail email);
    }
}
