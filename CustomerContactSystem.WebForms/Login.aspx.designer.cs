namespace CustomerContactSystem.WebForms
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.Label UsernameCaption;
        protected global::System.Web.UI.WebControls.TextBox Username;
        protected global::System.Web.UI.WebControls.Label PasswordCaption;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.Button LoginUser;
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
    }
}
