namespace CustomerContactSystem.WebForms.Admin.Users
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
        protected global::System.Web.UI.WebControls.DropDownList DepartmentList;
        protected global::System.Web.UI.WebControls.DropDownList GroupList;
        protected global::System.Web.UI.WebControls.TextBox DisplayName;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.TextBox Username;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.TextBox Password2;
        protected global::System.Web.UI.WebControls.CheckBox FrontLine;
        protected global::System.Web.UI.WebControls.TextBox AreaCovered;
        protected global::System.Web.UI.WebControls.Repeater RoleList;
    }
}
