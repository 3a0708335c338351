namespace CustomerContactSystem.WebForms.Admin.Categories
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.Label DepartmentListCaption;
        protected global::System.Web.UI.WebControls.DropDownList DepartmentList;
        protected global::System.Web.UI.WebControls.Label CategoryNameCaption;
        protected global::System.Web.UI.WebControls.TextBox CategoryName;
        protected global::System.Web.UI.WebControls.Button CreateNewCategory;
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
    }
}
