namespace CustomerContactSystem.WebForms.Admin.Classifications
{
    public partial class Edit
    {
        protected global::System.Web.UI.WebControls.Label ClassificationNameCaption;
        protected global::System.Web.UI.WebControls.TextBox ClassificationName;
        protected global::System.Web.UI.WebControls.Button SaveClassification;
        protected global::System.Web.UI.WebControls.Label SaveClassificationResultMessage;
    }
}
