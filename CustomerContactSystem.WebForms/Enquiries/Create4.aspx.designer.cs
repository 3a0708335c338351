namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Create4
    {
        protected global::System.Web.UI.WebControls.Literal DepartmentName;

        protected global::System.Web.UI.WebControls.Label CategoriesCaption;

        protected global::System.Web.UI.WebControls.DropDownList Categories;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReferralForm;

        protected global::System.Web.UI.WebControls.Label RefereesCaption;

        protected global::System.Web.UI.WebControls.DropDownList Referees;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ResponseForm;

        protected global::System.Web.UI.WebControls.Label CustomerWasAnsweredCaption;

        protected global::System.Web.UI.WebControls.DropDownList CustomerWasAnswered;

        protected global::System.Web.UI.WebControls.Label EnquiryResponseCaption;

        protected global::System.Web.UI.WebControls.TextBox EnquiryResponse;

        protected global::System.Web.UI.WebControls.Button FinishCreateEnquiry;

        protected global::System.Web.UI.WebControls.Label FinishCreateResult;
    }
}
