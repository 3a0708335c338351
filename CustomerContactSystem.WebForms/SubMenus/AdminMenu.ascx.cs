/*
 * Code-behind for the admin submenu control, whose empty Page_Load adds no behaviour to its four
 * links.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;


namespace CustomerContactSystem.WebForms.SubMenus
{
    public partial class AdminMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

         }
    }
}
