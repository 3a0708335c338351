namespace CustomerContactSystem.WebForms.SubMenus
{
    public partial class LoginMenu
    {
        protected global::System.Web.UI.WebControls.HyperLink LoginLink;
        protected global::System.Web.UI.WebControls.HyperLink RegisterLink;
        protected global::System.Web.UI.WebControls.HyperLink ForgotLink;
    }
}
