/*
 * Logs a user out by removing the configured user entry from session state and redirecting to
 * Login.aspx. IRequiresSessionState is what makes context.Session available to this handler.
 */
using System.Collections.Generic;
using System.Web;
using StructureMap;
using CustomerContactSystem.Core.Infrastructure.Configuration;

namespace CustomerContactSystem.WebForms
{
    public class Logout : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            var appSettings = ObjectFactory.GetInstance<IApplicationSettings>();
            if (context.Session[appSettings.UserSessionKey] != null)
            {
                context.Session.Remove(appSettings.UserSessionKey);
            }
            // The redirect happens whether or not a user entry was found in the session.
            context.Response.Redirect("Login.aspx");
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
