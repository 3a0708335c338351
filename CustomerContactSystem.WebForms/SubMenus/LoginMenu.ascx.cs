/*
 * Page_Load is empty, so the control adds no server-side behaviour to its three links.
 */
using System;

namespace CustomerContactSystem.WebForms.SubMenus
{
    public partial class LoginMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
