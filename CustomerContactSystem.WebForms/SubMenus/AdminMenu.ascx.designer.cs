namespace CustomerContactSystem.WebForms.SubMenus
{
    public partial class AdminMenu
    {
        protected global::System.Web.UI.WebControls.HyperLink UsersLink;
        protected global::System.Web.UI.WebControls.HyperLink RepsLink;
        protected global::System.Web.UI.WebControls.HyperLink DepartmentsLink;
        protected global::System.Web.UI.WebControls.HyperLink CategoriesLink;
    }
}
