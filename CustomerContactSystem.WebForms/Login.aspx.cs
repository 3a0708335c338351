/*
 * Checks the submitted credentials against the user record found by username, rejecting in turn a
 * missing user, a wrong password and a deactivated account. A successful login stores the user id
 * in the session. It then redirects to the "return" location when that location is local,
 * rebuilding its query string, and otherwise to the enquiry search.
 */
using System;

namespace CustomerContactSystem.WebForms
{
    public partial class Login : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        //when login button is clicked
        protected void LoginUserClick(object sender, EventArgs e)
        {
            if (!IsValidLogin())
            {
                return;
            }

            // check username exists in database and password matches
            var result = UserRepository.QueryOver().Where(u => u.Username == Username.Text).SingleOrDefault();

            if (result == null)
            {
                ErrorMsg.Text = "Username not found!";
                return;
            }

            if (result.Password != Password.Text)
            {
                ErrorMsg.Text = "Invalid Password!";
                return;
            }
            if (!result.IsActive)
            {
                ErrorMsg.Text = "You login has been deactivated. Contact IT Support!";
                return;
            }

            AddUserToSession(result.Id);
            if (Request.QueryString["return"] != null && IsLocalRedirect(Request.QueryString["return"]))
            {
                var location = Request.QueryString["return"];
                var query = "";
                if (Request.QueryString["querystring"] != null)
                {
                    // The query string travels encoded with "|" for "&" and "@" for "=", so
                    // "id@5|tab@2" becomes "?id=5&tab=2".
                    query = "?" + Request.QueryString["querystring"].Replace("|", "&").Replace("@", "=");
                }
                Response.Redirect(location + query);
            }
            else
            {
                Response.Redirect("~/Enquiries/Search.aspx");
            }
            return;
        }

        //checks the return location points within this site
        private static bool IsLocalRedirect(string location)
        {
            if (string.IsNullOrEmpty(location))
            {
                return false;
            }

            // A leading "~" is dropped, so an app-relative path such as "~/Enquiries/View.aspx" is
            // checked as "/Enquiries/View.aspx".
            var path = location.StartsWith("~", StringComparison.Ordinal) ? location.Substring(1) : location;
            if (path.Length > 0 && (char.IsWhiteSpace(path[0]) || char.IsControl(path[0])))
            {
                return false;
            }

            // Paths starting with "//", "/\" or "\" are refused because browsers can treat them as
            // pointing at another host.
            if (path.StartsWith("//", StringComparison.Ordinal) || path.StartsWith("/\\", StringComparison.Ordinal) || path.StartsWith("\\", StringComparison.Ordinal))
            {
                return false;
            }

            // Mono reads a rooted path such as /Customers/Search.aspx as an absolute file URI.
            Uri absolute;
            // Anything that does not parse as an absolute URI counts as local. An absolute one
            // passes only when it is the file URI made from a rooted path, so an http URL returns
            // false.
            return !Uri.TryCreate(location, UriKind.Absolute, out absolute) || (absolute.IsFile && path.StartsWith("/", StringComparison.Ordinal));
        }

        //checks the login is valid
        private bool IsValidLogin()
        {
            if (string.IsNullOrEmpty(Username.Text))
            {
                ErrorMsg.Text = "Username is required!";
                return false;
            }

            if (string.IsNullOrEmpty(Password.Text))
            {
                ErrorMsg.Text = "Password is required!";
                return false;
            }

            return true;
        }
    }
}
