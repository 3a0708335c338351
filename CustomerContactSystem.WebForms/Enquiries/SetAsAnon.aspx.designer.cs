namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class SetAsAnon
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;

        protected global::System.Web.UI.WebControls.Button SubmitSetAsAnon;

        protected global::System.Web.UI.WebControls.HyperLink CancelSetAsAnonLink;
    }
}
