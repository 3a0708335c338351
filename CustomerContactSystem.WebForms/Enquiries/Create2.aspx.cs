/*
 * Points the two links at Create3.aspx, one with type=ffu and one with type=fpoc, carrying the
 * customer query-string value along when there is one.
 */
using System;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Create2 : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string customerInfo = "?";

            if (Request.QueryString["customer"] != null)
            {
                // Example: customer=5 gives "?customer=5&", so a link becomes
                // Create3.aspx?customer=5&type=ffu.
                customerInfo = "?customer=" + Request.QueryString["customer"] + "&";
            }

            CreateForFollowUpEnquiryLink.NavigateUrl = "~/Enquiries/Create3.aspx" + customerInfo + "type=ffu";
            CreateFirstPointEnquiryLink.NavigateUrl = "~/Enquiries/Create3.aspx" + customerInfo + "type=fpoc";
        }
    }
}
