namespace CustomerContactSystem.WebForms.Customers
{
    public partial class Search
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SearchForm;
        protected global::System.Web.UI.WebControls.Label FirstNameCaption;
        protected global::System.Web.UI.WebControls.TextBox FirstName;
        protected global::System.Web.UI.WebControls.Label SecondNameCaption;
        protected global::System.Web.UI.WebControls.TextBox SecondName;
        protected global::System.Web.UI.WebControls.Label AddressCaption;
        protected global::System.Web.UI.WebControls.TextBox Address;
        protected global::System.Web.UI.WebControls.Label ContactableOnlyCaption;
        protected global::System.Web.UI.WebControls.CheckBox ContactableOnly;
        protected global::System.Web.UI.WebControls.Button SearchCustomers;
        protected global::System.Web.UI.WebControls.Label SearchResultMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PagingList;
        protected global::System.Web.UI.WebControls.HyperLink FirstLink;
        protected global::System.Web.UI.WebControls.HyperLink PreviousLink;
        protected global::System.Web.UI.WebControls.Literal PagingInfo;
        protected global::System.Web.UI.WebControls.HyperLink NextLink;
        protected global::System.Web.UI.WebControls.HyperLink LastLink;
        protected global::System.Web.UI.WebControls.HyperLink ExcelLink;
        protected global::System.Web.UI.WebControls.Image ExcelImage;
        protected global::System.Web.UI.WebControls.Repeater CustomerList;
    }
}
