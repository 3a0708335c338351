namespace CustomerContactSystem.WebForms.Enquiries.Customers
{
    public partial class Enquiries
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl EnquiryHeader;

        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;

        protected global::System.Web.UI.WebControls.HyperLink ExcelLink;

        protected global::System.Web.UI.WebControls.Image ExcelImage;

        protected global::System.Web.UI.WebControls.Repeater EnquiriesList;
    }
}
