namespace CustomerContactSystem.WebForms.Admin.Categories
{
    public partial class List
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;
        protected global::System.Web.UI.WebControls.Repeater CategoryList;
    }
}
