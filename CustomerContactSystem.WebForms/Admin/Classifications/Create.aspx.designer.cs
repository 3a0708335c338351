namespace CustomerContactSystem.WebForms.Admin.Classifications
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.Label ClassificationNameCaption;

        protected global::System.Web.UI.WebControls.TextBox ClassificationName;

        protected global::System.Web.UI.WebControls.Button CreateNewClassification;

        protected global::System.Web.UI.WebControls.Label CreateNewClassificationResultMessage;
    }
}
