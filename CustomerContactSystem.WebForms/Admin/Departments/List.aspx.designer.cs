namespace CustomerContactSystem.WebForms.Admin.Departments
{
    public partial class List
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;

        protected global::System.Web.UI.WebControls.Repeater DepartmentList;
    }
}
