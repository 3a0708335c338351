namespace CustomerContactSystem.WebForms
{
    public partial class GetLogin
    {
        protected global::System.Web.UI.WebControls.DropDownList DepartmentList;
        protected global::System.Web.UI.WebControls.DropDownList UserList;
        protected global::System.Web.UI.WebControls.PlaceHolder RetrievalFormContent;
        protected global::System.Web.UI.WebControls.PlaceHolder ThankYouContent;
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
    }
}
