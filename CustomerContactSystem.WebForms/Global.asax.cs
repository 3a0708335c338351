using System;
using System.Web;
using NHibernate;
using NHibernate.Context;
using NHibernate.Cfg;

namespace CustomerContactSystem.WebForms
{
    /// <summary>
    /// Holds the single session factory for the application and manages one NHibernate session per
    /// request.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// This is built once in Application_Start and shared by every request. Building a session
        /// factory is costly, so it must not be rebuilt for each request.
        /// </summary>
        public static ISessionFactory SessionFactory { get; protected set; }

        /// <summary>
        ///   Called when the application has been started (e.g. the server has been started)
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Application_Start(object sender, EventArgs e)
        {
            // Build a new configuration, this will pull the settings from the WebConfig
            var config = new Configuration().Configure();

            // Build a session factory, this object will be static throughout the lifetime
            // of the application and can create sessions as and when they need to be created
            SessionFactory = config.BuildSessionFactory();

            // We use structure map for our factories and repositories
            StructureMapConfigure.Configure();
        }

        /// <summary>
        ///   Called when the session has been started (e.g. a user has gone to the website)
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Session_Start(object sender, EventArgs e)
        {

        }

        /// <summary>
        ///   Called when the application has been requested (e.g. a page)
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // Create a new session on the session factory
            ISession session = SessionFactory.OpenSession();

            // Bind the session to the current context, i.e. you only have one
            // session per request
            CurrentSessionContext.Bind(session);
        }

        /// <summary>
        ///   Called when the application has been authenticated
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        ///   Called when the application has received an error
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Application_Error(object sender, EventArgs e)
        {

        }

        /// <summary>
        ///   Called when the application has finished processing a page
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Application_EndRequest(object sender, EventArgs e)
        {
            // The request has finished so unbind the session from the current context
            ISession session = CurrentSessionContext.Unbind(SessionFactory);

            // Now the session has completed we need to dispose of it
            // as we can potentially have loads of sessions being active
            session.Dispose();
        }

        /// <summary>
        ///   Called when the session has ended (e.g. the user has gone)
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Session_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        ///   Called when the application has ended (e.g. the server has stopped)
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event parameters</param>
        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
