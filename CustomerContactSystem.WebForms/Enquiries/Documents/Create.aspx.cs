/*
 * Attaches an uploaded file to an enquiry. The first request links back to the enquiry and fills a
 * dropdown of active users ordered by display name. On submit, the handler loads the enquiry and
 * may resolve a second user to notify. It builds the document through enquiry.AddDocument and
 * validates the record, then the file. It writes the file under ~/Docs in the folder the document
 * gives, and only then saves the enquiry and redirects to its view page.
 */
using System;
using System.Linq;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Documents
{
    public partial class Create : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: true, requiredQueryStrings: "id"))
            {
                return;
            }

            // HTML-encoding makes any markup in the raw query-string id show as text.
            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];

            GetUsers();
        }

        //binds the users from the database
        private void GetUsers()
        {
            var result = UserRepository.QueryOver()
                .Where(u => u.IsActive)
                .OrderBy(u => u.DisplayName).Asc.List();

            // popualte the dropdown list
            BindDropDownList(OtherUsers, result, "DisplayName", "Id", "--Select--", "0");
        }

        //when submit button is clicked
        protected void SubmitDocumentClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: false, requiredQueryStrings: "id"))
            {
                return;
            }
            var enquiryid = Int32.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryid);

            if (enquiry == null)
            {
                SubmitDocumentResultMessage.Text = "Error enquiry not found!";
                return;
            }

            User otherUser = null;
            // Index 0 is the "--Select--" placeholder bound with value "0", so only a real choice
            // looks up a user.
            if (OtherUsers.SelectedIndex > 0)
            {
                otherUser = UserRepository.GetById(Int32.Parse(OtherUsers.SelectedItem.Value));
            }

            //check upload fiel
            string uploadedFilename = GetUploadedFileName();
            // Example: a posted name "report.final.PDF" gives "pdf", taken after the last dot. A
            // name with no dot gives the whole name lowercased, because LastIndexOf returns -1 and
            // the substring starts at 0.
            string fileextenstion = uploadedFilename.Substring(uploadedFilename.LastIndexOf(".", StringComparison.Ordinal) + 1).ToLower();

            //document site URL
            string documentSubFolder = ConfigSettings.DocumentsFolder;
            string siteLoc = ConfigSettings.SiteRoot;
            // networkLoc is the site root joined directly to the documents folder setting, with no
            // separator added, and is passed to AddDocument.
            string networkLoc = siteLoc + documentSubFolder;

            // Create URL for email use
            string url = ConfigSettings.SiteRoot + "Enquiries/View.aspx?id=" + enquiryid;

            //create document file
            var document = enquiry.AddDocument(LoggedUser, DocumentName.Text, DocumentDescription.Text, NotifySubmitter.Checked, otherUser, url, networkLoc, fileextenstion);
            if (!IsValidObject(document, SubmitDocumentResultMessage))
            {
                return;
            }

            //if file not valid stop
            if (!IsValidUpload())
            {
                return;
            }

            // The folder is created when it is missing, because SaveAs needs it to exist.
            string path = Server.MapPath("~/Docs" + document.SavePath());

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            DocumentFile.PostedFile.SaveAs(Server.MapPath("~/Docs/" + document.SavePath() + document.FileName));

            // The enquiry is saved only after SaveAs returns, so an exception from the file write
            // leaves nothing persisted.
            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }

        //checks the file is valid
        private bool IsValidUpload()
        {
            if (DocumentFile.PostedFile == null || DocumentFile.PostedFile.ContentLength == 0)
            {
                SubmitDocumentResultMessage.Text = "Please chose a file to uplad!";
                return false;
            }

            string uploadedFileName = GetUploadedFileName();
            string fileExtension = uploadedFileName.Substring(uploadedFileName.LastIndexOf(".", StringComparison.Ordinal) + 1).ToLower();


            string[] allowedExtensions = ConfigSettings.AllowedFileExtensions.Split(',');
            // Each comma-separated entry is compared exactly and case-sensitively with the
            // lowercased extension, so an entry must be spelled like "pdf" to match.
            if (allowedExtensions.Any(allowedExtension => allowedExtension == fileExtension))
            {
                return true;
            }

            SubmitDocumentResultMessage.Text = "This file type is not allowed!";
            return false;
        }

        //gets the file posted filename
        private string GetUploadedFileName()
        {
            string filepathname = DocumentFile.PostedFile.FileName;

            // Keeps only the part after the last backslash, so "C:\Docs\a.txt" becomes "a.txt",
            // and a bare name comes back unchanged.
            return filepathname.Substring(filepathname.LastIndexOf("\\", StringComparison.Ordinal) + 1);
        }
    }
}
