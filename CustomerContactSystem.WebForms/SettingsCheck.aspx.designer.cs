namespace CustomerContactSystem.WebForms
{
    public partial class SettingsCheck
    {
        protected global::System.Web.UI.WebControls.Literal FysConnectionCheck;

        protected global::System.Web.UI.WebControls.Literal DatabaseConnectionCheck;

        protected global::System.Web.UI.WebControls.Literal AdminUsernameCheck;

        protected global::System.Web.UI.WebControls.Literal DefaultGroupCheck;

        protected global::System.Web.UI.WebControls.Literal DefaultRoleCheck;

        protected global::System.Web.UI.WebControls.Literal CategoryMatchUpsCheck;

        protected global::System.Web.UI.WebControls.Literal DefaultClassificationCheck;

        protected global::System.Web.UI.WebControls.Literal DefaultSubmitterCheck;

        protected global::System.Web.UI.WebControls.Literal DefaultRefereeCheck;

        protected global::System.Web.UI.WebControls.Literal DefaultSourceCheck;
    }
}
