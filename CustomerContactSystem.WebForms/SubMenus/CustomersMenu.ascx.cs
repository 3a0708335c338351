/*
 * User control whose load handler is empty, so it adds no code-behind behaviour.
 */
using System;
using System.Web.UI;

namespace CustomerContactSystem.WebForms.SubMenus
{
    public partial class CustomersMenu : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
