namespace CustomerContactSystem.WebForms.Admin.Sources
{
    public partial class Edit
    {
        protected global::System.Web.UI.WebControls.Label SourceNameCaption;
        protected global::System.Web.UI.WebControls.TextBox SourceName;
        protected global::System.Web.UI.WebControls.Button UpdateSource;
        protected global::System.Web.UI.WebControls.Label UpdateSourceResultMessage;
    }
}
