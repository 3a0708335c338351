namespace CustomerContactSystem.WebForms.Enquiries.Customers
{
    public partial class Change
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SearchForm;
        protected global::System.Web.UI.WebControls.Literal CurrentCustomer;
        protected global::System.Web.UI.WebControls.Label FirstNameCaption;
        protected global::System.Web.UI.WebControls.TextBox FirstName;
        protected global::System.Web.UI.WebControls.Label SecondNameCaption;
        protected global::System.Web.UI.WebControls.TextBox SecondName;
        protected global::System.Web.UI.WebControls.Label AddressCaption;
        protected global::System.Web.UI.WebControls.TextBox Address;
        protected global::System.Web.UI.WebControls.Button SearchCustomers;
        protected global::System.Web.UI.WebControls.Label SearchResultMessage;
        protected global::System.Web.UI.WebControls.Repeater CustomerList;
    }
}
