namespace CustomerContactSystem.WebForms.Customers
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.HyperLink ReturnToSearchLink;

        protected global::System.Web.UI.WebControls.Label FirstNameCaption;

        protected global::System.Web.UI.WebControls.TextBox FirstName;

        protected global::System.Web.UI.WebControls.Label SecondNameCaption;

        protected global::System.Web.UI.WebControls.TextBox SecondName;

        protected global::System.Web.UI.WebControls.Label Address1Caption;

        protected global::System.Web.UI.WebControls.TextBox Address1;

        protected global::System.Web.UI.WebControls.Label Address2Caption;

        protected global::System.Web.UI.WebControls.TextBox Address2;

        protected global::System.Web.UI.WebControls.Label Address3Caption;

        protected global::System.Web.UI.WebControls.TextBox Address3;

        protected global::System.Web.UI.WebControls.Label Address4Caption;

        protected global::System.Web.UI.WebControls.TextBox Address4;

        protected global::System.Web.UI.WebControls.Label Address5Caption;

        protected global::System.Web.UI.WebControls.TextBox Address5;

        protected global::System.Web.UI.WebControls.Label EmailCaption;

        protected global::System.Web.UI.WebControls.TextBox Email;

        protected global::System.Web.UI.WebControls.Label PhoneCaption;

        protected global::System.Web.UI.WebControls.TextBox Phone;

        protected global::System.Web.UI.WebControls.Label FaxCaption;

        protected global::System.Web.UI.WebControls.TextBox Fax;

        protected global::System.Web.UI.WebControls.Label ContactableCaption;

        protected global::System.Web.UI.WebControls.CheckBox Contactable;

        protected global::System.Web.UI.WebControls.Label FlaggedCaption;

        protected global::System.Web.UI.WebControls.CheckBox Flagged;

        protected global::System.Web.UI.WebControls.Button CreateNewCustomer;

        protected global::System.Web.UI.WebControls.Label CreateNewCustomerResultMessage;
    }
}
