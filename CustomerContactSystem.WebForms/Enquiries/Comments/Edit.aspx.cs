/*
 * Edits one comment of an enquiry, with both named by the id and commentid query-string values. On
 * first load GetComment fills the text box and decides which of the two optional check boxes to
 * show. On submit the enquiry is loaded again, and UpdateComment gets the edited text and both
 * check box states before the comment is validated and the enquiry saved.
 */
using System;
using System.Linq;

namespace CustomerContactSystem.WebForms.Enquiries.Comments
{
    public partial class Edit : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id,commentid"))
            {
                return;
            }
            
            EnquiryIdCaption.Text = Request.QueryString["id"];
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];

            GetComment();
        }

        void GetComment()
        {
            // Both optional check boxes start hidden, so an enquiry or comment that is not found
            // leaves them hidden and the text box empty.
            SendToFixYourStreetCaption.Visible = false;
            SendToFixYourStreet.Visible = false;
            CompletesCommitmentCaption.Visible = false;
            CompletesCommitment.Visible = false;

            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                return;
            }
            int commentId = int.Parse(Request.QueryString["commentid"]);
            // SingleOrDefault gives null when no comment has this id and throws if more than one
            // does.
            var comment = enquiry.Comments.SingleOrDefault(c => c.Id == commentId);

            if (comment == null)
            {
                return;
            }

            // The commitment check box is offered only while the enquiry has a commitment closure
            // that is not yet completed.
            if (enquiry.CommitmentClosure != null && !enquiry.CommitmentClosure.Completed)
            {
                CompletesCommitmentCaption.Visible = true;
                CompletesCommitment.Visible = true;
            }

            if (enquiry.FixYourStreetId > 0 && comment.SentToFixYourStreet == false)
            {
                SendToFixYourStreetCaption.Visible = true;
                SendToFixYourStreet.Visible = true;
            }

            // Example: with FixYourStreetId 12 and a comment already sent, the text box and its
            // caption are hidden and left empty, so the text cannot be edited here.
            if (enquiry.FixYourStreetId > 0 && comment.SentToFixYourStreet)
            {
                CommentDetailCaption.Visible = false;
                CommentDetail.Visible = false;
                return;
            }

            // Stored comments use "<br />" for line breaks; they are shown with line breaks and
            // UpdateComment turns them back into "<br />".
            CommentDetail.Text = comment.Comment.Replace("<br />", "\n");
        }

        protected void SubmitCommentClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id,commentid"))
            {
                return;
            }
            
            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                SubmitCommentResultMessage.Text = "Error enquiry not found!";
                return;
            }
            
            int commentId = int.Parse(Request.QueryString["commentid"]);
            // UpdateComment returns the changed comment, and that comment, not the enquiry, is
            // what gets validated.
            var comment = enquiry.UpdateComment(LoggedUser.DisplayName, commentId, CommentDetail.Text, SendToFixYourStreet.Checked, CompletesCommitment.Checked);

            if (!IsValidObject(comment, SubmitCommentResultMessage))
            {
                return;
            }

            EnquiryRepository.Update(enquiry);

            // The redirect uses the enquiry reached through the returned comment rather than the
            // query-string id.
            Response.Redirect("~/Enquiries/View.aspx?id=" + comment.Enquiry.Id);
        }
    }
}
