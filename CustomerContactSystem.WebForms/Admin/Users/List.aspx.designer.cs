namespace CustomerContactSystem.WebForms.Admin.Users
{
    public partial class List
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;
        protected global::System.Web.UI.WebControls.Repeater UserList;
    }
}
