/*
 * Final step page after an enquiry is created. It sets links that go to start a new enquiry, or to
 * view, comment on or add a document to the enquiry named by the "id" query value.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public class Create5 : BasePage
    {
        protected HyperLink CreateEnquiryLink;
        protected HyperLink ViewEnquiryLink;
        protected HyperLink AddCommentLink;
        protected HyperLink AddDocumentLink;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id"))
                return;

            CreateEnquiryLink.NavigateUrl = "~/Enquiries/Create.aspx";
            // The id is copied from the query string as it stands into the view, comment and
            // document links.
            ViewEnquiryLink.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            AddCommentLink.NavigateUrl = "~/Enquiries/Comments/Create.aspx?id=" + Request.QueryString["id"];
            AddDocumentLink.NavigateUrl = "~/Enquiries/Documents/Create.aspx?id=" + Request.QueryString["id"];
        }
    }
}
