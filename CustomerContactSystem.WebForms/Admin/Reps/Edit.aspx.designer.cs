namespace CustomerContactSystem.WebForms.Admin.Reps
{
    public partial class Edit
    {
        protected global::System.Web.UI.WebControls.Label FirstNameCaption;
        protected global::System.Web.UI.WebControls.TextBox FirstName;
        protected global::System.Web.UI.WebControls.Label SecondNameCaption;
        protected global::System.Web.UI.WebControls.TextBox SecondName;
        protected global::System.Web.UI.WebControls.Label EmailCaption;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.Label IsActiveCaption;
        protected global::System.Web.UI.WebControls.CheckBox IsActive;
        protected global::System.Web.UI.WebControls.Button UpdateRep;
        protected global::System.Web.UI.WebControls.Label ErrorMsg;
    }
}
