namespace CustomerContactSystem.WebForms.Admin.Classifications
{
    public partial class List
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;
        protected global::System.Web.UI.WebControls.Repeater ClassificationsList;
    }
}
