namespace CustomerContactSystem.WebForms.Admin.Departments
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.Label DepartmentNameCaption;

        protected global::System.Web.UI.WebControls.TextBox DepartmentName;

        protected global::System.Web.UI.WebControls.Button CreateNewDepartment;

        protected global::System.Web.UI.WebControls.Label CreateNewDepartmentResultMessage;
    }
}
