namespace CustomerContactSystem.WebForms.Enquiries.Documents
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;
        protected global::System.Web.UI.WebControls.Label DocumentFileCaption;
        protected global::System.Web.UI.WebControls.FileUpload DocumentFile;
        protected global::System.Web.UI.WebControls.Label DocumentNameCaption;
        protected global::System.Web.UI.WebControls.TextBox DocumentName;
        protected global::System.Web.UI.WebControls.Label DocumentDescriptionCaption;
        protected global::System.Web.UI.WebControls.TextBox DocumentDescription;
        protected global::System.Web.UI.WebControls.Label NotifySubmitterCaption;
        protected global::System.Web.UI.WebControls.CheckBox NotifySubmitter;
        protected global::System.Web.UI.WebControls.Label OtherUsersCaption;
        protected global::System.Web.UI.WebControls.DropDownList OtherUsers;
        protected global::System.Web.UI.WebControls.Button SubmitDocument;
        protected global::System.Web.UI.WebControls.Label SubmitDocumentResultMessage;
    }
}
