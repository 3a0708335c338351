/*
 * Drives the running site through SiteClient, logged in as admin, to check the pages attached to
 * one enquiry: comments, documents, avoidable reasons and the enquiry's customer. The constructor
 * inserts a fresh customer and enquiry, and each check reads the database back through Sql, which
 * binds that enquiry's id as @p0. Each test runs an add, change and remove sequence in order, so
 * later steps rely on rows the earlier steps created.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class EnquiryDetailTests
    {
        private readonly SiteClient _site = new SiteClient();
        private readonly int _customer;
        private readonly int _id;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own login, customer
        /// and enquiry, and the unique surname keeps customers from separate runs apart.
        /// </summary>
        public EnquiryDetailTests()
        {
            _site.LogIn("admin", "admin");
            // The insert and SELECT LAST_INSERT_ID() run as one batch, so the scalar returned is
            // the new customer's id.
            _customer = Convert.ToInt32(Database.Scalar("INSERT INTO Customers (FirstName, SecondName, Address1, Email) VALUES ('Dee', @p0, '4 Mill Lane', 'dee@ccs.example'); SELECT LAST_INSERT_ID();", Database.Unique("Detail")));
            _id = CustomerAndWizardTests.CreateEnquiry(_site, "customer=" + _customer + "&type=ffu", false, "Detail tests", "2031-01-01");
        }

        private object Sql(string sql)
        {
            return Database.Scalar(sql, _id);
        }

        [Fact]
        public void Comments_AddNotifyingTwoPeople_EditThenDelete()
        {
            var otherName = Database.Unique("told");
            var other = Database.AddUser(otherName, "pw", true);
            // NotifySubmitter plus one user id in OtherUsers should queue two emails, which the
            // count two lines down checks, and the submit is expected to return the enquiry view
            // path.
            Assert.Equal("/Enquiries/View.aspx?id=" + _id, _site.Submit("Enquiries/Comments/Create.aspx?id=" + _id, "SubmitComment",
                "CommentDetail", "First\nlook", "NotifySubmitter", "on", "OtherUsers", other.ToString()));
            var comment = Sql("SELECT Id FROM EnquiryComments WHERE EnquiryId = @p0");
            // The newline typed in the comment reaches the email body as <br />, while the stored
            // comment keeps it raw, as the textarea check below shows.
            Assert.Equal(2L, Sql("SELECT COUNT(*) FROM EnquiryEmails WHERE EnquiryId = @p0 AND Subject = 'Comment added to Enquiry' AND EmailBody LIKE '%<strong>Comment:</strong>First<br />look</p>%'"));
            Assert.Contains("/Enquiries/Comments/Edit.aspx?id=" + _id + "&commentid=" + comment, _site.Get("Enquiries/View.aspx?id=" + _id));

            var edit = "Enquiries/Comments/Edit.aspx?id=" + _id + "&commentid=" + comment;
            // The edit form shows the stored comment after a line break with its \n intact, so
            // editing starts from the raw text.
            Assert.Contains(">\r\nFirst\nlook</textarea>", _site.Get(edit));
            _site.PostBack(edit, "SubmitComment", "CommentDetail", "Second look");
            Assert.Equal("Second look", Sql("SELECT Comment FROM EnquiryComments WHERE EnquiryId = @p0"));
            _site.Submit("Enquiries/Comments/Delete.aspx?id=" + _id + "&commentid=" + comment, "SubmitDeletion");
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM EnquiryComments WHERE EnquiryId = @p0"));
            var view = _site.Get("Enquiries/View.aspx?id=" + _id);
            Assert.Contains("Comment updated by System Administrator", view);
            Assert.Contains("Comment deleted by System Administrator", view);
        }

        [Fact]
        public void Documents_UploadOpenReplaceAndDelete_KeepTheFileInStep_AndRefuseADisallowedType()
        {
            _site.Upload = Tuple.Create("DocumentFile", "virus.exe", new byte[] { 1, 2 });
            _site.Submit("Enquiries/Documents/Create.aspx?id=" + _id, "SubmitDocument", "DocumentName", "Bad", "DocumentDescription", "");
            // No redirect location means the form was shown again with its error message and
            // nothing was saved.
            Assert.Null(_site.Location);
            Assert.Equal("This file type is not allowed!", _site.Text("SubmitDocumentResultMessage"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM EnquiryDocuments WHERE EnquiryId = @p0"));

            // The file name carries a Windows folder path; the link searched for below only
            // requires the stored file to keep its .txt extension.
            _site.Upload = Tuple.Create("DocumentFile", "C:\\photos\\note.txt", Encoding.ASCII.GetBytes("first version"));
            Assert.Equal("/Enquiries/View.aspx?id=" + _id, _site.Submit("Enquiries/Documents/Create.aspx?id=" + _id, "SubmitDocument", "DocumentName", "Note", "DocumentDescription", "A note"));
            var document = Sql("SELECT Id FROM EnquiryDocuments WHERE EnquiryId = @p0");
            // The link text is the document name, and the captured path is unescaped before
            // fetching because the href is URL-encoded.
            var link = Regex.Match(_site.Get("Enquiries/View.aspx?id=" + _id), "href=\"/(Docs/[^\"]+\\.txt)\">Note</a>").Groups[1].Value;
            Assert.Equal("first version", _site.Get(Uri.UnescapeDataString(link)));
            _site.Upload = Tuple.Create("DocumentFile", "virus.exe", new byte[] { 1, 2 });
            _site.Submit("Enquiries/Documents/Edit.aspx?id=" + _id + "&documentid=" + document, "SubmitDocument", "DocumentName", "Note", "DocumentDescription", "A note");
            Assert.Equal("This file type is not allowed!", _site.Text("SubmitDocumentResultMessage"));

            _site.Upload = Tuple.Create("DocumentFile", "note.pdf", Encoding.ASCII.GetBytes("second version"));
            _site.Submit("Enquiries/Documents/Edit.aspx?id=" + _id + "&documentid=" + document, "SubmitDocument", "DocumentName", "Note v2", "DocumentDescription", "Replaced");
            // Replacing the file with a .pdf updates both the name and the stored DocumentType,
            // and the new link serves the new content.
            Assert.Equal("Note v2|pdf", Sql("SELECT CONCAT(DocumentName, '|', DocumentType) FROM EnquiryDocuments WHERE EnquiryId = @p0"));
            var pdfLink = Regex.Match(_site.Get("Enquiries/View.aspx?id=" + _id), "href=\"/(Docs/[^\"]+\\.pdf)\">Note v2</a>").Groups[1].Value;
            Assert.Equal("second version", _site.Get(Uri.UnescapeDataString(pdfLink)));

            // DateAdded is moved back a day before deleting, so the one-hour window in the history
            // check can only match an event dated at the deletion, not one dated from the
            // document.
            Sql("UPDATE EnquiryDocuments SET DateAdded = DateAdded - INTERVAL 1 DAY WHERE EnquiryId = @p0");
            _site.Submit("Enquiries/Documents/Delete.aspx?id=" + _id + "&documentid=" + document, "SubmitDeletion");
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM EnquiryDocuments WHERE EnquiryId = @p0"));
            Assert.Equal(1L, Sql("SELECT COUNT(*) FROM EnquiryHistory WHERE EnquiryId = @p0 AND EventDetail LIKE 'Document, Note v2, deleted by%' AND EventDate > NOW() - INTERVAL 1 HOUR"));
            _site.Get(Uri.UnescapeDataString(pdfLink));
            // The old link answering 404 shows the file was removed along with its row.
            Assert.Equal(404, (int)_site.Last.StatusCode);
        }

        [Fact]
        public void Avoidable_NeedsAReason_ThenIsStored()
        {
            // A reason made only of spaces counts as empty and gives the error message instead of
            // a stored row.
            _site.Submit("Enquiries/Avoidables/Create.aspx?id=" + _id, "SubmitAvoidable", "AvoidableReason", "  ");
            Assert.Equal("Please enter a reason for the enquiry being avoidable!", _site.Text("SubmitAvoidableResultMessage"));
            _site.Submit("Enquiries/Avoidables/Create.aspx?id=" + _id, "SubmitAvoidable", "AvoidableReason", "Website was unclear");
            Assert.Contains("<li>Website was unclear</li>", _site.Get("Enquiries/View.aspx?id=" + _id));
        }

        [Fact]
        public void Customer_ChangedByChoosingOrCreating_EmailedListedAndRemoved()
        {
            var surname = Database.Unique("Other");
            var other = Convert.ToInt32(Database.Scalar("INSERT INTO Customers (FirstName, SecondName, Address1) VALUES ('Eve', @p0, '5 Mill Lane'); SELECT LAST_INSERT_ID();", surname));
            // The search uses the lower-cased surname and must still list the customer, whose
            // change link appears HTML-encoded with &amp;.
            var search = _site.Get("Enquiries/Customers/Change.aspx?id=" + _id + "&secondname=" + surname.ToLower());
            Assert.Contains("Change.aspx?id=" + _id + "&amp;changeto=" + other, search);
            _site.Get("Enquiries/Customers/Change.aspx?id=" + _id + "&changeto=" + other);
            Assert.Equal(other, Sql("SELECT CustomerId FROM Enquiries WHERE Id = @p0"));

            var created = _site.Submit("Customers/Create.aspx?id=" + _id, "CreateNewCustomer", "FirstName", "Fay", "SecondName", surname, "Address1", "6 Mill Lane");
            // The returned location is fetched with its leading slash removed, matching the
            // relative paths SiteClient is given elsewhere, before the enquiry is checked for the
            // new customer.
            _site.Get(created.TrimStart('/'));
            Assert.Equal("Fay", Sql("SELECT c.FirstName FROM Enquiries e JOIN Customers c ON c.Id = e.CustomerId WHERE e.Id = @p0"));
            Assert.Contains("Customer changed from Eve " + surname, _site.Get("Enquiries/View.aspx?id=" + _id));

            _site.Submit("Enquiries/Customers/Email.aspx?id=" + _id, "SubmitEmail", "EmailFrom", "enquiries@ccs.example", "EmailTo", "fay@ccs.example", "EmailSubject", "Your enquiry", "EmailContent", "Hello\nFay");
            // The email is stored unsent with HasBeenSent 0 and its newline turned into <br />.
            Assert.Equal("Hello<br />Fay", Sql("SELECT EmailBody FROM EnquiryEmails WHERE EnquiryId = @p0 AND SentTo = 'fay@ccs.example' AND HasBeenSent = 0"));

            var fay = Sql("SELECT CustomerId FROM Enquiries WHERE Id = @p0");
            Assert.Contains("View.aspx?id=" + _id + "\"", _site.Get("Enquiries/Customers/Enquiries.aspx?customerid=" + fay + "&id=" + _id));
            // The id parameter decodes to the enquiry id followed by " & 2", which must come back
            // HTML-encoded in the link text.
            Assert.Contains(">" + _id + " &amp; 2</a>", _site.Get("Enquiries/Customers/Enquiries.aspx?customerid=" + fay + "&id=" + _id + "%20%26%202"));
            _site.Get("Enquiries/Customers/Enquiries.aspx?customerid=" + fay + "&view=excel");
            Assert.Equal("CustomerEnquiries.xls", _site.Last.Content.Headers.ContentDisposition.FileName);
            Assert.Contains("Fay " + surname + ", 6 Mill Lane:Detail tests", _site.Html);

            Assert.Contains("CancelSetAsAnonLink\" href=\"View.aspx?id=" + _id + "\"", _site.Get("Enquiries/SetAsAnon.aspx?id=" + _id));
            // Setting the enquiry as anonymous clears CustomerId to NULL, read back as DBNull, and
            // logs who removed the customer.
            _site.PostBack("Enquiries/SetAsAnon.aspx?id=" + _id, "SubmitSetAsAnon");
            Assert.IsType<DBNull>(Sql("SELECT CustomerId FROM Enquiries WHERE Id = @p0"));
            Assert.Contains("removed and Set as anonymous by System Administrator", _site.Get("Enquiries/View.aspx?id=" + _id));
        }
    }
}
