/*
 * Confirms and removes one comment from an enquiry, with the enquiry and comment named by the id
 * and commentid query-string values. Page_Load fills the enquiry link and the cancel link. The
 * submit handler loads the enquiry, removes the comment in the logged-in user's name, saves the
 * whole enquiry and returns to its view page.
 */
using System;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Comments
{
    public partial class Delete : BasePage
    {                
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id,commentid"))
            {
                return;
            }

            // The id is HTML-encoded for the visible text, while both link URLs append it as
            // given.
            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            CancelDeleteLink.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
        }

        /// <summary>
        /// Page_Load stops before its query-string check on a postback, so the request is checked
        /// here.
        /// </summary>
        protected void SubmitDeletionClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id,commentid"))
            {
                return;
            }

            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);

            // A missing enquiry ends the click with no message and no redirect.
            if (enquiry == null)
            {
                return;
            }

            // The comment is removed through the enquiry object, which Update below then saves as
            // a whole.
            enquiry.RemoveComment(LoggedUser.DisplayName, int.Parse(Request.QueryString["commentid"]));

            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
