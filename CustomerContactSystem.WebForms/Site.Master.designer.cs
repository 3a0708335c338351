namespace CustomerContactSystem.WebForms
{
    public partial class Site
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal OrganisationName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl EnquiriesItem;
        protected global::System.Web.UI.WebControls.HyperLink EnquiriesSearchLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CustomersItem;
        protected global::System.Web.UI.WebControls.HyperLink CustomersSearchLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AdminItem;
        protected global::System.Web.UI.WebControls.HyperLink AdminLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UserSettingsItem;
        protected global::System.Web.UI.WebControls.HyperLink ChangePasswordLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RegisterItem;
        protected global::System.Web.UI.WebControls.HyperLink RegisterLink;
        protected global::System.Web.UI.WebControls.HyperLink LogInOutLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl StatusItem;
        protected global::System.Web.UI.WebControls.Literal LoggedInStatus;
        protected global::System.Web.UI.WebControls.PlaceHolder SecondaryNavigationMenu;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.HyperLink ItSupportEmailLink;
    }
}
