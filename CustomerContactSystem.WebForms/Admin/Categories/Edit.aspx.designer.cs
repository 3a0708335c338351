namespace CustomerContactSystem.WebForms.Admin.Categories
{
    public partial class Edit
    {
        protected global::System.Web.UI.WebControls.Label DepartmentListCaption;

        protected global::System.Web.UI.WebControls.DropDownList DepartmentList;

        protected global::System.Web.UI.WebControls.Label CategoryNameCaption;

        protected global::System.Web.UI.WebControls.TextBox CategoryName;

        protected global::System.Web.UI.WebControls.Label AvailableForSelectionCaption;

        protected global::System.Web.UI.WebControls.CheckBox AvailableForSelection;

        protected global::System.Web.UI.WebControls.Button SaveCategory;

        protected global::System.Web.UI.WebControls.Label ErrorMsg;
    }
}
