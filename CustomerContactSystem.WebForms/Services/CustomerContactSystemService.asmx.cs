/*
 * Web methods that move data between the local NHibernate store and the FixYourStreet service.
 * They send queued enquiry emails, turn new incidents into referred enquiries, import active
 * remote comments, and export local comments and status updates. Each method opens repositories on
 * the current NHibernate session and selects pending or unseen records. It then acts on each
 * record and updates it so the next call skips it. Category and referee match-ups, default records
 * and service addresses come from appSettings, parsed by the private helpers. Importing an
 * incident queues an "O" status update, which ExportPendingStatusUpdates later sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Configuration;

using CustomerContactSystem.Core.DataAccess.nHibernate;
using CustomerContactSystem.Core.Model;
using CustomerContactSystem.Core.Infrastructure.Email;
using CustomerContactSystem.Core.AppServices.FixYourStreet;

using StructureMap;
using dravavel.FixYourStreetDotNet;

namespace CustomerContactSystem.WebForms.Services
{
    /// <summary>
    /// Every method takes no arguments and returns nothing; progress is recorded only as flags,
    /// dates and ids on the persisted records.
    /// </summary>
    [WebService(Namespace = "http://www.contactcentre.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class CustomerContactSystemService : System.Web.Services.WebService
    {

        [WebMethod]
        public void SendPendingEmails()
        {
            var repo = new NhibernateRepository<EnquiryEmail>(Global.SessionFactory.GetCurrentSession());
            var emailSvc = ObjectFactory.GetInstance<IEmailService>();
            // Only unsent emails are selected, oldest DateCreated first, so they go out in the
            // order they were queued.
            var pendingEmails = repo.QueryOver()
                                    .Where(e => !e.HasBeenSent)
                                    .OrderBy(e => e.DateCreated).Asc
                                    .List();
            foreach (var email in pendingEmails)
            {
                
                // An email is marked sent, with the local time, only after SendEmail returns. If
                // it throws, the loop stops and that email and any later ones keep HasBeenSent
                // false.
                emailSvc.SendEmail(email.ToEmail());
                email.HasBeenSent = true;
                email.DateSent = DateTime.Now;
                repo.Update(email);
            }
        }

        [WebMethod]
        public void ImportNewFixYourStreetIncidents()
        {
            var repo = new NhibernateRepository<Enquiry>(Global.SessionFactory.GetCurrentSession());
            // Defaults and both match-up maps are loaded once per call and shared by every
            // incident. A missing or non-numeric setting makes int.Parse throw before any incident
            // is fetched.
            var defaultClassification = GetDefaultClassification();
            var defaultSource = GetDefaultSource();
            var defaultSubmitter = GetDefaultSubmitter();
            var defaultReferee = GetDefaultReferee();
            var categoryMatchUps = GetCategoryMatchUps();
            var categoryRefereeMatchUps = GetCategoryRefereeMatchUps();
            var fysService = new FixYourStreetService()
            {
                FysUrl = ConfigurationManager.AppSettings["FixYourStreetUrl"],
                FysFolder = ConfigurationManager.AppSettings["FixYourStreetApiFolder"],
                FysApiVersion = ConfigurationManager.AppSettings["FixYourStreetApiVersion"]
            };            
            // These are the ids of incidents already stored as enquiries. An incident whose Id is
            // in this list is skipped, which keeps repeated calls from importing it twice.
            var existingIds = repo.QueryOver()
                                  .Select(e => e.FixYourStreetId)
                                  .List<int>();
            //ask the service for latest incidents
            var latestIncidents = fysService.GetLatestIncidents(0);
            foreach (var fysIncident in latestIncidents)
            {
                //if we don't already have this one...
                if (!existingIds.Contains(fysIncident.Id))
                {
                    //map the fields from the incident to corresponding values in our enquiry object
                    var enquiries = fysService.MapFixYourStreetIncidentToEnquiry(fysIncident,
                        categoryMatchUps, 
                        defaultClassification,
                        defaultSource, 
                        defaultSubmitter);
                    //then save our new enquries
                    foreach (var enquiry in enquiries)
                    {                        
                        // This reverse lookup finds the remote category for the enquiry's local
                        // category, and its result is used only to choose a referee.
                        var fysCategoryId = GetFysCategoryId(categoryMatchUps, enquiry.Category.Id);
                        // The enquiry is added before successUrl is built, and that URL reads
                        // enquiry.Id.
                        repo.Add(enquiry);
                        enquiry.AddFixYourStreetStatusUpdate("O"); //make sure the status is togged to "received, pending referral"
                        enquiry.AddHistory(enquiry.DateOfEnquiry, enquiry.CurrentStatus);
                        var successUrl = ConfigurationManager.AppSettings["SiteRoot"] + "Enquiries/View.aspx?id=" + enquiry.Id;
                        // The referee falls back to defaultReferee when the remote category has no
                        // entry in CategoryRefereeMatchUps. This includes the case where
                        // GetFysCategoryId returned 0 and 0 is not a key.
                        var referee = defaultReferee;
                        if (categoryRefereeMatchUps.ContainsKey(fysCategoryId))
                            referee = categoryRefereeMatchUps[fysCategoryId];
                        enquiry.Refer(defaultSubmitter, referee, successUrl);
                        // FirstReferral and CurrentReferral start with the same referee,
                        // department and group. Comment import later reads CurrentReferral to
                        // choose an assignee.
                        enquiry.FirstReferral = new EnquiryFirstReferral
                        {
                            FirstReferredTo = referee,
                            FirstReferredToDepartment = referee.Department,
                            FirstReferredToGroup = referee.UserGroup
                        };
                        enquiry.CurrentReferral = new EnquiryCurrentReferral
                        {
                            CurrentlyReferredTo = referee,
                            CurrentlyReferredToDepartment = referee.Department,
                            CurrentlyReferredToGroup = referee.UserGroup
                        };
                        repo.Update(enquiry);
                    }           
                }
            }
        }

        [WebMethod]
        public void ImportNewFixYourStreetComments()
        {
            // Imported comments are added as the user named in AdminUsername. SingleOrDefault
            // yields null when no user has that name.
            var defaultFysUser = GetDefaultUser();
            var appUrlRoot = ConfigurationManager.AppSettings["SiteRoot"] + "Enquiries/View.aspx?id=";
            var enquiryRepo = new NhibernateRepository<Enquiry>(Global.SessionFactory.GetCurrentSession());
            var commentRepo = new NhibernateRepository<EnquiryComment>(Global.SessionFactory.GetCurrentSession());
            // These are the remote comment ids already stored. Once imported, a comment keeps its
            // id in FixYourStreetCommentId and is skipped on later calls.
            var alreadyImportedCommentIds = commentRepo.QueryOver()
                                                       .Select(c => c.FixYourStreetCommentId)
                                                       .List<int>();
            var fysService = new FixYourStreetService()
            {
                FysUrl = ConfigurationManager.AppSettings["FixYourStreetUrl"],
                FysFolder = ConfigurationManager.AppSettings["FixYourStreetApiFolder"],
                FysApiVersion = ConfigurationManager.AppSettings["FixYourStreetApiVersion"]
            };
            IEnumerable<FixYourStreetComment> latestComments = fysService.GetLatestComments(0);
            foreach (var fysComment in latestComments)
            {
                //only if it's active, and we've not already imported it...
                if (fysComment.CommentIsActive && !alreadyImportedCommentIds.Contains(fysComment.Id))
                {
                    // The text is a header with the author and the date, in day/month/year 24-hour
                    // form, then a blank line, then the remote description.
                    string comment = "Submitted to Fix Your Street by " + fysComment.CommentAuthor + " on ";
                    comment += fysComment.CommentDate.ToString("dd/MM/yyyy HH:mm") + "\n\n";
                    comment += fysComment.CommentDescription;
                    // Each enquiry created from the comment's incident gets its own copy of the
                    // comment. If there are none, nothing is stored, so the comment is checked
                    // again on the next call.
                    var enquiries = enquiryRepo.QueryOver()
                                               .Where(e => e.FixYourStreetId == fysComment.IncidentId)
                                               .List();
                    foreach (var enquiry in enquiries)
                    {
                        var successUrl = appUrlRoot + enquiry.Id;
                        // The assignee is the current referee, or null when the enquiry has no
                        // CurrentReferral.
                        var assignee = enquiry.CurrentReferral != null ? enquiry.CurrentReferral.CurrentlyReferredTo : null;
                        var enquiryComment =enquiry.AddComment(defaultFysUser, comment, false, false, false, assignee, successUrl);
                        // The stored remote id stops this comment being imported again. Because
                        // the id is nonzero, ExportPendingComments also never selects it.
                        enquiryComment.FixYourStreetCommentId = fysComment.Id;
                        enquiryRepo.Update(enquiry);
                    }
                }
            }
        }

        [WebMethod]
        public void ExportPendingComments()
        {
            var commentRepo = new NhibernateRepository<EnquiryComment>(Global.SessionFactory.GetCurrentSession());
            // Every exported comment carries the same author name: OrganisationName followed by "
            // Agent".
            var authorName = ConfigurationManager.AppSettings["OrganisationName"] + " Agent";
            var fysService = new FixYourStreetService()
            {
                FysUrl = ConfigurationManager.AppSettings["FixYourStreetUrl"],
                FysFolder = ConfigurationManager.AppSettings["FixYourStreetApiFolder"],
                FysApiVersion = ConfigurationManager.AppSettings["FixYourStreetApiVersion"]
            };
            // A comment is pending when it is flagged SentToFixYourStreet but has no remote id
            // yet. The id returned by SubmitComment marks it done, and comments go out oldest
            // first.
            var pendingComments = commentRepo.QueryOver()
                                        .Where(c => c.SentToFixYourStreet && c.FixYourStreetCommentId == 0)
                                        .OrderBy(c => c.CommentDate).Asc
                                        .List();
            foreach (var comment in pendingComments)
            {
                // The text is passed through HtmlDecode before submission, so for example "&amp;"
                // is sent as "&".
                var decodedComment = HttpUtility.HtmlDecode(comment.Comment);
                comment.FixYourStreetCommentId = fysService.SubmitComment(comment.Enquiry.FixYourStreetId, authorName, decodedComment);
                commentRepo.Update(comment);
            }
        }

        [WebMethod]
        public void ExportPendingStatusUpdates()
        {
            var statusUpdateRepo = new NhibernateRepository<EnquiryFixYourStreetStatusUpdate>(Global.SessionFactory.GetCurrentSession());
            var fysService = new FixYourStreetService()
            {
                FysUrl = ConfigurationManager.AppSettings["FixYourStreetUrl"],
                FysFolder = ConfigurationManager.AppSettings["FixYourStreetApiFolder"],
                FysApiVersion = ConfigurationManager.AppSettings["FixYourStreetApiVersion"]
            };
            // Unsent updates are taken in creation order, so statuses reach the service in the
            // order they were queued. Each one is marked sent, with the local time, after
            // SubmitStatusUpdate returns.
            var pendingStatuses = statusUpdateRepo.QueryOver()
                                        .Where(u => u.StatusSent == false)
                                        .OrderBy(u => u.DateCreated).Asc
                                        .List();
            foreach (var status in pendingStatuses)
            {
                fysService.SubmitStatusUpdate(status.FixYourStreetId, status.Status);
                status.StatusSent = true;
                status.DateSent = DateTime.Now;
                statusUpdateRepo.Update(status);
            }
        }

     
        /// <summary>
        /// Parses CategoryMatchUps as comma-separated remoteId:localCategoryId pairs. For example,
        /// "12:3,15:7" maps remote 12 to category 3 and remote 15 to category 7. A repeated remote
        /// id makes Dictionary.Add throw, and a pair with no colon or a non-number makes parsing
        /// throw.
        /// </summary>
        private static Dictionary<int, EnquiryCategory> GetCategoryMatchUps()
        {
            var map = new Dictionary<int, EnquiryCategory>();
            var categoryRepo = new NhibernateRepository<EnquiryCategory>(Global.SessionFactory.GetCurrentSession());
            string matchUps = ConfigurationManager.AppSettings["CategoryMatchUps"];
            string[] patterns = matchUps.Split(',');
            foreach (string pattern in patterns)
            {
                var parts = pattern.Split(':');
                var fysId = int.Parse(parts[0]);
                var dataExchangeId = int.Parse(parts[1]);
                map.Add(fysId, categoryRepo.LoadReference(dataExchangeId));
            }
            return map;
        }

        /// <summary>
        /// Uses the same pair format, mapping a remote category id to a user id. An empty setting
        /// yields an empty map, so every incident goes to the default referee.
        /// </summary>
        private static Dictionary<int, User> GetCategoryRefereeMatchUps()
        {
            var map = new Dictionary<int, User>();
            string matchUps = ConfigurationManager.AppSettings["CategoryRefereeMatchUps"];
            if (matchUps.Length > 0)
            {
                var userRepo = new NhibernateRepository<User>(Global.SessionFactory.GetCurrentSession());
                string[] patterns = matchUps.Split(',');
                foreach (string pattern in patterns)
                {
                    var parts = pattern.Split(':');
                    var fysCatId = int.Parse(parts[0]);
                    var userId = int.Parse(parts[1]);
                    map.Add(fysCatId, userRepo.LoadReference(userId));
                }
            }
            return map;
        }

        /// <summary>
        /// The classification and source ids are read from appSettings and resolved through
        /// LoadReference. The submitter and referee below are resolved through GetById instead.
        /// </summary>
        private static EnquiryClassification GetDefaultClassification()
        {
            var repo = new NhibernateRepository<EnquiryClassification>(Global.SessionFactory.GetCurrentSession());
            int defaultId = int.Parse(ConfigurationManager.AppSettings["DefaultFysClassification"]);
            return repo.LoadReference(defaultId);
        }

        private static EnquirySource GetDefaultSource()
        {
            var repo = new NhibernateRepository<EnquirySource>(Global.SessionFactory.GetCurrentSession());
            int defaultId = int.Parse(ConfigurationManager.AppSettings["FysSourceId"]);
            return repo.LoadReference(defaultId);
        }

        private static User GetDefaultUser()
        {
            var repo = new NhibernateRepository<User>(Global.SessionFactory.GetCurrentSession());
            string username = ConfigurationManager.AppSettings["AdminUsername"];
            return repo.QueryOver().Where(u => u.Username == username).SingleOrDefault();
        }


        private static User GetDefaultSubmitter()
        {
            var repo = new NhibernateRepository<User>(Global.SessionFactory.GetCurrentSession());
            int defaultId = int.Parse(ConfigurationManager.AppSettings["DefaultFysSubmitter"]);
            return repo.GetById(defaultId);
        }

        private static User GetDefaultReferee()
        {
            var repo = new NhibernateRepository<User>(Global.SessionFactory.GetCurrentSession());
            int defaultId = int.Parse(ConfigurationManager.AppSettings["DefaultFysReferee"]);
            return repo.GetById(defaultId);
        }

        /// <summary>
        /// Returns the first remote id, in dictionary order, whose category has the given local Id,
        /// or 0 if there is none. With {12→3, 15→7}, categoryId 7 gives 15 and categoryId 4 gives
        /// 0.
        /// </summary>
        private static int GetFysCategoryId(Dictionary<int, EnquiryCategory> matchups, int categoryId)
        {
            foreach (var matchup in matchups)
            {
                if (matchup.Value.Id == categoryId)
                {
                    return matchup.Key;
                }
            }
            return 0;
        }
    }



}
