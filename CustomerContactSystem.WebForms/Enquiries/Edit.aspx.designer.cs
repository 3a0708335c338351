namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Edit
    {
        protected global::System.Web.UI.WebControls.HyperLink EnquiryIdCaption;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FixYourStreetWarning;

        protected global::System.Web.UI.WebControls.Label FixYourStreetIdCaption;

        protected global::System.Web.UI.WebControls.TextBox FixYourStreetId;

        protected global::System.Web.UI.WebControls.Label ClassificationsCaption;

        protected global::System.Web.UI.WebControls.DropDownList Classifications;

        protected global::System.Web.UI.WebControls.Label DepartmentsCaption;

        protected global::System.Web.UI.WebControls.DropDownList Departments;

        protected global::System.Web.UI.WebControls.Label SourcesCaption;

        protected global::System.Web.UI.WebControls.DropDownList Sources;

        protected global::System.Web.UI.WebControls.Label IsMediaEnquiryCaption;

        protected global::System.Web.UI.WebControls.CheckBox IsMediaEnquiry;

        protected global::System.Web.UI.WebControls.Label IsConfidentialCaption;

        protected global::System.Web.UI.WebControls.CheckBox IsConfidential;

        protected global::System.Web.UI.WebControls.Label RepsCaption;

        protected global::System.Web.UI.WebControls.DropDownList Reps;

        protected global::System.Web.UI.WebControls.Label EnquiryDetailCaption;

        protected global::System.Web.UI.WebControls.TextBox EnquiryDetail;

        protected global::System.Web.UI.WebControls.Label DeadlineCaption;

        protected global::System.Web.UI.WebControls.TextBox Deadline;

        protected global::System.Web.UI.WebControls.Button UpdateEnquiry;

        protected global::System.Web.UI.WebControls.Label UpdateEnquiryResultMessage;
    }
}
