using System;
using System.IO;
using System.Linq;

namespace CustomerContactSystem.WebForms.Enquiries.Documents
{
    public partial class Delete : BasePage
    {
        /// <summary>
        ///   Called when the page loads
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both the enquiry id and the document id must be in the query string. The links below
            // point back to the enquiry.
            if(!IsValidPageRequest(true, true, "id,documentid"))
                return;

            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            CancelDeleteLink.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
        }

        /// <summary>
        ///   Called when someone clicks on the OK button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void SubmitDeletionClick(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, false, "id,documentid"))
                return;

            var documentId = int.Parse(Request.QueryString["documentid"]);
            var enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if(null == enquiry)
                return;

            // SingleOrDefault makes sure the document belongs to this enquiry. A document id from
            // a different enquiry gives null and nothing is deleted.
            var document = enquiry.Documents.SingleOrDefault(d => d.Id == documentId);

            if(null == document)
                return;

            // The disk path is worked out before RemoveDocument, because after removal the
            // document's details may no longer be reachable from the enquiry.
            var documentSavePath = Server.MapPath("~/Docs" + document.SavePath() + document.FileName);

            enquiry.RemoveDocument(LoggedUser.DisplayName, documentId);

            // The file is deleted only after the database update. If Update throws, the file stays
            // on disk and still matches the record.
            EnquiryRepository.Update(enquiry);

            // We need to delete the file as well
            File.Delete(documentSavePath);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
