namespace CustomerContactSystem.WebForms.Enquiries.Avoidables
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;
        protected global::System.Web.UI.WebControls.Label AvoidableReasonCaption;
        protected global::System.Web.UI.WebControls.TextBox AvoidableReason;
        protected global::System.Web.UI.WebControls.Button SubmitAvoidable;
        protected global::System.Web.UI.WebControls.Label SubmitAvoidableResultMessage;
    }
}
