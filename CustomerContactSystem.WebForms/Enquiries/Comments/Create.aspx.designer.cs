namespace CustomerContactSystem.WebForms.Enquiries.Comments
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;
        protected global::System.Web.UI.WebControls.Label CommentDetailCaption;
        protected global::System.Web.UI.WebControls.TextBox CommentDetail;
        protected global::System.Web.UI.WebControls.Label SendToFixYourStreetCaption;
        protected global::System.Web.UI.WebControls.CheckBox SendToFixYourStreet;
        protected global::System.Web.UI.WebControls.Label CompletesCommitmentCaption;
        protected global::System.Web.UI.WebControls.CheckBox CompletesCommitment;
        protected global::System.Web.UI.WebControls.Label NotifySubmitterCaption;
        protected global::System.Web.UI.WebControls.CheckBox NotifySubmitter;
        protected global::System.Web.UI.WebControls.Label OtherUsersCaption;
        protected global::System.Web.UI.WebControls.DropDownList OtherUsers;
        protected global::System.Web.UI.WebControls.Button SubmitComment;
        protected global::System.Web.UI.WebControls.Label SubmitCommentResultMessage;
    }
}
