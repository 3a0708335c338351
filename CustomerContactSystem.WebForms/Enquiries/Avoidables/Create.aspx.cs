/*
 * Records why an enquiry, identified by the "id" query parameter, was avoidable. Loading the page
 * shows that id as a link back to the enquiry. Submitting checks for a non-blank reason, loads the
 * enquiry, adds an EnquiryAvoidable, saves it and redirects to the enquiry view.
 */
using System;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Avoidables
{
    public partial class Create : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id")) return;

            // The id is HTML-encoded for display but placed unencoded in the link.
            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
        }

        protected void SubmitAvoidableClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id")) return;

            // A reason of only whitespace is rejected, while an accepted reason is stored
            // untrimmed.
            if (AvoidableReason.Text.Trim().Length == 0)
            {
                SubmitAvoidableResultMessage.Text = "Please enter a reason for the enquiry being avoidable!";
                return;
            }

            // int.Parse throws if "id" is not numeric.
            int enquiryId = int.Parse(Request.QueryString["id"]);
            Enquiry enquiryToUpdate = EnquiryRepository.GetById(enquiryId);

            if (enquiryToUpdate == null)
            {
                SubmitAvoidableResultMessage.Text = "Error enquiry not found!";
                return;
            }

            var enquiryAvoidable = new EnquiryAvoidable { ReasonAvoidable = AvoidableReason.Text };

            enquiryToUpdate.AddAvoidable(enquiryAvoidable);

            EnquiryRepository.Update(enquiryToUpdate);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiryToUpdate.Id);
        }
    }
}
