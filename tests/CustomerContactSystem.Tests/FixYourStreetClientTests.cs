/*
 * Checks each read and write call of FixYourStreetClient against a local Python server started on
 * a temporary JSON file. The constructor writes three incidents and three comments, finds the
 * script by walking up from the test output folder, starts it on port 8082 and polls until it
 * answers; Dispose stops the process and deletes the file. The reads select records by id,
 * neighbour, range and status, and the comment reads are repeated with the flag that leaves out
 * comments marked as authority ones.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using dravavel.FixYourStreetDotNet;
using Xunit;
using Status = dravavel.FixYourStreetDotNet.FixYourStreetClient.IncidentStatus;

namespace CustomerContactSystem.Tests
{
    /// <summary>
    /// Every public call of FixYourStreetClient against a stand-in of its own, started on known data.
    /// </summary>
    public class FixYourStreetClientTests : IDisposable
    {
        private readonly string _data = Path.GetTempFileName();
        private readonly Process _standIn;
        private readonly FixYourStreetClient _client = new FixYourStreetClient("http://127.0.0.1:8082", "api", "v1");

        public FixYourStreetClientTests()
        {
            // Incidents 3 and 8 have status O and incident 5 has P; comments 2 and 6 have
            // authority 0, and comment 4, on incident 5, has authority 1, which the filtered
            // comment calls skip.
            File.WriteAllText(_data, "{\"incidents\": [" + Incident(3, "O") + "," + Incident(5, "P") + "," + Incident(8, "O") + "], \"comments\": [" +
                Comment(2, 3, 0) + "," + Comment(4, 5, 1) + "," + Comment(6, 5, 0) + "]}");
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
            // The data file and port are passed as arguments, and the port must match the client's
            // base address.
            _standIn = Process.Start(new ProcessStartInfo("/usr/bin/python3", Path.Combine(dir.FullName, "stubs", "fixyourstreet", "server.py") + " " + _data + " 8082") { UseShellExecute = false });
            // Up to 50 tries 100 ms apart, about five seconds; a WebException means the server is
            // not listening yet, and the first successful call ends the constructor.
            for (var i = 0; i < 50; i++)
            {
                try { _client.GetIncidentIdLastUsed(); return; }
                catch (System.Net.WebException) { System.Threading.Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            _standIn.Kill();
            // Waiting for the exit before deleting keeps the data file in place while the process
            // may still hold it.
            _standIn.WaitForExit();
            File.Delete(_data);
        }

        private static string Incident(int id, string status)
        {
            // The id is also used for the category id, the category and media text and the day of
            // the incident date, so each parsed field can be traced back to its record.
            return "{\"id\": " + id + ", \"incident_title\": \"Title " + id + "\", \"incident_description\": \"Description " + id + "\", \"incident_date\": \"2026-11-0" + id + " 10:00:00\", " +
                "\"location_name\": \"Street\", \"location_latitude\": 53.35, \"location_longitude\": -9, \"organisation_id\": 7, \"organisation_name\": \"Council\", \"active\": 1, " +
                "\"status\": \"" + status + "\", \"categories\": [{\"category_id\": " + id + ", \"category_title\": \"Cat " + id + "\"}], \"media\": [{\"media_type\": 1, \"media_link\": \"l" + id + "\"}]}";
        }

        private static string Comment(int id, int incident, int authority)
        {
            return "{\"id\": " + id + ", \"incident_id\": " + incident + ", \"comment_author\": \"Author " + id + "\", \"comment_description\": \"Comment " + id + "\", " +
                "\"comment_active\": 1, \"comment_date\": \"2026-11-10 12:00:00\", \"authority\": " + authority + "}";
        }

        private static int[] Ids(System.Collections.Generic.IEnumerable<FixYourStreetIncident> incidents)
        {
            return incidents.Select(i => i.Id).ToArray();
        }

        [Fact]
        public void Incidents_EachIdFormReadsTheRightRecords()
        {
            Assert.Equal(8, _client.GetIncidentIdLastUsed());
            var incident = _client.GetIncidentById(5);
            Assert.Equal("Title 5|Description 5|P|Cat 5|l5|7|True", string.Join("|", incident.Title, incident.Description, incident.Status,
                incident.Categories.Single().CategoryName, incident.MediaItems.Single().MediaUrl, incident.OrganisationId, incident.IsActive));
            Assert.Equal(new DateTime(2026, 11, 5, 10, 0, 0), incident.IncidentDate);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A culture that writes decimals with a comma checks that latitude parses the same
            // regardless of culture; the finally block restores the thread culture for the other
            // tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Assert.Equal(53.35, _client.GetIncidentById(3).Latitude); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            Assert.Equal(5, _client.GetIncidentAfterId(3).Id);
            // Incident 8 is the last one, so nothing follows it.
            Assert.Null(_client.GetIncidentAfterId(8));
            Assert.Equal(3, _client.GetIncidentBeforeId(5).Id);
            Assert.Equal(new[] { 5, 8 }, Ids(_client.GetIncidentsGreaterThanId(3)));
            // The second argument limits the count: starting after 0 with 2 gives the first two
            // incidents, 3 and 5.
            Assert.Equal(new[] { 3, 5 }, Ids(_client.GetIncidentsAfterId(0, 2)));
            // Status.Open keeps only the O incidents, 3 and 8, while Any keeps all three.
            Assert.Equal(new[] { 3, 8 }, Ids(_client.GetIncidentsAfterId(0, 5, Status.Open)));
            Assert.Equal(new[] { 3, 5, 8 }, Ids(_client.GetIncidentsAfterId(0, 5, Status.Any)));
            // Results before an id come back nearest first, 5 then 3.
            Assert.Equal(new[] { 5, 3 }, Ids(_client.GetIncidentsBeforeId(8, 5)));
            Assert.Equal(new[] { 5 }, Ids(_client.GetIncidentsBeforeId(8, 5, Status.InProgress)));
        }

        [Fact]
        public void Comments_EachIdFormReadsTheRightRecords_AndTheFilterLeavesOutTheAuthoritysOwn()
        {
            Assert.Equal(6, _client.GetCommentIdLastUsed());
            // Comment 6 has authority 0, so the filtered last id is still 6.
            Assert.Equal(6, _client.GetCommentIdLastUsed(true));
            var comment = _client.GetCommentById(4);
            Assert.Equal("5|Author 4|Comment 4|True", string.Join("|", comment.IncidentId, comment.CommentAuthor, comment.CommentDescription, comment.CommentIsActive));
            Assert.Equal(4, _client.GetCommentAfterId(2).Id);
            // With the filter on, comment 4 is skipped, so 6 follows 2 and going back from 6 lands
            // on 2.
            Assert.Equal(6, _client.GetCommentAfterId(2, true).Id);
            Assert.Equal(4, _client.GetCommentBeforeId(6).Id);
            Assert.Equal(2, _client.GetCommentBeforeId(6, true).Id);
            Assert.Equal(new[] { 4, 6 }, _client.GetCommentsGreaterThan(2, false).Select(c => c.Id));
            Assert.Equal(new[] { 6 }, _client.GetCommentsGreaterThan(2, true).Select(c => c.Id));
            Assert.Equal(new[] { 4, 6 }, _client.GetCommentsByIncidentId(5).Select(c => c.Id));
            Assert.Equal(new[] { 6 }, _client.GetCommentsByIncidentId(5, true).Select(c => c.Id));
        }

        [Fact]
        public void Writes_SendAndDeleteComments_AndUpdateStatus_WithTheServicesErrors()
        {
            // The ampersand and percent sign check that the text survives the request encoding and
            // reads back unchanged.
            var sent = _client.SendComment(new FixYourStreetComment { IncidentId = 8, CommentAuthor = "Council & Co", CommentDescription = "Fixed: 100%" });
            Assert.Equal(0, sent.ErrorCode);
            Assert.Equal("Fixed: 100%", _client.GetCommentById(sent.NewId).CommentDescription);
            // The filtered last id stays at 6, so the comment just sent is counted as an authority
            // one.
            Assert.Equal(6, _client.GetCommentIdLastUsed(true));
            // Incident 99 is not in the data, which the server reports as error code 1.
            Assert.Equal(1, _client.SendComment(new FixYourStreetComment { IncidentId = 99, CommentDescription = "x" }).ErrorCode);

            Assert.Equal(0, _client.DeleteComment(sent.NewId).ErrorCode);
            Assert.Empty(_client.GetCommentsByIncidentId(8));
            // Deleting the same id a second time reports an error.
            Assert.NotEqual(0, _client.DeleteComment(sent.NewId).ErrorCode);

            Assert.Equal(0, _client.UpdateIncidentStatus(8, Status.ClosedWithCommitment).ErrorCode);
            // ClosedWithCommitment is read back as status M.
            Assert.Equal("M", _client.GetIncidentById(8).Status);
            Assert.Equal(1, _client.UpdateIncidentStatus(99, Status.Closed).ErrorCode);
            // Any is a filter value rather than a status to set, so the server answers with code
            // 99 and its message.
            var any = _client.UpdateIncidentStatus(8, Status.Any);
            Assert.Equal("99|No status specified!", any.ErrorCode + "|" + any.ErrorDescription);
        }
    }
}
