using System;

namespace CustomerContactSystem.WebForms.Enquiries.Customers
{
    public partial class Email : BasePage
    {
        /// <summary>
        ///   Called when the page loads
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, true, "id"))
                return;

            EnquiryIdCaption.Text = Request.QueryString["id"];
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            GetDefaultEmailDetails();
        }

        /// <summary>
        ///   Get the customers default email, subject, and email details to display to the user
        /// </summary>
        private void GetDefaultEmailDetails()
        {
            var enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);

            if(null == enquiry || null == enquiry.Customer)
                return;

            // The organisation's public address is preferred as the sender. The logged-in user's
            // email is used only when that setting is empty.
            EmailFrom.Text = ConfigSettings.OrganisationPublicEmail;
            if(string.IsNullOrEmpty(EmailFrom.Text))
                EmailFrom.Text = LoggedUser.Email;

            EmailTo.Text = enquiry.Customer.Email;
            EmailSubject.Text = "Enquiry Received " + enquiry.DateOfEnquiry.ToShortDateString();
            // A positive FixYourStreetId means the enquiry came from that public service, so a
            // link to its report is put in the body. Zero or less means no link.
            if(enquiry.FixYourStreetId > 0)
                EmailContent.Text = "Enquiry (http://www.fixyourstreet.ie/reports/view/" +
                    enquiry.FixYourStreetId + "):";
            else
                EmailContent.Text = "Enquiry:";
            EmailContent.Text += "\n\n";
            // EnquiryDetail is stored with <br /> line breaks. These are turned into newlines for
            // the text box, and SubmitEmailClick turns them back. For example, "a<br />b" is shown
            // as two lines.
            EmailContent.Text += enquiry.EnquiryDetail.Replace("<br />", "\n");
        }

        /// <summary>
        ///   Called when someone clicks the Submit Email button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void SubmitEmailClick(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, false, "id"))
                return;

            var enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);

            if(null == enquiry || null == enquiry.Customer)
                return;

            // EmailCustomer adds the email to the enquiry. Validation happens afterwards, so an
            // invalid email ends the request without Update being called.
            var email = enquiry.EmailCustomer(
                EmailContent.Text.Replace("\n", "<br />"), EmailFrom.Text, 
                EmailTo.Text, EmailSubject.Text, LoggedUser.DisplayName);
            
            // Validation to ensure All required fields filled and not exceeded length
            if(!IsValidObject(email, SubmitEmailResultMessage))
                return;

            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
