/*
 * Confirms and then marks the enquiry named by the id query-string value as anonymous, in the
 * logged-in user's name. Page_Load only fills the enquiry link and the cancel link. The submit
 * handler loads the enquiry, calls SetAsAnonymous, saves it and returns to the view page.
 */
using System;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class SetAsAnon : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id"))
            {
                return;
            }
            
            // The id is HTML-encoded for the visible text, while both link URLs append it as
            // given.
            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            CancelSetAsAnonLink.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
        }

        protected void SubmitSetAsAnonClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id"))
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
            enquiry.SetAsAnonymous(LoggedUser.DisplayName);
            EnquiryRepository.Update(enquiry);

            // The redirect reuses the query-string id rather than enquiry.Id.
            Response.Redirect("~/Enquiries/View.aspx?id=" + Request.QueryString["id"]);
        }
    }
}
