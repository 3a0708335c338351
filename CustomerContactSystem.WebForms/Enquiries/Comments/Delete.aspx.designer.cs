namespace CustomerContactSystem.WebForms.Enquiries.Comments
{
    public partial class Delete
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;

        protected global::System.Web.UI.WebControls.Button SubmitDeletion;

        protected global::System.Web.UI.WebControls.HyperLink CancelDeleteLink;

        protected global::System.Web.UI.WebControls.Label SubmitDeletionResultMessage;
    }
}
