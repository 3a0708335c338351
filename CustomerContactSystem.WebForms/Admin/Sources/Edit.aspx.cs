/*
 * Edits the name of an enquiry source chosen by the "id" query string. The first request fills the
 * text box; the update click reloads the source, copies in the new name, saves it and returns to
 * the source list.
 */
using System;

namespace CustomerContactSystem.WebForms.Admin.Sources
{
    public partial class Edit : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: true, requiredQueryStrings: "id"))
            {
                return;
            }
            // Skipped on postback so the name the user typed is not overwritten before
            // UpdateSourceClick reads it.
            GetSource();
        }

        //binds source from database
        private void GetSource()
        {
            var id = Int32.Parse(Request.QueryString["id"]);
            var source = EnquirySourceRepository.GetById(id);

            if (source == null)
            {
                return;
            }

            SourceName.Text = source.SourceName;
        }

        //when update button is clicked
        protected void UpdateSourceClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: false, requiredQueryStrings: "id"))
            {
                return;
            }
            // A non-numeric id makes Int32.Parse throw, while an unknown id reports "Source not
            // found!" instead.
            var id = Int32.Parse(Request.QueryString["id"]);
            var source = EnquirySourceRepository.GetById(id);

            if (source == null)
            {
                UpdateSourceResultMessage.Text = "Source not found!";
                return;
            }

            source.SourceName = SourceName.Text;

            EnquirySourceRepository.Update(source);

            Response.Redirect("~/Admin/Sources/List.aspx");
        }
    }
}
