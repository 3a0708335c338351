/*
 * Points its two links at fixed targets on every load: one to the customer search page, the other
 * to the Create2 enquiry page.
 */
using System;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public class Create : BasePage
    {
        protected HyperLink CreateKnownEnquiryLink;
        protected HyperLink CreateAnonEnquiryLink;

        protected void Page_Load(object sender, EventArgs e)
        {
            CreateKnownEnquiryLink.NavigateUrl = "~/Customers/Search.aspx";
            CreateAnonEnquiryLink.NavigateUrl = "~/Enquiries/Create2.aspx";
        }
    }
}
