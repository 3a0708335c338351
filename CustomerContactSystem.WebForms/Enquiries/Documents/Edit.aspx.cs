/*
 * Edits an enquiry document, chosen by "id" and "documentid", and can replace its file. The first
 * load fills the name and description boxes from the matching document. On submit, the enquiry's
 * UpdateDocument applies the new text. The document's rules and the upload's extension are then
 * checked before any file is written. An uploaded file is saved under ~/Docs/ using the document's
 * save path and file name, renamed when its extension differs. The enquiry is then updated and the
 * user is redirected to the enquiry view.
 */
using System;
using System.IO;
using System.Linq;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Documents
{
    public partial class Edit : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, true, "id,documentid"))
            {
                return;
            }

            EnquiryIdCaption.Text = Request.QueryString["id"];
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];

            GetDocument();
        }

        private void GetDocument()
        {
            int enquiryId = int.Parse(Request.QueryString["id"]);
            int documentId = int.Parse(Request.QueryString["documentid"]);

            Enquiry enquiry = EnquiryRepository.GetById(enquiryId);
            // A missing enquiry or document leaves the boxes empty with no message.
            if(enquiry == null)
            {
                return;
            }

            // SingleOrDefault throws if more than one document has this id.
            EnquiryDocument document = (from d in enquiry.Documents
                                        where d.Id == documentId
                                        select d).SingleOrDefault();

            if(document == null)
            {
                return;
            }

            DocumentName.Text = document.DocumentName;
            DocumentDescription.Text = document.DocumentDescription;

        }

        protected void SubmitDocumentClick(object sender, EventArgs e)
        {
            // Postbacks are allowed here, since the button click arrives as one.
            if(!IsValidPageRequest(true, false, "id,documentid"))
            {
                return;
            }

            int enquiryId = int.Parse(Request.QueryString["id"]);
            int documentId = int.Parse(Request.QueryString["documentid"]);

            Enquiry enquiry = EnquiryRepository.GetById(enquiryId);
            if(enquiry == null)
            {
                SubmitDocumentResultMessage.Text = "Error enquiry not found!";
                return;
            }

            EnquiryDocument document = enquiry.UpdateDocument(LoggedUser.DisplayName, documentId, DocumentName.Text, DocumentDescription.Text);

            if(document == null)
            {
                return;
            }

            // The upload is checked only when the entity's rules pass, so at most one kind of
            // message is shown.
            if(!IsValidObject(document, SubmitDocumentResultMessage) || !IsValidUpload())
            {
                return;
            }

            // Save new document

            if(DocumentFile.PostedFile != null && DocumentFile.PostedFile.ContentLength > 0)
            {
                string fileName = GetUploadedFileName();
                // Text after the last dot, lowercased, so "Report.PDF" gives "pdf". A name with no
                // dot gives the whole name, since LastIndexOf returns -1.
                string fileExtension = fileName.Substring(fileName.LastIndexOf(".", StringComparison.Ordinal) + 1).ToLower();

                // Saved under the current file name first, then renamed below when the type
                // changes.
                DocumentFile.PostedFile.SaveAs(Server.MapPath("~/Docs/" + document.SavePath() + document.FileName));

                if(fileExtension != document.DocumentType)
                {
                    // Replace swaps every occurrence of the old type in the name. For "12.doc"
                    // with type "doc" and an uploaded pdf, the file becomes "12.pdf".
                    File.Move(Server.MapPath("~/Docs/" + document.SavePath() + document.FileName), Server.MapPath("~/Docs/" + document.SavePath()  + document.FileName.Replace(document.DocumentType, fileExtension)));
                    document.FileName = document.FileName.Replace(document.DocumentType, fileExtension);
                    document.DocumentType = fileExtension;
                }
            }

            // Persists both the UpdateDocument changes and any new FileName and DocumentType.
            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + document.Enquiry.Id);
        }

        /// <summary>
        /// No upload counts as valid. Otherwise the lowercased extension must exactly equal one
        /// comma-separated setting entry, untrimmed and compared case-sensitively.
        /// </summary>
        private bool IsValidUpload()
        {
            if(DocumentFile.PostedFile != null && DocumentFile.PostedFile.ContentLength > 0)
            {
                string fileName = GetUploadedFileName();
                string fileExtension = fileName.Substring(fileName.LastIndexOf(".", StringComparison.Ordinal) + 1).ToLower();

                string[] allowedExtensions = ConfigSettings.AllowedFileExtensions.Split(new[]{','});

                if(allowedExtensions.Any(allowedExtension => allowedExtension == fileExtension))
                {
                    return true;
                }

                SubmitDocumentResultMessage.Text = "This file type is not allowed!";
                return false;
            }

            return true;
        }

        private string GetUploadedFileName()
        {
            string fileName = DocumentFile.PostedFile.FileName;
            // When the browser sends a full client path such as C:\dir\a.txt, only a.txt remains;
            // a name with no backslash is returned whole.
            return fileName.Substring(fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
        }
    }
}
