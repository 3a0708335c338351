/*
 * Shows the enquiries link only when the hosting BasePage has a logged user, and points it at
 * enquiry search with that user's id as ert.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.SubMenus
{
    public class EnquiriesMenu : UserControl
    {
        protected HyperLink MyEnquiriesLink;
        protected HyperLink SearchEnquiriesLink;

        protected void Page_Load(object sender, EventArgs e)
        {
            MyEnquiriesLink.Visible = false;

            // The cast throws InvalidCastException on a page not derived from BasePage.
            var bp = (BasePage) Page;
            
            if (bp.LoggedUser != null)
            {
                MyEnquiriesLink.Visible = true;
                MyEnquiriesLink.NavigateUrl = "~/Enquiries/Search.aspx?ert=" + bp.LoggedUser.Id;
            }
        }
    }
}
