using System.Web;
using System.Web.SessionState;
using CustomerContactSystem.Core.Infrastructure.Configuration;
using CustomerContactSystem.Core.Infrastructure.DataAccess;
using CustomerContactSystem.Core.Model;
using StructureMap;

namespace CustomerContactSystem.WebForms
{
    //  Setup a custom HttpHandler for the Ajax calls to hit
    public class AjaxService : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            var appSettings = ObjectFactory.GetInstance<IApplicationSettings>();
            var userRepository = ObjectFactory.GetInstance<INhibernateRepository<User>>();

            // query function param
            string querystring = "";

            // users id
            int userId = 0;

            // retrieve the logged users id from the session object
            if (context.Session[appSettings.UserSessionKey] != null)
                userId = (int)context.Session[appSettings.UserSessionKey];

            // if user is not logged in.. return nothing
            if (userId == 0)
                return;

            var loggedUser = userRepository.GetById(userId);

            // retrieve query string
            if (context.Request.QueryString["q"] != null)
                querystring = context.Request.QueryString["q"];

            // no query string... return nothing
            if (querystring.Length <= 0)
                return;

            // check which method to run
            switch (querystring)
            {
                case "access":
                    CheckUsersAccesToEnquiry(context, loggedUser);
                    break;
            }
        }

        /// <summary>
        /// Check if the logged user has access to the enquiry = is referree
        /// </summary>
        private void CheckUsersAccesToEnquiry(HttpContext ctx, User user)
        {
            var enquiryRepository = ObjectFactory.GetInstance<INhibernateRepository<Enquiry>>();
            string status;
            int enquiryId = 0;

            if (ctx.Request.QueryString["id"] != null)
                enquiryId = int.Parse(ctx.Request.QueryString["id"]);

            // no id, or no such enquiry
            var enquiry = enquiryId == 0 ? null : enquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                status = "Invalid Enquiry Id!";
            }
            else
            {
                var currentReferral = enquiry.CurrentReferral;

                // these params can be emtpy if the referral for the enquiry has been ended
                int currentReferralRefereeId = currentReferral == null ? 0 : currentReferral.CurrentlyReferredTo.Id;
                int currentReferralRefereeGroupId = currentReferral == null ? 0 : currentReferral.CurrentlyReferredToGroup.Id;
                int currentReferralRefereeDepartmentId = currentReferral == null ? 0 : currentReferral.CurrentlyReferredToDepartment.Id;

                // can the logged user see this enquiry
                bool allow = user.IsSubmitterRefereeOrAdminOver(enquiry.SubmittedBy.Id, enquiry.SubmittedByGroup.Id, enquiry.SubmittedByDepartment.Id, 
                                        currentReferralRefereeId, currentReferralRefereeGroupId, currentReferralRefereeDepartmentId);

                status = allow ? "yes" : "no";
            }

            ctx.Response.ContentType = "text/plain";
            ctx.Response.Write(status);
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
