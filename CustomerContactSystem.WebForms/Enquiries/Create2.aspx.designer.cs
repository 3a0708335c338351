namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Create2
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateForFollowUpEnquiryLink;

        protected global::System.Web.UI.WebControls.HyperLink CreateFirstPointEnquiryLink;
    }
}
