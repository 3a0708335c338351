namespace CustomerContactSystem.WebForms
{
    public partial class Register
    {
        protected global::System.Web.UI.WebControls.DropDownList DeptList;
        protected global::System.Web.UI.WebControls.TextBox Username;
        protected global::System.Web.UI.WebControls.TextBox DisplayName;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.TextBox EmailAgain;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.TextBox Password2;
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
    }
}
