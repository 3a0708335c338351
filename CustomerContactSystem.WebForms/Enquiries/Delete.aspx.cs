/*
 * Soft-deletes an enquiry. It records an EnquiryDeletion with the reason, time and an optional
 * duplicate id, passes it to enquiry.Delete with the user's display name, then saves the enquiry.
 * When the page was reached from search, the other query values are carried back to the search
 * page.
 */
using System;
using System.Text;
using CustomerContactSystem.Core.Model;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public class Delete : BasePage
    {
        protected Literal EnquiryId;
        protected Label ReasonForDeletionCaption;
        protected TextBox ReasonForDeletion;
        protected Label DuplicateEnquiryIdCaption;
        protected TextBox DuplicateEnquiryId;
        protected Button DeleteEnquiry;
        protected HyperLink CancelDeleteLink;
        protected Label DeleteEnquiryResultMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id,from"))
                return;

            // The other query values only go back to search when "from" is "search". Any other
            // source returns to a plain search page.
            if (Request.QueryString["from"] == "search")
                this.CancelDeleteLink.NavigateUrl = "~/Enquiries/Search.aspx?" + GetQueryString();
            else
                this.CancelDeleteLink.NavigateUrl = "~/Enquiries/Search.aspx";

            // The id is raw query text, so it is HTML-encoded before being shown.
            this.EnquiryId.Text = Server.HtmlEncode(Request.QueryString["id"]);
        }

        protected void DeleteEnquiryClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id,from"))
                return;

            // An "id" that is not a number makes int.Parse throw.
            int enquiryId = int.Parse(Request.QueryString["id"]);
            int duplicateEnquiryId;
            // An empty or non-numeric duplicate box leaves duplicateEnquiryId at 0, and that 0 is
            // stored.
            int.TryParse(this.DuplicateEnquiryId.Text, out duplicateEnquiryId);

            var enquiryDeletion = new EnquiryDeletion
            {
                DateOfDeletion = DateTime.Now,
                DuplicateOfEnquiryId = duplicateEnquiryId,
                ReasonForDeletion = this.ReasonForDeletion.Text
            };

            // The deletion record is checked before the enquiry is looked up, so an invalid reason
            // stops the delete early.
            if (!IsValidObject(enquiryDeletion, this.DeleteEnquiryResultMessage))
                return;

            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                this.DeleteEnquiryResultMessage.Text = "Error Enquiry not found!";
                return;
            }

            // The deletion record is added first. It is then given to enquiry.Delete, and the
            // updated enquiry is saved last.
            EnquiryDeletionRepository.Add(enquiryDeletion);

            enquiry.Delete(LoggedUser.DisplayName, enquiryDeletion);

            EnquiryRepository.Update(enquiry);

            if (Request.QueryString["from"] == "search")
                Response.Redirect("~/Enquiries/Search.aspx?" + GetQueryString());
            else
                Response.Redirect("~/Enquiries/Search.aspx");
        }

        private string GetQueryString()
        {
            // For example, "?id=5&from=search&status=open&page=2" becomes "status=open&page=2".
            var sb = new StringBuilder();

            foreach (var key in Request.QueryString.Keys)
            {
                if (key.ToString() == "id" || key.ToString() == "from")
                    continue;

                // Values are URL-encoded here, but keys are added as they are.
                sb.Append("&" + key + "=" + Server.UrlEncode(Request.QueryString[key.ToString()]));
            }

            // Every piece starts with "&", so trimming removes the leading one and leaves a clean
            // query.
            return sb.ToString().Trim(new[] { '&' });
        }
    }
}
