namespace CustomerContactSystem.WebForms.Enquiries.Customers
{
    public partial class Email
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;

        protected global::System.Web.UI.WebControls.Label EmailFromCaption;

        protected global::System.Web.UI.WebControls.TextBox EmailFrom;

        protected global::System.Web.UI.WebControls.Label EmailToCaption;

        protected global::System.Web.UI.WebControls.TextBox EmailTo;

        protected global::System.Web.UI.WebControls.Label EmailSubjectCaption;

        protected global::System.Web.UI.WebControls.TextBox EmailSubject;

        protected global::System.Web.UI.WebControls.Label EmailContentCaption;

        protected global::System.Web.UI.WebControls.TextBox EmailContent;

        protected global::System.Web.UI.WebControls.Button SubmitEmail;

        protected global::System.Web.UI.WebControls.Label SubmitEmailResultMessage;
    }
}
