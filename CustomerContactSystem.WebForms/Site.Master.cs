/*
 * Runs as the shared master page: Page_Init has StructureMap fill its public properties, and then
 * Page_Load reads the logged-in user id from session state and chooses between two paths.
 * Anonymous requests are sent to the login page unless the path is one of a few exempt pages,
 * while logged-in requests get the logout link, status text and user menu items. Both paths then
 * add a secondary menu control chosen by the request path and fill the support link and
 * organisation name from configuration. The session key, user id and user are cached in fields for
 * the life of this master page instance.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Infrastructure.Configuration;
using CustomerContactSystem.Core.Infrastructure.DataAccess;
using CustomerContactSystem.Core.Model;
using StructureMap;

namespace CustomerContactSystem.WebForms
{
    public partial class Site : System.Web.UI.MasterPage
    {
        //StructureMap injected properties
        public IApplicationSettings ConfigSettings { get; set; }
        /// <summary>
        /// Both injected properties stay null until ObjectFactory.BuildUp runs in Page_Init, so
        /// members that use them are only usable from that point on.
        /// </summary>
        public INhibernateRepository<User> UserRepository { get; set; }

        //private variables
        private string _userIdSessionKey;
        public string UserIdSessionKey
        {
            get
            {
                // The key is read from configuration once per instance; an empty configured value
                // is read again on every access.
                if (string.IsNullOrEmpty(_userIdSessionKey))
                {
                    _userIdSessionKey = ConfigSettings.UserSessionKey;
                }
                return _userIdSessionKey;
            }
        }

        private int _loggedUserId;
        public int LoggedUserId
        {
            get
            {
                // Zero means no logged-in user, and a zero result is not cached, so the session is
                // checked again on the next read. The session value must be a boxed int, or the
                // cast throws InvalidCastException.
                if (_loggedUserId == 0 && Session[UserIdSessionKey] != null)
                {
                    _loggedUserId = (int)Session[UserIdSessionKey];
                }
                return _loggedUserId;
            }
        }

        private User _loggedUser;
        public User LoggedUser
        {
            get
            {
                // Only a non-null user is cached; if GetById returns null, the next access queries
                // the repository again.
                return _loggedUser ?? (_loggedUser = UserRepository.GetById(this.LoggedUserId));
            }
        }


        protected void Page_Init(object sender, EventArgs e)
        {
            // IOC initialisation
            ObjectFactory.BuildUp(this);
        }


        /// <summary>
        /// Page init
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // check logged in
            if (this.LoggedUserId == 0)
            {
                // For a protected page this ends the response with a redirect; for an exempt page
                // it only turns the link into a Login link.
                this.CheckIfAnonymousUserRequiresRedirect();
            }
            // normal logged in state
            else
            {
                this.UserSettingsItem.Visible = true;
                this.RegisterItem.Visible = false;
                this.LogInOutLink.NavigateUrl = "~/Logout.ashx";
                this.LogInOutLink.Text = "Logout";

                // logged in
                this.StatusItem.Visible = true;
                this.LoggedInStatus.Text = this.LoggedUser.DisplayName + " logged in";

                this.UserSettingsItem.Visible = true;
                if (this.LoggedUser.IsInRoleLike("Admin"))
                {
                    this.AdminItem.Visible = true;
                }
            }


            // append sub menus
            this.LoadSubMenu();

            // This runs for anonymous and logged-in requests alike.
            ItSupportEmailLink.NavigateUrl = "mailto:" + ConfigSettings.AdminEmailAddress;
            OrganisationName.Text = ConfigSettings.OrganisationNameShort;
        }



 

        /// <summary>
        /// Adds the user to the session cache, convenience method for callers within the project
        /// </summary>        
        public void AddUserToSession(int userId)
        {
            // LoggedUserId never caches zero, so after a login on this same request its next read
            // picks up the new id.
            Session[this.UserIdSessionKey] = userId;
        }


        /// <summary>
        /// Loads the sub menu.
        /// </summary>
        private void LoadSubMenu()
        {
            // get page
            var page = Request.Path;

            // The first match wins and the checks are ordinal, so they are case-sensitive:
            // "/Admin/Stats/Report.aspx" loads the admin menu, and "/admin/" matches none of them
            // and falls through to the login menu.
            if (page.IndexOf("/Admin/", StringComparison.Ordinal) > -1)
            {
                // load admin menu
                SecondaryNavigationMenu.Controls.Add(LoadControl("~/SubMenus/AdminMenu.ascx"));
            }
            else if (page.IndexOf("/Customers/", StringComparison.Ordinal) > -1)
            {
                // load customers menu
                SecondaryNavigationMenu.Controls.Add(LoadControl("~/SubMenus/CustomersMenu.ascx"));
            }
            else if ((page.IndexOf("/Enquiries/", StringComparison.Ordinal) > -1) | (page.IndexOf("ChangePassword.aspx", StringComparison.Ordinal) > -1))
            {
                // load enquiries menu
                SecondaryNavigationMenu.Controls.Add(LoadControl("~/SubMenus/EnquiriesMenu.ascx"));
            }
            else if (page.IndexOf("/Stats/", StringComparison.Ordinal) > -1)
            {
                // load stats menu
                SecondaryNavigationMenu.Controls.Add(LoadControl("~/SubMenus/StatsMenu.ascx"));
            }
            else
            {                
                // default to login menu
                SecondaryNavigationMenu.Controls.Add(LoadControl("~/SubMenus/LoginMenu.ascx"));
            }
        }


        /// <summary>
        /// Checks if anonymous user requires redirect.
        /// </summary>
        private void CheckIfAnonymousUserRequiresRedirect()
        {
            // check requested page
            if (Request.Path.IndexOf("SettingsCheck.aspx", StringComparison.Ordinal) == -1 &
                Request.Path.IndexOf("Login.aspx", StringComparison.Ordinal) == -1 &
                Request.Path.IndexOf("Register.aspx", StringComparison.Ordinal) == -1 &
                Request.Path.IndexOf("GetLogin.aspx", StringComparison.Ordinal) == -1 &
                Request.Path.IndexOf("offline.aspx", StringComparison.Ordinal) == -1)
            {
                // The checks above are substring tests, so any path that contains an exempt page
                // name, such as "MyLogin.aspx", also skips the redirect.
                var qs = "";
                if (Request.QueryString.Count > 0)
                {
                    // The original query is packed into one value by replacing '&' with '|' and
                    // '=' with '@', so "id=5&x=2" becomes "querystring=id@5|x@2".
                    qs = qs + "&querystring=" + Request.QueryString.ToString().Replace("&", "|").Replace("=", "@");
                }
                Response.Redirect("~/Login.aspx?return=" + Request.Path + qs);
            }
            else
            {
                LogInOutLink.NavigateUrl = "~/Login.aspx";
                LogInOutLink.Text = "Login";
            }
        }
    }
}
