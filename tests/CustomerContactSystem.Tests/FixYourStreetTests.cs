/*
 * Exercises the site's web-service methods and its access and settings checks end to end over
 * HTTP, then checks their effects in the database and in the service's JSON store file. Call posts
 * to one named service method and fails unless it answers 200. AddIncident edits the store file in
 * place, so the import methods find a new incident and comment. The tests share that file and the
 * database with other tests. So new ids are chosen above any id already used, and the export test
 * marks other tests' queued items as sent before it exports.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace CustomerContactSystem.Tests
{
    /// <summary>
    /// The settings check, the web service and the access check, against the running site and the Fix Your Street
    /// stand-in, whose store is the file /tmp/ccs/fys.json.
    /// </summary>
    public class FixYourStreetTests
    {
        /// <summary>
        /// AddIncident edits this file as plain text, and the export test reads it back to see what
        /// the service received.
        /// </summary>
        private const string StandInData = "/tmp/ccs/fys.json";
        /// <summary>
        /// xUnit builds a new class instance for each fact, so a login made through this client
        /// does not carry over into another test.
        /// </summary>
        private readonly SiteClient _site = new SiteClient();

        private static void Call(string method)
        {
            using (var http = new HttpClient())
            {
                // The method name is appended to the service path, and the body is an empty form,
                // so no arguments are passed; .Result blocks until the call returns, so the
                // database is read only after the method has run.
                var response = http.PostAsync(SiteClient.Root + "Services/CustomerContactSystemService.asmx/" + method, new StringContent("", null, "application/x-www-form-urlencoded")).Result;
                Assert.Equal(200, (int)response.StatusCode);
            }
        }

        /// <summary>
        /// Adds an incident (category 1, matched to the seeded category) and a resident's comment on it to the stand-in's store, under
        /// an id that neither the store nor an earlier run's imports have used.
        /// </summary>
        private static int AddIncident(string description)
        {
            var data = File.ReadAllText(StandInData);
            // Collects every "id": n in the file, from incidents and comments alike, plus the
            // database's largest imported incident or comment id (0 on empty tables), and adds
            // one. For example, file ids 4 and 7 with a database maximum of 12 give 13, so an id
            // imported by an earlier run is not reused even if the file was reset since.
            var id = Regex.Matches(data, "\"id\": (\\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value))
                .Concat(new[] { Convert.ToInt32(Database.Scalar("SELECT GREATEST(COALESCE(MAX(FixYourStreetId), 0), COALESCE((SELECT MAX(FixYourStreetCommentId) FROM EnquiryComments), 0)) FROM Enquiries")) }).Max() + 1;
            // Puts the new incident first in the array by replacing its opening text, so the file
            // must contain exactly this spacing; the trailing comma joins it to the elements
            // already there.
            data = data.Replace("\"incidents\": [", "\"incidents\": [{\"id\": " + id + ", \"incident_title\": \"T\", \"incident_description\": \"" + description +
                "\", \"incident_date\": \"2026-12-05 08:00:00\", \"active\": 1, \"status\": \"O\", \"categories\": [{\"category_id\": 1, \"category_title\": \"Roads\"}]},");
            // The comment takes the incident's id as its own id, which the import test looks up as
            // FixYourStreetCommentId, and its text is what that test matches with LIKE.
            data = data.Replace("\"comments\": [", "\"comments\": [{\"id\": " + id + ", \"incident_id\": " + id + ", \"comment_author\": \"Resident\", \"comment_description\": \"Resident says " + id +
                "\", \"comment_active\": 1, \"comment_date\": \"2026-12-06 09:00:00\", \"authority\": 0},");
            File.WriteAllText(StandInData, data);
            return id;
        }

        [Fact]
        public void SettingsCheck_ReportsSuccessOnEveryLine()
        {
            var html = _site.Get("SettingsCheck.aspx");
            // Any row that fails, or any row added to the page, changes this count.
            Assert.Equal(10, Regex.Matches(html, "<td>Success!").Count);
        }

        [Fact]
        public void SendPendingEmails_DeliversEachQueuedEmail_AndMarksItSent()
        {
            _site.LogIn("admin", "admin");
            var id = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, "Mail test", "2031-01-01");
            // A unique recipient lets the mail check and the count below find only this test's
            // email.
            var to = Database.Unique("queued") + "@ccs.example";
            // DateSent is left out of the insert, so the last assert shows that the service method
            // set it.
            Database.Scalar("INSERT INTO EnquiryEmails (EnquiryId, DateCreated, SentFrom, SentTo, CcList, BccList, Subject, EmailBody, Attachments, IsHtml, HasBeenSent) " +
                "VALUES (@p0, NOW(), 'enquiries@ccs.example', @p1, '', '', 'Queued', '<p>Queued body</p>', '', 1, 0)", id, to);
            Call("SendPendingEmails");
            Assert.Contains("<p>Queued body</p>", Database.MailTo(to));
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM EnquiryEmails WHERE SentTo = @p0 AND HasBeenSent = 1 AND DateSent IS NOT NULL", to));
        }

        [Fact]
        public void Import_BringsNewIncidentsAndTheirCommentsInOnce()
        {
            var incident = AddIncident("Blocked drain");
            Call("ImportNewFixYourStreetIncidents");
            // The second call checks that the import is repeatable: the COUNT of 1 below fails if
            // it adds the incident again.
            Call("ImportNewFixYourStreetIncidents");
            // Five columns are joined into one string so that a single assert covers them,
            // including the incident's description as EnquiryDetail.
            Assert.Equal("1|3|1|1|Blocked drain", Database.Scalar("SELECT CONCAT(COUNT(*), '|', MAX(SourceId), '|', MAX(SubmittedById), '|', MAX(CategoryId), '|', MAX(EnquiryDetail)) FROM Enquiries WHERE FixYourStreetId = @p0", incident));
            var id = Database.Scalar("SELECT Id FROM Enquiries WHERE FixYourStreetId = @p0", incident);
            // The import queues an unsent status row that carries the incident's status O from the
            // store.
            Assert.Equal("O", Database.Scalar("SELECT Status FROM EnquiryFixYourStreetStatusUpdates WHERE EnquiryId = @p0 AND StatusSent = 0", id));
            Assert.Equal(1, Database.Scalar("SELECT ReferredToId FROM EnquiryReferrals WHERE EnquiryId = @p0", id));
            Assert.Equal("1|1", Database.Scalar("SELECT CONCAT(f.FirstReferredToId, '|', c.CurrentlyReferredToId) FROM Enquiries e JOIN EnquiryFirstReferrals f ON f.Id = e.FirstReferralId " +
                "JOIN EnquiryCurrentReferrals c ON c.Id = e.CurrentReferralId WHERE e.Id = @p0", id));

            Call("ImportNewFixYourStreetComments");
            // Running the comment import again must neither duplicate the comment nor queue a
            // second email, as the two counts of 1 check.
            Call("ImportNewFixYourStreetComments");
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM EnquiryComments WHERE EnquiryId = @p0 AND FixYourStreetCommentId = @p1 AND Comment LIKE '%Resident says%'", id, incident));
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM EnquiryEmails WHERE EnquiryId = @p0 AND Subject = 'Comment added to Enquiry' AND SentTo = (SELECT Email FROM Users WHERE Id = 1)", id));
        }

        [Fact]
        public void Export_SendsMarkedCommentsAndQueuedStatusesToTheService()
        {
            var incident = AddIncident("Fallen tree");
            Call("ImportNewFixYourStreetIncidents");
            var id = Database.Scalar("SELECT Id FROM Enquiries WHERE FixYourStreetId = @p0", incident);
            Database.Scalar("UPDATE EnquiryFixYourStreetStatusUpdates SET DateCreated = DateCreated - INTERVAL 1 HOUR WHERE EnquiryId = @p0", id);
            // Only this test's incident is known to the stand-in: queued items of other tests' made-up incidents are set aside.
            Database.Scalar("UPDATE EnquiryFixYourStreetStatusUpdates SET StatusSent = 1 WHERE StatusSent = 0 AND FixYourStreetId <> @p0", incident);
            // Comments on other enquiries that are flagged for sending but have no service id yet
            // (0) get -1, so the only pending comment is the one posted below.
            Database.Scalar("UPDATE EnquiryComments c JOIN Enquiries e ON e.Id = c.EnquiryId SET c.FixYourStreetCommentId = -1 WHERE c.SentToFixYourStreet = 1 AND c.FixYourStreetCommentId = 0 AND e.FixYourStreetId <> @p0", incident);

            _site.LogIn("admin", "admin");
            // The form is fetched first so that PostBack has its hidden fields; the checkbox value
            // "on" flags the comment for sending.
            _site.Get("Enquiries/Comments/Create.aspx?id=" + id);
            _site.PostBack("Enquiries/Comments/Create.aspx?id=" + id, "SubmitComment", "CommentDetail", "Crew booked & cones out", "SendToFixYourStreet", "on");
            Call("ExportPendingComments");
            // After the export, the comment's FixYourStreetCommentId holds the id under which the
            // store saved it, and the regex looks for that id next to this incident; the raw &
            // checks that the text arrived unencoded.
            var sent = Convert.ToInt32(Database.Scalar("SELECT FixYourStreetCommentId FROM EnquiryComments WHERE EnquiryId = @p0 AND SentToFixYourStreet = 1", id));
            Assert.Matches("\"id\": " + sent + ",\\s*\"incident_id\": " + incident + ",\\s*\"comment_author\": \"Example County Council Agent\",\\s*\"comment_description\": \"Crew booked & cones out\"", File.ReadAllText(StandInData));

            Call("ExportPendingStatusUpdates");
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM EnquiryFixYourStreetStatusUpdates WHERE EnquiryId = @p0 AND StatusSent = 0", id));
            // [^}]* keeps the match inside this incident's object, so the P must have replaced the
            // O that AddIncident wrote.
            Assert.Matches("\"id\": " + incident + ",\\s*\"incident_title\": \"T\",[^}]*\"status\": \"P\"", File.ReadAllText(StandInData));
        }

        [Fact]
        public void AccessCheck_AnswersForSubmitterOutsiderAndAdmin()
        {
            var submitterName = Database.Unique("submitter");
            Database.AddUser(submitterName, "pw", true);
            var submitter = new SiteClient();
            submitter.LogIn(submitterName, "pw");
            var id = CustomerAndWizardTests.CreateEnquiry(submitter, "type=fpoc", true, "Access test", null);
            Assert.Equal("yes", submitter.Get("Ajax.aspx?q=access&id=" + id));
            // Id 0 matches no enquiry and gets its own message, not "no".
            Assert.Equal("Invalid Enquiry Id!", submitter.Get("Ajax.aspx?q=access&id=0"));

            var outsiderName = Database.Unique("outsider");
            Database.AddUser(outsiderName, "pw", true);
            var outsider = new SiteClient();
            outsider.LogIn(outsiderName, "pw");
            // An active user who did not submit the enquiry is refused.
            Assert.Equal("no", outsider.Get("Ajax.aspx?q=access&id=" + id));

            _site.LogIn("admin", "admin");
            Assert.Equal("yes", _site.Get("Ajax.aspx?q=access&id=" + id));
            // A client that has not logged in gets an empty body.
            Assert.Equal("", new SiteClient().Get("Ajax.aspx?q=access&id=" + id));
        }
    }
}
