namespace CustomerContactSystem.WebForms.Admin.Users
{
    public partial class Edit
    {
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
        protected global::System.Web.UI.WebControls.Label DepartmentListCaption;
        protected global::System.Web.UI.WebControls.DropDownList DepartmentList;
        protected global::System.Web.UI.WebControls.Label GroupListCaption;
        protected global::System.Web.UI.WebControls.DropDownList GroupList;
        protected global::System.Web.UI.WebControls.Label DisplayNameCaption;
        protected global::System.Web.UI.WebControls.TextBox DisplayName;
        protected global::System.Web.UI.WebControls.Label EmailCaption;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.Label UsernameCaption;
        protected global::System.Web.UI.WebControls.TextBox Username;
        protected global::System.Web.UI.WebControls.Label PasswordCaption;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.Label FrontLineCaption;
        protected global::System.Web.UI.WebControls.CheckBox FrontLine;
        protected global::System.Web.UI.WebControls.Label AreaCoveredCaption;
        protected global::System.Web.UI.WebControls.TextBox AreaCovered;
        protected global::System.Web.UI.WebControls.Label IsActiveCaption;
        protected global::System.Web.UI.WebControls.CheckBox IsActive;
        protected global::System.Web.UI.WebControls.Repeater RoleList;
        protected global::System.Web.UI.WebControls.Button SaveUser;
    }
}
